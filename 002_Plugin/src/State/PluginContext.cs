/*
 * Initialize tags Serilog's current global logger with Module=State, so Serilog must be configured
 * before it is called.
 */
using Serilog;

namespace Plugin.State
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("Module", "State");
        }
    }
}
