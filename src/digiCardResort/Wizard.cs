/*
 * Runs the main window: a banner with settings and about buttons, a side bar listing the user's
 * saved layouts and the company-card entries, and a workspace that shows either the selected
 * layout diagram or the search and expiry prompts, with a result list above the diagram. Layout
 * side bar items are built at run time from UserSettings.Default.Layouts and inserted into side
 * bar rows starting at row 2. Every add, rename, delete or drag-reorder edits both the row order
 * and the layouts list before settings are saved. Searches and expiry refreshes share one
 * in-progress flag and swap the result list for a spinner in workspace row 3 while CompanyCards is
 * awaited, then put the list back and size and sort its columns. Window placement, splitter height
 * and current layout name go into Properties.Settings as they change, and a one-second timer
 * started in OnLoad checks for an application upgrade at most once a day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using digiCardResort.digiCentral.Website;
using digiCardResort.Properties;
using Microsoft.WindowsAPICodePack.Dialogs;
using MRG.Controls.UI;
using ObveRix.Utilities;

namespace digiCardResort
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Windows message for a mouse button press over the window; WndProc uses it to close the
        /// layout rename editor or the hotel popup when the press lands elsewhere.
        /// </summary>
        private const int WM_MOUSEACTIVATE = 0x00000021;

        /// <summary>
        /// Created in the constructor for the title and version labels.
        /// </summary>
        private Font fontBanner;
        /// <summary>
        /// Created in the constructor and shared by the search prompts, every side bar item and the
        /// expiry control.
        /// </summary>
        private Font fontSideBar;
        /// <summary>
        /// Spinner that takes workspace row 3 in place of listViewResults while a search or refresh
        /// is awaited; it is built in the constructor but added to the table only during those
        /// calls.
        /// </summary>
        private readonly LoadingCircle loadingCircle;
        /// <summary>
        /// Created in code in place of the designer's numericUpDownPlaceholder, taking its cell and
        /// size; holds the number of months, 1 to 60, that the expiry refresh looks ahead.
        /// </summary>
        private readonly NumericUpDown numericUpDownExpiry;
        /// <summary>
        /// The user's layouts in side bar order: the layout at list index n sits at side bar row n
        /// + 2, and each add, delete, rename or reorder edits this list before
        /// UserSettings.SaveSettings.
        /// </summary>
        private List<Layout> layouts;
        /// <summary>
        /// Non-null only while a layout name is being edited; WndProc uses it to cancel the edit
        /// when the mouse is pressed outside that item.
        /// </summary>
        private SideBarLayoutItem sideBarEditLayoutItem;
        /// <summary>
        /// True only between a press and a release on panelSplitter, so plain hovering over the
        /// splitter does not resize anything.
        /// </summary>
        private bool isSplitterMoving;
        /// <summary>
        /// Shared by the search and refresh handlers, so a second request, such as Return pressed
        /// again, is ignored until the first has put the result list back.
        /// </summary>
        private bool isSearchInProgress;
        /// <summary>
        /// Stops timer ticks from overlapping while an earlier tick is still awaiting the service
        /// or showing the upgrade box.
        /// </summary>
        private bool isInSoftwareUpgrade;
        /// <summary>
        /// Side bar row where a dragged layout will land and where CellPaint draws the drop line;
        /// -1 means no drag is under way, so no row matches.
        /// </summary>
        private int dragDestinationRow = -1;
        /// <summary>
        /// Earliest UTC time for the next upgrade check; it starts from the stored setting and is
        /// moved a day ahead after every check or failure.
        /// </summary>
        private DateTime nextCheckForUpdates = ApplicationSettings.Default.NextCheckForUpdates;

        #region Main

        /// <summary>
        /// Restores the saved window placement when one exists and otherwise fills the primary
        /// working area. It then applies fonts, swaps in the expiry control, builds the layout
        /// items and clicks the saved current layout, so a diagram is showing before the form
        /// appears.
        /// </summary>
        public Wizard()
        {
            Point wizardLocation = new Point();
            Size wizardSize = new Size();
            FormWindowState wizardState = FormWindowState.Normal;
            bool fillWorkingArea = true;

            // Use home settings if available
            try
            {
                // Reading PropertyValues rather than HomeLocation tells an unsaved setting (null)
                // from a saved one; any failure in this block leaves fillWorkingArea true.
                if (Properties.Settings.Default.PropertyValues["HomeLocation"].PropertyValue != null)
                {
                    wizardLocation = Properties.Settings.Default.HomeLocation;
                    wizardSize = Properties.Settings.Default.HomeSize;
                    wizardState = Properties.Settings.Default.HomeWindowState;
                    fillWorkingArea = false;
                }
            }
            catch
            {
            }

            InitializeComponent();
            // Taken right after InitializeComponent, so the designer size becomes the smallest
            // size the user can shrink the window to.
            MinimumSize = Size;

            if (fillWorkingArea)
            {
                // Fill the primary screen's working area
                Location = Screen.PrimaryScreen.WorkingArea.Location;
                Size = Screen.PrimaryScreen.WorkingArea.Size;
            }
            else
            {
                // Ensure form can fit on a monitor
                if (SystemInformation.VirtualScreen.Contains(wizardLocation))
                {
                    Location = wizardLocation;
                }
                else
                {
                    // Only the top-left corner is tested; if it lies off every monitor, the window
                    // moves to the primary working area but keeps its saved size.
                    Location = Screen.PrimaryScreen.WorkingArea.Location;
                }

                Size = wizardSize;
                // The saved state is applied last, so a maximized window still has the saved
                // normal bounds to return to.
                WindowState = wizardState;
            }

            Icon = Properties.Resources.App;
            Text = ApplicationInfo.Title;
            FontHelper.UseStandardFont(Controls);
            // The banner uses the first family in PrivateFonts.Families at 16 points, bold.
            fontBanner = new Font(PrivateFonts.Families[0], 16, FontStyle.Bold);
            // Keeps the designer font family of sideBarItemLayouts, at 10 points.
            fontSideBar = new Font(sideBarItemLayouts.Font.FontFamily, 10);

            labelApplicationTitle.Text = ApplicationInfo.Title;
            // The minor version is padded to two digits, so version 2.5 shows as 2.05.
            labelVersion.Text = string.Format("{0}.{1:00}", ApplicationInfo.Version.Major, ApplicationInfo.Version.Minor);

            labelApplicationTitle.Font = fontBanner;
            labelVersion.Font = fontBanner;

            labelSearch.Font = fontSideBar;
            textBoxSearch.Font = fontSideBar;

            // Only the designer side bar items exist at this point; layout items added later get
            // fontSideBar in AddSideBarLayoutItem.
            foreach (Control control in tableLayoutSidePanel.Controls)
            {
                control.Font = fontSideBar;
            }

            // Minimum and Maximum are assigned before Value in the initializer because
            // NumericUpDown throws when Value is set outside its range, so a stored ExpiryPeriod
            // must lie between 1 and 60.
            numericUpDownExpiry = new NumericUpDown()
            {
                Anchor = AnchorStyles.Left,
                Font = fontSideBar,
                Minimum = 1,
                Maximum = 60,
                Size = numericUpDownPlaceholder.Size,
                Value = UserSettings.Default.ExpiryPeriod,
                ForeColor = ColorTranslator.FromHtml("#0d3d50"),
                TextAlign = HorizontalAlignment.Right,
                InterceptArrowKeys = true
            };

            // Handlers are attached after the initial Value is set, so building the control does
            // not trigger a settings save.
            numericUpDownExpiry.KeyDown += numericUpDownExpiry_KeyDown;
            numericUpDownExpiry.ValueChanged += numericUpDownExpiry_ValueChanged;

            // The placeholder only reserves a cell; its column and row are read before it is
            // removed so the new control takes the same cell.
            TableLayoutPanelCellPosition cellPosition = tableLayoutWorkspace.GetPositionFromControl(numericUpDownPlaceholder);
            tableLayoutWorkspace.Controls.Remove(numericUpDownPlaceholder);
            tableLayoutWorkspace.Controls.Add(numericUpDownExpiry, cellPosition.Column, cellPosition.Row);

            loadingCircle = new LoadingCircle()
            {
                InnerCircleRadius = 23,
                OuterCircleRadius = 24,
                NumberSpoke = 64,
                SpokeThickness = 4,
                RotationSpeed = 20,
                Color = ColorTranslator.FromHtml("#25abe0"),
                Dock = DockStyle.Fill,
                Visible = false
            };

            // LoadLayouts guarantees at least one layout, so layouts[0] below always exists.
            LoadLayouts();

            bool loaded = false;
            SideBarLayoutItem firstSideBarLayoutItem = null;

            // Looks for the item whose layout name matches the saved CurrentLayoutName and clicks
            // it, noting the item for layouts[0] as a fallback; the loop stops at the first match.
            foreach (Control control in tableLayoutSidePanel.Controls)
            {
                SideBarLayoutItem item = control as SideBarLayoutItem;
                if (item != null)
                {
                    if (item.LayoutDiagram.Name == layouts[0].Name)
                    {
                        firstSideBarLayoutItem = item;
                    }

                    if (item.LayoutDiagram.Name == Properties.Settings.Default.CurrentLayoutName)
                    {
                        item.PerformClick();
                        loaded = true;
                        break;
                    }
                }
            }

            if (loaded == false)
            {
                // The saved current layout was not found, so the first layout is shown.
                firstSideBarLayoutItem.PerformClick();
            }

            // Required due to a bug in the LoadingCircle in which the first time the control is shown it doesn't display correctly
            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// Upgrade checks start only after the form has loaded, so the first tick, a second later,
        /// cannot open a dialog before the main window exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            timerSoftwareUpgrade.Enabled = true;
        }

        /// <summary>
        /// Only the normal-state position is stored, so the location of a maximized or minimized
        /// window never replaces the position to restore at the next start.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.HomeLocation = Location;
            }
        }

        /// <summary>
        /// Size is stored only in the normal state for the same reason, while the window state
        /// itself is stored on every change so the next start reopens as it was left.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.HomeSize = Size;
            }

            Properties.Settings.Default.HomeWindowState = WindowState;
        }

        /// <summary>
        /// Closes any open hotel popup before the form closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            using (new Hourglass())
            {
                layoutDiagramPanel.HideHotelPopup();

                // A minimized window is hidden and then restored, so the close does not leave
                // Minimized as the last state recorded through OnSizeChanged; hiding first keeps
                // the restore from showing on screen.
                if (WindowState == FormWindowState.Minimized)
                {
                    Hide();
                    this.Restore();
                }
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// The message is always passed on to base.WndProc afterwards, so the click that triggered
        /// these checks still reaches its control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                // While a layout name is being edited, a press on anything other than that item or
                // its text box clicks the item's Button2, which in edit mode is the close button
                // and cancels the rename.
                if (sideBarEditLayoutItem != null)
                {
                    Control controlFromCursorPosition = ControlFromCursorPosition();

                    if (controlFromCursorPosition != sideBarEditLayoutItem)
                    {
                        if (controlFromCursorPosition != sideBarEditLayoutItem?.EditTextbox)
                        {
                            sideBarEditLayoutItem.Button2.PerformClick();
                        }
                    }
                }
                else
                {
                    // Otherwise the hotel popup stays open only when the press lands inside one of
                    // the listed panel types, found by walking down from the form to the deepest
                    // visible control at that point.
                    Point pos = Cursor.Position;

                    // For the top-level form, Bounds is in screen coordinates, matching
                    // Cursor.Position; presses outside the form change nothing here.
                    if (Bounds.Contains(pos))
                    {
                        List<Control> hierarchy = new List<Control>();
                        FindControlAtPoint(this, PointToClient(pos), ref hierarchy);
                        bool keepHotelPopup = false;

                        // For example, a press inside a PasswordPopupPanel adds it to the
                        // hierarchy and keeps the popup, while a press on the side bar finds none
                        // of these types and hides it.
                        foreach (Control item in hierarchy)
                        {
                            if (item is CardSlotSettingsPanel)
                            {
                                keepHotelPopup = true;
                                break;
                            }

                            if (item is HotelDiagramPanel)
                            {
                                keepHotelPopup = true;
                                break;
                            }

                            if (item is PasswordPopupPanel)
                            {
                                keepHotelPopup = true;
                                break;
                            }

                            if (item is NetworkPopupPanel)
                            {
                                keepHotelPopup = true;
                                break;
                            }

                            if (item is ServersPopupPanel)
                            {
                                keepHotelPopup = true;
                                break;
                            }
                        }

                        if (!keepHotelPopup)
                        {
                            layoutDiagramPanel.HideHotelPopup();
                        }
                    }
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Depth-first search that records, at each level, the first visible child whose bounds
        /// contain pos, then converts pos into that child's coordinates by subtracting its Left and
        /// Top before descending. Children are visited in Controls order, which in WinForms runs
        /// from the top of the z-order down, so the topmost overlapping control wins. Example: pos
        /// (120, 80) inside a child at (100, 50) continues into it as (20, 30).
        /// </summary>
        private void FindControlAtPoint(Control container, Point pos, ref List<Control> hierarchy)
        {
            foreach (Control child in container.Controls)
            {
                if (child.Visible == false)
                {
                    continue;
                }

                if (child.Bounds.Contains(pos) == true)
                {
                    hierarchy.Add(child);
                    FindControlAtPoint(child, new Point(pos.X - child.Left, pos.Y - child.Top), ref hierarchy);
                    // Stops after the first hit, so the list holds one control per nesting level,
                    // outermost first.
                    return;
                }
            }
        }

        #endregion

        private void imageButtonAbout_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog();
        }

        /// <summary>
        /// The user is asked only after an OK result with IsRestartRequired set, and
        /// Application.Restart runs only when the prompt returns Continue.
        /// </summary>
        private void imageButtonSettings_Click(object sender, EventArgs e)
        {
            Settings settings = new Settings();

            if (settings.ShowDialog() == DialogResult.OK)
            {
                if (settings.IsRestartRequired == true)
                {
                    if (new ContinuePromptBox(this, Properties.Resources.ApplicationRestartInstruction, Properties.Resources.ApplicationRestartText, Properties.Resources.RestartNow, null, TaskDialogStandardIcon.Warning, ApplicationInfo.Title).Show() == ContinuePromptBoxResult.Continue)
                    {
                        Application.Restart();
                    }
                }
            }
        }

        /// <summary>
        /// Runs a text search through CompanyCards.SearchAsync and fills listViewResults; Return in
        /// textBoxSearch reaches this handler through PerformClick on a thread pool thread.
        /// </summary>
        private async void imageButtonSearch_Click(object sender, EventArgs e)
        {
            // Checked before any UI work, so overlapping requests from the button, the Return key
            // or a refresh are dropped.
            if (isSearchInProgress == true)
            {
                return;
            }

            // textBoxSearch_KeyDown calls PerformClick from Task.Run, so the handler calls itself
            // again on the UI thread through Invoke before touching any control.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(imageButtonSearch_Click), sender, e);
                return;
            }

            isSearchInProgress = true;

            listViewResults.Visible = false;

            // The spinner takes the list's cell, row 3, and spans every column while results load.
            tableLayoutWorkspace.Controls.Remove(listViewResults);
            tableLayoutWorkspace.Controls.Add(loadingCircle, 0, 3);
            tableLayoutWorkspace.SetColumnSpan(loadingCircle, tableLayoutWorkspace.ColumnCount);
            loadingCircle.Visible = true;
            loadingCircle.Active = true;

            // Row 3 opens to the height last saved by the splitter, and row 4, which holds
            // panelSplitter, opens to 4 pixels; HideSearchResults sets both back to 0.
            tableLayoutWorkspace.RowStyles[3] = new RowStyle(SizeType.Absolute, Properties.Settings.Default.SplitterDistance);
            tableLayoutWorkspace.RowStyles[4].Height = 4;

            // Lets the spinner and the resized rows paint before the await.
            Application.DoEvents();
            System.Threading.Thread.Sleep(1);

            try
            {
                listViewResults.Items.Clear();

                // Holding Ctrl when the search starts asks for a match on all fields.
                bool allFields = (ModifierKeys == Keys.Control);
                List<SearchResultInfo> searchResults = await CompanyCards.SearchAsync(textBoxSearch.Text, allFields);

                foreach (SearchResultInfo searchResult in searchResults)
                {
                    listViewResults.Items.Add(new ListViewSearchResultItem(searchResult));
                }
            }
            catch (Exception ex)
            {
                // A failed search is logged, and the list keeps whatever was added before the
                // failure; the steps below still put the list back and clear the in-progress flag.
                Log.WriteException(ex);
            }

            // Reverses the setup above: the spinner leaves row 3 and the list returns there with
            // the same span.
            loadingCircle.Active = false;
            loadingCircle.Visible = false;

            tableLayoutWorkspace.Controls.Remove(loadingCircle);
            tableLayoutWorkspace.Controls.Add(listViewResults, 0, 3);
            tableLayoutWorkspace.SetColumnSpan(listViewResults, tableLayoutWorkspace.ColumnCount);
            // Shows the diagram's collapse button, which layoutDiagramPanel_CollapseButtonClick
            // uses to return to the plain layout view.
            layoutDiagramPanel.ShowCollapseButton = true;

            listViewResults.Visible = true;
            listViewResults.SetWindowTheme();
            listViewResults.HideFocusRectangle();

            // Sizes the columns and applies or repeats the current sort, which also refreshes the
            // header sort icon.
            AutoSizeColumns();

            isSearchInProgress = false;
        }

        /// <summary>
        /// Follows the same steps as imageButtonSearch_Click but lists cards that expire within the
        /// chosen number of months; the two handlers share isSearchInProgress, so only one runs at
        /// a time.
        /// </summary>
        private async void imageButtonRefresh_Click(object sender, EventArgs e)
        {
            if (isSearchInProgress == true)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new EventHandler(imageButtonRefresh_Click), sender, e);
                return;
            }

            isSearchInProgress = true;

            listViewResults.Visible = false;

            tableLayoutWorkspace.Controls.Remove(listViewResults);
            tableLayoutWorkspace.Controls.Add(loadingCircle, 0, 3);
            tableLayoutWorkspace.SetColumnSpan(loadingCircle, tableLayoutWorkspace.ColumnCount);
            loadingCircle.Visible = true;
            loadingCircle.Active = true;

            tableLayoutWorkspace.RowStyles[3] = new RowStyle(SizeType.Absolute, Properties.Settings.Default.SplitterDistance);
            tableLayoutWorkspace.RowStyles[4].Height = 4;

            Application.DoEvents();
            System.Threading.Thread.Sleep(1);

            try
            {
                listViewResults.Items.Clear();

                // Expiry results always ask for all fields.
                bool allFields = true;
                // The cutoff is now plus the months in numericUpDownExpiry, in UTC; with 3 months
                // on 31 March the cutoff is 30 June, because AddMonths clamps to the last day of
                // the month.
                DateTime expiryDate = DateTime.UtcNow.AddMonths((int)numericUpDownExpiry.Value);
                List<SearchResultInfo> searchResults = await CompanyCards.GetExpiringSoonAsync(expiryDate, allFields);

                foreach (SearchResultInfo searchResult in searchResults)
                {
                    listViewResults.Items.Add(new ListViewSearchResultItem(searchResult));
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }

            loadingCircle.Active = false;
            loadingCircle.Visible = false;

            tableLayoutWorkspace.Controls.Remove(loadingCircle);
            tableLayoutWorkspace.Controls.Add(listViewResults, 0, 3);
            tableLayoutWorkspace.SetColumnSpan(listViewResults, tableLayoutWorkspace.ColumnCount);
            layoutDiagramPanel.ShowCollapseButton = true;

            listViewResults.Visible = true;
            listViewResults.SetWindowTheme();
            listViewResults.HideFocusRectangle();

            AutoSizeColumns();

            isSearchInProgress = false;
        }

        /// <summary>
        /// Finds the side bar item of the layout being shown and clicks it, which hides the search
        /// prompts and results and leaves the layout alone; if no item holds that layout, nothing
        /// happens.
        /// </summary>
        private void layoutDiagramPanel_CollapseButtonClick(object sender, EventArgs e)
        {
            foreach (Control control in tableLayoutSidePanel.Controls)
            {
                SideBarLayoutItem sideBarLayoutItem = control as SideBarLayoutItem;

                if (sideBarLayoutItem != null)
                {
                    if (sideBarLayoutItem.LayoutDiagram.Equals(layoutDiagramPanel.LayoutDiagram))
                    {
                        sideBarLayoutItem.PerformClick();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The diagram selection is cleared first, so a click that leaves no row selected also
        /// clears it.
        /// </summary>
        private void listViewResults_Click(object sender, EventArgs e)
        {
            layoutDiagramPanel.ClearSelection();

            if (listViewResults.SelectedItems.Count == 0)
            {
                return;
            }

            // MultiSelect is false, so at most one item is selected; the layout is switched first,
            // then the hotel is scrolled into view and its card slot selected.
            ListViewSearchResultItem item = (ListViewSearchResultItem)listViewResults.SelectedItems[0];
            ShowLayout(item.Info.Layout);
            layoutDiagramPanel.EnsureHotelVisible(item.Info.Hotel);
            layoutDiagramPanel.SelectHotel(item.Info.Hotel, item.Info.SerialNumber, item.Info.Slot);
        }

        /// <summary>
        /// Clicking the column that is already sorted flips the order; clicking another column
        /// sorts by it with a new comparer.
        /// </summary>
        private void listViewResults_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewSearchResultItemComparer comparer = (ListViewSearchResultItemComparer)listViewResults.ListViewItemSorter;

            // LayoutName is the fallback when the clicked column matches none of the headers
            // below.
            ListViewSearchResultItem.SortBy sortBy = ListViewSearchResultItem.SortBy.LayoutName;

            if (listViewResults.Columns[e.Column] == columnHeaderLayoutName)
            {
                sortBy = ListViewSearchResultItem.SortBy.LayoutName;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderIPAddress)
            {
                sortBy = ListViewSearchResultItem.SortBy.IPAddress;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderAccountID)
            {
                sortBy = ListViewSearchResultItem.SortBy.AccountID;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderKey)
            {
                sortBy = ListViewSearchResultItem.SortBy.Key;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderDescription)
            {
                sortBy = ListViewSearchResultItem.SortBy.Description;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderCompanyName)
            {
                sortBy = ListViewSearchResultItem.SortBy.CompanyName;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderCardNumber)
            {
                sortBy = ListViewSearchResultItem.SortBy.CardNumber;
            }

            if (listViewResults.Columns[e.Column] == columnHeaderExpiryDate)
            {
                sortBy = ListViewSearchResultItem.SortBy.ExpiryDate;
            }

            // The order is flipped by negating its numeric value, which maps one SortOrder value
            // to the other when they are stored as opposite numbers such as 1 and -1.
            if (comparer.SortBy == sortBy)
            {
                // Reverse sort order
                comparer.SortOrder = (ListViewSearchResultItem.SortOrder)((int)comparer.SortOrder * -1);
                listViewResults.Sort();
            }
            else
            {
                comparer = new ListViewSearchResultItemComparer(sortBy);
                // Assigning ListViewItemSorter makes the ListView sort at once, so this branch
                // needs no Sort call.
                listViewResults.ListViewItemSorter = comparer;
            }

            DisplaySortIcon(comparer);
        }

        /// <summary>
        /// A left press on empty space in the list clears the diagram selection; presses on rows
        /// are left to listViewResults_Click.
        /// </summary>
        private void listViewResults_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (listViewResults.HitTest(e.Location).Item == null)
                {
                    layoutDiagramPanel.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Return acts like a click on the selected row, and the key is suppressed so nothing else
        /// handles it.
        /// </summary>
        private void listViewResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Invoke(new EventHandler(listViewResults_Click), sender, EventArgs.Empty);
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Return refreshes the expiry list; PerformClick runs on a thread pool thread, and
        /// imageButtonRefresh_Click moves back to the UI thread through Invoke.
        /// </summary>
        private void numericUpDownExpiry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Task.Run(() => imageButtonRefresh.PerformClick());
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Each change of the period, whether by arrows or typing, is stored and saved at once.
        /// </summary>
        private void numericUpDownExpiry_ValueChanged(object sender, EventArgs e)
        {
            UserSettings.Default.ExpiryPeriod = numericUpDownExpiry.Value;
            UserSettings.SaveSettings();
        }

        private void panelSplitter_MouseDown(object sender, MouseEventArgs e)
        {
            isSplitterMoving = true;
        }

        /// <summary>
        /// e.Y is measured from the splitter's own top, so it is how far the pointer has moved from
        /// the splitter since it was last placed, and adding it to row 3 brings the splitter under
        /// the pointer. The new height must stay between 90 pixels and the workspace height minus
        /// 210: with a 700-pixel workspace row 3 ranges from 90 to 490, and a move outside that
        /// range is ignored rather than clamped.
        /// </summary>
        private void panelSplitter_MouseMove(object sender, MouseEventArgs e)
        {
            if (isSplitterMoving == false)
            {
                return;
            }

            float height = tableLayoutWorkspace.RowStyles[3].Height;
            height += e.Y;

            if (height < 90 || height > tableLayoutWorkspace.Height - 210)
            {
                return;
            }

            tableLayoutWorkspace.RowStyles[3].Height += e.Y;
        }

        /// <summary>
        /// The released height becomes SplitterDistance, which the next search or refresh uses to
        /// open row 3.
        /// </summary>
        private void panelSplitter_MouseUp(object sender, MouseEventArgs e)
        {
            Properties.Settings.Default.SplitterDistance = tableLayoutWorkspace.RowStyles[3].Height;
            isSplitterMoving = false;
        }

        /// <summary>
        /// Row 2 holds the first layout item, so clicking the Layouts heading selects the first
        /// layout.
        /// </summary>
        private void sideBarItemLayouts_Click(object sender, EventArgs e)
        {
            SideBarItem sideBarItem = tableLayoutSidePanel.GetControlFromPosition(0, 2) as SideBarItem;

            if (sideBarItem != null)
            {
                sideBarItem.PerformClick();
            }
        }

        /// <summary>
        /// The company cards heading opens the expiring-cards view.
        /// </summary>
        private void sideBarItemCompanyCards_Click(object sender, EventArgs e)
        {
            sideBarItemCompanyCardsExpiring.PerformClick();
        }

        /// <summary>
        /// Removes any earlier results, shows the expiry prompts and marks this item as the only
        /// one selected in the side bar.
        /// </summary>
        private void sideBarItemCompanyCardsExpiring_Click(object sender, EventArgs e)
        {
            HideSearchResults();
            ShowExpiringPrompts();
            ClearSideBarSelection();
            ((SideBarItem)sender).IsSelected = true;
        }

        private void sideBarItemCompanyCardsSearch_Click(object sender, EventArgs e)
        {
            HideSearchResults();
            ShowSearchPrompts();
            ClearSideBarSelection();
            ((SideBarItem)sender).IsSelected = true;
        }

        /// <summary>
        /// While a layout is being dragged, paints a 2-pixel line at the top of the destination
        /// row, inset 6 pixels on each side, in the ForeColor of the control in that cell.
        /// </summary>
        private void tableLayoutSidePanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (e.Row == dragDestinationRow)
            {
                using (Brush brush = new SolidBrush(tableLayoutSidePanel.GetControlFromPosition(e.Column, e.Row).ForeColor))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds.X + 6, e.CellBounds.Y, e.CellBounds.Width - 12, 2);
                }
            }
        }

        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Task.Run(() => imageButtonSearch.PerformClick());
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The timer ticks every second, but work happens only when nextCheckForUpdates has passed
        /// and no earlier tick is still running.
        /// </summary>
        private async void timerSoftwareUpgrade_Tick(object sender, EventArgs e)
        {
            if (isInSoftwareUpgrade == true)
            {
                return;
            }

            isInSoftwareUpgrade = true;

            try
            {
                if (nextCheckForUpdates < DateTime.UtcNow)
                {
                    // Makes two calls: the first asks whether an upgrade exists for this title and
                    // major.minor version, and the second fetches the download location and the
                    // new version numbers.
                    ServiceSoapClient svc = new ServiceSoapClient();

                    if ((await svc.IsApplicationUpgradeAvailableAsync(ApplicationInfo.Title, (byte)ApplicationInfo.Version.Major, (byte)ApplicationInfo.Version.Minor)).Body.IsApplicationUpgradeAvailableResult)
                    {
                        GetApplicationUpgradeResponse response = await svc.GetApplicationUpgradeAsync(ApplicationInfo.Title, (byte)ApplicationInfo.Version.Major, (byte)ApplicationInfo.Version.Minor);

                        var url = response.Body.GetApplicationUpgradeResult;
                        // With newMajor 4 and newMinor 2, the version text is the title followed
                        // by 4.02.
                        var message = string.Format(Properties.Resources.SoftwareUpgradeAvailable, String.Format("{0} {1}.{2:00}", ApplicationInfo.Title, response.Body.newMajor, response.Body.newMinor));
                        var version = new Version(response.Body.newMajor, response.Body.newMinor);

                        // No box is shown for the version the user chose not to be asked about
                        // again; a different version still prompts.
                        if (ApplicationSettings.Default.DoNotAskVersion != version)
                        {
                            // using var disposes the box when the enclosing block ends.
                            using var box = new ApplicationUpgradeBox(this, message, Properties.Resources.SoftwareUpgradeTitle)
                            {
                                FooterText = Properties.Resources.SoftwareUpgradeDontAskAgain,
                                DownloadText = Properties.Resources.SoftwareUpgradeDownload,
                                RemindText = Properties.Resources.SoftwareUpgradeRemind,
                            };

                            switch (box.Show())
                            {
                                case ApplicationUpgradeBoxResult.Download:
                                    try
                                    {
                                        // Process.Start with the URL asks the shell to open it; a
                                        // failure is shown to the user and does not end the check.
                                        System.Diagnostics.Process.Start(url);
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionHelper.ShowException(ex);
                                        break;
                                    }
                                case ApplicationUpgradeBoxResult.Remind:
                                    // Remind stores the start of the next local day, converted to
                                    // UTC, as the saved next check; it takes effect at the next
                                    // start, because this run moves nextCheckForUpdates a day
                                    // ahead below.
                                    ApplicationSettings.Default.NextCheckForUpdates = DateTime.Now.AddDays(1).Date.ToUniversalTime();
                                    ApplicationSettings.SaveSettings();
                                    break;
                                case ApplicationUpgradeBoxResult.DoNotAskAgain:
                                    // Storing the offered version suppresses the box for that
                                    // version only.
                                    ApplicationSettings.Default.DoNotAskVersion = version;
                                    ApplicationSettings.SaveSettings();
                                    break;
                            }
                        }
                    }

                    // After any completed check, with or without an upgrade, the next check in
                    // this run waits a day.
                    nextCheckForUpdates = DateTime.UtcNow.AddDays(1);
                }
            }
            catch (Exception)
            {
                // Service and other failures also wait a day instead of retrying every second.
                nextCheckForUpdates = DateTime.UtcNow.AddDays(1);
            }
            finally
            {
                // Released in finally, so one failed tick never blocks later checks.
                isInSoftwareUpgrade = false;
            }
        }

        /// <summary>
        /// Clears IsSelected on every SideBarItem that is a direct child of the side bar; callers
        /// then mark the newly chosen one.
        /// </summary>
        private void ClearSideBarSelection()
        {
            foreach (Control control in tableLayoutSidePanel.Controls)
            {
                SideBarItem item = control as SideBarItem;

                if (item != null)
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Walks down from the form through GetChildAtPoint, skipping invisible children, and
        /// returns the deepest control under the cursor, or the form itself when there is none.
        /// Because it returns the deepest control, a child control inside a side bar item is
        /// returned instead of the item.
        /// </summary>
        private Control ControlFromCursorPosition()
        {
            var cursor = Cursor.Position;
            Control control = this;

            while (true)
            {
                Point p = control.PointToClient(cursor);
                Control childAtPoint = control.GetChildAtPoint(p, GetChildAtPointSkip.Invisible);

                if (childAtPoint == null)
                {
                    break;
                }

                control = childAtPoint;
            }

            return control;
        }

        /// <summary>
        /// Gives the Layouts heading an add button, loads the layouts from UserSettings, creating
        /// one default layout when none exist, and adds a side bar item for each one in list order.
        /// </summary>
        private void LoadLayouts()
        {
            sideBarItemLayouts.Button1 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.add_25abe0,
                HoverImage = Properties.Resources.add_white
            };

            // Finds the smallest index from 1 up whose DefaultLayoutName text no layout uses,
            // ignoring case: if the names for 1 and 2 exist but not 3, the new layout gets 3, and
            // a gap such as a missing 1 is filled first.
            sideBarItemLayouts.Button1.Click += delegate
            {
                int index = 1;

                while (true)
                {
                    bool defaultLayoutNameFree = true;

                    foreach (Layout layout in layouts)
                    {
                        if (string.Equals(layout.Name, string.Format(Properties.Resources.DefaultLayoutName, index), StringComparison.OrdinalIgnoreCase) == true)
                        {
                            defaultLayoutNameFree = false;
                            break;
                        }
                    }

                    if (defaultLayoutNameFree == true)
                    {
                        break;
                    }

                    index++;
                }

                // The new layout goes to the end of the list and to the matching side bar row,
                // layout n landing at row n + 1. It is shown and selected, and clicking its
                // Button1, the edit button, opens its name for editing right away.
                Layout newLayout = new Layout(string.Format(Properties.Resources.DefaultLayoutName, index));
                layouts.Add(newLayout);
                UserSettings.SaveSettings();
                SideBarLayoutItem newSideBarLayoutItem = AddSideBarLayoutItem(layouts.Count, newLayout);
                ShowLayout(newLayout);
                ClearSideBarSelection();
                newSideBarLayoutItem.IsSelected = true;
                Properties.Settings.Default.CurrentLayoutName = newLayout.Name;
                newSideBarLayoutItem.Button1.PerformClick();
            };

            // Later edits go to this list object and are followed by UserSettings.SaveSettings.
            layouts = UserSettings.Default.Layouts;

            // An empty list gets one default layout with index 1, so the constructor always finds
            // layouts[0].
            if (layouts.Count == 0)
            {
                layouts.Add(new Layout(string.Format(Properties.Resources.DefaultLayoutName, 1)));
                UserSettings.SaveSettings();
            }

            // i is 1-based; AddSideBarLayoutItem places item i at side bar row i + 1, after the
            // Layouts heading in row 1.
            int i = 1;

            foreach (Layout layout in layouts)
            {
                AddSideBarLayoutItem(i, layout);
                i++;
            }
        }

        /// <summary>
        /// Does nothing when the panel already shows an equal layout, so repeated clicks do not
        /// reassign it.
        /// </summary>
        private void ShowLayout(Layout layout)
        {
            if (layoutDiagramPanel.LayoutDiagram != null && layoutDiagramPanel.LayoutDiagram.Equals(layout))
            {
                return;
            }

            layoutDiagramPanel.LayoutDiagram = layout;
            layoutDiagramPanel.Visible = true;
        }

        /// <summary>
        /// Builds the side bar item for layout number index (1-based), inserts it at row index + 1
        /// and pushes the rows below it down; the item is returned so callers can select or edit
        /// it.
        /// </summary>
        private SideBarLayoutItem AddSideBarLayoutItem(int index, Layout layout)
        {
            SideBarLayoutItem sideBarItem = new SideBarLayoutItem()
            {
                LayoutDiagram = layout,
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Image = Properties.Resources.layouts_25abe0,
                HoverImage = Properties.Resources.layouts_white,
                Font = fontSideBar,
                Indent = 32,
                Margin = sideBarItemLayouts.Margin,
                Size = sideBarItemLayouts.Size,
                Text = layout.Name
            };

            // Clicking a layout item hides the search prompts and results, shows its layout
            // without a collapse button, selects it alone and records its name as the current
            // layout.
            sideBarItem.Click += delegate
            {
                HideSearchPrompts();
                ShowLayout(sideBarItem.LayoutDiagram);
                layoutDiagramPanel.ShowCollapseButton = false;
                ClearSideBarSelection();
                sideBarItem.IsSelected = true;
                Properties.Settings.Default.CurrentLayoutName = sideBarItem.LayoutDiagram.Name;
            };

            ShowSideBarButtonsEditDelete(sideBarItem);
            // Adds one row and inserts its style at the new item's row.
            tableLayoutSidePanel.RowCount++;
            tableLayoutSidePanel.RowStyles.Insert(index + 1, new RowStyle(SizeType.AutoSize));

            // Controls from row RowCount - 3 down to row index + 1 move one row lower, bottom
            // first so no move lands on an occupied cell; the last row is not moved. Example: with
            // RowCount 8 after the increment and index 1, rows 5, 4, 3 and 2 move to 6, 5, 4 and
            // 3, and the new item takes row 2.
            for (int i = tableLayoutSidePanel.RowCount - 3; i > index; i--)
            {
                Control control = tableLayoutSidePanel.GetControlFromPosition(0, i);
                tableLayoutSidePanel.SetRow(control, i + 1);
            }

            tableLayoutSidePanel.Controls.Add(sideBarItem, 0, index + 1);

            return sideBarItem;
        }

        /// <summary>
        /// Puts the edit, delete and drag buttons on a layout item, replacing whatever Button1 to
        /// Button3 held, for example when a rename ends.
        /// </summary>
        private void ShowSideBarButtonsEditDelete(SideBarLayoutItem item)
        {
            item.Button1 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.edit_25abe0,
                HoverImage = Properties.Resources.edit_white
            };

            // Edit swaps in the done and close buttons, opens the name text box and records the
            // item for WndProc.
            item.Button1.Click += delegate
            {
                ShowSideBarButtonsDoneClose(item);
                item.ShowEdit();
                sideBarEditLayoutItem = item;
            };

            item.Button2 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.delete_25abe0,
                HoverImage = Properties.Resources.delete_white
            };

            // Delete asks first. When other layouts remain, the item is removed and the rows below
            // move up; when it was the only layout, the item stays and gets a fresh default
            // layout, so the list is never empty.
            item.Button2.Click += delegate
            {
                string message = string.Format(Properties.Resources.LayoutDeleteInstruction, item.Text);

                if (QuestionBox.Show(this, message, Properties.Resources.LayoutDeleteText, ApplicationInfo.Title) == DialogResult.Yes)
                {
                    // Read before removal because the row is needed both to close the gap and to
                    // pick the next selection.
                    TableLayoutPanelCellPosition cellPosition = tableLayoutSidePanel.GetCellPosition(item);
                    layouts.Remove(item.LayoutDiagram);

                    if (layouts.Count == 0)
                    {
                        Layout newLayout = new Layout(string.Format(Properties.Resources.DefaultLayoutName, 1));
                        layouts.Add(newLayout);
                        item.LayoutDiagram = newLayout;
                        item.Text = newLayout.Name;
                    }
                    else
                    {
                        tableLayoutSidePanel.Controls.Remove(item);

                        // Rows after the removed one move up by one, top first, through RowCount -
                        // 2; then the row style at RowCount - 2 is dropped and RowCount reduced,
                        // undoing what AddSideBarLayoutItem added.
                        for (int i = cellPosition.Row + 1; i < tableLayoutSidePanel.RowCount - 1; i++)
                        {
                            Control control = tableLayoutSidePanel.GetControlFromPosition(0, i);
                            tableLayoutSidePanel.SetRow(control, i - 1);
                        }

                        tableLayoutSidePanel.RowStyles.RemoveAt(tableLayoutSidePanel.RowCount - 2);
                        tableLayoutSidePanel.RowCount--;
                    }

                    UserSettings.SaveSettings();

                    // A deleted selected item hands the selection to the layout item now at its
                    // old row, which is the next layout after the rows moved up, or else walks
                    // upward to the nearest layout item above. In the single-layout case the item
                    // itself is found again and shows its new layout.
                    if (item.IsSelected)
                    {
                        Control selectControl;
                        int rowIndex = cellPosition.Row;

                        while (true)
                        {
                            selectControl = tableLayoutSidePanel.GetControlFromPosition(0, rowIndex);

                            if (selectControl is SideBarLayoutItem)
                            {
                                break;
                            }

                            rowIndex--;
                        }

                        SideBarLayoutItem selectedSideBarLayoutItem = (SideBarLayoutItem)selectControl;
                        ShowLayout(selectedSideBarLayoutItem.LayoutDiagram);
                        ClearSideBarSelection();
                        selectedSideBarLayoutItem.IsSelected = true;
                        Properties.Settings.Default.CurrentLayoutName = selectedSideBarLayoutItem.LayoutDiagram.Name;
                    }
                }
            };

            item.Button3 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.drag_indicator_25abe0,
                HoverImage = Properties.Resources.drag_indicator_white
            };

            // Pressing the drag handle starts a drag at the item's own row and repaints the side
            // bar to draw the drop line; while the button is held, WinForms captures the mouse, so
            // the handle keeps receiving MouseMove and MouseUp over other rows.
            item.Button3.MouseDown += delegate
            {
                TableLayoutPanelCellPosition cellPosition = tableLayoutSidePanel.GetCellPosition(item);
                dragDestinationRow = cellPosition.Row;
                tableLayoutSidePanel.Invalidate();
            };

            // Follows the pointer to whichever layout item it is over and moves the drop line
            // there; over a heading, empty space or a child control of an item, the destination
            // stays as it was.
            item.Button3.MouseMove += delegate
            {
                SideBarLayoutItem sideBarLayoutItem = ControlFromCursorPosition() as SideBarLayoutItem;

                if (sideBarLayoutItem != null)
                {
                    TableLayoutPanelCellPosition cellPosition = tableLayoutSidePanel.GetCellPosition(sideBarLayoutItem);

                    if (dragDestinationRow != cellPosition.Row)
                    {
                        dragDestinationRow = cellPosition.Row;
                        tableLayoutSidePanel.Invalidate();
                    }
                }
            };

            // On release at a different row, the controls between the two rows shift one step
            // toward the vacated row and the item takes the destination. Example: from row 5 to
            // row 3, rows 4 and 3 move to 5 and 4; from row 3 to row 5, rows 4 and 5 move to 3 and
            // 4.
            item.Button3.MouseUp += delegate
            {
                TableLayoutPanelCellPosition cellPosition = tableLayoutSidePanel.GetCellPosition(item);

                if (cellPosition.Row != dragDestinationRow)
                {
                    // Layout is suspended so the panel does not lay itself out again after each
                    // row move.
                    tableLayoutSidePanel.SuspendLayout();
                    tableLayoutSidePanel.Controls.Remove(item);

                    if (cellPosition.Row > dragDestinationRow)
                    {
                        for (int i = cellPosition.Row; i > dragDestinationRow; i--)
                        {
                            Control control = tableLayoutSidePanel.GetControlFromPosition(0, i - 1);
                            tableLayoutSidePanel.SetRow(control, i);
                        }
                    }
                    else if (cellPosition.Row < dragDestinationRow)
                    {
                        for (int i = cellPosition.Row; i < dragDestinationRow; i++)
                        {
                            Control control = tableLayoutSidePanel.GetControlFromPosition(0, i + 1);
                            tableLayoutSidePanel.SetRow(control, i);
                        }
                    }

                    tableLayoutSidePanel.Controls.Add(item, 0, dragDestinationRow);
                    tableLayoutSidePanel.ResumeLayout();
                    // Side bar row r holds list index r - 2, so the list is reordered the same way
                    // and then saved.
                    layouts.Remove(item.LayoutDiagram);
                    layouts.Insert(dragDestinationRow - 2, item.LayoutDiagram);
                    UserSettings.SaveSettings();
                }

                // Ends the drag in every case and repaints to remove the drop line.
                dragDestinationRow = -1;
                tableLayoutSidePanel.Invalidate();
            };
        }

        /// <summary>
        /// Switches a layout item to rename-mode buttons: Button1 confirms, Button2 cancels, and
        /// Button3 is cleared so the item cannot be dragged while its name is being edited.
        /// </summary>
        private void ShowSideBarButtonsDoneClose(SideBarLayoutItem item)
        {
            item.Button1 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.done_25abe0,
                HoverImage = Properties.Resources.done_white
            };

            item.Button1.Click += delegate
            {
                string name = item.EditTextbox.Text;

                foreach (Layout layout in layouts)
                {
                    // A name is rejected when it matches, ignoring case, any layout whose name
                    // differs from the item's current text. Example: with layouts Front and Back,
                    // renaming Front to back is refused, while FRONT is accepted because its only
                    // match is the item's own name.
                    if (string.Equals(layout.Name, item.Text) == false && string.Equals(layout.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        WarningBox.Show(this, Properties.Resources.LayoutNameInUse, "", ApplicationInfo.Title);
                        return;
                    }
                }

                // The layout object is renamed in place, and CurrentLayoutName follows when this
                // item is the selected one, so the next start still finds it.
                item.LayoutDiagram.Name = name;
                item.Text = name;

                if (item.IsSelected)
                {
                    Properties.Settings.Default.CurrentLayoutName = name;
                }

                UserSettings.SaveSettings();
                item.HideEdit();
                ShowSideBarButtonsEditDelete(item);
                sideBarEditLayoutItem = null;
            };

            item.Button2 = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.close_25abe0,
                HoverImage = Properties.Resources.close_white
            };

            // Cancel discards the typed text and restores the normal buttons.
            item.Button2.Click += delegate
            {
                item.HideEdit();
                ShowSideBarButtonsEditDelete(item);
                sideBarEditLayoutItem = null;
            };

            item.Button3 = null;
        }

        /// <summary>
        /// Used when a layout is chosen: hides both prompt sets and the results while layout is
        /// suspended, so the workspace lays itself out once.
        /// </summary>
        private void HideSearchPrompts()
        {
            tableLayoutWorkspace.SuspendLayout();
            labelSearch.Visible = false;
            textBoxSearch.Visible = false;
            imageButtonSearch.Visible = false;
            labelExpires.Visible = false;
            labelExpiresInterval.Visible = false;
            numericUpDownExpiry.Visible = false;
            imageButtonRefresh.Visible = false;
            HideSearchResults();
            tableLayoutWorkspace.ResumeLayout();
        }

        /// <summary>
        /// Clears the results and the diagram selection, removes whatever sits in column 0, row 3
        /// (the list or the spinner), and collapses row 3 and the splitter row to zero height; the
        /// search handlers add the list back to row 3 when they finish.
        /// </summary>
        private void HideSearchResults()
        {
            listViewResults.Items.Clear();
            layoutDiagramPanel.ClearSelection();

            Control control = tableLayoutWorkspace.GetControlAt(0, 3);

            if (control != null)
            {
                tableLayoutWorkspace.Controls.Remove(control);
            }

            tableLayoutWorkspace.RowStyles[3] = new RowStyle(SizeType.Absolute, 0);
            tableLayoutWorkspace.RowStyles[4].Height = 0;
        }

        /// <summary>
        /// Clearing the sorter lets AutoSizeColumns install a default comparer after the first
        /// search that returns results.
        /// </summary>
        private void ShowSearchPrompts()
        {
            tableLayoutWorkspace.SuspendLayout();
            labelSearch.Visible = true;
            textBoxSearch.Visible = true;
            textBoxSearch.Focus();
            imageButtonSearch.Visible = true;
            labelExpires.Visible = false;
            labelExpiresInterval.Visible = false;
            numericUpDownExpiry.Visible = false;
            imageButtonRefresh.Visible = false;
            listViewResults.Items.Clear();
            layoutDiagramPanel.ClearSelection();
            listViewResults.ListViewItemSorter = null;
            tableLayoutWorkspace.ResumeLayout();
        }

        /// <summary>
        /// Expiry results start sorted by expiry date; the comparer is set now and applied when
        /// results arrive.
        /// </summary>
        private void ShowExpiringPrompts()
        {
            tableLayoutWorkspace.SuspendLayout();
            labelSearch.Visible = false;
            textBoxSearch.Visible = false;
            imageButtonSearch.Visible = false;
            labelExpires.Visible = true;
            labelExpiresInterval.Visible = true;
            numericUpDownExpiry.Visible = true;
            numericUpDownExpiry.Focus();
            imageButtonRefresh.Visible = true;
            listViewResults.Items.Clear();
            layoutDiagramPanel.ClearSelection();
            listViewResults.ListViewItemSorter = new ListViewSearchResultItemComparer(ListViewSearchResultItem.SortBy.ExpiryDate);
            tableLayoutWorkspace.ResumeLayout();
        }

        /// <summary>
        /// When there are results, each column gets the larger of its content width (Width -1) and
        /// its header width (Width -2), then the list is sorted and the sort icon shown; with no
        /// rows, the columns are sized to their headers.
        /// </summary>
        private void AutoSizeColumns()
        {
            if (listViewResults.Items.Count > 0)
            {
                foreach (ColumnHeader columnHeader in listViewResults.Columns)
                {
                    columnHeader.Width = -1;
                    int lengthContent = columnHeader.Width;

                    columnHeader.Width = -2;
                    int lengthHeader = columnHeader.Width;

                    columnHeader.Width = Math.Max(lengthContent, lengthHeader);
                }

                if (listViewResults.ListViewItemSorter == null)
                {
                    listViewResults.ListViewItemSorter = new ListViewSearchResultItemComparer();
                }
                else
                {
                    listViewResults.Sort();
                }

                DisplaySortIcon((ListViewSearchResultItemComparer)listViewResults.ListViewItemSorter);
            }
            else
            {
                foreach (ColumnHeader columnHeader in listViewResults.Columns)
                {
                    columnHeader.Width = -2;
                }

                // Width -2 on the last column stretches it to fill the rest of the list's width.
                listViewResults.Columns[listViewResults.Columns.Count - 1].Width = -2;
            }
        }

        /// <summary>
        /// Maps the comparer's SortBy back to its column index, using 0 when nothing matches, and
        /// shows an ascending or descending icon there; any SortOrder other than Ascending shows as
        /// descending.
        /// </summary>
        private void DisplaySortIcon(ListViewSearchResultItemComparer comparer)
        {
            int columnIndex = 0;

            if (comparer.SortBy == ListViewSearchResultItem.SortBy.LayoutName)
            {
                columnIndex = columnHeaderLayoutName.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.IPAddress)
            {
                columnIndex = columnHeaderIPAddress.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.AccountID)
            {
                columnIndex = columnHeaderAccountID.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.Key)
            {
                columnIndex = columnHeaderKey.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.Description)
            {
                columnIndex = columnHeaderDescription.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.CompanyName)
            {
                columnIndex = columnHeaderCompanyName.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.CardNumber)
            {
                columnIndex = columnHeaderCardNumber.Index;
            }
            else if (comparer.SortBy == ListViewSearchResultItem.SortBy.ExpiryDate)
            {
                columnIndex = columnHeaderExpiryDate.Index;
            }

            SortOrder sortOrder = comparer.SortOrder == ListViewSearchResultItem.SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            listViewResults.SetSortIcon(columnIndex, sortOrder);
        }
    }
}
