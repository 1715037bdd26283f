/*
 * Reads typed XML data from a primary file and keeps a sibling backup file for recovery.
 * ReadFileNoNull tries the primary first; if that fails it logs a warning and reads the backup
 * instead. It throws a FileLoadException naming the backup when the backup is absent or also
 * unreadable. DoBackup copies what Read returns from the primary into the backup.
 */
namespace Ralbebex.Mobile.Core.Util
{
	using System.IO;

	using GARVEVEX.Foundation.Core.Interfaces;
	using GARVEVEX.Foundation.Core.UnityExt;
	using GARVEVEX.Foundation.Core.Xml;
	using Exceptions;

	public class BackupXmlFileManager<T> : XmlFileManager<T> where T : new()
	{
		private readonly XmlFileManager<T> bcpFileMgr;

		public BackupXmlFileManager(string path, string filename) : base(path, filename)
		{
			// For "data.xml" this gives "data_bcp.xml" in the same path.
			var bcpFileName = Path.GetFileNameWithoutExtension(filename) + "_bcp" + Path.GetExtension(filename);
			this.bcpFileMgr = new XmlFileManager<T>(path, bcpFileName);
		}

		private T ThrowFileReadException(string fileName)
		{
			throw new Exceptions.FileLoadException { FileNames = fileName };
		}

		/// <summary>
		/// Hides rather than overrides the base method, so the backup is removed only when called
		/// through this type.
		/// </summary>
		public new void Remove()
		{
			base.Remove();
			RemoveBackup();
		}

		public T ReadFileNoNull()
		{
			void LogWarningAndThrowEx(string msg, string exFileName, bool throwEx)
			{
				var log = Resolver.Resolve<ILoggerService>();
				log?.Warning("MLFileSystemService -- " + msg);
				if (throwEx) ThrowFileReadException(exFileName);
			}

			T ret;
			if (!TryReadNoNull(out ret))
			{
				var fileName = Path.GetFileName(Filename);
				// False only logs here, and the backup attempt follows.
				LogWarningAndThrowEx($"Cannot read file '{fileName}', using backup file", fileName, false);

				var bcpFileName = Path.GetFileName(bcpFileMgr.Filename);

				if (!File.Exists(bcpFileMgr.Filename))
				{
					LogWarningAndThrowEx($"Backup file '{bcpFileName}' does not exists", bcpFileName, true);
				}
				else if (!bcpFileMgr.TryReadNoNull(out ret))
				{
					LogWarningAndThrowEx($"Cannot read backup file '{bcpFileName}'", bcpFileName, true);
				}
			}
			return ret;
		}

		public void DoBackup()
		{
			bcpFileMgr.Write(Read(), false);
		}

		public void RemoveBackup()
		{
			bcpFileMgr.Remove();
		}
	}
}
