namespace Ralbebex.Mobile.Ui.Core.Views
{
    /// <summary>
    /// Visual role of an XButton. Default comes first and has the value 0.
    /// </summary>
    public enum XButtonStyle
    {
        Default,
        // The cancel buttons' name for the plain style.
        Neutral = Default,
        Primary,
        Secondary,
        Destructive
    }
}
