/*
 * Editor that undoes any edit leaving text longer than a positive MaxLength by restoring the
 * previous value.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class CustomEditor : Editor
  {
    public int MaxLength { get; set; }

    public CustomEditor()
    {
      TextChanged += OnTextChanged;
    }

    protected void OnTextChanged(object sender, TextChangedEventArgs e)
    {
      if(MaxLength > 0)
      {
        if(Text != null && Text.Length > MaxLength)
        {
          // Unhooked so the restore does not re-enter this handler.
          TextChanged -= OnTextChanged;
          Text = e.OldTextValue;
          TextChanged += OnTextChanged;
        }
      }
    }
  }
}
