/*
 * Maps each synced configuration type to its own BackupXmlFileManager, all rooted at the private
 * path fetched once in the constructor, and exposes write, read and remove methods that simply
 * forward to those managers. It also handles the activation text file, the splash PNG decoded from
 * Base64, receipt files placed under a path that a subclass supplies, and placeholder timestamps
 * used when no file exists. Demo mode adds a second lookup: a list of demo roots, filled during
 * construction, is searched for a folder named after a driver and then for a file in that folder,
 * trying upper- and lower-case variants of both names. Subclasses supply the receipt print
 * directory, its deletion and the shared messages directory. They may also override the
 * file-system probes used by the demo lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Unity;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Core.Services
{
    /// <summary>
    /// Stores each synced configuration type as an XML file under the private path, with a backup
    /// kept by BackupXmlFileManager, and owns the activation, splash, receipt and demo-mode files.
    /// </summary>
    public abstract class MLFileSystemService : IMLFileSystemService
    {
        /// <summary>
        /// Each file name below is joined to privatePath. Splash.png is also looked for inside
        /// per-driver demo folders, and AdminConfig.xml is the file whose presence makes a folder
        /// count as a demo driver.
        /// </summary>
        private const string ACTIVATION_FILE_NAME = "activation.txt";
        private const string MASTERDATA_FILE_NAME = "MasterData.xml";
        private const string MODULE_FILE_NAME = "Modules.xml";
        private const string ROUTETEMPLATE_FILE_NAME = "RouteTemplates.xml";        
        private const string ASSET_FILE_NAME = "Assets.xml";
        private const string PURPOSE_FILE_NAME = "Purposes.xml";
        private const string PURPOSECATEGORY_FILE_NAME = "PurposeCategories.xml";
        private const string REASON_FILE_NAME = "Reasons.xml";
        private const string DISPOSITION_FILE_NAME = "Dispositions.xml";
        private const string SERVERSCONFIG_FILE_NAME = "Servers.xml";
        private const string MLCONFIG_FILE_NAME = "AdminConfig.xml";
        private const string USER_FILE_NAME = "Users.xml";
        private const string RECEIPTFORMAT_FILE_NAME = "ReceiptFormat.xml";
        private const string RECEIPTIMAGE_FILE_NAME = "ReceiptImage.xml";
        private const string LICENSES_FILE_NAME = "Licenses.xml";
        private const string REST_SERVICES_FILE_NAME = "RestServices.xml";
        private const string SPLASH_FILE_NAME = "Splash.png";

        private const string DATABASE_FILE_NAME = "MobileLink.db";

        private const string DEFAULT_RESOURCES_FILE_NAME = "DefaultResources.xml";
     
        /// <summary>
        /// Passed to FileService.GetPublicPath in AddPublicDemoFolder to locate the shared demo
        /// root. It is protected, so subclasses can build other demo paths from it.
        /// </summary>
        protected const string DEMO_FOLDER_NAME = "Demo";


        /// <summary>
        /// There is one manager per synced type. Each is built in the constructor from privatePath
        /// and its file name, and every Write, Read and Remove method below forwards to exactly one
        /// of them.
        /// </summary>
        protected BackupXmlFileManager<SyncResponseMasterData> masterDataFileMgr;
        protected BackupXmlFileManager<SyncResponseModules> moduleFileMgr;
        protected BackupXmlFileManager<SyncResponseRouteTemplates> routeTemplateFileMgr;
        protected BackupXmlFileManager<SyncResponseAssets> assetFileMgr;
        protected BackupXmlFileManager<SyncResponsePurposes> purposeFileMgr;
        protected BackupXmlFileManager<SyncResponsePurposeCategories> purposeCategoryFileMgr;
        protected BackupXmlFileManager<SyncResponseReasons> reasonFileMgr;
        protected BackupXmlFileManager<SyncResponseDispositions> dispositionFileMgr;
        protected BackupXmlFileManager<SyncResponseServerMetaData> serversCfgFileMgr;
        protected BackupXmlFileManager<SyncResponseCfg> responseCfgFileMgr;
        protected BackupXmlFileManager<SyncResponseUsers> userFileMgr;
        protected BackupXmlFileManager<SyncResponseReceiptFormats> receiptFormatFileMgr;
        protected BackupXmlFileManager<SyncResponseReceiptImages> receiptImageFileMgr;
        protected BackupXmlFileManager<SyncResponseRestServices> restServicesFileMgr;
        protected BackupXmlFileManager<SyncResponseLicences> licensesFileMgr;

        /// <summary>
        /// Set once in the constructor from FileService and shared by every manager and by the
        /// activation, splash and database paths. The managers receive the string at construction,
        /// so changing this field later would not move the files they already point to.
        /// </summary>
        protected string privatePath;

        /// <summary>
        /// Subclasses decide where receipt scripts, HTML, images and signatures are stored. Every
        /// SaveReceipt method and ReadReceiptFormatJS combines the given name with this path on
        /// each call.
        /// </summary>
        public abstract string GetReceiptPrintPath();
        public abstract void DeleteReceiptPrintDir();
        public abstract string GetSharedMessagesDir();
        
        #region Dependency Injection

        /// <summary>
        /// Unity fills this through property injection after the constructor has run, so it is not
        /// yet set while the constructor body executes.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        #endregion

        #region Properties
        /// <summary>
        /// Resolved on every read rather than cached, so it reflects the permission state at that
        /// moment. In the code shown, only AddPublicDemoFolder reads it.
        /// </summary>
        private bool HasStoragePermissions { get { return Resolver.Resolve<IPermissionService>().HasStoragePermission; } }
        protected IFileService FileService { get; private set; }
        /// <summary>
        /// Ordered list of folders searched by FindDemoFolder. Order matters because the first
        /// matching root wins, and an entry may be an empty string for a root that did not exist
        /// when it was added.
        /// </summary>
        private List<string> DemoRootPaths { get; } = new List<string>();
        #endregion

        #region Constructor      
        /// <summary>
        /// Demo roots must be added before the first demo lookup; at present only the public Demo
        /// folder is added, and only when storage permission is granted.
        /// </summary>
        public MLFileSystemService()
        {
            // Must be resolved first, because both privatePath and AddPublicDemoFolder depend on
            // FileService.
            FileService = Resolver.Resolve<IFileService>();
            privatePath = FileService.GetPrivatePath();
            // Runs before the managers are built. The managers do not use demo roots, so this step
            // only needs FileService to be set already.
            AddPublicDemoFolder();

            masterDataFileMgr = new BackupXmlFileManager<SyncResponseMasterData>(privatePath, MASTERDATA_FILE_NAME);
            moduleFileMgr = new BackupXmlFileManager<SyncResponseModules>(privatePath, MODULE_FILE_NAME);
            routeTemplateFileMgr = new BackupXmlFileManager<SyncResponseRouteTemplates>(privatePath, ROUTETEMPLATE_FILE_NAME);
            assetFileMgr = new BackupXmlFileManager<SyncResponseAssets>(privatePath, ASSET_FILE_NAME);
            purposeFileMgr = new BackupXmlFileManager<SyncResponsePurposes>(privatePath, PURPOSE_FILE_NAME);
            purposeCategoryFileMgr = new BackupXmlFileManager<SyncResponsePurposeCategories>(privatePath, PURPOSECATEGORY_FILE_NAME);
            reasonFileMgr = new BackupXmlFileManager<SyncResponseReasons>(privatePath, REASON_FILE_NAME);
            dispositionFileMgr = new BackupXmlFileManager<SyncResponseDispositions>(privatePath, DISPOSITION_FILE_NAME);
            serversCfgFileMgr = new BackupXmlFileManager<SyncResponseServerMetaData>(privatePath, SERVERSCONFIG_FILE_NAME);
            responseCfgFileMgr = new BackupXmlFileManager<SyncResponseCfg>(privatePath, MLCONFIG_FILE_NAME);
            userFileMgr = new BackupXmlFileManager<SyncResponseUsers>(privatePath, USER_FILE_NAME);
            receiptFormatFileMgr = new BackupXmlFileManager<SyncResponseReceiptFormats>(privatePath, RECEIPTFORMAT_FILE_NAME);
            receiptImageFileMgr = new BackupXmlFileManager<SyncResponseReceiptImages>(privatePath, RECEIPTIMAGE_FILE_NAME);
            licensesFileMgr = new BackupXmlFileManager<SyncResponseLicences>(privatePath, LICENSES_FILE_NAME);
            restServicesFileMgr= new BackupXmlFileManager<SyncResponseRestServices>(privatePath, REST_SERVICES_FILE_NAME);

        }

        #endregion
        /// <summary>
        /// Checks the disk on every access, so it sees activation files created or deleted since
        /// the last call.
        /// </summary>
        public bool ActivationFileExists
        {
            get
            {
                return File.Exists(GetActiviationFilename());
            }
        }

        /// <summary>
        /// Only a stored flag; nothing in this class sets or reads it, so its value is whatever
        /// callers assign.
        /// </summary>
        public bool ConfigFilesCorrupted { get; set; }

        public string ReadActivationFile()
        {
            string contents;

            // Returning null lets callers tell a missing activation file apart from an empty one,
            // which reads back as an empty string.
            if (ActivationFileExists == false)
                return null;

            using (TextReader tr = File.OpenText(GetActiviationFilename()))
                contents = tr.ReadToEnd();

            return contents;
        }

        public void WriteDeviceActivationFile(string content)
        {
            // File.CreateText creates the file or truncates an existing one, so a new activation
            // replaces the previous content instead of appending to it.
            using (TextWriter tw = File.CreateText(GetActiviationFilename()))
                tw.Write(content);
        }

        public void RemoveDeviceActivationFile()
        {
            // The existence check makes removal do nothing when no activation file is present.
            if (ActivationFileExists)
                File.Delete(GetActiviationFilename());
        }

        /// <summary>
        /// Config reads go through ReadFileNoNull, so callers get an object back rather than a null
        /// when a file is missing.
        /// </summary>
        public SyncResponseCfg ReadMLConfig()
        {
            return responseCfgFileMgr.ReadFileNoNull();
        }

        public void RemoveMLConfig()
        {
            responseCfgFileMgr.Remove();
        }

        public void WriteMLConfig(SyncResponseCfg content)
        {
            responseCfgFileMgr.Write(content);
        }

        /// <summary>
        /// The Write, Read and Remove methods for the remaining synced types follow the same
        /// forwarding pattern as the config methods, each bound to its own manager and file name.
        /// </summary>
        public void WriteMasterData(SyncResponseMasterData content) 
        {
            masterDataFileMgr.Write(content);
        }

        public SyncResponseMasterData ReadMasterData()
        {
            return masterDataFileMgr.ReadFileNoNull();
        }

        public void RemoveMasterData()
        {
            masterDataFileMgr.Remove();
        }

        public void WriteModules(SyncResponseModules content)
        {
            moduleFileMgr.Write(content);
        }

        public SyncResponseModules ReadModules()
        {
            return moduleFileMgr.ReadFileNoNull();
        }

        public void RemoveModules()
        {
            moduleFileMgr.Remove();
        }

        public void WriteRouteTemplates(SyncResponseRouteTemplates content)
        {
            routeTemplateFileMgr.Write(content);
        }

        public SyncResponseRouteTemplates ReadRouteTemplates()
        {
            return routeTemplateFileMgr.ReadFileNoNull();
        }

        public void RemoveRouteTemplates()
        {
            routeTemplateFileMgr.Remove();
        }

        public void WriteAssets(SyncResponseAssets content)
        {
            assetFileMgr.Write(content);
        }

        public SyncResponseAssets ReadAssets()
        {
            return assetFileMgr.ReadFileNoNull();
        }

        public void RemoveAssets()
        {
            assetFileMgr.Remove();
        }

        public void WritePurposes(SyncResponsePurposes content)
        {
            purposeFileMgr.Write(content);
        }

        public SyncResponsePurposes ReadPurposes()
        {
            return purposeFileMgr.ReadFileNoNull();
        }

        public void RemovePurposes()
        {
            purposeFileMgr.Remove();
        }

        public void WritePurposeCategories(SyncResponsePurposeCategories content)
        {
            purposeCategoryFileMgr.Write(content);
        }

        public SyncResponsePurposeCategories ReadPurposeCategories()
        {
            return purposeCategoryFileMgr.ReadFileNoNull();
        }

        public void RemovePurposeCategories()
        {
            purposeCategoryFileMgr.Remove();
        }

        public void WriteReasons(SyncResponseReasons content)
        {
            reasonFileMgr.Write(content);
        }

        public SyncResponseReasons ReadReasons()
        {
            return reasonFileMgr.ReadFileNoNull();
        }

        public void RemoveReasons()
        {
            reasonFileMgr.Remove();
        }

        public void WriteDispositions(SyncResponseDispositions content)
        {
            dispositionFileMgr.Write(content);
        }

        public SyncResponseDispositions ReadDispositions()
        {
            return dispositionFileMgr.ReadFileNoNull();
        }

        public void RemoveDispositions()
        {
            dispositionFileMgr.Remove();
        }

        public void WriteUsers(SyncResponseUsers content)
        {
            userFileMgr.Write(content);
        }

        public SyncResponseUsers ReadUsers()
        {
            return userFileMgr.ReadFileNoNull();
        }

        public void RemoveUsers()
        {
            userFileMgr.Remove();
        }


        public void WriteReceiptFormats(SyncResponseReceiptFormats content)
        {
            receiptFormatFileMgr.Write(content);
        }

        public SyncResponseReceiptFormats ReadReceiptFormats()
        {
            return receiptFormatFileMgr.ReadFileNoNull();
        }

        public void RemoveReceiptFormats()
        {
            receiptFormatFileMgr.Remove();
        }

        public void WriteReceiptImages(SyncResponseReceiptImages content)
        {
            receiptImageFileMgr.Write(content);
        }

        public SyncResponseReceiptImages ReadReceiptImages()
        {
            return receiptImageFileMgr.ReadFileNoNull();
        }

        public void RemoveReceiptImages()
        {
            receiptImageFileMgr.Remove();
        }

        /// <summary>
        /// Backslashes are stripped first, then the string is padded with '=' to a multiple of four
        /// so Convert.FromBase64String accepts it; for example 10 characters gives a remainder of
        /// 2, so 2 '=' are added to reach 12.
        /// </summary>
        public void SaveSplashImage(string picturecontent)
        {
            var contentCleaned = picturecontent.Replace("\\", "");
            // This is the length remainder modulo 4, and zero means no padding is needed. For
            // example, 11 characters leave a remainder of 3, so one '=' is added to reach 12.
            var length = contentCleaned.Length % 4;

            if(length != 0)
            {
                // The pad count is 4 minus the remainder, which is always between 1 and 3 here.
                contentCleaned = contentCleaned.PadRight(contentCleaned.Length + (4 - length), '=');
            }

            // Throws FormatException if the content is still not valid Base64 after padding.
            byte[] buf = Convert.FromBase64String(contentCleaned);
            // FileMode.Create truncates any existing splash image, and demo drivers may have a
            // demo splash path returned by GetSplashPath.
            using (FileStream fs = new FileStream(GetSplashPath(), FileMode.Create))
            {
                fs.Write(buf, 0, buf.Length);
                fs.Flush();
            }
        }

        /// <summary>
        /// In demo mode with a driver id, a per-driver Splash.png from the demo folders is used
        /// when one is found; otherwise the private splash path is used.
        /// </summary>
        public string GetSplashPath()
        {
            string splashPath = null;

            // Demo mode is checked on every call, so switching modes changes the returned path
            // without recreating the service.
            if (Resolver.Resolve<IApplicationInfo>().IsDemoMode)
            {
                var driverId = Resolver.Resolve<IDeviceInfo>().DriverId;
                // This check also skips the search for a null id, where CreateVariants would call
                // ToLower on a null name. For an empty id, Path.Combine(root, "") is the root
                // itself, so without the check a Splash.png lying directly in a demo root would be
                // picked up.
                if (!string.IsNullOrEmpty(driverId))
                {
                    splashPath = FindDemoFile(driverId, SPLASH_FILE_NAME);
                }
            }

            // FindDemoFile returns null when either the driver folder or the file is missing, and
            // that null falls back to the private splash file.
            return splashPath ?? GetSplashFilename();
        }

        public void RemoveSplashImage()
        {
            // Because GetSplashPath is evaluated here, in demo mode with a matching driver folder
            // this deletes that driver's demo splash file rather than the private one.
            if (FileService.FileExists(GetSplashPath()))
                File.Delete(GetSplashPath());
        }

        #region Demo Files
        /// <summary>
        /// Virtual, so a subclass can replace the directory check used by FindDemoRootPathIfExists
        /// and FindDemoFolder.
        /// </summary>
        protected virtual bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// FindDemoFile calls this for each case variant of the file name.
        /// </summary>
        protected virtual bool FileExists(string path)
        {
            return File.Exists(path);
        }

         /// <summary>
         /// Any exception is logged and turned into null, so callers must treat null as meaning "no
         /// files".
         /// </summary>
         protected virtual string[] FindFiles(string path, String extension)
         {
            try
            {
                // An extension of ".xml" builds the pattern "*.xml". An extension given without
                // the dot, such as "xml", would build "*xml" and also match names that merely end
                // in those letters.
                return Directory.GetFiles(path, "*" + extension) ?? null;
            }
            catch (Exception ex)
            {
                // Only the path and ex.Message are logged, not the stack trace or inner
                // exceptions.
                Resolver.Resolve<ILoggerService>().Error("Exception in finding files : " +path + " == \n " + ex.Message + " ");
                return null;
            }
         }

        /// <summary>
        /// Demo text is read through FileService, while the existence probes above use System.IO
        /// directly; overriding one set does not change the other.
        /// </summary>
        protected virtual string ReadAllText(string path)
        {
            return FileService.ReadAllText(path);
        }

        /// <summary>
        /// Yields the name as given, then with the base name in lower case, then upper case, with
        /// the extension left unchanged; duplicates are dropped, so "Abc.png" gives Abc.png,
        /// abc.png, ABC.png.
        /// </summary>
        protected static IEnumerable<string> CreateVariants(string original)
        {
            var nameWithoutExtension = Path.GetFileNameWithoutExtension(original);
            var extension = Path.GetExtension(original);

            // ToLower and ToUpper use the current culture, so for some letters the variants can
            // differ between device locales.
            var lower = nameWithoutExtension.ToLower() + extension;
            var upper = nameWithoutExtension.ToUpper() + extension;
            var variants = new string[] { original, lower, upper };;
            // Distinct keeps the first occurrence of each name, so the exact name is tried first.
            // A name that is already all lower case, such as "demo", yields only two entries:
            // "demo" and "DEMO".
            return variants.Distinct();
        }

        protected void AddDemoRootPathIfExists(string path)
        {
            // A missing directory is still added, as an empty string, so Path.Combine in
            // FindDemoFolder resolves such an entry relative to the working directory.
            DemoRootPaths.Add(FindDemoRootPathIfExists(path));
        }

        /// <summary>
        /// Returns the path unchanged when the directory exists and an empty string otherwise,
        /// never null.
        /// </summary>
        public string FindDemoRootPathIfExists(string path)
        {
            if(DirectoryExists(path))
            {
                return path;
            }
            return string.Empty;
        }

        /// <summary>
        /// Tries every case variant against every root in order; the first directory that exists
        /// wins, and null means none was found.
        /// </summary>
        protected string FindDemoFolder(string preposition)
        {
            // The search is ordered by variant first: every root is tried with the exact name
            // before any root is tried with the lower-case form. With two roots and three distinct
            // variants, up to six directories are probed.
            var variants = CreateVariants(preposition);
            foreach (var variant in variants)
            {
                foreach(var root in DemoRootPaths)
                {
                    var path = Path.Combine(root, variant);
                    if(DirectoryExists(path))
                    {
                        return path;
                    }
                }
            }
            return null;
        }

        public virtual string FindDemoFile(string preposition, string filename)
        {
            // The folder is chosen first, so a file that exists only under another matching folder
            // (in a later root, or under a different case variant) is never found.
            var path = FindDemoFolder(preposition);
            if (path != null)
            {
                // Case variants of the file name are tried only inside that one folder, starting
                // with the exact name.
                var variants = CreateVariants(filename);
                foreach (var variant in variants)
                {
                    string finalpath = Path.Combine(path, variant);
                    if (FileExists(finalpath))
                    {
                        return finalpath;
                    }
                }                
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty array, when the folder is missing or contains no matching
        /// files.
        /// </summary>
        public virtual string[] FindDemoFiles(string preposition, String extension)
        {
            // Stays null unless a non-empty result replaces it, so a missing folder, a failed
            // search and zero matches all produce the same null.
            string[] Filenames = null;
            var path = FindDemoFolder(preposition);
                if (path != null)
                {
                    var files = FindFiles(path, extension);
                    if (files != null && (files.Length != 0))
                    {
                        Filenames = files;
                    }
                }
            return Filenames;
        }

        public virtual string ReadDemoFile(string preposition, string filename)
        {
            string text = null;
            // A missing folder or file gives null here, so the method returns null rather than an
            // empty string.
            var path = FindDemoFile(preposition, filename);
            if (path != null)
            {
                text = ReadAllText(path);
            }
            return text;
        }

        /// <summary>
        /// A driver counts as a demo driver only when its demo folder holds an AdminConfig.xml in
        /// one of the case variants.
        /// </summary>
        public bool IsDemoDriver(string preposition)
        {
            // Only AdminConfig.xml is checked; the driver still counts as a demo driver if other
            // demo files are missing.
            return FindDemoFile(preposition, MLCONFIG_FILE_NAME) != null;
        }

        public void AddPublicDemoFolder()
        {
            // If the app has permission to read external drive (sdcard) then add Demo folder
            if (HasStoragePermissions)
            {
                // This runs from the constructor, so a permission granted later adds the public
                // root only if this method is called again. Each call appends another entry, even
                // when the same path is already in the list.
                AddDemoRootPathIfExists(FileService.GetPublicPath(DEMO_FOLDER_NAME, true));
            }            
        }
        #endregion



        /// <summary>
        /// server config method
        /// </summary>
        public SyncResponseServerMetaData ReadServersConfig()
        {
            return serversCfgFileMgr.ReadFileNoNull();
        }

        public void WriteServersConfig(SyncResponseServerMetaData serversCfg)
        {
            serversCfgFileMgr.Write(serversCfg);
        }

        public void RemoveServersConfig()
        {
            serversCfgFileMgr.Remove();
        }

        public SyncResponseLicences ReadLicenses()
        {
            return licensesFileMgr.ReadFileNoNull();
        }

        public void WriteLicenses(SyncResponseLicences licenses)
        {
            licensesFileMgr.Write(licenses);
        }

        public void RemoveLicenses()
        {
            licensesFileMgr.Remove();
        }

        public SyncResponseRestServices ReadRestServices()
        {
            return restServicesFileMgr.ReadFileNoNull();
        }


        public void WriteRestServices(SyncResponseRestServices restServices)
        {
            restServicesFileMgr.Write(restServices);
        }

        public void RemoveRestServices()
        {
            restServicesFileMgr.Remove();
        }

        /// <summary>
        /// If a splash file doesn't actually exit, create a dummy date and return it.
        /// </summary>
        public DateTime GetSplashTStampFromFile()
        {
            // this handles the case of no valid timestamp.
            if (!File.Exists(GetSplashFilename()))
            {
                // One hour and one minute past DateTime.MinValue is the placeholder for "no splash
                // file". Callers comparing timestamps must treat this exact value as missing
                // rather than as a real time.
                DateTime invalidTime = DateTime.MinValue;
                invalidTime = invalidTime.AddHours(1);
                return invalidTime.AddMinutes(1);
            }

            // Reads the private splash file rather than going through GetSplashPath, so a demo
            // driver's splash file does not affect this value. File.GetCreationTime returns local
            // time.
            return File.GetCreationTime(GetSplashFilename());
        }

        /// <summary>
        /// Field-data forms are kept in the database, not in a file, so this is always the dummy
        /// date that stands for no valid timestamp.
        /// </summary>
        public DateTime GetFieldDataTStampFromFile()
        {
            // Built the same way as the value in GetSplashTStampFromFile, so the two placeholders
            // compare equal.
            return DateTime.MinValue.AddHours(1).AddMinutes(1);
        }

        public string GetDbFileName()
        {
            // Only builds the path; nothing in this class creates or opens the database.
            return Path.Combine(privatePath, DATABASE_FILE_NAME);
        }
        /// <summary>
        /// Every activation member goes through this method, so the activation file always sits
        /// directly under privatePath and is never looked up in a demo folder.
        /// </summary>
        protected string GetActiviationFilename()
        {
            return Path.Combine(privatePath, ACTIVATION_FILE_NAME);
        }

        protected string GetSplashFilename()
        {
            return Path.Combine(privatePath, SPLASH_FILE_NAME);
        }

        /// <summary>
        /// Returns only the bare file name, not a path, for callers that combine it with a folder
        /// of their own.
        /// </summary>
        public string GetSplashFile()
        {
            return SPLASH_FILE_NAME;
        }

        public void SaveReceiptFormatJS(string receiptName, string content)
        {
            // receiptName is used as given, so it may include subfolders. Unlike
            // SaveReceiptSignature, this method creates no directories before the write.
            string path = Path.Combine(GetReceiptPrintPath(), receiptName);
            FileService.WriteAllText(path, content);
        }

        public void SaveReceiptImageFile(string imageName, string content)
        {
            string path = Path.Combine(GetReceiptPrintPath(), imageName);
            // Unlike SaveSplashImage, no backslash stripping or '=' padding is done here. The
            // content must already be valid Base64, or Convert.FromBase64String throws
            // FormatException.
            byte[] imageBytes = Convert.FromBase64String(content);
            // FileMode.Create overwrites an image of the same name on each save.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(imageBytes, 0, imageBytes.Length);
                fs.Flush();
            }
        }

        public void SaveReceiptHTML(string fileName, string content)
        {
            string path = Path.Combine(GetReceiptPrintPath(), fileName);
            // Same path rules as SaveReceiptFormatJS: the name is combined as given, and no
            // directory is created here.
            FileService.WriteAllText(path, content);
        }
        /// <summary>
        /// Write-once: an existing signature for the same file name is kept, and the directory is
        /// created before the write.
        /// </summary>
        public void SaveReceiptSignature(string fileName, string content)
        {
            string path = Path.Combine(GetReceiptPrintPath(), fileName);
            if (FileService.FileExists(path))
            {
                // Alredy exist do not override it.
                return;
            }
            byte[] imageBytes = Convert.FromBase64String(content);
            // The directory is taken from the combined path, so subfolders contained in fileName
            // are created as well.
            string dir = System.IO.Path.GetDirectoryName(path);
            FileService.CreateAbsPath(dir);
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(imageBytes, 0, imageBytes.Length);
                fs.Flush();
            }
        }

        public string ReadReceiptFormatJS(string receiptName)
        {
            // Returns null when the file is absent, like ReadActivationFile, and otherwise the
            // whole text.
            string jsfile = Path.Combine(GetReceiptPrintPath(), receiptName);
            string contents;
            if (File.Exists(jsfile) == false)
                return null;

            using (TextReader tr = File.OpenText(jsfile))
                contents = tr.ReadToEnd();

            return contents;
        }

        /// <summary>
        /// Licences and REST services are not included in this backup, nor in
        /// RemoveBackupConfigFiles.
        /// </summary>
        public void BackupConfigFiles()
        {
            // The managers are called one after another with no exception handling, so an
            // exception from one skips every backup after it.
            masterDataFileMgr.DoBackup();
            moduleFileMgr.DoBackup();
            routeTemplateFileMgr.DoBackup();
            assetFileMgr.DoBackup();
            purposeFileMgr.DoBackup();
            purposeCategoryFileMgr.DoBackup();
            reasonFileMgr.DoBackup();
            dispositionFileMgr.DoBackup();
            serversCfgFileMgr.DoBackup();
            responseCfgFileMgr.DoBackup();
            userFileMgr.DoBackup();
            receiptFormatFileMgr.DoBackup();
            receiptImageFileMgr.DoBackup();
        }

        public void RemoveBackupConfigFiles()
        {
            // Covers the same thirteen managers as BackupConfigFiles. When a synced type is added
            // to one list, keep the other in step so its backup is not left behind.
            masterDataFileMgr.RemoveBackup();
            moduleFileMgr.RemoveBackup();
            routeTemplateFileMgr.RemoveBackup();
            assetFileMgr.RemoveBackup();
            purposeFileMgr.RemoveBackup();
            purposeCategoryFileMgr.RemoveBackup();
            reasonFileMgr.RemoveBackup();
            dispositionFileMgr.RemoveBackup();
            serversCfgFileMgr.RemoveBackup();
            responseCfgFileMgr.RemoveBackup();
            userFileMgr.RemoveBackup();
            receiptFormatFileMgr.RemoveBackup();
            receiptImageFileMgr.RemoveBackup();
        }
    }
}
