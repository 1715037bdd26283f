using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// A logger that puts "[Prefix] " before each message and passes it to the app's logger,
    /// which is looked up at each call (proxies are made before the container is ready).
    /// </summary>
    public class PrefixLoggerProxy : ILoggerService
    {
        public PrefixLoggerProxy()
        {
        }

        public PrefixLoggerProxy(string prefix)
        {
            Prefix = prefix;
        }

        public PrefixLoggerProxy(Type type) : this(type.Name)
        {
        }

        public string Prefix { get; set; }

        private static ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        private string Prefixed(string messageTemplate) => string.IsNullOrEmpty(Prefix) ? messageTemplate : $"[{Prefix}] {messageTemplate}";

        public LogLevel LogLevel
        {
            get => Logger?.LogLevel ?? LogLevel.Information;
            set
            {
                if (Logger != null)
                    Logger.LogLevel = value;
            }
        }

        public bool IsActive => Logger?.IsActive ?? false;
        public bool IsDebugEnabled => Logger?.IsDebugEnabled ?? false;

        public void CreateLogger() => Logger?.CreateLogger();
        public void Information(string messageTemplate, params object[] propertyValues) => Logger?.Information(Prefixed(messageTemplate), propertyValues);
        public void Information(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Information(exception, Prefixed(messageTemplate), propertyValues);
        public void Error(string messageTemplate, params object[] propertyValues) => Logger?.Error(Prefixed(messageTemplate), propertyValues);
        public void Error(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Error(exception, Prefixed(messageTemplate), propertyValues);
        public void Debug(string messageTemplate, params object[] propertyValues) => Logger?.Debug(Prefixed(messageTemplate), propertyValues);
        public void Debug(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Debug(exception, Prefixed(messageTemplate), propertyValues);
        public void Fatal(string messageTemplate, params object[] propertyValues) => Logger?.Fatal(Prefixed(messageTemplate), propertyValues);
        public void Fatal(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Fatal(exception, Prefixed(messageTemplate), propertyValues);
        public void Verbose(string messageTemplate, params object[] propertyValues) => Logger?.Verbose(Prefixed(messageTemplate), propertyValues);
        public void Verbose(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Verbose(exception, Prefixed(messageTemplate), propertyValues);
        public void Warning(string messageTemplate, params object[] propertyValues) => Logger?.Warning(Prefixed(messageTemplate), propertyValues);
        public void Warning(Exception exception, string messageTemplate, params object[] propertyValues) => Logger?.Warning(exception, Prefixed(messageTemplate), propertyValues);
        public void ForceRollOver() => Logger?.ForceRollOver();
        public void RemoveOldLogFiles(int maxDays) => Logger?.RemoveOldLogFiles(maxDays);
        public string PackLogFiles(int maxZipFileSize = 0) => Logger?.PackLogFiles(maxZipFileSize);
    }
}
