/*
 * Edits one card slot's connection detail and company card detail, and paints its own rounded
 * frame with a dark 24-pixel title bar. The close and move images are not child controls:
 * OnSizeChanged places two 16x16 rectangles in the title bar, OnPaint draws the ToolButton images
 * there, and the mouse handlers hit-test those rectangles and forward clicks, presses, moves and
 * releases to CloseButton and MoveButton. The detail properties copy between digiCardHotel objects
 * and the fields built in InitializeComponent. Done comes only from the Done button, while Escape
 * in a field clicks CloseButton.
 */
using Plasmoid.Extensions;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ObveRix.Utilities;
using Tachosys.System;

namespace digiCardResort
{
    public partial class CardSlotSettingsPanel : UserControl
    {
        /// <summary>
        /// Whether the pointer is inside the panel, so that enter and leave reset the hover state
        /// and repaint only once each.
        /// </summary>
        private bool mouseOver;
        /// <summary>
        /// Hit areas for the drawn close and move images in panel coordinates, recomputed by
        /// OnSizeChanged on every size change.
        /// </summary>
        private Rectangle rectCloseButton;
        private Rectangle rectMoveButton;
        private bool mouseOverCloseButton;
        private bool mouseOverMoveButton;
        /// <summary>
        /// Set by a left press inside the move rectangle and cleared on mouse up; while it is set,
        /// every move goes to MoveButton and hover tracking stops.
        /// </summary>
        private bool isDragging;
        private bool isServerListLimited;

        public CardSlotSettingsPanel()
        {
            InitializeComponent();   
            // Painting goes through an off-screen buffer, so the frequent hover invalidations do
            // not flicker.
            this.DoubleBuffered = true;

            // The ToolButtons supply images, hover images, a cursor and click and mouse events;
            // the panel itself draws them and decides when they are hit.
            this.CloseButton = new ToolButton()
            {
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.close_25abe0,
                HoverImage = Properties.Resources.close_white,
            };

            this.MoveButton = new ToolButton()
            {
                Parent = this,
                BackColor = ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = ColorTranslator.FromHtml("#166686"),
                HoverForecolor = Color.White,
                Cursor = Cursors.Hand,
                Image = Properties.Resources.drag_indicator_25abe0,
                HoverImage = Properties.Resources.drag_indicator_white,
            };

            // Runs after InitializeComponent so that the fields and labels it reaches already
            // exist.
            ObveRix.Utilities.FontHelper.UseStandardFont(this.Controls);
        }
        /// <summary>
        /// Raised only by the Done button. Closing goes through CloseButton's Click instead, as
        /// does Escape in any field.
        /// </summary>
        public event EventHandler Done;
        protected virtual void OnDone(EventArgs e)
        {
            this.Done?.Invoke(this, e);
        }

        public ToolButton CloseButton { get; set; }

        public ToolButton MoveButton { get; set; }

        /// <summary>
        /// Drawn centred in the title bar by OnPaint; setting it does not repaint, so a change
        /// shows at the next paint.
        /// </summary>
        public string Title { get; set; }

        public string SerialNumber { get; set; }

        public int Slot { get; set; }

        /// <summary>
        /// True: the host name is one of the hotel's servers 1 to 8, chosen from the list and held
        /// as its number. False: the host name is typed.
        /// </summary>
        public bool IsServerListLimited
        {
            get { return this.isServerListLimited; }
            set
            {
                this.isServerListLimited = value;
                // The combo box and the text box share panelHostName and are both docked to its
                // top, so exactly one of them shows.
                this.comboBoxHostName.Visible = value;
                this.textBoxHostName.Visible = !value;
            }
        }

        /// <summary>
        /// The hotel's server table, index 0 unused. Set before ConnectionDetail so that the stored
        /// server number can be selected.
        /// </summary>
        public string[] Servers
        {
            set
            {
                // Clearing also drops any selection, which is why Servers must be set before
                // ConnectionDetail. value needs entries at indices 1 to 8; for example value[3] =
                // "srv" gives an item labelled "3 - srv" that holds "3".
                this.comboBoxHostName.Items.Clear();
                for (int i = 1; i <= 8; i++)
                {
                    this.comboBoxHostName.Items.Add(new ComboBoxItem<string>(string.Format("{0} - {1}", i, value[i]), i.ToString()));
                }
            }
        }

