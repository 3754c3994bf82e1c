using Serilog;
using Serilog.Core;

namespace Plugin.SailPlay
{
    /// <summary>
    ///     Контекст модуля SailPlay.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        ///     Лог модуля.
        /// </summary>
        public static ILogger Log { get; private set; }

        /// <summary>
        ///     Берет лог модуля из настроенного логгера Serilog.
        /// </summary>
        /// <param name="releaseType">Тип релиза.</param>
        public static void Initialize(string releaseType)
        {
            // ForContext binds the static logger set at this moment, so this must run after
            // Serilog.Log is configured; later reassignment is not seen.
            Log = Serilog.Log.ForContext(Constants.SourceContextPropertyName, typeof(PluginContext).Namespace)
                             .ForContext("ReleaseType", releaseType);
        }
    }
}
