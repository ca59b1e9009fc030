/*
 * Adds logger extension methods: a scope that tags entries with an operation name and id, plus one
 * source-generated method per log level. Each method logs a single message placeholder under a
 * fixed event id.
 */
#pragma warning disable
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Substantive.ComponentModel.Blazor.Logging
{
    [ExcludeFromCodeCoverage]
    public static partial class LoggerExtensions
    {
        /// <summary>
        /// The scope is defined once and reused, so its template is parsed only once; disposing the
        /// returned object ends the scope.
        /// </summary>
        private static readonly Func<ILogger, string, Guid, IDisposable> OperationLogScope =
            LoggerMessage.DefineScope<string, Guid>("OperationName: {OperationName}, OperationId: {OperationId}");

        /// <summary>
        /// Wrap work in a using on the result; entries logged inside it carry OperationName and
        /// OperationId, for example Save and a new Guid.
        /// </summary>
        public static IDisposable BeginOperationScope(this ILogger logger, string operationName, Guid operationId)
        {
            return OperationLogScope(logger, operationName, operationId);
        }

        /// <summary>
        /// Event ids step by 10000 per level, from 10000 for Trace to 60000 for Critical. The whole
        /// message is one placeholder, so callers format the text before calling.
        /// </summary>
        [LoggerMessage(EventId = 10000, Level = LogLevel.Trace, EventName = "GenericTraceLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogTrace(
            this ILogger logger,
            string message, Exception? exception = default);

        [LoggerMessage(EventId = 20000, Level = LogLevel.Debug, EventName = "GenericDebugLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogDebug(
            this ILogger logger,
            string message, Exception? exception = default);

        [LoggerMessage(EventId = 30000, Level = LogLevel.Information, EventName = "GenericInformationLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogInfo(
            this ILogger logger,
            string message, Exception? exception = default);

        [LoggerMessage(EventId = 40000, Level = LogLevel.Warning, EventName = "GenericWarningLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogWarning(
            this ILogger logger,
            string message, Exception? exception = default);

        /// <summary>
        /// Error and Critical take the exception first and default the message to an empty string.
        /// </summary>
        [LoggerMessage(EventId = 50000, Level = LogLevel.Error, EventName = "GenericErrorLog", SkipEnabledCheck = false, Message = "{message}")]
        public static partial void LogError(
            this ILogger logger,
            Exception exception, string message = "");

        /// <summary>
        /// Unlike the other levels, SkipEnabledCheck is true here, so the generated method does not
        /// check IsEnabled before it logs.
        /// </summary>
        [LoggerMessage(EventId = 60000, Level = LogLevel.Critical, EventName = "GenericCriticalLog", SkipEnabledCheck = true, Message = "{message}")]
        public static partial void LogCritical(
            this ILogger logger,
            Exception exception, string message = "");
    }
}
