/*
 * Cutting here hides objekts instead of deleting them. execute and redo hide each live objekt and
 * mark it to be left out of saving, and undo shows it again and clears that mark. Both public
 * constructors chain to the private one, which sets the starting flags, then take the perspective,
 * tab page and data from the first objekt. Dispose removes from the objekts data only those
 * objekts that are still hidden and still marked, and only while canUndo holds. After Dispose,
 * canUndo and canRedo report false and the element list is null.
 */
using System;
using System.Collections.Generic;

using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    public class SM_ObjektCutCommand : ICommand, IDisposable, IxSocialMapPerspective
    {
        #region Variables

        private SM_SocialMapTabPageDraft _oldTabPage;
        private List<SM_Objekte> _elements;
		private SM_SocialMapPerspectiveData _data;
        private bool _isUndoable;
        private bool _isDisposed;

		#endregion

		#region Constructor

		/// <summary>
		/// Wraps the single objekt in a new one-item list and throws ArgumentException when it is
		/// null.
		/// </summary>
		public SM_ObjektCutCommand(SM_Objekte objekt): this()
		{
            if (objekt == null)
            {
                throw new ArgumentException("no objekt is given", "objekts");
            }
            this.sm_perspective = objekt.sm_currentPerspective;
			this._oldTabPage = objekt.sm_parentTabpage;
            this.sm_socialmapPerspective = objekt.sm_socialmapPerspective;
			this._elements = new List<SM_Objekte>();
			this._elements.Add(objekt);
			this._data = objekt.sm_perspectiveData;
		}

		/// <summary>
		/// The cut stays on the undo stack: the hidden objekts wait there for the paste, and only
		/// its Dispose removes the ones still hidden.
		/// </summary>
		public bool disposeAfterExecute
		{
			get { return false; }
		}

        /// <summary>
        /// Both canUndo and canRedo start true, and doTime starts at MinValue so that the first
        /// redo stamps the time.
        /// </summary>
        private SM_ObjektCutCommand() : base()
        {
            Language.LoadFile(@"SocialMap.Core.Controls.Commands.lang.xml", false);
            this._isUndoable = true;
            this._isRedoable = true;
            this._doTime = DateTime.MinValue;
        }

        /// <summary>
        /// The list is stored as given rather than copied, so Dispose later clears the caller's
        /// list instance. All context comes from objekts[0], so the objekts are taken to share one
        /// perspective and tab page.
        /// </summary>
        public SM_ObjektCutCommand(List<SM_Objekte> objekts) : this()
        {
            if (objekts == null || objekts.Count == 0)
            {
                throw new ArgumentException("no objekts are given", "objekts");
            }
            this.sm_perspective = objekts[0].sm_currentPerspective;
            this._oldTabPage = objekts[0].sm_parentTabpage;
            this._elements = objekts;
            this._data = objekts[0].sm_perspectiveData;
            this.sm_socialmapPerspective = objekts[0].sm_socialmapPerspective;
        }

        #endregion

		#region IxPerspective Members

		public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        /// <summary>
        /// Reads the data through the current perspective rather than through the _data field
        /// captured at construction, and returns null while no perspective is set.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData 
        { 
            get {
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            } 
        }

        public IPerspectivePlugin  sm_perspective { get; set; }

		#endregion

		#region Implementation of ICommand

        public bool canUndo
        {
            get
            {
                if (this._isDisposed)
                {
                    return false;
                }
                return _isUndoable;
            }
        }

		public bool execute()
		{
			return this.redo();
		}

		/// <summary>
		/// The time is stamped only on the first run, so later redos keep the original doTime.
		/// After a redo, only undo is allowed.
		/// </summary>
		public bool redo()
		{
            if (this._doTime == DateTime.MinValue)
            {
                _doTime = DateTime.Now;
            }
            _isUndoable = true;
            _isRedoable = false;
            return sm_showObjekt(false);
		}

        public bool undo()
		{
            _isUndoable = false;
            _isRedoable = true;
            return sm_showObjekt(true);
		}

		#endregion

		/// <summary>
		/// showIt and the saving-ignore state always get opposite values, so a hidden objekt is
		/// also skipped on saving. Elements that are no longer alive are passed over. The result is
		/// true whenever the list is non-empty, even if none of its elements were alive.
		/// </summary>
		private bool sm_showObjekt(bool showIt)
		{
            for (int i = 0; i < this._elements.Count; i++)
            {
                if (SM_SocialMapElementDraft.sm_isAlive(_elements[i]))
                {
                    this.sm_perspectiveData.sm_objektsData.sm_setVisiblity(_elements[i], showIt, false);
                    this.sm_perspectiveData.sm_objektsData.sm_setSavingIgnoreState(_elements[i], !showIt);
                }
            }
            return this._elements.Count > 0;
		}

		#region IDisposable Member

        public bool isDisposed
        {
            get
            {
                return _isDisposed;
            }
        }

		/// <summary>
		/// Because canUndo is false after an undo, an undone cut removes nothing and its objekts
		/// stay visible.
		/// </summary>
		public void Dispose()
		{
            if (this.canUndo && this._data != null)
            {
                for (int i = 0; i < this._elements.Count; i++)
                {
                    if (SM_SocialMapElementDraft.sm_isAlive(_elements[i]))
                    {
                        // An objekt that has been made visible again, for example by a paste,
                        // fails this test and is kept. Only the objekts still hidden and still
                        // ignored are removed.
                        if (_elements[i].sm_savingIgnoreState && !_elements[i].sm_visible)
                        {
                            this.sm_perspectiveData.sm_objektsData.sm_remove(_elements[i], false);
                        }
                    }
                }
            }
            this._elements.Clear();
            this._elements = null;
            this.sm_perspective = null;
            _isDisposed = true;
		}

		#endregion

		#region Properties

        #region sm_doTime

        private DateTime _doTime;
        public DateTime doTime
        {
            get
            {
                return _doTime;
            }
        }

        #endregion

        #region sm_canRedo

        private bool _isRedoable;
        public bool canRedo
        {
            get
            {
                if (this._isDisposed)
                {
                    return false;
                }
                return _isRedoable;
            }
        }

        #endregion

        #region sm_name

        private string _text;
        public string text
        {
            get
            {
                // The text is built on the first read and then cached. With one element it uses
                // that objekt's Text, and with three elements it passes the count "3".
                if (string.IsNullOrEmpty(_text))
                {
                    if (this._elements.Count == 1)
                    {
                        this._text = Language.GetText("cut", "socialmap.commands.objekt", this._elements[0].Text);
                    }
                    else
                    {
                        this._text = Language.GetText("cut", "socialmap.commands.objekts", this._elements.Count.ToString());
                    }
                }
                return _text;
            }
        }

        #endregion

        #endregion

        #region Overrides

        public override string ToString()
        {
            return this.text;
        }

        #endregion
    }
}
