using System;
using System.Collections.Generic;

namespace Plugin.SailPlay
{
    /// <summary>
    ///     Запуск и остановка модуля SailPlay.
    /// </summary>
    public static class Main
    {
        /// <summary>
        ///     Запускает модуль.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            // The :l specifier renders these strings without quotes, which the expected start line
            // in the tests relies on.
            PluginContext.Log.Information("SailPlay module started: project:{ProjectName:l}, version:{ReleaseVersion:l}, env:{ReleaseType:l}", projectName, releaseVersion, releaseType);
        }

        /// <summary>
        ///     Останавливает модуль.
        /// </summary>
        public static void Stop()
        {
            PluginContext.Log.Information("SailPlay module stopped.");
        }
    }
}
