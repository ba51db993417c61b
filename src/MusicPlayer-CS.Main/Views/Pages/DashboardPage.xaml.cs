/*
 * Dashboard page that takes its view model through the constructor and exposes it as ViewModel, so
 * XAML bindings can reach it through the page.
 */
using MusicPlayer.ViewModels.Pages;
using System.Windows.Controls;
using Wpf.Ui.Abstractions.Controls;

namespace MusicPlayer.Views.Pages
{
    public partial class DashboardPage : Page, INavigableView<DashboardViewModel>
    {
        public DashboardViewModel ViewModel
        {
            get;
        }

        public DashboardPage(DashboardViewModel viewModel)
        {
            ViewModel = viewModel;
            // DataContext is set before InitializeComponent, so bindings parsed from the XAML
            // already resolve against this page.
            DataContext = this;

            InitializeComponent();
        }

    }
}
