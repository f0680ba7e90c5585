/*
 * Checks the update feed and downloads any newer release, then schedules it to be applied when the
 * app exits. Every exception is swallowed, so update problems never reach the window.
 */
using Velopack;
using Velopack.Sources;

namespace OgrenciYurduTakipMasaustu.Services
{
    /// <summary>
    /// Velopack ile otomatik guncelleme.
    /// </summary>
    public class UpdateService
    {
        public async Task CheckAndApplyAsync()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(AppSettings.UpdateFeedUrl) ||
                    AppSettings.UpdateFeedUrl.Contains("CHANGE_ME"))
                    return;

                var source = new SimpleWebSource(AppSettings.UpdateFeedUrl);
                var mgr = new UpdateManager(source);

                // Returns early when the app is not running from a Velopack installation, such as
                // a development build.
                if (!mgr.IsInstalled) return;

                var newVersion = await mgr.CheckForUpdatesAsync();
                if (newVersion == null) return;

                await mgr.DownloadUpdatesAsync(newVersion);
                // The update is applied after this process exits, non-silently, and the app then
                // restarts.
                mgr.WaitExitThenApplyUpdates(newVersion, false, true);
            }
            catch
            {
                // Sessizce gec.
            }
        }
    }
}
