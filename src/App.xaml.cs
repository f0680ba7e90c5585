using System.Windows;

namespace OgrenciYurduTakipMasaustu
{
    /// <summary>
    /// Uygulama baslangici. Velopack motorunu Run() ile baslatir.
    /// Bu olmadan auto-updater ve kisayol/kurulum hook'lari calismaz.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Must come before base.OnStartup so Velopack install and update hooks run before
            // StartupUri opens the main window.
            Velopack.VelopackApp.Build().Run();
            base.OnStartup(e);
        }
    }
}
