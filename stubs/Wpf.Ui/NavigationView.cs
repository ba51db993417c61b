// 代替 WPF-UI（此处无法获取）：左侧是菜单，右侧是标题和 Navigate 打开的页面
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Navigation;
using Wpf.Ui.Abstractions;

namespace Wpf.Ui.Controls
{
    public interface INavigationView
    {
    }

    public class NavigationView : ContentControl, INavigationView
    {
        public static readonly DependencyProperty MenuItemsSourceProperty =
            DependencyProperty.Register(nameof(MenuItemsSource), typeof(IEnumerable), typeof(NavigationView));

        public static readonly DependencyProperty FooterMenuItemsSourceProperty =
            DependencyProperty.Register(nameof(FooterMenuItemsSource), typeof(IEnumerable), typeof(NavigationView));

        readonly ContentControl header = new(), autoSuggestBox = new(), contentOverlay = new();

        readonly Frame frame = new() { NavigationUIVisibility = NavigationUIVisibility.Hidden };

        INavigationViewPageProvider pageProvider;

        public NavigationView()
        {
            ItemsControl menu = new(), footer = new();
            menu.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(MenuItemsSource)) { Source = this });
            footer.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(FooterMenuItemsSource)) { Source = this });
            // The pane is a fixed 200 wide with no toggle, unlike WPF-UI, whose pane can be
            // collapsed.
            var pane = new DockPanel { Width = 200, Children = { autoSuggestBox, footer, menu } };
            DockPanel.SetDock(autoSuggestBox, Dock.Top);
            DockPanel.SetDock(footer, Dock.Bottom);
            DockPanel.SetDock(pane, Dock.Left);
            DockPanel.SetDock(header, Dock.Top);
            Content = new DockPanel { Children = { pane, header, new Grid { Children = { frame, contentOverlay } } } };

            // 点击菜单项时打开它的页面
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
            {
                // Clicks navigate without marking any item active, unlike WPF-UI, which highlights
                // the selected item.
                if (e.OriginalSource is NavigationViewItem item)
                {
                    Navigate(item.TargetPageType);
                }
            }));
        }

        public IEnumerable MenuItemsSource
        {
            get => (IEnumerable)GetValue(MenuItemsSourceProperty);
            set => SetValue(MenuItemsSourceProperty, value);
        }

        public IEnumerable FooterMenuItemsSource
        {
            get => (IEnumerable)GetValue(FooterMenuItemsSourceProperty);
            set => SetValue(FooterMenuItemsSourceProperty, value);
        }

        public object Header
        {
            get => header.Content;
            set => header.Content = value;
        }

        public object AutoSuggestBox
        {
            get => autoSuggestBox.Content;
            set => autoSuggestBox.Content = value;
        }

        public object ContentOverlay
        {
            get => contentOverlay.Content;
            set => contentOverlay.Content = value;
        }

        public void SetPageProviderService(INavigationViewPageProvider navigationViewPageProvider) =>
            pageProvider = navigationViewPageProvider;

        public bool Navigate(Type pageType)
        {
            object page = pageProvider?.GetPage(pageType);
            return page != null && frame.Navigate(page);
        }
    }

    // 菜单项：图标在文字前
    public class NavigationViewItem : System.Windows.Controls.Button
    {
        readonly ContentPresenter icon = new(), label = new();

        public NavigationViewItem()
        {
            base.Content = new StackPanel { Orientation = Orientation.Horizontal, Children = { icon, label } };
        }

        public new object Content
        {
            get => label.Content;
            set => label.Content = value;
        }

        public object Icon
        {
            get => icon.Content;
            set => icon.Content = value;
        }

        public Type TargetPageType { get; set; }
    }
}
