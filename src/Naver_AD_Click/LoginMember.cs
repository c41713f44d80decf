/*
 * Static fields shared across the process; strings start at "-1", Payment at false.
 */
namespace Naver_AD_Click
{
    class LoginMember
    {
        public static string Memcode = "-1";
        public static bool Payment = false;
        public static string RemainDate = "-1";
        public static string ExpireDate = "-1";
    }
}
