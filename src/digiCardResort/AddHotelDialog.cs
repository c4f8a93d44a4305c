/*
 * Lists devices that answer on the network and lets the user pick one to add as a hotel. The
 * Search button clears the list, starts a background task that looks up any IP typed by the user,
 * and starts one broadcast task per IPv4 address of each Ethernet or Wi-Fi adapter. Replies pass
 * through ProcessBroadcastReply and GetDeviceInfo, and reach the list only through
 * AddListViewItem, which moves the work onto the UI thread. Add checks the saved layouts for the
 * chosen IP before it sets Selection and closes the dialog with OK.
 */
using System;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using digiCardHotel;
using Tachosys.System;
using IPAddressControlLib;
using ObveRix.Utilities;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace digiCardResort
{
  public class AddHotelDialog : System.Windows.Forms.Form
  {
    // Constructors
    
    public AddHotelDialog()
    {
      InitializeComponent();
      Icon = Properties.Resources.App;
      FontHelper.UseStandardFont(Controls);
      fontBanner = new Font(labelTitle.Font, FontStyle.Bold);
      labelTitle.Font = fontBanner;
      // This is read after InitializeComponent because the grid position exists only once the
      // designer has placed the controls; CellPaint uses it to find the banner rows.
      cell = tableLayoutPanel.GetPositionFromControl(textboxIPAddress);
    }
    
    // Form overrides

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      listViewHotels.SetWindowTheme();
      // Invoke from the UI thread runs the handler at once, so a search starts as soon as the
      // dialog opens.
      Invoke(new EventHandler(buttonSearch_Click), buttonSearch, System.EventArgs.Empty);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // The hourglass field is null except while a search holds one.
      if (hourglass != null)
      {
        hourglass.Dispose();
      }

      base.OnFormClosing(e);
    }

    // Event handlers

    private void buttonAdd_Click(object sender, EventArgs e)
    {
      // Nothing happens when no row is selected, and a double-click with an empty list also ends
      // here.
      if (listViewHotels.SelectedItems.Count != 0)
      {
        System.Net.IPAddress ipAddress = ((ListViewHotelInfoItem)listViewHotels.SelectedItems[0]).IPAddress;

        foreach (digiCardResort.Layout layout in Properties.UserSettings.Default.Layouts)
        {
          foreach (digiCardResort.Hotel hotel in layout.Hotels)
          {
            // Hotels are matched by the IP address string, so two spellings of the same address
            // would not match.
            if (hotel.IPAddress.Equals(ipAddress.ToString()) == true)
            {
              if (layout.Name.Equals(Properties.Settings.Default.CurrentLayoutName) == true)
              {
                WarningBox.Show(this, Properties.Resources.LayoutAlreadyIncludesHotelInstruction, string.Format(Properties.Resources.LayoutAlreadyIncludesHotelText1, layout.Name, hotel.IPAddress) + "\r\n" + Properties.Resources.LayoutAlreadyIncludesHotelText2, ApplicationInfo.Title);
                return;
              }

              // The break below leaves only the inner loop, so a hotel that sits in several other
              // layouts prompts once per layout, and a later match in the current layout still
              // aborts.
              ContinuePromptBox continuePromptBox = new ContinuePromptBox(this, Properties.Resources.LayoutAlreadyIncludesHotelInstruction, string.Format(Properties.Resources.LayoutAlreadyIncludesHotelText1, layout.Name, hotel.IPAddress) + "\r\n" + Properties.Resources.LayoutAlreadyIncludesHotelText2, Properties.Resources.HotelAlreadyUsedOnLayoutContinue, null, Microsoft.WindowsAPICodePack.Dialogs.TaskDialogStandardIcon.Warning, ApplicationInfo.Title);
              if (continuePromptBox.Show() == ContinuePromptBoxResult.Cancel)
              {
                return;
              }
              break;
            }
          }
        }

        // Selection is set only here, just before OK, so callers read it after a successful close.
        Selection = ipAddress;
        DialogResult = DialogResult.OK;
      }
    }

    private void buttonSearch_Click(object sender, EventArgs e)
    {
      hourglass = new Hourglass();

      buttonSearch.Enabled = false;
      listViewHotels.Items.Clear();

      try
      {
        // Manually specified IP
        Task.Run(async () =>
        {
          try
          {
            IPAddress ipAddress = new IPAddress(textboxIPAddress.GetAddressBytes());
            if (ipAddress.Equals(IPAddress.Any) == true) { return; }

            DeviceInfo deviceInfo = await GetDeviceInfo(ipAddress);
            if (deviceInfo != null)
            {
              AddListViewItem(new ListViewHotelInfoItem(ipAddress, deviceInfo));
            }
          }
          catch { }
        });

        // Broadcasts
        int waitTimeout = 5000;
        // The ASCII payload is sent unchanged to every interface's broadcast address on port 4978.
        byte[] broadcastData = Encoding.ASCII.GetBytes("digiHI");

        foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
        {
          if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
              networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
          {
            // Broadcasts
            if (networkInterface.Supports(NetworkInterfaceComponent.IPv4) == true)
            {
              try
              {
                foreach (UnicastIPAddressInformation unicastAddress in networkInterface.GetIPProperties().UnicastAddresses)
                {
                  if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                  {
                    // Broadcasts
                    Task.Run(async () => {
                      using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                      socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                      socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, waitTimeout);
                      // Binding to one local address with port 0 lets the OS pick a free port, and
                      // it sends this broadcast through that address's interface, so each adapter
                      // is probed separately.
                      socket.Bind(new IPEndPoint(unicastAddress.Address, 0));

                      UdpClient udpClient = new UdpClient();
                      udpClient.Client = socket;
                      await udpClient.SendAsync(broadcastData, broadcastData.Length, new IPEndPoint(IPAddress.Broadcast, 4978));
                      // The loop collects replies until none arrives within waitTimeout (5000 ms)
                      // or a receive throws. Each reply is handed to its own task so that a slow
                      // device lookup does not delay the next receive.
                      while (true)
                      {
                        try
                        {
                          Task<UdpReceiveResult> task = udpClient.ReceiveAsync();
                          task.Wait(waitTimeout);
                          if (task.IsCompleted == true)
                          {
                            // The task variable is declared inside the loop, so each closure keeps
                            // its own reply.
                            Task.Run(async () =>
                            {
                              await ProcessBroadcastReply(task.Result);
                            });
                          }
                          else { break; }
                        }
                        catch
                        {
                          break;
                        }
                      }

                      socket.Close();
                    });
                  }
                }
              }
              catch (System.Exception) { }
            }
          }
        }

        // The handler returns after this short pause while the broadcast tasks keep running, and
        // results keep arriving in the list afterwards.
        System.Threading.Thread.Sleep(500);
      }
      catch (Exception ex)
      {
        ExceptionHelper.ShowException(ex);
      }
      finally
      {
        hourglass.Dispose();
        hourglass = null;

        buttonSearch.Enabled = true;
      }
    }

    private void checkBoxHide_CheckedChanged(object sender, EventArgs e)
    {
      // The search reruns because the filter in ProcessBroadcastReply reads the check box only
      // when a reply arrives.
      Invoke(new EventHandler(buttonSearch_Click), buttonSearch, System.EventArgs.Empty);
    }

    private void listViewHotels_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // The cast assumes the sorter was set by AutoSizeColumns or by this handler.
      ListViewHotelInfoItemComparer listViewHotelInfoItemComparer = (ListViewHotelInfoItemComparer)listViewHotels.ListViewItemSorter;
      // Columns other than the three named ones fall back to sorting by IP address.
      ListViewHotelInfoItem.SortBy sortBy = ListViewHotelInfoItem.SortBy.IPAddress;

      if (listViewHotels.Columns[e.Column] == columnHeaderIPAddress) { sortBy = ListViewHotelInfoItem.SortBy.IPAddress; }
      if (listViewHotels.Columns[e.Column] == columnHeaderMACAddress) { sortBy = ListViewHotelInfoItem.SortBy.MACAddress; }
      if (listViewHotels.Columns[e.Column] == columnHeaderSerialNumber) { sortBy = ListViewHotelInfoItem.SortBy.SerialNumber; }

      if (listViewHotelInfoItemComparer.SortBy == sortBy)
      {
        // A click on the current sort column flips the order by negation, which relies on the two
        // SortOrder values being negatives of each other.
        listViewHotelInfoItemComparer.SortOrder = (ListViewHotelInfoItem.SortOrder)((int)listViewHotelInfoItemComparer.SortOrder * -1);
        listViewHotels.Sort();
      }
      else
      {
        // A click on another column gets a fresh comparer, and assigning ListViewItemSorter makes
        // the ListView sort at once.
        listViewHotelInfoItemComparer = new ListViewHotelInfoItemComparer(sortBy);
        listViewHotels.ListViewItemSorter = listViewHotelInfoItemComparer;
      }

      DisplaySortIcon(listViewHotelInfoItemComparer);
    }

    private void listViewHotels_Enter(object sender, EventArgs e)
    {
      if (listViewHotels.Items.Count != 0)
      {
        AcceptButton = buttonAdd;
      }
    }

    private void listViewHotels_Leave(object sender, EventArgs e)
    {
      AcceptButton = buttonAdd;
    }

    private void listViewHotels_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      
      // Determine if clicked on an item

      if (e.Button == MouseButtons.Left)
      {
        if (listViewHotels.GetItemAt(e.X, e.Y) != null)
        {
          // Only a left double-click on an actual row triggers Add, and it takes the same
          // duplicate checks as the button.
          Invoke(new EventHandler(buttonAdd_Click), buttonAdd, System.EventArgs.Empty);
        }
      }
    }

    private void listViewHotels_SelectedIndexChanged(object sender, EventArgs e)
    {
      buttonAdd.Enabled = listViewHotels.SelectedItems.Count > 0;

      if (buttonAdd.Enabled == true)
      {
        AcceptButton = buttonAdd;
      }
    }

    /// <summary>
    /// Every row above the IP address row is painted white as a banner. The row just above it gets
    /// a dark line and then a light line to form an etched divider. For example, the address
    /// control sits in row 8, so rows 0 to 7 are white and row 7 carries the divider.
    /// </summary>
    private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
    {
      if (e.Row <= cell.Row - 1)
      {
        e.Graphics.FillRectangle(Brushes.White, e.CellBounds);
      }

      if (e.Row == cell.Row - 1)
      {
        e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Left, e.CellBounds.Bottom - 2, e.CellBounds.Right, e.CellBounds.Bottom - 2);
        e.Graphics.DrawLine(SystemPens.ControlLightLight, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
      }
    }

    private void textboxIPAddress_Enter(object sender, EventArgs e)
    {
      // While the address box has focus, the Enter key runs Search.
      AcceptButton = buttonSearch;
    }

    private void textboxIPAddress_Leave(object sender, EventArgs e)
    {
      AcceptButton = null;
    }

    private void textboxIPAddress_KeyDown(object sender, KeyEventArgs e)
    {
      if (Clipboard.ContainsText() == true)
      {
        // Ctrl+V and Shift+Insert are both caught because the control would otherwise paste the
        // text into a single field.
        if ((e.Control == true && e.KeyCode == Keys.V) || (e.Shift == true && e.KeyCode == Keys.Insert))
        {
          // Parse the clipboard. The value must be an IPv4 (four byte IP) value.

          IPAddress ip;
          if (IPAddress.TryParse(Clipboard.GetText(), out ip) == true)
          {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
              // A whole IPv4 address fills all four fields at once, and focus moves to the last
              // field, index 3. Text that is IPv6 or does not parse falls through to the control's
              // default handling.
              textboxIPAddress.SetAddressBytes(ip.GetAddressBytes());
              textboxIPAddress.SetFieldFocus(3);

              // We've fully handled this keypress so manually set the
              // Handled and SuppressKeyPress properties to true.
              
              e.Handled = e.SuppressKeyPress = true;
            }
          }
        }
      }
    }

    // Private methods

    private string GetSerialNumber(byte[] data)
    {
      // Each byte is written in decimal with no separator, so bytes {1, 23, 0} give "1230" and the
      // result's length varies with the byte values.
      StringBuilder serialNumber = new StringBuilder("");
      foreach (byte b in data)
      {
        serialNumber.Append(b.ToString());
      }
      return serialNumber.ToString();
    }

    private async Task ProcessBroadcastReply(UdpReceiveResult received)
    {
      try
      {
        // Get details from the hotel

        IPAddress ipAddress = received.RemoteEndPoint.Address;

        // With the box checked, any IP that already appears in any layout is dropped silently.
        if (checkBoxHide.Checked == true)
        {
          // Filter broadcasts by removing any hotels already added to the layout

          foreach (Layout layout in Properties.UserSettings.Default.Layouts)
          {
            foreach (Hotel hotel in layout.Hotels)
            {
              if (hotel.IPAddress.Equals(ipAddress.ToString()) == true)
              {
                return;
              }
            }
          }
        }

        // The MAC address and serial number come from fixed slices of the raw reply and are used
        // only when the device does not answer GetDeviceInfo.
        MACAddress macAddress = new MACAddress(ByteArray.Subbyte(received.Buffer, 0, 6));
        string serialNumber = GetSerialNumber(ByteArray.Subbyte(received.Buffer, 10, 8));

        // Create a client, and connect

        DeviceInfo deviceInfo = await GetDeviceInfo(ipAddress);
        if (deviceInfo != null)
        {
          AddListViewItem(new ListViewHotelInfoItem(ipAddress, deviceInfo));
        }
        else
        {
          AddListViewItem(new ListViewHotelInfoItem(ipAddress, macAddress, serialNumber));
        }
      }
      catch { }
    }

    /// <summary>
    /// Connects to the address and returns the device's info, or null on any failure; the using
    /// block disposes the client on both paths.
    /// </summary>
    private async Task<DeviceInfo> GetDeviceInfo(IPAddress ipAddress)
    {
      using (Client client = new Client())
      {
        try
        {
          await client.ConnectAsync(ipAddress, 4616);

          return client.GetDeviceInfo();
        }
        catch (System.Exception)
        {
          // Ignore...
        }
      }

      return null;
    }

    private void AddListViewItem(ListViewHotelInfoItem item)
    {
      // Calls from background tasks are sent to the UI thread with a blocking Invoke, and the
      // recursive call then runs with InvokeRequired false.
      if (this.InvokeRequired == true)
      {
        this.Invoke(new Action(() =>
        {
          AddListViewItem(item);
        }));
      }
      else
      {
        listViewHotels.Items.Add(item);
        AutoSizeColumns();
      }
    }

    private void AutoSizeColumns()
    {
      if (listViewHotels.Items.Count > 0)
      {
        foreach (ColumnHeader columnHeader in listViewHotels.Columns)
        {
          // A width of -1 sizes the column to its longest item and -2 sizes it to its header, and
          // the larger of the two is kept. For example, content of 80 px and a header of 120 px
          // give 120.
          columnHeader.Width = -1;
          int contentSize = columnHeader.Width;
          columnHeader.Width = -2;
          int headerSize = columnHeader.Width;
          columnHeader.Width = Math.Max(contentSize, headerSize);
        }

        if (listViewHotels.ListViewItemSorter == null)
        {
          // Assigning the first sorter sorts the list, so Sort is called explicitly only when a
          // sorter already exists.
          listViewHotels.ListViewItemSorter = new ListViewHotelInfoItemComparer();
        }
        else
        {
          listViewHotels.Sort();
        }

        DisplaySortIcon((ListViewHotelInfoItemComparer)listViewHotels.ListViewItemSorter);
      }
      else
      {
        foreach (ColumnHeader columnHeader in listViewHotels.Columns)
        {
          columnHeader.Width = -2;
        }

        // On the last column, -2 stretches it to fill the rest of the list's width.
        listViewHotels.Columns[listViewHotels.Columns.Count - 1].Width = -2;
      }
    }

    private void DisplaySortIcon(ListViewHotelInfoItemComparer comparer)
    {
      // If the comparer's SortBy matches none of the three cases, the icon goes on column 0.
      int columnIndex = 0;

      if (comparer.SortBy == ListViewHotelInfoItem.SortBy.IPAddress) { columnIndex = columnHeaderIPAddress.Index; }
      else if (comparer.SortBy == ListViewHotelInfoItem.SortBy.MACAddress) { columnIndex = columnHeaderMACAddress.Index; }
      else if (comparer.SortBy == ListViewHotelInfoItem.SortBy.SerialNumber) { columnIndex = columnHeaderSerialNumber.Index; }

      SortOrder sortOrder = (comparer.SortOrder == ListViewHotelInfoItem.SortOrder.Ascending) ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
      listViewHotels.SetSortIcon(columnIndex, sortOrder);
    }

    // Properties

    public System.Net.IPAddress Selection { get; private set; }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed first; the banner font was created in the constructor and
      // belongs to this form, so it is disposed here too.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
      if (disposing)
      {
        fontBanner?.Dispose();
      }
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddHotelDialog));
      System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
      this.columnHeaderIPAddress = new System.Windows.Forms.ColumnHeader();
      System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
      System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderSerialNumber = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderMACAddress = new System.Windows.Forms.ColumnHeader();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.textboxIPAddress = new IPAddressControlLib.IPAddressControl();
      this.buttonSearch = new System.Windows.Forms.Button();
      this.labelTitle = new System.Windows.Forms.Label();
      this.listViewHotels = new System.Windows.Forms.ListView();
      this.checkBoxHide = new System.Windows.Forms.CheckBox();
      tableLayoutPanelButtons.SuspendLayout();
      this.tableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanelButtons
      // 
      resources.ApplyResources(tableLayoutPanelButtons, "tableLayoutPanelButtons");
      tableLayoutPanelButtons.Controls.Add(this.buttonAdd, 1, 0);
      tableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 0);
      tableLayoutPanelButtons.Controls.Add(this.checkBoxHide, 0, 0);
      tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
      // 
      // buttonAdd
      // 
      resources.ApplyResources(this.buttonAdd, "buttonAdd");
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel.SetColumnSpan(label1, 3);
      label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel.SetColumnSpan(label2, 3);
      label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(label3, "label3");
      label3.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel.SetColumnSpan(label3, 3);
      label3.Name = "label3";
      // 
      // label4
      // 
      resources.ApplyResources(label4, "label4");
      label4.Name = "label4";
      // 
      // columnHeader4
      // 
      resources.ApplyResources(columnHeader4, "columnHeader4");
      // 
      // columnHeader5
      // 
      resources.ApplyResources(columnHeader5, "columnHeader5");
      // 
      // columnHeaderIPAddress
      // 
      resources.ApplyResources(this.columnHeaderIPAddress, "columnHeaderIPAddress");
      // 
      // columnHeaderSerialNumber
      // 
      resources.ApplyResources(this.columnHeaderSerialNumber, "columnHeaderSerialNumber");
      // 
      // columnHeaderMACAddress
      // 
      resources.ApplyResources(this.columnHeaderMACAddress, "columnHeaderMACAddress");
      // 
      // tableLayoutPanel
      // 
      resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
      this.tableLayoutPanel.Controls.Add(label1, 0, 2);
      this.tableLayoutPanel.Controls.Add(label2, 0, 4);
      this.tableLayoutPanel.Controls.Add(label3, 0, 6);
      this.tableLayoutPanel.Controls.Add(this.textboxIPAddress, 1, 8);
      this.tableLayoutPanel.Controls.Add(label4, 0, 8);
      this.tableLayoutPanel.Controls.Add(this.buttonSearch, 2, 8);
      this.tableLayoutPanel.Controls.Add(this.labelTitle, 0, 0);
      this.tableLayoutPanel.Controls.Add(this.listViewHotels, 0, 9);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel_CellPaint);
      // 
      // textboxIPAddress
      // 
      this.textboxIPAddress.AllowInternalTab = true;
      this.textboxIPAddress.AutoHeight = true;
      this.textboxIPAddress.BackColor = System.Drawing.SystemColors.Window;
      this.textboxIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.textboxIPAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
      resources.ApplyResources(this.textboxIPAddress, "textboxIPAddress");
      this.textboxIPAddress.Name = "textboxIPAddress";
      this.textboxIPAddress.ReadOnly = false;
      this.textboxIPAddress.Enter += new System.EventHandler(this.textboxIPAddress_Enter);
      this.textboxIPAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxIPAddress_KeyDown);
      this.textboxIPAddress.Leave += new System.EventHandler(this.textboxIPAddress_Leave);
      // 
      // buttonSearch
      // 
      resources.ApplyResources(this.buttonSearch, "buttonSearch");
      this.buttonSearch.Name = "buttonSearch";
      this.buttonSearch.UseVisualStyleBackColor = true;
      this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
      // 
      // labelTitle
      // 
      resources.ApplyResources(this.labelTitle, "labelTitle");
      this.labelTitle.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel.SetColumnSpan(this.labelTitle, 3);
      this.labelTitle.Name = "labelTitle";
      // 
      // listViewHotels
      // 
      this.listViewHotels.AutoArrange = false;
      this.listViewHotels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIPAddress,
            this.columnHeaderSerialNumber,
            this.columnHeaderMACAddress,
            columnHeader4,
            columnHeader5});
      this.tableLayoutPanel.SetColumnSpan(this.listViewHotels, 3);
      resources.ApplyResources(this.listViewHotels, "listViewHotels");
      this.listViewHotels.FullRowSelect = true;
      this.listViewHotels.HideSelection = false;
      this.listViewHotels.MultiSelect = false;
      this.listViewHotels.Name = "listViewHotels";
      this.listViewHotels.UseCompatibleStateImageBehavior = false;
      this.listViewHotels.View = System.Windows.Forms.View.Details;
      this.listViewHotels.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewHotels_ColumnClick);
      this.listViewHotels.SelectedIndexChanged += new System.EventHandler(this.listViewHotels_SelectedIndexChanged);
      this.listViewHotels.Enter += new System.EventHandler(this.listViewHotels_Enter);
      this.listViewHotels.Leave += new System.EventHandler(this.listViewHotels_Leave);
      this.listViewHotels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewHotels_MouseDoubleClick);
      // 
      // checkBoxHide
      // 
      resources.ApplyResources(this.checkBoxHide, "checkBoxHide");
      this.checkBoxHide.Checked = true;
      this.checkBoxHide.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxHide.Name = "checkBoxHide";
      this.checkBoxHide.UseVisualStyleBackColor = true;
      this.checkBoxHide.CheckedChanged += new System.EventHandler(this.checkBoxHide_CheckedChanged);
      // 
      // AddHotelDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.tableLayoutPanel);
      this.Controls.Add(tableLayoutPanelButtons);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddHotelDialog";
      tableLayoutPanelButtons.ResumeLayout(false);
      tableLayoutPanelButtons.PerformLayout();
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.Button buttonCancel;
    private IPAddressControl textboxIPAddress;
    private System.Windows.Forms.Button buttonSearch;
    private System.Windows.Forms.ListView listViewHotels;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.ColumnHeader columnHeaderIPAddress;
    private System.Windows.Forms.ColumnHeader columnHeaderSerialNumber;
    private System.Windows.Forms.ColumnHeader columnHeaderMACAddress;
    private System.Windows.Forms.CheckBox checkBoxHide;

    private System.Drawing.Font fontBanner;

    /// <summary>
    /// The grid cell of the IP address box, captured once in the constructor and used by every
    /// CellPaint call.
    /// </summary>
    private TableLayoutPanelCellPosition cell;

    /// <summary>
    /// Holds the busy cursor while buttonSearch_Click runs and is nulled in its finally block.
    /// </summary>
    private Hourglass hourglass;
  }
}
