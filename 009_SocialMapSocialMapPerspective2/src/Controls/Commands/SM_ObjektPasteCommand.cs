/*
 * Records a paste of one or more map objects onto another tab page so that it can be done, undone
 * and redone. A constructor captures the objects, their perspective and their current tab page.
 * sm_setParameter then supplies the target page, the action and an optional drop location, and it
 * must be called before execute or text. execute and redo both run sm_setValue towards the target
 * page with show set, while undo runs it towards the original page with show cleared. The Paste
 * action moves the originals themselves; any other action creates or re-shows copies, which are
 * collected in sm_copyObjects and announced through sm_creating.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using SocialMap.Core.Interfaces;
using CALDARIX.Helpers;
using System.ComponentModel;
using CALDARIX.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    /// <summary>
    /// Class to Undo or Redo a move/copy operation of a group of objekts
    /// </summary>
    public class SM_ObjektPasteCommand : ICommand, IDisposable
    {
        /// <summary>
        /// Chooses between moving the originals (Paste) and working on copies.
        /// </summary>
        private SM_ObjektPastCommandAction _action;
        /// <summary>
        /// The objects the command acts on. The list constructor stores the caller's list itself,
        /// not a copy, and Dispose sets this field to null.
        /// </summary>
        private List<SM_Objekte> _elements;
        /// <summary>
        /// Target page set by sm_setParameter. It stays null until then, and in that case redo
        /// returns false.
        /// </summary>
        private SM_SocialMapTabPageDraft _newTabPage;
        /// <summary>
        /// Page of the first given object at construction time; undo passes it to sm_setValue as
        /// the page to go back to.
        /// </summary>
        private SM_SocialMapTabPageDraft _oldTabPage;

        /// <summary>
        /// Drop location handed to sm_cloneTo whenever a new copy is made; it is Point.Empty when
        /// sm_setParameter got no location.
        /// </summary>
        private Point _location;
        /// <summary>
        /// Starts true in the private constructor; redo sets it true and undo sets it false, and
        /// canUndo reports it until Dispose.
        /// </summary>
        private bool _isUndoable;
        /// <summary>
        /// Cached undo-list text, built once by the text getter and reused afterwards.
        /// </summary>
        private string _text;

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="element">the objekt to unDo or reDo the operation</param>
        public SM_ObjektPasteCommand(SM_Objekte element)
            : this()
        {
            // Only null is rejected; the element's perspective, tab page and social map
            // perspective are taken over next.
            if (element == null)
            {
                throw new ArgumentException("no objekt is given", "objekts");
            }

            this.sm_perspective = element.sm_currentPerspective;
            this._oldTabPage = element.sm_parentTabpage;
            _newTabPage = null;
            _elements = new List<SM_Objekte>();
            _elements.Add(element);
            sm_socialmapPerspective = element.sm_socialmapPerspective;
        }

        /// <summary>
        /// Shared setup run by both public constructors: it loads the command language file so that
        /// text can be resolved, allows both undo and redo at the start, leaves doTime at MinValue
        /// until the first redo, and creates the empty copy list.
        /// </summary>
        private SM_ObjektPasteCommand()
        {
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);
            _isUndoable = true;
            _isRedoable = true;
            this.doTime = DateTime.MinValue;
            this.sm_copyObjects = new List<SM_Objekte>();
        }

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="elements">all objekts in a group to unDo ore reDo the operation</param>
        public SM_ObjektPasteCommand(List<SM_Objekte> elements) : this()
        {
            // Empty lists are rejected as well as null, because the perspective and the original
            // tab page are read from element 0; the pages of the other elements are not read.
            if (elements == null || elements.Count == 0)
            {
                throw new ArgumentException("no objekts are given", "objekts");
            }

            sm_perspective = elements[0].sm_currentPerspective;
            _oldTabPage = elements[0].sm_parentTabpage;
            _newTabPage = null;
            _elements = elements;
            sm_socialmapPerspective = elements[0].sm_socialmapPerspective;
        }

        /// <summary>
        /// Always true, so whoever runs the command is told to dispose it after execution.
        /// </summary>
        public bool disposeAfterExecute
        {
            get { return true; }
        }

        /// <summary>
        /// if an copy operation, these are the copys of the given _elements whichs are copies
        /// </summary>
        public List<SM_Objekte> sm_copyObjects { get; private set; }

        #region IxSocialMapPerspective Members

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get { return sm_socialmapPerspective == null ? null : sm_socialmapPerspective.sm_perspectiveData; }
        }
        
        public SM_WorkArea sm_workArea
        {
            get { return sm_socialmapPerspective == null ? null : sm_socialmapPerspective.sm_workArea; }
        }

        #endregion

        /// <summary>
        /// the current perspective
        /// </summary>
        public IPerspectivePlugin sm_perspective { get; set; }

        public bool canUndo
        {
            get
            {
                if (_isDisposed) { return false; }
                return _isUndoable;
            }
        }

        public string text
        {
            get
            {
                // Built lazily on first read from the language file. One object gives its own text
                // and several give their count, and both include the target page's text, so
                // sm_setParameter must have set the target before the first read. Once cached, the
                // text no longer follows later changes.
                if (String.IsNullOrEmpty(_text))
                {
                    if (_elements.Count == 1)
                    {
                        _text = Language.GetText("paste", "socialmap.commands.objekt", _elements[0].Text, _newTabPage.Text);
                    }
                    else
                    {
                        _text = Language.GetText("paste", "socialmap.commands.objekts", _elements.Count.ToString(), _newTabPage.Text);
                    }
                }

                return _text;

            }
        }

        /// <summary>
        /// sets the parameter to unDo ore reDo the operation
        /// </summary>
        /// <param name="newTabPage">the new parent tabpage</param>
        /// <param name="action">type of operation</param>
        public void sm_setParameter(SM_SocialMapTabPageDraft newTabPage, SM_ObjektPastCommandAction action, Point? Location = null)
        {
            _newTabPage = newTabPage;
            _action = action;
            // A null Location gives Point.Empty. Passing new Point(40, 20) instead makes every new
            // clone receive (40, 20).
            _location = Location.HasValue && Location != null ? Location.Value : Point.Empty;
        }

        /// <summary>
        /// [optional]forces the command to create new objects on the action CopyIt
        /// </summary>
        [DefaultValue(false)]
        public bool sm_forceCreatingOnCopy { get; set; }

        /// <summary>
        /// executs the command the first time
        /// </summary>
        /// <returns>true if succeed</returns>
        public bool execute()
        {
            return redo();
        }

        /// <summary>
        /// Moves the elements to value (show true) or back (show false) and reports success. It
        /// returns false only when value is null or disposed. Otherwise it returns true even if no
        /// element is alive, because dead elements are skipped one by one.
        /// </summary>
        private bool sm_setValue(SM_SocialMapTabPageDraft value, bool show, bool unDo)
        {
            if (value == null) { return false; }
            if (value.IsDisposed) { return false; }

            for (int i = 0; i < _elements.Count; i++)
            {
                if (SM_SocialMapElementDraft.sm_isAlive(_elements[i]))
                {

                    // Paste moves the originals themselves. On redo they stop being ignored for
                    // saving, become visible and are re-parented to the target. On undo they are
                    // ignored for saving, hidden and re-parented to the old page. sm_creating
                    // fires in both directions.
                    if (_action == SM_ObjektPastCommandAction.Paste)
                    {
                        sm_perspectiveData.sm_objektsData.sm_setSavingIgnoreState(_elements[i], !show);
                        sm_perspectiveData.sm_objektsData.sm_setVisiblity(_elements[i], show, false);
                        sm_perspectiveData.sm_objektsData.sm_setParent(_elements[i], value);
                        onCreating(_elements[i]);
                    }
                    else
                    {
                        //if undo, we have to hide the new created object, so load them from the sm_copyObject list
                        if (unDo == false)
                        {
                            //if the object was coppied and never created before then do it
                            SM_Objekte copy = sm_perspectiveData.sm_objektsData.sm_getCopyIn(_elements[i], value);
                            // A new clone is made when the target holds no copy of this element
                            // yet, or when sm_forceCreatingOnCopy asks for one regardless.
                            // Otherwise the copy left hidden by an earlier undo is shown again and
                            // marked for saving.
                            if (copy == null || sm_forceCreatingOnCopy)
                            {
                                copy = _elements[i].sm_cloneTo(value, _location);
                                onCreating(copy);
                                // sm_copyObjects is not cleared between runs, so every redo
                                // appends the copy it made or re-showed.
                                sm_copyObjects.Add(copy);
                            }
                            else
                            {
                                //Is an recreation
                                sm_perspectiveData.sm_objektsData.sm_setVisiblity(copy, true, false);
                                sm_perspectiveData.sm_objektsData.sm_setSavingIgnoreState(copy, false);
                                sm_copyObjects.Add(copy);
                                onCreating(copy);
                            }
                        }
                        else
                        {
                            // Undo looks the copy up in _newTabPage, not in the old page passed as
                            // value. It hides the copy and excludes it from saving instead of
                            // deleting it, so a later redo can find it and show it again.
                            SM_Objekte copy = sm_perspectiveData.sm_objektsData.sm_getCopyIn(_elements[i], _newTabPage);
                            if (copy != null)
                            {
                                sm_perspectiveData.sm_objektsData.sm_setVisiblity(copy, false, false);
                                sm_perspectiveData.sm_objektsData.sm_setSavingIgnoreState(copy, true);
                            }
                        }
                    }
                }
            }
            return true;
        }

        #region sm_creating Events
        public event EventHandler sm_creating;

        protected virtual void onCreating(SM_Objekte NewObject)
        {
            // The handler is read into a local once, so a subscriber leaving between the check and
            // the call can't lead to a null call. The sender argument is the created object, not
            // this command.
            EventHandler handler = sm_creating;

            if (handler != null)
            {
                handler(NewObject, EventArgs.Empty);
            }
        }
        #endregion

        #region ICommand Members
        /// <summary>
        /// executes the command for the second time
        /// </summary>
        /// <returns>true if succeed</returns>
        public bool redo()
        {
            // doTime records only the first run; later redos keep the original timestamp.
            if (this.doTime == DateTime.MinValue)
            {
                this.doTime = DateTime.Now;
            }
            // After a run only undo is allowed, and after undo only redo, which keeps the two
            // calls alternating.
            this._isUndoable = true;
            this._isRedoable = false;
            //see sm_setValue for the DEL+Show
            return sm_setValue(_newTabPage, true, false);
        }

        /// <summary>
        /// undo the execute operation
        /// </summary>
        /// <returns>true if succeed</returns>
        public bool undo()
        {
            this._isUndoable = false;
            this._isRedoable = true;

            return sm_setValue(_oldTabPage, false, true);

        }
        #endregion 

        #region IDisposable Members

        private bool _isDisposed = false;

        public bool isDisposed
        {
            get { return _isDisposed; }
        }

        public void Dispose()
        {
            // Dispose doesn't touch the objects or their copies; it drops the element list and the
            // perspective. From here on canUndo and canRedo return false.
            this._isDisposed = true;
            _elements = null;
            sm_perspective = null;

        }
        #endregion

        #region ICommand Members


        public DateTime doTime { get; private set; }
        private bool _isRedoable;

        public bool canRedo
        {
            get
            {
                if (_isDisposed) { return false; }
                return _isRedoable;
            }
        }
        #endregion

        public override string ToString()
        {
            return text;
        }
    }
}
