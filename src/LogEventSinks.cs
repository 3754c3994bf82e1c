/*
 * Routes Serilog events to the iiko host log. The message is rendered with the given format
 * provider and then mapped by level: errors, with or without their exception, go to Error,
 * Information goes to Info, and everything else goes to Warn.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    ///     Интеграция с логгером iiko.
    /// </summary>
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        /// <summary>
        ///     Создает экземпляр <see cref="IikoSink"/>
        /// </summary>
        /// <param name="formatProvider"></param>
        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        /// <summary>
        ///     Записывает событие синка.
        /// </summary>
        /// <param name="logEvent"></param>
        public void Emit(LogEvent logEvent)
        {
            string sinkMessage = logEvent.RenderMessage(_formatProvider);

            // An exception is passed to the host only for Error-level events; at any other level
            // it is dropped.
            if (logEvent.Level == LogEventLevel.Error && logEvent.Exception is not null)
            {
                PluginContext.Log.Error(sinkMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogEventLevel.Error)
            {
                PluginContext.Log.Error(sinkMessage);
            }
            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(sinkMessage);
            }
            else
            {
                // Every level not matched above (Verbose, Debug, Warning, Fatal) is written as a
                // warning.
                PluginContext.Log.Warn(sinkMessage);
            }
        }
    }
}
