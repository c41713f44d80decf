using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;
using Naver_AD_Click.ViewModel;
using Xunit;

namespace Naver_AD_Click.Tests
{
    public class NoticePageTests
    {
        [Fact]
        public void InitFillsTheNoticeListFromTheService()
        {
            NoticePageViewModel notices = new NoticePageViewModel(null);

            notices.Init();

            // Init counts as done once IsLoadVisible turns to "Hidden". SpinUntil polls for up to
            // 10000 ms and returns false on timeout, which fails the assert.
            Assert.True(SpinWait.SpinUntil(() => notices.IsLoadVisible == "Hidden", 10000));
            Assert.NotEmpty(notices.NoticeList);
            Assert.All(notices.NoticeList, notice => Assert.False(string.IsNullOrEmpty(notice.Title)));
        }

        [Fact]
        public void ARowClickOpensThenClosesItsNotice()
        {
            NoticePageViewModel notices = new NoticePageViewModel(null);
            BoardItemData notice = new BoardItemData { Title = "서비스 점검 안내" };

            // Executing the command twice on the same item must switch Select on and then back
            // off.
            notices.ClickCommand.Execute(notice);
            Assert.True(notice.Select);
            notices.ClickCommand.Execute(notice);
            Assert.False(notice.Select);
        }

        [Fact]
        public void SearchNoticeKeepsTheMatchingTitlesAndAllForAnEmptyText()
        {
            // The list fetched straight from the service is the baseline. The search must shrink
            // it to titles containing the text, and an empty text must bring back every item.
            int all = ((ObservableCollection<BoardItemData>)ApiHelper.GetBoardItemDataList().resultData).Count;
            NoticePageViewModel notices = new NoticePageViewModel(null) { searchNoticeText = "안내" };

            notices.SearchNotice();
            Assert.NotEmpty(notices.NoticeList);
            Assert.True(notices.NoticeList.Count < all);
            Assert.All(notices.NoticeList, notice => Assert.Contains("안내", notice.Title));

            notices.searchNoticeText = string.Empty;
            notices.SearchNotice();
            Assert.Equal(all, notices.NoticeList.Count);
        }

        [Fact]
        public void CalcWidthScalesAColumnFromNineHundredPixels()
        {
            // The width scales by the total width over 900, so 150 * 1200 / 900 = 200.
            Assert.Equal("200", new NoticePageViewModel(null).CalcWidth("150", "1200"));
        }
    }

    public class ExtractionPageTests
    {
        [Fact]
        public void SelectAllTicksAndUnticksEveryKeywordOnBothPages()
        {
            ShoppingoperatorextractionViewModel shopping = new ShoppingoperatorextractionViewModel(null);
            ExtractingNewShoppingOperatorsViewModel newOperators = new ExtractingNewShoppingOperatorsViewModel(null);
            // Both pages get the same two keywords, one unchecked and one already checked.
            // Selecting all must tick the first, and clearing must untick the second.
            foreach (ObservableCollection<SearchKeyWord> keywords in new[] { shopping.KeyWordList, newOperators.KeyWordList })
            {
                keywords.Add(new SearchKeyWord { KeyWord = " 가방" });
                keywords.Add(new SearchKeyWord { KeyWord = " 신발", Checked = true });
            }

            // The chained assignment sets both pages' properties to the same value in one
            // statement.
            shopping.IsCheckedAllTargetkeyword = newOperators.IsCheckedAllTargetkeyword = true;
            Assert.True(shopping.KeyWordList.Concat(newOperators.KeyWordList).All(keyword => keyword.Checked));

            shopping.IsCheckedAllTargetkeyword = newOperators.IsCheckedAllTargetkeyword = false;
            Assert.True(shopping.KeyWordList.Concat(newOperators.KeyWordList).All(keyword => !keyword.Checked));
        }
    }

    public class RelayCommandTests
    {
        [Fact]
        public void ExecuteRunsAnActionWithoutParameterOrWithAString()
        {
            string ran = null;

            // One constructor takes a parameterless action, which Execute runs with a null
            // argument. The other takes an action on a string and passes Execute's argument
            // through.
            new RelayCommand(() => ran = "없음").Execute(null);
            Assert.Equal("없음", ran);
            new RelayCommand((string text) => ran = text).Execute("문자");
            Assert.Equal("문자", ran);
        }
    }

    public class SignOKPageTests
    {
        [Fact]
        public void InitShowsTheNameWithHonorific()
        {
            SignOKViewModel signOK = new SignOKViewModel(null);

            signOK.init("홍길동");

            // init appends the honorific "님" to the name it is given and stores the result in
            // userId.
            Assert.Equal("홍길동님", signOK.userId);
        }
    }

    public class RegistryTests
    {
        [Fact]
        public void WriteRegKeyStoresAValueThatDeleteRegKeyRemovesOnce()
        {
            string path = @"Software\Naver_AD_Click.Tests";

            Assert.True(Module_Registry.WriteRegKey(path, "LoginID", "tester"));
            // The value is read back through Registry.CurrentUser, so WriteRegKey must write to
            // the current user's hive.
            Assert.Equal("tester", Registry.CurrentUser.OpenSubKey(path).GetValue("LoginID"));

            Assert.True(Module_Registry.DeleteRegKey(path, "LoginID"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(path).GetValue("LoginID"));
            // The value is already gone, so a second delete must report false. The key itself
            // stays, which lets OpenSubKey above still succeed.
            Assert.False(Module_Registry.DeleteRegKey(path, "LoginID"));
        }
    }
}
