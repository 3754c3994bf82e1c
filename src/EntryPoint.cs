/*
 * Wires the plugin into the iiko Front host: the constructor sets up the Serilog logger (Sentry
 * plus the host log), the shared plugin context and the view session, then starts the SailPlay
 * main loop. Every Serilog event is enriched with project, source, version and release-type
 * properties. Sentry is also tagged with the host terminal, terminal group and restaurant. Dispose
 * undoes the start-up roughly in reverse: it stops the main loop, drains the subscription stack,
 * shuts the view session down, then flushes Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Awesome.Iiko.ViewSession;

using Plugin.Extensions;

using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Organization;

using Serilog;

namespace Plugin
{
    /// <summary>
    ///     Ссылка на плагин.
    /// </summary>
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Subscriptions handed to the main loop; as a stack, they are disposed last-in-first-out
        /// when the plugin stops.
        /// </summary>
        private readonly Stack<IDisposable> _subscriptions;

        /// <inheritdoc />
        public EntryPoint()
        {
            _subscriptions = new Stack<IDisposable>();

            // Any failure is only logged, so the host still gets a constructed plugin; the steps
            // after the failing one are skipped.
            try
            {
                // Runs first, so that Serilog calls made by the later steps already reach Sentry
                // and the host log.
                InitializeComponents();

                ViewSession.Initialize();

                // The subscription stack is passed in so that Dispose can release what is added
                // here.
                Plugin.SailPlay.Main.Run(_subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);

                PluginContext.Log.Info($"Start project:{Consts.ProjectName}, version:{Consts.ReleaseVersion}, env:{Consts.ReleaseType}");
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        /// <inheritdoc />
        private void InitializeComponents()
        {
            InitializeLogger();
            Plugin.SailPlay.PluginContext.Initialize(Consts.ReleaseType);
        }

        private static void InitializeLogger()
        {
            // Each enricher adds a constant property, so every event carries the same four
            // identifying values.
            Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                                            .Enrich.WithProperty(nameof(Consts.ProjectName), Consts.ProjectName)
                                            .Enrich.WithProperty(nameof(Consts.SourceName), Consts.SourceName)
                                            .Enrich.WithProperty(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion)
                                            .Enrich.WithProperty(nameof(Consts.ReleaseType), Consts.ReleaseType)
                                            .WriteTo.Sentry(options =>
                                                            {
                                                                options.Dsn = Consts.SentryDsn;
                                                                options.SendDefaultPii = true;
                                                                options.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                                                                options.MaxBreadcrumbs = 200;
                                                                options.Environment = Consts.ReleaseType;
                                                                options.Release = Consts.ReleaseVersion;
                                                                // Events at Information and above are kept as
                                                                // breadcrumbs, and only Warning and above are sent
                                                                // to Sentry as events.
                                                                options.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                                                                options.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                                                                AddIikoTags(options);
                                                            })
                                            .WriteTo.IikoSink()
                                            .CreateLogger();
         }

        /// <summary>
        /// If the host returns null for a terminal, group or restaurant, the null-conditional
        /// operators make those tag values null rather than throwing.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions options)
        {
            ITerminal terminal = PluginContext.Operations.GetHostTerminal();

            options.DefaultTags.Add("TerminalId", terminal?.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal?.Name);

            ITerminalsGroup terminalsGroup = PluginContext.Operations.GetHostTerminalsGroup();

            options.DefaultTags.Add("TerminalsGroupId", terminalsGroup?.Id.ToString());
            options.DefaultTags.Add("TerminalsGroupName", terminalsGroup?.Name);

            IRestaurant restaurant = PluginContext.Operations.GetHostRestaurant();

            options.DefaultTags.Add("RestaurantName", restaurant?.Name);
            options.DefaultTags.Add("DepartmentCode", restaurant?.DepartmentCode);
            options.DefaultTags.Add("CompanyName", restaurant?.CompanyName);
            options.DefaultTags.Add("DepartmentId", restaurant?.DepartmentId.ToString());
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // A COM object already released by the host during shutdown is ignored silently, and
            // any other error is logged so teardown continues.
            try
            {
                Plugin.SailPlay.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each Pop happens before Dispose, so one failing subscription is logged and the loop
            // still moves on to the rest.
            while (_subscriptions.Any())
            {
                try
                {
                    _subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushes buffered events before exit; the message that follows goes straight to the
            // host log, not through Serilog.
            Serilog.Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
