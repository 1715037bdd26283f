/*
 * Field decryption service with single-value Decrypt, batch transactions, a wait call and clearing
 * of in-memory data.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IFieldEncryptionService
	{
		string Decrypt(string encryptedData);
		IDecryptionTransaction BeginDecryptionTransaction();
		void WaitingForDecryption();

		void ClearInMemoryData();
	}
}
