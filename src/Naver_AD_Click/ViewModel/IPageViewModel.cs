/*
 * Contract for page view models: each one exposes a Name string.
 */
namespace Naver_AD_Click.ViewModel
{
    public interface IPageViewModel
    {
        string Name { get; }
    }
}
