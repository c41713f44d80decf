/*
 * Supplies an empty, stateless page view model identified only by its Name string.
 */
using System.Windows;

namespace Naver_AD_Click.ViewModel
{
    public class LoadingViewModel : ObservableObject, IPageViewModel
    {
        public string Name { get { return "LoadingViewModel"; } }

        public LoadingViewModel() { }
    }
}
