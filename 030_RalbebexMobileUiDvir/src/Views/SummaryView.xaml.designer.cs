namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    /// <summary>
    /// SummaryView
    /// </summary>
    public partial class SummaryView
    {
        
        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SummaryView));
        }
    }
}
