/*
 * Page that shows the gate list, bound to the injected GateViewModel.
 */
using Gate.ViewModels;

using System.Windows.Controls;

namespace Gate.Views;

public partial class GatePage : Page
{
    public GatePage(GateViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
