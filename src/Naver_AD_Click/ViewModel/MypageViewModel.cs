/*
 * Shows the subscription period on the my-page screen as day-precision start and end dates plus a
 * progress percentage, and lets the user jump to another page of the main window. Intialize reads
 * the shared Module_Main login state, so it should run after that state is filled in. When
 * Module_Main.IsFirst is set, both dates are today and progress is zero. Otherwise progress is the
 * share of the period already elapsed, capped at 100 once the end is reached. Every value is a
 * string raising change notification for binding.
 */
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;
using Naver_AD_Click.View;
using Naver_AD_Click.WindowView;
using Newtonsoft.Json;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System;
using System.Windows;
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    /// <summary>
    /// 마이페이지 정보 뷰모델
    /// </summary>
    public class MypageViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Main window view model, kept so PayCommand can change which page the main window shows.
        /// </summary>
        MainWindowViewModel MainWindowModel;

        public bool IsInitialize { get; set; } = false;

        public MypageViewModel(MainWindowViewModel mainWindowModel)
        {
            this.MainWindowModel = mainWindowModel;
        }

        /// <summary>
        /// Recomputes SDate, EDate and Value from Module_Main each time it is called. Nothing here
        /// sets IsInitialize.
        /// </summary>
        public void Intialize()
        {
              
            if (Module_Main.IsFirst)
            {
                this.SDate = DateTime.Now.ToString("yyyy-MM-dd");
                this.EDate = DateTime.Now.ToString("yyyy-MM-dd");
                this.Value = "0";
            }
            else
            {
                // Module_Main holds full date-time strings, and these are cut to day precision so
                // that the progress calculation below counts whole days.
                this.SDate = DateTime.Parse(Module_Main.StartDateTime).ToString("yyyy-MM-dd");
                this.EDate = DateTime.Parse(Module_Main.EndDateTime).ToString("yyyy-MM-dd");

                // Today is re-parsed from its date-only text so it counts from midnight. Example:
                // start 10 days ago and end 20 days ahead gives 10 / 30 * 100 = 33.33…, stored as
                // the double's text without rounding. The check above compares against the full
                // end time, so the last day still takes this branch.
                if (DateTime.Compare(DateTime.Now, DateTime.Parse(Module_Main.EndDateTime)) < 0)
                {
                    this.Value = ((DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd")) - DateTime.Parse(SDate)).TotalDays / (DateTime.Parse(EDate) - DateTime.Parse(SDate)).TotalDays * 100).ToString();
                }
                else
                    this.Value = "100";
            }       
        }

        public string Name
        {
            get { return "OnlineDefaultViewModel"; }
        }

        string _SDate = "";
        public string SDate
        {
            get { return _SDate; }
            set { _SDate = value; RaisePropertyChanged("SDate"); }

        }

        string _EDate = "";
        public string EDate
        {
            get { return _EDate; }
            set { _EDate = value; RaisePropertyChanged("EDate"); }
        }

        string _Value = "";
        public string Value
        {
            get { return _Value; }
            set { _Value = value; RaisePropertyChanged("Value"); }
        }

        string _UserName = "";
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; RaisePropertyChanged("UserName"); }
        }

        string _IsVisible1 = "Visible";
        public string IsVisible1
        {
            get { return _IsVisible1; }
            set { _IsVisible1 = value; RaisePropertyChanged("IsVisible1"); }
        }

        string _IsVisible2 = "Hidden";
        public string IsVisible2
        {
            get { return _IsVisible2; }
            set { _IsVisible2 = value; RaisePropertyChanged("IsVisible2"); }
        }

        string _BgColor = "#2F313F";
        public string BgColor
        {
            get
            { return _BgColor; }
            set { _BgColor = value; RaisePropertyChanged("BgColor"); }
        }

        string _DDay = "D-0";
        public string DDay
        {
            get
            {
                return _DDay; 
            }
            set { _DDay = value; RaisePropertyChanged("DDay"); }
        }

        ICommand _PayCommand;
        public ICommand PayCommand
        {
            get
            {
                if (_PayCommand == null)
                {
                    // Sets the main window's VisibleIDX to 10, which changes the page the main
                    // window shows. The command is created on first access and then reused.
                    _PayCommand = new RelayCommand(param => this.MainWindowModel.VisibleIDX = 10);
                }
                return _PayCommand;
            }
        }

    }
}
