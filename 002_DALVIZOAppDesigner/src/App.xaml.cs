/*
 * Shows a splash screen with the entry assembly's version and step messages, then creates the main
 * window, initializes the shared config, and builds the app with AppBuilder, in that order, before
 * showing the main window.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF;

namespace DALVIZO.AppDesigner
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		public void App_Startup(object sender, StartupEventArgs e)
		{
			var splashScreen = new StartWindow();
			var assembly = Assembly.GetEntryAssembly();
			var version = assembly.GetName().Version;
			splashScreen.VersionTextBlock.Text = "Version: " + version.ToString();
			splashScreen.ProgressTextBlock.Text = string.Empty;
			splashScreen.Show();

			splashScreen.ShowProgressMessage("Loading MainWindow ...");
			var mainW = new MainWindow();

			splashScreen.ShowProgressMessage("Loading DALVIZO.AppDesigner.cfg ...");
			AppDesignerConfig.Instance.Initialize();

			splashScreen.ShowProgressMessage("Starting DALVIZO.AppBuilder ...");
			var appBuilder = new AppBuilder();

			splashScreen.ShowProgressMessage("Build app ...");
			appBuilder.BuildApp(null, null);

			// Keeps the splash visible for another half second after the build before it closes.
			Thread.Sleep(500);
			splashScreen.Close();

			// ShowDialog blocks, so this handler returns only after the main window closes.
			mainW.ShowDialog();
		}
	}
}
