/*
 * List view that recycles cells by default, clears the selection as soon as an item is selected,
 * and hands scroll requests to a delegate its owner sets; ScrollToRow does nothing while none is
 * set.
 */
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class FieldDataListView : ListView
  {
    public Action<int> ScrollToRowDelegate { get; set; }
    public void ScrollToRow(int itemIndex)
    {
      ScrollToRowDelegate?.Invoke(itemIndex);
    }

    public bool SwipeEnabled { get; set; }

    public FieldDataListView() : this(ListViewCachingStrategy.RecycleElement)
    {
    }

    public FieldDataListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
    {
      ItemSelected += FieldDataListView_ItemSelected;
    }

    private void FieldDataListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      SelectedItem = null;
    }
  }
}
