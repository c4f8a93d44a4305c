using System.Drawing;
using System.Windows.Forms;

namespace digiCardResort
{
    /// <summary>
    /// A side bar item for one layout, with a text box for renaming it.
    /// </summary>
    public class SideBarLayoutItem : SideBarItem
    {
        public SideBarLayoutItem()
        {
            EditTextbox = new TextBox() { Visible = false };
            Controls.Add(EditTextbox);
        }

        public Layout LayoutDiagram { get; set; }

        public TextBox EditTextbox { get; private set; }

        /// <summary>
        /// Shows the edit box over the text, holding the name with all of it selected, and focuses
        /// it. The buttons are set first, since the box ends where they start.
        /// </summary>
        public void ShowEdit()
        {
            Rectangle r = TextBounds;
            EditTextbox.Text = Text;
            EditTextbox.SetBounds(r.X, (Height - EditTextbox.Height) / 2, r.Width, 0, BoundsSpecified.Location | BoundsSpecified.Width);
            EditTextbox.Visible = true;
            EditTextbox.Focus();
            EditTextbox.SelectAll();
        }

        public void HideEdit()
        {
            EditTextbox.Visible = false;
        }
    }
}
