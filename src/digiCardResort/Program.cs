/*
 * Starts the WinForms app through the Visual Basic application model, which gives single-instance
 * running, a splash screen and lifecycle events. Startup sets the UI culture and loads application
 * and user settings before the Wizard main form appears. Shutdown saves the settings, and
 * unhandled exceptions go to a dialog that lets the user continue or quit.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using digiCardResort.Properties;
using Microsoft.VisualBasic.ApplicationServices;
using ObveRix.Utilities;
using Tachosys.MessageBox;


namespace digiCardResort
{
  static class Program
  {
    [STAThread]
    private static void Main(string[] commandLine)
    {
      // Initialize the application

      Application.SetCompatibleTextRenderingDefault(false);

      MyApplication application = new MyApplication();
      application.Run(commandLine);
    }
  }

  class MyApplication : WindowsFormsApplicationBase
  {
    // Constructors

    public MyApplication() : base()
    {
      // With single instance on, a second launch raises StartupNextInstance in the running copy,
      // and that handler does nothing.
      IsSingleInstance = true;
      EnableVisualStyles = true;
      // The process keeps running while any form stays open, not only the main form.
      ShutdownStyle = ShutdownMode.AfterAllFormsClose;

      // Initialize the fonts

      PrivateFonts.AddFontFromResource(digiCardResort.Properties.Resources.BankGothic_Bold);
      PrivateFonts.AddFontFromResource(digiCardResort.Properties.Resources.Consolas);

      // Events

      Shutdown        += new ShutdownEventHandler(MyApplication_Shutdown);
      Startup         += new StartupEventHandler(MyApplication_Startup);
      StartupNextInstance += new StartupNextInstanceEventHandler(MyApplication_StartupNextInstance);
      UnhandledException  += new Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventHandler(MyApplication_UnhandledException);
    }

    // Application overrides

    protected override void OnCreateSplashScreen()
    {
      // The culture is set here as well because the splash screen is built before the Startup
      // event, so its text would otherwise ignore the chosen language.
      Thread.CurrentThread.CurrentUICulture = Properties.Settings.Default.Language;

      SplashScreen = new SplashScreen();
    }

    protected override void OnCreateMainForm()
    {
      MainForm = new Wizard();
    }

    // Event handlers

    private void MyApplication_Shutdown(object sender, EventArgs e)
    {
      Properties.Settings.Default.Save();
    }

    private void MyApplication_Startup(object sender, StartupEventArgs e)
    {
      // Update any settings

      Thread.CurrentThread.CurrentUICulture = Properties.Settings.Default.Language;

      // Initialize and set default application settings

      ApplicationSettings.LoadSettings();
      // On a first run the defaults are written out at once, so later runs load the saved
      // settings.
      if (ApplicationSettings.IsDefaults == true)
      {
        // Save any default application settings
          
        ApplicationSettings.SaveSettings();
      }
      UserSettings.LoadSettings();
    }

    private void MyApplication_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
    {
    }

    private void MyApplication_UnhandledException(object sender, Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventArgs e)
    {
      ExceptionMessageBox exceptionMessageBox = new ExceptionMessageBox(e.Exception, ExceptionMessageBoxButtons.OKCancel);

      switch (exceptionMessageBox.Show(null))
      {
        case ExceptionMessageBoxDialogResult.OK:
          // OK keeps the application running after the error, and Cancel ends it.
          e.ExitApplication = false;
          break;
        case ExceptionMessageBoxDialogResult.Cancel:
          e.ExitApplication = true;
          break;
      }
    }
  }
}
