/*
 * View model for the login page. Arriving here with back history counts as a logout: the history
 * is cleared and App.User is emptied. A successful login stores the user and privileges, rebuilds
 * the shell menu and opens the members page. The other commands toggle the login panel, switch the
 * language by restarting, and open the on-screen keyboard; the split view is inline here and
 * compact inline after leaving.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;
using MahApps.Metro.Controls;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Gate.ViewModels;
public class UserViewModel : ObservableObject, INavigationAware
{
    private readonly INavigationService navigation;

    public UserViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    private Visibility showLogin { get; set; }
    public Visibility ShowLogin { get { return showLogin; } set { showLogin = value; OnPropertyChanged(nameof(ShowLogin)); } }

    private String uid { get; set; }
    public String Uid { get { return uid; } set { uid = value; OnPropertyChanged(nameof(Uid)); } }

    public void OnNavigatedTo(object parameter)
    {
        App.Helper.DisplayMode = SplitViewDisplayMode.Inline;
        if (navigation.CanGoBack)
        {
            App.Helper.Showloading = Visibility.Visible;
            navigation.CleanNavigation();
            App.User = null!;
            App.Helper.Showloading = Visibility.Hidden;
        }
    }
    public void OnNavigatedFrom()
    {
        App.Helper.DisplayMode = SplitViewDisplayMode.CompactInline;
    }

    /// <summary>
    /// The PasswordBox arrives as the command parameter, and its Password is read only when the
    /// command runs.
    /// </summary>
    public ICommand LoginClickCommand => new AsyncRelayCommand<PasswordBox>(p => LoginBtn(p!));
    private async Task LoginBtn(PasswordBox txtPassword)
    {
        App.Helper.Showloading = Visibility.Visible;

        var result = await EndPoints.UserLogin(App.Config.Langauge, Uid, txtPassword.Password);
        if (result.Success == 1)
        {
            App.User = Json.ToObject<Api.Models.UserModel>(result.Data!)!;
            // The user and the privileges are both set before the shell menu is rebuilt and
            // navigation happens.
            App.UserPrivilege = await EndPoints.UserPrivilegeGetByUserId(App.Config.Langauge, App.User.Id);
            (Application.Current.MainWindow.DataContext as ShellViewModel)!.BuildMenuItems();
            navigation.NavigateTo(typeof(MemberViewModel).FullName!, null, true);
        }

        // The loading indicator is hidden again after the call, whether or not the login
        // succeeded.
        App.Helper.Showloading = Visibility.Hidden;
    }

    public ICommand SwitchClickCommand => new RelayCommand<Object>(o => SwitchBtn());
    private void SwitchBtn()
    {
        // Visibility defaults to Visible, so the first toggle collapses the panel and the next one
        // shows it again.
        ShowLogin = ShowLogin == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
    }

    public ICommand LanguageClickCommand => new RelayCommand<Object>(o => LanguageBtn());
    private static void LanguageBtn()
    {
        // Only en, in any case, becomes ar, and every other value becomes en; for example, EN
        // gives ar and ar gives en.
        var lang = App.Config.Langauge.ToLower();
        App.Config.Langauge = (lang == "en" ? "ar" : "en");
        ConfigrationHelper.Write(App.Config);
        // The setting is saved first, then the same executable is relaunched and this instance
        // shuts down, so the change is not applied in place.
        Process.Start(Environment.ProcessPath!);
        Application.Current.Shutdown();
    }

    public ICommand KeyBoardClickCommand => new RelayCommand<Object>(o => KeyboardBtn());
    private static void KeyboardBtn()
    {
        // UseShellExecute lets the shell find the Windows on-screen keyboard by its file name.
        new Process
        {
            StartInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "osk.exe",
            }
        }.Start();
    }
}
