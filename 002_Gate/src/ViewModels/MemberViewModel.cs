/*
 * Shows and searches the members of the signed-in user's organization, and routes to the pages
 * that add or edit a member or list one member's fingerprints. The first load and a search call
 * the same member endpoint, the first with no search text. Each one refills Source from scratch
 * while the loading indicator is shown. The selected row is passed on as the navigation parameter
 * so the target page knows which member to work on.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Api.Models;
using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using CommunityToolkit.Mvvm.ComponentModel;
using Gate.Helpers;
using CommunityToolkit.Mvvm.Input;

namespace Gate.ViewModels;

public class MemberViewModel : ObservableObject, INavigationAware
{
    public ObservableCollection<MemberModel> Source { get; } = new ObservableCollection<MemberModel>();
    private readonly INavigationService navigation;

    public MemberViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    public async void OnNavigatedTo(object parameter)
    {
        App.Helper.Showloading = Visibility.Visible;
        // Cleared first so that coming back to this page does not append a second copy of the
        // list.
        Source.Clear();
        var response = await EndPoints.MemberGetAll(App.Config.Langauge, App.User.OrganizationId, null);
        foreach (var i in response)
        {
            Source.Add(i);
        }
        App.Helper.Showloading = Visibility.Hidden;
    }

    public void OnNavigatedFrom()
    {
    }

    public MemberModel? SelectedItem { get; set; }
    /// <summary>
    /// Both values are only read when a command runs; setting them raises no change notification.
    /// </summary>
    public string? SearchText { get; set; }

    #region SearchClick

    public ICommand SearchClickCommand => new AsyncRelayCommand(() => SearchBtn());

    private async Task SearchBtn()
    {
        App.Helper.Showloading = Visibility.Visible;
        Source.Clear();
        var response = await EndPoints.MemberGetAll(App.Config.Langauge, App.User.OrganizationId, SearchText);
        foreach (var i in response)
        {
            Source.Add(i);
        }
        App.Helper.Showloading = Visibility.Hidden;
    }

    #endregion

    #region AddClick

    /// <summary>
    /// Navigates without a parameter, unlike Edit, which hands over the selected member.
    /// </summary>
    public ICommand AddClickCommand => new RelayCommand(() => AddBtn());

    private void AddBtn()
    {
        navigation.NavigateTo(typeof(SingleMemberViewModel).FullName);
    }

    #endregion

    #region EditClick

    public ICommand EditClickCommand => new RelayCommand(() => EditBtn());

    private void EditBtn()
    {
        // Without a selected row, Edit and History do nothing.
        if (SelectedItem is not null)
        {
            navigation.NavigateTo(typeof(SingleMemberViewModel).FullName, SelectedItem);
        }
    }

    #endregion

    #region HistoryClick

    public ICommand HistoryClickCommand => new RelayCommand(() => HistoryBtn());

    private void HistoryBtn()
    {
        if (SelectedItem is not null)
        {
            navigation.NavigateTo(typeof(FingerprintViewModel).FullName, SelectedItem);
        }
    }

    #endregion
}
