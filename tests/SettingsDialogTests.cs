/*
 * Drives the real Settings dialog through the main window and checks its effect on
 * user.config.json, on the HotelStandIn server and on exported files. Clicks are queued with
 * BeginInvoke, so a modal dialog opened by a handler does not block the test thread; helpers then
 * poll for the password prompt, the file dialog and the message box, and answer them through
 * private fields. Start writes a fresh config and builds the window as application startup would.
 * Dispose closes any open dialogs before disposing the window, the server, the temporary folder
 * and the config file, then reloads settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using digiCardResort.Properties;
using Newtonsoft.Json.Linq;
using ObveRix.Utilities;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// The Settings dialog, opened by the main window's settings button: snap, grid and
    /// refresh interval, Reset LEDs against the stand-in hotels, and export and import of the
    /// configuration behind a password.
    /// </summary>
    public class SettingsDialogTests : IDisposable
    {
        const string Rack32 = "127.0.3.11";  // 21001875: 4 units of 8, password "rack32"
        const string Rack20 = "127.0.3.12";  // 16004210: 4 units of 5, no password

        readonly HotelStandIn.Server server;
        /// <summary>
        /// A new GUID per test instance, so exported files from different tests never share a
        /// folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        readonly string userConfig = Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json");
        Wizard wizard;

        public SettingsDialogTests()
        {
            server = HotelStandIn.Server.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hotels.json"), Rack32, Rack20);
            server.Start();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Dialogs left open by a failed test are closed first, so disposing the window is not
            // blocked behind a modal loop.
            Ui.CloseDialogs();
            if (wizard != null)
            {
                Ui.Invoke(() =>
                {
                    // The layout is detached from the diagram before the window is disposed.
                    Ui.Field<LayoutDiagramPanel>(wizard, "layoutDiagramPanel").LayoutDiagram = null;
                    wizard.Dispose();
                });
            }
            server.Dispose();
            Directory.Delete(folder, true);
            File.Delete(userConfig);
            // Reloads after the file is deleted, so the next test does not inherit the settings
            // this one saved.
            UserSettings.LoadSettings();
        }

        /// <summary>Saves user settings with these layouts of hotels and starts the main window on them.</summary>
        void Start(params string[][] layouts)
        {
            // Deleting the file before LoadSettings makes each run start without earlier saved
            // settings, so the layouts added below are the only ones.
            File.Delete(userConfig);
            UserSettings.LoadSettings();
            foreach (var addresses in layouts)
            {
                // Names come from the running count: the first layout is "Layout 1", the second
                // "Layout 2".
                var layout = new Layout("Layout " + (UserSettings.Default.Layouts.Count + 1));
                foreach (var address in addresses)
                {
                    // Hotels are stacked 170 pixels apart: y is 10, then 180, then 350.
                    var hotel = new Hotel(address, new Point(10, 10 + 170 * layout.Hotels.Count));
                    if (address == Rack32)
                        hotel.Password = "rack32";
                    layout.Hotels.Add(hotel);
                }
                UserSettings.Default.Layouts.Add(layout);
            }
            // Saved before the application starts, because startup reads the settings from the
            // file.
            UserSettings.SaveSettings();

            wizard = Ui.Invoke(() =>
            {
                var application = new MyApplication();
                // Calls the startup handler and OnCreateMainForm through reflection, in that
                // order, as a real run would, then reads the non-public MainForm property of
                // WindowsFormsApplicationBase.
                Ui.Call(application, "MyApplication_Startup", application, null);
                Ui.Call(application, "OnCreateMainForm");
                var form = (Wizard)typeof(Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase)
                    .GetProperty("MainForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(application);
                form.Show();
                return form;
            });
        }

        /// <summary>Clicks the main window's settings button and returns the dialog it opens.</summary>
        Settings OpenSettings()
        {
            // Ui.Invoke only queues the click. The handler opens the dialog modally, and running
            // it directly would block the test until the dialog closed.
            Ui.Invoke(() => wizard.BeginInvoke(new Action(() => Ui.Call(wizard, "imageButtonSettings_Click", wizard, EventArgs.Empty))));
            return WaitForForm<Settings>();
        }

        static T WaitForForm<T>() where T : Form
        {
            T form = null;
            // The assignment inside the condition keeps the form found by the last poll, so it can
            // be returned after the wait ends.
            Ui.WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return form;
        }

        /// <summary>Clicks a button or image button of the form, from the loop, so that a dialog it opens can be answered.</summary>
        static void Click(Form form, string button)
        {
            Ui.Invoke(() => form.BeginInvoke(new Action(() =>
            {
                var control = Ui.Field<Control>(form, button);
                // Only Button and ImageButton are handled; a field of any other control type would
                // fail the cast.
                if (control is Button)
                    ((Button)control).PerformClick();
                else
                    ((ImageButton)control).PerformClick();
            })));
        }

        static void AnswerPasswordPrompt(string password)
        {
            var prompt = WaitForForm<PasswordPrompt>();
            Ui.Invoke(() =>
            {
                Ui.Field<TextBox>(prompt, "textBoxPassword").Text = password;
                // Both boxes get the same text, because the prompt keeps OK disabled while the two
                // entries differ.
                Ui.Field<TextBox>(prompt, "textBoxConfirm").Text = password;
                Ui.Field<Button>(prompt, "buttonOK").PerformClick();
            });
        }

        /// <summary>Answers the file dialog the handler has open (Mono's own dialog form) with the path.</summary>
        static void AnswerFileDialog(FileDialog dialog, string path)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // Reads the private form field of CommonDialog to get the dialog window. It must be
            // visible before its combo box and button are used, and waiting until it hides again
            // lets the handler go on with the chosen path.
            var form = (Form)typeof(CommonDialog).GetField("form", flags).GetValue(dialog);
            Ui.WaitFor(() => form.Visible);
            Ui.Invoke(() =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
            });
            Ui.WaitFor(() => !form.Visible);
        }

        /// <summary>Answers the message box that is open (the fallback of the program's boxes) and returns its text.</summary>
        static string AnswerMessageBox(DialogResult result)
        {
            Form box = null;
            // The box is found by its type name, and its text is read from a private field.
            // Setting DialogResult closes the modal box and gives the program that answer.
            Ui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
            return Ui.Invoke(() =>
            {
                var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.DialogResult = result;
                return text;
            });
        }

        void Export(Settings settings, string file, string password)
        {
            // Export asks for the password before the save dialog; Import opens the file dialog
            // first and asks for the password after. The helpers answer them in those orders.
            Click(settings, "buttonExport");
            AnswerPasswordPrompt(password);
            AnswerFileDialog(Ui.Field<SaveFileDialog>(settings, "saveFileDialog"), file);
            // The file is written after the dialog closes, so the test waits until the file
            // exists.
            Ui.WaitFor(() => File.Exists(file));
        }

        void Import(Settings settings, string file, string password)
        {
            Click(settings, "buttonImport");
            AnswerFileDialog(Ui.Field<OpenFileDialog>(settings, "openFileDialog"), file);
            AnswerPasswordPrompt(password);
        }

        [Fact]
        public void SnapGridAndIntervalAreShownAndSavedByApplyAndOK()
        {
            Start();
            // Changed in memory after the window starts, so the dialog must show the live values,
            // not the ones saved on disk.
            UserSettings.Default.SnapToGrid = false;
            UserSettings.Default.GridSize = 15;
            UserSettings.Default.HotelRefreshInterval = 45;
            var settings = OpenSettings();

            Ui.Invoke(() =>
            {
                Assert.False(Ui.Field<CheckBox>(settings, "checkBoxSnapToGrid").Checked);
                Assert.Equal(15, Ui.Field<NumericUpDown>(settings, "numericUpDownGridSize").Value);
                Assert.Equal(45, Ui.Field<NumericUpDown>(settings, "numericUpDownInterval").Value);
                // Apply stays disabled until something changes, and it is disabled again after a
                // successful Apply.
                Assert.False(Ui.Field<Button>(settings, "buttonApply").Enabled);

                Ui.Field<CheckBox>(settings, "checkBoxSnapToGrid").Checked = true;
                Ui.Field<NumericUpDown>(settings, "numericUpDownGridSize").Value = 20;
                Ui.Field<Button>(settings, "buttonApply").PerformClick();
                Assert.False(Ui.Field<Button>(settings, "buttonApply").Enabled);
            });
            var saved = JObject.Parse(File.ReadAllText(userConfig));
            // Apply writes every setting, including the interval that was not touched in the
            // dialog.
            Assert.Equal("True 20 45", string.Join(" ", saved["SnapToGrid"], saved["GridSize"], saved["HotelRefreshInterval"]));

            Ui.Invoke(() => Ui.Field<NumericUpDown>(settings, "numericUpDownInterval").Value = 60);
            Click(settings, "buttonOK");
            // Clicking OK also saves, so the interval set after Apply reaches both the file and
            // the live settings.
            Ui.WaitFor(() => !settings.Visible);
            Assert.Equal(60, (int)JObject.Parse(File.ReadAllText(userConfig))["HotelRefreshInterval"]);
            Assert.Equal(60, UserSettings.Default.HotelRefreshInterval);
        }

        [Fact]
        public void ResetLedsClearsTheIdentifyOfEverySlotOfEveryHotel()
        {
            Start(new[] { Rack32 }, new[] { Rack20 });
            // Statuses 7, 1 and 3 all have the lowest bit set. Reset must clear only that bit: 7
            // becomes 6, 1 becomes 0 and 3 becomes 2.
            server[Rack32].Units[0].Slots[0].Status = 7;
            server[Rack32].Units[3].Slots[7].Status = 1;
            server[Rack20].Units[2].Slots[4].Status = 3;
            var settings = OpenSettings();

            Ui.Invoke(() => Ui.Field<ImageButton>(settings, "buttonResetLEDs").PerformClick());

            // The query is lazy, so each poll reads the current server values again. The reset
            // finishes in the background, which is why the test polls instead of asserting at
            // once.
            var slots = server.Hotels.SelectMany(h => h.Units).SelectMany(u => u.Slots);
            Ui.WaitFor(() => slots.All(s => (s.Status & 1) == 0));
            Assert.Equal(6, server[Rack32].Units[0].Slots[0].Status);
            Assert.Equal(2, server[Rack20].Units[2].Slots[4].Status);
        }

        [Fact]
        public void ExportAndImportCarryTheHotelPasswordAndApplyAsksToRestart()
        {
            Start(new[] { Rack32 });
            var settings = OpenSettings();
            var file = Path.Combine(folder, "export.config.json");

            // A new password is taken only when both entries are equal.
            Click(settings, "buttonExport");
            var prompt = WaitForForm<PasswordPrompt>();
            Ui.Invoke(() =>
            {
                Ui.Field<TextBox>(prompt, "textBoxPassword").Text = "secret";
                Ui.Field<TextBox>(prompt, "textBoxConfirm").Text = "secreT";
                // Entries that differ only in letter case still keep OK disabled.
                Assert.False(Ui.Field<Button>(prompt, "buttonOK").Enabled);
                Ui.Field<TextBox>(prompt, "textBoxConfirm").Text = "secret";
                Ui.Field<Button>(prompt, "buttonOK").PerformClick();
            });
            AnswerFileDialog(Ui.Field<SaveFileDialog>(settings, "saveFileDialog"), file);
            Ui.WaitFor(() => File.Exists(file));
            var exported = JObject.Parse(File.ReadAllText(file));
            // The file password is kept hashed, the hotel password encrypted again (256 bytes).
            Assert.DoesNotContain("secret", (string)exported["Password"]);
            Assert.NotNull(exported["Hash"]);
            // The hotel password is stored as 256 encrypted bytes in Base64, not as plain text.
            Assert.Equal(256, Convert.FromBase64String((string)exported["Layouts"][0]["Hotels"][0]["Password"]).Length);

            // The layout loses its hotel and the grid changes; the import brings both back.
            Ui.Invoke(() =>
            {
                // Removes the hotel from the live layout and applies a grid of 35, so the import
                // below must bring back the hotel and the exported grid size.
                UserSettings.Default.Layouts[0].Hotels.Clear();
                Ui.Field<NumericUpDown>(settings, "numericUpDownGridSize").Value = 35;
                Ui.Field<Button>(settings, "buttonApply").PerformClick();
            });
            Import(settings, file, "secret");
            // A successful import enables Apply. It does not save until OK.
            Ui.WaitFor(() => Ui.Field<Button>(settings, "buttonApply").Enabled);
            Click(settings, "buttonOK");
            // Cancel declines the restart, but the dialog still records that one is needed.
            Assert.Equal(Resources.ApplicationRestartInstruction + "\r\n" + Resources.ApplicationRestartText + "\r\n" + Resources.RestartNow, AnswerMessageBox(DialogResult.Cancel));

            Assert.True(settings.IsRestartRequired);
            Assert.Equal((int)exported["GridSize"], UserSettings.Default.GridSize);
            var hotel = UserSettings.Default.Layouts[0].Hotels.Single();
            Assert.Equal(Rack32, hotel.IPAddress);
            // The import protects all 256 decrypted bytes, so the password comes back padded with
            // NULs; the hotel reads it up to the first one.
            Assert.Equal("rack32", hotel.Password.TrimEnd('\0'));
            using (var client = new digiCardHotel.Client())
            {
                client.ConnectAsync(IPAddress.Parse(Rack32), HotelStandIn.Server.TcpPort).Wait();
                // The password with its NUL padding still logs in, because only the part before
                // the first NUL counts.
                Assert.True(client.Login(hotel.Password));
            }
            // After OK, the imported layout with its hotel is written to the user config.
            Assert.Contains(Rack32, File.ReadAllText(userConfig));
        }

        [Fact]
        public void AnAlteredFileAndAWrongPasswordAreRefused()
        {
            Start(new[] { Rack32 });
            var settings = OpenSettings();
            var file = Path.Combine(folder, "export.config.json");
            var altered = Path.Combine(folder, "altered.config.json");
            Export(settings, file, "secret");
            var json = JObject.Parse(File.ReadAllText(file));
            // Changes one value after export, so the signature no longer matches the content.
            json["GridSize"] = 49;
            File.WriteAllText(altered, json.ToString());

            Import(settings, altered, "secret");
            Assert.Equal("File signature incorrect.\r\nConfiguration file has been altered.", AnswerMessageBox(DialogResult.OK));
            // The password check is case-sensitive: "Secret" does not unlock a file exported with
            // "secret".
            Import(settings, file, "Secret");
            Assert.Equal("Password incorrect.\r\nUnable to unlock configuration file.", AnswerMessageBox(DialogResult.OK));

            Ui.Invoke(() =>
            {
                Assert.False(Ui.Field<Button>(settings, "buttonApply").Enabled);
                // Neither failed import leaves settings waiting to be applied: Apply stays
                // disabled and nothing is held in newUserSettings.
                Assert.Null(Ui.Field<string>(settings, "newUserSettings"));
            });
        }
    }
}
