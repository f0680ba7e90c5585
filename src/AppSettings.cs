namespace OgrenciYurduTakipMasaustu
{
    /// <summary>
    /// Build-time sabitler.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// Ana tenant URL.
        /// </summary>
        public const string BaseUrl = "https://portal.example/";

        /// <summary>
        /// Connectivity check icin timeout (saniye). WebView2 navigasyonu icin
        /// farkli bir timeout kullanmiyoruz; offline tespit HEAD istegi yeterli.
        /// </summary>
        public const int ConnectivityTimeoutSeconds = 5;

        /// <summary>
        /// WebView2 User-Agent ekini alir; server-side telemetri/log'da
        /// masaustu uygulama hangi kanalda hangi surumle calisiyor anlayabilir.
        /// </summary>
        public const string AppUserAgent = "OgrenciYurduMasaustu/1.0";
        /// <summary>
        /// Velopack feed URL. If it is blank or contains CHANGE_ME, UpdateService skips the update
        /// check entirely.
        /// </summary>
        public const string UpdateFeedUrl = "https://updates.example/feed";
    }
}
