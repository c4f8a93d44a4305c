/*
 * Shows a popup panel with eight host-name text boxes, exposed through the Servers array, and a
 * Done image button that raises Done. The panel paints its own rounded border, a dark 24-pixel
 * header holding Title, and two 16-pixel icons for close and move, whose hit rectangles
 * OnSizeChanged recomputes. ToolButton is not a control: it only holds colors, images, a cursor
 * and events, and the panel's mouse overrides forward clicks and drags to it through its Perform
 * methods. A drag starts in OnMouseDown on the move icon; while isDragging is set, mouse moves and
 * the mouse-up go to MoveButton instead of hover tracking.
 */
using Plasmoid.Extensions;
using ObveRix.Utilities;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace digiCardResort
{
    public partial class ServersPopupPanel : UserControl
    {
        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseLeave, so each of them resets hover state and
        /// repaints only once per entry or exit.
        /// </summary>
        bool mouseOver;

        /// <summary>
        /// Empty until OnSizeChanged runs, so until then Contains is false for every point and
        /// DrawImage draws nothing there.
        /// </summary>
        Rectangle rectCloseButton;
        Rectangle rectMoveButton;

        /// <summary>
        /// At most one of these two flags is true at a time; OnPaint reads them to choose the hover
        /// image.
        /// </summary>
        bool mouseOverCloseButton;
        bool mouseOverMoveButton;


        /// <summary>
        /// Set only in OnMouseDown when MoveButton is non-null, which is why OnMouseMove and
        /// OnMouseUp can call MoveButton without a null check.
        /// </summary>
        bool isDragging;

        public event EventHandler Done;
        protected virtual void OnDone(EventArgs e)
        {
            Done?.Invoke(this, e);
        }

        public ToolButton CloseButton { get; set; }

        public ToolButton MoveButton { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Slot 0 is a placeholder, so host N sits at index N.
        /// </summary>
        public string[] Servers
        {
            get
            {
                // Always returns a new 9-element array whose index 0 is an empty string.
                return new string[]
                    {
                        "",
                        this.textBoxHostName1.Text,
                        this.textBoxHostName2.Text,
                        this.textBoxHostName3.Text,
                        this.textBoxHostName4.Text,
                        this.textBoxHostName5.Text,
                        this.textBoxHostName6.Text,
                        this.textBoxHostName7.Text,
                        this.textBoxHostName8.Text
                    };
            }
            // Needs an array of at least 9 elements; a shorter one throws
            // IndexOutOfRangeException, and value[0] is ignored.
            set
            {
                this.textBoxHostName1.Text = value[1];
                this.textBoxHostName2.Text = value[2];
                this.textBoxHostName3.Text = value[3];
                this.textBoxHostName4.Text = value[4];
                this.textBoxHostName5.Text = value[5];
                this.textBoxHostName6.Text = value[6];
                this.textBoxHostName7.Text = value[7];
                this.textBoxHostName8.Text = value[8];
            }
        }

        public ServersPopupPanel()
        {
            InitializeComponent();

            DoubleBuffered = true;

            CloseButton = new ToolButton()
            {
                BackColor = System.Drawing.ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = System.Drawing.ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = System.Drawing.ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,

                Cursor = Cursors.Hand,

                Image = digiCardResort.Properties.Resources.close_25abe0,
                HoverImage = digiCardResort.Properties.Resources.close_white
            };

            // Unlike CloseButton, MoveButton gets this panel as Parent.
            MoveButton = new ToolButton()
            {
                Parent = this,
                BackColor = System.Drawing.ColorTranslator.FromHtml("#0d3d50"),
                ForeColor = System.Drawing.ColorTranslator.FromHtml("#25abe0"),
                HoverBackcolor = System.Drawing.ColorTranslator.FromHtml("#166686"),
                HoverForecolor = System.Drawing.Color.White,

                Cursor = Cursors.Hand,

                Image = digiCardResort.Properties.Resources.drag_indicator_25abe0,
                HoverImage = digiCardResort.Properties.Resources.drag_indicator_white
            };

            // Runs after InitializeComponent so that the designer-created controls already exist.
            FontHelper.UseStandardFont(Controls);
        }

        /// <summary>
        /// Left empty so the framework's normal call does not raise Click for every click;
        /// OnMouseClick raises it through base.OnClick instead.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }

        /// <summary>
        /// A left click on an icon goes to that ToolButton's Click event, and any other left click
        /// raises the panel's own Click. The move icon is tested first.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (rectMoveButton.Contains(e.Location))
                {
                    MoveButton.PerformClick();
                }
                else if (rectCloseButton.Contains(e.Location))
                {
                    CloseButton.PerformClick();
                }
                else
                {
                    base.OnClick(EventArgs.Empty);
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The two ifs nest without braces, so the drag starts only when MoveButton exists and
            // the left button goes down inside the move icon.
            if (MoveButton != null)
            if ((e.Button == MouseButtons.Left) && (rectMoveButton.Contains(e.Location)))
            {
                isDragging = true;
                MoveButton.PerformMouseDown(e);
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!mouseOver)
            {
                mouseOver = true;
                mouseOverCloseButton = false;
                mouseOverMoveButton = false;
                this.Cursor = Cursors.Default;
                this.Invalidate();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (mouseOver)
            {
                mouseOver = false;
                mouseOverCloseButton = false;
                mouseOverMoveButton = false;
                this.Cursor = Cursors.Default;
                this.Invalidate();
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Hover state changes and a repaint happen only when the pointer crosses into or out of an
        /// icon, not on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isDragging)
            {
                // The move is forwarded even when the pointer leaves the move icon, so a drag
                // continues until the button is released.
                MoveButton.PerformMouseMove(e);
            }
            else
            {
                if (rectMoveButton.Contains(e.Location))
                {
                    if (!mouseOverMoveButton)
                    {
                        mouseOverMoveButton = true;
                        mouseOverCloseButton = false;
                        this.Cursor = MoveButton.Cursor;
                        this.Invalidate();
                    }
                }
                else if (rectCloseButton.Contains(e.Location))
                {
                    if (!mouseOverCloseButton)
                    {
                        mouseOverCloseButton = true;
                        mouseOverMoveButton = false;
                        this.Cursor = CloseButton.Cursor;
                        this.Invalidate();
                    }
                }
                else
                {
                    if (mouseOverMoveButton || mouseOverCloseButton)
                    {
                        this.Cursor = Cursors.Default;
                        this.Invalidate();
                        mouseOverCloseButton = false;
                        mouseOverMoveButton = false;
                    }
                }
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Forwards the release to MoveButton before clearing the flag, so its MouseUp handlers
        /// still see the drag as active.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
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

            // The rectangle is inset by 1 and shrunk by 3 so the 3-pixel pen stays inside the
            // control; with a 300x200 panel it is (1,1,297,197).
            Rectangle r = new Rectangle(new Point(1, 1), new Size(this.Width - 3, this.Height - 3));

            using (var p = new Pen(ColorTranslator.FromHtml("#061e28"), 3))
            {
                e.Graphics.DrawRoundedRectangle(p, r, 7);
            }

            // The border rectangle is reused as the 24-pixel header strip, rounding only its top
            // corners.
            r.Height = 24;

            using (var b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#0d3d50")))
            {
                e.Graphics.FillRoundedRectangle(b, r, 7, RectangleEdgeFilter.TopLeft | RectangleEdgeFilter.TopRight);
            }

            using StringFormat sf = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };


            using (var b = new SolidBrush(Color.White))
            {
                e.Graphics.DrawString(Title, this.Font, b, r, sf);

            }

            // The body starts at y=24 under the header and rounds only its bottom corners; with a
            // height of 200 it is 173 pixels tall.
            r = new Rectangle(new Point(1, 24), new Size(this.Width - 3, this.Height - 24- 3));
            using (var b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#e1e2e1")))
            {
                e.Graphics.FillRoundedRectangle(b, r, 7, RectangleEdgeFilter.BottomLeft | RectangleEdgeFilter.BottomRight);
            }

            // The normal image is the default, and the hover image replaces it only when the
            // pointer is over the icon and a hover image is set.
            Image closeIcon = CloseButton?.Image;
            if (mouseOverCloseButton)
            {
              if (CloseButton?.HoverImage != null)
                {
                    closeIcon = CloseButton.HoverImage;
                }
            }

            if (closeIcon != null)
                e.Graphics.DrawImage(closeIcon, rectCloseButton);

            Image moveIcon = MoveButton?.Image;
            if (mouseOverMoveButton)
            {
                if (MoveButton?.HoverImage != null)
                {
                    moveIcon = MoveButton.HoverImage;
                }
            }

            if (moveIcon != null)
                e.Graphics.DrawImage(moveIcon, rectMoveButton);
        }

        /// <summary>
        /// Icons are 16x16 at y=4, centered in the 24-pixel header. With a width of 300, close
        /// spans x 266–282 and move spans x 244–260, leaving a 6-pixel gap.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            rectCloseButton = new Rectangle(this.Width - 34, 4, 16, 16);
            rectMoveButton = new Rectangle(this.Width - 56, 4, 16, 16);

            base.OnSizeChanged(e);
        }

        private void imageButtonDone_Click(object sender, EventArgs e)
        {
            OnDone(EventArgs.Empty);
        }
    }


    /// <summary>
    /// Describes a drawn button: the host paints it and raises its events through the Perform
    /// methods, because it has no window of its own.
    /// </summary>
    public class ToolButton
    {
        public System.Windows.Forms.Control Parent { get; set; }
        public System.Drawing.Color BackColor { get; set; }

        public System.Drawing.Color ForeColor { get; set; }

        public System.Drawing.Color HoverBackcolor { get; set; }

        public System.Drawing.Color HoverForecolor { get; set; }

        public System.Drawing.Image HoverImage { get; set; }

        public System.Drawing.Image Image { get; set; }

        public System.Windows.Forms.Cursor Cursor { get; set; }

        /// <summary>
        /// Lets the host raise Click from its own mouse handling, since OnClick is protected.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        public event EventHandler Click;
        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        public void PerformMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public event MouseEventHandler MouseDown;
        protected virtual void OnMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }


        public void PerformMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        public event MouseEventHandler MouseMove;
        protected virtual void OnMouseMove(MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }


        public void PerformMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        public event MouseEventHandler MouseUp;
        protected virtual void OnMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }
    }


}
