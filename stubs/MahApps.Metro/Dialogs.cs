// Stand-in for MahApps.Metro.Controls.Dialogs (not served here): the message dialogs are shown with
// WPF's own message box.
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs;

public enum MessageDialogStyle
{
    Affirmative,
    AffirmativeAndNegative,
}

public enum MessageDialogResult
{
    Negative,
    Affirmative,
}

public enum MetroDialogColorScheme
{
    Theme,
}

public class MetroDialogSettings
{
    public MetroDialogColorScheme ColorScheme { get; set; }
    public bool AnimateShow { get; set; }
}

public static class DialogManager
{
    /// <summary>Affirmative for OK (or Yes), Negative for anything else.</summary>
    public static Task<MessageDialogResult> ShowMessageAsync(MetroWindow? window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings? settings = null)
    {
        var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
        var answer = window == null ? MessageBox.Show(message, title, buttons) : MessageBox.Show(window, message, title, buttons);
        return Task.FromResult(answer == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
    }
}
