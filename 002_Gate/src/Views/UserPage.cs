/*
 * User page bound to UserViewModel; on a machine whose code matches a fixed value, it prefills the
 * user id and password.
 */
using Gate.Helpers;
using Gate.ViewModels;

using System.Windows.Controls;

namespace Gate.Views;

public partial class UserPage : Page
{
    public UserPage(UserViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        if (Device.MachineCode == "<machine-code>")
        {
            viewModel.Uid = "<user-id>";
            txtPassword.Password = "<password>";
        }
    }
}
