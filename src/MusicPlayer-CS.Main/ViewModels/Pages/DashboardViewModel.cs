using CommunityToolkit.Mvvm.ComponentModel;

namespace MusicPlayer.ViewModels.Pages
{
    public partial class DashboardViewModel : ObservableObject
    {
    }
}
