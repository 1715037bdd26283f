/*
 * Persists downloaded configuration in device storage. Most sync response types get a Read, Write
 * and Remove method, so a new stored type follows that three-method pattern. The service also
 * covers file timestamps, the activation file, a config backup with a corruption flag, the splash
 * image, receipt files and demo lookups. The Read methods return the same SyncResponse types that
 * IConfiguration exposes, so stored data can fill those properties.
 */
using Ralbebex.Mobile.Core.Messages;
using System;


namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IMLFileSystemService
	{
		#region Get TimeStamps
		/// <summary>
		/// Timestamps come back as DateTime values read from files; GetSharedMessagesDir returns a
		/// directory path as a string.
		/// </summary>
		DateTime GetSplashTStampFromFile();
		DateTime GetFieldDataTStampFromFile();
		string GetSharedMessagesDir();
		#endregion

		#region Backup and Remove File System
		/// <summary>
		/// ConfigFilesCorrupted has a setter, so a caller can mark the files as bad.
		/// BackupConfigFiles and RemoveBackupConfigFiles create and drop the copy.
		/// </summary>
		bool ActivationFileExists { get; }

		bool ConfigFilesCorrupted { get; set; }

		void BackupConfigFiles();
		void RemoveBackupConfigFiles();
		#endregion

		#region Activation File
		/// <summary>
		/// The activation file is read and written as a single string.
		/// </summary>
		string ReadActivationFile();
		void WriteDeviceActivationFile( string content );
		void RemoveDeviceActivationFile();
		#endregion

		#region Configuration File
		/// <summary>
		/// Write methods take the whole response object, the same type the matching IConfiguration
		/// setter takes.
		/// </summary>
		SyncResponseCfg ReadMLConfig();
		void WriteMLConfig( SyncResponseCfg content );
		void RemoveMLConfig();
		#endregion

		#region Servers
		SyncResponseServerMetaData ReadServersConfig();
		void WriteServersConfig( SyncResponseServerMetaData serversCfg );
		void RemoveServersConfig();
		#endregion

		#region Master Data 
		SyncResponseMasterData ReadMasterData();
		void WriteMasterData( SyncResponseMasterData content );
		void RemoveMasterData();
		#endregion

		#region Splash Screen Image
		/// <summary>
		/// Splash image content arrives as a string; GetSplashPath and GetSplashFile return
		/// locations as strings.
		/// </summary>
		void SaveSplashImage( string picturecontent );
		string GetSplashPath();
		string GetSplashFile();
		void RemoveSplashImage();
		#endregion

		#region Modules (ModeChooser)
		SyncResponseModules ReadModules();
		void WriteModules( SyncResponseModules content );
		void RemoveModules();
		#endregion

		#region RouteTemplates
		SyncResponseRouteTemplates ReadRouteTemplates();
		void WriteRouteTemplates( SyncResponseRouteTemplates content );
		void RemoveRouteTemplates();
		#endregion

		#region Assets (Vehicles, Trailers, Equipment)
		SyncResponseAssets ReadAssets();
		void WriteAssets( SyncResponseAssets content );
		void RemoveAssets();
		#endregion

		#region Purposes
		SyncResponsePurposes ReadPurposes();
		void WritePurposes( SyncResponsePurposes content );
		void RemovePurposes();
		#endregion

		#region PurposeCategories
		SyncResponsePurposeCategories ReadPurposeCategories();
		void WritePurposeCategories( SyncResponsePurposeCategories content );
		void RemovePurposeCategories();
		#endregion

		#region Reasons
		SyncResponseReasons ReadReasons();
		void WriteReasons( SyncResponseReasons content );
		void RemoveReasons();
		#endregion

		#region Dispositions
		SyncResponseDispositions ReadDispositions();
		void WriteDispositions( SyncResponseDispositions content );
		void RemoveDispositions();
		#endregion

		#region Users
		SyncResponseUsers ReadUsers();
		void WriteUsers( SyncResponseUsers content );
		void RemoveUsers();
		#endregion

		#region ReceiptFormats
		SyncResponseReceiptFormats ReadReceiptFormats();
		void WriteReceiptFormats( SyncResponseReceiptFormats content );
		void RemoveReceiptFormats();
		#endregion

		#region ReceiptImages
		/// <summary>
		/// ReceiptImages has Read, Write and Remove methods here but no matching property on
		/// IConfiguration.
		/// </summary>
		SyncResponseReceiptImages ReadReceiptImages();
		void WriteReceiptImages( SyncResponseReceiptImages content );
		void RemoveReceiptImages();
		#endregion

		#region Licenses
		/// <summary>
		/// The type is spelled SyncResponseLicences, while these methods say Licenses.
		/// </summary>
		SyncResponseLicences ReadLicenses();
		void WriteLicenses( SyncResponseLicences content );
		void RemoveLicenses();
		#endregion

		#region RestServices
		SyncResponseRestServices ReadRestServices();
		void WriteRestServices( SyncResponseRestServices content );
		void RemoveRestServices();
		#endregion

		#region Receipts
		/// <summary>
		/// Receipt format scripts, images, HTML and signatures all pass as strings keyed by a name;
		/// DeleteReceiptPrintDir removes the directory whose path GetReceiptPrintPath returns.
		/// </summary>
		string GetReceiptPrintPath();
		void DeleteReceiptPrintDir();
		void SaveReceiptFormatJS( string receiptName, string content );
		string ReadReceiptFormatJS( string receiptName );
		void SaveReceiptImageFile( string imageName, string content );
		void SaveReceiptHTML( string fileName, string content );
		void SaveReceiptSignature( string fileName, string content );
		#endregion

		#region Demo
		/// <summary>
		/// Demo lookups take a preposition string. FindDemoFiles returns an array of matches, and
		/// FindDemoRootPathIfExists takes a path and returns a string.
		/// </summary>
		string FindDemoRootPathIfExists( string path );
		string FindDemoFile( string preposition, string filename );
		string[] FindDemoFiles( string preposition, string extension );
		bool IsDemoDriver( string preposition );
		string ReadDemoFile( string preposition, string filename );
		void AddPublicDemoFolder();
		#endregion
	}
}
