using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace digiCardResort
{
    /// <summary>
    /// A side bar row that draws its image, its text and up to three ToolButtons itself. The
    /// buttons sit at the right edge in order, Button1 leftmost; a null button takes no room.
    /// </summary>
    public class SideBarItem : Control
    {
        private const int ImageSize = 24;
        private const int ButtonSize = 20;
        private const int ButtonGap = 4;

        private readonly ToolButton[] buttons = new ToolButton[3];

        bool mouseOver;
        bool isSelected;

        /// <summary>
        /// The index of the button under the pointer, or -1.
        /// </summary>
        int mouseOverButton = -1;

        /// <summary>
        /// Set from a press on Button3 until the release; meanwhile the moves go to that button.
        /// </summary>
        ToolButton dragButton;

        public SideBarItem()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Image Image { get; set; }

        public Image HoverImage { get; set; }

        public Color HoverBackcolor { get; set; }

        public Color HoverForecolor { get; set; }

        public int Indent { get; set; }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                Invalidate();
            }
        }

        public ToolButton Button1
        {
            get { return buttons[0]; }
            set { SetButton(0, value); }
        }

        public ToolButton Button2
        {
            get { return buttons[1]; }
            set { SetButton(1, value); }
        }

        public ToolButton Button3
        {
            get { return buttons[2]; }
            set { SetButton(2, value); }
        }

        /// <summary>
        /// The room between the image and the buttons.
        /// </summary>
        protected Rectangle TextBounds
        {
            get
            {
                int left = Indent + ImageSize + 8;
                int right = Width - ButtonGap;

                foreach (ToolButton button in buttons)
                {
                    if (button != null)
                        right -= ButtonSize + ButtonGap;
                }

                return new Rectangle(left, 0, Math.Max(0, right - left), Height);
            }
        }

        /// <summary>
        /// Raises Click, as a click outside the buttons does.
        /// </summary>
        public void PerformClick()
        {
            base.OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Left empty, so Click is not raised for clicks on the buttons; OnMouseClick raises it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int index = GetButtonAt(e.Location);

                // The release that ends a drag clicks nothing, unless it is on Button3 itself.
                if (index >= 0)
                {
                    if (dragButton == null || index == 2)
                        buttons[index].PerformClick();
                }
                else if (dragButton == null)
                {
                    base.OnClick(EventArgs.Empty);
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && GetButtonAt(e.Location) == 2)
            {
                dragButton = buttons[2];
                Capture = true;
                dragButton.PerformMouseDown(e);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While dragging, the moves go only to the dragged button and the hover state stays.
            if (dragButton != null)
                dragButton.PerformMouseMove(e);
            else
                UpdateHover(e.Location);

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragButton != null)
            {
                ToolButton button = dragButton;
                dragButton = null;
                Capture = false;
                button.PerformMouseUp(e);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            mouseOverButton = -1;
            Cursor = Cursors.Default;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Hovered and selected items take the hover colours and image. A selected item also
            // gets a bar along its left edge in its normal fore colour.
            bool highlight = mouseOver || isSelected;

            using (var brush = new SolidBrush(highlight ? HoverBackcolor : BackColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);

            if (isSelected)
            {
                using (var brush = new SolidBrush(ForeColor))
                    e.Graphics.FillRectangle(brush, 0, 0, 4, Height);
            }

            Image image = highlight && HoverImage != null ? HoverImage : Image;

            if (image != null)
                e.Graphics.DrawImage(image, new Rectangle(Indent, (Height - ImageSize) / 2, ImageSize, ImageSize));

            TextRenderer.DrawText(e.Graphics, Text, Font, TextBounds, highlight ? HoverForecolor : ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);

            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] == null)
                    continue;

                Image icon = i == mouseOverButton && buttons[i].HoverImage != null ? buttons[i].HoverImage : buttons[i].Image;

                if (icon != null)
                    e.Graphics.DrawImage(icon, GetButtonBounds(i));
            }
        }

        private void SetButton(int index, ToolButton button)
        {
            buttons[index] = button;

            // The buttons may have moved under the pointer, so the hover state is worked out again.
            if (mouseOverButton >= 0)
            {
                mouseOverButton = -1;
                Cursor = Cursors.Default;
            }

            if (mouseOver)
                UpdateHover(PointToClient(Cursor.Position));

            Invalidate();
        }

        private void UpdateHover(Point location)
        {
            int index = GetButtonAt(location);

            if (index != mouseOverButton)
            {
                mouseOverButton = index;
                Cursor = index >= 0 ? buttons[index].Cursor : Cursors.Default;
                Invalidate();
            }
        }

        private int GetButtonAt(Point location)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] != null && GetButtonBounds(i).Contains(location))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// With all three buttons on an item 200 wide, Button3 covers x 176 to 195, Button2 x 152
        /// to 171 and Button1 x 128 to 147.
        /// </summary>
        private Rectangle GetButtonBounds(int index)
        {
            int x = Width;

            for (int i = buttons.Length - 1; i >= index; i--)
            {
                if (buttons[i] != null)
                    x -= ButtonGap + ButtonSize;
            }

            return new Rectangle(x, (Height - ButtonSize) / 2, ButtonSize, ButtonSize);
        }
    }
}
