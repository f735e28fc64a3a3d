/// <summary>
/// Adds nothing to Window, so every button keeps the base behavior.
/// </summary>
public class SettingsWindow : Window
{
}
