namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Provides text height and width measurements.
    /// </summary>
    public interface ITextMeasurer
    {
        /// <summary>
        /// Calculates the height of a label for text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.Double.</returns>
        double CalcLabelHeightForText(string text, int width,double fontSize);
    }
}
