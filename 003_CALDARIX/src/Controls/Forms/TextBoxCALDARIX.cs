/*
 * Text box that reports clipboard operations as paired events and can take its watermark and
 * tooltip from the translation tables. WndProc watches the copy, cut and paste window messages. It
 * raises an "-ing" event before the base control handles the message and an "-ed" event after it,
 * so handlers see the text both before and after the change. The Can* properties and Delete
 * describe and perform clipboard actions, and explicit interface members route the CALDARIX
 * clipboard interfaces to the inherited methods. Translation writes WatermarkText, not Text, and
 * the translated tooltip is applied only when a ToolTip component has been attached through
 * toolTip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;



namespace CALDARIX.Controls.Forms
{
    public class TextBoxCALDARIX : DevComponents.DotNetBar.Controls.TextBoxX, CALDARIX.Interfaces.IClipboardHandler, CALDARIX.Interfaces.ISelectable, CALDARIX.Interfaces.IPasteable, CALDARIX.Interfaces.ITranslate
    {
        #region font/context menu clipboardhandling

        #region   properties

        /// <summary>
        /// CALDARIX_PublicProperty(Desc='Kann ausgeschnitten werden')
        /// </summary>
        public bool CanCut
        {
            // Cutting needs a writable box and a non-empty selection; CanDelete uses the same
            // rule.
            get { return !this.ReadOnly && this.SelectionLength > 0; }
        }

        /// <summary>
        ///  CALDARIX_PublicProperty(Desc='Kann kopiert werden')
        /// </summary>
        public bool CanCopy
        {
            // Copying needs only a selection, so it also works on a read-only box.
            get { return this.SelectionLength > 0; }
        }

        /// <summary>
        ///  CALDARIX_PublicProperty(Desc='Kann eingefügt werden')
        /// </summary>
        public bool CanPaste
        {
            // Depends only on the clipboard holding text, not on ReadOnly or on the selection.
            get { return Clipboard.ContainsText(); }
        }

        /// <summary>
        ///  CALDARIX_PublicProperty(Desc='Kann alles ausgewählt werden')
        /// </summary>
        public bool CanSelectAll
        {
            // True whenever there is any text, even if all of it is already selected.
            get { return !String.IsNullOrEmpty(Text); }
        }

        /// <summary>
        ///  CALDARIX_PublicProperty(Desc='Kann gelöscht werden')
        /// </summary>
        public bool CanDelete
        {
            get { return (this.ReadOnly == false) && this.SelectionLength > 0; }
        }



        #endregion

        #region methods

        /// <summary>
        /// Löscht den markierten Inhalt
        /// </summary>
        public void Delete()
        {
            // Replacing the selection with an empty string removes it. With no selection, nothing
            // is inserted and the text stays the same.
            this.SelectedText = String.Empty;
        }

        #endregion


        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the container that Dispose releases; no child components are added here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// event was nach dem einfügen ausgelöst wird
        /// </summary>
        [Category("OS Events")]
        [Description("event was nach dem einfügen ausgelöst wird")]
        public event EventHandler textPasted;

        /// <summary>
        /// event was bei einfügen ausgelöst wird
        /// </summary>
        [Category("OS Events")]
        [Description("event was bei einfügen ausgelöst wird")]
        public event EventHandler textPasting;

        /// <summary>
        /// event was nach dem Kopieren ausgelöst wird
        /// </summary>
        [Description("event was nach dem Kopieren ausgelöst wird")]
        [Category("OS Events")]
        public event EventHandler textCopied;

        /// <summary>
        /// event was bei Kopieren ausgelöst wird
        /// </summary>
        [Description("event was bei Kopieren ausgelöst wird")]
        [Category("OS Events")]
        public event EventHandler textCoping;

        /// <summary>
        /// event was nach dem Ausschneiden ausgelöst wird
        /// </summary>
        [Category("OS Events")]
        [Description("event was nach dem Ausschneiden ausgelöst wird")]
        public event EventHandler textCutted;


        /// <summary>
        /// event was bei Ausschneiden ausgelöst wird
        /// </summary>
        [Category("OS Events")]
        [Description("event was bei Ausschneiden ausgelöst wird")]
        public event EventHandler textCutting;

        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt gepastet wurde
        /// </summary>
        protected void onTextPasted()
        {
            EventHandler handler = textPasted;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }

        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt gepastet wird
        /// </summary>
        protected void onTextPasting()
        {
            EventHandler handler = textPasting;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }
        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt Kopiert wurde
        /// </summary>
        protected void onTextCopied()
        {
            EventHandler handler = textCopied;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }
        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt Kopiert wird
        /// </summary>
        protected void onTextCoping()
        {
            EventHandler handler = textCoping;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }
        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt ausgeschnitten wurde
        /// </summary>
        protected void onTextCutted()
        {
            EventHandler handler = textCutted;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }
        /// <summary>
        /// welches Event ausgelöst werden soll wenn der Inhalt ausgeschnitten wird
        /// </summary>
        protected void onTextCutting()
        {
            EventHandler handler = textCutting;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }

        public TextBoxCALDARIX()
            : this(null)
        {
        }

        /// <summary>
        /// The container registration and InitializeComponent run before the context menu is
        /// created. Every instance gets its own DefaultContextMenuStripCALDARIX bound to this box,
        /// set to use its own open event and to hide the redo entry.
        /// </summary>
        public TextBoxCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            this.InitializeComponent();
            ContextMenuStrip = new DefaultContextMenuStripCALDARIX(this);

            (ContextMenuStrip as DefaultContextMenuStripCALDARIX).useOwnOpenEvent = true;
            (ContextMenuStrip as DefaultContextMenuStripCALDARIX).showRedo = false;

            // Gives the box the square-cornered "TextBoxBorder" style from the DotNetBar styling.
            Border.Class = "TextBoxBorder";
            Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        }


        #region constants


        // The messages must be right for it to work

        private const Int32 WM_COPY = 769;
        /// <summary>
        /// Standard Win32 message numbers: WM_CUT 768 is 0x0300, WM_COPY 769 is 0x0301 and WM_PASTE
        /// 770 is 0x0302. WndProc matches on exactly these values.
        /// </summary>
        private const Int32 WM_CUT = 768;
        private const Int32 WM_PASTE = 770;
        private const Int32 WM_CLEAR = 771;
        private const Int32 WM_UNDO = 772;
        private const System.Int32 EM_UNDO = 0xC7;
        private const int EM_CANUNDO = 0x00C6;
        #endregion

        #region methods

        /// <summary>
        /// Runs the action on the thread that owns the control: through Invoke from other threads,
        /// which waits until the action finishes, or directly otherwise.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
                action();
        }

        /// <summary>
        /// Border of the Control
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DevComponents.DotNetBar.ElementStyle Border
        {
            get { return base.Border; }
        }

        #endregion

        /// <summary>
        /// Each clipboard message is seen twice. Before base.WndProc the "-ing" events fire while
        /// the text is still unchanged; after it the "-ed" events fire with the result applied. All
        /// other messages pass straight through without raising an event.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_COPY:
                    onTextCoping();
                    break;
                case WM_PASTE:
                    onTextPasting();
                    break;
                case WM_CUT:
                    onTextCutting();
                    break;
                default:
                    break;
            }

            // base.WndProc performs the actual copy, cut or paste. If the second switch ran before
            // this call, the "-ed" events would fire before the text changed.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_COPY:
                    onTextCopied();
                    break;
                case WM_PASTE:
                    onTextPasted();
                    break;
                case WM_CUT:
                    onTextCutted();
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region translation

        bool _useTranslation = true;

        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }

        public void translate()
        {
            // Needs both translation permission and WatermarkEnabled. With the watermark off,
            // nothing is looked up, the tooltip is left alone and isTranslated keeps its value.
            if (canUseTranslation && WatermarkEnabled)
            {
                // The translated string becomes the watermark, which is shown only while the box
                // is empty, so typed content is never overwritten.
                WatermarkText = CALDARIX.Helpers.Language.Instance().sm_getText2(CALDARIX.Helpers.Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                setLangaugeToolTip();
                _isTranlated = true;
            }
        }

        void setLangaugeToolTip()
        {
            // Without an attached ToolTip component there is nowhere to show the text, so neither
            // the lookup nor the update of _toolTipText happens.
            if (toolTip != null)
            {
                if (canUseTranslation)
                {
                    _toolTipText = CALDARIX.Helpers.Language.Instance().sm_getTooltipText2(CALDARIX.Helpers.Language.combineNameSpaceAndKey(new string[] { translationNameSpace, translationKey }));

                    // An empty translation leaves any earlier tooltip on the component untouched
                    // rather than clearing it.
                    if (!string.IsNullOrEmpty(toolTipText))
                    {
                        toolTip.SetToolTip(this, toolTipText);
                    }
                }
            }
        }

        string _translationKey;
        /// <summary>
        /// Die ID unter welcher die Übersetzung gefunden werden kann
        /// </summary>
        [DefaultValue(null)]
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                // TranslateFunctions writes the normalised key through the out parameter;
                // translate runs only when it returns true.
                if (CALDARIX.Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Setting the current value again is a no-op.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Filled only by setLangaugeToolTip, so it stays null until a tooltip translation has run
        /// with a ToolTip attached.
        /// </summary>
        string _toolTipText;
        /// <summary>
        /// Der übersetzte Tooltiptext
        /// </summary>
        [Category("Translation")]
        [Browsable(true)]
        [Description("Wurde dieses Control schon übersetzt")]
        public string toolTipText
        {
            get { return _toolTipText; }
        }

        bool _isTranlated;
        /// <summary>
        /// Wurde dieses Control schon übersetzt
        /// </summary>
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)] 
        public bool isTranslated
        {
            get { return _isTranlated; }
        }

        private string _translationNameSpace;
        /// <summary>
        /// Der Namespace für die Übersetung
        /// </summary>
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue(null)]
        [Category("Translation")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Same pattern as translationKey: the helper assigns the field, and a true result
                // triggers translate.
                if (CALDARIX.Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            } 
        }
        private ToolTip _toolTip;

        [Browsable(true)]
        [Category("Translation")]
        [Description("Der tooltip")]
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                // Only a different instance triggers setLangaugeToolTip, which pushes the
                // translated text onto the new ToolTip. Assigning null just stores null, because
                // the helper returns early.
                if (_toolTip != value)
                {
                    _toolTip = value;
                    setLangaugeToolTip();
                }
            }
        }
        #endregion

        #region Interfaces 

        void CALDARIX.Interfaces.IClipboardHandler.Cut()
        {
            // Inside the class, the unqualified call binds to the inherited public Cut, not back
            // to this explicit member, so there is no recursion. The same holds for Copy,
            // SelectAll and Paste below.
            Cut();
        }

        void CALDARIX.Interfaces.IClipboardHandler.Copy()
        {
            Copy();
        }

        void CALDARIX.Interfaces.ISelectable.SelectAll()
        {
            SelectAll();
        }
        void CALDARIX.Interfaces.IPasteable.Paste()
        {
            Paste();
        }

        #endregion
    }
}
