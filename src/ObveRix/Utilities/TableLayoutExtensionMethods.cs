/*
 * Finds the control placed in a given table cell by scanning the panel's children, returning the
 * first match in Controls order, or null when the cell is empty.
 */
using System.Windows.Forms;

namespace ObveRix.Utilities
{
    static class TableLayoutExtensionMethods
    {
        public static Control GetControlAt(this TableLayoutPanel panel, int column, int row)
        {
            foreach (Control control in panel.Controls)
            {
                var position = panel.GetCellPosition(control);
                if (position.Column == column && position.Row == row)
                {
                    return control;
                }
            }

            return null;
        }
    }
}
