/*
 * Looks up receipt formats from configuration and writes receipt HTML and signature files through
 * a file-system service resolved on first use. The format queries read the configured list and
 * treat a missing list as empty. When any Vue-style format exists, option lookups return only
 * Vue-style formats; otherwise they return only the others. HTML files are named from an id, a
 * timestamp and a label, and save errors are logged instead of thrown.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Core.Services
{
    public class FormatReceiptService : IFormatReceiptService
    {
        /// <summary>
        /// Filled on the first read of FileSystem and reused afterwards.
        /// </summary>
        private IMLFileSystemService _fileSystem = null;

        #region Dependency Injection
        [Dependency]
        public ILoggerService Logger { get; set; }
        [Dependency]
        public IConfiguration Config { get; set; }
        protected IMLFileSystemService FileSystem
        {
            get
            {
                if (_fileSystem == null)
                {
                    _fileSystem = Resolver.Resolve<IMLFileSystemService>();
                }
                return _fileSystem;
            }
        }
        #endregion

        private List<SyncResponseReceiptFormat> Empty { get { return new List<SyncResponseReceiptFormat>(); } }
        /// <summary>
        /// If ReceiptFormats or its List is null, every query sees an empty sequence.
        /// </summary>
        private IEnumerable<SyncResponseReceiptFormat> ReceiptFormats { get { return Config.ReceiptFormats?.List ?? Empty; } }

        public bool HasVueReceipts { get { return ReceiptFormats.Any(rf => rf.IsVueStyle); } }
        public bool HasStopReceipts { get { return ReceiptFormats.Any(rf => rf.ReceiptFormatType == ReceiptFormatType.Stop); } }

        protected string SaveReceiptHTML(string luid, string label, string receiptHTML)
        {
            string fileName = null;
            try
            {
                var fileTime = DateTimeUtil.ToFilenameString(DateTime.Now);
                // Slashes in the id or label become dashes, so the name cannot add directory
                // segments.
                fileName = $"{luid}_{fileTime}_{label}_receipt.html".Replace('/', '-');
                FileSystem.SaveReceiptHTML(fileName, receiptHTML);
                // Returns the full print path on success; any exception is logged and null is
                // returned, so callers must handle null.
                return System.IO.Path.Combine(FileSystem.GetReceiptPrintPath(), fileName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error saving receipt file {fileName}");
            }
            return null;
        }

        public string SaveFinalHTML(string stopId, string generatedHTML)
        {
            return SaveReceiptHTML(stopId, "final", generatedHTML);
        }

        public void SaveRawHTML(string stopId, string generatedHTML)
        {
            SaveReceiptHTML(stopId, "raw", generatedHTML);
        }

        public SyncResponseReceiptFormat ReceiptFormatById(string id)
        {
            return ReceiptFormats.Where(rf => rf.ReceiptFormatId == id).Only();
        }

        public IEnumerable<SyncResponseReceiptFormat> ReceiptFormatOptions(ReceiptFormatType type)
        {
            // For example, if one Vue-style Stop format exists, a Stop query returns only the
            // Vue-style Stop formats and hides the others.
            var hasNew = HasVueReceipts;
            return ReceiptFormats.Where(rf => rf.ReceiptFormatType == type && rf.IsVueStyle == hasNew);
        }

        public bool HasReceiptFormatOptions(ReceiptFormatType type)
        {
            return ReceiptFormatOptions(type).Any();
        }

        public void SaveSignature(string stopId, string signature)
        {
            // A null or empty signature writes no file.
            if (string.IsNullOrEmpty(signature))
            {
                return;
            }

            var fileName = $"{stopId}.bmp";
            FileSystem.SaveReceiptSignature(fileName, signature);
        }
    }
}
