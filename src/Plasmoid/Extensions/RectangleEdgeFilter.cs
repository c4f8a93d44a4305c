/*
 * Bit flags selecting rectangle corners; values combine with bitwise OR.
 */
namespace Plasmoid.Extensions
{
	public enum RectangleEdgeFilter
	{
		None = 0,
		TopLeft = 1,
		TopRight = 2,
		BottomLeft = 4,
		BottomRight = 8,
		/// <summary>
		/// Equals 15, with all four corner bits set.
		/// </summary>
		All = TopLeft | TopRight | BottomLeft | BottomRight
	}
}
