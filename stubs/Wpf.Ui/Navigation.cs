// 代替 WPF-UI（此处无法获取）：窗口、导航服务和页面提供者的接口
using System.Windows;
using Wpf.Ui.Abstractions;
using Wpf.Ui.Controls;

namespace Wpf.Ui
{
    public interface INavigationWindow
    {
        INavigationView GetNavigation();

        bool Navigate(Type pageType);

        void SetPageService(INavigationViewPageProvider navigationViewPageProvider);

        void ShowWindow();

        void CloseWindow();

        void SetServiceProvider(IServiceProvider serviceProvider);
    }

    public interface INavigationService
    {
        void SetNavigationControl(INavigationView navigation);
    }

    public class NavigationService : INavigationService
    {
        public INavigationView NavigationControl { get; private set; }

        /// <summary>
        /// Only stores the control; unlike WPF-UI's service, nothing here navigates through it.
        /// </summary>
        public void SetNavigationControl(INavigationView navigation) => NavigationControl = navigation;
    }

    // 从程序的服务中取出页面
    public class ServiceProviderPageProvider(IServiceProvider serviceProvider) : INavigationViewPageProvider
    {
        public object GetPage(Type pageType) => serviceProvider.GetService(pageType);
    }
}

namespace Wpf.Ui.Abstractions
{
    public interface INavigationViewPageProvider
    {
        object GetPage(Type pageType);
    }
}

namespace Wpf.Ui.Abstractions.Controls
{
    public interface INavigableView<out T>
    {
        T ViewModel { get; }
    }
}

namespace Wpf.Ui.Appearance
{
    // 不跟随系统主题
    public static class SystemThemeWatcher
    {
        public static void Watch(Window window)
        {
        }
    }
}
