using Gate.Contracts.Services;
using Gate.Contracts.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Gate.Services;
/// <summary>
/// Navigates the shell's frame by view-model key. The page's view model (its DataContext) is told
/// when it is left and, with the navigation's parameter, when it is reached.
/// </summary>
public class NavigationService : INavigationService
{
    private readonly IPageService _pageService;
    private Frame _frame;
    private object _lastParameterUsed;
    private bool _clearNavigation;

    public event EventHandler<string> Navigated;

    public NavigationService(IPageService pageService)
    {
        _pageService = pageService;
    }

    public bool CanGoBack => _frame?.CanGoBack == true;

    public void Initialize(Frame shellFrame)
    {
        if (_frame == null)
        {
            _frame = shellFrame;
            _frame.Navigated += OnNavigated;
        }
    }

    /// <summary>
    /// Does nothing when the same page is already shown with the same parameter.
    /// </summary>
    public bool NavigateTo(string pageKey, object parameter = null, bool clearNavigation = false)
    {
        var pageType = _pageService.GetPageType(pageKey);
        if (_frame.Content?.GetType() == pageType && (parameter == null || parameter.Equals(_lastParameterUsed)))
        {
            return false;
        }

        var leaving = (_frame.Content as FrameworkElement)?.DataContext;
        _clearNavigation = clearNavigation;
        var navigated = _frame.Navigate(_pageService.GetPage(pageKey), parameter);
        if (navigated)
        {
            _lastParameterUsed = parameter;
            (leaving as INavigationAware)?.OnNavigatedFrom();
        }

        return navigated;
    }

    public void GoBack()
    {
        if (_frame.CanGoBack)
        {
            var leaving = (_frame.Content as FrameworkElement)?.DataContext;
            _clearNavigation = false;
            _frame.GoBack();
            (leaving as INavigationAware)?.OnNavigatedFrom();
        }
    }

    public void CleanNavigation()
    {
        while (_frame.CanGoBack)
        {
            _frame.RemoveBackEntry();
        }
    }

    /// <summary>
    /// The history is emptied before OnNavigatedTo, so the page reached sees CanGoBack as it will stay.
    /// </summary>
    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        if (_clearNavigation)
        {
            CleanNavigation();
        }

        var dataContext = (e.Content as FrameworkElement)?.DataContext;
        (dataContext as INavigationAware)?.OnNavigatedTo(e.ExtraData);
        Navigated?.Invoke(sender, dataContext?.GetType().FullName);
    }
}
