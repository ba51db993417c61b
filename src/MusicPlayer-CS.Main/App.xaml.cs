/*
 * Builds the dependency-injection container at startup, registering the navigation services, the
 * main window, the view models and the pages as singletons. It then resolves the window, shows it
 * and opens the dashboard.
 */
using Microsoft.Extensions.DependencyInjection;
using MusicPlayer.ViewModels.Pages;
using MusicPlayer.ViewModels.Windows;
using MusicPlayer.Views.OPages;
using MusicPlayer.Views.Pages;
using MusicPlayer.Views.Windows;
using System.Windows;
using Wpf.Ui;
using Wpf.Ui.Abstractions;

namespace MusicPlayer
{
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var services = new ServiceCollection()
                .AddSingleton<INavigationViewPageProvider, ServiceProviderPageProvider>()
                .AddSingleton<INavigationService, NavigationService>()
                .AddSingleton<INavigationWindow, MainWindow>()
                .AddSingleton<MainWindowViewModel>()
                .AddSingleton<DashboardPage>()
                .AddSingleton<DashboardViewModel>()
                .AddSingleton<DataPage>()
                .AddSingleton<DataViewModel>()
                .AddSingleton<SettingsPage>()
                .AddSingleton<SettingsViewModel>()
                .AddSingleton<MusicListPage>()
                .BuildServiceProvider();

            var window = services.GetRequiredService<INavigationWindow>();
            window.ShowWindow();
            // Each page is a singleton, so a provider that resolves pages from this container
            // hands back the same instance on every visit.
            window.Navigate(typeof(DashboardPage));
        }
    }
}
