using System;

using Plugin.LogEventSinks;

using Serilog;
using Serilog.Configuration;
using Serilog.Events;

namespace Plugin.Extensions
{
    /// <summary>
    ///     Расширения конфигурации синка логгера.
    /// </summary>
    public static class LoggerSinkConfigurationExtensions
    {
        /// <summary>
        ///     Подключает синк логгера iiko. 
        /// </summary>
        /// <param name="loggerConfiguration"></param>
        /// <param name="formatProvider"></param>
        /// <returns></returns>
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration, IFormatProvider formatProvider = null)
        {
            // The sink receives every event that passes the logger's minimum level, since no level
            // restriction is set here; formatProvider may be null.
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}
