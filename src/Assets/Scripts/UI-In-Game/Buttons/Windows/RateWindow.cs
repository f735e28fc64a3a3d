/// <summary>
/// Window with no additions, so open, close, Yes and No behave as in Window.
/// </summary>
public class RateWindow : Window
{
}
