using System;
using System.Windows;
using AppObjectsAndFunctions;

namespace KenBurnsEffect
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        // The start: name the application and keep its settings and license files in its own folder
        protected override void OnStartup(StartupEventArgs e)
        {
            AppPrimaryDefs.APPLICATION_NAME = "Ken Burns Effect";
            AppPrimaryCurrentContext.GetInstance().WorkingFolder = AppDomain.CurrentDomain.BaseDirectory;
            AppPrimaryCurrentContext.GetInstance().LicenseFileFolder = AppDomain.CurrentDomain.BaseDirectory;
            base.OnStartup(e);
        }
    }
}
