/*
 * Builds a context menu for an editable text control with Undo, Redo, Select All, Cut, Copy, Paste
 * and Delete items, each carrying a translation key in the "caldarix.contextmenu" namespace. A
 * click first checks whether the matching public event (undoClick, copyClick and so on) has
 * subscribers. If it does, the event replaces the built-in action; otherwise the action runs on
 * textBoxBaseControl, if one is set. When useOwnOpenEvent is true and a control is attached,
 * OnOpening enables or disables items from the control's selection, its text, its undo/redo state
 * and the clipboard. The constructors load the menu's language file before creating the items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms {
    

   public class DefaultContextMenuStripCALDARIX : ContextMenuStrip {
        private ToolStripSeparator _ToolStripSeparator1;
        private ToolStripSeparator _ToolStripSeparator2;
        public event EventHandler copyClick;     
        public event EventHandler cutClick;
        public event EventHandler pasteClick;
        public event EventHandler removeClick;
        public event EventHandler undoClick;
        public event EventHandler redoClick;
        public event EventHandler selectAllClick;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Undo;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> representing the 
        /// built-in Undo menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX undoItem
        {
            get { return _ToolStripMenuItem_Undo; }
        }
        
       private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Redo;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> representing the 
        /// built-in Redo menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX redoItem
        {
            get { return _ToolStripMenuItem_Redo; }
        }
        
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_SelectAll;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> representing 
        /// the built-in Select All menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX selectAllItem
        {
            get { return _ToolStripMenuItem_SelectAll; }
        }

       private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Cut;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> representing 
        /// the built-in Cut menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX cutItem
        {
            get { return _ToolStripMenuItem_Cut; }
        }

       private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Copy;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> representing 
        /// the built-in Copy menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX copyItem
        {
            get { return _ToolStripMenuItem_Copy; }
        }
        
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Paste;
        /// <summary>
        /// Gets an <see cref="T:System.Windows.Forms.ToolStripMenuItem" /> 
        /// representing the built-in Paste menu option for an <see cref="T:System.Windows.Forms.TextBox" />.
        /// </summary>
        public ToolStripMenuItemCALDARIX pasteItem
        {
            get { return _ToolStripMenuItem_Paste; }
        }

        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_remove;
        public ToolStripMenuItemCALDARIX removeItem
        {
            get { return _ToolStripMenuItem_remove; }
        }

        /// <summary>
        /// Use Custom Open Method to activate / Deactivate for items
        /// </summary>
        [DefaultValue(false)]
        public bool useOwnOpenEvent { get; set; } 
        /// <summary>
        /// Zeigt den Reversieren knopf
        /// </summary>
        [DefaultValue(true)]
        public bool showRedo {
            // Available is read instead of Visible because Visible reports false whenever the menu
            // itself is closed, while Available reflects whether the item is meant to be shown.
            get { return _ToolStripMenuItem_Redo.Available; }
            // Visible and Enabled are set together, so a hidden item is also disabled. OnOpening
            // may later change Enabled but never Visible, so a hidden item stays hidden.
            set { _ToolStripMenuItem_Redo.Visible = _ToolStripMenuItem_Redo.Enabled = value; }
        }
        /// <summary>
        /// Zeigt den Zurück zurück knopf
        /// </summary>
        [DefaultValue(true)]
        public bool showUndo {
            get { return _ToolStripMenuItem_Undo.Available; }
            set { _ToolStripMenuItem_Undo.Visible = _ToolStripMenuItem_Undo.Enabled = value; }
        }

        /// <summary>
        /// Where can the items make changes
        /// </summary>
        private TextBoxBase _textBoxBaseControl;
        public TextBoxBase textBoxBaseControl
        {
            get { return _textBoxBaseControl; }
            set { _textBoxBaseControl = value; }
        }


        public DefaultContextMenuStripCALDARIX(TextBoxBase textBoxBase, System.ComponentModel.IContainer container) {
            // Registering with the container ties this menu's disposal to the container, as
            // designer-created components expect.
            if (container != null) {
                container.Add(this);
            }
            // The language file is loaded before InitializeComponent, which is where each item
            // receives its translation key and namespace.
            Language.LoadFile("CALDARIX.Controls.Forms.DefaultContextMenuStrip.lang.xml", false);

            InitializeComponent();
            // The control is attached last; it can also be replaced or cleared later through
            // textBoxBaseControl, and every handler checks it for null.
            textBoxBaseControl = textBoxBase;

        }
        public DefaultContextMenuStripCALDARIX() : this(null, null) {

        }
        public DefaultContextMenuStripCALDARIX(TextBoxBase textBoxBase) : this(textBoxBase, null) {

        }
        public DefaultContextMenuStripCALDARIX(System.ComponentModel.IContainer container) : this(null, container) {

        }


        /// <summary>
        /// Items are added in the order Undo, Redo, separator, Select All, separator, Cut, Copy,
        /// Paste, Delete. The Delete item's Name is "_ToolStripMenuItem_Delete", not its field
        /// name, so lookups by Name must use that string. Layout is suspended while the items are
        /// configured and resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent() {
            this._ToolStripMenuItem_Undo = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_Redo = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_SelectAll = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_Cut = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_Copy = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_Paste = new ToolStripMenuItemCALDARIX();
            this._ToolStripMenuItem_remove = new ToolStripMenuItemCALDARIX();
            this._ToolStripSeparator1 = new ToolStripSeparator();
            this._ToolStripSeparator2 = new ToolStripSeparator();
            this.SuspendLayout();
            //
            //menu
            //
            this.Items.AddRange(new ToolStripItem[] {
            this._ToolStripMenuItem_Undo,
            this._ToolStripMenuItem_Redo,
            this._ToolStripSeparator1,
            this._ToolStripMenuItem_SelectAll,
            this._ToolStripSeparator2,
            this._ToolStripMenuItem_Cut,
            this._ToolStripMenuItem_Copy,
            this._ToolStripMenuItem_Paste,
            this._ToolStripMenuItem_remove});
           
            //
            //Undo
            //
            this._ToolStripMenuItem_Undo.Image = CALDARIX.Properties.Resources.res_Bitmap_undo16x16;
            this._ToolStripMenuItem_Undo.Name = "_ToolStripMenuItem_Undo";
            this._ToolStripMenuItem_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            this._ToolStripMenuItem_Undo.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_Undo.Text = "undo";
            this._ToolStripMenuItem_Undo.translationKey = "undo";
            this._ToolStripMenuItem_Undo.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_Undo.Click += new EventHandler(EventHandler_ToolStripMenuItem_Undo_Click);
            //
            //Redo
            //
            this._ToolStripMenuItem_Redo.Image = CALDARIX.Properties.Resources.res_Bitmap_redo16x16;
            this._ToolStripMenuItem_Redo.Name = "_ToolStripMenuItem_Redo";
            this._ToolStripMenuItem_Redo.ShortcutKeys = Keys.Control | Keys.Y;
            this._ToolStripMenuItem_Redo.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_Redo.Text = "redo";
            this._ToolStripMenuItem_Redo.translationKey = "redo";
            this._ToolStripMenuItem_Redo.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_Redo.Click += new EventHandler(EventHandler_ToolStripMenuItem_Redo_Click);
            //
            //SelectAll
            //
            this._ToolStripMenuItem_SelectAll.Name = "_ToolStripMenuItem_SelectAll";
            this._ToolStripMenuItem_SelectAll.ShortcutKeys = Keys.Control | Keys.A;
            this._ToolStripMenuItem_SelectAll.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_SelectAll.Text = "mark";
            this._ToolStripMenuItem_SelectAll.translationKey = "mark";
            this._ToolStripMenuItem_SelectAll.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_SelectAll.Click += new EventHandler(EventHandler_ToolStripMenuItem_SelectAll_Click);
            //
            //Cut
            //
            this._ToolStripMenuItem_Cut.Image = CALDARIX.Properties.Resources.res_Bitmap_Cut;
            this._ToolStripMenuItem_Cut.Name = "_ToolStripMenuItem_Cut";
            this._ToolStripMenuItem_Cut.ShortcutKeys = Keys.Control | Keys.X;
            this._ToolStripMenuItem_Cut.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_Cut.Text = "cut";
            this._ToolStripMenuItem_Cut.translationKey = "cut";
            this._ToolStripMenuItem_Cut.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_Cut.Click += new EventHandler(EventHandler_ToolStripMenuItem_Cut_Click);
            //
            //Copy
            //
            this._ToolStripMenuItem_Copy.Image = CALDARIX.Properties.Resources.res_Bitmap_Copy;
            this._ToolStripMenuItem_Copy.Name = "_ToolStripMenuItem_Copy";
            this._ToolStripMenuItem_Copy.ShortcutKeys = Keys.Control | Keys.C;
            this._ToolStripMenuItem_Copy.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_Copy.Text = "copy";
            this._ToolStripMenuItem_Copy.translationKey = "copy";
            this._ToolStripMenuItem_Copy.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_Copy.Click += new EventHandler(EventHandler_ToolStripMenuItem_Copy_Click);
            //
            //Paste
            //
            this._ToolStripMenuItem_Paste.Image = CALDARIX.Properties.Resources.res_Bitmap_Paste16x16;
            this._ToolStripMenuItem_Paste.Name = "_ToolStripMenuItem_Paste";
            this._ToolStripMenuItem_Paste.ShortcutKeys = Keys.Control | Keys.V;
            this._ToolStripMenuItem_Paste.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_Paste.Text = "paste";
            this._ToolStripMenuItem_Paste.translationKey = "paste";
            this._ToolStripMenuItem_Paste.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_Paste.Click += new EventHandler(EventHandler_ToolStripMenuItem_Paste_Click);

            //
            //remove
            //
            this._ToolStripMenuItem_remove.Image = CALDARIX.Properties.Resources.res_Bitmap_deleteBlack16x16;
            this._ToolStripMenuItem_remove.Name = "_ToolStripMenuItem_Delete";
            this._ToolStripMenuItem_remove.ShortcutKeys = Keys.Delete;
            this._ToolStripMenuItem_remove.Size = new System.Drawing.Size(153, 22);
            this._ToolStripMenuItem_remove.Text = "delete";
            this._ToolStripMenuItem_remove.translationKey = "delete";
            this._ToolStripMenuItem_remove.translationNameSpace = "caldarix.contextmenu";
            this._ToolStripMenuItem_remove.Click += new EventHandler(EventHandler_ToolStripMenuItem_Remove_Click);

            //
            //DefaultContextMenuStrip
            //
            this.ResumeLayout(false);

        }


      



        /// <summary>
        /// Raises the OnOpening event.
        /// </summary>
        /// <param name="e">A CancelEventArgs that contains the event data.</param>
        protected override void OnOpening(System.ComponentModel.CancelEventArgs e) {
            // The base call raises Opening to subscribers first, so the Enabled values set below
            // override anything those handlers set on the same items.
            base.OnOpening(e);
            // With no attached control or with useOwnOpenEvent false, the items keep whatever
            // Enabled state they already had.
            if (_textBoxBaseControl != null && useOwnOpenEvent) {
                // Delete, Copy and Cut share one condition: they are enabled only when at least
                // one character is selected.
                _ToolStripMenuItem_remove.Enabled = _ToolStripMenuItem_Copy.Enabled = _ToolStripMenuItem_Cut.Enabled = _textBoxBaseControl.SelectionLength > 0;
                if (_textBoxBaseControl is RichTextBox) {
                    // A RichTextBox can also paste images, so image content on the clipboard
                    // enables Paste there, but only text does for other controls.
                    _ToolStripMenuItem_Paste.Enabled = (Clipboard.ContainsText() | Clipboard.ContainsImage());
                }
                else {
                    _ToolStripMenuItem_Paste.Enabled = Clipboard.ContainsText();
                }

                _ToolStripMenuItem_SelectAll.Enabled = !string.IsNullOrEmpty(_textBoxBaseControl.Text);
                if (_textBoxBaseControl is RichTextBox) {
                    // Only a RichTextBox exposes CanRedo; for other controls, Redo keeps its
                    // previous Enabled state.
                    _ToolStripMenuItem_Redo.Enabled = ((RichTextBox)_textBoxBaseControl).CanRedo;
                }
                _ToolStripMenuItem_Undo.Enabled = _textBoxBaseControl.CanUndo;
            }

        }

        private void EventHandler_ToolStripMenuItem_Undo_Click(object sender, EventArgs e) {
            // Any undoClick subscriber takes over entirely, and the return skips the built-in
            // Undo; every click handler below follows this same pattern.
            if (undoClick != null) {
                undoClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                _textBoxBaseControl.Undo();
            }
        }

       
        private void EventHandler_ToolStripMenuItem_Redo_Click(object sender, EventArgs e) {
            if (redoClick != null) {
                redoClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                // A control implementing ICommand gets its own redo() even if it is also a
                // RichTextBox; other plain text boxes get no redo at all.
                if (_textBoxBaseControl is ICommand) {
                    ((ICommand)_textBoxBaseControl).redo();
                    return;
                }
                else if (_textBoxBaseControl is RichTextBox) {
                    ((RichTextBox)_textBoxBaseControl).Redo();
                }
            }
        }


        private void EventHandler_ToolStripMenuItem_Remove_Click(object sender, EventArgs e) {
            if (removeClick != null) {
                removeClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                // With nothing selected, one character at the caret is selected first, so Delete
                // removes the character after the caret, as the Delete key does. Assigning an
                // empty string to SelectedText then removes the selection.
                if (string.IsNullOrEmpty(_textBoxBaseControl.SelectedText)) {
                    _textBoxBaseControl.SelectionLength = 1;
                }
                _textBoxBaseControl.SelectedText = string.Empty;
            }
        }

        private void EventHandler_ToolStripMenuItem_Paste_Click(object sender, EventArgs e) {
            if (pasteClick != null) {
                pasteClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                _textBoxBaseControl.Paste();
            }
        }

        private void EventHandler_ToolStripMenuItem_Copy_Click(object sender, EventArgs e) {
            if (copyClick != null) {
                copyClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                _textBoxBaseControl.Copy();
            }
        }
       
        
        private void EventHandler_ToolStripMenuItem_Cut_Click(object sender, EventArgs e) {
            if (cutClick != null) {
                cutClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                _textBoxBaseControl.Cut();
            }
        }

        private void EventHandler_ToolStripMenuItem_SelectAll_Click(object sender, EventArgs e) {
            if (selectAllClick != null) {
                selectAllClick(sender, e);
                return;
            }

            if (_textBoxBaseControl != null) {
                _textBoxBaseControl.SelectAll();
            }
        }
    }
}
