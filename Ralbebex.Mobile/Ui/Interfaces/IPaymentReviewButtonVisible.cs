/*
 * Read-only flag telling whether the review items button should be shown.
 */
namespace Ralbebex.Mobile.Ui.Interfaces
{
	public interface IPaymentReviewButtonVisible
	{
		bool ReviewItemsButtonVisible { get; }
	}
}
