/*
 * Small always-on-top window that shows the progress of OSCI work through a progress bar, a
 * translated label and an animation. Callers run sm_start with a step count, then sm_step for each
 * unit of work and sm_end to finish. Each call can switch the label's translation key and returns
 * this, or null once the dialog is disposing, disposed or cancelled. Control updates go through
 * execute, which marshals them onto the UI thread. Clicking Cancel sets sm_isAborting, and after
 * that every later update is skipped for the life of this instance.
 */
using System;

using System.Windows.Forms;
using System.Reflection;

namespace SocialMap.Connector.Osci.Controls.Dialogs
{
    /// <summary>
    /// Warteanzeige für OSCI Aufrufe
    /// </summary>
    public partial class SM_DialogWait : SocialMap.Core.Controls.Dialogs.Drafts.SM_DialogDraft
    {
        /// <summary>
        /// Taken by execute only when the caller is already on the UI thread.
        /// </summary>
        private object thisLock = new object();
        /// <summary>
        /// Drives _progressBar under the process identifier osci_loading, which start, step and end
        /// all repeat.
        /// </summary>
        private CALDARIX.Helpers.ProgressbarHandler _processbarHandler;
        public SM_DialogWait()
        {
            sm_addLanguageFile("SocialMap.Connector.Osci.Controls.Dialogs.DialogWait.lang.xml");
            InitializeComponent();
            // Needs InitializeComponent to have run first, since that is where _progressBar is
            // created.
            _processbarHandler = new CALDARIX.Helpers.ProgressbarHandler(this._progressBar);
            _processbarHandler.hideAfterWork = false;
            _processbarHandler.processIdentifier = "osci_loading";
            TopMost = true;
            sm_useUserSettings = false;
            // Runs after InitializeComponent so Width and Height already hold the designer size
            // used to place the window.
            sm_loadWindowSettings();
            sm_isAborting = false;
        }
        /// <summary>
        /// Gibt einen Wert zurück ob das Dialogfenster disposed wurde
        /// </summary>
        public bool sm_isDisposed
        {
            get
            {
                // Treats a dialog that is still in the middle of disposal as disposed too, so the
                // sm_ methods stop before touching controls that are being torn down.
                return IsDisposed || Disposing;
            }
        }
        /// <summary>
        /// do not save window settings
        /// </summary>
        protected override void sm_saveWindowSettings()
        {
        }
        /// <summary>
        /// do not load window settings, place the window at the bottom right of the working area
        /// </summary>
        protected override void sm_loadWindowSettings()
        {
            StartPosition = FormStartPosition.Manual;
            // Places the window in the bottom right of the working area. With a 1920 by 1040
            // working area and a 300 by 160 form, the location is (1620, 880).
            Location = new System.Drawing.Point(SystemInformation.WorkingArea.Width - this.Width, SystemInformation.WorkingArea.Height - this.Height); ;
        }
        /// <summary>
        /// Initialisiert den Wartedialog
        /// </summary>
        public SM_DialogWait sm_start(int steps, string languageKey)
        {
            // Returns null without touching the bar when disposed or cancelled, so a chained call
            // on the result needs a null check. Otherwise it restarts the handler with steps as
            // the count for the following sm_step calls.
            if (sm_isDisposed)
            {
                return null;
            }
            if (sm_isAborting)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(languageKey))
            {
                _label.translationKey = languageKey;
            }
            execute(delegate
            {
                _processbarHandler.start(steps, "osci_loading");
            });
            return this;
        }
        /// <summary>
        /// Starts as Download, the enum's first member, which matches the image the designer sets.
        /// </summary>
        private SM_WaitAnimations _sm_currentAnimation;
        [System.ComponentModel.DefaultValue(SM_WaitAnimations.Download)]
        public SM_WaitAnimations sm_currentAnimation
        {
            get
            {
                return _sm_currentAnimation;
            }
            set
            {
                _sm_currentAnimation = value;
                // None matches no branch, so the picture keeps its current image and only the
                // stored value changes.
                if (_sm_currentAnimation == SM_WaitAnimations.Download)
                {
                    execute(delegate()
                    {
                        _pictureBox.Image = Properties.Resources.res_Animation_Download;
                        _pictureBox.Update();
                    });
                }
                else if (_sm_currentAnimation == SM_WaitAnimations.Upload)
                {
                    execute(delegate()
                    {
                        _pictureBox.Image = Properties.Resources.res_Animation_Upload;
                        _pictureBox.Update();
                    });
                }
                else if (_sm_currentAnimation == SM_WaitAnimations.Wait)
                {
                    execute(delegate()
                    {
                        _pictureBox.Image = Properties.Resources.res_Animation_Search;
                        _pictureBox.Update();
                    });
                }
            }
        }
        /// <summary>
        /// macht einen Schritt weiter
        /// </summary>
        public SM_DialogWait sm_step()
        {
            // Passes no key, so the label keeps its current text.
            return sm_step(null);
        }
        /// <summary>
        /// macht einen Schritt weiter
        /// </summary>
        public SM_DialogWait sm_step(string languageKey)
        {
            if (sm_isDisposed)
            {
                return null;
            }
            if (sm_isAborting)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(languageKey))
            {
                _label.translationKey = languageKey;
            }
            execute(delegate
            {
                _processbarHandler.step("osci_loading");
            });
            sm_isAborting = false;
            return this;
        }
        /// <summary>
        /// Führt die Methode im Threadsafe Kontext aus
        /// </summary>
        public override void execute(MethodInvoker action)
        {
            // Does nothing once the dialog is disposing, disposed or cancelled. Invoke is
            // synchronous, so a worker thread waits here until the UI thread has run the action;
            // it holds no lock meanwhile, as the UI thread may take it in the same call.
            if (!Disposing && !IsDisposed && !sm_isAborting)
            {
                if (InvokeRequired)
                {
                    Invoke(action);
                }
                else
                {
                    lock (thisLock)
                    {
                        action.Invoke();
                    }
                }
            }
        }
        /// <summary>
        /// Set to true by the Cancel handler with no public way back; the sm_ methods and execute
        /// check it before doing any update.
        /// </summary>
        public bool sm_isAborting
        {
            get;
            private set;
        }
        /// <summary>
        /// Cancel
        /// </summary>
        protected override bool sm_onCancelButtonClick()
        {
            // Set before the base handler runs, so any update requested from then on is skipped.
            sm_isAborting = true;
            return base.sm_onCancelButtonClick();
        }
        /// <summary>
        /// End
        /// </summary>
        public SM_DialogWait sm_end(string languageKey)
        {
            if (sm_isDisposed)
            {
                return null;
            }
            if (sm_isAborting)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(languageKey))
            {
                _label.translationKey = languageKey;
            }
            execute(delegate
            {
                _processbarHandler.end("osci_loading");
                _processbarHandler.forceEnd();
            });
            return this;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


        }
    }
}
