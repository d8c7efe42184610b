/*
 * Shows one member's fingerprint records and lets the user add, edit or delete them. OnNavigatedTo
 * must receive a MemberModel: it stores it in the member field and loads that member's records
 * into Source. The add command forwards that stored member to the single-fingerprint page, and
 * edit forwards the selected record instead. Delete removes the user from the gate device first,
 * and only then deletes the server record and the list row.
 */
using Api.Models;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Gate.ViewModels;

public class FingerprintViewModel : ObservableObject, INavigationAware
{
    public ObservableCollection<FingerprintModel> Source { get; } = new ObservableCollection<FingerprintModel>();
    public FingerprintViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    private MemberModel member;
    private readonly INavigationService navigation;

    public async void OnNavigatedTo(object parameter)
    {
        // The list is cleared before the type check. Navigating here with anything other than a
        // MemberModel therefore leaves an empty list and keeps the previously stored member.
        Source.Clear();
        if (parameter is MemberModel member)
        {
            this.member = member;
            App.Helper.Showloading = Visibility.Visible;
            var result = await EndPoints.FingerprintGetByMemberId(App.Config.Langauge, member.Id);
            foreach (var item in result)
                Source.Add(item);
            App.Helper.Showloading = Visibility.Hidden;
        }
    }
    public void OnNavigatedFrom()
    {
    }

    public FingerprintModel SelectedItem { get; set; }

    public ICommand AddClickCommand => new RelayCommand(() => { AddBtn(); });
    private void AddBtn()
    {
        // Passes the member stored by OnNavigatedTo; until a MemberModel has been received it is
        // null.
        navigation.NavigateTo(typeof(SingleFingerprintViewModel).FullName, member);
    }

    public ICommand EditClickCommand => new RelayCommand(() => { EditBtn(); });
    private void EditBtn()
    {
        if (SelectedItem != null)
            navigation.NavigateTo(typeof(SingleFingerprintViewModel).FullName, SelectedItem);
    }

    public ICommand DeleteClickCommand => new RelayCommand(() => { DeleteBtn(); });
    private async void DeleteBtn()
    {
        if (SelectedItem != null)
        {
            if (await App.ShowConfirmMessage("Please Confirm"))
            {
                FingerHelper finger = new FingerHelper(SelectedItem.Gate.Ip, SelectedItem.Gate.Port);
                // If the device cannot be reached, nothing is deleted and no message is shown. The
                // server record is deleted only after the device reports the user removed.
                if (finger.IsDeviceConnected)
                {
                    App.Helper.Showloading = Visibility.Visible;
                    if (finger.DeleteUser(SelectedItem.Gate.Number, SelectedItem.EnrollNumber))
                    {
                        var result = await EndPoints.FingerprintDelete(App.Config.Langauge, SelectedItem.Id);
                        if (result.Success == 1)
                        {
                            Source.Remove(SelectedItem);
                        }
                    }
                    App.Helper.Showloading = Visibility.Hidden;
                }
            }
        }
    }
}
