/*
 * Shared static state and helpers for the whole app: the main, sub and extend windows, worker
 * thread slots that IsWorking inspects, login and payment flags that ApiHelper fills,
 * registry-backed settings, DES protection of the saved password, machine identifiers from WMI and
 * wmic, a single-instance check, and modal message boxes that also log detail text to timestamped
 * files. JsonController separately parses Country.json into a JObject and records the file's write
 * time. All fields are static and unlocked, so every window and thread sees the same values.
 */
namespace Naver_AD_Click
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Application = System.Windows.Forms.Application;
    using MediaColor = System.Windows.Media.Color;
    using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
    using Color = System.Windows.Media.Color;
    using HorizontalAlignment = System.Windows.HorizontalAlignment;
    using MessageBox = System.Windows.Forms.MessageBox;
    using Orientation = System.Windows.Controls.Orientation;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using TextBox = System.Windows.Controls.TextBox;
    using VerticalAlignment = System.Windows.VerticalAlignment;

    public class JsonController
    {
        public static Newtonsoft.Json.Linq.JObject jobj_city = null;
        public static DateTime Modiday;

        /// <summary>
        /// Reads Country.json by a relative path, so it resolves against the current working
        /// directory rather than StartupPath; a missing or malformed file throws here, and
        /// jobj_city stays null until this succeeds.
        /// </summary>
        public static void LoadCityJson()
        {
            FileInfo fi = new FileInfo("Country.json");
            Modiday = fi.LastWriteTime;
            jobj_city = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText("Country.json"));
        }
    }

    public class Module_Main
    {
        public static System.Threading.Thread thr_Work = null;
        public static System.Threading.Thread thr_Graph = null;
        public static System.Threading.Thread thr_Excel = null;
        public static System.Threading.Thread thr_Stop = null;
        public static Window _MainWindow { get; set; } = null;
        /// <summary>
        /// Shared provider used only by DecryptData; ReadEnvironmentInfo sets its Key and IV, so
        /// decrypting before that call uses the provider's own random key. EncryptData builds a
        /// separate provider.
        /// </summary>
        public static DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

        #region WindowClose
        /// <summary>
        /// The main window is only hidden, so the app keeps running from the tray; a sub or extend
        /// window is closed on its own dispatcher thread and its slot is cleared, so the next open
        /// creates a fresh one. A window matching none of the three is left alone.
        /// </summary>
        public static void WindowClose(Window window)
        {
            if (window != null)
            {
                if (window != _MainWindow)
                {
                    if (window == _SubWindow) _SubWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));
                    if (window == _ExtendWindow) _ExtendWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));
                }                
            }

            if (window == _MainWindow)
            {
                _MainWindow.Hide();
                System.Diagnostics.Debug.WriteLine("WindowClose_MainWindow.WindowState::" + _MainWindow.WindowState);
            }
            if (window == _SubWindow)
            {
                _SubWindow = null;
            }
            if (window == _ExtendWindow)
            {
                _ExtendWindow = null;
            }
        }         
        #endregion

        public static System.Windows.Window _SubWindow { get; set; } = null;
        public static System.Windows.Window _ExtendWindow { get; set; } = null;

        public static System.Threading.Thread Tab1_thr = null;
        public static System.Threading.Thread Tab2_thr = null;
        public static System.Threading.Thread Tab3_thr = null;
        public static System.Threading.Thread Tab4_thr = null;

        public static bool IsFirst = true;
        public static bool IsYesNo = false;
        public static string StartupPath { get; set; } = Application.StartupPath;
        public static Naver_AD_Click.Model.MyInfo MyInfo = new Naver_AD_Click.Model.MyInfo();
        public static readonly string ProductName = "플레이스 정보수집기";
        public static string Hello_Id = string.Empty;
        public static Naver_AD_Click.Model.EnvironmentInfoType EnvironmentInfo = new Model.EnvironmentInfoType();
        public static readonly string REGPATH = @"Software\Ralletra\플레이스 정보수집기";
        /// <summary>
        /// These 8 ASCII bytes serve as both DES key and IV; DES needs exactly 8, so another length
        /// makes the key assignment throw, and any change leaves passwords saved earlier
        /// undecryptable.
        /// </summary>
        public static byte[] DESKey = Encoding.ASCII.GetBytes("ABCDEFGH");

        public static bool 구매여부 = false;

        /// <summary>
        /// Each registry read passes a fallback value as its third argument. All reads share one
        /// try, so the first exception skips every later step, including the key setup and folder
        /// creation, and is swallowed, leaving the remaining settings at their defaults.
        /// </summary>
        public static void ReadEnvironmentInfo()
        {
            try
            {
                EnvironmentInfo.LoginIDSaveFlag = bool.Parse(Module_Registry.ReadRegKey(REGPATH, "LoginIDSaveFlag", true).ToString());
                EnvironmentInfo.Auto3DayAlarm = bool.Parse(Module_Registry.ReadRegKey(REGPATH, "Auto3DayAlarm", true).ToString());
                EnvironmentInfo.Guid = (string)Module_Registry.ReadRegKey(REGPATH, "GUID", Guid.NewGuid().ToString());
                EnvironmentInfo.ReadAlarmDate = Module_Registry.ReadRegKey(REGPATH, "ReadAlarmDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).ToString();

                EnvironmentInfo.LoginIDSaveFlag = bool.Parse(Module_Registry.ReadRegKey(REGPATH, "LoginIDSaveFlag", true).ToString());
                EnvironmentInfo.AutoLogin = bool.Parse(Module_Registry.ReadRegKey(REGPATH, "AutoLogin", false).ToString());

                // Key and IV must be in place before DecryptData runs a few lines below.
                DES.Key = DESKey;
                DES.IV = DESKey;

                EnvironmentInfo.LoginID = (string)Module_Registry.ReadRegKey(REGPATH, "LoginID", "");
                EnvironmentInfo.LoginPassword = DecryptData((string)Module_Registry.ReadRegKey(REGPATH, "LoginPassword", ""));

                // CreateDirectory does nothing when the folder already exists.
                System.IO.Directory.CreateDirectory(EnvironmentInfo.FileReceivePath);
            }
            catch (Exception exc)
            {

            }
        }

        public static System.Threading.Thread LoginThread = null;
        public static bool IsLogin = false;

        public static string StartDateTime = "";
        public static string EndDateTime = "";
        public static string Pay_key = "";
        public static string Product_Price = "";

        public static Model.BankInformation bankInformation = new Model.BankInformation();        
        public static bool IsPay = false;

        public static string hdd()
        {
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
            disk.Get();
            return disk["VolumeSerialNumber"].ToString();
        }

        /// <summary>
        /// Volume serial of C: followed by the UUID digits; e.g. serial ABCD1234 and UUID 12AB34CD
        /// give ABCD123412AB34CD. If GetUUID fails it returns empty and only the serial remains,
        /// while a WMI failure here is logged and gives an empty string.
        /// </summary>
        public static string GetHdd()
        {
            try
            {
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
                disk.Get();
                return disk["VolumeSerialNumber"].ToString() + GetUUID();
            }
            catch(Exception exc)
            {
                SaveExceptionMessage(exc.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs wmic in a hidden cmd and cleans its output by trimming and removing the header word
        /// UUID and every hyphen, so a header line followed by 12AB-34CD becomes 12AB34CD; errors
        /// are logged and give an empty string.
        /// </summary>
        public static string GetUUID()
        {
            
            try
            {
                var process = new Process();
                var start_info = new ProcessStartInfo();
                start_info.WindowStyle = ProcessWindowStyle.Hidden;
                start_info.FileName = @"CMD.exe";
                start_info.Arguments = @"/C wmic csproduct get UUID";
                start_info.CreateNoWindow = true;
                process.StartInfo = start_info;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                string uuid = process.StandardOutput.ReadToEnd().Trim().Replace("UUID", "").Trim().Replace("-", "").Trim();
                process.Dispose();
                return uuid;
            }
            catch(Exception exc)
            {
                SaveExceptionMessage(exc.ToString());
                return string.Empty;
            }
        }

        #region 데이터복호화
        /// <summary>
        /// Empty input returns empty without using DES. The Base64 text is decrypted into a
        /// MemoryStream; GetBuffer returns the whole internal buffer, which can be longer than the
        /// data and is zero-filled past it, so the NUL characters are stripped. A failure logs the
        /// detail, shows a message box and returns empty.
        /// </summary>
        public static string DecryptData(string Data)
        {
            if (Data.Length == 0)
                return "";
            try
            {
                MemoryStream MS = new MemoryStream();
                CryptoStream CS = new CryptoStream(MS, DES.CreateDecryptor(),
                                                   CryptoStreamMode.Write);

                byte[] InArray = Convert.FromBase64String(Data);
                CS.Write(InArray, 0, InArray.Length);
                CS.FlushFinalBlock();
                CS.Dispose();

                return Encoding.UTF8.GetString(MS.GetBuffer()).Replace("\0", "");
            }
            catch (Exception exc)
            {
                ShowMessageBox("", "데이터 복호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", exc.ToString());
                return "";
            }
        }
        #endregion        
        #region 프로그램 중복 확인
        /// <summary>
        /// The running copy itself matches the name, so more than one process means another copy is
        /// open; if the lookup throws, the error is logged and true is returned, which makes App
        /// quit.
        /// </summary>
        public static bool GetOverlapStatus()
        {
            try
            {
                var proc = Process.GetProcessesByName(Application.ProductName);
                if (proc.GetLength(0) > 1)
                    return true;
                return false;
            }
            catch (Exception exc)
            {
                SaveExceptionMessage(exc.ToString());
                return true;
            }
        }
        #endregion        
        #region 이벤트 선택 
        /// <summary>
        /// Any string other than Yes or No leaves IsYesNo unchanged.
        /// </summary>
        public static void YesNo(string Type)
        {
            if (Type == "No") IsYesNo = false;
            if (Type == "Yes") IsYesNo = true;
        }
        #endregion        
        #region 작업중확인
        /// <summary>
        /// Returns true, after showing a message, when new work must not start: any of the four
        /// worker threads alive, not logged in with V 1 or 2, or not paid with V 1. Any other V
        /// skips the login and payment checks; e.g. V 2 while logged in but unpaid returns false.
        /// </summary>
        public static bool IsWorking(int V = 1)
        {
            if (thr_Stop != null && thr_Stop.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            if (thr_Graph != null && thr_Graph.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }

            if (thr_Work != null && thr_Work.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }

            if (thr_Excel != null && thr_Excel.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }

            if (!IsLogin && V == 1)
            {
                ShowMessageBox("", "로그인 후 이용해주세요.");
                return true;
            }

            if (!IsLogin && V == 2)
            {
                ShowMessageBox("", "로그인 후 이용해주세요.");
                return true;
            }

            if(!IsPay && V == 1)
            {
                ShowMessageBox("", "결제 후 이용해주세요.");
                return true;
            }

            return false;
        }
        #endregion        
        #region 메세지팝업
        /// <summary>
        /// Logs Data first, then shows a modal, topmost dialog owned by OwnerWindow, else by the
        /// main window, else centred on screen. WPF refuses an owner that has never been shown, so
        /// that case falls back to centring. ShowDialog blocks until the dialog closes; if building
        /// or showing it throws, a WinForms box with the prompt is shown on the main window's
        /// dispatcher.
        /// </summary>
        public static void ShowMessageBoxYesNo(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            if (!string.IsNullOrEmpty(Data))
                SaveExceptionMessage(Data);
            try
            {
                WindowView.Win_MessageBoxYesNo win = new WindowView.Win_MessageBoxYesNo();
                if (OwnerWindow != null)
                    win.Owner = OwnerWindow;
                else if (_MainWindow != null)
                {
                    try
                    {
                        win.Owner = _MainWindow;
                    }
                    catch
                    {
                        win.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    }
                }
                else
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (!string.IsNullOrEmpty(Title))
                    win.Title = Title;
                else
                    win.Title = ProductName;

                if (!string.IsNullOrEmpty(Title))
                    win.Label_Title.Content = Title;
                if (string.IsNullOrEmpty(win.Label_Title.Content.ToString()))
                    win.Label_Title.Content = "";
              
                // Both branches put the whole Prompt in the label, since a one-element split is
                // Prompt itself.
                var splitstr = Prompt.Split('\n');
                if (splitstr.Length == 1) win.Description_Label1.Text = splitstr[0];
                else
                {
                    win.Description_Label1.Text = Prompt;
                }
                win.Topmost = true;
                win.ShowDialog();
            }
            catch (Exception exc)
            {
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                }));
                return;
            }
        }
        #endregion        
        #region 데이터암호화
        /// <summary>
        /// Uses its own provider with DESKey as both key and IV, encrypts the UTF-8 bytes and
        /// Base64-encodes ToArray, which holds exactly the written bytes. With the default padding,
        /// a 5-byte input fills one 8-byte block and yields 12 Base64 characters. Empty input
        /// returns empty; a failure logs, shows a message and returns empty.
        /// </summary>
        public static string EncryptData(string Data)
        {
            if (Data.Length == 0)
                return "";
            try
            {
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                MemoryStream MS = new MemoryStream();

                CryptoStream CS = new CryptoStream(MS, DES.CreateEncryptor(DESKey, DESKey),
                                                   CryptoStreamMode.Write);

                byte[] inArray = Encoding.UTF8.GetBytes(Data);
                CS.Write(inArray, 0, inArray.Length);
                CS.FlushFinalBlock();
                CS.Dispose();

                return Convert.ToBase64String(MS.ToArray());
            }
            catch (Exception exc)
            {
                ShowMessageBox("NRelationKeyword", "데이터 암호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", exc.ToString());
                return "";
            }
        }
        #endregion        
        #region 윈도우최소
        public static void WindowMiniMize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }
        #endregion        
        #region 익셉션
        /// <summary>
        /// Writes text to StartupPath\Exception under a name made of the time to the second, so two
        /// messages in the same second overwrite each other; any write error, such as a missing
        /// folder, is swallowed.
        /// </summary>
        public static void SaveExceptionMessage(string text)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("SaveExceptionMessage::" + text);
                File.WriteAllBytes(StartupPath + @"\Exception\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt", System.Text.Encoding.UTF8.GetBytes(text));
            }
            catch
            {

            }
        }
        #endregion        
        #region 메세지팝업
        /// <summary>
        /// Same flow as ShowMessageBoxYesNo, except that setting the owner is not guarded, so a
        /// failure there falls to the WinForms fallback, and an empty label defaults to the product
        /// name.
        /// </summary>
        public static void ShowMessageBox(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            if (!string.IsNullOrEmpty(Data))
                SaveExceptionMessage(Data);
            try
            {
                WindowView.Win_MessageBox win = new WindowView.Win_MessageBox();
                if (OwnerWindow != null)
                    win.Owner = OwnerWindow;
                else if (_MainWindow != null)
                    win.Owner = _MainWindow;
                else
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (!string.IsNullOrEmpty(Title))
                    win.Title = Title;
                else
                    win.Title = ProductName;

                if (!string.IsNullOrEmpty(Title))
                    win.Label_Title.Content = Title;
                if (string.IsNullOrEmpty(win.Label_Title.Content.ToString()))
                    win.Label_Title.Content = "플레이스 정보수집기";
             
                win.Description_Label1.Text = Prompt;
                win.Topmost = true;
                win.ShowDialog();
            }
            catch
            {
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                }));
                return;
            }
        }
        #endregion
    }
}
