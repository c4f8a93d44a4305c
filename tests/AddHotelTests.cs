using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using digiCardResort.Properties;
using HotelStandIn;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// The Add Hotel dialog. tests/run serves the sample hotels (stubs/Hotel/hotels.json)
    /// across a veth pair and names them in DISCOVERY_HOTELS, so the dialog's own broadcast finds
    /// them. Without it, the same hotels are served here on 127.0.4.x and reached by the typed
    /// address (discovery) or by asking each one for its broadcast reply (hide filter).
    /// </summary>
    public class AddHotelTests : IDisposable
    {
        static readonly string discoveryHotels = Environment.GetEnvironmentVariable("DISCOVERY_HOTELS");
        static bool Broadcast { get { return !string.IsNullOrEmpty(discoveryHotels); } }

        readonly Server hotels;
        readonly string[] addresses;
        LayoutDiagramPanel host;

        public AddHotelTests()
        {
            addresses = Broadcast ? discoveryHotels.Split(',') : new[] { "127.0.4.1", "127.0.4.2" };
            // The expected values come from the same file, whichever side serves it.
            hotels = Server.FromFile(SamplePath(), addresses);
            if (!Broadcast)
                hotels.Start();
        }

        public void Dispose()
        {
            hotels.Dispose();
            Ui.Invoke(() =>
            {
                // Closes the hotel panels, whose polling would otherwise go on.
                if (host != null)
                    host.LayoutDiagram = null;
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    form.Dispose();
                }
            });
        }

        [Fact]
        public void DialogListsTheHotelsAndTheChosenOneJoinsTheLayout()
        {
            var layout = SetLayouts("Layout A", new Layout("Layout A"));
            host = Ui.Invoke(() =>
            {
                var form = new Form { Width = 900, Height = 700 };
                var panel = new LayoutDiagramPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                panel.LayoutDiagram = layout;
                panel.BeginInvoke(new Action(() => Ui.Call(panel, "imageButtonAdd_Click", null, EventArgs.Empty)));
                return panel;
            });
            var dialog = (AddHotelDialog)WaitForForm("AddHotelDialog");

            foreach (var hotel in hotels.Hotels)
            {
                if (!Broadcast)
                {
                    Ui.Invoke(() =>
                    {
                        Ui.Field<IPAddressControlLib.IPAddressControl>(dialog, "textboxIPAddress").SetAddressBytes(IPAddress.Parse(hotel.Address).GetAddressBytes());
                        Ui.Field<Button>(dialog, "buttonSearch").PerformClick();
                    });
                }
                Ui.WaitFor(() => Row(dialog, hotel.Address) != null);
                Assert.Equal(new[] { hotel.Address, hotel.SerialNumber, hotel.MACAddress, hotel.Version, string.IsNullOrEmpty(hotel.Password) ? Resources.No : Resources.Yes },
                    Ui.Invoke(() => Row(dialog, hotel.Address).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()));
            }

            // The hotel without a password, so that its panel can log in and show its slots.
            var chosen = hotels.Hotels.First(h => string.IsNullOrEmpty(h.Password));
            Select(dialog, chosen.Address);
            Ui.Invoke(() => Ui.Field<Button>(dialog, "buttonAdd").PerformClick());
            Ui.WaitFor(() => !dialog.Visible);

            Assert.Equal(chosen.Address, layout.Hotels.Single().IPAddress);
            Assert.Contains(chosen.Address, File.ReadAllText(Path.Combine(ObveRix.Utilities.ApplicationInfo.UserDataDirectory, "user.config.json")));
            var hotelPanel = Ui.Invoke(() => Ui.Field<Panel>(host, "panelDiagram").Controls.OfType<HotelDiagramPanel>().Single());
            Ui.WaitFor(() => hotelPanel.SlotCount == chosen.Units.Sum(u => u.SlotCount));
        }

        [Fact]
        public void AddingAHotelAlreadyOnALayoutIsRefusedHereAndConfirmedElsewhere()
        {
            SetLayouts("Here", new Layout("Here"), new Layout("There"));
            UserSettings.Default.Layouts[0].Hotels.Add(new Hotel(addresses[0], default(System.Drawing.Point)));
            UserSettings.Default.Layouts[1].Hotels.Add(new Hotel(addresses[1], default(System.Drawing.Point)));
            var dialog = Ui.Invoke(() =>
            {
                var form = new AddHotelDialog();
                form.Show();
                foreach (var address in addresses)
                    Ui.Call(form, "AddListViewItem", new ListViewHotelInfoItem(IPAddress.Parse(address), new Tachosys.System.MACAddress(new byte[6]), "0"));
                return form;
            });

            // On this layout: a warning with only an OK button, and nothing is chosen.
            var box = ClickAdd(dialog, addresses[0]);
            Assert.Single(Ui.Invoke(() => box.Controls.OfType<Button>().ToArray()));
            Answer(box, "OK");
            Assert.Null(dialog.Selection);

            // On another layout: the user is asked; Cancel chooses nothing, OK chooses it.
            Answer(ClickAdd(dialog, addresses[1]), "Cancel");
            Assert.Null(dialog.Selection);
            Answer(ClickAdd(dialog, addresses[1]), "OK");
            Ui.WaitFor(() => dialog.DialogResult == DialogResult.OK);
            Assert.Equal(addresses[1], dialog.Selection.ToString());
        }

        [Fact]
        public void HideFilterDropsHotelsOfAnyLayout()
        {
            // The hidden hotel is on a layout other than the current one.
            SetLayouts("Here", new Layout("Here"), new Layout("There"));
            UserSettings.Default.Layouts[1].Hotels.Add(new Hotel(addresses[0], default(System.Drawing.Point)));
            var dialog = Ui.Invoke(() =>
            {
                var form = new AddHotelDialog();
                form.Show();
                return form;
            });

            Assert.Equal(new[] { addresses[1] }, Discover(dialog, addresses[1]));
            Ui.Invoke(() => Ui.Field<CheckBox>(dialog, "checkBoxHide").Checked = false);
            Assert.Equal(addresses.OrderBy(a => a), Discover(dialog, addresses));
        }

        /// <summary>
        /// Which of the sample hotels are listed once the replies are in: with DISCOVERY_HOTELS from
        /// the dialog's own broadcast, else from each stand-in's reply to "digiHI", handed to the
        /// dialog as its broadcast receiver does.
        /// </summary>
        string[] Discover(AddHotelDialog dialog, params string[] expected)
        {
            if (Broadcast)
            {
                Ui.WaitFor(() => expected.All(a => Row(dialog, a) != null));
                Thread.Sleep(1000);
            }
            else
            {
                foreach (var address in addresses)
                {
                    using (var udp = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.4.50"), 0)))
                    {
                        var request = Encoding.ASCII.GetBytes("digiHI");
                        udp.Send(request, request.Length, new IPEndPoint(IPAddress.Parse(address), Server.DiscoveryPort));
                        Task<UdpReceiveResult> reply;
                        do
                        {
                            reply = udp.ReceiveAsync();
                            Assert.True(reply.Wait(5000));
                        } while (reply.Result.RemoteEndPoint.Address.ToString() != address);
                        ((Task)Ui.Call(dialog, "ProcessBroadcastReply", reply.Result)).Wait();
                    }
                }
            }
            return Ui.Invoke(() => Ui.Field<ListView>(dialog, "listViewHotels").Items.Cast<ListViewItem>().Select(i => i.Text).Where(addresses.Contains).OrderBy(a => a).ToArray());
        }

        static Layout SetLayouts(string current, params Layout[] layouts)
        {
            UserSettings.Default.Layouts.Clear();
            UserSettings.Default.Layouts.AddRange(layouts);
            Properties.Settings.Default.CurrentLayoutName = current;
            return layouts[0];
        }

        static ListViewItem Row(AddHotelDialog dialog, string address)
        {
            return Ui.Field<ListView>(dialog, "listViewHotels").Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == address);
        }

        static void Select(AddHotelDialog dialog, string address)
        {
            Ui.Invoke(() => Row(dialog, address).Selected = true);
            Ui.WaitFor(() => Ui.Field<Button>(dialog, "buttonAdd").Enabled);
        }

        /// <summary>Selects the row and clicks Add, which opens a message box; returns that box.</summary>
        static Form ClickAdd(AddHotelDialog dialog, string address)
        {
            Select(dialog, address);
            Ui.Invoke(() => dialog.BeginInvoke(new Action(Ui.Field<Button>(dialog, "buttonAdd").PerformClick)));
            return WaitForForm("MessageBoxForm");
        }

        static Form WaitForForm(string typeName)
        {
            Form found = null;
            Ui.WaitFor(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible)) != null);
            return found;
        }

        static void Answer(Form box, string button)
        {
            Ui.Invoke(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
            Ui.WaitFor(() => !box.Visible);
        }

        static string SamplePath([CallerFilePath] string thisFile = null)
        {
            return Path.Combine(Path.GetDirectoryName(thisFile), "..", "stubs", "Hotel", "hotels.json");
        }
    }
}
