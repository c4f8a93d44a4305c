/*
 * Drives slot settings through a LayoutDiagramPanel docked in a plain Form, the way the main
 * window hosts it, against a HotelStandIn.Server. The constructor starts that server with the
 * hotels from hotels.json plus one extra 32-slot hotel that has no slot details. Show builds a
 * layout, waits for each hotel panel's first poll and returns the panels in the order asked. The
 * tests click slots and buttons on the UI thread through Ui.Invoke, answer the handlers' file
 * dialogs and message boxes from the test thread, and read the results back from the server's own
 * slots. Handlers that open modal dialogs are started with Begin, and WaitForHandler waits for the
 * diagram's isPopupOpening flag to clear before the next step.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using digiCardResort.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// Slot settings: the slot click and its popup, export and import of a hotel's slot
    /// settings, through a layout panel as the main window holds it, against the stand-in hotels.
    /// Also the hotel panel's password, servers and network popups and the end of its
    /// polling when its window closes.
    /// </summary>
    public class SlotSettingsTests : IDisposable
    {
        /// <summary>
        /// Each address must be one the server below is started with, because the tests look hotels
        /// up by these same strings, both in server[...] and in Hotel.IPAddress.
        /// </summary>
        const string Rack32 = "127.0.3.1";   // 21001875: 4 units of 8, password "rack32", servers
        const string Rack20 = "127.0.3.2";   // 16004210: 4 units of 5, no password, no server table
        const string Empty32 = "127.0.3.3";  // 21001880 (added here): 4 units of 8, no details

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test gets its own
        /// server and its own folder.
        /// </summary>
        readonly HotelStandIn.Server server;
        /// <summary>
        /// A new GUID per instance keeps export files apart between tests; Dispose deletes the
        /// folder with its contents.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "slotsettings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Show and read by Dispose, which tears the form down only when it is not null; a
        /// test that closes the form itself sets it to null.
        /// </summary>
        Form form;
        LayoutDiagramPanel diagram;
        /// <summary>
        /// The password Show gives the Rack32 hotel; a test can change it before calling Show so
        /// the hotel starts with a wrong one.
        /// </summary>
        string password = "rack32";

        public SlotSettingsTests()
        {
            // Reads hotels.json from the test output folder and appends hotel 21001880: four units
            // of eight slots, three servers and no connection or card details, so all its slots
            // start empty.
            var hotels = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hotels.json")));
            ((JArray)hotels["Hotels"]).Add(JObject.FromObject(new
            {
                MACAddress = "02-48-54-00-18-80",
                SerialNumber = "21001880",
                Version = "2.15",
                Servers = new[] { "old1", "old2", "old3" },
                Units = new[] { "21001880", "21001881", "21001882", "21001883" }.Select(s => new { SerialNumber = s, SlotCount = 8 })
            }));
            server = new HotelStandIn.Server(hotels.ToString(), Rack32, Rack20, Empty32);
            server.Start();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Any dialog a failed test left open is closed before the form goes.
            Ui.CloseDialogs();
            if (form != null)
            {
                Ui.Invoke(() =>
                {
                    // The layout is detached from the diagram before the form and its panels are
                    // disposed, both on the UI thread where the controls were created.
                    diagram.LayoutDiagram = null;
                    form.Dispose();
                });
            }
            // The server is stopped only after the form is gone; then the folder and any exported
            // files are deleted.
            server.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads the server's own record of a slot by address, unit index and slot index within
        /// that unit, so assertions check what the hotel holds rather than what the popup shows.
        /// </summary>
        HotelStandIn.Slot Slot(string address, int unit, int slot)
        {
            return server[address].Units[unit].Slots[slot];
        }

        /// <summary>Shows a layout of the hotels and waits until each panel has polled its hotel.</summary>
        HotelDiagramPanel[] Show(params string[] addresses)
        {
            // All control creation runs on the UI thread, and the panels are picked from
            // panelDiagram by IP address so the returned array follows the order of addresses.
            var panels = Ui.Invoke(() =>
            {
                var layout = new Layout("Slots");
                foreach (var address in addresses)
                {
                    // Hotels are stacked 170 pixels apart because layout.Hotels.Count grows with
                    // each Add: the first goes at (10, 10), the second at (10, 180).
                    var hotel = new Hotel(address, new Point(10, 10 + 170 * layout.Hotels.Count));
                    // Only Rack32 gets a password; the other hotels have none.
                    if (address == Rack32)
                        hotel.Password = password;
                    layout.Hotels.Add(hotel);
                }
                form = new Form { Size = new Size(1000, 800) };
                diagram = new LayoutDiagramPanel { Dock = DockStyle.Fill };
                form.Controls.Add(diagram);
                // The form is shown before the layout is set, so the hotel panels are created on a
                // visible window.
                form.Show();
                diagram.LayoutDiagram = layout;
                var shown = Ui.Field<Panel>(diagram, "panelDiagram").Controls.OfType<HotelDiagramPanel>();
                return addresses.Select(a => shown.Single(p => p.Hotel.IPAddress == a)).ToArray();
            });
            foreach (var panel in panels)
            {
                Ui.Invoke(() => panel.Refresh());
                // A panel counts as ready once it reports a slot count, or once its poll was
                // refused on the password; in that case SlotCount stays 0.
                Ui.WaitFor(() => panel.SlotCount != 0 || panel.PasswordException != null);
            }
            return panels;
        }

        /// <summary>
        /// Queues the action on the diagram's message loop and returns at once, so a handler that
        /// opens a modal file dialog or message box does not hold up the test thread that has to
        /// answer it.
        /// </summary>
        void Begin(Action action)
        {
            Ui.Invoke(() => diagram.BeginInvoke(action));
        }

        /// <summary>
        /// Returns once the diagram's isPopupOpening flag is false again; tests call it after each
        /// click or button so the next step does not start while the previous handler is still
        /// running.
        /// </summary>
        void WaitForHandler()
        {
            Ui.WaitFor(() => !Ui.Field<bool>(diagram, "isPopupOpening"));
        }

        /// <summary>
        /// The diagram's current settings popup, or null once it has closed; tests compare it by
        /// reference to see that the same popup is reused.
        /// </summary>
        CardSlotSettingsPanel Popup
        {
            get { return Ui.Invoke(() => Ui.Field<CardSlotSettingsPanel>(diagram, "settingsPanel")); }
        }

        /// <summary>
        /// Clicks the centre of the slot's rectangle as the panel laid it out, by calling the
        /// protected OnMouseClick directly; a rectangle at (100, 40) sized 20 by 30 is clicked at
        /// (110, 55).
        /// </summary>
        void ClickSlot(HotelDiagramPanel panel, int position)
        {
            Ui.Invoke(() =>
            {
                var rect = Ui.Field<Rectangle[]>(panel, "rectSlots")[position];
                Ui.Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
            });
            WaitForHandler();
        }

        /// <summary>Answers the file dialog the handler has open (Mono's own dialog form) with the path.</summary>
        static void AnswerFileDialog(FileDialog dialog, string path)
        {
            // The dialog's own form and controls are private, so they are reached by reflection.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var form = (Form)typeof(CommonDialog).GetField("form", flags).GetValue(dialog);
            // The dialog's form becomes visible once the handler has opened it; only then is the
            // path typed and its open or save button pressed, on the UI thread.
            Ui.WaitFor(() => form.Visible);
            Ui.Invoke(() =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>Answers the message box that is open (the fallback of the program's boxes) and returns its text.</summary>
        static string AnswerMessageBox(DialogResult result)
        {
            Form box = null;
            // Polls the open forms for a visible one whose type is named MessageBoxForm; the
            // lambda stores the match in box as it tests it.
            Ui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
            return Ui.Invoke(() =>
            {
                // The text is read before the result is set, because setting DialogResult closes
                // the modal box.
                var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.DialogResult = result;
                return text;
            });
        }

        [Fact]
        public void SlotClickIdentifiesAndFillsThePopupAndDoneWritesItAndClearsTheIdentify()
        {
            // Panels come back in the order of the addresses, so panels[0] is Empty32 and is
            // clicked first.
            var panels = Show(Empty32, Rack32);
            var panel = panels[1];

            // The popup opened for a slot of one hotel is reused for the next slot clicked, of
            // another hotel. Position 10 is unit 21001876, slot 2.
            ClickSlot(panels[0], 0);
            ClickSlot(panel, 10);
            var popup = Popup;
            // The server's status for unit 1, slot 2 is checked right after the click, before any
            // Done.
            Assert.Equal(7, Slot(Rack32, 1, 2).Status);
            Ui.Invoke(() =>
            {
                Assert.Equal("21001876", popup.SerialNumber);
                Assert.Equal(2, popup.Slot);
                // The title is the hotel's address, a dash and the position that was clicked.
                Assert.Equal("127.0.3.1 - 10", popup.Title);
                // Items[1] of the host combo is the hotel's second server, shown as its number and
                // host name.
                Assert.Equal("2 - cards2.example.net", Ui.Field<ComboBox>(popup, "comboBoxHostName").Items[1].ToString());
                var connection = popup.ConnectionDetail;
                // Hostname holds a server number, not a host name, because this hotel has a server
                // table.
                Assert.Equal(new[] { "NW1003", "K7Q2-88XC", "1", "Northway depot C" }, new[] { connection.AccountID, connection.Key, connection.Hostname, connection.Description });
                Assert.Equal("", popup.CompanyCardDetail.Name);

                // Every editable field is changed so the write can be checked field by field on
                // the server.
                Ui.Field<TextBox>(popup, "textBoxAccountID").Text = "NW2000";
                Ui.Field<TextBox>(popup, "textBoxKey").Text = "KEY-2";
                Ui.Field<ComboBox>(popup, "comboBoxHostName").SelectedIndex = 1;
                Ui.Field<TextBox>(popup, "textBoxDescription").Text = "Depot D";
                Ui.Field<TextBox>(popup, "textBoxCompanyName").Text = "Northway Haulage Ltd";
                Ui.Field<TextBox>(popup, "textBoxCardNumber").Text = "UK00000012345699";
                var picker = Ui.Field<DateTimePicker>(popup, "dateTimePickerExpiryDate");
                picker.Value = new DateTime(2031, 5, 17);
                picker.Checked = true;
                // The hotel's password is spoiled before Done, so the first write is refused.
                panel.Hotel.Password = "wrong";
                Ui.Field<ImageButton>(popup, "imageButtonDone").PerformClick();
            });
            // A refused login is shown and the popup stays with the changes for another Done.
            Assert.Contains(Resources.digiCardHotelPasswordProtected, AnswerMessageBox(DialogResult.OK));
            Assert.Same(popup, Popup);
            // The refused write left the server's slot as it was.
            Assert.Equal("NW1003", Slot(Rack32, 1, 2).Connection.AccountID);
            Ui.Invoke(() =>
            {
                // With the right password back, Done on the same popup writes the changes and
                // closes it.
                panel.Hotel.Password = password;
                Ui.Field<ImageButton>(popup, "imageButtonDone").PerformClick();
            });
            // The popup closes asynchronously, so the test waits for the field to become null
            // before it reads the slot.
            Ui.WaitFor(() => Ui.Field<CardSlotSettingsPanel>(diagram, "settingsPanel") == null);

            var slot = Slot(Rack32, 1, 2);
            // SelectedIndex 1 was written as server number 2, one more than the index in the
            // combo.
            Assert.Equal(new[] { "NW2000", "KEY-2", "2", "Depot D" }, new[] { slot.Connection.AccountID, slot.Connection.Key, slot.Connection.Hostname, slot.Connection.Description });
            Assert.Equal("Northway Haulage Ltd", slot.CompanyCard.Name);
            Assert.Equal("UK00000012345699", slot.CompanyCard.CardNumber);
            Assert.Equal(new DateTime(2031, 5, 17), slot.CompanyCard.Expiry);
            // The status has gone from 7 after the click to 6 after Done.
            Assert.Equal(6, slot.Status);
            // The first click on the other hotel only opened the popup, and no Done was pressed
            // there, so that slot is still empty.
            Assert.Null(Slot(Empty32, 0, 0).Connection);
        }

        [Fact]
        public void OnATwentySlotHotelTheHostIsTypedAndEscapeClosesWithoutWriting()
        {
            // Rack20 has no server table, so the popup offers a free-text host box instead of the
            // combo.
            var panel = Show(Rack20)[0];

            // Position 15 is unit 16004213, slot 0.
            ClickSlot(panel, 15);
            var popup = Popup;
            Assert.Equal(3, Slot(Rack20, 3, 0).Status);
            Ui.Invoke(() =>
            {
                Assert.False(popup.IsServerListLimited);
                var hostName = Ui.Field<TextBox>(popup, "textBoxHostName");
                Assert.Equal("cards1.example.com", hostName.Text);
                hostName.Text = "cards9.example.org";
                // The typed host name is what ConnectionDetail reports, with no server number in
                // between.
                Assert.Equal("cards9.example.org", popup.ConnectionDetail.Hostname);
                // Escape is sent straight to the host box's OnKeyDown, as a key press would send
                // it.
                Ui.Call(hostName, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            });
            Ui.WaitFor(() => Ui.Field<CardSlotSettingsPanel>(diagram, "settingsPanel") == null);

            // After the popup closes the status is 2, where it was 3 while open, and the typed
            // host name was never written.
            Assert.Equal(2, Slot(Rack20, 3, 0).Status);
            Assert.Equal("cards1.example.com", Slot(Rack20, 3, 0).Connection.Hostname);
        }

        [Fact]
        public void TwentySlotExportLandsInAThirtyTwoSlotHotelWithServerNumbers()
        {
            var panels = Show(Rack20, Rack32);
            var file = Path.Combine(folder, "rack20.settings.json");

            // The export handler opens a save dialog, so it is started with Begin and the dialog
            // is answered from here.
            Begin(() => panels[0].ExportSettingsButton.PerformClick());
            AnswerFileDialog(Ui.Field<SaveFileDialog>(diagram, "saveFileDialog"), file);
            WaitForHandler();
            var exported = JObject.Parse(File.ReadAllText(file));
            Assert.Equal("16004210", (string)exported["SerialNumber"]);
            // The file holds one connection entry per slot: 4 units of 5 give 20.
            Assert.Equal(20, ((JArray)exported["ConnectionDetails"]).Count);

            // A refused login is shown, not reported as done.
            Ui.Invoke(() => panels[1].Hotel.Password = "wrong");
            Begin(() => panels[1].ImportSettingsButton.PerformClick());
            AnswerFileDialog(Ui.Field<OpenFileDialog>(diagram, "openFileDialog"), file);
            // The first box after the file is chosen is answered without looking at its text; the
            // second one reports the refused login.
            AnswerMessageBox(DialogResult.OK);
            Assert.Contains(Resources.digiCardHotelPasswordProtected, AnswerMessageBox(DialogResult.OK));
            WaitForHandler();
            Ui.Invoke(() => panels[1].Hotel.Password = password);

            // With the right password the import first asks to continue, then reports completion
            // and a summary joined by CRLF.
            Begin(() => panels[1].ImportSettingsButton.PerformClick());
            AnswerFileDialog(Ui.Field<OpenFileDialog>(diagram, "openFileDialog"), file);
            Assert.Contains(Resources.ImportSettingsContinue, AnswerMessageBox(DialogResult.OK));
            Assert.Equal(Resources.ImportSettingsComplete + "\r\n" + Resources.ImportSettingsSummary, AnswerMessageBox(DialogResult.OK));
            WaitForHandler();

            // Export positions 0, 1 and 15 land on 0, 1 and 24 (unit 4, slot 0); the hosts become
            // servers 1 and 2; every other slot is emptied; company cards are left alone.
            Assert.Equal(new[] { "cards1.example.com", "cards2.example.net", "", "", "", "", "", "" }, server[Rack32].Servers);
            // Each check joins AccountID and Hostname with a space, so a wrong server number shows
            // up in the same message.
            Assert.Equal("AC5001 1", Slot(Rack32, 0, 0).Connection.AccountID + " " + Slot(Rack32, 0, 0).Connection.Hostname);
            Assert.Equal("AC5002 2", Slot(Rack32, 0, 1).Connection.AccountID + " " + Slot(Rack32, 0, 1).Connection.Hostname);
            Assert.Equal("AC5009 1", Slot(Rack32, 3, 0).Connection.AccountID + " " + Slot(Rack32, 3, 0).Connection.Hostname);
            // Flattens all the units' slots in order and keeps the indices of those with a
            // connection; with eight slots per unit, index 24 is 24 / 8 = unit 3, slot 0.
            var filled = server[Rack32].Units.SelectMany(u => u.Slots).Select((s, i) => s.Connection != null ? i : -1).Where(i => i >= 0);
            Assert.Equal(new[] { 0, 1, 24 }, filled);
            // The company card on unit 0, slot 0 is the one the hotel already had before the
            // import.
            Assert.Equal("Northway Haulage Ltd", Slot(Rack32, 0, 0).CompanyCard.Name);
        }

        [Fact]
        public void ExportIntoAHotelOfTheSameSizeKeepsPositionsHostsAndServers()
        {
            var panels = Show(Rack32, Empty32);

            // The task is waited on from the test thread, outside Ui.Invoke, so the UI thread
            // stays free to finish it.
            var settings = Ui.Invoke(() => panels[0].GetSlotSettings()).Result;
            // A JSON round trip, as an export file and its import would do, so SetSlotSettings
            // sees only what survives serialization.
            settings = JsonConvert.DeserializeObject<SlotSettings>(JsonConvert.SerializeObject(settings));
            Ui.Invoke(() => panels[1].SetSlotSettings(settings)).Wait();

            // Both hotels have 32 slots, so the server table is copied in its order and every
            // position stays where it was.
            Assert.Equal(new[] { "cards1.example.com", "cards2.example.net", "", "", "", "", "", "" }, server[Empty32].Servers);
            var source = server[Rack32].Units.SelectMany(u => u.Slots).Select(s => s.Connection == null ? null : s.Connection.AccountID + "|" + s.Connection.Hostname);
            var target = server[Empty32].Units.SelectMany(u => u.Slots).Select(s => s.Connection == null ? null : s.Connection.AccountID + "|" + s.Connection.Hostname);
            Assert.Equal(source, target);
            // Position 3 is unit 0, slot 3, and its host keeps server number 2.
            Assert.Equal("PL2001|2", target.ElementAt(3));
        }

        [Fact]
        public void AFileWithMoreSlotsThanTheHotelOrNoSlotSettingsIsRefused()
        {
            var panel = Show(Rack20)[0];
            var file = Path.Combine(folder, "rack32.settings.json");
            // The file claims 32 slots, more than Rack20's 20, and carries no slot settings.
            File.WriteAllText(file, JsonConvert.SerializeObject(new SlotSettings { SerialNumber = "21001875", SlotCount = 32 }));

            Begin(() => panel.ImportSettingsButton.PerformClick());
            AnswerFileDialog(Ui.Field<OpenFileDialog>(diagram, "openFileDialog"), file);
            // The refusal is one box: the failure message and the slot-count reason, joined by
            // CRLF.
            Assert.Equal(Resources.ImportSettingsFailure + "\r\n" + Resources.ImportSettingsSlotCount, AnswerMessageBox(DialogResult.OK));
            WaitForHandler();

            // A file that cannot be read, and an empty one, are shown as errors.
            foreach (var text in new[] { "{ \"SlotCount\": ", "" })
            {
                File.WriteAllText(file, text);
                Begin(() => panel.ImportSettingsButton.PerformClick());
                AnswerFileDialog(Ui.Field<OpenFileDialog>(diagram, "openFileDialog"), file);
                // The truncated JSON gives a message that names the SlotCount property; the empty
                // file gives the general failure message.
                Assert.Contains(text == "" ? Resources.ImportSettingsFailure : "SlotCount", AnswerMessageBox(DialogResult.OK));
                WaitForHandler();
            }

            // No modal dialog is left open after the refused imports, and the hotel's first slot
            // keeps its original account.
            Assert.False(Ui.Invoke(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal)));
            Assert.Equal("AC5001", Slot(Rack20, 0, 0).Connection.AccountID);
        }
    
        [Fact]
        public void PasswordServersAndNetworkPopupsFromTheHotelPanelButtons()
        {
            // Rack32 starts with a wrong password, so its first poll is refused and SlotCount
            // stays 0.
            password = "rack3";
            var panels = Show(Empty32, Rack32);
            var panel = panels[1];
            Assert.Equal(0, panel.SlotCount);
            // The layout is put into the user settings so the password change can be saved and
            // read back.
            UserSettings.Default.Layouts = new System.Collections.Generic.List<Layout> { Ui.Invoke(() => diagram.LayoutDiagram) };

            // Each popup opened for one hotel is reused for the next, and Done writes to that one.
            Ui.Invoke(() =>
            {
                // The Empty32 panel's button opens the popup for that hotel; the second click
                // reuses it for Rack32.
                panels[0].PasswordButton.PerformClick();
                panel.PasswordButton.PerformClick();
                var popup = Ui.Field<PasswordPopupPanel>(diagram, "passwordPanel");
                // The popup starts with the hotel's current, wrong password.
                Assert.Equal("rack3", popup.Value);
                popup.Value = "rack32";
                Ui.Field<ImageButton>(popup, "imageButtonDone").PerformClick();
            });
            // The poll reads the servers after the slots; without them the button opens no popup.
            Ui.WaitFor(() => panel.SlotCount == 32 && panel.GetServers() != null && panels[0].GetServers() != null);
            // Reloading from disk shows the new password was saved, while Empty32 still has none.
            UserSettings.LoadSettings();
            Assert.Equal(new[] { null, "rack32" }, UserSettings.Default.Layouts.Single().Hotels.Select(h => h.Password));

            Ui.Invoke(() =>
            {
                panels[0].ServersButton.PerformClick();
                panel.ServersButton.PerformClick();
                var popup = Ui.Field<ServersPopupPanel>(diagram, "serversPanel");
                // Index 2 holds the hotel's second server.
                Assert.Equal("cards2.example.net", popup.Servers[2]);
                Ui.Field<TextBox>(popup, "textBoxHostName2").Text = "cards9.example.org";
                Ui.Field<ImageButton>(popup, "imageButtonDone").PerformClick();
            });
            Ui.WaitFor(() => panel.GetServers()[2] == "cards9.example.org");

            Ui.Invoke(() =>
            {
                panel.NetworkButton.PerformClick();
                var popup = Ui.Field<NetworkPopupPanel>(diagram, "networkPanel");
                // The network popup shows the hotel's address, MAC address and firmware version,
                // read from the three fields in that order.
                Assert.Equal(new[] { Rack32, "02-48-54-00-18-75", "2.15" }, new[] { "textBoxIPAddress", "textBoxMACAddress", "textBoxVersion" }.Select(f => Ui.Field<TextBox>(popup, f).Text));
            });
        }

        [Fact]
        public void TheHotelPanelStopsPollingWhenItsWindowCloses()
        {
            var panel = Show(Rack32)[0];

            // The program's window closes (and so is disposed) with its hotel panels on it.
            Ui.Invoke(() => form.Close());
            // Set to null so Dispose does not dispose the closed form again.
            form = null;
            // The first pause lets the close finish; Refresh then asks a closed panel for a poll,
            // and the second pause gives any poll time to run.
            System.Threading.Thread.Sleep(1000);
            Ui.Invoke(() => panel.Refresh());
            System.Threading.Thread.Sleep(2000);

            // A poll would have set the next one an interval ahead; a poll loop that goes on keeps
            // Mono from ending the process.
            Assert.True(Ui.Field<DateTime>(panel, "nextNetworkPoll") < DateTime.UtcNow);
        }
    }
}
