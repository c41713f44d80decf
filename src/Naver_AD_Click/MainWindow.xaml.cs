/*
 * Code-behind of the borderless main window: title-bar dragging, minimizing, maximize toggling,
 * hiding on close, and passing size and state changes to the child view models reached through the
 * MainWindowViewModel that App sets as DataContext.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Naver_AD_Click.ViewModel;
using Tools;

namespace Naver_AD_Click
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if DataContext is anything but a MainWindowViewModel.
        /// </summary>
        MainWindowViewModel ViewModel => (MainWindowViewModel)DataContext;

        //테두리 없는 창을 타이틀 바로 끌어 옮긴다
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Releasing capture and then sending a non-client button-down on the caption lets
            // Windows run its own move loop, as if the user had grabbed a normal title bar.
            ContorlsEvent.ReleaseCapture();
            ContorlsEvent.SendMessage(new WindowInteropHelper(this).Handle, ContorlsEvent.WM_NCLBUTTONDOWN, ContorlsEvent.HT_CAPTION, 0);
        }

        private void MiniMize_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.WindowMiniMize(this);
        }

        private void MaxiMize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        //닫으면 트레이로 숨는다
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.WindowClose(this);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ViewModel.ShoppingoperatorextractionViewModel.SizeChange();
            ViewModel.ExtractingNewShoppingOperatorsViewModel.SizeChange();
        }

        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            ViewModel.NoticePageViewModel.WindowMaximMize(this);
        }
    }
}
