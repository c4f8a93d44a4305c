/*
 * Shows a progress window that uploads a firmware file to a hotel device and then asks the device
 * to install it, reporting each stage as a row in a list. ShowFirmwareUpgrade fills the list with
 * stage items, each naming a private method, and ProcessStages runs those methods in turn by
 * reflection, marking each row with an hourglass, success or fail icon. The upload stage stores
 * the returned file id in firmwareFileId, and the install stage sends that id to the device, so
 * upload must run first. Network work runs on a pool task while the UI thread keeps pumping
 * messages. Closing is refused until the stages end, and ProcessStages does not return until the
 * form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using ObveRix.Utilities;

using digiCardHotel;


namespace digiCardResort
{
    public class FirmwareProgress : Form
    {
        /// <summary>
        /// True while stages run; OnFormClosing cancels any close while it is set.
        /// </summary>
        private bool uploading = false;
        /// <summary>
        /// Set by OnFormClosing once a close is allowed; it ends the wait loop at the end of
        /// ProcessStages.
        /// </summary>
        private bool canClose = false;
        /// <summary>
        /// Width of the result column when sized to its content while every cell in it is still
        /// empty. It is used as padding, subtracted from the column width when the filename is
        /// shortened.
        /// </summary>
        private int columnSpacingWidth;

        /// <summary>
        /// File id returned by the upload stage and sent to the device by the install stage.
        /// </summary>
        private ushort firmwareFileId;

        private IContainer components;
        private ProgressBar progressBar;
        private ImageButton buttonCopy;
        private Button buttonClose;
        private ImageList imageListProgress;
        private ListView listProgress;


        public FirmwareProgress(Hotel hotel, string filename)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the image list.
            InitialiseImageList();
            Hotel = hotel;
            Filename = filename;
            Icon = digiCardResort.Properties.Resources.App;

            // Ensure that the native Windows font is used
            FontHelper.UseStandardFont(this.Controls);
        }


        public Hotel Hotel { get; private set; }

        public string Filename { get; private set; }


        /// <summary>
        /// Show is modeless, so DoEvents lets the window paint before the blocking stage work
        /// starts on this same thread.
        /// </summary>
        public void ShowFirmwareUpgrade()
        {
            uploading = true;
            this.buttonClose.Enabled = false;
            this.Show();
            // Force form update for marquee progress
            Application.DoEvents();
            ListFirmwareUpgradeStages();
            ProcessStages();
        }

        private void ProcessStages()
        {
            // A width of -1 sizes a column to its longest item, and -2 sizes it to its header,
            // with the last column stretched to fill the list.
            listProgress.Columns[1].Width = -2;
            listProgress.Columns[2].Width = -1;
            columnSpacingWidth = listProgress.Columns[2].Width;
            listProgress.Columns[2].Width = -2;
            // Force form update for marquee progress
            Application.DoEvents();
            progressBar.Style = ProgressBarStyle.Marquee;
            ListViewStageItem currentItem = null;
            try
            {
                foreach (ListViewStageItem item in listProgress.Items)
                {
                    currentItem = item;
                    currentItem.ImageKey = "hourglass";
                    // Force form update for hourglass
                    Application.DoEvents();
                    // The stage method is found by name, so it must be a private instance method
                    // taking the stage item. An exception thrown inside it arrives wrapped in
                    // TargetInvocationException, which AddExceptionToItem unwraps. An unknown name
                    // makes GetMethod return null, and the resulting exception is reported on the
                    // row in the same way.
                    this.GetType().GetMethod(currentItem.MethodName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { currentItem });
                    // The generic completed text is added only when a stage added no result cell
                    // of its own. The upload stage adds the filename, so only the install row gets
                    // this text.
                    if (item.SubItems.Count == 2)
                        item.SubItems.Add(Properties.Resources.FirmwareCompleted);
                    item.ImageKey = "success";
                }
            }
            catch(Exception ex)
            {
                // The first failure ends the loop, so later rows keep no icon.
                AddExceptionToItem(currentItem, ex);
            }
            finally
            {
                uploading = false;
                this.buttonClose.Enabled = true;
            }
            // Keeps this method running and pumping messages until the user closes the form, so
            // ShowFirmwareUpgrade returns only after that.
            do
            {
                // Wait for close until user is ready
                // Force form refresh
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            } while (!canClose);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Any close, including from the title bar, is cancelled while stages run.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (uploading)
                e.Cancel = true;
            else
                canClose = true;
            base.OnFormClosing(e);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// For each row, copies the step name and, if present, the result text. For a failed row it
        /// also copies the stack trace, then the message and trace of each inner exception in turn.
        /// The outer exception's message is already the result text.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (ListViewItem item in this.listProgress.Items)
            {
                sb.AppendLine(item.SubItems[1].Text);
                if (item.SubItems.Count == 3)
                {
                    sb.AppendLine(item.SubItems[2].Text);
                    ListViewItem.ListViewSubItem subItem = item.SubItems[2];
                    if (subItem.Tag != null)
                    {
                        Exception ex = (Exception)subItem.Tag;
                        sb.AppendLine(ex.StackTrace);
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                            sb.AppendLine(ex.Message);
                            sb.AppendLine(ex.StackTrace);
                        }
                    }
                    sb.AppendLine();
                }
            }
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Raised by the client off the UI thread. Invoke marshals the call back and waits until
        /// the bar is updated.
        /// </summary>
        private void FileUploadProgress(object sender, FileProgressEventArgs e)
        {
            if (this.InvokeRequired)
                this.Invoke(new FileProgressEventHandler(FileUploadProgress), new object[] { sender, e });
            else
            {
                progressBar.Minimum = e.Minimum;
                progressBar.Maximum = e.Maximum;
                progressBar.Value = e.Value;
            }
        }

        /// <summary>
        /// Only failure cells hold an exception in Tag, so a click on one shows its details.
        /// MouseMove shows a hand cursor over those same cells.
        /// </summary>
        private void listProgress_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem.ListViewSubItem subItem = this.listProgress.HitTest(e.Location).SubItem;
            if (subItem != null && subItem.Tag != null)
            {
                ExceptionHelper.ShowExceptionInfo((Exception)subItem.Tag);
            }
        }

        private void listProgress_MouseLeave(object sender, EventArgs e)
        {
            listProgress.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void listProgress_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem.ListViewSubItem subItem = this.listProgress.HitTest(e.Location).SubItem;
            if (subItem != null && subItem.Tag != null)
            {
                listProgress.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else
            {
                listProgress.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Row 0 holds the banner: it is painted white and underlined by a dark line with a light
        /// line below it.
        /// </summary>
        private void tableLayoutPanelFirmware_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Graphics.FillRectangle(Brushes.White, e.CellBounds);
                e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, e.CellBounds.Left, e.CellBounds.Bottom, e.CellBounds.Right, e.CellBounds.Bottom);
            }
        }

        /// <summary>
        /// These keys are the values ProcessStages and AddExceptionToItem assign to ImageKey.
        /// </summary>
        private void InitialiseImageList()
        {
            imageListProgress.Images.Add("success", digiCardResort.Properties.Resources.done_2cbb52_16px);
            imageListProgress.Images.Add("error", digiCardResort.Properties.Resources.warning_fbac17_16px);
            imageListProgress.Images.Add("fail", digiCardResort.Properties.Resources.error_e1312d_16px);
            imageListProgress.Images.Add("hourglass", digiCardResort.Properties.Resources.hourglass_25abe0_16px);
        }

        /// <summary>
        /// Unwraps the reflection wrapper so the real error is shown. If the stage already added a
        /// third cell, such as the upload filename, that cell is reused and its text replaced by
        /// the message. UseItemStyleForSubItems must be false for the link-like font and colour to
        /// apply to one cell.
        /// </summary>
        private static void AddExceptionToItem(ListViewItem currentItem, Exception ex)
        {
            if (ex is TargetInvocationException)
                ex = ex.InnerException;
            if (currentItem != null)
            {
                currentItem.ImageKey = "fail";
                currentItem.UseItemStyleForSubItems = false;
                ListViewItem.ListViewSubItem subItem;
                if (currentItem.SubItems.Count == 2)
                    subItem = currentItem.SubItems.Add("");
                else
                    subItem = currentItem.SubItems[2];
                subItem.Tag = ex;
                subItem.Text = ex.Message;
                subItem.Font = new System.Drawing.Font(subItem.Font, System.Drawing.FontStyle.Underline);
                subItem.ForeColor = System.Drawing.SystemColors.HotTrack;
            }
            // Force form refresh
            Application.DoEvents();
        }

        /// <summary>
        /// ModifyString makes TextRenderer write the shortened text into the string's own buffer,
        /// so a copy is taken first to leave the caller's string unchanged. The shortened text ends
        /// with '\0' inside the unchanged length, so the result is cut at the first '\0'. A long
        /// path with PathEllipsis comes back with its middle folders replaced by an ellipsis.
        /// </summary>
        private string CompactString(string value, int width, Font font, TextFormatFlags flags)
        {
            string compacted = String.Copy(value);
            TextRenderer.MeasureText(compacted, font, new Size(width, 0), flags | TextFormatFlags.ModifyString);
            if (compacted.IndexOf('\0') == -1)
                return compacted;
            return compacted.Substring(0, compacted.IndexOf('\0'));
        }

        private void HotelFirmwareUpload(ListViewStageItem currentItem)
        {
            // Upload reports real progress, so the bar leaves marquee mode.
            progressBar.Style = ProgressBarStyle.Blocks;

            currentItem.SubItems.Add(CompactString(Filename, listProgress.Columns[2].Width - this.columnSpacingWidth, listProgress.Font, TextFormatFlags.PathEllipsis));

            bool threadCompleted = false;
            Exception executionException = null;
            // Connects and uploads on a pool thread while the UI thread spins on DoEvents until
            // finally sets threadCompleted. A captured exception, including a malformed address
            // from IPAddress.Parse, is rethrown here so ProcessStages marks this row failed.
            Task.Run(async () =>
            {
                try
                {
                    using (Client client = new Client())
                    {
                        await client.ConnectAsync(System.Net.IPAddress.Parse(Hotel.IPAddress), 4616);
                        client.Progress += FileUploadProgress;
                        firmwareFileId = client.UploadFirmware(Filename);
                    }
                }
                catch (Exception ex)
                {
                    executionException = ex;
                }
                finally
                {
                    threadCompleted = true;
                }
            });
            while (!threadCompleted)
                Application.DoEvents();
            if (executionException != null)
                throw executionException;
        }

        private void HotelFirmwareInstall(ListViewStageItem currentItem)
        {
            bool threadCompleted = false;
            Exception executionException = null;
            // Same pattern as the upload. It sends the id stored by the upload stage, so it
            // depends on that stage having succeeded.
            Task.Run(async () =>
            {
                try
                {
                    using (Client client = new Client())
                    {
                        await client.ConnectAsync(System.Net.IPAddress.Parse(Hotel.IPAddress), 4616);
                        client.Restore(firmwareFileId);
                    }
                }
                catch (Exception ex)
                {
                    executionException = ex;
                }
                finally
                {
                    threadCompleted = true;
                }
            });
            while (!threadCompleted)
                Application.DoEvents();
            if (executionException != null)
                throw executionException;
        }

        /// <summary>
        /// Rows run in the order added here, and each MethodName must exactly match a private stage
        /// method's name.
        /// </summary>
        private void ListFirmwareUpgradeStages()
        {
            ListViewStageItem item = new ListViewStageItem("");
            item.SubItems.Add(Properties.Resources.FirmwareUpload);
            item.MethodName = "HotelFirmwareUpload";
            listProgress.Items.Add(item);
            item = new ListViewStageItem("");
            item.SubItems.Add(Properties.Resources.FirmwareInstall);
            item.MethodName = "HotelFirmwareInstall";
            listProgress.Items.Add(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; most texts, sizes and positions come from the form's resources
        /// through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TableLayoutPanel tableLayoutPanelButtons;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FirmwareProgress));
            this.buttonClose = new Button();
            this.listProgress = new ListView();
            this.imageListProgress = new ImageList(this.components);
            this.buttonCopy = new ImageButton();
            this.progressBar = new ProgressBar();
            tableLayoutPanelButtons = new TableLayoutPanel();
            TableLayoutPanel tableLayoutPanelFirmware = new TableLayoutPanel();
            TableLayoutPanel tableLayoutPanelProgress = new TableLayoutPanel();
            ColumnHeader colIcon = new ColumnHeader();
            ColumnHeader colStep = new ColumnHeader();
            ColumnHeader colResult = new ColumnHeader();
            TableLayoutPanel tableLayoutPanelBanner = new TableLayoutPanel();
            Label labelCaption = new Label();
            Label labelTitle = new Label();
            tableLayoutPanelButtons.SuspendLayout();
            tableLayoutPanelFirmware.SuspendLayout();
            tableLayoutPanelProgress.SuspendLayout();
            tableLayoutPanelBanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelButtons
            // 
            resources.ApplyResources(tableLayoutPanelButtons, "tableLayoutPanelButtons");
            tableLayoutPanelButtons.Controls.Add(this.buttonClose, 3, 0);
            tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // tableLayoutPanelFirmware
            // 
            resources.ApplyResources(tableLayoutPanelFirmware, "tableLayoutPanelFirmware");
            tableLayoutPanelFirmware.Controls.Add(tableLayoutPanelProgress, 0, 2);
            tableLayoutPanelFirmware.Controls.Add(tableLayoutPanelBanner, 0, 0);
            tableLayoutPanelFirmware.Controls.Add(this.progressBar, 0, 1);
            tableLayoutPanelFirmware.Name = "tableLayoutPanelFirmware";
            tableLayoutPanelFirmware.CellPaint += new TableLayoutCellPaintEventHandler(this.tableLayoutPanelFirmware_CellPaint);
            // 
            // tableLayoutPanelProgress
            // 
            tableLayoutPanelProgress.Controls.Add(this.listProgress, 1, 0);
            tableLayoutPanelProgress.Controls.Add(this.buttonCopy, 2, 0);
            resources.ApplyResources(tableLayoutPanelProgress, "tableLayoutPanelProgress");
            tableLayoutPanelProgress.Name = "tableLayoutPanelProgress";
            // 
            // listProgress
            // 
            this.listProgress.Columns.AddRange(new ColumnHeader[] { colIcon, colStep, colResult });
            resources.ApplyResources(this.listProgress, "listProgress");
            this.listProgress.GridLines = true;
            this.listProgress.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listProgress.HideSelection = false;
            this.listProgress.MultiSelect = false;
            this.listProgress.Name = "listProgress";
            this.listProgress.SmallImageList = this.imageListProgress;
            this.listProgress.UseCompatibleStateImageBehavior = false;
            this.listProgress.View = View.Details;
            this.listProgress.MouseDown += new MouseEventHandler(this.listProgress_MouseDown);
            this.listProgress.MouseLeave += new EventHandler(this.listProgress_MouseLeave);
            this.listProgress.MouseMove += new MouseEventHandler(this.listProgress_MouseMove);
            // 
            // colIcon
            // 
            resources.ApplyResources(colIcon, "colIcon");
            // 
            // colStep
            // 
            resources.ApplyResources(colStep, "colStep");
            // 
            // colResult
            // 
            resources.ApplyResources(colResult, "colResult");
            // 
            // imageListProgress
            // 
            this.imageListProgress.ColorDepth = ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageListProgress, "imageListProgress");
            this.imageListProgress.TransparentColor = Color.Transparent;
            // 
            // buttonCopy
            // 
            resources.ApplyResources(this.buttonCopy, "buttonCopy");
            this.buttonCopy.Cursor = Cursors.Hand;
            this.buttonCopy.HoverImage = digiCardResort.Properties.Resources.content_copy_25abe0;
            this.buttonCopy.Image = digiCardResort.Properties.Resources.content_copy_black;
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            // 
            // tableLayoutPanelBanner
            // 
            tableLayoutPanelBanner.BackColor = Color.Transparent;
            resources.ApplyResources(tableLayoutPanelBanner, "tableLayoutPanelBanner");
            tableLayoutPanelBanner.Controls.Add(labelCaption, 0, 0);
            tableLayoutPanelBanner.Controls.Add(labelTitle, 0, 1);
            tableLayoutPanelBanner.Name = "tableLayoutPanelBanner";
            // 
            // labelCaption
            // 
            resources.ApplyResources(labelCaption, "labelCaption");
            labelCaption.Name = "labelCaption";
            labelCaption.UseMnemonic = false;
            // 
            // labelTitle
            // 
            resources.ApplyResources(labelTitle, "labelTitle");
            labelTitle.Name = "labelTitle";
            labelTitle.UseMnemonic = false;
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // FirmwareProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(tableLayoutPanelButtons);
            this.Controls.Add(tableLayoutPanelFirmware);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmwareProgress";
            tableLayoutPanelButtons.ResumeLayout(false);
            tableLayoutPanelFirmware.ResumeLayout(false);
            tableLayoutPanelProgress.ResumeLayout(false);
            tableLayoutPanelBanner.ResumeLayout(false);
            tableLayoutPanelBanner.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A list row that also carries the name of the stage method to run for it.
        /// </summary>
        private class ListViewStageItem : ListViewItem
        {
            public ListViewStageItem(string text) : base(text) { }

            public string MethodName { get; set; }
        }
    }
}
