/*
 * Base class for view models that raises PropertyChanged with the given name. RaisePropertyChanged
 * is only an alias, and nothing is raised while no handler is subscribed.
 */
using System.ComponentModel;

namespace Naver_AD_Click.ViewModel
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
