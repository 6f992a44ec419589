/*
 * Logs the Ixtano module's start and stop through its own PluginContext logger, which
 * PluginContext.Initialize must set first.
 */
using System;
using System.Collections.Generic;

namespace Plugin.Ixtano
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            PluginContext.Log.Information("Ixtano started");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("Ixtano stopped");
        }
    }
}
