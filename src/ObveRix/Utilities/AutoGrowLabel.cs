/*
 * A Label that keeps its own width and sets its height to fit its word-wrapped text whenever the
 * text, font or size changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObveRix.Utilities
{
    class AutoGrowLabel:
        Label
    {
        /// <summary>
        /// Set while resizeLabel runs, so the OnSizeChanged raised by its own Height change returns
        /// at once instead of recursing.
        /// </summary>
        bool growing;
        public AutoGrowLabel()
        {
            AutoSize = false;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            resizeLabel();
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            resizeLabel();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            resizeLabel();
        }

        void resizeLabel()
        {
            if (growing)
            {
                return;
            }

            try
            {
                growing = true;
                // An unbounded height lets MeasureText report the full wrapped height for the
                // current width.
                Size size = new Size(Width, int.MaxValue);
                size = TextRenderer.MeasureText(Text, Font, size, TextFormatFlags.WordBreak);
                Height = size.Height;
            }
            finally
            {
                growing = false;
            }
        }
    }
}
