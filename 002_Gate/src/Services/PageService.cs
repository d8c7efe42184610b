/*
 * Maps each view model's full type name to the page type that displays it, and resolves page
 * instances from the service provider. The constructor registers all seven pairs. Configure
 * rejects a repeated key and also a page type already mapped to another view model, which keeps
 * the map one-to-one. Reads and writes take a lock on the dictionary.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Gate.Contracts.Services;
using Gate.ViewModels;
using Gate.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Gate.Services;
public class PageService : IPageService
{
    /// <summary>
    /// Key example: typeof(LaunchViewModel).FullName maps to LaunchPage.
    /// </summary>
    private readonly Dictionary<string, Type> _pages = new();

    private readonly IServiceProvider _serviceProvider;

    public PageService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        Configure<LaunchViewModel, LaunchPage>();
        Configure<UserViewModel, UserPage>();
        Configure<GateViewModel, GatePage>();
        Configure<MemberViewModel, MemberPage>();
        Configure<FingerprintViewModel, FingerprintPage>();
        Configure<SingleFingerprintViewModel, SingleFingerprintPage>();
        Configure<SingleMemberViewModel, SingleMemberPage>();
    }

    /// <summary>
    /// An unknown key throws ArgumentException rather than returning null.
    /// </summary>
    public Type GetPageType(string key)
    {
        Type? pageType;
        lock (_pages)
        {
            if (!_pages.TryGetValue(key, out pageType))
            {
                throw new ArgumentException($"Page not found: {key}. Did you forget to call PageService.Configure?");
            }
        }

        return pageType;
    }

    public Page GetPage(string key)
    {
        var pageType = GetPageType(key);
        // The instance comes from the service provider, so each page type must be registered
        // there, and its lifetime follows that registration.
        return (_serviceProvider.GetService(pageType) as Page)!;
    }

    private void Configure<VM, V>()
        where VM : ObservableObject
        where V : Page
    {
        lock (_pages)
        {
            var key = typeof(VM).FullName!;
            if (_pages.ContainsKey(key))
            {
                throw new ArgumentException($"The key {key} is already configured in PageService");
            }

            var type = typeof(V);
            if (_pages.Any(p => p.Value == type))
            {
                throw new ArgumentException($"This type is already configured with key {_pages.First(p => p.Value == type).Key}");
            }

            _pages.Add(key, type);
        }
    }
}
