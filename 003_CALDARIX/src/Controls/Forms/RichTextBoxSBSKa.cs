/*
 * A RichTextBox that reports its editing abilities through the clipboard, select and paste
 * interfaces. The Can properties depend on ReadOnly, the selection length and the clipboard
 * formats the box accepts. The explicit interface methods forward to the box's own Cut, Copy,
 * SelectAll and Paste.
 */
#region UsingDirectives
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ICSharpCode.SharpZipLib.Zip;
#endregion

namespace CALDARIX.Controls.Forms
{
    class RichTextBoxSBSKa : RichTextBox, Interfaces.IClipboardHandler, Interfaces.ISelectable, Interfaces.IPasteable
    {
        /// <summary>
        /// Cutting needs an editable box and a non-empty selection. Copying needs only a selection,
        /// so read-only text can still be copied.
        /// </summary>
        public bool CanCut
        {
            get
            {
                return (!(this.ReadOnly)) &&
                    this.SelectionLength > 0;
            }
        }

        public bool CanCopy
        {
            get
            {
                return this.SelectionLength > 0;
            }
        }

        /// <summary>
        /// True if any one of OEM text, RTF, plain text or bitmap can be pasted.
        /// </summary>
        public bool CanPaste
        {
            get
            {
                return base.CanPaste(DataFormats.GetFormat(DataFormats.OemText)) ||
                base.CanPaste(DataFormats.GetFormat(DataFormats.Rtf)) ||
                base.CanPaste(DataFormats.GetFormat(DataFormats.Text)) ||
                base.CanPaste(DataFormats.GetFormat(DataFormats.Bitmap));
            }
        }

        public bool CanSelectAll
        {
            get
            {
                return this.CanSelect;
            }
        }

        public bool CanDelete
        {
            get
            {
                return !this.ReadOnly && this.SelectionLength > 0;
            }
        }

        /// <summary>
        /// Replaces the selection with an empty string. With nothing selected, no text is removed.
        /// </summary>
        public void Delete()
        {
            this.SelectedText = string.Empty;
        }

        #region IClipboardHandler Members

        /// <summary>
        /// Inside the class, this.Cut() binds to the inherited TextBoxBase method and not to this
        /// explicit implementation, so there is no recursion.
        /// </summary>
        void Interfaces.IClipboardHandler.Cut()
        {
            this.Cut();
        }

        void Interfaces.IClipboardHandler.Copy()
        {
            this.Copy();
        }

        #endregion

        #region ISelectable Members

        void Interfaces.ISelectable.SelectAll()
        {
            this.SelectAll();
        }

        #endregion

        #region IPasteable Members

        void Interfaces.IPasteable.Paste()
        {
            base.Paste();
        }

        #endregion
    }
}
