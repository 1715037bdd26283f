namespace GARVEVEX.Foundation.Ui.Controls.Models
{
    /// <summary>An item of an image list, handed to the list's selection handler.</summary>
    public class XImageListItem
    {
    }
}
