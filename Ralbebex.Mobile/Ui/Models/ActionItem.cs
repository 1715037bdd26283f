/*
 * Holds the visibility flag, icon and text for one action entry.
 */
namespace Ralbebex.Mobile.Ui.Models
{
    public class ActionItem
    {
        public bool IsVisible { get; set; }
        public string IconSource { get; set; }
        public string Text { get; set; }
    }
}
