/*
 * Provides a clickable image control that swaps to a hover image while the pointer is over it.
 * Mouse enter and leave flip the mouseOver flag and request a repaint, and OnPaint picks which
 * image to draw; PerformClick lets code raise Click as if the control were clicked.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace digiCardResort
{
	public class ImageButton : Panel
	{
		private bool mouseOver;

		private Image imageHover;
		private Image image;

		public ImageButton()
		{
			Size = new Size(24, 24);
			// User painting, all painting in WM_PAINT and double buffering let OnPaint draw the
			// whole control off-screen, avoiding flicker on each hover change.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		public Image HoverImage
		{
			get
			{
				return imageHover;
			}
			set
			{
				imageHover = value;
				Invalidate();
			}
		}

		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
				Invalidate();
			}
		}

		public void PerformClick()
		{
			OnClick(EventArgs.Empty);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			if (!mouseOver)
			{
				mouseOver = true;
				Invalidate();
			}
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (mouseOver)
			{
				mouseOver = false;
				Invalidate();
			}
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.InterpolationMode = InterpolationMode.High;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Image img = image;
			if (mouseOver && imageHover != null)
				img = imageHover;
			if (img != null)
				e.Graphics.DrawImage(img, new Rectangle(new Point(0, 0), Size));
		}
	}
}
