#pragma warning disable
namespace Substantive.ComponentModel.Blazor.Logging
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static partial class LoggerExtensions
    {
        /// <summary>
        /// The scope formatter is defined once and cached in a static field, so each call only
        /// allocates the scope itself.
        /// </summary>
        private static readonly Func<Microsoft.Extensions.Logging.ILogger, string, System.Guid, IDisposable> OperationLogScope =
            global::Microsoft.Extensions.Logging.LoggerMessage.DefineScope<string, System.Guid>("OperationName: {OperationName}, OperationId: {OperationId}");

        public static IDisposable BeginOperationScope(this Microsoft.Extensions.Logging.ILogger logger, string operationName, System.Guid operationId)
        {
            return OperationLogScope(logger, operationName, operationId);
        }

        /// <summary>
        /// Event ids are spaced by 10000 per level, from 10000 for Trace up to 60000 for Critical.
        /// Every message is passed through unformatted as the single {message} placeholder.
        /// </summary>
        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 10000, Level = global::Microsoft.Extensions.Logging.LogLevel.Trace, EventName = "GenericTraceLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogTrace(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            string message, System.Exception? exception = default          );

        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 20000, Level = global::Microsoft.Extensions.Logging.LogLevel.Debug, EventName = "GenericDebugLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogDebug(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            string message, System.Exception? exception = default          );

        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 30000, Level = global::Microsoft.Extensions.Logging.LogLevel.Information, EventName = "GenericInformationLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogInfo(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            string message, System.Exception? exception = default          );

        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 40000, Level = global::Microsoft.Extensions.Logging.LogLevel.Warning, EventName = "GenericWarningLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogWarning(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            string message, System.Exception? exception = default          );

        /// <summary>
        /// Error and Critical take the exception first and make the message optional, defaulting to
        /// an empty text.
        /// </summary>
        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 50000, Level = global::Microsoft.Extensions.Logging.LogLevel.Error, EventName = "GenericErrorLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogError(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            System.Exception exception, string message = ""          );

        /// <summary>
        /// SkipEnabledCheck is true only here, so the generated code logs without first checking
        /// whether Critical is enabled.
        /// </summary>
        [global::Microsoft.Extensions.Logging.LoggerMessage(EventId = 60000, Level = global::Microsoft.Extensions.Logging.LogLevel.Critical, EventName = "GenericCriticalLog", SkipEnabledCheck = true, Message = "{message}")]
        public static partial void LogCritical(
            this global::Microsoft.Extensions.Logging.ILogger logger,
            System.Exception exception, string message = ""          );
    }
    }
