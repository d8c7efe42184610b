/*
 * Lists the organization's gates and lets the user search, delete and sync them. Source is
 * refilled from the server on each navigation with no filter, and on search filtered by
 * SearchText. Sync connects to the selected gate device and fetches the running subscription
 * groups and all fingerprint records. It then walks every user stored on the device and enables
 * one only when it has a matching fingerprint record for this gate that is enabled and whose
 * member has a running subscription. Device users with no record are disabled.
 */
using Api.Models;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;

using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Gate.ViewModels;

public class GateViewModel : ObservableObject, INavigationAware
{
    /// <summary>
    /// Holds the device connection from the last sync; each sync replaces it with a new one.
    /// </summary>
    private FingerHelper? fingerHelper;
    public ObservableCollection<GateModel> Source { get; } = new ObservableCollection<GateModel>();
    public GateViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    public GateModel? SelectedItem { get; set; }
    public string SearchText { get; set; }

    public ICommand SearchClickCommand => new AsyncRelayCommand(() => { return SearchBtn(); });
    private async Task SearchBtn()
    {
        App.Helper.Showloading = Visibility.Visible;
        Source.Clear();
        var result = await EndPoints.GateGetAll(App.Config.Langauge, App.User.OrganizationId, SearchText);
        foreach (var item in result)
            Source.Add(item);
        App.Helper.Showloading = Visibility.Hidden;
    }

    private readonly INavigationService navigation;

    public async void OnNavigatedTo(object parameter)
    {
        App.Helper.Showloading = Visibility.Visible;
        Source.Clear();
        var result = await EndPoints.GateGetAll(App.Config.Langauge, App.User.OrganizationId, null);
        foreach (var item in result)
            Source.Add(item);
        App.Helper.Showloading = Visibility.Hidden;
    }
    public void OnNavigatedFrom()
    {
    }

    #region Actions
    public ICommand DeleteClickCommand => new RelayCommand(() => { DeleteBtn(); });
    /// <summary>
    /// Unlike sync, delete changes only the server record and never contacts the device.
    /// </summary>
    private async void DeleteBtn()
    {
        if (SelectedItem != null)
        {
            if (await App.ShowConfirmMessage("Please Confirm"))
            {
                var result = await EndPoints.GateDelete(App.Config.Langauge, SelectedItem.Id);
                if (result.Success == 1)
                    Source.Remove(SelectedItem);
            }
        }
    }

    public ICommand SyncClickCommand => new AsyncRelayCommand(() => { return SyncBtn(); });
    private async Task SyncBtn()
    {
        if (SelectedItem != null)
        {
            if (await App.ShowConfirmMessage("Are you sure to sync data?"))
            {
                App.Helper.Showloading = Visibility.Visible;
                fingerHelper = new FingerHelper(SelectedItem.Ip, SelectedItem.Port);
                if (fingerHelper.IsDeviceConnected)
                {
                    var activeSubs = await EndPoints.SubscriptionGroupGetRunning(App.Config.Langauge,App.User.OrganizationId);
                    var allUsers = await EndPoints.FingerprintGetAll(App.Config.Langauge, App.User.OrganizationId);
                    foreach (var user in fingerHelper.GetAllUserInfo(SelectedItem.Number))
                    {
                        // Matches on both gate id and enroll number. The device side holds the
                        // enroll number as a string, so int.Parse throws if it is not numeric.
                        var finger = allUsers.FirstOrDefault(x=>x.GateId == SelectedItem.Id && x.EnrollNumber == int.Parse(user.EnrollNumber));
                        if (finger != null)
                        {
                            // Example: an enabled record whose member has no running subscription
                            // gives false, so that device user is disabled.
                            bool sub = finger.Enabled && activeSubs.FirstOrDefault(x => x.Subscription.MemberId == finger.MemberId) != null;
                            fingerHelper.EnableUser(SelectedItem.Number, finger.EnrollNumber.ToString(), sub);
                            user.Enabled = sub;
                        }
                        else
                        {
                            fingerHelper.EnableUser(SelectedItem.Number, user.EnrollNumber, false);
                            user.Enabled = false;
                        }
                    }
                    // Shown only when the device was connected. An unreachable gate just hides the
                    // loading indicator without any message.
                    App.ShowMessage("Sync Done");
                }
                App.Helper.Showloading = Visibility.Hidden;
            }
        }
    }
    #endregion
}
