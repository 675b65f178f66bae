/*
 * Gives view models INotifyPropertyChanged; subclasses call OnPropertyChanged with a property's
 * name after changing it, so bindings refresh.
 */
namespace Excel_Tool_V2
{
    using System.ComponentModel;

    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
