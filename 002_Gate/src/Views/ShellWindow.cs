/*
 * Main window that hosts a navigation frame and forwards its Loaded and Unloaded events to the
 * view model's commands.
 */
using Gate.ViewModels;

using MahApps.Metro.Controls;

using System.Windows.Controls;

namespace Gate.Views;

public partial class ShellWindow : MetroWindow, Gate.Contracts.Views.IShellWindow
{
    public ShellWindow(ShellViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        Loaded += (sender, e) => viewModel.LoadedCommand.Execute(null);
        Unloaded += (sender, e) => viewModel.UnloadedCommand.Execute(null);
    }

    /// <summary>
    /// Returns the frame declared in the window markup.
    /// </summary>
    public Frame? GetNavigationFrame() => shellFrame;

    public void ShowWindow() => Show();

    public void CloseWindow() => Close();
}
