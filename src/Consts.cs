namespace Plugin
{
    /// <summary>
    ///     Константы.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        ///     ID лицензии подключения модуля в iikoFront.
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        /// <summary>
        ///     Строка, для доступа к dsn sentry.
        /// </summary>
        public const string SentryDsn = "https://YOUR_SENTRY_KEY@sentry.vendor.example/23";

        /// <summary>
        ///     Строка, для доступа к elk метрикам.
        /// </summary>
        public const string ElkUrl = "https://metrics.elk.vendor.example";

        /// <summary>
        ///     Версия релиза.
        /// </summary>
        public const string ReleaseVersion = "0.32.6.4";

        /// <summary>
        ///     Тип релиза.
        /// </summary>
        public const string ReleaseType = "official";

        /// <summary>
        ///     Имя проекта.
        /// </summary>
        public const string ProjectName = "iiko-sailplay";

        /// <summary>
        ///     Имя исходой папки проекта.
        /// </summary>
        public const string SourceName = "plugin";

        /// <summary>
        ///     Имя плагина.
        /// </summary>
        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
