/*
 * Holds fixed settings for the plugin: a license module id, a user pin, Sentry and log endpoints,
 * and release and naming labels.
 */
namespace Plugin.Extension
{
    /// <summary>
    /// Being const fields, these values are compiled into each caller, so changing one means
    /// rebuilding the assemblies that use it.
    /// </summary>
    public static class Consts
    {
        public const int PluginLicenseModuleId = 61040018;
        public const string IikoUserPin = "USER_PIN_PLACEHOLDER";
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/49";
        public const string ElkUrl = "https://crm4rest.elk.example";
        public const string ReleaseVersion = "0.5.64";
        public const string ReleaseType = "market";
        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";
        public const string PluginName = "IxtanoPlugin";
    }
}
