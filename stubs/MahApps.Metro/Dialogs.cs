// Stand-in for MahApps.Metro.Controls.Dialogs, which NuGet does not serve here: the message shows in a plain message box.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative
    }

    public enum MessageDialogResult
    {
        Affirmative
    }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            MessageBox.Show(window, message, title, MessageBoxButton.OK);
            return Task.FromResult(MessageDialogResult.Affirmative);
        }
    }
}
