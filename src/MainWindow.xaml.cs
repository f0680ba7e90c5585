/*
 * Decides at load whether the portal is reachable, then shows one of three panels (loading,
 * offline, or the embedded browser) by toggling their visibility so only one is visible at a time.
 * After a successful connectivity check, the WebView2 control is created once with its own data
 * folder, configured, and pointed at the base URL. A background update check then starts without
 * being awaited. If navigation later fails with a connection error, the offline panel returns, and
 * the Retry button runs the same start sequence again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using OgrenciYurduTakipMasaustu.Services;

namespace OgrenciYurduTakipMasaustu
{
    public partial class MainWindow : Window
    {
        private readonly ConnectivityService _connectivity = new();
        private readonly UpdateService _updateService = new();
        /// <summary>
        /// Set only after environment creation and configuration both succeed, so a failed attempt
        /// is redone on retry and the event handlers are attached only once.
        /// </summary>
        private bool _webViewInitialized;

        public MainWindow()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            await StartAsync();
        }

        private async Task StartAsync()
        {
            ShowLoading();

            // Connectivity is checked before WebView2 is touched, so an offline start never
            // creates the browser environment.
            var online = await _connectivity.CheckAsync();
            if (!online)
            {
                ShowOffline();
                return;
            }

            if (!_webViewInitialized)
            {
                try
                {
                    var userDataFolder = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "YurtAsistan",
                        "WebView2");
                    // CreateDirectory does nothing if the folder already exists, so repeated
                    // starts are harmless.
                    Directory.CreateDirectory(userDataFolder);

                    // A null executable folder makes WebView2 use the installed runtime, while the
                    // custom data folder keeps cookies and cache under the user's local app data.
                    var env = await CoreWebView2Environment.CreateAsync(
                        browserExecutableFolder: null,
                        userDataFolder: userDataFolder);

                    await WebView.EnsureCoreWebView2Async(env);
                    ConfigureWebView();
                    _webViewInitialized = true;
                }
                catch
                {
                    // Any failure creating or configuring WebView2 shows the offline panel; the
                    // flag stays false, so Retry attempts initialization again.
                    ShowOffline();
                    return;
                }
            }

            // Runs on every successful start, including retries, so the base URL is reloaded each
            // time.
            WebView.CoreWebView2.Navigate(AppSettings.BaseUrl);
            ShowWebView();

            // The discarded task lets the update check run alongside browsing; it catches its own
            // exceptions, and it starts again on each retry.
            _ = _updateService.CheckAndApplyAsync();
        }

        private void ConfigureWebView()
        {
            var settings = WebView.CoreWebView2.Settings;
            settings.AreDevToolsEnabled = false;
            settings.AreDefaultContextMenusEnabled = true;
            settings.IsStatusBarEnabled = false;
            settings.IsZoomControlEnabled = false;
            // Appends the app token to the default browser string, so the server sees both.
            settings.UserAgent = settings.UserAgent + " " + AppSettings.AppUserAgent;

            WebView.CoreWebView2.NavigationCompleted += OnNavigationCompleted;
            WebView.CoreWebView2.NewWindowRequested += OnNewWindowRequested;
        }

        private void OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Failures not listed in IsConnectionError leave the web view showing whatever it
            // rendered.
            if (e.IsSuccess) return;

            if (IsConnectionError(e.WebErrorStatus))
                ShowOffline();
        }

        private static bool IsConnectionError(CoreWebView2WebErrorStatus status)
        {
            return status == CoreWebView2WebErrorStatus.ServerUnreachable
                || status == CoreWebView2WebErrorStatus.Disconnected
                || status == CoreWebView2WebErrorStatus.ConnectionAborted
                || status == CoreWebView2WebErrorStatus.ConnectionReset
                || status == CoreWebView2WebErrorStatus.CannotConnect
                || status == CoreWebView2WebErrorStatus.HostNameNotResolved
                || status == CoreWebView2WebErrorStatus.Timeout;
        }

        private void OnNewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Marking the event handled stops WebView2 from opening its own popup, so links that
            // request a new window go to the external browser instead.
            e.Handled = true;

            var uri = e.Uri;
            if (string.IsNullOrWhiteSpace(uri)) return;

            // Schemes other than http and https are dropped without opening anything.
            if (!uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
                !uri.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return;

            try
            {
                // Shell execute hands the URL to the system's default handler for web links.
                Process.Start(new ProcessStartInfo { FileName = uri, UseShellExecute = true });
            }
            catch
            {
                // Sessizce gec.
            }
        }

        private void RetryButton_Click(object sender, RoutedEventArgs e)
        {
            _ = StartAsync();
        }

        private void ShowLoading()
        {
            LoadingPanel.Visibility = Visibility.Visible;
            OfflinePanel.Visibility = Visibility.Collapsed;
            WebView.Visibility = Visibility.Collapsed;
        }

        private void ShowOffline()
        {
            LoadingPanel.Visibility = Visibility.Collapsed;
            OfflinePanel.Visibility = Visibility.Visible;
            WebView.Visibility = Visibility.Collapsed;
        }

        private void ShowWebView()
        {
            LoadingPanel.Visibility = Visibility.Collapsed;
            OfflinePanel.Visibility = Visibility.Collapsed;
            WebView.Visibility = Visibility.Visible;
        }
    }
}
