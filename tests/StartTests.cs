/*
 * Starts the application the way MyApplication does, with its Startup handler and then its main
 * form, and checks what a first start, a later start and damaged settings files leave behind.
 * Start calls the private startup members by reflection on the UI thread and returns the shown
 * Wizard, which each test disposes in a finally block. The tests use the real application and user
 * data folders, deleting or overwriting the two JSON settings files before they start.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using digiCardResort.Properties;
using ObveRix.Utilities;
using Xunit;

namespace digiCardResort.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartupWritesDefaultsAndOpensTheFirstLayout()
        {
            // Both settings files are deleted, so the start finds neither and has to write
            // defaults.
            string applicationConfig = Path.Combine(ApplicationInfo.ApplicationDataDirectory, "application.config.json");
            string userConfig = Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json");
            File.Delete(applicationConfig);
            File.Delete(userConfig);

            Wizard wizard = Start(out _);

            try
            {
                Assert.True(File.Exists(applicationConfig));
                // A start with no user settings creates exactly one layout, named Layout 1, and
                // the main window's diagram shows that same object.
                Assert.Single(UserSettings.Default.Layouts);
                Assert.Equal("Layout 1", UserSettings.Default.Layouts[0].Name);
                Assert.True(File.Exists(userConfig));
                Assert.Equal("1.00", Ui.Invoke(() => Ui.Field<Label>(wizard, "labelVersion").Text));
                Assert.Same(UserSettings.Default.Layouts[0], Ui.Invoke(() => Ui.Field<LayoutDiagramPanel>(wizard, "layoutDiagramPanel").LayoutDiagram));
            }
            finally
            {
                Ui.Invoke(() => wizard.Dispose());
            }
        }

        [Fact]
        public void TheNextStartRestoresTheWindowPlaceAndTheCurrentLayout()
        {
            // Two layouts are saved so the one chosen can be told apart from the first.
            UserSettings.LoadSettings();
            UserSettings.Default.Layouts.Clear();
            UserSettings.Default.Layouts.Add(new Layout("Front"));
            UserSettings.Default.Layouts.Add(new Layout("Back"));
            UserSettings.SaveSettings();

            Wizard wizard = Start(out MyApplication application);
            Ui.Invoke(() =>
            {
                ((SideBarItem)Ui.Field<TableLayoutPanel>(wizard, "tableLayoutSidePanel").GetControlFromPosition(0, 3)).PerformClick();
                wizard.Location = new Point(40, 30);
                wizard.Size = new Size(1000, 700);
                wizard.Close();
                // The window is closed and the Shutdown handler run by hand, as the framework
                // would at exit; Reload then reads the saved window settings back.
                Ui.Call(application, "MyApplication_Shutdown", application, null);
                Properties.Settings.Default.Reload();
            });

            wizard = Start(out _);
            try
            {
                Assert.Equal(new Point(40, 30), Ui.Invoke(() => wizard.Location));
                Assert.Equal(new Size(1000, 700), Ui.Invoke(() => wizard.Size));
                Assert.Equal("Back", Ui.Invoke(() => Ui.Field<LayoutDiagramPanel>(wizard, "layoutDiagramPanel").LayoutDiagram.Name));
            }
            finally
            {
                Ui.Invoke(() => wizard.Dispose());
            }
        }

        [Fact]
        public void DamagedSettingsFilesFallBackToDefaults()
        {
            Directory.CreateDirectory(ApplicationInfo.ApplicationDataDirectory);
            Directory.CreateDirectory(ApplicationInfo.UserDataDirectory);
            // The application file holds a value that is not a version, and the user file is not
            // valid JSON.
            File.WriteAllText(Path.Combine(ApplicationInfo.ApplicationDataDirectory, "application.config.json"), "{ \"DoNotAskVersion\": \"not a version\" }");
            File.WriteAllText(Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json"), "{ damaged");

            ApplicationSettings.LoadSettings();
            UserSettings.LoadSettings();

            // Both loads fall back to defaults: no layouts and a grid size of 10.
            Assert.True(ApplicationSettings.IsDefaults);
            Assert.True(UserSettings.IsDefaults);
            Assert.Empty(UserSettings.Default.Layouts);
            Assert.Equal(10, UserSettings.Default.GridSize);

            // Saving and loading again clears IsDefaults and keeps the new grid size.
            UserSettings.Default.GridSize = 25;
            UserSettings.SaveSettings();
            UserSettings.LoadSettings();
            Assert.False(UserSettings.IsDefaults);
            Assert.Equal(25, UserSettings.Default.GridSize);
        }

        /// <summary>The start as MyApplication does it: its Startup, then its main form.</summary>
        static Wizard Start(out MyApplication started)
        {
            MyApplication application = null;
            Wizard wizard = Ui.Invoke(() =>
            {
                application = new MyApplication();
                Ui.Call(application, "MyApplication_Startup", application, null);
                Ui.Call(application, "OnCreateMainForm");
                // MainForm is protected on WindowsFormsApplicationBase, so it is read by
                // reflection once OnCreateMainForm has set it.
                var form = (Wizard)typeof(Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase)
                    .GetProperty("MainForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(application);
                form.Show();
                return form;
            });
            // The application is copied out after the lambda has run, because an out parameter
            // cannot be assigned inside a lambda.
            started = application;
            return wizard;
        }
    }
}
