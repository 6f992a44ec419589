/*
 * Checks EntryPoint's start and stop through the exact iiko log lines it writes, the failure path
 * without host operations, and IikoSink's level mapping. xUnit makes a new instance for each test,
 * so _lines starts empty and the constructor resets the static PluginContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extension;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    // The test is the host: it takes the iiko log lines and answers the host operations.
    public class PluginTests : ILog, IOperationService
    {
        private readonly List<string> _lines = new List<string>();

        public PluginTests()
        {
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        [Fact]
        public void StartsAndStops()
        {
            var plugin = new EntryPoint();
            // A non-empty last event id shows that a Sentry event has been captured by this point.
            Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);
            plugin.Dispose();

            // Modules stop in the same order they started, Ixtano then State, and the start
            // summary arrives as a warning between the two phases.
            Assert.Equal(new[]
            {
                "Info Ixtano started",
                "Info State started",
                "Warn Start project:\"iiko-ixtano\", version:\"0.5.64\", env:\"market\"",
                "Info Ixtano stopped",
                "Info State stopped",
                "Info Plugin stopped."
            }, _lines);
        }

        [Fact]
        public void StartWithoutHostOperationsLogsTheErrorAndStillStops()
        {
            // This clears the shared static; the next test's constructor sets it back.
            PluginContext.Operations = null;
            new EntryPoint().Dispose();

            // With no start summary, start gave up after the error, yet Dispose still wrote its
            // final line.
            Assert.StartsWith("Error ", _lines[0]);
            Assert.DoesNotContain(_lines, line => line.Contains("Start project"));
            Assert.Equal("Info Plugin stopped.", _lines.Last());
        }

        [Fact]
        public void IikoSinkMapsLevelsToTheIikoLog()
        {
            var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();
            logger.Error(new InvalidOperationException("boom"), "failed");
            logger.Error("error");
            logger.Information("info");
            logger.Warning("warning");
            logger.Fatal(new InvalidOperationException("crash"), "fatal");

            // Error and Fatal with an exception use the two-argument Error, giving "Error failed
            // boom", and Warning becomes Warn.
            Assert.Equal(new[] { "Error failed boom", "Error error", "Info info", "Warn warning", "Error fatal crash" }, _lines);
        }

        void ILog.Error(string message, Exception exception)
        {
            // Only the exception's message is kept, so the expected lines stay exact strings.
            _lines.Add($"Error {message} {exception.Message}");
        }

        void ILog.Error(string message)
        {
            _lines.Add($"Error {message}");
        }

        void ILog.Info(string message)
        {
            _lines.Add($"Info {message}");
        }

        void ILog.Warn(string message)
        {
            _lines.Add($"Warn {message}");
        }

        Terminal IOperationService.GetHostTerminal()
        {
            // Only the names are set; the ids stay Guid.Empty.
            return new Terminal { Name = "Till 1" };
        }

        TerminalsGroup IOperationService.GetHostTerminalsGroup()
        {
            return new TerminalsGroup { Name = "Hall" };
        }

        Restaurant IOperationService.GetHostRestaurant()
        {
            return new Restaurant { Name = "Cafe" };
        }
    }
}
