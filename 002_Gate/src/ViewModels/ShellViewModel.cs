/*
 * Drives the hamburger-menu shell: it holds the menu entries and turns a clicked entry into a
 * navigation to that entry's view model. It also keeps the highlighted entry and the Back button
 * in step with navigation started from anywhere else. That sync depends on the Navigated
 * subscription made in LoadedCommand and removed in UnloadedCommand, so the two must run in pairs.
 * BuildMenuItems must run before the menu is used, since MenuItems starts empty.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Gate.Contracts.Services;
using Gate.Properties;
using MahApps.Metro.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Gate.ViewModels;

public class ShellViewModel : ObservableObject
{
    private readonly INavigationService _navigationService;

    private HamburgerMenuItem _selectedMenuItem;
    private RelayCommand _goBackCommand;
    private ICommand _menuItemInvokedCommand;
    private ICommand _loadedCommand;
    private ICommand _unloadedCommand;

    public ObservableCollection<HamburgerMenuItem> MenuItems { get; private set; } = new ObservableCollection<HamburgerMenuItem>();

    public HamburgerMenuItem SelectedMenuItem
    {
        get { return _selectedMenuItem; }
        set { SetProperty(ref _selectedMenuItem, value); }
    }

    /// <summary>
    /// Each command is created on first use and then reused. GoBackCommand is kept as a
    /// RelayCommand so OnNavigated can ask it to re-query CanGoBack.
    /// </summary>
    public RelayCommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new RelayCommand(OnGoBack, CanGoBack));

    public ICommand MenuItemInvokedCommand => _menuItemInvokedCommand ?? (_menuItemInvokedCommand = new RelayCommand(OnMenuItemInvoked));

    public ICommand LoadedCommand => _loadedCommand ?? (_loadedCommand = new RelayCommand(OnLoaded));

    public ICommand UnloadedCommand => _unloadedCommand ?? (_unloadedCommand = new RelayCommand(OnUnloaded));

    public void BuildMenuItems()
    {
        var mainItems = new ObservableCollection<HamburgerMenuItem>
        {
            new HamburgerMenuGlyphItem() { Label = Resources.Members, Glyph = "\uE902", TargetPageType = typeof(MemberViewModel) },
            new HamburgerMenuGlyphItem() { Label = Resources.Gates, Glyph = "\uED5D", TargetPageType = typeof(GateViewModel) },
            new HamburgerMenuGlyphItem() { Label = Resources.SignOut, Glyph = "\uF3B1", TargetPageType = typeof(UserViewModel), CommandParameter = true },
        };
        // MenuItems has no notifying setter, so the change is raised by hand for the view to bind
        // to the new collection.
        MenuItems = mainItems;
        OnPropertyChanged("MenuItems");
    }

    public ShellViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private void OnLoaded()
    {
        _navigationService.Navigated += OnNavigated;
    }

    private void OnUnloaded()
    {
        _navigationService.Navigated -= OnNavigated;
    }

    private bool CanGoBack()
        => _navigationService.CanGoBack;

    private void OnGoBack()
        => _navigationService.GoBack();

    private void OnMenuItemInvoked()
        => NavigateTo(SelectedMenuItem.TargetPageType);

    private void NavigateTo(Type targetViewModel)
    {
        // Entries without a target type cause no navigation.
        if (targetViewModel != null)
        {
            _navigationService.NavigateTo(targetViewModel.FullName);
        }
    }

    private void OnNavigated(object sender, string viewModelName)
    {
        // Navigation reports the view model's full type name, which is matched against each
        // entry's TargetPageType. When no entry matches, for example on a detail page, the current
        // selection stays as it was.
        var item = MenuItems
                    .OfType<HamburgerMenuItem>()
                    .FirstOrDefault(i => viewModelName == i.TargetPageType?.FullName);
        if (item != null)
        {
            SelectedMenuItem = item;
        }

        GoBackCommand.NotifyCanExecuteChanged();
    }
}
