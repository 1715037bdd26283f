/*
 * Holds total and visible counts with their labels for a filter page. The setters raise no change
 * notification, so derived classes call OnPropertiesChanged after updating them. That call
 * notifies all six properties, including the derived string values.
 */
namespace Ralbebex.Mobile.Ui.ViewModels
{
    public abstract class FilterViewModelBase : MlxViewModel
    {
        public abstract void LoadData();

        public string TotalLabel {get; set;}
        public int TotalCount { get; set; }
        public string TotalValue => TotalCount.ToString();


        public string VisibleLabel { get; set; }
        public int VisibleCount { get; set; }
        public string VisibleValue => VisibleCount.ToString();


        public virtual void OnPropertiesChanged()
        {
            OnPropertyChanged("TotalLabel");
            OnPropertyChanged("TotalCount");
            OnPropertyChanged("TotalValue");
            OnPropertyChanged("VisibleLabel");
            OnPropertyChanged("VisibleCount");
            OnPropertyChanged("VisibleValue");
        }
    }
}
