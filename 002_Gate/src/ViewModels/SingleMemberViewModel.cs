/*
 * View model for a single-member form that either adds a new member or updates an existing one.
 * OnNavigatedTo enters update mode when it is handed a MemberModel, and otherwise starts a fresh
 * draft through ResetBtn. Saving calls MemberAdd or MemberUpdate depending on IsUpdateAction. A
 * successful add opens the fingerprint page for the returned member, and a successful update goes
 * back.
 */
using Api.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;
using System;
using System.Windows.Input;

namespace Gate.ViewModels;
public class SingleMemberViewModel : ObservableObject, INavigationAware
{
    private readonly INavigationService navigation;
    /// <summary>
    /// Writing this backing property directly skips the change notification that IsUpdateAction
    /// raises.
    /// </summary>
    public Boolean isUpdateAction { get; set; }
    public Boolean IsUpdateAction
    {
        get { return isUpdateAction; }
        set { isUpdateAction = value; OnPropertyChanged(nameof(IsUpdateAction)); }
    }

    private MemberModel member { get; set; }
    public MemberModel Member
    {
        get { return member; }
        set { member = value; OnPropertyChanged(nameof(Member)); }
    }

    public SingleMemberViewModel(INavigationService navigation)
    {
        this.navigation = navigation;
    }

    public void OnNavigatedTo(object parameter)
    {
        // An exact type match is required, so null or any other parameter starts a new draft.
        if (parameter != null && parameter.GetType() == typeof(MemberModel))
        {
            IsUpdateAction = true;
            // The passed instance itself is edited, not a copy.
            Member = parameter as MemberModel;
        }
        else
        {
            ResetBtn();
        }
    }

    public void OnNavigatedFrom()
    {
    }

    public ICommand SaveClickCommand => new RelayCommand(() => SaveBtn());
    private async void SaveBtn()
    {
        // With no Member, nothing is sent; failures are reported by EndPoints, and the page stays
        // as it is.
        if (Member != null)
        {
            if (!IsUpdateAction)
            {
                var result = await EndPoints.MemberAdd(App.Config.Langauge, Member);
                if (result.Success == 1)
                {
                    App.ShowMessage("Sussess");
                    // Navigates with the member parsed from the server's Data, not with the local
                    // draft.
                    navigation.NavigateTo(typeof(SingleFingerprintViewModel).FullName!, Json.ToObject<MemberModel>(result.Data), false);
                }
            }
            else
            {
                var result = await EndPoints.MemberUpdate(App.Config.Langauge, Member);
                if (result.Success == 1)
                {
                    App.ShowMessage("Sussess");
                    navigation.GoBack();
                }
            }
        }
    }


    public ICommand ResetClickCommand => new RelayCommand(() => ResetBtn());
    /// <summary>
    /// The new draft gets a new Id and the current organization, and is saved as a new member.
    /// </summary>
    private void ResetBtn()
    {
        IsUpdateAction = false;
        Member = new MemberModel
        {
            Id = Guid.NewGuid(),
            OrganizationId = App.User.OrganizationId,
        };
    }
}
