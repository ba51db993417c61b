/*
 * Holds the navigation entries the main window binds to: three main-menu items and one footer
 * item, each pairing a label and icon with the page type to open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MusicPlayer.Views.OPages;
using MusicPlayer.Views.Pages;
using System.Collections.ObjectModel;
using Wpf.Ui.Controls;

namespace MusicPlayer.ViewModels.Windows
{
    public partial class MainWindowViewModel : ObservableObject
    {
        // 导航菜单
        public ObservableCollection<object> MenuItems { get; } = new()
        {
            new NavigationViewItem { Content = "主页", Icon = new SymbolIcon { Symbol = SymbolRegular.Home24 }, TargetPageType = typeof(DashboardPage) },
            new NavigationViewItem { Content = "数据", Icon = new SymbolIcon { Symbol = SymbolRegular.DataHistogram24 }, TargetPageType = typeof(DataPage) },
            new NavigationViewItem { Content = "音乐列表", Icon = new SymbolIcon { Symbol = SymbolRegular.MusicNote124 }, TargetPageType = typeof(MusicListPage) }
        };

        /// <summary>
        /// Every TargetPageType here and in MenuItems must be registered in App's container,
        /// because pages are fetched from it by type; an unregistered type yields no page, so
        /// nothing opens.
        /// </summary>
        public ObservableCollection<object> FooterMenuItems { get; } = new()
        {
            new NavigationViewItem { Content = "设置", Icon = new SymbolIcon { Symbol = SymbolRegular.Settings24 }, TargetPageType = typeof(SettingsPage) }
        };
    }
}
