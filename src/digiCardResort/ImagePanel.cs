using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace digiCardResort
{
	public class ImagePanel : Panel
	{
		private Image image;

		public ImagePanel()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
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

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.InterpolationMode = InterpolationMode.High;
			// The image is centred at its own size, shrunk (keeping its shape) only when the panel
			// is smaller than it.
			if (image != null)
			{
				float scale = System.Math.Min(1f, System.Math.Min((float)Width / image.Width, (float)Height / image.Height));
				int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
				e.Graphics.DrawImage(image, new Rectangle((Width - width) / 2, (Height - height) / 2, width, height));
			}
		}
	}
}
