/*
 * A RichTextBox whose default context menu is extended with file and link items. The constructor
 * builds the menu, appends a separator and the open, save and link items, and assigns it. The show
 * properties feed updateMenu, which derives the visibility of the items, while the enable
 * properties set Enabled directly. The open and save handlers choose RTF or plain text from the
 * file extension, and the link item toggles DetectUrls and mirrors it in its check mark.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// RichTextBox mit dem Standard-Kontextmenü (DefaultContextMenuStripCALDARIX). Dessen Menüteil
    /// (showMenu) hat zusätzlich Öffnen/Speichern einer RTF- oder Textdatei und das Umschalten der
    /// Link-Erkennung (DetectUrls); jede Gruppe lässt sich aus- und abschalten.
    /// </summary>
    public class RichTextBoxCALDARIX : RichTextBox
    {
        private const string LANGUAGE_NAMESPACE = "caldarix.contextmenu";
        /// <summary>
        /// The RTF entry comes first, so the dialogs open with the RTF filter selected.
        /// </summary>
        private const string FILE_FILTER = "Rich Text (*.rtf)|*.rtf|Text (*.txt)|*.txt";

        /// <summary>
        /// Created and owned by this box and disposed in Dispose.
        /// </summary>
        private readonly DefaultContextMenuStripCALDARIX _contextMenu;
        private readonly ToolStripSeparator _separatorMenu;
        private readonly ToolStripMenuItemCALDARIX _itemOpen;
        private readonly ToolStripMenuItemCALDARIX _itemSave;
        private readonly ToolStripMenuItemCALDARIX _itemUrls;
        private bool _showMenu = true;
        private bool _showSaveOpenButtons = true;
        private bool _showUrlsButtons = true;

        /// <summary>
        /// Chains to the container constructor with null, so both constructors build the same menu.
        /// </summary>
        public RichTextBoxCALDARIX()
            : this(null)
        {
        }

        public RichTextBoxCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            // The base menu gets this box and the container; the items added below are appended
            // after its own items.
            _contextMenu = new DefaultContextMenuStripCALDARIX(this, container);
            _separatorMenu = new ToolStripSeparator();
            _itemOpen = createItem("open", EventHandler_Open_Click);
            _itemSave = createItem("save", EventHandler_Save_Click);
            _itemUrls = createItem("urls", EventHandler_Urls_Click);
            // The check mark starts in step with the box's current DetectUrls value.
            _itemUrls.Checked = DetectUrls;
            _contextMenu.Items.AddRange(new ToolStripItem[] { _separatorMenu, _itemOpen, _itemSave, _itemUrls });
            ContextMenuStrip = _contextMenu;
        }

        private static ToolStripMenuItemCALDARIX createItem(string key, EventHandler click)
        {
            ToolStripMenuItemCALDARIX item = new ToolStripMenuItemCALDARIX();
            // The key also serves as the visible text until the translation replaces it.
            item.Text = key;
            item.translationKey = key;
            item.translationNameSpace = LANGUAGE_NAMESPACE;
            item.Click += click;
            return item;
        }

        #region Properties

        /// <summary>
        /// Das Standard-Kontextmenü verwenden (sonst keines)
        /// </summary>
        [DefaultValue(true)]
        public bool useDefaultCountextMenu
        {
            // True only while the box still uses its own menu; assigning another ContextMenuStrip
            // from outside makes this false.
            get { return ContextMenuStrip == _contextMenu; }
            set { ContextMenuStrip = value ? _contextMenu : null; }
        }

        /// <summary>
        /// Den Menüteil (Öffnen/Speichern, Links) im Kontextmenü zeigen
        /// </summary>
        [DefaultValue(true)]
        public bool showMenu
        {
            get { return _showMenu; }
            set
            {
                // Each show property only stores its flag; updateMenu recomputes the visibility of
                // all items from the three flags.
                _showMenu = value;
                updateMenu();
            }
        }

        [DefaultValue(true)]
        public bool showSaveOpenButtons
        {
            get { return _showSaveOpenButtons; }
            set
            {
                _showSaveOpenButtons = value;
                updateMenu();
            }
        }

        [DefaultValue(true)]
        public bool enableSaveOpenButtons
        {
            get { return _itemOpen.Enabled; }
            // Open and save share one enabled state, and the getter reads only the open item.
            set { _itemOpen.Enabled = _itemSave.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool showUrlsButtons
        {
            get { return _showUrlsButtons; }
            set
            {
                _showUrlsButtons = value;
                updateMenu();
            }
        }

        [DefaultValue(true)]
        public bool enableUrlsButtons
        {
            get { return _itemUrls.Enabled; }
            set { _itemUrls.Enabled = value; }
        }

        #endregion

        private void updateMenu()
        {
            // An item group is visible only when both showMenu and that group's own switch are
            // true.
            _itemOpen.Visible = _itemSave.Visible = _showMenu && _showSaveOpenButtons;
            _itemUrls.Visible = _showMenu && _showUrlsButtons;
            _separatorMenu.Visible = _itemOpen.Visible || _itemUrls.Visible;
        }

        private static RichTextBoxStreamType getStreamType(string file)
        {
            // Only a .rtf extension, in any letter case, is read and written as RichText; every
            // other extension, .txt included, is handled as plain text.
            return string.Equals(Path.GetExtension(file), ".rtf", StringComparison.OrdinalIgnoreCase)
                ? RichTextBoxStreamType.RichText : RichTextBoxStreamType.PlainText;
        }

        #region EventHandler

        private void EventHandler_Open_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = FILE_FILTER;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // LoadFile replaces the whole content of the box with the file's content.
                    LoadFile(dialog.FileName, getStreamType(dialog.FileName));
                }
            }
        }

        private void EventHandler_Save_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FILE_FILTER;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SaveFile(dialog.FileName, getStreamType(dialog.FileName));
                }
            }
        }

        private void EventHandler_Urls_Click(object sender, EventArgs e)
        {
            DetectUrls = !DetectUrls;
            // The check mark is set from DetectUrls after the toggle, so it shows the value the
            // box really has.
            _itemUrls.Checked = DetectUrls;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The menu was created by this box, so the box disposes it, even when another menu
                // is currently assigned.
                _contextMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
