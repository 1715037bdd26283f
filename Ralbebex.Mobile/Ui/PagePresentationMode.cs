/*
 * How a page is shown: on its own, pushed, or pushed modally, numbered from 0.
 */
namespace Ralbebex.Mobile.Ui
{
	public enum PagePresentationMode
	{
		Standalone,
		Pushed,
		PushedModal,
	}
}
