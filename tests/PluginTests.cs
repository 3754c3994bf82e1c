/*
 * Tests for the plugin's EntryPoint and IikoSink that run against a fake host, which records iiko
 * log lines in a list and serves itself as terminal, group and restaurant. Each Host constructor
 * puts itself into the static Resto.Front.Api.PluginContext, so a test must create its host before
 * it constructs EntryPoint. Test parallelization is off because this static context and the
 * Serilog and Sentry statics are shared by all tests. Sentry events are collected in memory
 * through a scope event processor.
 */
using System;
using System.Collections.Generic;

using Plugin.Extensions;

using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

using Sentry;

using Serilog;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    ///     Хост для тестов: пишет лог в список и отдает себя как терминал, группу и ресторан.
    /// </summary>
    internal sealed class Host : ILog, IOperationService, ITerminal, ITerminalsGroup, IRestaurant
    {
        public readonly List<string> Lines = new();

        private readonly Exception _failure;

        public Host(string name, Exception failure = null)
        {
            Name = name;
            _failure = failure;
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        public string Name { get; }

        public Guid Id => Guid.Empty;

        public Guid DepartmentId => Id;

        public string DepartmentCode => Name;

        public string CompanyName => Name;

        public void Info(string message) => Lines.Add($"INFO {message}");

        public void Warn(string message) => Lines.Add($"WARN {message}");

        public void Error(string message) => Lines.Add($"ERROR {message}");

        /// <summary>
        /// Only the exception's Message is kept, in brackets; with a message of "down" and an
        /// exception of "down" this gives "ERROR down [down]".
        /// </summary>
        public void Error(string message, Exception exception) => Lines.Add($"ERROR {message} [{exception.Message}]");

        public ITerminal GetHostTerminal() => Self();

        public ITerminalsGroup GetHostTerminalsGroup() => Self();

        public IRestaurant GetHostRestaurant() => Self();

        /// <summary>
        /// A failure makes every host getter throw it. A null name makes every getter return null,
        /// as for a host without a terminal. Otherwise the getters return the host itself.
        /// </summary>
        private Host Self() => _failure is null ? (Name is null ? null : this) : throw _failure;
    }

    public sealed class PluginTests
    {
        /// <summary>
        /// Expected start line, shared by the test of the full start and stop and the test of a
        /// host without a terminal.
        /// </summary>
        private const string StartLine = "INFO Start project:iiko-sailplay, version:0.32.6.4, env:official";

        [Fact]
        public void StartAndStopReachHostLogInOrder()
        {
            var host = new Host("Kassa 1");

            new EntryPoint().Dispose();

            string moduleStart = "INFO SailPlay module started: project:iiko-sailplay, version:0.32.6.4, env:official";
            // Expected order: module start, plugin start, module stop, plugin stop.
            Assert.Equal(new[] { moduleStart, StartLine, "INFO SailPlay module stopped.", "INFO Plugin stopped." }, host.Lines);
        }

        [Fact]
        public void StartErrorReachesHostLogAndStopDoesNotThrow()
        {
            var host = new Host("Kassa 1", new InvalidOperationException("down"));

            var plugin = new EntryPoint();

            // The failure thrown by the host getters must end up as an error line, not escape the
            // constructor, and Dispose must still succeed afterwards.
            Assert.Contains("ERROR down [down]", host.Lines);
            plugin.Dispose();
        }

        [Fact]
        public void IikoSinkMapsLevelsToHostLog()
        {
            var host = new Host("Kassa 1");

            using (var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(new InvalidOperationException("x"), "a");
                logger.Error("b");
                logger.Information("c");
                logger.Warning("d");
            }

            // Each Serilog level maps to the host method of the same level, and an attached
            // exception selects the two-argument Error.
            Assert.Equal(new[] { "ERROR a [x]", "ERROR b", "INFO c", "WARN d" }, host.Lines);
        }

        [Fact]
        public void WarningReachesSentryWithTerminalTagAndInformationBreadcrumb()
        {
            new Host("Kassa 1");

            using (new EntryPoint())
            {
                List<SentryEvent> events = CaptureSentryEvents();

                Log.Information("info");
                Log.Warning("warn");

                // Only the warning becomes an event; the information entry must arrive as its
                // breadcrumb, and the TerminalName tag carries the host's name.
                SentryEvent sent = Assert.Single(events);
                Assert.Equal("warn", sent.Message.Message);
                Assert.Equal("Kassa 1", sent.Tags["TerminalName"]);
                Assert.Contains(sent.Breadcrumbs, breadcrumb => breadcrumb.Message == "info");
            }
        }

        [Fact]
        public void HostWithoutTerminalStartsAndReachesSentry()
        {
            var host = new Host(null);

            using (new EntryPoint())
            {
                List<SentryEvent> events = CaptureSentryEvents();

                Log.Warning("warn");

                Assert.Contains(StartLine, host.Lines);
                Assert.Single(events);
            }
        }

        private static List<SentryEvent> CaptureSentryEvents()
        {
            var events = new List<SentryEvent>();
            // The processor adds each event to the list and returns null, which makes the SDK drop
            // the event, so nothing is sent.
            SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(sent => { events.Add(sent); return null; }));

            return events;
        }
    }
}
