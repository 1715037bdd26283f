namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// Whether the on-screen keyboard is shown.
    /// </summary>
    public enum KeyboardMode
        {
            Hidden,
            Visible
        }

    public interface IVirtualKeyboard
    {

        void ShowKeyboard();

        void HideKeyboard();

    }
}
