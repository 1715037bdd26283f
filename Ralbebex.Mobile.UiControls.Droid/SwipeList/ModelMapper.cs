using System;
using System.ComponentModel;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Color = Xamarin.Forms.Color;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// What a swipe row shows, read by name from the item it stands for (any tier model: a
    /// property the item lacks reads as empty). The item's property changes are passed on, so
    /// the row's holder can update.
    /// </summary>
    internal class ModelMapper : INotifyPropertyChanged
    {
        private object data;
        private ActionButtonCollection swipeButtonCollection;

        public event PropertyChangedEventHandler PropertyChanged;

        public ModelMapper(object data)
        {
            UpdateData(data);
        }

        public SwipeViewHolder Holder { get; set; }

        /// <summary>
        /// Points the mapper at the item (a recycled row may show another instance of it).
        /// </summary>
        public void UpdateData(object newData)
        {
            if (data is INotifyPropertyChanged oldSource)
                oldSource.PropertyChanged -= OnDataPropertyChanged;
            data = newData;
            if (data is INotifyPropertyChanged source)
                source.PropertyChanged += OnDataPropertyChanged;
        }

        private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The buttons are built once from the item; this makes the next read build them again.
        /// </summary>
        public void InvalidateSwipeButtonCollection() => swipeButtonCollection = null;

        public ActionButtonCollection SwipeButtonCollection => swipeButtonCollection ?? (swipeButtonCollection = Get<ActionButtonCollection>());

        public string TierId => Get<string>();
        public SwipeListCellLayoutType SelectedCellLayoutType => Get<SwipeListCellLayoutType>("CellLayoutType");
        public bool IsSwipeUndoVisible => Get<bool>();
        public bool IsSwipeGestureDisabled => Get<bool>();
        public bool DisableLeftToRightSwipeGesture => Get<bool>();
        public int RowHeight => Get<int>();
        public int FadeColorChangeTimeMs => Get<int>();
        public bool IsSelected => Get<bool>();
        public string UncheckedImageName => Get<string>();
        public string CheckedImageName => Get<string>();
        public string IconText => Get<string>();
        public string MainText => Get<string>();
        public bool MainTextItalic => Get<bool>();
        public string InfoText1 => Get<string>();
        public string InfoText2 => Get<string>();
        public string OptionalText1 => Get<string>();
        public string OptionalText2 => Get<string>();
        public string Measure1Label => Get<string>();
        public string Measure2Label => Get<string>();
        public string ItemCount => Get<object>()?.ToString();
        public string ArriveTime => Get<string>();
        public string DepartTime => Get<string>();
        public string Purpose => Get<string>();
        public string StatusText => Get<string>();
        public string AssetStateImage => Get<string>();
        public Color BackgroundColor => Get<Color>();
        public Color StatusTextColor => Get<Color>();
        public Color StatusBoxColor => Get<Color>();
        public Color ArriveTimeStatusTextColor => Get<Color>();
        public Color DepartTimeStatusTextColor => Get<Color>();

        private T Get<T>([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            var value = data?.GetType().GetProperty(name)?.GetValue(data);
            return value is T typed ? typed : default(T);
        }
    }
}
