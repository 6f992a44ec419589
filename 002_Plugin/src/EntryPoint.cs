/*
 * Starts and stops a plugin for the iiko front-office API (Resto.Front.Api). The constructor sets
 * up Serilog, which sends to Sentry and to an iiko sink, then initializes the two plugin contexts
 * and the view session. It then starts the Ixtano and State modules, which share one subscription
 * stack. Dispose undoes this: it stops both modules, disposes the stacked subscriptions
 * newest-first, shuts down the view session and flushes the logger. Startup errors are written to
 * the iiko log and swallowed, so the plugin still loads if it is only partly started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sentry;
using Serilog;
using Serilog.Events;
using Plugin.Extension;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace Plugin
{
    [PluginLicenseModuleId(61040018)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Subscriptions registered by the modules' Run calls; as a stack, Dispose releases them in
        /// reverse order of registration.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // A single try covers all of startup, so the first failure skips every later step. For
            // example, if logger setup throws, neither module is run.
            try
            {
                InitializeComponents();

                Awesome.Iiko.ViewSession.ViewSession.Initialize();

                // Both modules push onto the same stack, Ixtano's entries first, so State's are
                // disposed before Ixtano's.
                Ixtano.Main.Run(subscriptions);
                State.Main.Run(subscriptions);
                
                ShowStartInfo();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void ShowStartInfo()
        {
            try
            {
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            // The logger is configured first; its Sentry tags are read from
            // PluginContext.Operations at this point.
            InitializeLogger();
            Ixtano.PluginContext.Initialize();
            State.PluginContext.Initialize();
        }

        /// <summary>
        /// Warning and above become Sentry events. Information and above are kept only as
        /// breadcrumbs, up to 300, attached to later events. Every event also goes to the iiko
        /// sink.
        /// </summary>
        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = "https://PUBLIC_KEY@sentry.example/49";
                    item.SendDefaultPii = true;
                    item.StackTraceMode = StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 300;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }
        
        /// <summary>
        /// Tags are fixed when the logger is created. Any host object that is null yields a null
        /// tag value rather than an exception.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal?.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal?.Name);
            var terminalsGroup = PluginContext.Operations.GetHostTerminalsGroup();
            item.DefaultTags.Add("TerminalsGroupId", terminalsGroup?.Id.ToString());
            item.DefaultTags.Add("TerminalsGroupName", terminalsGroup?.Name);
            var hostRestaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", hostRestaurant?.Name);
            item.DefaultTags.Add("DepartmentCode",  hostRestaurant?.DepartmentCode);
            item.DefaultTags.Add("CompanyName", hostRestaurant?.CompanyName);
            item.DefaultTags.Add("DepartmentId",  hostRestaurant?.DepartmentId.ToString());
        }

        /// <summary>
        /// Each shutdown step has its own try, so one failure does not block the rest.
        /// InvalidComObjectException is ignored silently, and other errors are logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Ixtano.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException) { }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            try
            {
                State.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException) { }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            while (subscriptions.Any())
            {
                try
                {
                    // Pop runs before Dispose, so a throwing subscription is still removed and the
                    // loop always ends.
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException) { }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                Awesome.Iiko.ViewSession.ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushing last lets events logged during shutdown reach Sentry.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
