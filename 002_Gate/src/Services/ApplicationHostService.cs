/*
 * Hosted service that opens the app's window when the host starts. StartAsync runs
 * InitializeAsync, then HandleActivationAsync, then StartupAsync, and sets _isInitialized only
 * afterwards, so the checks in InitializeAsync and StartupAsync see false on the first start.
 * Activation runs the first handler that reports it can handle. Then, unless an open window
 * already implements IShellWindow, it resolves the shell from the service provider, attaches
 * navigation to the shell's frame, shows it and navigates to the launch page. StopAsync does
 * nothing.
 */
using Gate.Contracts.Activation;
using Gate.Contracts.Services;
using Gate.Contracts.Views;
using Gate.ViewModels;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Gate.Services;
public class ApplicationHostService : IHostedService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly INavigationService _navigationService;
    private readonly IEnumerable<IActivationHandler> _activationHandlers;
    private IShellWindow _shellWindow;
    private bool _isInitialized;

    public ApplicationHostService(IServiceProvider serviceProvider, IEnumerable<IActivationHandler> activationHandlers, INavigationService navigationService)
    {
        _serviceProvider = serviceProvider;
        _activationHandlers = activationHandlers;
        _navigationService = navigationService;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        await InitializeAsync();

        await HandleActivationAsync();

        await StartupAsync();

        _isInitialized = true;
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        await Task.CompletedTask;
    }

    private async Task InitializeAsync()
    {
        if (!_isInitialized) { await Task.CompletedTask; }
    }

    private async Task StartupAsync()
    {
        if (!_isInitialized) { await Task.CompletedTask; }
    }

    private async Task HandleActivationAsync()
    {
        // Only the first handler whose CanHandle returns true runs; if none can, the shell path
        // below still runs.
        var activationHandler = _activationHandlers.FirstOrDefault(h => h.CanHandle());

        if (activationHandler != null) { await activationHandler.HandleAsync(); }

        await Task.CompletedTask;
        if (!Application.Current.Windows.OfType<IShellWindow>().Any())
        {
            _shellWindow = (_serviceProvider.GetService(typeof(IShellWindow)) as IShellWindow)!;
            // The frame is given to the navigation service before the first NavigateTo call below.
            _navigationService.Initialize(_shellWindow.GetNavigationFrame());
            _shellWindow.ShowWindow();
            _navigationService.NavigateTo(typeof(LaunchViewModel).FullName!, null, false);

            await Task.CompletedTask;
        }
    }
}
