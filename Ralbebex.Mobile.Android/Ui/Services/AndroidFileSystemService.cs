/*
 * Exposes the app's bundled assets under the "Demo" folder as if they were part of the file
 * system, with the real files handled by the base service taking precedence. A recursive scan of
 * the asset tree fills a path catalog once per instance. The existence checks, the file search and
 * the text reading ask the base class about the real disk first and fall back to that catalog. The
 * class also supplies the receipt print folder and the shared messages folder.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Content;
using Ralbebex.Mobile.Core.Services;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class AndroidFileSystemService : MLFileSystemService
    {
        private static readonly string RECEIPT_PRINT_DIR_NAME = "ReceiptPrint";
        private static readonly string SHARED_MESSAGES_DIR_NAME = "Messages";

        // All the assets that were detected during initialization
        private HashSet<string> AssetCatalog { get; } = BuildAssetCatalog();

        // Parse assets recursively
        private static void LoadAssets(string path, HashSet<string> catalog)
        {
            // Assets.List returns the children of a path. An empty result means a file or an empty
            // folder, so such a path adds nothing here and is recorded only by its parent. For
            // that reason the root "Demo" is catalogued only when it has content.
            var assets = global::Android.App.Application.Context.Assets.List(path);
            if (assets.Length > 0)
            {
                // This is a directory
                catalog.Add(path); // Add the directory itself
                foreach (var asset in assets)
                {
                    var child = Path.Combine(path, asset);
                    catalog.Add(child); // Add the child
                    LoadAssets(child, catalog); // And let it's children handle themselves
                }
            }
        }

        // Scan all the assets and build a catalog of what's in there
        private static HashSet<string> BuildAssetCatalog()
        {
            var catalog = new HashSet<string>();
            LoadAssets("Demo", catalog);
            return catalog;
        }

        public AndroidFileSystemService() : base()
        {
            // Trick it to DemoRootPath
            AddDemoRootPathIfExists("Demo");
        }

        protected override bool DirectoryExists(string path)
        {
            // Catalog entries include files, so any catalogued path passes this check as well as
            // FileExists.
            return this.AssetCatalog.Contains(path) || base.DirectoryExists(path);
        }

        protected override bool FileExists(string path)
        {
            return AssetCatalog.Contains(path) || base.FileExists(path);
        }

        // Override Patterns.
        protected override string[] FindFiles(string path, string @extension)
        {
            var fileArray = base.FindFiles(path, @extension);
            if (fileArray != null && fileArray.Length > 0)
            {
                return fileArray;
            }

            // Reached only when the base search finds nothing, and matches direct children only.
            // For path Demo/Routes and extension .json, Demo/Routes/a.json qualifies, but
            // Demo/Routes/x/b.json does not, because its directory name is Demo/Routes/x.
            return this.AssetCatalog
                .Where(asset => string.Equals(path, Path.GetDirectoryName(asset)) && asset.EndsWith(@extension))
                .ToArray();
        }

        protected override string ReadAllText(string path)
        {
            // A real file wins over an asset at the same path, and null is returned when neither
            // exists.
            if (base.FileExists(path))
            {
                return base.ReadAllText(path);
            }
            else if (this.AssetCatalog.Contains(path))
            {
                return FileService.ReadAllTextFromAsset(path);
            }

            return null;
        }

        public override string GetReceiptPrintPath()
        {
            return FileService.GetPublicPath(RECEIPT_PRINT_DIR_NAME, true);
        }

        public override void DeleteReceiptPrintDir()
        {
            // Any exception from the existence check or the recursive delete is swallowed, so
            // callers get no indication that the folder may remain.
            try
            {
                string receiptPrintPath = GetReceiptPrintPath();
                if (Directory.Exists(receiptPrintPath))
                {
                    Directory.Delete(receiptPrintPath, true);
                }
            }
            catch (Exception)
            {
            }
        }

        public override string GetSharedMessagesDir()
        {
            // The folder sits under the app's private files directory. Only the path is built
            // here; the folder itself is not created.
            var dir = new Java.IO.File(global::Android.App.Application.Context.ApplicationContext.FilesDir, SHARED_MESSAGES_DIR_NAME);
            return dir.Path;
        }
    }
}
