using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GARVEVEX.Foundation.Core.Models
{
    /// <summary>
    /// Base of bindable models: tells listeners that a property changed.
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
