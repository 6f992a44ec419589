/*
 * Logs the State module's start and stop through its own PluginContext logger, which
 * PluginContext.Initialize must set first.
 */
using System;
using System.Collections.Generic;

namespace Plugin.State
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            PluginContext.Log.Information("State started");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("State stopped");
        }
    }
}
