/*
 * Shows a layout as a scrollable diagram of hotel panels, one per hotel in the assigned Layout,
 * and handles the actions those panels raise. Setting LayoutDiagram tears down the old panels and
 * calls ShowHotel for each hotel, which wires that panel's buttons, slot clicks and drag handle to
 * the handlers here. Four kinds of popup (slot settings, network, password, servers) are each
 * created on first use inside panelDiagram, reused while open, and removed and set to null when
 * their close button or Done event fires; opening one first asks any others to close. The
 * isPopupOpening flag makes the click handlers ignore a further click while one is still being
 * handled. Hotel positions, passwords and added or deleted hotels are written back through
 * Properties.UserSettings.SaveSettings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

using digiCardHotel;

using Microsoft.WindowsAPICodePack.Dialogs;

using Newtonsoft.Json;

using ObveRix.Utilities;

using Tachosys.digiDevice.Files;
using Tachosys.System;

namespace digiCardResort
{
    public partial class LayoutDiagramPanel : UserControl
    {
        #region Fields

        /// <summary>
        /// Banner font for the diagram name, and the font given to every hotel panel and popup.
        /// Both come from the private font families and stay null if the constructor cannot load
        /// them.
        /// </summary>
        private Font fontBanner;
        private Font fontHotel;

        /// <summary>
        /// The layout on show. Its Hotels list is edited directly by the add and delete handlers,
        /// which then save user settings.
        /// </summary>
        private Layout layout;

        /// <summary>
        /// Control being dragged by its move button, set at MouseDown and reset to null at MouseUp.
        /// MouseMove ignores events from any button whose parent is not this control.
        /// </summary>
        private Control draggingControl;
        /// <summary>
        /// Mouse position within the move button at MouseDown, the fixed point each MouseMove
        /// measures against.
        /// </summary>
        private Point previousLocation;

        /// <summary>
        /// The open popup of each kind, or null when there is none. Each is added to panelDiagram
        /// when first needed; its close and Done handlers remove it and reset the field, so the
        /// next click builds a new one.
        /// </summary>
        private CardSlotSettingsPanel settingsPanel;
        private NetworkPopupPanel networkPanel;
        private PasswordPopupPanel passwordPanel;
        private ServersPopupPanel serversPanel;
        // The hotel and panel that the open popup is for. A popup is reused for the next hotel
        // clicked, so its Done handler reads these rather than those of the click that made it.
        private Hotel popupHotel;
        private HotelDiagramPanel popupHotelPanel;

        /// <summary>
        /// Set while a click handler is opening a popup, a dialog or a firmware upgrade. The
        /// handlers return at once while it is set, which blocks a second click arriving during an
        /// await or a modal dialog.
        /// </summary>
        private bool isPopupOpening;

        #endregion

        #region Construction

        /// <summary>
        /// Builds the designer controls, swaps in a standard font, then loads the two private
        /// fonts. If loading fails, the exception is swallowed and both font fields stay null.
        /// </summary>
        public LayoutDiagramPanel()
        {
            InitializeComponent();

            // Replace with standard font for countries with different characters
            FontHelper.UseStandardFont(this.Controls);

            try
            {
                // Family index 0 is used for the banner and index 1 for hotels, so at least two
                // families must be loaded for both fonts to be set.
                fontBanner = new Font(PrivateFonts.Families[0], 24f, FontStyle.Bold);
                fontHotel = new Font(PrivateFonts.Families[1], 10f, FontStyle.Regular);
            }
            catch
            {
                // Ignore
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets the banner font once the control is created, which is after the constructor's
        /// FontHelper pass over the child controls.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            labelDiagramName.Font = fontBanner;
        }

        /// <summary>
        /// Replacing the layout first unhooks the old one: its NameChanged handler is removed and
        /// every hotel panel is closed before panelDiagram is emptied, so the old layout and panels
        /// stop calling into this control. Then the new layout's name is shown and one panel is
        /// built per hotel, in list order. Assigning null only clears the diagram.
        /// </summary>
        public Layout LayoutDiagram
        {
            get
            {
                return layout;
            }
            set
            {
                // Remove previous diagram
                if (layout != null)
                {
                    layout.NameChanged -= Layout_NameChanged;

                    foreach (Control control in panelDiagram.Controls)
                    {
                        HotelDiagramPanel panel = control as HotelDiagramPanel;
                        if (panel != null)
                        {
                            panel.Close();
                        }
                    }
                    // Clear removes every child of panelDiagram, including any popup panel that
                    // was added there.
                    panelDiagram.Controls.Clear();
                }

                // Add new diagram
                layout = value;
                if (layout != null)
                {
                    layout.NameChanged += Layout_NameChanged;

                    labelDiagramName.Text = layout.Name;
                    foreach (Hotel hotel in layout.Hotels)
                    {
                        ShowHotel(hotel);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the slot selection on every hotel panel. The popup handlers call this first so no
        /// slot stays highlighted from an earlier popup.
        /// </summary>
        public void ClearSelection()
        {
            foreach (Control control in panelDiagram.Controls)
            {
                HotelDiagramPanel panel = control as HotelDiagramPanel;
                if (panel != null)
                {
                    panel.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Awaits ClearIdentifySlot on each hotel panel in turn, one after another rather than in
        /// parallel. The settings popup calls this before marking a new slot and again when it
        /// closes.
        /// </summary>
        public async System.Threading.Tasks.Task ClearConfiguration()
        {
            foreach (Control control in panelDiagram.Controls)
            {
                HotelDiagramPanel panel = control as HotelDiagramPanel;
                if (panel != null)
                {
                    await panel.ClearIdentifySlot();
                }
            }
        }

        /// <summary>
        /// Passes the selection to the first panel whose Hotel equals the given hotel, then stops.
        /// If no panel matches, nothing happens.
        /// </summary>
        public void SelectHotel(Hotel hotel, string serialNumber, int slot)
        {
            foreach (Control control in panelDiagram.Controls)
            {
                HotelDiagramPanel panel = control as HotelDiagramPanel;
                if (panel != null && panel.Hotel.Equals(hotel))
                {
                    panel.SelectSlot(serialNumber, slot);
                    return;
                }
            }
        }

        /// <summary>
        /// Scrolls panelDiagram so the first panel for the hotel is in view. If no panel matches,
        /// nothing scrolls.
        /// </summary>
        public void EnsureHotelVisible(Hotel hotel)
        {
            foreach (Control clientPanel in panelDiagram.Controls)
            {
                HotelDiagramPanel panel = clientPanel as HotelDiagramPanel;
                if (panel != null && panel.Hotel.Equals(hotel))
                {
                    panelDiagram.ScrollControlIntoView(clientPanel);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows or hides the collapse button in the header. The designer starts it hidden, so an
        /// owner must set this to true to offer collapsing.
        /// </summary>
        public bool ShowCollapseButton
        {
            get
            {
                return imageButtonCollapse.Visible;
            }
            set
            {
                imageButtonCollapse.Visible = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the header collapse button is clicked. This control only forwards the click
        /// and does no collapsing itself.
        /// </summary>
        public event EventHandler CollapseButtonClick;

        /// <summary>
        /// Closes any open popup by clicking its close button in code, so the same handler as a
        /// user click removes it from panelDiagram and sets its field to null. Closing the settings
        /// popup this way also clears the identified slots.
        /// </summary>
        public void HideHotelPopup()
        {
            if (settingsPanel != null)
            {
                settingsPanel.CloseButton.PerformClick();
            }
            if (networkPanel != null)
            {
                networkPanel.CloseButton.PerformClick();
            }
            if (passwordPanel != null)
            {
                passwordPanel.CloseButton.PerformClick();
            }
            if (serversPanel != null)
            {
                serversPanel.CloseButton.PerformClick();
            }
        }

        protected virtual void OnCollapseButtonClick(EventArgs e)
        {
            CollapseButtonClick?.Invoke(this, e);
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Keeps the header label in step with renames of the current layout. The handler is
        /// removed when the layout is replaced.
        /// </summary>
        private void Layout_NameChanged(object sender, EventArgs e)
        {
            labelDiagramName.Text = layout.Name;
        }

        /// <summary>
        /// A drag starts on a move button. The control dragged is the button's parent, whether a
        /// hotel panel or a popup, and it is brought to the front so it is not hidden behind other
        /// panels while moving.
        /// </summary>
        private void draggingControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Ensure control visible during drag
            draggingControl = ((ToolButton)sender).Parent;
            draggingControl.BringToFront();

            previousLocation = e.Location;

            Cursor = Cursors.Hand;
        }
        private void draggingControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Check control drag in progress
            if ((draggingControl == null) || (draggingControl != ((ToolButton)sender).Parent))
            {
                return;
            }

            // Update location on move
            Point location = draggingControl.Location;
            // AutoScrollPosition is zero or negative when panelDiagram is scrolled, so subtracting
            // it turns the on-screen location into a position within the scrolled content. For
            // example, when scrolled down 100 pixels, Y is -100, so a panel drawn at Y 20 is at
            // content Y 120.
            location.Offset(-panelDiagram.AutoScrollPosition.X, -panelDiagram.AutoScrollPosition.Y);

            // The mouse position is relative to the move button, which moves with its parent. Its
            // difference from the MouseDown position is how far the parent must shift to keep the
            // same point under the cursor.
            location.Offset(e.X - previousLocation.X, e.Y - previousLocation.Y);

            // Snapping is done in content coordinates, so the grid stays fixed to the diagram
            // rather than to the visible area while scrolled.
            if (Properties.UserSettings.Default.SnapToGrid)
            {
                location = SnapToGrid(location);
            }
            // Converts back to on-screen coordinates, which is what Control.Location expects
            // inside a scrolled panel.
            location.Offset(panelDiagram.AutoScrollPosition.X, panelDiagram.AutoScrollPosition.Y);

            draggingControl.Location = location;
        }
        private void draggingControl_MouseUp(object sender, MouseEventArgs e)
        {
            // End control drag
            HotelDiagramPanel clientPanel = ((ToolButton)sender).Parent as HotelDiagramPanel;
            // Only hotel panels store their position: the location in content coordinates is
            // written to the hotel and settings are saved, so a reload places the panel where it
            // was dropped. Dragged popups are moved but their position is not kept.
            if (clientPanel != null)
            {
                Point location = draggingControl.Location;
                location.Offset(-panelDiagram.AutoScrollPosition.X, -panelDiagram.AutoScrollPosition.Y);

                clientPanel.Hotel.Position = location;
                Properties.UserSettings.SaveSettings();
            }
            draggingControl = null;

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Asks for an address, then creates a hotel placed at the centre of the visible diagram,
        /// adds it to the layout, saves settings and shows its panel. Any exception is shown to the
        /// user.
        /// </summary>
        private void imageButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddHotelDialog dialog = new AddHotelDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    IPAddress ipAddress = dialog.Selection;

                    // Calculate position for new hotel; not very exact for small windows, but locations can be changed later
                    HotelDiagramPanel tempPanel = new HotelDiagramPanel();
                    // The temporary panel is built only to read a hotel panel's default size, and
                    // is then closed. With panelDiagram at 352 by 235 and a panel of 200 by 100,
                    // the position is ((352-200)/2, (235-100)/2) = (76, 67). If the panel is
                    // larger than the diagram, the coordinates go negative.
                    Point point = new System.Drawing.Point((panelDiagram.Size.Width - tempPanel.Size.Width) / 2, (panelDiagram.Size.Height - tempPanel.Size.Height) / 2);

                    tempPanel.Close();

                    Hotel hotel = new Hotel(ipAddress.ToString(), point);

                    // Add to layout
                    LayoutDiagram.Hotels.Add(hotel);
                    Properties.UserSettings.SaveSettings();

                    ShowHotel(hotel);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Close handler for the settings popup. It clears the identified slot on every hotel panel
        /// before removing the popup, so no slot stays marked once the popup is gone.
        /// </summary>
        private async void settingsPopup_Done(object sender, EventArgs e)
        {
            await ClearConfiguration();
            panelDiagram.Controls.Remove(settingsPanel);

            settingsPanel = null;
        }
        /// <summary>
        /// Writes the popup's connection and company card details for its slot to the hotel on port
        /// 4616, logging in with the stored password. On success the hotel panel is refreshed and
        /// the popup closes through its close button, which also runs settingsPopup_Done. The
        /// Client is disposed on both paths.
        /// </summary>
        private async void settingsPanel_Done(Hotel hotel, HotelDiagramPanel panel)
        {
            // Update related hotel
            using (new Hourglass())
            {
                using (Client client = new Client())
                {
                    try
                    {
                        // Store related information
                        await client.ConnectAsync(IPAddress.Parse(hotel.IPAddress), 4616);
                        // A failed connection or login is shown and the popup stays open with the
                        // user's changes, so Done can be tried again.
                        if (client.Login(hotel.Password))
                        {
                            client.SetConnectionDetail(settingsPanel.SerialNumber, settingsPanel.Slot, settingsPanel.ConnectionDetail);
                            client.SetCompanyCardDetail(settingsPanel.SerialNumber, settingsPanel.Slot, settingsPanel.CompanyCardDetail);
                        }
                        else
                        {
                            // A refused login is turned into an exception so it takes the same
                            // log-and-show path as a connection error.
                            throw new DigiCardHotelException(Properties.Resources.digiCardHotelPasswordProtected);
                        }
                        panel.Refresh();
                    }
                    catch (Exception ex)
                    {
                        // Log information
                        Log.WriteException(ex);
                        ExceptionHelper.ShowException(ex);
                        return;
                    }
                }

                // Close panel
                settingsPanel.CloseButton.PerformClick();
            }
        }

        /// <summary>
        /// Opens the slot settings popup for the clicked slot. Other popups are closed first, the
        /// popup is created centred if needed, all selections and identified slots are cleared, and
        /// then the clicked slot is marked on its panel. The popup's hotel, panel, serial number
        /// and slot are set before the device is read, so Done writes to this slot even if the read
        /// fails.
        /// </summary>
        private async void panel_SlotClick(Hotel hotel, HotelDiagramPanel panel, SlotClickEventArgs e)
        {
            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            // Close other panels
            if ((networkPanel != null) || (passwordPanel != null) || (serversPanel != null))
            {
                HideHotelPopup();
            }
            if (settingsPanel == null)
            {
                // Create on demand
                settingsPanel = new CardSlotSettingsPanel();
                settingsPanel.Font = fontHotel;
                settingsPanel.Location = new Point((panelDiagram.Size.Width - settingsPanel.Size.Width) / 2, (panelDiagram.Size.Height - settingsPanel.Size.Height) / 2);
                settingsPanel.CloseButton.Click += settingsPopup_Done;
                settingsPanel.Done += delegate { settingsPanel_Done(popupHotel, popupHotelPanel); };
                settingsPanel.MoveButton.MouseDown += draggingControl_MouseDown;
                settingsPanel.MoveButton.MouseMove += draggingControl_MouseMove;
                settingsPanel.MoveButton.MouseUp += draggingControl_MouseUp;

                panelDiagram.Controls.Add(settingsPanel);
                settingsPanel.BringToFront();
            }

            // Show hourglass during async connection
            using (new Hourglass())
            {
                ClearSelection();
                await ClearConfiguration();

                await panel.SetIdentifySlot(e.SerialNumber, e.Slot);

                // Populate from stored settings
                popupHotel = hotel;
                popupHotelPanel = panel;
                settingsPanel.SerialNumber = e.SerialNumber;
                settingsPanel.Slot = e.Slot;
                // The title is the hotel's address, a dash, then the slot index from the event.
                settingsPanel.Title = string.Format("{0} - {1}", hotel.IPAddress, e.Index);
                settingsPanel.IsServerListLimited = panel.IsServerListLimited;

                // Get related information
                using (Client client = new Client())
                {
                    // Connection and read failures are only logged, not shown, and the popup stays
                    // open with whatever it held before. A refused login also leaves the fields
                    // unread.
                    try
                    {
                        // Get related information
                        await client.ConnectAsync(IPAddress.Parse(hotel.IPAddress), 4616);
                        if (client.Login(hotel.Password))
                        {
                            // The server list is fetched only when the panel reports a limited
                            // server list; otherwise the popup's Servers value is left untouched.
                            if (panel.IsServerListLimited)
                            {
                                settingsPanel.Servers = client.GetServers();
                            }
                            settingsPanel.ConnectionDetail = client.GetConnectionDetail(e.SerialNumber, e.Slot);
                            settingsPanel.CompanyCardDetail = client.GetCompanyCardDetail(e.SerialNumber, e.Slot);

                            settingsPanel.Invalidate();
                            settingsPanel.Focus();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Log information
                        Log.WriteException(ex);
                    }
                }
            }
            isPopupOpening = false;
        }

        /// <summary>
        /// Close and Done for the network popup do the same thing: they remove the popup and reset
        /// the field, and nothing is written back.
        /// </summary>
        private void networkPopup_Done(object sender, EventArgs e)
        {
            panelDiagram.Controls.Remove(networkPanel);

            networkPanel = null;
        }
        private void networkPanel_Done(object sender, EventArgs e)
        {
            panelDiagram.Controls.Remove(networkPanel);

            networkPanel = null;
        }
        /// <summary>
        /// Opens the network popup for a hotel. If the panel has recorded a network error, that
        /// error is shown instead and no popup opens.
        /// </summary>
        private void networkClick(Hotel hotel, HotelDiagramPanel panel)
        {
            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            if (panel.NetworkException != null)
            {
                ExceptionHelper.ShowException(panel.NetworkException);
                isPopupOpening = false;
                return;
            }

            // Do before creation to ensure positioned properly
            if ((settingsPanel != null) || (passwordPanel != null) || (serversPanel != null))
            {
                HideHotelPopup();
            }
            if (networkPanel == null)
            {
                // Create on demand
                networkPanel = new NetworkPopupPanel();
                networkPanel.Font = fontHotel;
                networkPanel.Location = new Point((panelDiagram.Size.Width - networkPanel.Size.Width) / 2, (panelDiagram.Size.Height - networkPanel.Size.Height) / 2);
                networkPanel.CloseButton.Click += networkPopup_Done;
                networkPanel.Done += networkPanel_Done;
                networkPanel.MoveButton.MouseDown += draggingControl_MouseDown;
                networkPanel.MoveButton.MouseMove += draggingControl_MouseMove;
                networkPanel.MoveButton.MouseUp += draggingControl_MouseUp;

                panelDiagram.Controls.Add(networkPanel);
                networkPanel.BringToFront();
            }

            using (new Hourglass())
            {
                // Ensure no old slot information
                ClearSelection();

                // Populate relevant information
                networkPanel.Title = "";
                // The popup is filled from the address and from the panel's cached device
                // information. Nothing is read from the hotel here.
                networkPanel.IPAddress = IPAddress.Parse(hotel.IPAddress);
                networkPanel.DeviceInfo = panel.DeviceInfo;
                networkPanel.Focus();
            }
            isPopupOpening = false;
        }
        private void passwordPopup_Done(object sender, EventArgs e)
        {
            panelDiagram.Controls.Remove(passwordPanel);

            passwordPanel = null;
        }
        /// <summary>
        /// Stores the popup's value as the hotel's password and saves settings so it persists. Then
        /// it refreshes the panel and removes the popup.
        /// </summary>
        private void passwordPanel_Done(Hotel hotel, HotelDiagramPanel panel)
        {
            hotel.Password = passwordPanel.Value;
            Properties.UserSettings.SaveSettings();
            panel.Refresh();

            panelDiagram.Controls.Remove(passwordPanel);

            passwordPanel = null;
        }
        /// <summary>
        /// Opens the password popup with the hotel's current password and any password error the
        /// panel recorded. It records the hotel and panel for the Done handler.
        /// </summary>
        private void passwordClick(Hotel hotel, HotelDiagramPanel panel)
        {
            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            // Do before creation to ensure positioned properly
            if ((settingsPanel != null) || (networkPanel != null) || (serversPanel != null))
            {
                HideHotelPopup();
            }
            if (passwordPanel == null)
            {
                // Create on demand
                passwordPanel = new PasswordPopupPanel();
                passwordPanel.Font = fontHotel;
                passwordPanel.Location = new Point((panelDiagram.Size.Width - passwordPanel.Size.Width) / 2, (panelDiagram.Size.Height - passwordPanel.Size.Height) / 2);
                passwordPanel.CloseButton.Click += passwordPopup_Done;
                passwordPanel.Done += delegate { passwordPanel_Done(popupHotel, popupHotelPanel); };
                passwordPanel.MoveButton.MouseDown += draggingControl_MouseDown;
                passwordPanel.MoveButton.MouseMove += draggingControl_MouseMove;
                passwordPanel.MoveButton.MouseUp += draggingControl_MouseUp;

                panelDiagram.Controls.Add(passwordPanel);
                passwordPanel.BringToFront();
            }

            using (new Hourglass())
            {
                ClearSelection();
                popupHotel = hotel;
                popupHotelPanel = panel;
                passwordPanel.Title = hotel.IPAddress;
                passwordPanel.PasswordException = panel.PasswordException;
                passwordPanel.Value = hotel.Password;
                passwordPanel.Focus();
            }
            isPopupOpening = false;
        }
        private void serversPopup_Done(object sender, EventArgs e)
        {
            panelDiagram.Controls.Remove(serversPanel);

            serversPanel = null;
        }
        /// <summary>
        /// Awaits the panel sending the edited server list before it refreshes the panel and
        /// removes the popup. If SetServers throws, the later steps do not run.
        /// </summary>
        private async void serversPanel_Done(HotelDiagramPanel panel)
        {
            // Save to server
            await panel.SetServers(serversPanel.Servers);
            panel.Refresh();

            panelDiagram.Controls.Remove(serversPanel);

            serversPanel = null;
        }
        /// <summary>
        /// Opens the servers popup only when the panel has a server list; otherwise the click just
        /// sets and clears the re-entry flag. Only popupHotelPanel is recorded, because Done needs
        /// only the panel.
        /// </summary>
        private void serversClick(Hotel hotel, HotelDiagramPanel panel)
        {
            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            if (panel.GetServers() != null)
            {
                // Do before creation to ensure positioned properly
                if ((settingsPanel != null) || (networkPanel != null) || (passwordPanel != null))
                {
                    HideHotelPopup();
                }
                if (serversPanel == null)
                {
                    // Create on demand
                    serversPanel = new ServersPopupPanel();
                    serversPanel.Font = fontHotel;
                    serversPanel.Location = new Point((panelDiagram.Size.Width - serversPanel.Size.Width) / 2, (panelDiagram.Size.Height - serversPanel.Size.Height) / 2);
                    serversPanel.CloseButton.Click += serversPopup_Done;
                    serversPanel.Done += delegate { serversPanel_Done(popupHotelPanel); };
                    serversPanel.MoveButton.MouseDown += draggingControl_MouseDown;
                    serversPanel.MoveButton.MouseMove += draggingControl_MouseMove;
                    serversPanel.MoveButton.MouseUp += draggingControl_MouseUp;

                    panelDiagram.Controls.Add(serversPanel);
                    serversPanel.BringToFront();
                }

                using (new Hourglass())
                {
                    ClearSelection();

                    popupHotelPanel = panel;
                    serversPanel.Title = hotel.IPAddress;
                    serversPanel.Servers = panel.GetServers();
                    serversPanel.Focus();
                }
            }
            isPopupOpening = false;
        }

        /// <summary>
        /// Exports the hotel's slot settings as indented JSON. Nothing happens until the panel has
        /// device information, because the suggested file name needs its serial number.
        /// </summary>
        private async void exportSettingsButton_Click(HotelDiagramPanel panel)
        {
            // Check details
            if (panel.DeviceInfo == null)
            {
                return;
            }

            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            // Configure dialog default output filename
            saveFileDialog.FileName = "Hotel " + panel.DeviceInfo.SerialNumber + ".settings.json";
            // For serial number 1234 the suggested name is "Hotel 1234.settings.json", in the
            // user's Documents folder.
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Write JSON file with slot settings
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (new Hourglass())
                {
                    JsonSerializer serializer = new JsonSerializer() { Formatting = Formatting.Indented };
                    using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName))
                    {
                        serializer.Serialize(writer, await panel.GetSlotSettings());
                    }
                }
            }
            isPopupOpening = false;
        }

        /// <summary>
        /// Imports slot settings from a JSON file into the hotel after two checks: the file must
        /// not hold more slots than the panel has, and the user must confirm at a prompt that shows
        /// the serial number stored in the file. Settings for fewer slots are accepted.
        /// </summary>
        private async void importSettingsButton_Click(HotelDiagramPanel panel)
        {
            // Check details
            if (panel.DeviceInfo == null)
            {
                return;
            }

            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            // Configure dialog default input filename
            openFileDialog.FileName = "";
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Read JSON slot settings from file
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Show hourglass during async
                SlotSettings settings;
                using (new Hourglass())
                {
                    // A file that cannot be read as slot settings, or an empty one, is shown as an
                    // error and nothing is written.
                    try
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        using (JsonTextReader reader = new JsonTextReader(new StreamReader(openFileDialog.FileName)))
                        {
                            // Deserialize gives null for an empty file. The throw sends that case
                            // through the same error display as unreadable JSON.
                            settings = serializer.Deserialize<SlotSettings>(reader) ?? throw new InvalidDataException(Properties.Resources.ImportSettingsFailure);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.ShowException(ex);
                        isPopupOpening = false;
                        return;
                    }
                }

                // Offer user opportunity to abort incorrect file selection
                if (settings.SlotCount > panel.SlotCount)
                {
                    // For example, a file from an 8-slot hotel is refused for a 4-slot hotel,
                    // while a 4-slot file for an 8-slot hotel goes on to the prompt.
                    WarningBox.Show(this, Properties.Resources.ImportSettingsFailure, Properties.Resources.ImportSettingsSlotCount, ApplicationInfo.Title);
                    isPopupOpening = false;
                    return;
                }
                ContinuePromptBox promptBox = new ContinuePromptBox(this, Properties.Resources.ImportSettingsInstruction, string.Format(Properties.Resources.ImportSettingsText, settings.SerialNumber), Properties.Resources.ImportSettingsContinue, null, TaskDialogStandardIcon.Warning, ApplicationInfo.Title);
                if (promptBox.Show() == ContinuePromptBoxResult.Cancel)
                {
                    isPopupOpening = false;
                    return;
                }

                // Show hourglass during async
                using (new Hourglass())
                {
                    // Update related hotel
                    try
                    {
                        // If the write fails, the error is shown and the completion message is
                        // skipped.
                        await panel.SetSlotSettings(settings);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.ShowException(ex);
                        isPopupOpening = false;
                        return;
                    }

                    panel.Refresh();
                }
                InformationBox.Show(this, Properties.Resources.ImportSettingsComplete, Properties.Resources.ImportSettingsSummary, ApplicationInfo.Title);
            }
            isPopupOpening = false;
        }

        /// <summary>
        /// Handles the firmware button in one of three ways. It shows the panel's recorded firmware
        /// error, or offers the update the panel already found, or, when there is neither, lets the
        /// user pick a firmware file. An upgrade runs through FirmwareProgress.ShowFirmwareUpgrade,
        /// after which the form is closed and the panel refreshed.
        /// </summary>
        private void firmwareUpgradeButton_Click(Hotel hotel, HotelDiagramPanel panel)
        {
            // Check for re-entry
            if (isPopupOpening)
            {
                return;
            }
            isPopupOpening = true;

            if (panel.FirmwareException != null)
            {
                ExceptionHelper.ShowExceptionInfo(panel.FirmwareException);
            }
            else if (panel.FirmwareUpdateVersion != null)
            {
                string message = string.Format(Properties.Resources.FirmwareUpgrade, panel.FirmwareUpdateVersion.ToString());
                if (QuestionBox.Show(this, message, Properties.Resources.FirmwareUpgradeInstall, ApplicationInfo.Title) == DialogResult.Yes)
                {
                    FirmwareProgress firmware = new FirmwareProgress(hotel, panel.FirmwareUpdateFilename);
                    firmware.ShowFirmwareUpgrade();
                    firmware.Close();

                    panel.Refresh();
                }
            }
            else
            {
                // Prompt user for new firmware version
                if (openFirmwareFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Check selected file
                    DeviceFile file = new DeviceFile(openFirmwareFileDialog.FileName);
                    // The chosen file is opened as a DeviceFile and rejected with a warning unless
                    // its type is firmware, so any other file never reaches the upgrade.
                    if (file.Type != Types.Firmware)
                    {
                        WarningBox.Show(this, Properties.Resources.FirmwareChangeTitle, Properties.Resources.FirmwareFileNotRecognised, ApplicationInfo.Title);
                    }
                    else
                    {
                        FirmwareProgress firmware = new FirmwareProgress(hotel, openFirmwareFileDialog.FileName);
                        firmware.ShowFirmwareUpgrade();
                        firmware.Close();

                        panel.Refresh();
                    }
                }
            }
            isPopupOpening = false;
        }

        /// <summary>
        /// Forwards to OnCollapseButtonClick, so a subclass can override how the event is raised.
        /// </summary>
        private void imageButtonCollapse_Click(object sender, EventArgs e)
        {
            OnCollapseButtonClick(EventArgs.Empty);
        }

        #endregion
        #region Support Functions

        /// <summary>
        /// Builds one hotel panel at the hotel's stored position and wires all its actions to this
        /// control. The delegates capture this hotel and panel, so each panel's buttons act on
        /// their own hotel. Deleting removes the hotel from the layout and saves settings before it
        /// closes and removes the panel.
        /// </summary>
        private void ShowHotel(Hotel hotel)
        {
            HotelDiagramPanel panel = new HotelDiagramPanel() { Hotel = hotel, Font = fontHotel, Location = hotel.Position };

            panel.DeleteButton.Click += delegate (object sender, EventArgs e)
            {
                // Remove from hotel
                LayoutDiagram.Hotels.Remove(hotel);
                Properties.UserSettings.SaveSettings();

                // Remove from diagram
                panel.Close();
                panelDiagram.Controls.Remove(panel);
            };

            panel.MoveButton.MouseDown += draggingControl_MouseDown;
            panel.MoveButton.MouseMove += draggingControl_MouseMove;
            panel.MoveButton.MouseUp += draggingControl_MouseUp;

            panel.NetworkButton.Click += delegate (object sender, EventArgs e) { networkClick(hotel, panel); };
            panel.PasswordButton.Click += delegate (object sender, EventArgs e) { passwordClick(hotel, panel); };
            panel.ServersButton.Click += delegate (object sender, EventArgs e) { serversClick(hotel, panel); };
            panel.ExportSettingsButton.Click += delegate (object sender, EventArgs e) { exportSettingsButton_Click(panel); };
            panel.ImportSettingsButton.Click += delegate (object sender, EventArgs e) { importSettingsButton_Click(panel); };
            panel.FirmwareUpgradeButton.Click += delegate (object sender, EventArgs e) { firmwareUpgradeButton_Click(hotel, panel); };

            panel.SlotClick += delegate (object sender, SlotClickEventArgs e) { panel_SlotClick(hotel, panel, e); };

            // Clicking or resizing a panel brings it to the front, so a resized panel is not
            // hidden under its neighbours.
            panel.Click += delegate (object sender, EventArgs e) { ((Control)sender).BringToFront(); };
            panel.SizeChanged += delegate (object sender, EventArgs e) { ((Control)sender).BringToFront(); };

            panelDiagram.Controls.Add(panel);
            panel.BringToFront();
        }
        /// <summary>
        /// Rounds each coordinate to the nearest multiple of the GridSize setting. With a size of
        /// 10, (27, 34) becomes (30, 30). Math.Round rounds halves to even, so 25 becomes 20 and 35
        /// becomes 40.
        /// </summary>
        private Point SnapToGrid(Point point)
        {
            int gridSize = Properties.UserSettings.Default.GridSize;
            int x = gridSize * (int)Math.Round((float)point.X / gridSize);
            int y = gridSize * (int)Math.Round((float)point.Y / gridSize);

            return new Point(x, y);
        }

        #endregion
    }
}
