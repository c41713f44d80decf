/*
 * A plain holder with no change notification; FileReceivePath is the one property never read from
 * the registry, and it defaults to an Exception folder under the app's base directory.
 */
using System;
using System.IO;

namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 레지스트리에 저장되는 환경설정. Module_Main.ReadEnvironmentInfo가 읽고 App이 종료할 때 쓴다.
    /// </summary>
    public class EnvironmentInfoType
    {
        public bool LoginIDSaveFlag { get; set; }
        public bool Auto3DayAlarm { get; set; }
        public string Guid { get; set; } = string.Empty;
        public string ReadAlarmDate { get; set; } = string.Empty;
        public bool AutoLogin { get; set; }
        public string LoginID { get; set; } = string.Empty;
        /// <summary>
        /// Decrypted when read, and encrypted again when written on exit.
        /// </summary>
        public string LoginPassword { get; set; } = string.Empty;
        public string FileReceivePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Exception");
    }
}
