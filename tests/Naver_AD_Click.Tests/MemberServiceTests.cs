using System;
using System.IO;
using System.Linq;
using Naver_AD_Click.Helper;
using Naver_AD_Click.Util;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Naver_AD_Click.Tests
{
    // These talk to the stand-in server that tests/run starts (stubs/Server).
    public class MemberServiceTests
    {
        static string NewId()
        {
            // A "t" followed by the first 10 hex digits of a hyphen-free GUID gives an
            // 11-character id, such as "t3f2a9c01b7".
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        [Fact]
        public void UserLoginAcceptsAJoinedMemberAndRefusesAWrongPassword()
        {
            string id = NewId();
            Assert.True(ApiHelper.ConfirmJoin(id, "pw1234", "pw1234", "테스트", "01012345678", id + "@example.com"));

            Assert.True(ApiHelper.UserLogin(id, "pw1234"));
            // A single added character in the password must already be refused.
            Assert.False(ApiHelper.UserLogin(id, "pw12345"));
        }

        [Fact]
        public void FindAccountTellsTheIdOnlyForTheJoinedNameAndEmail()
        {
            string id = NewId();
            Assert.True(ApiHelper.ConfirmJoin(id, "pw1234", "pw1234", "찾기", "01012345678", id + "@example.com"));

            // The email is given in different letter case from the join, so the lookup must match
            // case-insensitively. A different domain must not reveal the id.
            Assert.Contains(id, ApiHelper.FindAccount("찾기", id + "@EXAMPLE.com"));
            Assert.DoesNotContain(id, ApiHelper.FindAccount("찾기", id + "@example.net"));
        }

        [Fact]
        public void CertPhoneReturnsASixDigitCode()
        {
            Assert.Matches("^[0-9]{6}$", ApiHelper.CertPhone("01012345678"));
        }

        [Fact]
        public void PayWebSendDeliversTheRowsWithTheSiteAndMemberCode()
        {
            string memcode = NewId();
            string rows = "[{\"name\":\"하늘상사\",\"tel\":\"02-1234-5678\"}]";

            PayWeb.Send(rows, "네이버", memcode);

            string kept = Path.Combine(Environment.GetEnvironmentVariable("STUB_SERVER_STATE"), "rows.json");
            // Single throws unless exactly one stored entry has this memcode, which the fresh id
            // makes unique.
            JToken sent = JArray.Parse(File.ReadAllText(kept)).Single(entry => (string)entry["memcode"] == memcode);
            Assert.Equal("네이버", (string)sent["site"]);
            Assert.Equal(rows, (string)sent["rows"]);
        }
    }
}
