/*
 * Starts the app: quits when another copy is running, otherwise loads registry settings, builds
 * the main window around a MainWindowViewModel, shares that view model with the tray icon's
 * NotifyIconViewModel and then starts login. On exit it writes the auto-login flag, the ID and the
 * encrypted password back to the registry and disposes the tray icon.
 */
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click
{
    public partial class App : Application
    {
        TaskbarIcon notifyIcon;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if (Module_Main.GetOverlapStatus())
            {
                Module_Main.ShowMessageBox("", "프로그램이 이미 실행중입니다.");
                Shutdown();
                return;
            }

            Module_Main.ReadEnvironmentInfo();
            Module_Registry.ClassesReadRegKey();

            MainWindowViewModel mainWindowModel = new MainWindowViewModel();
            MainWindow mainWindow = new MainWindow { DataContext = mainWindowModel };
            // Set before any later message box so dialogs take the main window as owner, and so
            // WindowClose recognises it and hides it instead of closing it.
            Module_Main._MainWindow = mainWindow;
            MainWindow = mainWindow;
            mainWindowModel.VisibleIDX = 0;
            mainWindow.Show();

            notifyIcon = (TaskbarIcon)FindResource("NotifyIcon");
            notifyIcon.DataContext = new NotifyIconViewModel { mainWindowModel = mainWindowModel };

            mainWindowModel.LoginViewModel.Intialize();
        }

        //다음 실행때 자동 로그인하도록 로그인 정보를 저장한다
        protected override void OnExit(ExitEventArgs e)
        {
            // notifyIcon is still null when startup quit on a duplicate copy, so that path skips
            // the registry writes.
            if (notifyIcon != null)
            {
                Module_Registry.WriteRegKey(Module_Main.REGPATH, "AutoLogin", Module_Main.EnvironmentInfo.AutoLogin);
                Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginID", Module_Main.EnvironmentInfo.LoginID);
                Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginPassword", Module_Main.EncryptData(Module_Main.EnvironmentInfo.LoginPassword));
                notifyIcon.Dispose();
            }
            base.OnExit(e);
        }
    }
}
