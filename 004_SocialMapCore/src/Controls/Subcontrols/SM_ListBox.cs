using System.Drawing;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// ListBox, die ihre Einträge selbst zeichnet: SM_ListBoxItem mit Bild und Text, andere Einträge
    /// als Text.
    /// </summary>
    public class SM_ListBox : ListBox
    {
        /// <summary>
        /// Abstand zwischen Bild und Text
        /// </summary>
        private const int ICON_SPACE = 2;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Rectangle textBounds = e.Bounds;
                SM_ListBoxItem listBoxItem = item as SM_ListBoxItem;
                if (listBoxItem != null && listBoxItem.sm_icon != null)
                {
                    // Das Bild wird auf die Zeilenhöhe verkleinert.
                    int size = e.Bounds.Height;
                    e.Graphics.DrawImage(listBoxItem.sm_icon, new Rectangle(e.Bounds.X, e.Bounds.Y, size, size));
                    textBounds = new Rectangle(e.Bounds.X + size + ICON_SPACE, e.Bounds.Y, e.Bounds.Width - size - ICON_SPACE, e.Bounds.Height);
                }
                string text = listBoxItem != null ? listBoxItem.sm_text : GetItemText(item);
                TextRenderer.DrawText(e.Graphics, text, e.Font, textBounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
