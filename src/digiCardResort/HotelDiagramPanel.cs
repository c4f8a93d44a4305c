/*
 * Draws one card hotel rack as a custom-painted panel and keeps it up to date by polling the
 * device. A BackgroundWorker loop connects over TCP port 4616 on an interval, logs in with the
 * hotel's password, and reads dimensions, slot status and servers. It then swaps the tool button
 * images and asks the UI thread to repaint. A half-second timer flips a blink flag for the
 * flashing slot lights. OnSizeChanged and PositionSlots lay out the button and slot rectangles,
 * which painting and mouse handling both index. A slot's position is a flat index across the units
 * in the dimensions list, converted to and from a unit serial number and slot for selection,
 * identify and settings import and export.
 */
using Plasmoid.Extensions;
using ObveRix.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tachosys.digiDevice.Files;
using Tachosys.System;
using IO = System.IO;
using Timer = System.Threading.Timer;

namespace digiCardResort
{
    class HotelDiagramPanel : Panel
    {
        #region Fields

        /// <summary>
        /// Number of button places on the panel; each index maps to a button through
        /// GetButtonFromIndex and to a rectangle set in OnSizeChanged.
        /// </summary>
        private const int buttonsCount = 9;
        /// <summary>
        /// Index of the move button's rectangle, which OnMouseDown tests to start a drag.
        /// </summary>
        private const int moveButton = 2;

        /// <summary>
        /// Hit and draw rectangles for the buttons. They stay empty until a hotel is set and
        /// OnSizeChanged runs, so until then no click or hover can hit them.
        /// </summary>
        private readonly Rectangle[] rectButtons = new Rectangle[buttonsCount];
        /// <summary>
        /// Hover flags, parallel to rectButtons; OnPaint draws a button's hover image while its
        /// flag is set.
        /// </summary>
        private readonly bool[] mouseOverButtons = new bool[buttonsCount];

        /// <summary>
        /// Whether the pointer is inside the panel, so the enter and leave handlers reset the hover
        /// state only once per crossing.
        /// </summary>
        private bool mouseOver;
        /// <summary>
        /// Zero until the poll loop's first successful dimension read. Only 20 and 32 get a slot
        /// layout and slot drawing. The values 0 and 20 also mark a rack with no server list.
        /// </summary>
        private int slotCount;
        /// <summary>
        /// Slot rectangles, indexed by position and sized to slotCount; null while slotCount is
        /// zero, when every loop over slotCount runs zero times.
        /// </summary>
        private Rectangle[] rectSlots;
        /// <summary>
        /// Hover flags, parallel to rectSlots.
        /// </summary>
        private bool[] mouseOverSlots;
        /// <summary>
        /// Set by a left press on the move button and cleared on release; while set, mouse moves
        /// are handed to MoveButton instead of driving hover.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Toggled every 500 ms by the flash timer; blinking lights are drawn lit only while it is
        /// true, so they blink with a one-second period.
        /// </summary>
        private bool isFlashing;
        private readonly ToolButton RotateButton;
        private readonly ToolButton BrowserButton;
        /// <summary>
        /// Selection is kept as serial number and slot, so each poll can recompute positionSelected
        /// against fresh dimensions; -1 means no slot is highlighted.
        /// </summary>
        private bool isHotelSelected;
        private string serialNumberSelected;
        private int slotSelected;
        private int positionSelected = -1;
        /// <summary>
        /// The slot whose identify flag was set on the device; positionIdentified is -1 when there
        /// is none, which is what ClearIdentifySlot tests.
        /// </summary>
        private string serialNumberIdentify;
        private int slotIdentify;
        private int positionIdentified = -1;

        /// <summary>
        /// Runs the poll loop; started by the Hotel setter and cancelled by Close.
        /// </summary>
        private readonly BackgroundWorker worker;
        private readonly Timer flash;
        /// <summary>
        /// Poll due time in UTC; the first poll comes about five seconds after construction, and
        /// Refresh pulls it forward to now.
        /// </summary>
        private DateTime nextNetworkPoll = DateTime.UtcNow.AddSeconds(5);
        /// <summary>
        /// Firmware check due time in local time; the poll's background task compares it with
        /// DateTime.Now and moves it a day ahead after each attempt.
        /// </summary>
        private DateTime nextCheckForUpdates = DateTime.Now.AddSeconds(5);
        /// <summary>
        /// Units of the rack in order, each with a serial number and a slot count; positions number
        /// the slots across units in this order.
        /// </summary>
        private List<digiCardHotel.Dimension> dimensions;
        /// <summary>
        /// Latest status per position, replaced on each successful poll.
        /// </summary>
        private digiCardHotel.SlotStatus[] slotStatus;
        private Hotel hotel;
        /// <summary>
        /// Server list from the last poll that read one; it stays null on racks of 0 or 20 slots.
        /// </summary>
        string[] servers;
        /// <summary>
        /// Filled by IsFirmwareUpgradeAvailable with the first acceptable upgrade file found, or
        /// null when there is none.
        /// </summary>
        FirmwareVersion firmwareUpdateVersion;
        string firmwareUpdateFilename;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the default landscape look and size, builds the tool buttons, wires the poll loop
        /// and starts the blink timer.
        /// </summary>
        public HotelDiagramPanel()
        {
            BackColor = ColorTranslator.FromHtml("#f5f5f6");
            Size = new Size(510, 160);

            // With UserPaint, AllPaintingInWmPaint and DoubleBuffer together, OnPaint draws the
            // whole panel into a buffer with no separate background erase.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // These buttons are not placed as child controls here. The panel draws their images in
            // rectButtons and forwards clicks through PerformClick. MoveButton alone is given this
            // panel as Parent.
            DeleteButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.delete_25abe0,
                HoverImage = Properties.Resources.delete_white
            };

            MoveButton = new ToolButton
            {
                Parent = this,
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.drag_indicator_25abe0,
                HoverImage = Properties.Resources.drag_indicator_white
            };

            RotateButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.screen_rotation_25abe0,
                HoverImage = Properties.Resources.screen_rotation_white
            };
            // Flips the orientation, saves the user settings, then reruns the layout (which
            // resizes the panel and moves every rectangle) and repaints.
            RotateButton.Click += delegate
            {
                Hotel.Orientation = Hotel.Orientation == Orientations.Landscape ? Orientations.Portrait : Orientations.Landscape;
                Properties.UserSettings.SaveSettings();
                OnSizeChanged(EventArgs.Empty);
                Invalidate();
            };

