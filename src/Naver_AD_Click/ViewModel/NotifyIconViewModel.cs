/*
 * Backs the system tray icon. Its commands show or hide the main window together with any sub or
 * extended window that exists, switch the main window to a login-dependent page, or shut the
 * application down. Every command getter builds a new DelegateCommand, a minimal ICommand that
 * runs an Action and is always enabled unless CanExecuteFunc says otherwise. The window references
 * and login state come from Module_Main. mainWindowModel must be assigned before LogoutCommand
 * runs.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Naver_AD_Click.Model;

namespace Naver_AD_Click.ViewModel
{
    public class NotifyIconViewModel : ObservableObject
    {
        public MainWindowViewModel mainWindowModel { get; set; } = null;

        protected string _NotifyText = "플레이스 정보수집기";
        public string NotifyText
        {
            get
            { return _NotifyText; }
            set
            {
                _NotifyText = value;
                OnPropertyChanged("NotifyText");
            }
        }

        /// <summary>
        /// Returns a fresh command on each access instead of caching one.
        /// </summary>
        public ICommand ShowWindowCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = () =>
                    {
                        // The stored main window is assigned back to
                        // Application.Current.MainWindow before Show, so the window shown is
                        // always Module_Main._MainWindow.
                        Application.Current.MainWindow = Module_Main._MainWindow;
                        Application.Current.MainWindow.Show();

                        if (Module_Main._SubWindow != null)
                            Module_Main._SubWindow.Show();

                        if (Module_Main._ExtendWindow != null)
                            Module_Main._ExtendWindow.Show();
                    }
                };
            }
        }
        public ICommand HideWindowCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = () =>
                    {
                        // Unlike ShowWindowCommand, this hides whatever
                        // Application.Current.MainWindow currently is.
                        Application.Current.MainWindow.Hide();

                        if (Module_Main._SubWindow != null)
                            Module_Main._SubWindow.Hide();

                        if (Module_Main._ExtendWindow != null)
                            Module_Main._ExtendWindow.Hide();
                    }
                };
            }
        }
        public ICommand ExitApplicationCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = () => ExitApplication()
                };
            }
        }

        public ICommand LogoutCommand
        {
            get
            {
                return new DelegateCommand
                {
                   
                    CommandAction = () =>
                    {
                        // The two checks cover both cases: not logged in gives VisibleIDX 1, and
                        // logged in gives VisibleIDX 0.
                        if (!Module_Main.IsLogin)
                            mainWindowModel.VisibleIDX = 1;
                        if (Module_Main.IsLogin)
                            mainWindowModel.VisibleIDX = 0;
                    }
                };
            }
        }

        public void ExitApplication()
        {
            Application.Current.Shutdown();
        }
    }

    /// <summary>
    /// Minimal ICommand: Execute ignores its parameter and runs CommandAction.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        public Action CommandAction { get; set; }
        public Func<bool> CanExecuteFunc { get; set; }

        public void Execute(object parameter)
        {
            CommandAction();
        }

        public bool CanExecute(object parameter)
        {
            // With no CanExecuteFunc the command is always enabled.
            return CanExecuteFunc == null || CanExecuteFunc();
        }

        public event EventHandler CanExecuteChanged
        {
            // Re-querying is handed to WPF's CommandManager.RequerySuggested, so CanExecute is
            // re-evaluated whenever WPF suggests it.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
