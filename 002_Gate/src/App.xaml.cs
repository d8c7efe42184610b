/*
 * Sets up the shared application state and the dependency-injection host for a WPF app, and offers
 * dialog helpers to the rest of the program. The constructor runs first. It fills the static
 * fields in a fixed order: fingerprint holder, version, configuration, HTTP settings built from
 * that configuration, then UI culture and flow direction. Any failure there shows a message and
 * ends the process. OnStartup then builds and starts the generic host from the registrations in
 * ConfigureServices, and OnExit stops and disposes it.
 */
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using Gate.Contracts.Services;
using Gate.Contracts.Views;
using Gate.Helpers;
using Gate.Models;
using Gate.Services;
using Gate.ViewModels;
using Gate.Views;

using MahApps.Metro.Controls.Dialogs;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using Api.Models;
using Koko.ClassLib;
using System;

namespace Gate;

public partial class App : Application {
    // The .NET Generic Host provides dependency injection, configuration, logging, and other services.
    // https://docs.microsoft.com/dotnet/core/extensions/generic-host
    // https://docs.microsoft.com/dotnet/core/extensions/dependency-injection
    // https://docs.microsoft.com/dotnet/core/extensions/configuration
    // https://docs.microsoft.com/dotnet/core/extensions/logging
    private IHost _host;

    /// <summary>
    /// Appended to the login path as the Key query parameter.
    /// </summary>
    public static string ApiKey = "<API_KEY>";

    /// <summary>
    /// Both start as empty instances, so readers never meet null before they are replaced.
    /// </summary>
    public static UserModel User = new UserModel();
    public static UserPrivilegeModel UserPrivilege = new UserPrivilegeModel();

    public static string Version;
    public static VisibilityHelper Helper = new VisibilityHelper();

    /// <summary>
    /// Null until the constructor reads it, and everything after that read in the constructor
    /// depends on it.
    /// </summary>
    public static AppConfig Config;



    /// <summary>
    /// Works only after OnStartup has built _host, and returns null when T is not registered.
    /// </summary>
    public T GetService<T>() where T : class => _host.Services.GetService(typeof(T)) as T;

    public App() {
        try {
            // Starts with enroll number 0 and no template data or image path.
            Helper.Fingerprint = new SocketDataModel {

                 EnrollNumber = 0,
                TmpData = null,
                ImagePath = null
            };
            Version = System.Text.RegularExpressions.Regex.Replace(Assembly.GetExecutingAssembly().GetName().Version.ToString(), @"\.0\.0$", "");
            Config = Helpers.ConfigrationHelper.Read();

            // Needs Config first, since its ApiUrl is the base address.
            HttpHelper.SetConfigration(Config.ApiUrl, "Authentication/Login?Key="+ApiKey, "Admin", "<API_PASSWORD>", Device.MachineCode, Device.GetUserAgent());


            // A null or unknown language name throws here and falls into the catch below, so the
            // app exits.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Config.Langauge.ToLower());
            // Only "ar" switches to right-to-left, and every other language keeps the helper's
            // default direction.
            if (Config.Langauge.ToLower() == "ar") {
                Helper.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }




            // Not awaited, so an exception inside FingerSocket stays in the task and never reaches
            // this catch.
            Task.Run(()=> new FingerSocket());
        }
        catch (Exception ex) {
            // Without its settings, API setup or machine code the app cannot work: say why and quit.
            MessageBox.Show(ex.InnerException?.Message ?? ex.Message, Gate.Properties.Resources.Exception);
            // Exits with code 1 at once, so OnStartup never runs.
            Environment.Exit(1);
        }


    }

    private async void OnStartup(object sender, StartupEventArgs e) {
        var appLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        // Setting the base path to the executable's folder makes configuration files load from
        // there rather than the working directory.
        _host = Host.CreateDefaultBuilder(e.Args)
            .ConfigureAppConfiguration(c => { c.SetBasePath(appLocation); })
            .ConfigureServices(ConfigureServices)
            .Build();

        // Starting the host also starts the hosted services registered below.
        await _host.StartAsync();
    }

    private void ConfigureServices(HostBuilderContext context, IServiceCollection services) {

        services.AddHostedService<ApplicationHostService>();

        // Singletons, so every page shares one page service and one navigation service.
        services.AddSingleton<IPageService, PageService>();
        services.AddSingleton<INavigationService, NavigationService>();

        // Transient, so each resolve creates a new window, page or view model.
        services.AddTransient<IShellWindow, ShellWindow>();
        services.AddTransient<ShellViewModel>();


        services.AddTransient<UserViewModel>();
        services.AddTransient<UserPage>();

        services.AddTransient<LaunchViewModel>();
        services.AddTransient<LaunchPage>();

        services.AddTransient<MemberViewModel>();
        services.AddTransient<MemberPage>();

        services.AddTransient<SingleMemberViewModel>();
        services.AddTransient<SingleMemberPage>();

        services.AddTransient<FingerprintViewModel>();
        services.AddTransient<FingerprintPage>();

        services.AddTransient<SingleFingerprintViewModel>();
        services.AddTransient<SingleFingerprintPage>();


        services.AddTransient<GateViewModel>();
        services.AddTransient<GatePage>();
    }

    private async void OnExit(object sender, ExitEventArgs e) {


        // The host is stopped, then disposed, then cleared, and GetService throws after this.
        await _host.StopAsync();
        _host.Dispose();
        _host = null;
    }

    private async void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
        // Marking the exception handled keeps the app running and shows the error as a dialog
        // instead.
        e.Handled = true;

        await DialogManager.ShowMessageAsync(Current.MainWindow as ShellWindow, Gate.Properties.Resources.Exception, e.Exception.InnerException?.Message ?? e.Exception.Message, MessageDialogStyle.Affirmative, new MetroDialogSettings {
            ColorScheme = MetroDialogColorScheme.Theme,
            AnimateShow = true
        });
    }

    public static void ShowMessage(string message) {

        // Queued on the UI thread without waiting, so the caller continues before the dialog closes.
        Current.Dispatcher.BeginInvoke(new Func<Task>(async () => {
            await DialogManager.ShowMessageAsync(Current.MainWindow as ShellWindow, Gate.Properties.Resources.Warning, message, MessageDialogStyle.Affirmative, new MetroDialogSettings {
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true
            });
        }));
    }

    public static async Task<bool> ShowConfirmMessage(string message) {

       // Returns true only when the user picks the affirmative button.
       return await DialogManager.ShowMessageAsync(Current.MainWindow as ShellWindow, Gate.Properties.Resources.Warning, message, MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings {
            ColorScheme = MetroDialogColorScheme.Theme,
            AnimateShow = true
        })==MessageDialogResult.Affirmative;

    }
}
