// 代替 WPF-UI（此处无法获取）：本项目用到的控件，只做各自最简单的事
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls")]

namespace Wpf.Ui.Controls
{
    public enum WindowBackdropType
    {
        None,
        Mica
    }

    public enum SymbolRegular
    {
        ArrowDown24,
        ArrowUp24,
        DataHistogram24,
        Home24,
        MusicNote124,
        Next24,
        Pause24,
        Play24,
        Previous24,
        Settings24,
        TextBulletListLtr24,
        TextDescription24
    }

    // 使用系统标题栏的普通窗口
    public class FluentWindow : Window
    {
        public bool ExtendsContentIntoTitleBar { get; set; }

        public WindowBackdropType WindowBackdropType { get; set; }
    }

    public class TitleBar : Control
    {
    }

    public class BreadcrumbBar : ItemsControl
    {
    }

    public class AutoSuggestBox : TextBox
    {
    }

    public class SnackbarPresenter : ContentPresenter
    {
    }

    public class Image : System.Windows.Controls.Image
    {
    }

    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }

    // 按钮的图标就是它的内容
    public class Button : System.Windows.Controls.Button
    {
        /// <summary>
        /// Setting Icon replaces any Content, unlike WPF-UI, where the icon shows beside the
        /// content.
        /// </summary>
        public object Icon
        {
            get => Content;
            set => Content = value;
        }
    }

    // 以文字显示图标的名称
    public class SymbolIcon : TextBlock
    {
        public SymbolIcon()
        {
        }

        public SymbolIcon(SymbolRegular symbol, double fontSize)
        {
            Symbol = symbol;
            FontSize = fontSize;
        }

        public SymbolRegular Symbol
        {
            get;
            set => Text = (field = value).ToString();
        }
    }
}
