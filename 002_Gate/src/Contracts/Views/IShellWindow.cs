/*
 * Window contract that exposes the navigation frame and lets callers show or close the window.
 */
using System.Windows.Controls;

namespace Gate.Contracts.Views
{
    public interface IShellWindow
    {
        Frame GetNavigationFrame();

        void ShowWindow();

        void CloseWindow();
    }
}
