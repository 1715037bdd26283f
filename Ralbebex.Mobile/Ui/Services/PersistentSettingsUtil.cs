using System.Collections.Generic;
using System.IO;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Ui.Services
{
    /// <summary>
    /// Settings kept in a file of the public folder, so they outlive the app's own settings
    /// (bypass activation, the safe confirmation reminder).
    /// </summary>
    public class PersistentSettingsUtil
    {
        private const string FileName = "mlx_settings.json";

        private readonly IFileService fileService = Resolver.Resolve<IFileService>();

        private string FilePath => Path.Combine(fileService.GetPublicPath(), FileName);

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public string GetSettingValue(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : null;
        }

        public void SetSettingValue(string key, string value)
        {
            var settings = Read();
            settings[key] = value;
            fileService.WriteAllText(FilePath, JsonConvert.SerializeObject(settings));
        }

        private Dictionary<string, string> Read()
        {
            return fileService.FileExists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(fileService.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }
    }
}
