/*
 * Checks the LoggerExtensions helpers against a FakeLogger, whose collector records each entry's
 * level, event id, message, exception and scopes. One test pins each helper's level, numeric event
 * id, event name and exception. Another shows that Error and Critical without a message log an
 * empty one. A third shows that BeginOperationScope attaches its name and id only to entries
 * written while the scope is open.
 */
using Microsoft.Extensions.Logging.Testing;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using Substantive.ComponentModel.Blazor.Logging;

namespace Substantive.Blazor.Experimental.Tests
{
    /// <summary>
    /// The logging helpers, through the recording logger of Microsoft.Extensions.Diagnostics.Testing.
    /// </summary>
    public class LoggerExtensionsTests
    {
        [Fact]
        public void EachHelperLogsAtItsLevelWithItsEventAndException()
        {
            var logger = new FakeLogger();
            var error = new InvalidOperationException("failed");

            // Called as static methods where Microsoft.Extensions.Logging has a same-named overload.
            LoggerExtensions.LogTrace(logger, "trace text", error);
            LoggerExtensions.LogDebug(logger, "debug text", error);
            // LogInfo is called as an extension method because Microsoft.Extensions.Logging has no
            // method of that name.
            logger.LogInfo("info text", error);
            LoggerExtensions.LogWarning(logger, "warning text", error);
            // Error and Critical take the exception before the message, unlike the other helpers.
            LoggerExtensions.LogError(logger, error, "error text");
            LoggerExtensions.LogCritical(logger, error, "critical text");

            var records = logger.Collector.GetSnapshot();
            // Entries are checked in call order, and event ids rise by 10000 per level, from Trace
            // at 10000 to Critical at 60000.
            var expected = new (LogLevel Level, int Id, string Name, string Message)[]
            {
                (LogLevel.Trace, 10000, "GenericTraceLog", "trace text"),
                (LogLevel.Debug, 20000, "GenericDebugLog", "debug text"),
                (LogLevel.Information, 30000, "GenericInformationLog", "info text"),
                (LogLevel.Warning, 40000, "GenericWarningLog", "warning text"),
                (LogLevel.Error, 50000, "GenericErrorLog", "error text"),
                (LogLevel.Critical, 60000, "GenericCriticalLog", "critical text"),
            };
            Assert.Equal(expected.Length, records.Count);
            for (var i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Level, records[i].Level);
                Assert.Equal(expected[i].Id, records[i].Id.Id);
                Assert.Equal(expected[i].Name, records[i].Id.Name);
                Assert.Equal(expected[i].Message, records[i].Message);
                // The exact exception instance passed in must be attached to the entry.
                Assert.Same(error, records[i].Exception);
            }
        }

        [Fact]
        public void ErrorAndCriticalDefaultToAnEmptyMessage()
        {
            var logger = new FakeLogger();
            var error = new InvalidOperationException("failed");

            LoggerExtensions.LogError(logger, error);
            LoggerExtensions.LogCritical(logger, error);

            // The message must be an empty string, not null.
            Assert.All(logger.Collector.GetSnapshot(), record => Assert.Equal(string.Empty, record.Message));
        }

        [Fact]
        public void OperationScopeCarriesNameAndId()
        {
            var logger = new FakeLogger();
            var operationId = Guid.NewGuid();

            // The using block disposes the scope before the second entry is written.
            using (logger.BeginOperationScope("Save", operationId))
            {
                logger.LogInfo("inside");
            }
            logger.LogInfo("outside");

            var records = logger.Collector.GetSnapshot();
            // The entry written inside must carry exactly one scope, and that scope must enumerate
            // as key-value pairs.
            var scope = Assert.IsAssignableFrom<IEnumerable<KeyValuePair<string, object?>>>(Assert.Single(records[0].Scopes));
            Assert.Contains(new KeyValuePair<string, object?>("OperationName", "Save"), scope);
            Assert.Contains(new KeyValuePair<string, object?>("OperationId", operationId), scope);
            // The entry written after disposal carries no scope.
            Assert.Empty(records[1].Scopes);
        }
    }
}
