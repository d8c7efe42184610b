/*
 * Enrolls a fingerprint template onto a gate's reader device for one member and records it on the
 * server. The template comes from the shared App.Helper.Fingerprint buffer, which ResetBtn empties
 * at construction and after a successful save. OnNavigatedTo resolves the member, loads the gates
 * to choose from and starts the external helper program if it is not running. SaveBtn writes the
 * user to the device first and posts the record to the server only once the device accepts it.
 */
using Api.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using Gate.Helpers;
using Koko.ClassLib;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Gate.ViewModels;

public class SingleFingerprintViewModel : ObservableObject, INavigationAware
{
    private FingerHelper? fingerHelper;
    public ObservableCollection<GateModel> Gates { get; } = new ObservableCollection<GateModel>();
    public GateModel? Gate { get; set; }
    public bool Enabled { get; set; } = true;

    private MemberModel? member;
    private readonly INavigationService navigation;

    public SingleFingerprintViewModel(INavigationService navigation)
    {
        this.navigation = navigation;

        ResetBtn();
    }

    public async void OnNavigatedTo(object parameter)
    {
        App.Helper.Showloading = Visibility.Visible;

        // The page can be opened with a member or with an existing fingerprint. In the second case
        // the member is fetched by that fingerprint's MemberId.
        if (parameter is MemberModel memberModel)
        {
            member = memberModel;
        }
        else if (parameter is FingerprintModel fingerprint)
        {
            member = await EndPoints.MemberGetById(App.Config.Langauge, fingerprint.MemberId);
        }
        var response = await EndPoints.GateGetAll(App.Config.Langauge, App.User.OrganizationId, null);
        foreach (var i in response)
        {
            Gates.Add(i);
        }

        // The helper is looked up by process name. If it is absent, it is started from a folder of
        // that name next to the running executable.
        if (Process.GetProcessesByName("ZKTeco").FirstOrDefault() == null)
        {
            Process.Start(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "/ZKTeco/ZKTeco.exe");
        }
        App.Helper.Showloading = Visibility.Hidden;
    }

    public void OnNavigatedFrom()
    {
    }

    #region ConnectBtn

    public ICommand ConnectClickCommand => new RelayCommand(() => ConnectBtn());

    private void ConnectBtn()
    {
    }

    #endregion

    #region SaveBtn

    public ICommand SaveClickCommand => new RelayCommand(() => SaveBtn());

    private async void SaveBtn()
    {
        // Nothing happens unless a gate is selected and the buffer holds template data.
        if (Gate is not null)
        {
            if (!string.IsNullOrEmpty(App.Helper.Fingerprint?.TmpData))
            {
                App.Helper.Showloading = Visibility.Visible;
                fingerHelper = new FingerHelper(Gate.Ip, Gate.Port);
                // If the device cannot be reached, no message is shown and the loading indicator
                // is simply hidden again.
                if (fingerHelper.IsDeviceConnected)
                {
                    // The enroll number and finger index are asked of the device for this gate's
                    // machine number. The enroll number is a string here and is parsed back to an
                    // int for the server record.
                    FingerPrint.UserInfo user = new FingerPrint.UserInfo
                    {
                        Name = member?.Membership,
                        MachineNumber = Gate.Number,
                        TmpData = App.Helper.Fingerprint.TmpData,
                        EnrollNumber = fingerHelper.GetNextEnrollNumber(Gate.Number).ToString(),
                        Enabled = Enabled,
                        Privelage = 0,
                        iFlag = "1",
                        Password = "",
                        FingerIndex = fingerHelper.GetNextFingerIndex(Gate.Number)
                    };

                    if (fingerHelper.SetUserInfo(user))
                    {
                        var response = await EndPoints.FingerprintAdd(App.Config.Langauge, new FingerprintModel
                        {
                            Id = Guid.NewGuid(),
                            MemberId = member!.Id,
                            GateId = Gate.Id,
                            EnrollNumber = int.Parse(user.EnrollNumber),
                            TmpData = user.TmpData,
                            Enabled = user.Enabled
                        });

                        // Resetting only after the server confirms empties TmpData, so a further
                        // Save needs a new capture. On any other result the template is kept for
                        // another try.
                        if (response.Success == 1)
                        {
                            App.ShowMessage(response.Message);
                            ResetBtn();
                        }
                    }
                    else
                    {
                        App.ShowMessage("Sorry, we cannot add fingerprint to this gate");
                    }
                }
                App.Helper.Showloading = Visibility.Hidden;
            }
        }
    }

    #endregion

    #region ResetBtn

    public ICommand ResetClickCommand => new RelayCommand(() => ResetBtn());

    private void ResetBtn()
    {
        App.Helper.Fingerprint = new Models.SocketDataModel
        {
            EnrollNumber = 0,
            TmpData = null,
            ImagePath = null
        };
    }

    #endregion

}
