/*
 * Forwards Serilog events to the iiko Front API plugin log. Each message is rendered with the
 * optional format provider, and its level is mapped onto Error, Info or Warn.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extension.LogEventSinks
{
    public class IikoSink: ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;
        public IikoSink(
            IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }
        public void Emit(LogEvent logEvent)
        {
            var logMessage = logEvent.RenderMessage(_formatProvider);
            if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
            {
                // Fatal ranks above Error, so it also lands in these two branches.
                PluginContext.Log.Error(logMessage, logEvent.Exception);
            }
            else if (logEvent.Level >= LogEventLevel.Error)
            {
                PluginContext.Log.Error(logMessage);
            }
            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(logMessage);
            }
            else
            {
                // Verbose, Debug and Warning all fall through to here, and any exception attached
                // to them is dropped.
                PluginContext.Log.Warn(logMessage);
            }
        }
    }
}
