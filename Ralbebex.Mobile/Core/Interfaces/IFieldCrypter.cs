/*
 * Decrypts one field value given as base64 text, returning a string.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IFieldCrypter
	{
		string Decrypt(string b64data);
	}
}
