/*
 * Extension methods on Graphics that outline or fill a rectangle with rounded corners. Each public
 * overload builds a GraphicsPath through CreateRoundedRectangle, uses it once for DrawPath or
 * FillPath, and disposes it when its using block ends. The filter chooses which corners get arcs,
 * and the overloads without a filter round all four.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Plasmoid.Extensions
{
	public static class GraphicsExtension
	{
		public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, Rectangle rectangle, int radius)
		{
			using (GraphicsPath path = CreateRoundedRectangle(rectangle, radius, RectangleEdgeFilter.All))
				graphics.DrawPath(pen, path);
		}

		public static void FillRoundedRectangle(this Graphics graphics, Brush brush, Rectangle rectangle, int radius)
		{
			FillRoundedRectangle(graphics, brush, rectangle, radius, RectangleEdgeFilter.All);
		}

		public static void FillRoundedRectangle(this Graphics graphics, Brush brush, int x, int y, int width, int height, int radius)
		{
			FillRoundedRectangle(graphics, brush, new Rectangle(x, y, width, height), radius, RectangleEdgeFilter.All);
		}

		public static void FillRoundedRectangle(this Graphics graphics, Brush brush, Rectangle rectangle, int radius, RectangleEdgeFilter filter)
		{
			using (GraphicsPath path = CreateRoundedRectangle(rectangle, radius, filter))
				graphics.FillPath(brush, path);
		}

		/// <summary>
		/// Corners not named in the filter stay square. The arc is limited to the shorter side, so a
		/// 3 px wide bar with radius 2 gets fully round ends.
		/// </summary>
		private static GraphicsPath CreateRoundedRectangle(Rectangle r, int radius, RectangleEdgeFilter filter)
		{
			GraphicsPath path = new GraphicsPath();
			// d is the arc's diameter: twice the radius, capped by the shorter side. For example,
			// a 100 by 20 rectangle with radius 15 gives d = min(30, 20) = 20.
			int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));

			// A zero or negative radius, or a rectangle with no width or height, gives d <= 0, and
			// the path is then the plain rectangle.
			if (d <= 0)
			{
				path.AddRectangle(r);
				return path;
			}

			// Corners are added clockwise from top left, so each segment joins the next into one
			// outline. A square corner is a zero-length line at the corner point, and the path
			// draws the connecting edges to it.
			if ((filter & RectangleEdgeFilter.TopLeft) != 0)
				path.AddArc(r.X, r.Y, d, d, 180, 90);
			else
				path.AddLine(r.X, r.Y, r.X, r.Y);

			if ((filter & RectangleEdgeFilter.TopRight) != 0)
				path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
			else
				path.AddLine(r.Right, r.Y, r.Right, r.Y);

			if ((filter & RectangleEdgeFilter.BottomRight) != 0)
				path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
			else
				path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);

			if ((filter & RectangleEdgeFilter.BottomLeft) != 0)
				path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
			else
				path.AddLine(r.X, r.Bottom, r.X, r.Bottom);

			// Closing the figure draws the left edge, from the bottom-left corner back to the
			// start.
			path.CloseFigure();
			return path;
		}
	}
}
