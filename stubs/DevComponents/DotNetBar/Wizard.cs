// Stand-in for the DevComponents DotNetBar library: the wizard and its pages, with Back, Next, Finish and Cancel buttons on WinForms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    /// <summary>Raised before a page is shown.</summary>
    public class WizardCancelPageChangeEventArgs : CancelEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage oldPage, WizardPage newPage)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        public WizardPage OldPage { get; private set; }
        public WizardPage NewPage { get; private set; }
    }

    /// <summary>
    /// A page of a Wizard. Its button events are raised when the wizard's buttons are pressed
    /// while it is shown; Cancel keeps the wizard on the page.
    /// </summary>
    [ToolboxItem(false)]
    public class WizardPage : PanelControl
    {
        private eWizardButtonState _nextButtonEnabled;
        private eWizardButtonState _nextButtonVisible;
        private eWizardButtonState _finishButtonEnabled;
        private bool _interiorPage = true;
        private string _pageTitle = string.Empty;
        private string _pageDescription = string.Empty;

        internal Wizard _wizard;

        public WizardPage()
        {
            BackColor = SystemColors.Control;
        }

        public event CancelEventHandler BackButtonClick;
        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler FinishButtonClick;
        public event WizardCancelPageChangeEventHandler BeforePageDisplayed;

        public eWizardButtonState NextButtonEnabled
        {
            get { return _nextButtonEnabled; }
            set
            {
                _nextButtonEnabled = value;
                OnPageChanged();
            }
        }

        public eWizardButtonState NextButtonVisible
        {
            get { return _nextButtonVisible; }
            set
            {
                _nextButtonVisible = value;
                OnPageChanged();
            }
        }

        public eWizardButtonState FinishButtonEnabled
        {
            get { return _finishButtonEnabled; }
            set
            {
                _finishButtonEnabled = value;
                OnPageChanged();
            }
        }

        /// <summary>An interior page is shown below the header with the page title; other pages fill the wizard above the buttons.</summary>
        public bool InteriorPage
        {
            get { return _interiorPage; }
            set
            {
                _interiorPage = value;
                OnPageChanged();
            }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value ?? string.Empty;
                OnPageChanged();
            }
        }

        public string PageDescription
        {
            get { return _pageDescription; }
            set
            {
                _pageDescription = value ?? string.Empty;
                OnPageChanged();
            }
        }

        private void OnPageChanged()
        {
            if (_wizard != null)
            {
                _wizard.OnPageChanged(this);
            }
        }

        internal bool RaiseBackButtonClick()
        {
            return Raise(BackButtonClick);
        }

        internal bool RaiseNextButtonClick()
        {
            return Raise(NextButtonClick);
        }

        internal bool RaiseFinishButtonClick()
        {
            return Raise(FinishButtonClick);
        }

        /// <summary>Raises BeforePageDisplayed; false when a handler cancelled.</summary>
        internal bool RaiseBeforePageDisplayed(WizardPage oldPage)
        {
            WizardCancelPageChangeEventArgs args = new WizardCancelPageChangeEventArgs(oldPage, this);
            WizardCancelPageChangeEventHandler handler = BeforePageDisplayed;
            if (handler != null)
            {
                handler(this, args);
            }
            return !args.Cancel;
        }

        /// <summary>Raises a cancelable button event; false when a handler cancelled.</summary>
        private bool Raise(CancelEventHandler handler)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (handler != null)
            {
                handler(this, args);
            }
            return !args.Cancel;
        }
    }

    /// <summary>The pages of a Wizard in their order.</summary>
    public class WizardPageCollection : CollectionBase
    {
        private readonly Wizard _wizard;

        internal WizardPageCollection(Wizard wizard)
        {
            _wizard = wizard;
        }

        internal WizardPage this[int index]
        {
            get { return (WizardPage)List[index]; }
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
            {
                List.Add(page);
            }
        }

        internal int IndexOf(WizardPage page)
        {
            return List.IndexOf(page);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is WizardPage))
            {
                throw new ArgumentException("Only wizard pages can be added.", "value");
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _wizard.OnPageAdded((WizardPage)value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            _wizard.OnPageRemoved((WizardPage)value);
        }
    }

    /// <summary>
    /// Shows one page at a time with a header (title and description of interior pages) and the
    /// Back, Next, Finish, Cancel and Help buttons below. Next and Back move through WizardPages
    /// after the page's button event (which may cancel) and the new page's BeforePageDisplayed.
    /// </summary>
    [ToolboxItem(true)]
    public class Wizard : UserControl
    {
        private const int HeaderHeight = 65;
        private const int FooterHeight = 46;

        private readonly WizardPageCollection _pages;
        private readonly ElementStyle _headerStyle = new ElementStyle();
        private readonly ElementStyle _footerStyle = new ElementStyle();
        private readonly Button _buttonBack = new Button();
        private readonly Button _buttonNext = new Button();
        private readonly Button _buttonFinish = new Button();
        private readonly Button _buttonCancel = new Button();
        private readonly Button _buttonHelp = new Button();
        private WizardPage _selectedPage;
        private Font _headerCaptionFont;
        private eWizardFormAcceptButton _formAcceptButton;

        public Wizard()
        {
            _pages = new WizardPageCollection(this);
            SetStyle(ControlStyles.ResizeRedraw, true);
            InitButton(_buttonBack, "< Back", 0, EventHandler_Back_Click);
            InitButton(_buttonNext, "Next >", 1, EventHandler_Next_Click);
            InitButton(_buttonFinish, "Finish", 2, EventHandler_Finish_Click);
            InitButton(_buttonCancel, "Cancel", 3, EventHandler_Cancel_Click);
            // The Help button gets no click handler, so pressing it raises no event in this stub,
            // unlike DotNetBar's Wizard, which raises HelpButtonClick.
            InitButton(_buttonHelp, "Help", 4, null);
            _buttonHelp.Visible = false;
            Size = new Size(548, 375);
        }

        public Wizard(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        private void InitButton(Button button, string text, int tabIndex, EventHandler click)
        {
            button.Text = text;
            button.TabIndex = tabIndex;
            button.Size = new Size(75, 23);
            if (click != null)
            {
                button.Click += click;
            }
            Controls.Add(button);
        }

        #region Events and properties

        public event CancelEventHandler CancelButtonClick;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardPageCollection WizardPages
        {
            get { return _pages; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle HeaderStyle
        {
            get { return _headerStyle; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle FooterStyle
        {
            get { return _footerStyle; }
        }

        public Font HeaderCaptionFont
        {
            get { return _headerCaptionFont ?? new Font(Font, FontStyle.Bold); }
            set
            {
                _headerCaptionFont = value;
                Invalidate();
            }
        }

        public int FinishButtonTabIndex
        {
            get { return _buttonFinish.TabIndex; }
            set { _buttonFinish.TabIndex = value; }
        }

        public bool HelpButtonVisible
        {
            get { return _buttonHelp.Visible; }
            set
            {
                _buttonHelp.Visible = value;
                PerformLayout();
            }
        }

        /// <summary>NextOrFinish makes the form's accept button the Next button, or Finish where Next cannot be used.</summary>
        public eWizardFormAcceptButton FormAcceptButton
        {
            get { return _formAcceptButton; }
            set
            {
                _formAcceptButton = value;
                UpdateButtons();
            }
        }

        public string LicenseKey { get; set; }

        public string BackButtonText
        {
            get { return _buttonBack.Text; }
            set { _buttonBack.Text = value; }
        }

        public string NextButtonText
        {
            get { return _buttonNext.Text; }
            set { _buttonNext.Text = value; }
        }

        public string FinishButtonText
        {
            get { return _buttonFinish.Text; }
            set { _buttonFinish.Text = value; }
        }

        public string CancelButtonText
        {
            get { return _buttonCancel.Text; }
            set { _buttonCancel.Text = value; }
        }

        public string HelpButtonText
        {
            get { return _buttonHelp.Text; }
            set { _buttonHelp.Text = value; }
        }

        #endregion

        #region Pages

        internal void OnPageAdded(WizardPage page)
        {
            page._wizard = this;
            if (page.Parent != this)
            {
                Controls.Add(page);
            }
            page.Visible = false;
            if (_selectedPage == null)
            {
                ShowPage(page);
            }
            else
            {
                UpdateButtons();
            }
            PerformLayout();
        }

        internal void OnPageRemoved(WizardPage page)
        {
            page._wizard = null;
            if (page.Parent == this)
            {
                Controls.Remove(page);
            }
            if (page == _selectedPage)
            {
                _selectedPage = null;
                ShowPage(_pages.Count > 0 ? _pages[0] : null);
            }
            UpdateButtons();
        }

        internal void OnPageChanged(WizardPage page)
        {
            if (page == _selectedPage)
            {
                UpdateButtons();
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>Shows a page after its BeforePageDisplayed, unless a handler cancels.</summary>
        private bool ShowPage(WizardPage page)
        {
            if (page == _selectedPage)
            {
                return true;
            }
            if (page != null && !page.RaiseBeforePageDisplayed(_selectedPage))
            {
                return false;
            }
            WizardPage old = _selectedPage;
            _selectedPage = page;
            if (page != null)
            {
                page.Visible = true;
                page.BringToFront();
            }
            if (old != null)
            {
                old.Visible = false;
            }
            UpdateButtons();
            PerformLayout();
            Invalidate();
            return true;
        }

        private int SelectedIndex
        {
            get { return _selectedPage == null ? -1 : _pages.IndexOf(_selectedPage); }
        }

        private void UpdateButtons()
        {
            int index = SelectedIndex;
            int last = _pages.Count - 1;
            WizardPage page = _selectedPage;
            _buttonBack.Enabled = index > 0;
            _buttonNext.Visible = page == null || page.NextButtonVisible != eWizardButtonState.False;
            _buttonNext.Enabled = page != null && State(page.NextButtonEnabled, index < last);
            _buttonFinish.Enabled = page != null && State(page.FinishButtonEnabled, index == last);
            _buttonCancel.Enabled = true;
            Form form = FindForm();
            if (form != null)
            {
                // Escape presses the wizard's Cancel
                form.CancelButton = _buttonCancel;
                if (_formAcceptButton == eWizardFormAcceptButton.NextOrFinish)
                {
                    form.AcceptButton = _buttonNext.Visible && _buttonNext.Enabled ? _buttonNext : _buttonFinish;
                }
            }
        }

        private static bool State(eWizardButtonState state, bool auto)
        {
            return state == eWizardButtonState.Auto ? auto : state == eWizardButtonState.True;
        }

        #endregion

        #region Buttons

        private void EventHandler_Back_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index > 0 && _selectedPage.RaiseBackButtonClick())
            {
                ShowPage(_pages[index - 1]);
            }
        }

        private void EventHandler_Next_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index >= 0 && _buttonNext.Enabled && _selectedPage.RaiseNextButtonClick() && index + 1 < _pages.Count)
            {
                ShowPage(_pages[index + 1]);
            }
        }

        private void EventHandler_Finish_Click(object sender, EventArgs e)
        {
            if (_selectedPage != null)
            {
                _selectedPage.RaiseFinishButtonClick();
            }
        }

        private void EventHandler_Cancel_Click(object sender, EventArgs e)
        {
            CancelEventHandler handler = CancelButtonClick;
            if (handler != null)
            {
                handler(this, new CancelEventArgs());
            }
        }

        #endregion

        #region Layout and painting

        private bool ShowsHeader
        {
            get { return _selectedPage == null || _selectedPage.InteriorPage; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle client = ClientRectangle;
            int footerTop = Math.Max(0, client.Height - FooterHeight);
            int x = client.Width - 8;
            Button[] buttons = new Button[] { _buttonHelp, _buttonCancel, _buttonFinish, _buttonNext, _buttonBack };
            foreach (Button button in buttons)
            {
                if (!button.Visible && button != _buttonNext)
                {
                    continue;
                }
                x -= button.Width;
                button.Location = new Point(x, footerTop + (FooterHeight - button.Height) / 2);
                x -= button == _buttonFinish ? 12 : 4;
            }
            foreach (WizardPage page in _pages)
            {
                page.Bounds = page.InteriorPage
                    ? new Rectangle(7, HeaderHeight + 7, Math.Max(0, client.Width - 14), Math.Max(0, footerTop - HeaderHeight - 19))
                    : new Rectangle(0, 0, client.Width, footerTop);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle client = ClientRectangle;
            int footerTop = Math.Max(0, client.Height - FooterHeight);
            StylePainter.Paint(e.Graphics, new Rectangle(0, footerTop, client.Width, FooterHeight), _footerStyle);
            if (ShowsHeader)
            {
                Rectangle header = new Rectangle(0, 0, client.Width, HeaderHeight);
                StylePainter.Paint(e.Graphics, header, _headerStyle);
                if (_selectedPage != null)
                {
                    Font caption = HeaderCaptionFont;
                    TextRenderer.DrawText(e.Graphics, _selectedPage.PageTitle, caption,
                        new Rectangle(12, 8, client.Width - 24, caption.Height + 4), ForeColor, TextFormatFlags.Left | TextFormatFlags.NoPrefix);
                    TextRenderer.DrawText(e.Graphics, _selectedPage.PageDescription, Font,
                        new Rectangle(24, 12 + caption.Height, client.Width - 36, HeaderHeight - caption.Height - 14), ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                }
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateButtons();
        }

        #endregion
    }
}