        /// <summary>
        /// A null detail empties the fields. The getter always returns a new detail made from the
        /// fields; with no server chosen from the list the host name stays as it was set.
        /// </summary>
        public digiCardHotel.ConnectionDetail ConnectionDetail
        {
            get
            {
                // The as-cast yields null when no item is selected, and the host name then falls
                // back to the text box, which keeps whatever Hostname was last set.
                var item = this.comboBoxHostName.SelectedItem as ComboBoxItem<string>;
                // A new object each call, so changing the returned detail does not change the
                // fields.
                return new digiCardHotel.ConnectionDetail
                {
                    AccountID = this.textBoxAccountID.Text,
                    Key = this.textBoxKey.Text,
                    Hostname = (this.IsServerListLimited && item != null) ? item.Value : this.textBoxHostName.Text,
                    Description = this.textBoxDescription.Text
                };
            }
            set
            {
                // With a null detail every value?. member is null, and a null Text leaves a
                // TextBox empty.
                this.textBoxAccountID.Text = value?.AccountID;
                this.textBoxKey.Text = value?.Key;
                this.textBoxHostName.Text = value?.Hostname;
                this.textBoxDescription.Text = value?.Description;

                // Cleared first so that a host name matching no item leaves nothing selected; for
                // example "5" selects server 5, while a typed name selects none and the getter
                // returns the text box.
                this.comboBoxHostName.SelectedIndex = -1;
                foreach (ComboBoxItem<string> item in this.comboBoxHostName.Items)
                {
                    if (item.Value == value?.Hostname)
                    {
                        this.comboBoxHostName.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// A null detail empties the fields and clears the expiry date check box; an unchecked
        /// expiry date reads back as TimeReal.MinValue. Only the date is kept, as midnight UTC.
        /// </summary>
        public digiCardHotel.CompanyCardDetail CompanyCardDetail
        {
            get
            {
                // Stays TimeReal.MinValue while the check box is cleared, which the setter reads
                // back as no expiry date.
                var expiryDate = TimeReal.MinValue;
                if (this.dateTimePickerExpiryDate.Checked)
                {
                    // TimeReal counts the seconds since 1970-01-01 00:00 UTC.
                    expiryDate = new TimeReal((uint)(this.dateTimePickerExpiryDate.Value.Date - new DateTime(1970, 1, 1)).TotalSeconds);
                }
                // Value.Date drops the time of day, so one day after 1970-01-01 gives exactly
                // 86400 seconds whatever the time picked.
                return new digiCardHotel.CompanyCardDetail
                {
                    Name = this.textBoxCompanyName.Text,
                    CardNumber = this.textBoxCardNumber.Text,
                    ExpiryDate = expiryDate
                };
            }
            set
            {
                this.textBoxCompanyName.Text = value?.Name;
                this.textBoxCardNumber.Text = value?.CardNumber;

                // A missing detail or TimeReal.MinValue shows today with the check box cleared, so
                // the getter returns MinValue again unless the user ticks the box.
                if (value == null || value.ExpiryDate == TimeReal.MinValue)
                {
                    this.dateTimePickerExpiryDate.Value = DateTime.Today;
                    this.dateTimePickerExpiryDate.Checked = false;
                }
                else
                {
                    // The conversion to DateTime is TimeReal's own; Date keeps only the calendar
                    // day for the picker.
                    this.dateTimePickerExpiryDate.Value = ((DateTime)value.ExpiryDate).Date;
                    this.dateTimePickerExpiryDate.Checked = true;
                }
            }
        }

        /// <summary>
        /// Left empty so that the base class does not raise Click on every click; OnMouseClick
        /// raises it only for left clicks outside the two drawn buttons.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }


        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.rectMoveButton.Contains(e.Location))
                {
                    // A click on a drawn button raises that ToolButton's Click and not the
                    // panel's.
                    this.MoveButton.PerformClick();
                }
                else if (this.rectCloseButton.Contains(e.Location))
                {
                    this.CloseButton.PerformClick();
                }
                else
                {
                    base.OnClick(EventArgs.Empty);
                }
            }
            // MouseClick is still raised for every button and position.
            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The MoveButton null check keeps a press from failing when no move button is set; the
            // event arguments are forwarded with panel coordinates.
            if (this.MoveButton != null && e.Button == MouseButtons.Left && this.rectMoveButton.Contains(e.Location))
            {
                this.isDragging = true;
                this.MoveButton.PerformMouseDown(e);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!this.mouseOver)
            {
                this.mouseOver = true;
                this.mouseOverCloseButton = false;
                this.mouseOverMoveButton = false;
                this.Cursor = Cursors.Default;
                // Repaints so that any hover image drawn before reverts to the normal image.
                this.Invalidate();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (mouseOver)
            {
                this.mouseOver = false;
                this.mouseOverCloseButton = false;
                this.mouseOverMoveButton = false;
                this.Cursor = Cursors.Default;
                // Hover flags and cursor are reset on leave, as on enter, so no hover image stays
                // lit outside the panel.
                this.Invalidate();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.isDragging)
            {
                // Every move during a drag goes to MoveButton, even when the pointer leaves the
                // move rectangle.
                this.MoveButton.PerformMouseMove(e);
            }
            else
            {
                if (this.rectMoveButton.Contains(e.Location))
                {
                    // State changes and repaints happen only on entering a rectangle, not on each
                    // move within it.
                    if (!this.mouseOverMoveButton)
                    {
                        this.mouseOverMoveButton = true;
                        this.mouseOverCloseButton = false;
                        this.Cursor = this.MoveButton.Cursor;
                        this.Invalidate();
                    }
                    base.OnMouseMove(e);
                    // Returns after raising MouseMove, so the event fires only once for this move.
                    return;
                }
                else if (this.rectCloseButton.Contains(e.Location))
                {
                    if (!this.mouseOverCloseButton)
                    {
                        this.mouseOverCloseButton = true;
                        this.mouseOverMoveButton = false;
                        this.Cursor = this.CloseButton.Cursor;
                        this.Invalidate();
                    }
                    base.OnMouseMove(e);
                    return;
                }
                else if (this.mouseOverMoveButton || this.mouseOverCloseButton)
                {
                    this.Cursor = Cursors.Default;
                    this.Invalidate();
                    this.mouseOverCloseButton = false;
                    this.mouseOverMoveButton = false;
                }

            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.isDragging)
            {
                this.MoveButton.PerformMouseUp(e);
                // Cleared after forwarding so that the next moves go back to hover tracking.
                this.isDragging = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // With the 3-pixel pen the frame stays inside the control; at Width 360 the rectangle
            // is 357 wide, from x = 1 to 358.
            Rectangle rect = new Rectangle(new Point(1, 1), new Size(this.Width - 3, this.Height - 3));

            using (Pen pen = new Pen(ColorTranslator.FromHtml("#061e28"), 3))
            {
                e.Graphics.DrawRoundedRectangle(pen, rect, 7);
            }
            // Reuses the frame's rectangle, cut to 24 pixels high, as the title bar; only its top
            // corners are rounded.
            rect.Height = 24;
            using (Brush brush = new SolidBrush(ColorTranslator.FromHtml("#0d3d50")))
            {
                e.Graphics.FillRoundedRectangle(brush, rect, 7, (RectangleEdgeFilter.TopLeft | RectangleEdgeFilter.TopRight));
            }

            using var stringFormat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            using (var brush = new SolidBrush(Color.White))
            {
                e.Graphics.DrawString(this.Title, this.Font, brush, rect, stringFormat);
            }

            // The body starts below the title bar; at Height 268 it is 268 - 24 - 3 = 241 high,
            // with only its bottom corners rounded.
            rect = new Rectangle(new Point(1, 24), new Size(this.Width - 3, this.Height - 24 - 3));

            using (var brush = new SolidBrush(ColorTranslator.FromHtml("#e1e2e1")))
            {
                e.Graphics.FillRoundedRectangle(brush, rect, 7, (RectangleEdgeFilter.BottomLeft | RectangleEdgeFilter.BottomRight));
            }

            // The hover image is used only while hovered and only when one is set; with no image
            // at all nothing is drawn.
            Image image = this.CloseButton?.Image;

            if (this.mouseOverCloseButton)
            {
                if (this.CloseButton?.HoverImage != null)
                    image = this.CloseButton.HoverImage;
            }

            if (image != null)
                e.Graphics.DrawImage(image, this.rectCloseButton);

            image = this.MoveButton?.Image;

            if (this.mouseOverMoveButton)
            {
                if (this.MoveButton?.HoverImage != null)
                    image = this.MoveButton.HoverImage;
            }

            if (image != null)
                e.Graphics.DrawImage(image, this.rectMoveButton);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // At Width 360 the close image covers x = 326 to 341 and the move image x = 304 to
            // 319, both at y = 4 to 19 inside the title bar. Set before the base call, so
            // SizeChanged handlers see the new areas.
            this.rectCloseButton = new Rectangle(this.Width - 34, 4, 16, 16);
            this.rectMoveButton = new Rectangle(this.Width - 56, 4, 16, 16);
            base.OnSizeChanged(e);
        }


        private void imageButtonDone_Click(object sender, EventArgs e)
        {
            this.OnDone(EventArgs.Empty);
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Wired to every field, including the host combo box and the date picker, so Escape
            // anywhere closes through CloseButton.
            if (e.KeyCode == Keys.Escape)
            {
                this.CloseButton.PerformClick();
                // Marking the key handled and suppressing KeyPress stops the Escape from going on
                // to the focused control.
                e.Handled = e.SuppressKeyPress = true;
            }
        }
    }
}
