/*
 * Shows one wizard page at a time in the page panel and steps through pages by their
 * sm_previousPage and sm_nextPage links, refreshing button states after each step. Finish returns
 * the current page's sm_finish result, while cancel always returns true. sm_currentPage must be
 * set before the form loads, since the Load handler reads it.
 */
using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;

namespace SocialMap.Core.Controls.Dialogs
{
    public partial class SM_Wizard : SM_DialogDraft
    {


        private SM_WizardPage _currentPage;

        public SM_Wizard()
        {
            InitializeComponent();
            // Adding the panel to components means Dispose also disposes it.
            this.components.Add(sm_wizardPagePanel); 
        }

        public SM_WizardPage sm_currentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                // Clearing first leaves only the new page in the panel; setting null leaves it
                // empty.
                this.sm_wizardPagePanel.Controls.Clear();
                if (_currentPage != null)
                {
                    _currentPage.sm_window = sm_window;
                    _currentPage.sm_parentWizard = this;
                    _currentPage.Dock = DockStyle.Fill;
                    this.sm_wizardPagePanel.Controls.Add(_currentPage);
                }
            }
        }

        public void sm_validate()
        {
            this.sm_enableButtons();
        }

        private void sm_enableButtons()
        {
            // Previous and Next are enabled only when the matching link is set, and Finish follows
            // sm_canFinish.
            sm_previousButton.Enabled = !(this._currentPage.sm_previousPage == null);
            sm_nextButton.Enabled = !(this._currentPage.sm_nextPage == null);
            _buttonOk.Enabled =  this._currentPage.sm_canFinish;
        }

        private void sm_previousButton_Click(object sender, EventArgs e)
        {
            if (this.sm_currentPage.sm_previousPage != null)
            {
                // Relinks the target back to the page being left so Next returns here; from B with
                // previous A, A.sm_nextPage becomes B and A is shown.
                this.sm_currentPage.sm_previousPage.sm_nextPage = this.sm_currentPage;
                this.sm_currentPage = sm_currentPage.sm_previousPage;
                this.sm_enableButtons();
            }
        }

        private void sm_nextButton_Click(object sender, EventArgs e)
        {
            if (this.sm_currentPage.sm_nextPage != null)
            {
                // Relinks the target's previous link to this page so Previous retraces the path
                // taken.
                this.sm_currentPage.sm_nextPage.sm_previousPage = this.sm_currentPage;
                this.sm_currentPage = this.sm_currentPage.sm_nextPage;
                this.sm_enableButtons();
            }
        }
        protected override bool sm_onCancelButtonClick()
        {
            return true;
        }
        protected override bool sm_onOkButtonClick()
        {
            return sm_currentPage.sm_finish();
        }

        private void SM_Wizard_Load(object sender, EventArgs e)
        {
            this.sm_validate();
        }
    }
}