            // Network and the buttons after it start with their dim image; the poll loop swaps in
            // the active, error or warning images as results arrive.
            NetworkButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.cable_166686,
                HoverImage = Properties.Resources.cable_white
            };

            PasswordButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.lock_open_166686,
                HoverImage = Properties.Resources.lock_open_white
            };

            ServersButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.server_166686,
                HoverImage = Properties.Resources.server_white
            };

            ExportSettingsButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.file_upload_166686,
                HoverImage = Properties.Resources.file_upload_white
            };

            ImportSettingsButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.file_download_166686,
                HoverImage = Properties.Resources.file_download_white
            };

            FirmwareUpgradeButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.system_update_166686,
                HoverImage = Properties.Resources.system_update_white
            };

            // Reachable only at button index 8 on a 20-slot rack; other racks show the firmware
            // button there.
            BrowserButton = new ToolButton
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.open_in_browser_25abe0,
                HoverImage = Properties.Resources.open_in_browser_white
            };
            // Starts a URL built from the hotel's IP address with the shell's handler.
            BrowserButton.Click += delegate {
                Process.Start("http:\\\\" + Hotel.IPAddress);
            };

            // WorkerSupportsCancellation lets Close's CancelAsync set CancellationPending, which
            // the loop tests on each pass.
            worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            // The DoWork handler is async, so BackgroundWorker treats the work as finished at the
            // first await. The loop then carries on on whatever thread completes the await. The
            // button images are set from that thread; the repaint is left to the UI thread.
            worker.DoWork += async delegate (object sender, DoWorkEventArgs e)
            {
                // The loop ends on cancel, when the panel is disposed (its window has closed), or
                // when no Hotel is set. Setting Hotel starts it.
                while (!worker.CancellationPending && !IsDisposed)
                {
                    if (Hotel == null)
                        break;

                    // Polls only once the due time has passed. In between, the loop wakes every
                    // half second, so Refresh takes effect within about 500 ms.
                    if (nextNetworkPoll < DateTime.UtcNow)
                    {
                        // Errors from the previous poll are cleared first so a successful poll
                        // shows none; the code below sets them again if this attempt fails.
                        NetworkException = null;
                        PasswordException = null;

                        // A new connection for each poll, disposed at the end whether the poll
                        // succeeded or threw.
                        using (var client = new digiCardHotel.Client())
                        {
                            try
                            {
                                bool success = false;
                                // The connecting image is shown and repainted before the connect,
                                // which may take time to complete or fail.
                                NetworkButton.Image = Properties.Resources.cable_46d46c;
                                InvalidateOnUIThread();
                                // IPAddress.Parse throws on a malformed address; like a failed
                                // connect, this lands in the catch below as a network error.
                                await client.ConnectAsync(IPAddress.Parse(Hotel.IPAddress), 4616);
                                // Device info is read before login, so the serial number and the
                                // password image are known even when the password is refused.
                                DeviceInfo = client.GetDeviceInfo();
                                PasswordButton.Image = DeviceInfo.PasswordProtected ? Properties.Resources.lock_25abe0 : Properties.Resources.lock_open_166686;

                                // The firmware check runs on a pool thread and is not awaited, so
                                // the poll goes on without it. Being gated by nextCheckForUpdates,
                                // it runs at most once a day whether it succeeds or fails. The
                                // download runs on the pool thread; the folder scan and the image
                                // changes run on the UI thread through Invoke.
                                Task.Run(delegate ()
                                {
                                    try
                                    {
                                        if (nextCheckForUpdates < DateTime.Now)
                                        {
                                            // Downloads and saves any upgrade the web service
                                            // offers; the scan that follows then considers that
                                            // file and any saved before.
                                            CheckForFirmwareUpdate();
                                            Invoke(new Action(delegate ()
                                            {
                                                IsFirmwareUpgradeAvailable(out firmwareUpdateFilename, out firmwareUpdateVersion);
                                            }));
                                            nextCheckForUpdates = DateTime.Now.AddDays(1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in download, save or scan is kept for the
                                        // caller to show, and the firmware button gets its error
                                        // image.
                                        FirmwareException = ex;
                                        Invoke(new Action(delegate ()
                                        {
                                            FirmwareUpgradeButton.Image = Properties.Resources.system_update_e1312d;
                                        }));
                                        nextCheckForUpdates = DateTime.Now.AddDays(1);
                                    }
                                });

                                // A refused password is not thrown: it sets PasswordException and
                                // the error image, leaves success false so export and import stay
                                // dim, and skips reading dimensions and status.
                                if (!client.Login(Hotel.Password))
                                {
                                    PasswordException = new digiCardHotel.DigiCardHotelException(Properties.Resources.digiCardHotelPasswordProtected);
                                    PasswordButton.Image = Properties.Resources.lock_e1312d;
                                }
                                else
                                {
                                    // Both are replaced on every successful poll, so the status
                                    // drawn always matches the latest read.
                                    dimensions = client.GetDimensions();
                                    slotStatus = client.GetSlotStatus();

                                    // Slot rectangles are built once, from the first successful
                                    // dimension read. A rack whose layout later changes keeps the
                                    // old count until the panel is recreated. The count is set
                                    // after the arrays, as paint and mouse handlers on the UI
                                    // thread index them up to it.
                                    if (slotCount == 0)
                                    {
                                        // Total slots across all units, e.g. two units of 16 give
                                        // 32, which PositionSlots lays out in the 32-slot grid.
                                        var count = 0;
                                        foreach (var dimension in dimensions)
                                            count += dimension.Slots;

                                        rectSlots = new Rectangle[count];
                                        mouseOverSlots = new bool[count];
                                        slotCount = count;
                                        PositionSlots();
                                    }

                                    // Recomputes the highlighted position from the stored serial
                                    // number and slot against the fresh dimensions.
                                    if (isHotelSelected)
                                        positionSelected = GetPositionFromSerialNumberSlot(serialNumberSelected, slotSelected);

                                    // The server list is read only for layouts that have one; the
                                    // same test shows or hides the Servers button in
                                    // GetButtonFromIndex.
                                    if (slotCount != 0 && slotCount != 20)
                                    {
                                        servers = client.GetServers();
                                        ServersButton.Image = Properties.Resources.server_25abe0;
                                    }

                                    success = true;
                                }
                                // The network, export and import images show whether login and the
                                // reads succeeded; on a refused password they return to their dim
                                // images.
                                NetworkButton.Image = success ? Properties.Resources.cable_25abe0 : Properties.Resources.cable_166686;
                                ExportSettingsButton.Image = success ? Properties.Resources.file_upload_25abe0 : Properties.Resources.file_upload_166686;
                                ImportSettingsButton.Image = success ? Properties.Resources.file_download_25abe0 : Properties.Resources.file_download_166686;
                            }
                            catch (Exception ex)
                            {
                                // Any exception during the poll (parse, connect, read) gives the
                                // error image and is kept in NetworkException; the loop goes on
                                // and tries again at the next interval.
                                NetworkButton.Image = Properties.Resources.cable_e1312d;
                                NetworkException = ex;
                            }
                        }
                        // The repaint is requested after every poll, success or failure.
                        InvalidateOnUIThread();
                        // The interval comes from the user settings, in seconds, and is counted
                        // from the end of this poll.
                        nextNetworkPoll = DateTime.UtcNow.AddSeconds(Properties.UserSettings.Default.HotelRefreshInterval);
                    }
                    // The half-second tick at which the loop rechecks cancellation, disposal and
                    // the poll time.
                    Thread.Sleep(500);
                }
            };

            // A threading timer first fires after 500 ms and then every 500 ms on a pool thread,
            // so it repaints through InvalidateOnUIThread.
            flash = new Timer(delegate (object state)
            {
                isFlashing = !isFlashing;
                InvalidateOnUIThread();
            }, null, 500, 500);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The rack being drawn; its address, password and orientation are read throughout. OnPaint
        /// reads it without a null check, so it has to be set before the panel is painted.
        /// </summary>
        public Hotel Hotel
        {
            get { return hotel; }
            // Assigning a hotel re-runs the layout, which also sets the panel size for the hotel's
            // orientation, and starts the polling loop, which ends at once while there is no hotel.
            set { hotel = value; OnSizeChanged(EventArgs.Empty); worker.RunWorkerAsync(); }
        }

        /// <summary>
        /// Set by each poll that connects, before login; null until then. OnPaint allows the null,
        /// but GetSlotSettings and the firmware methods read it directly.
        /// </summary>
        public digiCardHotel.DeviceInfo DeviceInfo { get; private set; }

        /// <summary>
        /// Returns the list from the last poll that read one, or null if none has.
        /// </summary>
        public string[] GetServers()
        {
            return servers;
        }

        /// <summary>
        /// Opens its own connection and writes the list only if the login is accepted. A refused
        /// login writes nothing and reports nothing, and other failures are logged, not thrown.
        /// </summary>
        public async Task SetServers(string[] servers)
        {
            using (var client = new digiCardHotel.Client())
            {
                try
                {
                    await client.ConnectAsync(IPAddress.Parse(Hotel.IPAddress), 4616);
                    if (client.Login(Hotel.Password))
                        client.SetServers(servers);
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// True for every slot count but 20, including 0 before the first dimension read.
        /// </summary>
        public bool IsServerListLimited
        {
            get { return slotCount != 20; }
        }

        /// <summary>
        /// The buttons are public and settable. The panel draws whatever button sits at each index
        /// and forwards its clicks, so replacing one changes what is shown and clicked there.
        /// </summary>
        public ToolButton DeleteButton { get; set; }

        public ToolButton MoveButton { get; set; }

        public ToolButton NetworkButton { get; set; }

        public ToolButton PasswordButton { get; set; }

        public ToolButton ExportSettingsButton { get; set; }

        public ToolButton ImportSettingsButton { get; set; }

        public ToolButton ServersButton { get; set; }

        public ToolButton FirmwareUpgradeButton { get; set; }

        /// <summary>
        /// Last errors from polling, login and the firmware check, each null while its latest
        /// attempt succeeded; they are written from the poll loop and its background task.
        /// </summary>
        public Exception NetworkException { get; set; }

        public Exception PasswordException { get; set; }

        public Exception FirmwareException { get; set; }

        public FirmwareVersion FirmwareUpdateVersion { get { return firmwareUpdateVersion; } }

        public string FirmwareUpdateFilename { get { return firmwareUpdateFilename; } }

        /// <summary>
        /// Zero until the first dimension read; later reads do not change it.
        /// </summary>
        public int SlotCount { get { return slotCount; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cancellation takes effect at the loop's next pass, so a poll already in progress
        /// finishes first. Stopping the timer ends the blinking and its repaints.
        /// </summary>
        public void Close()
        {
            worker.CancelAsync();
            flash.Dispose();
        }

        /// <summary>
        /// This does not repaint. It makes the poll loop connect and check for updates on its next
        /// half-second tick. It hides Control.Refresh rather than overriding it: Mono's own calls
        /// (when a dialog disables and enables the window) repaint and start no poll.
        /// </summary>
        public new void Refresh()
        {
            // Each due time is set from the same clock it is later compared against: UTC for the
            // poll, local time for the firmware check.
            nextNetworkPoll = DateTime.UtcNow;
            nextCheckForUpdates = DateTime.Now;
        }

        /// <summary>
        /// Stores the selection and highlights the frame. If the dimensions are not known yet, the
        /// position is left for the next poll to compute. An unknown serial number gives -1: the
        /// frame is highlighted but no slot is.
        /// </summary>
        public void SelectSlot(string serialNumber, int slot)
        {
            isHotelSelected = true;
            serialNumberSelected = serialNumber;
            slotSelected = slot;
            if (dimensions != null)
                positionSelected = GetPositionFromSerialNumberSlot(serialNumber, slot);
            Invalidate();
        }

        /// <summary>
        /// Removes both the frame highlight and the slot highlight; the stored serial number and
        /// slot are no longer used once isHotelSelected is false.
        /// </summary>
        public void ClearSelection()
        {
            isHotelSelected = false;
            positionSelected = -1;
            Invalidate();
        }

        /// <summary>
        /// Turns on the identify flag for one slot on the device and highlights it. It runs only
        /// once the dimensions are known. The status is read, the flag is ORed in and the status is
        /// written back, so the slot's other flags keep their values.
        /// </summary>
        public async Task SetIdentifySlot(string serialNumber, int slot)
        {
            serialNumberIdentify = serialNumber;
            slotIdentify = slot;
            if (dimensions != null)
            {
                using (var client = new digiCardHotel.Client())
                {
                    try
                    {
                        await client.ConnectAsync(IPAddress.Parse(Hotel.IPAddress), 4616);
                        if (client.Login(Hotel.Password))
                        {
                            var status = client.GetSlotStatus(serialNumberIdentify, slotIdentify);
                            status |= digiCardHotel.SlotStatus.IdentifySlot;
                            client.SetSlotStatus(serialNumberIdentify, slotIdentify, status);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(ex);
                    }
                }
                // The position is recorded even when the connect or login failed, since those
                // errors are only logged.
                positionIdentified = GetPositionFromSerialNumberSlot(serialNumber, slot);
            }
            Invalidate();
        }

        /// <summary>
        /// Contacts the device only when an identify position was recorded, using the stored serial
        /// number and slot rather than arguments.
        /// </summary>
        public async Task ClearIdentifySlot()
        {
            if (positionIdentified >= 0)
            {
                using (var client = new digiCardHotel.Client())
                {
                    try
                    {
                        await client.ConnectAsync(IPAddress.Parse(Hotel.IPAddress), 4616);
                        if (client.Login(Hotel.Password))
                        {
                            var status = client.GetSlotStatus(serialNumberIdentify, slotIdentify);
                            // Clears only the identify flag by ANDing with its complement; the
                            // other status flags are written back unchanged.
                            status &= ~digiCardHotel.SlotStatus.IdentifySlot;
                            client.SetSlotStatus(serialNumberIdentify, slotIdentify, status);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(ex);
                    }
                }
            }
            // Reset whether or not the device call succeeded, so the highlight goes away either
            // way.
            positionIdentified = -1;
            Invalidate();
        }

        /// <summary>
        /// Builds an export of the rack's per-slot connection details and, where there is one, its
        /// server list. DeviceInfo is read before the try, so calling this before any poll has
        /// connected throws to the caller. A refused login or a failure in the try only leaves the
        /// details unfilled and is logged.
        /// </summary>
        public async Task<SlotSettings> GetSlotSettings()
        {
            var settings = new SlotSettings
            {
                SerialNumber = DeviceInfo.SerialNumber,
                SlotCount = slotCount
            };
            using (var client = new digiCardHotel.Client())
            {
                try
                {
                    await client.ConnectAsync(IPAddress.Parse(hotel.IPAddress), 4616);
                    if (client.Login(hotel.Password))
                    {
                        for (int i = 0; i < slotCount; i++)
                        {
                            // Each flat position is turned back into its unit's serial number and
                            // slot for the device call.
                            GetSerialNumberSlotFromPosition(i, out var serialNumber, out var slot);
                            settings.ConnectionDetails[i] = client.GetConnectionDetail(serialNumber, slot);
                        }
                        if (slotCount != 0 && slotCount != 20)
                            settings.Servers = client.GetServers();
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
            }
            return settings;
        }

        /// <summary>
        /// Writes imported settings to this rack, converting between a rack without a server list
        /// (0 or 20 slots) and one with a list. A refused login is thrown, and all errors are
        /// logged and rethrown.
        /// </summary>
        public async Task SetSlotSettings(SlotSettings settings)
        {
            using (var client = new digiCardHotel.Client())
            {
                try
                {
                    await client.ConnectAsync(IPAddress.Parse(hotel.IPAddress), 4616);
                    if (client.Login(hotel.Password))
                    {
                        // Server lists are written only when this rack uses one.
                        if (slotCount != 0 && slotCount != 20)
                        {
                            // Settings from a rack without a server list: hostnames are gathered
                            // into a new list in order of first use, and each detail's Hostname is
                            // replaced by its 1-based number as text. Example: hostnames a, b, a
                            // give the list [a, b] and the values "1", "2", "1". This changes the
                            // details inside the settings passed in.
                            if (settings.SlotCount == 0 || settings.SlotCount == 20)
                            {
                                var servers = new List<string>();
                                for (int i = 0; i < settings.SlotCount; i++)
                                {
                                    if (settings.ConnectionDetails[i] != null)
                                    {
                                        if (!servers.Contains(settings.ConnectionDetails[i].Hostname))
                                            servers.Add(settings.ConnectionDetails[i].Hostname);
                                        settings.ConnectionDetails[i].Hostname = (servers.IndexOf(settings.ConnectionDetails[i].Hostname) + 1).ToString();
                                    }
                                }
                                // Entry 0 is left null and entries 1 to 8 hold the first eight
                                // hostnames, so number n refers to newServers[n]. A ninth distinct
                                // hostname still gets the number 9 in its detail but is not sent.
                                var newServers = new string[9];
                                Array.Copy(servers.ToArray(), 0, newServers, 1, Math.Min(servers.Count, 8));
                                client.SetServers(newServers);
                            }
                            else
                            {
                                var newServers = new string[9];
                                Array.Copy(settings.Servers, 1, newServers, 1, 8);
                                // Settings from a rack with a list: the exported list is sent to
                                // the device as it stands.
                                client.SetServers(settings.Servers);
                            }
                        }
                        // Sized for this rack; positions the import does not fill stay null and
                        // are still written in the loop below.
                        var connectionDetails = new digiCardHotel.ConnectionDetail[slotCount];
                        for (int i = 0; i < settings.SlotCount; i++)
                        {
                            int position;
                            // 20-slot settings on a 32-slot rack: each group of five goes to the
                            // start of a group of eight. Example: i = 7 gives 7 / 5 * 8 + 7 % 5 =
                            // 8 + 2 = 10, and i = 19 gives 28. Positions 5–7, 13–15, 21–23 and
                            // 29–31 stay empty.
                            if (slotCount == 32 && settings.SlotCount == 20)
                                position = (i / 5 * 8) + (i % 5);
                            else
                                position = i;

                            connectionDetails[position] = settings.ConnectionDetails[i];
                        }
                        // Every position of this rack is written through its unit's serial number
                        // and slot.
                        for (int i = 0; i < slotCount; i++)
                        {
                            GetSerialNumberSlotFromPosition(i, out var serialNumber, out var slot);
                            client.SetConnectionDetail(serialNumber, slot, connectionDetails[i]);
                        }
                    }
                    else
                    {
                        // Unlike the other device methods, a refused login is thrown here, so the
                        // import reports it.
                        throw new digiCardHotel.DigiCardHotelException(Properties.Resources.digiCardHotelPasswordProtected);
                    }
                }
                catch (Exception ex)
                {
                    // The caller shows the failure rather than reporting the import done.
                    Log.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Raised when a left click lands on a slot, with the slot's flat position, unit serial
        /// number and slot.
        /// </summary>
        public event SlotClickEventHandler SlotClick;
        protected virtual void OnSlotClick(SlotClickEventArgs e)
        {
            SlotClick?.Invoke(this, e);
        }

        /// <summary>
        /// Emptied so that an ordinary click raises no Click event; OnMouseClick raises Click
        /// itself, only for a left click that hits neither a button nor a slot.
        /// </summary>
        protected override void OnClick(EventArgs e) { }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var buttonClick = false;

                // Only the first rectangle that contains the point is considered. An index with no
                // button counts as no hit, so the click can still reach the slots or Click.
                for (int i = 0; i < buttonsCount; i++)
                {
                    if (rectButtons[i].Contains(e.Location))
                    {
                        var button = GetButtonFromIndex(i);
                        if (button != null)
                        {
                            buttonClick = true;
                            button.PerformClick();
                        }
                        break;
                    }
                }

                var slotClick = false;
                // Slots are hit-tested only once dimensions exist, since turning a position into a
                // serial number and slot reads them.
                if (dimensions != null)
                {
                    for (int i = 0; i < slotCount; i++)
                    {
                        if (rectSlots[i].Contains(e.Location))
                        {
                            slotClick = true;
                            GetSerialNumberSlotFromPosition(i, out string serialNumber, out int slot);
                            OnSlotClick(new SlotClickEventArgs(i, serialNumber, slot));
                            break;
                        }
                    }
                }

                if (!buttonClick && !slotClick)
                    base.OnClick(EventArgs.Empty);
            }
            // MouseClick is still raised for every click, whatever it hit.
            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A drag starts only on a left press inside the move rectangle. MoveButton receives
            // the panel's own event arguments, with coordinates relative to the panel.
            if (MoveButton != null && e.Button == MouseButtons.Left && rectButtons[moveButton].Contains(e.Location))
            {
                isDragging = true;
                MoveButton.PerformMouseDown(e);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Entering clears any hover flags left over from before, so no stale highlight is
            // drawn.
            if (!mouseOver)
            {
                mouseOver = true;
                for (int i = 0; i < buttonsCount; i++)
                    mouseOverButtons[i] = false;
                for (int i = 0; i < slotCount; i++)
                    mouseOverSlots[i] = false;
                Cursor = Cursors.Default;
                Invalidate();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving clears every hover flag and resets the cursor, as no button or slot is under
            // the pointer any more.
            if (mouseOver)
            {
                mouseOver = false;
                for (int i = 0; i < buttonsCount; i++)
                    mouseOverButtons[i] = false;
                for (int i = 0; i < slotCount; i++)
                    mouseOverSlots[i] = false;
                Cursor = Cursors.Default;
                Invalidate();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isDragging)
            {
                // While dragging, every move goes to MoveButton and hover tracking pauses until
                // release.
                MoveButton.PerformMouseMove(e);
            }
            else
            {
                var update = false;
                var buttonHit = false;
                var slotHit = false;

                // Moving onto a button or slot not yet flagged sets its flag and its cursor,
                // repaints and returns at once. A group's flags are cleared only on a move that is
                // over none of that group's elements.
                for (int i = 0; i < buttonsCount; i++)
                {
                    if (rectButtons[i].Contains(e.Location))
                    {
                        var button = GetButtonFromIndex(i);
                        if (button != null)
                        {
                            buttonHit = true;
                            if (!mouseOverButtons[i])
                            {
                                mouseOverButtons[i] = true;
                                Cursor = button.Cursor;
                                Invalidate();
                                base.OnMouseMove(e);
                                return;
                            }
                        }
                    }
                }

                for (int i = 0; i < slotCount; i++)
                {
                    if (rectSlots[i].Contains(e.Location))
                    {
                        slotHit = true;
                        if (!mouseOverSlots[i])
                        {
                            mouseOverSlots[i] = true;
                            Cursor = Cursors.Hand;
                            Invalidate();
                            base.OnMouseMove(e);
                            return;
                        }
                    }
                }

                if (!buttonHit)
                {
                    for (int i = 0; i < buttonsCount; i++)
                    {
                        if (mouseOverButtons[i])
                        {
                            update = true;
                            mouseOverButtons[i] = false;
                        }
                    }
                }

                if (!slotHit)
                {
                    for (int i = 0; i < slotCount; i++)
                    {
                        if (mouseOverSlots[i])
                        {
                            update = true;
                            mouseOverSlots[i] = false;
                        }
                    }
                }

                // The cursor is reset and the panel repainted only when a flag actually changed,
                // not on every move.
                if (update)
                {
                    Cursor = Cursors.Default;
                    Invalidate();
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends the drag begun in OnMouseDown; MoveButton sees the release before the flag
            // clears.
            if (isDragging)
            {
                MoveButton.PerformMouseUp(e);
                isDragging = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            var rect = new Rectangle(new Point(2, 2), new Size(Width - 5, Height - 5));
            // The frame is drawn with a 5 px pen, amber while the hotel is selected and dark
            // otherwise, then filled; the rectangle is inset so the thick outline stays inside the
            // panel.
            var penColor = isHotelSelected ? ColorTranslator.FromHtml("#fbac17") : ColorTranslator.FromHtml("#061e28");
            using (var pen = new Pen(penColor, 5))
                e.Graphics.DrawRoundedRectangle(pen, rect, 10);
            using (var brush = new SolidBrush(ColorTranslator.FromHtml("#0d3d50")))
                e.Graphics.FillRoundedRectangle(brush, rect, 10);

            // Each button is drawn from its current image, or from its hover image while hovered
            // if it has one; an index whose button is null draws nothing.
            for (int i = 0; i < buttonsCount; i++)
            {
                var button = GetButtonFromIndex(i);
                var image = button?.Image;
                if (mouseOverButtons[i])
                    if (button?.HoverImage != null)
                        image = button.HoverImage;
                if (image != null)
                    e.Graphics.DrawImage(image, rectButtons[i]);
            }

            using var format = new StringFormat { Alignment = StringAlignment.Center };
            // The widest dotted IPv4 text sets the size of both text boxes. In landscape they sit
            // 9 px from the right edge, stacked around the middle: with Height 160 the address box
            // ends at y 80 and the serial box starts there. In portrait they span the full width
            // above the bottom 72 px.
            var size = e.Graphics.MeasureString("000.000.000.000", Font);
            RectangleF rectIpAddress, rectSerialNumber;

            if (Hotel.Orientation == Orientations.Landscape)
            {
                rectIpAddress = new RectangleF(Width - size.Width - 9, Height / 2 - size.Height, size.Width, size.Height);
                rectSerialNumber = new RectangleF(Width - size.Width - 9, Height / 2, size.Width, size.Height);
            }
            else
            {
                rectIpAddress = new RectangleF(0, Height - 72 - size.Height, Width, size.Height);
                rectSerialNumber = new RectangleF(0, Height - 72, Width, size.Height);
            }
            using (var brush = new SolidBrush(Color.White))
            {
                e.Graphics.DrawString(Hotel.IPAddress, Font, brush, rectIpAddress, format);
                e.Graphics.DrawString(DeviceInfo?.SerialNumber, Font, brush, rectSerialNumber, format);
            }

            // Before the first dimension read there are no slots to draw.
            if (slotCount == 0)
                return;

            for (int i = 0; i < rectSlots.Length; i++)
            {
                var slot = default(digiCardHotel.SlotStatus);
                // Until a status array has been read, every slot is drawn with no flags set.
                if (slotStatus != null && slotStatus.Length != 0)
                    slot = slotStatus[i];

                // A hovered slot gets a white outline, the others grey.
                penColor = mouseOverSlots[i] ? Color.White : ColorTranslator.FromHtml("#7b7979");
                using (var pen = new Pen(penColor, 1))
                    e.Graphics.DrawRectangle(pen, rectSlots[i]);

                // The identify colour is applied last, so it wins when the identified slot is also
                // the selected one.
                var brushColor = i == positionSelected ? ColorTranslator.FromHtml("#dc9104") : ColorTranslator.FromHtml("#4f4c4d");
                brushColor = i == positionIdentified ? ColorTranslator.FromHtml("#25abe0") : brushColor;
                using (var brush = new SolidBrush(brushColor))
                    e.Graphics.FillRectangle(brush, rectSlots[i]);

                // Each layout has its own light and card bar; other slot counts draw only the
                // outline and fill.
                if (slotCount == 20)
                    Draw20Slot(e, slot, rectSlots[i]);
                else if (slotCount == 32)
                    Draw32Slot(e, slot, rectSlots[i]);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Hotel == null)
                return;

            if (Hotel.Orientation == Orientations.Landscape)
            {
                Size = new Size(510, 160);
                rectButtons[0] = new Rectangle(Width - 122, 8, 16, 16);   // delete
                rectButtons[1] = new Rectangle(Width - 56, 8, 16, 16);  // rotate
                rectButtons[2] = new Rectangle(Width - 34, 8, 16, 16);  // move
                rectButtons[3] = new Rectangle(Width - 144, Height - 24, 16, 16);   // network
                rectButtons[4] = new Rectangle(Width - 122, Height - 24, 16, 16);   // password
                rectButtons[5] = new Rectangle(Width - 100, Height - 24, 16, 16);   // servers
                rectButtons[6] = new Rectangle(Width - 78, Height - 24, 16, 16);   // export
                rectButtons[7] = new Rectangle(Width - 56, Height - 24, 16, 16);  // import
                rectButtons[8] = new Rectangle(Width - 34, Height - 24, 16, 16);  // upgrade
            }
            else
            {
                Size = new Size(160, 510);
                rectButtons[0] = new Rectangle(Width - 122, Height - 142, 16, 16);   // delete
                rectButtons[1] = new Rectangle(Width - 56, Height - 142, 16, 16);  // rotate
                rectButtons[2] = new Rectangle(Width - 34, Height - 142, 16, 16);  // move
                rectButtons[3] = new Rectangle(Width - 144, Height - 24, 16, 16);   // network
                rectButtons[4] = new Rectangle(Width - 122, Height - 24, 16, 16);   // password
                rectButtons[5] = new Rectangle(Width - 100, Height - 24, 16, 16);   // servers
                rectButtons[6] = new Rectangle(Width - 78, Height - 24, 16, 16);   // export
                rectButtons[7] = new Rectangle(Width - 56, Height - 24, 16, 16);  // import
                rectButtons[8] = new Rectangle(Width - 34, Height - 24, 16, 16);  // upgrade
            }

            PositionSlots();

            base.OnSizeChanged(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Invalidate for the poll loop and the blink timer. Under Mono, Invalidate replaces the
        /// double buffer's invalid region, which the UI thread uses while it paints; from another
        /// thread that frees the region under it and corrupts the native heap.
        /// </summary>
        private void InvalidateOnUIThread()
        {
            try
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
            catch (InvalidOperationException)
            {
                // No window yet, or none any more: there is nothing to repaint.
            }
        }

        /// <summary>
        /// Draws a 20-slot light and card bar. The light is steady bright green when the slot is
        /// both connected and has a card, blinks when only one of the two is set, and is dark green
        /// otherwise. A white card strip is drawn when a card is inserted. In landscape the bar
        /// runs along the bottom of the slot, in portrait down its left side.
        /// </summary>
        private void Draw20Slot(PaintEventArgs e, digiCardHotel.SlotStatus slot, Rectangle rect)
        {
            var color = ColorTranslator.FromHtml("#007618");
            if ((slot & digiCardHotel.SlotStatus.Connected) == digiCardHotel.SlotStatus.Connected || (slot & digiCardHotel.SlotStatus.CardInserted) == digiCardHotel.SlotStatus.CardInserted)
            {
                if (isFlashing || (slot & (digiCardHotel.SlotStatus.Connected | digiCardHotel.SlotStatus.CardInserted)) == (digiCardHotel.SlotStatus.Connected | digiCardHotel.SlotStatus.CardInserted))
                    color = ColorTranslator.FromHtml("#46d46c");
            }

            if (this.Hotel.Orientation == Orientations.Landscape)
            {
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillEllipse(brush, rect.X + 9, rect.Y + 2, 6, 6);

                using (var brush = new SolidBrush(ColorTranslator.FromHtml("#231f20")))
                    e.Graphics.FillRectangle(brush, rect.X + 3, rect.Y + rect.Height - 12, rect.Width - 6, 9);
                if ((slot & digiCardHotel.SlotStatus.CardInserted) == digiCardHotel.SlotStatus.CardInserted)
                    using (var brush = new SolidBrush(Color.White))
                        e.Graphics.FillRoundedRectangle(brush, rect.X + 7, rect.Y + rect.Height - 9, rect.Width - 14, 3, 2);
            }
            else
            {
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillEllipse(brush, rect.X + 13, rect.Y + 9, 6, 6);

                using (var brush = new SolidBrush(ColorTranslator.FromHtml("#231f20")))
                    e.Graphics.FillRectangle(brush, rect.X + 3, rect.Y + 3, 9, rect.Height - 6);
                if ((slot & digiCardHotel.SlotStatus.CardInserted) == digiCardHotel.SlotStatus.CardInserted)
                    using (var brush = new SolidBrush(Color.White))
                        e.Graphics.FillRoundedRectangle(brush, rect.X + 6, rect.Y + 6, 3, rect.Height - 14, 2);
            }
        }

        /// <summary>
        /// Draws a 32-slot light in priority order. A card reader failure blinks red. Otherwise
        /// connecting or invalid settings blink blue, then connected with a card is steady green,
        /// and connected alone blinks amber. Anything else stays grey. The card bar sits beside the
        /// light: to its right in landscape, below it in portrait.
        /// </summary>
        private void Draw32Slot(PaintEventArgs e, digiCardHotel.SlotStatus slot, Rectangle rect)
        {
            var color = ColorTranslator.FromHtml("#757575");
            if ((slot & digiCardHotel.SlotStatus.CardReaderFailed) == digiCardHotel.SlotStatus.CardReaderFailed)
            {
                if (isFlashing)
                    color = ColorTranslator.FromHtml("#e1312d");
            }
            else if ((slot & digiCardHotel.SlotStatus.Connecting) == digiCardHotel.SlotStatus.Connecting || (slot & digiCardHotel.SlotStatus.InvalidSettings) == digiCardHotel.SlotStatus.InvalidSettings)
            {
                if (isFlashing)
                    color = ColorTranslator.FromHtml("#25abe0");
            }
            else if ((slot & (digiCardHotel.SlotStatus.Connected | digiCardHotel.SlotStatus.CardInserted)) == (digiCardHotel.SlotStatus.Connected | digiCardHotel.SlotStatus.CardInserted))
                color = ColorTranslator.FromHtml("#46d46c");
            else if ((slot & digiCardHotel.SlotStatus.Connected) == digiCardHotel.SlotStatus.Connected && isFlashing)
                color = ColorTranslator.FromHtml("#fbac17");

            if (this.Hotel.Orientation == Orientations.Landscape)
            {
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillEllipse(brush, rect.X + 3, rect.Y + 3, 6, 6);

                using (var brush = new SolidBrush(ColorTranslator.FromHtml("#231f20")))
                    e.Graphics.FillRectangle(brush, rect.X + 12, rect.Y + 2, rect.Width - 14, 9);
                if ((slot & digiCardHotel.SlotStatus.CardInserted) == digiCardHotel.SlotStatus.CardInserted)
                    using (var brush = new SolidBrush(Color.White))
                        e.Graphics.FillRoundedRectangle(brush, rect.X + 16, rect.Y + 5, rect.Width - 22, 3, 2);
            }
            else
            {
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillEllipse(brush, rect.X + 3, rect.Y + 3, 6, 6);

                using (var brush = new SolidBrush(ColorTranslator.FromHtml("#231f20")))
                    e.Graphics.FillRectangle(brush, rect.X + 2, rect.Y + 12, 9, rect.Height - 14);
                if ((slot & digiCardHotel.SlotStatus.CardInserted) == digiCardHotel.SlotStatus.CardInserted)
                    using (var brush = new SolidBrush(Color.White))
                        e.Graphics.FillRoundedRectangle(brush, rect.X + 6, rect.Y + 16, 3, rect.Height - 22, 2);
            }
        }

        /// <summary>
        /// Asks the web service whether an upgrade exists for this device and, if so, downloads its
        /// data and file name and saves them. Runs on the poll loop's background task, so its
        /// exceptions reach that task's catch.
        /// </summary>
        void CheckForFirmwareUpdate()
        {
            var client = new digiCentral.Website.ServiceSoapClient();
            // System.Version throws if the device's version text does not parse. The byte casts
            // keep only the low eight bits of the major and minor numbers.
            var version = new Version(DeviceInfo.Version);
            if (client.IsFirmwareUpgradeAvailable(DeviceInfo.SerialNumber, (byte)version.Major, (byte)version.Minor, 'S', 0, 0))
            {
                var data = client.GetFirmwareUpgrade(DeviceInfo.SerialNumber, (byte)version.Major, (byte)version.Minor, 'S', 0, 0);
                var filename = client.GetFirmwareFilename(DeviceInfo.SerialNumber, (byte)version.Major, (byte)version.Minor, 'S', 0, 0);
                SaveFirmware(filename, data);
            }
        }

        /// <summary>
        /// Writes a downloaded image into the Upgrades folder under the application data directory,
        /// creating the folder if needed. An existing file of the same name is overwritten.
        /// </summary>
        void SaveFirmware(string filename, byte[] data)
        {
            var directory = IO.Path.Combine(ApplicationInfo.ApplicationDataDirectory, "Upgrades");
            if (!IO.Directory.Exists(directory))
                IO.Directory.CreateDirectory(directory);

            // The trailing separator keeps a sibling folder such as Upgrades2 from passing the
            // prefix test below.
            var fullDirectory = IO.Path.GetFullPath(directory).TrimEnd(IO.Path.DirectorySeparatorChar, IO.Path.AltDirectorySeparatorChar) + IO.Path.DirectorySeparatorChar;
            var path = IO.Path.GetFullPath(IO.Path.Combine(fullDirectory, filename));
            // A name that resolves outside the folder, such as one starting with ..\, is refused
            // before anything is written.
            if (!path.StartsWith(fullDirectory, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Firmware file name must refer to a file inside the upgrades folder.", nameof(filename));

            using (var stream = new IO.FileStream(path, IO.FileMode.Create, IO.FileAccess.Write, IO.FileShare.Read))
            {
                var writer = new IO.BinaryWriter(stream);
                writer.Write(data);
                writer.Close();
            }
        }

        /// <summary>
        /// Scans every .bin file under the Upgrades folder, subfolders included. It returns the
        /// first one, in listing order, that loads as firmware, has a correct checksum, is allowed
        /// for this serial number, has the device's edition and is newer than the device's version.
        /// That need not be the newest file. Either way it updates the firmware button.
        /// </summary>
        private bool IsFirmwareUpgradeAvailable(out string filename, out FirmwareVersion upgradeVersion)
        {
            var directory = IO.Path.Combine(ApplicationInfo.ApplicationDataDirectory, "Upgrades");
            if (!IO.Directory.Exists(directory))
                IO.Directory.CreateDirectory(directory);

            foreach (var fileName in IO.Directory.GetFiles(directory, "*.bin", IO.SearchOption.AllDirectories))
            {
                try
                {
                    var file = new DeviceFile(fileName);
                    if (file.Type == Types.Firmware)
                    {
                        var firmware = file.Firmware;
                        if (firmware.IsChecksumCorrect() && firmware.IsUpgradeAllowed(DeviceInfo.SerialNumber))
                        {
                            var version = new FirmwareVersion(new Version(DeviceInfo.Version));
                            if (version.IsEditionEqual(firmware.FirmwareVersion) && firmware.FirmwareVersion > version)
                            {
                                filename = fileName;
                                upgradeVersion = firmware.FirmwareVersion;
                                UpgradeAvailable(upgradeVersion, filename);
                                return true;
                            }
                        }
                    }
                }
                catch { }
            }
            filename = null;
            upgradeVersion = null;
            UpgradeAvailable(upgradeVersion, filename);
            return false;
        }

        /// <summary>
        /// Clears the firmware error. The button shows its normal image when no upgrade was found
        /// and the amber one when one is waiting.
        /// </summary>
        public void UpgradeAvailable(FirmwareVersion version, string filename)
        {
            FirmwareException = null;

            if (version == null)
            {
                FirmwareUpgradeButton.Image = Properties.Resources.system_update_25abe0;
            }
            else
            {
                FirmwareUpgradeButton.Image = Properties.Resources.system_update_fbac17;
            }
        }

        /// <summary>
        /// Maps a button index to the button drawn and clicked there; null means nothing is drawn,
        /// clicked or hovered at that index.
        /// </summary>
        private ToolButton GetButtonFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return DeleteButton;
                case 1:
                    return RotateButton;
                case 2:
                    return MoveButton;
                case 3:
                    return NetworkButton;
                case 4:
                    return PasswordButton;
                case 5:
                    // Servers appears only on racks with a server list, so not before the first
                    // dimension read and not on 20-slot racks.
                    switch (slotCount)
                    {
                        case 0:
                        case 20:
                            return null;
                        default:
                            return ServersButton;
                    }
                case 6:
                    return ExportSettingsButton;
                case 7:
                    return ImportSettingsButton;
                case 8:
                    // Nothing before the first dimension read, the browser button on a 20-slot
                    // rack, and the firmware button on any other.
                    switch (slotCount)
                    {
                        case 0:
                            return null;
                        case 20:
                            return BrowserButton;
                        default:
                            return FirmwareUpgradeButton;
                    }
            }
            return null;
        }

        /// <summary>
        /// Lays out the slot rectangles for the current slot count and orientation; called from the
        /// layout and once after the poll loop creates the arrays. Other counts leave the
        /// rectangles empty.
        /// </summary>
        private void PositionSlots()
        {
            if (slotCount == 0)
                return;

            if (slotCount == 20)
            {
                const int rows = 4;
                const int columns = 5;
                if (this.Hotel.Orientation == Orientations.Landscape)
                {
                    var size = new Size(80, 21);
                    var i = 0;
                    for (int j = 0; j < rows; j++)
                    {
                        for (int k = 0; k < columns; k++)
                        {
                            // Landscape 20: j picks a column (x = 89j + 12) and k a row (y = 30k +
                            // 8), so positions run down each column of five. Example: position 7
                            // is j = 1, k = 2, at (101, 68).
                            var point = new Point((size.Width + 9) * j + 12, (size.Height + 9) * k + 8);
                            rectSlots[i] = new Rectangle(point, size);
                            i++;
                        }
                    }
                }
                else
                {
                    var size = new Size(21, 80);
                    var i = 0;
                    for (int j = 0; j < rows; j++)
                    {
                        for (int k = columns - 1; k >= 0; k--)
                        {
                            // Portrait 20: j picks a row (y = 89j + 12) and k runs from 4 down to
                            // 0 (x = 30k + 12), so each row numbers right to left; position 0 is
                            // at (132, 12).
                            var point = new Point((size.Width + 9) * k + 12, (size.Height + 9) * j + 12);
                            rectSlots[i] = new Rectangle(point, size);
                            i++;
                        }
                    }
                }
            }
            else if (slotCount == 32)
            {
                const int rows = 4;
                const int columns = 8;
                if (this.Hotel.Orientation == Orientations.Landscape)
                {
                    var size = new Size(80, 13);
                    var i = 0;
                    for (int j = 0; j < rows; j++)
                    {
                        for (int k = 0; k < columns; k++)
                        {
                            // Landscape 32: four columns 89 px apart, each with eight slots 18 px
                            // apart, numbered down each column; the last slot ends at y 148,
                            // inside the 160 px panel.
                            var point = new Point((size.Width + 9) * j + 12, (size.Height + 5) * k + 9);
                            rectSlots[i] = new Rectangle(point, size);
                            i++;
                        }
                    }
                }
                else
                {
                    var size = new Size(13, 80);
                    var i = 0;
                    for (int j = 0; j < rows; j++)
                    {
                        for (int k = columns - 1; k >= 0; k--)
                        {
                            // Portrait 32: four rows, each with eight slots 18 px apart, numbered
                            // right to left; position 0 is at x 136 and ends at 149, inside the
                            // 160 px width.
                            var point = new Point((size.Width + 5) * k + 10, (size.Height + 9) * j + 12);
                            rectSlots[i] = new Rectangle(point, size);
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the unit with this serial number and returns its index times its slot count plus
        /// the slot. Example: with units of 16, unit 1 slot 3 gives 19. An unknown serial number
        /// gives -1.
        /// </summary>
        private int GetPositionFromSerialNumberSlot(string serialNumber, int slot)
        {
            var unitIndex = 0;
            foreach (var dimension in dimensions)
            {
                if (dimension.SerialNumber == serialNumber)
                    return unitIndex * dimension.Slots + slot;
                unitIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Subtracts each unit's slot count until the index falls inside a unit. Example: units of
        /// 16 and 16 turn position 20 into the second unit, slot 4. An index past the last unit
        /// gives null, -1 and false.
        /// </summary>
        private bool GetSerialNumberSlotFromPosition(int index, out string serialNumber, out int slot)
        {
            foreach (var dimension in dimensions)
            {
                if (index < dimension.Slots)
                {
                    serialNumber = dimension.SerialNumber;
                    slot = index;
                    return true;
                }
                index -= dimension.Slots;
            }
            serialNumber = null;
            slot = -1;
            return false;
        }

        #endregion
    }
}
