/*
 * Checks the firmware file format and how firmware versions compare. It also covers the two
 * upgrade paths: a hotel panel that fetches firmware from the website's Firmware folder and
 * installs it, and the main window's software upgrade prompt driven by upgrades.json. Each test
 * gets its own temporary folder, which the Website serves, and a one-hotel Server; the constructor
 * also empties the shared Upgrades folder so no file downloaded by an earlier test counts. Forms
 * and dialogs are found by type name from the test thread and answered with their own buttons.
 * Dispose stops the website and server, closes every open form and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using digiCardResort.Properties;
using HotelStandIn;
using ObveRix.Utilities;
using Tachosys.digiDevice.Files;
using WebsiteStandIn;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// Firmware files, the upgrade web service (the stand-in at App.config's address, as
    /// `new ServiceSoapClient()` finds it), a hotel panel's firmware upgrade and the main window's
    /// automatic upgrade check.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// The Server below serves its one hotel at Address; Serial is both the hotel's serial and
        /// that of its single unit.
        /// </summary>
        const string Address = "127.0.4.10";
        const string Serial = "21001875";

        readonly string folder = Path.Combine(Path.GetTempPath(), "upgrades-" + Guid.NewGuid().ToString("N"));
        readonly Server hotels;
        Website website;
        LayoutDiagramPanel diagram;

        public UpgradeTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Firmware"));
            // One hotel on version 2.15 with no servers and one 32-slot unit.
            hotels = new Server("{ \"Hotels\": [ { \"MACAddress\": \"02-48-54-00-18-75\", \"SerialNumber\": \"" + Serial + "\", \"Version\": \"2.15\", \"Servers\": [], \"Units\": [ { \"SerialNumber\": \"" + Serial + "\", \"SlotCount\": 32 } ] } ] }", Address);
            hotels.Start();
            // Upgrades sits in the real application data folder, so it is cleared here.
            var upgrades = Path.Combine(ApplicationInfo.ApplicationDataDirectory, "Upgrades");
            if (Directory.Exists(upgrades))
                Directory.Delete(upgrades, true);
        }

        public void Dispose()
        {
            // A test may already have disposed the website and set the field to null.
            website?.Dispose();
            hotels.Dispose();
            Ui.Invoke(() =>
            {
                if (diagram != null)
                    diagram.LayoutDiagram = null;
                // ToList copies the open forms first, because closing one removes it from
                // Application.OpenForms during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    form.Dispose();
                }
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DeviceFileTellsFirmwareFromDamagedAndOtherFiles()
        {
            // A firmware build of version 2.16, allowed on two serial numbers.
            var firmware = FirmwareFile.Build(2, 16, new[] { "21001875", "21001876" }, Encoding.ASCII.GetBytes("image"));
            var file = new DeviceFile(Write("good.bin", firmware));
            Assert.Equal(Types.Firmware, file.Type);
            Assert.True(file.Firmware.IsChecksumCorrect());
            Assert.Equal("2.16", file.Firmware.FirmwareVersion.ToString());
            Assert.True(file.Firmware.IsUpgradeAllowed("21001876"));
            Assert.False(file.Firmware.IsUpgradeAllowed("16004210"));
            // With no serial numbers listed, the firmware is allowed on any hotel.
            Assert.True(new DeviceFile(Write("any.bin", FirmwareFile.Build(2, 16, new string[0], new byte[3]))).Firmware.IsUpgradeAllowed("16004210"));

            // Flipping one bit near the end leaves the file readable as firmware but breaks its
            // checksum.
            firmware[firmware.Length - 3] ^= 0x40;
            file = new DeviceFile(Write("damaged.bin", firmware));
            Assert.Equal(Types.Firmware, file.Type);
            Assert.False(file.Firmware.IsChecksumCorrect());

            // Two bytes short, the same data is no longer recognised as firmware; a JSON file
            // isn't either, and its Firmware is then null.
            Assert.Equal(Types.Unknown, new DeviceFile(Write("short.bin", firmware.Take(firmware.Length - 2).ToArray())).Type);
            file = new DeviceFile(Write("other.bin", Encoding.ASCII.GetBytes("{ \"SerialNumber\": \"21001875\", \"SlotCount\": 32 }")));
            Assert.Equal(Types.Unknown, file.Type);
            Assert.Null(file.Firmware);
        }

        [Fact]
        public void FirmwareVersionOrdersWithinItsEdition()
        {
            // As the hotel reports it: "2.09" is older than "2.10".
            var installed = new FirmwareVersion(new Version("2.09"));
            var newer = new FirmwareVersion(new Version("2.10"));
            Assert.True(installed.IsEditionEqual(newer));
            Assert.True(newer > installed);
            Assert.False(installed > newer);
            // "2.9" parses to minor 9, the same as "2.09", so neither is greater.
            Assert.False(installed > new FirmwareVersion(new Version("2.9")));
            // A different major number is a different edition.
            Assert.False(installed.IsEditionEqual(new FirmwareVersion(new Version("1.20"))));
            Assert.Equal("2.09", installed.ToString());
        }

        [Fact]
        public void HotelPanelFetchesFirmwareAndItsButtonInstallsIt()
        {
            // Puts a 2.16 build for the hotel's serial in the website's Firmware folder, one minor
            // version above the 2.15 the hotel reports.
            File.WriteAllBytes(Path.Combine(folder, "Firmware", "hotel-2.16.bin"), FirmwareFile.Build(2, 16, new[] { Serial }, new byte[1500]));
            StartWebsite();
            var panel = ShowHotel();

            // The panel's daily check asks the service and keeps the file in the Upgrades folder.
            Ui.WaitFor(() => panel.FirmwareUpdateVersion != null, 30);
            Assert.Equal("2.16", panel.FirmwareUpdateVersion.ToString());
            // The file keeps the name it has on the website.
            Assert.Equal(Path.Combine(ApplicationInfo.ApplicationDataDirectory, "Upgrades", "hotel-2.16.bin"), panel.FirmwareUpdateFilename);

            // The button asks first, then FirmwareProgress uploads and installs.
            WaitForPoll(panel);
            ClickFirmwareButton(panel);
            Answer(WaitForForm("MessageBoxForm"), "Yes");
            var progress = WaitForForm("FirmwareProgress");
            Ui.WaitFor(() => Ui.Field<Button>(progress, "buttonClose").Enabled, 60);
            // Each of the two rows must end in success; for a row that did not, its last column's
            // text is collected instead, so the failure shows in the assertion message.
            Assert.Equal(new[] { "success", "success" }, Ui.Invoke(() => Ui.Field<ListView>(progress, "listProgress").Items.Cast<ListViewItem>().Select(i => i.ImageKey == "success" ? i.ImageKey : i.SubItems[i.SubItems.Count - 1].Text).ToArray()));
            Ui.Invoke(() => progress.Close());

            // The hotel reports the new version, and no upgrade waits any more (the program's
            // Refresh is lost if a poll is under way, so this may take one more poll interval).
            Assert.Equal("2.16", hotels[Address].Version);
            Ui.WaitFor(() => panel.DeviceInfo.Version == "2.16" && panel.FirmwareUpdateVersion == null, 45);
        }

        [Fact]
        public void OnlyNewerAllowedFirmwareOfTheEditionWaitsAndAFailedCheckIsShown()
        {
            StartWebsite();
            // Five files, each ruled out for one reason: a broken checksum, another edition (3
            // instead of 2), a serial the hotel does not have, a version older than 2.15, and data
            // that is not firmware.
            var upgrades = Directory.CreateDirectory(Path.Combine(ApplicationInfo.ApplicationDataDirectory, "Upgrades")).FullName;
            var damaged = FirmwareFile.Build(2, 20, new[] { Serial }, new byte[8]);
            damaged[damaged.Length - 2] ^= 1;
            File.WriteAllBytes(Path.Combine(upgrades, "damaged.bin"), damaged);
            File.WriteAllBytes(Path.Combine(upgrades, "edition.bin"), FirmwareFile.Build(3, 20, new[] { Serial }, new byte[8]));
            File.WriteAllBytes(Path.Combine(upgrades, "serial.bin"), FirmwareFile.Build(2, 20, new[] { "21009999" }, new byte[8]));
            File.WriteAllBytes(Path.Combine(upgrades, "older.bin"), FirmwareFile.Build(2, 14, new[] { Serial }, new byte[8]));
            File.WriteAllText(Path.Combine(upgrades, "other.bin"), "not firmware");
            var panel = ShowHotel();

            WaitForPoll(panel);
            // After the poll and its check none of them is offered, and the check itself raised no
            // error.
            Assert.Null(panel.FirmwareUpdateVersion);
            Assert.Null(panel.FirmwareException);

            // With the service gone the check fails, and the button shows that error.
            website.Dispose();
            website = null;
            // Refresh asks for a new poll, and its check now goes to a stopped website.
            Ui.Invoke(() => panel.Refresh());
            Ui.WaitFor(() => panel.FirmwareException != null);
            ClickFirmwareButton(panel);
            // The button shows the check's error in a message box with an OK button.
            Answer(WaitForForm("MessageBoxForm"), "OK");
        }

        [Fact]
        public void DontAskAgainStoresTheVersionAndTheNextCheckStaysQuiet()
        {
            // Fresh settings: nothing declined, the check due.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(ApplicationInfo.ApplicationDataDirectory).FullName, "application.config.json"), "{}");
            File.Delete(Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json"));
            // The service offers this application one minor version above the running one; for
            // version 1.0 that is 1.1, which the prompt formats as "1.01".
            File.WriteAllText(Path.Combine(folder, "upgrades.json"), "{ \"Applications\": [ { \"Title\": \"" + ApplicationInfo.Title + "\", \"Major\": " + ApplicationInfo.Version.Major +
                ", \"Minor\": " + (ApplicationInfo.Version.Minor + 1) + ", \"Url\": \"http://localhost:8732/new.zip\" } ] }");
            StartWebsite();
            Wizard wizard = null;
            try
            {
                // Shown, the main window checks on its timer's first tick.
                wizard = Ui.Invoke(() =>
                {
                    // The Startup handler runs first; the Wizard is then created directly, not
                    // through OnCreateMainForm.
                    var application = new MyApplication();
                    Ui.Call(application, "MyApplication_Startup", application, null);
                    var form = new Wizard();
                    form.Show();
                    return form;
                });
                var box = WaitForForm("SoftwareUpgrade");
                var newVersion = new Version(ApplicationInfo.Version.Major, ApplicationInfo.Version.Minor + 1);
                Assert.Contains(string.Format("{0} {1}.{2:00}", ApplicationInfo.Title, newVersion.Major, newVersion.Minor), Ui.Invoke(() => ((SoftwareUpgrade)box).Prompt));
                Ui.Invoke(() =>
                {
                    // Do not ask again is checked before Cancel, so the offered version is stored.
                    Ui.Field<CheckBox>(box, "checkDoNotAsk").Checked = true;
                    ((SoftwareUpgrade)box).buttonCancel.PerformClick();
                });

                // Checked once, the next check is a day away; the version is in the file.
                Ui.WaitFor(() => Ui.Field<DateTime>(wizard, "nextCheckForUpdates") > DateTime.UtcNow.AddHours(23));
                // Reloading from disk shows DoNotAskVersion was saved.
                ApplicationSettings.LoadSettings();
                Assert.Equal(newVersion, ApplicationSettings.Default.DoNotAskVersion);

                // A day later the service still offers that version, and nothing is shown.
                Ui.Invoke(() => typeof(Wizard).GetField("nextCheckForUpdates", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, DateTime.MinValue));
                Ui.WaitFor(() => Ui.Field<DateTime>(wizard, "nextCheckForUpdates") > DateTime.UtcNow.AddHours(23));
                Assert.DoesNotContain(Ui.Invoke(() => Application.OpenForms.Cast<Form>().ToArray()), f => f is SoftwareUpgrade);
            }
            finally
            {
                Ui.Invoke(() => wizard?.Dispose());
            }
        }

        void StartWebsite()
        {
            // Serves the test folder at Website.DefaultPrefix: upgrades.json and the Firmware
            // files a test puts there.
            website = new Website(Website.DefaultPrefix, folder);
            website.Start();
        }

        /// <summary>A layout with the stand-in hotel, as the main window shows it.</summary>
        HotelDiagramPanel ShowHotel()
        {
            return Ui.Invoke(() =>
            {
                var form = new Form { Width = 900, Height = 700 };
                // The diagram is kept in a field so Dispose can detach its layout.
                diagram = new LayoutDiagramPanel { Dock = DockStyle.Fill };
                form.Controls.Add(diagram);
                form.Show();
                var layout = new Layout("Firmware");
                layout.Hotels.Add(new Hotel(Address, new System.Drawing.Point(10, 10)));
                diagram.LayoutDiagram = layout;
                return Ui.Field<Panel>(diagram, "panelDiagram").Controls.OfType<HotelDiagramPanel>().Single();
            });
        }

        /// <summary>
        /// Waits until the panel's poll, and the daily check it starts, are over (a Refresh during
        /// a poll is overridden by the poll's own next time).
        /// </summary>
        static void WaitForPoll(HotelDiagramPanel panel)
        {
            // Both deadlines moving forward means a poll and the daily check it started have
            // completed: the check sets its next time more than 12 hours on, the poll more than 10
            // seconds on; one is compared with local time and the other with UTC.
            Ui.WaitFor(() => Ui.Field<DateTime>(panel, "nextCheckForUpdates") > DateTime.Now.AddHours(12) && Ui.Field<DateTime>(panel, "nextNetworkPoll") > DateTime.UtcNow.AddSeconds(10), 30);
        }

        /// <summary>Clicks the panel's last button, the firmware button on a rack of other than 20 slots.</summary>
        void ClickFirmwareButton(HotelDiagramPanel panel)
        {
            // The button rectangles depend on the slot count, so the click waits until the panel
            // has read all 32 slots.
            Ui.WaitFor(() => panel.SlotCount == 32);
            Ui.Invoke(() =>
            {
                var button = Ui.Field<System.Drawing.Rectangle[]>(panel, "rectButtons")[8];
                // The click is queued with BeginInvoke so the modal box it opens does not block
                // this call; it lands 8 pixels in from the button's top left corner.
                diagram.BeginInvoke(new Action(() => Ui.Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, button.X + 8, button.Y + 8, 0))));
            });
        }

        string Write(string name, byte[] data)
        {
            // Writes the bytes into the test folder and returns the full path for DeviceFile to
            // open.
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        static Form WaitForForm(string typeName)
        {
            Form found = null;
            // Polls the open forms for a visible one whose type has the given name; the lambda
            // stores the match in found as it tests it.
            Ui.WaitFor(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible)) != null);
            return found;
        }

        static void Answer(Form box, string button)
        {
            // Buttons are matched by their text without the & mnemonic marker, so "&Yes" matches
            // "Yes"; the call then waits until the box is hidden.
            Ui.Invoke(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
            Ui.WaitFor(() => !box.Visible);
        }
    }
}
