/*
 * Runs the start-up version check before any other page is shown. The server's answer picks one of
 * three paths. A current version moves on to the user page. An outdated one downloads the
 * installer named in the response, starts it and closes the app. Any other result shows the
 * server's message and closes the app.
 */
using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;
using MahApps.Metro.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Web;
using System.Windows;

namespace Gate.ViewModels;

public class LaunchViewModel : ObservableObject, INavigationAware
{
    private readonly INavigationService navigation;

    public LaunchViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    public async void OnNavigatedTo(object parameter)
    {
        App.Helper.DisplayMode = SplitViewDisplayMode.Inline;

        var response =await EndPoints.AuthenticationCheckAppVersion();
        if (response.Success == 1)
        {
            navigation.NavigateTo(typeof(UserViewModel).FullName, null, true);
        }
        else if (response.Success == 0)
        {
            // When the version is outdated, Data carries a JSON object whose url field names the
            // installer to fetch.
            dynamic link = JsonConvert.DeserializeObject<dynamic>(response.Data!.ToString());
            string url = Convert.ToString(link.url);
            string fileName = Path.GetFileName(url);
            // The file is saved in the user profile folder under the URL-decoded last path
            // segment, so a url ending in Gate%20Setup.exe is saved as Gate Setup.exe.
            string downloadPath = String.Format(@"{0}\{1}", Environment.GetEnvironmentVariable("USERPROFILE"), HttpUtility.UrlDecode(fileName));
            using (var webClient = new WebClient())
            {
                await webClient.DownloadFileTaskAsync(url, downloadPath);
            }
            Process.Start(downloadPath);
            Application.Current.Shutdown();
            return;
        }
        else
        {
            App.ShowMessage(response.Message);
            Application.Current.Shutdown();
            return;
        }

        App.Helper.DisplayMode = SplitViewDisplayMode.Inline;
        navigation.NavigateTo(typeof(UserViewModel).FullName, null, true);
    }

    public void OnNavigatedFrom()
    {
    }
}
