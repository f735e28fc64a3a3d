/// <summary>
/// A Window subclass that adds no members of its own.
/// </summary>
public class AdsIconWindow : Window
{
}
