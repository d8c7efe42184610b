/*
 * String-keyed navigation over the WPF Frame passed to Initialize, with going back, clearing
 * history and a Navigated event carrying a string.
 */
using System;
using System.Windows.Controls;

namespace Gate.Contracts.Services
{
    public interface INavigationService
    {
        event EventHandler<string> Navigated;

        bool CanGoBack { get; }

        void Initialize(Frame shellFrame);

        bool NavigateTo(string pageKey, object parameter = null, bool clearNavigation = false);

        void GoBack();

        void CleanNavigation();
    }
}
