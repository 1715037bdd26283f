namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// Whether the on-screen keyboard is shown.
    /// </summary>
    public enum KeyboardMode
        {
            Hidden,
            Visible,
            // Names the entries and the renderer use: a scan-only or hardware-keyboard field hides
            // the on-screen keyboard, one that takes typing shows it.
            Hide = Hidden,
            Suppressed = Hidden,
            Hard = Hidden,
            DedicatedScanner = Hidden,
            Soft = Visible,
            KeyboardWedge = Visible
        }

    public interface IVirtualKeyboard
    {

        void ShowKeyboard();

        void HideKeyboard();

    }
}
