/*
 * Initialize tags Serilog's current global logger with Module=Ixtano, so Serilog must be
 * configured before it is called.
 */
using Serilog;

namespace Plugin.Ixtano
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("Module", "Ixtano");
        }
    }
}
