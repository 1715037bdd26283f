/*
 * Defines form lifecycle states; aliases share values, so Open equals NONE and Closed equals
 * Submitted.
 */
namespace Ralbebex.Mobile.FieldData.Entities
{
	public enum FormState {
		NONE = 0,
		Unknown = NONE,
		Open = NONE,
		Draft = 1,
		FormDraft = Draft,
		DRAFT = Draft,
		NotFinished = Draft,
		Submitted = 2,
		Closed = Submitted,
		Sent = 3
	}
}
