using System.ComponentModel;

namespace _2DTDMScheduler.TabViewModel.Base
{
    /// <summary>Base of the editor's view models: raises PropertyChanged by name.</summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
