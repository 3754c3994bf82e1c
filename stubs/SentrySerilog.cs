// Заменитель пакета Sentry.Serilog: синк Serilog, который передает события пакету Sentry.
using System;

using Sentry;
using Sentry.Serilog;

using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    /// <summary>
    ///     Подключение синка Sentry.
    /// </summary>
    public static class SentrySinkExtensions
    {
        /// <summary>
        ///     Настраивает и запускает Sentry и подключает синк, передающий ему события.
        /// </summary>
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
        {
            // Unlike Sentry.Serilog, whose options default to Error for events and Information for
            // breadcrumbs, both levels here stay Verbose unless configure sets them.
            var options = new SentrySerilogOptions();
            configure(options);

            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}

namespace Sentry.Serilog
{
    /// <summary>
    ///     Настройки Sentry с уровнями событий и хлебных крошек.
    /// </summary>
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        ///     Уровень, с которого запись уходит в Sentry событием.
        /// </summary>
        public LogEventLevel MinimumEventLevel { get; set; }

        /// <summary>
        ///     Уровень, с которого запись уходит в Sentry хлебной крошкой.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
    }

    /// <summary>
    ///     Синк, передающий записи в Sentry.
    /// </summary>
    public sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        /// <summary>
        ///     Запускает SDK с настройками синка.
        /// </summary>
        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        /// <inheritdoc />
        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage();

            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                                       {
                                           Message = message,
                                           Level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1)
                                       });
            }
            else if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message);
            }
        }

        /// <summary>
        ///     Закрывает SDK, отправляя накопленное.
        /// </summary>
        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}
