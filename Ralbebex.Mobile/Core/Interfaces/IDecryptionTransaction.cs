/*
 * Batch decryption steps: collecting an object's encrypted properties, decrypting them with a
 * retry callback, looking up results by encrypted value, finishing.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IDecryptionTransaction
	{
		void CollectEncryptedObjectProperties<T>(T obj);
		void DecryptCollectedProperties(System.Func<bool> requestRetry);

		string RetrieveDecryptedValue(string encValue);
		void Finish();
	}
}
