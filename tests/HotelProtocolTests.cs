/*
 * Runs the digiCardHotel Client against a HotelStandIn server loaded from hotels.json for two
 * addresses, and against a bare TCP peer that sends fixed replies. The tests check device info and
 * login, reads and writes of slot data, server lists, error replies, code pages and TimeReal, then
 * the CompanyCards search and the main window's result list. Each test gets a fresh server from
 * the constructor, and Dispose stops it. Tests that replace UserSettings.Default.Layouts have the
 * old list put back by Dispose, so the shared settings do not leak from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using digiCardHotel;
using digiCardResort.Properties;
using Tachosys.System;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// The hotel protocol: Client against the stand-in hotels of the sample file, the
    /// error replies from a fake peer, the company card search and the main window's result list.
    /// </summary>
    public class HotelProtocolTests : IDisposable
    {
        const string Rack32 = "127.0.1.2";   // 21001875: 4 units of 8, password "rack32", servers
        const string Rack20 = "127.0.1.3";   // 16004210: 4 units of 5, no password
        const string Peer = "127.0.1.10";

        readonly HotelStandIn.Server server;
        /// <summary>
        /// A field initializer, so this runs before the constructor body. SetLayouts assigns a new
        /// list and does not change this one, so the saved reference still holds the original
        /// layouts when Dispose puts it back.
        /// </summary>
        readonly List<Layout> layoutsBefore = UserSettings.Default.Layouts;

        public HotelProtocolTests()
        {
            // hotels.json is read from the test output folder. The server answers only on the two
            // addresses given here, so the other addresses in this class reach nothing or reach
            // the fake peer.
            server = HotelStandIn.Server.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hotels.json"), Rack32, Rack20);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            UserSettings.Default.Layouts = layoutsBefore;
        }

        static Client Connect(string address)
        {
            var client = new Client();
            // Blocks on the connect, so each test starts with an open connection. Connecting alone
            // does not log in; the tests call Login before using unit or slot data.
            client.ConnectAsync(IPAddress.Parse(address), HotelStandIn.Server.TcpPort).Wait();
            return client;
        }

        [Fact]
        public void DeviceInfoAndLoginRightAndWrong()
        {
            using (var client = Connect(Rack32))
            {
                var info = client.GetDeviceInfo();
                Assert.Equal("02-48-54-00-18-75", info.MACAddress.ToString());
                Assert.Equal("21001875", info.SerialNumber);
                Assert.True(info.PasswordProtected);
                Assert.Equal("2.15", info.Version);

                // A wrong password only makes Login return false; it does not throw, and the same
                // connection can try again with the right one.
                Assert.False(client.Login("rack3"));
                Assert.True(client.Login("rack32"));
                Assert.Equal(4, client.GetDimensions().Count);
            }

            // No stored password (Hotel.Password is null) sends only the terminator.
            using (var client = Connect(Rack20))
            {
                Assert.False(client.GetDeviceInfo().PasswordProtected);
                Assert.True(client.Login(null));
            }
        }

        [Fact]
        public void UnitsSlotDetailsAndIdentifyAreWrittenAndReadBack()
        {
            using (var client = Connect(Rack32))
            {
                client.Login("rack32");
                var units = client.GetDimensions();
                Assert.Equal(new[] { "21001875", "21001876", "21001877", "21001878" }, units.Select(u => u.SerialNumber));
                Assert.All(units, u => Assert.Equal(8, u.Slots));
                var status = client.GetSlotStatus();
                // The hotel reports one status per slot for all units together: 4 units of 8 slots
                // give 32 entries. Index 9 is therefore slot 1 of the second unit.
                Assert.Equal(32, status.Length);
                Assert.Equal(SlotStatus.CardReaderFailed, status[3]);
                Assert.Equal(SlotStatus.InvalidSettings, status[9]);

                // A connection detail: none (four zero bytes), written, read back, removed.
                Assert.Null(client.GetConnectionDetail("21001877", 4));
                // Unit 21001877 is the third unit, so the write lands on Units[2] on the server,
                // as the next assertion shows.
                client.SetConnectionDetail("21001877", 4, new ConnectionDetail { AccountID = "AC77", Key = "KEY-4", Hostname = "3", Description = "Yard" });
                var detail = client.GetConnectionDetail("21001877", 4);
                Assert.Equal(new[] { "AC77", "KEY-4", "3", "Yard" }, new[] { detail.AccountID, detail.Key, detail.Hostname, detail.Description });
                Assert.Equal("Yard", server[Rack32].Units[2].Slots[4].Connection.Description);
                // Passing null removes the detail, and the read after it returns null again, the
                // same as a slot that never had one.
                client.SetConnectionDetail("21001877", 4, null);
                Assert.Null(client.GetConnectionDetail("21001877", 4));

                // A company card, with its expiry as a big-endian TimeReal.
                Assert.Null(client.GetCompanyCardDetail("21001877", 4));
                client.SetCompanyCardDetail("21001877", 4, new CompanyCardDetail { Name = "Yard Haulage", CardNumber = "UK00000077700001", ExpiryDate = new TimeReal(1600000000) });
                var card = client.GetCompanyCardDetail("21001877", 4);
                Assert.Equal(new[] { "Yard Haulage", "UK00000077700001" }, new[] { card.Name, card.CardNumber });
                Assert.Equal(new TimeReal(1600000000), card.ExpiryDate);
                // The TimeReal written as 1600000000 comes back on the server as this DateTime, to
                // the second.
                Assert.Equal(new DateTime(2020, 9, 13, 12, 26, 40), server[Rack32].Units[2].Slots[4].CompanyCard.Expiry);

                // Identify set and cleared on a connected slot, keeping its other bits.
                var slot1 = client.GetSlotStatus("21001875", 1);
                Assert.Equal(SlotStatus.Connected, slot1);
                client.SetSlotStatus("21001875", 1, slot1 | SlotStatus.IdentifySlot);
                Assert.Equal(SlotStatus.Connected | SlotStatus.IdentifySlot, client.GetSlotStatus("21001875", 1));
                // The server keeps the slot flags as an int: Connected with IdentifySlot is stored
                // as 3 here, and clearing identify brings the read back to Connected alone.
                Assert.Equal(3, server[Rack32].Units[0].Slots[1].Status);
                client.SetSlotStatus("21001875", 1, slot1);
                Assert.Equal(SlotStatus.Connected, client.GetSlotStatus("21001875", 1));
            }
        }

        [Fact]
        public void ServersAreWrittenAndReadBack()
        {
            using (var client = Connect(Rack32))
            {
                client.Login("rack32");
                var servers = client.GetServers();
                // The client's list has one more entry than the hotel's Servers: index 0 is null,
                // and client index 1 is the hotel's Servers[0].
                Assert.Equal(new[] { null, "cards1.example.com", "cards2.example.net", "", "", "", "", "", "" }, servers);

                // Padding spaces and a null entry test what SetServers sends. The asserts show the
                // name is trimmed and null is read back as an empty string.
                servers[1] = " cards9.example.org ";
                servers[2] = null;
                client.SetServers(servers);
                Assert.Equal("cards9.example.org", server[Rack32].Servers[0]);
                Assert.Equal(new[] { "cards9.example.org", "" }, client.GetServers().Skip(1).Take(2));
            }
        }

        /// <summary>
        /// A fake hotel answering every request with the same crafted bytes (none: no reply).
        /// </summary>
        [Theory]
        [InlineData("55 A0 00 00 00", typeof(ChecksumFailureException), null)]
        [InlineData("55 A0 7F FF", typeof(ChecksumFailureException), null)]
        [InlineData("55 AF 00 00 04", typeof(CommandNotRecognisedException), null)]
        [InlineData("55 AE 00 02 01 2F 35", typeof(DigiCardHotelException), "The hotel reported error 012F.")]
        [InlineData("55 AE 00 05 00 03 42 61 64 12", typeof(DigiCardHotelException), "Bad")]
        [InlineData("55 AE 00 00 03", typeof(DigiCardHotelException), "The hotel reported error 0.")]
        [InlineData("", typeof(AcknowledgeTimeoutException), null)]
        [InlineData("55 A0 00 05 01", typeof(AcknowledgeTimeoutException), null)]
        public void ErrorRepliesBecomeExceptions(string reply, Type expected, string message)
        {
            // Turns the space-separated hex pairs into bytes. The empty case gives an empty array,
            // so the peer writes nothing and the client is left waiting.
            var bytes = reply.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
            // A separate loopback address on the same port as the server, so the peer does not
            // clash with the server's two addresses.
            var listener = new TcpListener(IPAddress.Parse(Peer), HotelStandIn.Server.TcpPort);
            listener.Start();
            var peer = Task.Run(() =>
            {
                using (var socket = listener.AcceptTcpClient())
                {
                    var stream = socket.GetStream();
                    var buffer = new byte[4096];
                    // Every request the client sends gets the same reply. The loop ends when the
                    // client closes the connection and Read returns 0.
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
            });
            try
            {
                using (var client = Connect(Peer))
                {
                    // A short timeout, so the cases that expect AcknowledgeTimeoutException end
                    // quickly instead of waiting for a reply that never comes.
                    client.RequestTimeout = 1;
                    var ex = Assert.Throws(expected, () => client.GetDimensions());
                    if (message != null)
                    {
                        Assert.Equal(message, ex.Message);
                    }

                    // Login turns every failure into a refusal except an unknown command.
                    if (expected == typeof(CommandNotRecognisedException))
                    {
                        Assert.Throws<CommandNotRecognisedException>(() => client.Login("x"));
                    }
                    else
                    {
                        Assert.False(client.Login("x"));
                    }
                }
            }
            finally
            {
                // Stopping the listener in finally frees the address and port even when an
                // assertion fails, so the next InlineData case can listen again.
                listener.Stop();
            }
        }

        [Fact]
        public async Task NoHotelAtTheAddressIsAConnectionFailure()
        {
            // Nothing listens on this address, so the connect itself fails and is reported as
            // ConnectionFailureException, not as a socket exception.
            await Assert.ThrowsAsync<ConnectionFailureException>(() => new Client().ConnectAsync(IPAddress.Parse("127.0.1.11"), HotelStandIn.Server.TcpPort));
        }

        [Fact]
        public void CompanyCardTextIsReadInItsCodePage()
        {
            using (var client = Connect(Rack32))
            {
                client.Login("rack32");
                Assert.Equal("Przewozy Łódź Sp. z o.o.", client.GetCompanyCardDetail("21001875", 3).Name);   // ISO/IEC 8859-2
                Assert.Equal("ООО Северный Путь", client.GetCompanyCardDetail("21001876", 0).Name);          // KOI8-R
                // The cast of ExpiryDate to DateTime gives the same value the server holds for
                // that card.
                Assert.Equal(server[Rack32].Units[0].Slots[0].CompanyCard.Expiry, (DateTime)client.GetCompanyCardDetail("21001875", 0).ExpiryDate);
            }

            // Units whose serial starts with "16" send ASCII without a code-page byte.
            using (var client = Connect(Rack20))
            {
                client.Login(null);
                Assert.Equal("Coastal Freight Ltd", client.GetCompanyCardDetail("16004210", 0).Name);
            }

            // Code page 0 maps to 28591, the Windows code page number for ISO/IEC 8859-1.
            Assert.Equal(28591, TachographEncoding.GetEncoding(0).CodePage);
            // Four bytes read from offset 0 give a TimeReal in the same minute as the card expiry
            // written above, and strictly between MinValue and 1600000001.
            var time = new byte[] { 0x5F, 0x5E, 0x10, 0x00 }.ToTimeReal(0);
            Assert.Equal("2020-09-13 12:26", time.ToString("yyyy-MM-dd HH:mm"));
            Assert.True(TimeReal.MinValue < time && time.CompareTo(new TimeReal(1600000001)) < 0);
        }

        /// <summary>
        /// The empty Office layout comes first, so a window started on Office shows no hotels until
        /// a search result switches it to Depots. Only Rack32 stores a password, matching the hotel
        /// that asks for one.
        /// </summary>
        Layout SetLayouts()
        {
            var depots = new Layout("Depots");
            depots.Hotels.Add(new Hotel(Rack32, new System.Drawing.Point(10, 10)) { Password = "rack32" });
            depots.Hotels.Add(new Hotel(Rack20, new System.Drawing.Point(10, 200)));
            UserSettings.Default.Layouts = new List<Layout> { new Layout("Office"), depots };
            return depots;
        }

        [Fact]
        public async Task SearchMatchesWildcardsAndKeepsItsCacheUntilForced()
        {
            var depots = SetLayouts();

            // true forces a fresh read from the hotels. The false calls after it use what that
            // read cached.
            var found = await CompanyCards.SearchAsync("k7q2?88xa", true);
            Assert.Equal("NW1001", Assert.Single(found).AccountID);
            Assert.Equal(new[] { "AC5001", "AC5002", "AC5009" }, (await CompanyCards.SearchAsync("AB12*3", false)).Select(r => r.AccountID).OrderBy(a => a));
            Assert.Empty(await CompanyCards.SearchAsync("depot.A", false));

            // A card in a slot without a connection detail, found by its card number.
            var result = Assert.Single(await CompanyCards.SearchAsync("UK00000055500012", false));
            Assert.Same(depots, result.Layout);
            Assert.Same(depots.Hotels[1], result.Hotel);
            Assert.Equal("16004211", result.SerialNumber);
            Assert.Equal(1, result.Slot);
            Assert.Null(result.AccountID);
            Assert.Equal("Coastal Freight Ltd", result.CompanyName);
            // A lowercase pattern finds a name that starts with a capital, so the match does not
            // depend on case.
            Assert.Equal("Przewozy Łódź Sp. z o.o.", Assert.Single(await CompanyCards.SearchAsync("łódź", false)).CompanyName);

            // Changes the server behind the cache. Only the forced search below sees the new
            // AccountID; the plain one still returns the earlier list, which lacks it.
            server[Rack20].Units[2].Slots[3].Connection = new HotelStandIn.ConnectionDetail { AccountID = "NEW1", Key = "", Hostname = "", Description = "" };
            Assert.Empty(await CompanyCards.SearchAsync("NEW1", false));
            Assert.Equal(3, Assert.Single(await CompanyCards.SearchAsync("NEW1", true)).Slot);

            // Two refreshes at once each fill their own list.
            Assert.All(await Task.WhenAll(CompanyCards.SearchAsync("NEW1", true), CompanyCards.SearchAsync("NEW1", true)), found => Assert.Single(found));
        }

        [Fact]
        public async Task ExpiringListHoldsCardsUpToTheCutOffIncludingExpiredOnes()
        {
            SetLayouts();
            // The cutoff is taken from a card's own expiry, so that card sits exactly on the limit
            // and the test checks that the limit is inclusive.
            DateTime cutoff = server[Rack32].Units[0].Slots[3].CompanyCard.Expiry;   // 45 days ahead

            var expiring = await CompanyCards.GetExpiringSoonAsync(cutoff, true);
            Assert.Equal(new[] { "PL00000087654321", "UK00000012345601", "UK00000055500011", "UK00000099999901" }, expiring.Select(r => r.CardNumber).OrderBy(c => c));
        }

        [Fact]
        public void MainWindowSearchListsAMatchAndSelectingItShowsItsSlot()
        {
            // Windows Forms work must run on the UI thread, so the window is built and shown
            // inside Ui.Invoke.
            Wizard wizard = Ui.Invoke(() =>
            {
                new MyApplication();   // loads the private fonts the window uses
                SetLayouts();
                Properties.Settings.Default.CurrentLayoutName = "Office";
                var form = new Wizard();
                form.Show();
                return form;
            });
            try
            {
                var diagram = Ui.Invoke(() => Ui.Field<LayoutDiagramPanel>(wizard, "layoutDiagramPanel"));
                var results = Ui.Invoke(() => Ui.Field<ListView>(wizard, "listViewResults"));
                Assert.Equal("Office", Ui.Invoke(() => diagram.LayoutDiagram.Name));

                Ui.Invoke(() =>
                {
                    Ui.Field<TextBox>(wizard, "textBoxSearch").Text = "UK00000055500012";
                    Ui.Call(wizard, "imageButtonSearch_Click", null, EventArgs.Empty);
                });
                // The search runs in the background. Polling the flag until it is false makes sure
                // the list is filled before it is read.
                Ui.WaitFor(() => !Ui.Field<bool>(wizard, "isSearchInProgress"));
                // The slot has a card and no connection details: each value stays in its column.
                Assert.Equal(new[] { "Depots", Rack20, "", "", "", "Coastal Freight Ltd", "UK00000055500012" }, Ui.Invoke(() => results.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(7).Select(s => s.Text).ToArray()));

                Ui.Invoke(() =>
                {
                    results.Items[0].Selected = true;
                    Ui.Call(wizard, "listViewResults_Click", results, EventArgs.Empty);
                });
                // Clicking the result switches the diagram from Office to the result's layout.
                Assert.Equal("Depots", Ui.Invoke(() => diagram.LayoutDiagram.Name));
                // After the switch, finds the panel of the Rack20 hotel among the diagram's
                // controls, so its selected position can be checked.
                var panel = Ui.Invoke(() => Ui.Field<Panel>(diagram, "panelDiagram").Controls.OfType<HotelDiagramPanel>().Single(p => p.Hotel.IPAddress == Rack20));
                // Unit 16004211 is the second of 5 slots each: its slot 1 is position 6.
                Ui.WaitFor(() => Ui.Field<int>(panel, "positionSelected") == 6);
            }
            finally
            {
                // Disposed on the UI thread, even when an assertion fails, so no window is left
                // open for the next test.
                Ui.Invoke(() => wizard.Dispose());
            }
        }
    }
}
