using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface ILoggerService
    {
        LogLevel LogLevel { get; set; }
        bool IsActive { get; }
        bool IsDebugEnabled { get; }

        void CreateLogger();
        void Information(string messageTemplate, params object[] propertyValues);
        void Information(Exception exception, string messageTemplate, params object[] propertyValues);
        void Error(string messageTemplate, params object[] propertyValues);
        void Error(Exception exception, string messageTemplate, params object[] propertyValues);
        void Debug(string messageTemplate, params object[] propertyValues);
        void Debug(Exception exception, string messageTemplate, params object[] propertyValues);
        void Fatal(string messageTemplate, params object[] propertyValues);
        void Fatal(Exception exception, string messageTemplate, params object[] propertyValues);
        void Verbose(string messageTemplate, params object[] propertyValues);
        void Verbose(Exception exception, string messageTemplate, params object[] propertyValues);
        void Warning(string messageTemplate, params object[] propertyValues);
        void Warning(Exception exception, string messageTemplate, params object[] propertyValues);

        void ForceRollOver();
        void RemoveOldLogFiles(int maxDays);
        string PackLogFiles(int maxZipFileSize = 0);
    }
}
