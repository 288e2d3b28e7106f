using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using Language = CALDARIX.Helpers.Language;

namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    /// <summary>
    /// An Command for deleting a SM_Objekte
    /// </summary>
    public class SM_ObjektDeleteCommand : ICommand, IxSocialMapPerspective
    {
        /// <summary>
        /// the data of the element which was deleted
        /// </summary>
        private List<SM_Objekte> _elements;
        /// <summary>
        /// the perspectiveData from current Perspective
        /// </summary>
        private SM_SocialMapPerspectiveData _data;
        /// <summary>
        /// boolean if its undoable
        /// </summary>
        private bool _isUndoable;
        /// <summary>
        /// saves the state, if its disposed
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// value for DoTime
        /// </summary>
        private DateTime _doTime;

        /// <summary>
        /// Stores the Redo State
        /// </summary>
        private bool _isRedoable;

        /// <summary>
        /// The text for this command
        /// </summary>
        private string _text;

        /// <summary>
        /// Initializes a new instance of the <see cref="SM_ObjektDeleteCommand" /> class.
        /// </summary>
        /// <param name="objekt">The objekt.</param>
        public SM_ObjektDeleteCommand(SM_Objekte objekt)
            : this()
        {
            // The parameter name reported differs from the actual parameter name.
            if (objekt == null)
                throw new ArgumentException("no objekt is given", "objekts");

            sm_perspective = objekt.sm_currentPerspective;
            _elements = new List<SM_Objekte>(1);
            _elements.Add(objekt);
            this._data = objekt.sm_perspectiveData;
            sm_socialmapPerspective = objekt.sm_socialmapPerspective;
        }

        /// <summary>
        /// Gets the value, if the interface should dispose the command after execute
        /// </summary>
        /// <value></value>
        public bool disposeAfterExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SM_ObjektDeleteCommand"/> class.
        /// </summary>
        private SM_ObjektDeleteCommand()
            : base()
        {
            // The private constructor loads the command texts and starts the command as undoable
            // and redoable with no done time.
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);
            this._isUndoable = true;
            this._isRedoable = true;
            this._doTime = DateTime.MinValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SM_ObjektDeleteCommand"/> class.
        /// </summary>
        /// <param name="objekts">The objekts.</param>
        public SM_ObjektDeleteCommand(List<SM_Objekte> objekts)
            : this()
        {
            if (objekts == null || objekts.Count == 0)
                throw new ArgumentException("no objekts are given", "objekts");

            // Perspective and data are taken from the first object; all objects are taken to
            // belong to the same perspective.
            sm_perspective = objekts[0].sm_currentPerspective;
            _elements = objekts;
            sm_socialmapPerspective = objekts[0].sm_socialmapPerspective;
            _data = objekts[0].sm_perspectiveData;
            // Only the list constructor asks before removing; a single object deletes without this
            // question.
            sm_askBeforeRemove = true;
        }

        #region IxSocialMapPlugin Members

        /// <summary>
        /// Stores the exporter.
        /// </summary>
        /// <value>The exporter.</value>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        /// <summary>
        /// Gets or sets the data of current perspective
        /// </summary>
        /// <value>The data.</value>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                return null;
            }
        }

        /// <summary>
        /// saves the perspective
        /// </summary>
        /// <value>The perspective.</value>
        public IPerspectivePlugin sm_perspective { get; set; }

        #endregion
        /// <summary>
        /// Gets a value indicating whether this instance can undo.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can undo; otherwise, <c>false</c>.
        /// </value>
        public bool canUndo
        {
            get
            {
                if (_isDisposed)
                    return false;

                return _isUndoable;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [SM ask before remove].
        /// </summary>
        /// <value><c>true</c> if [SM ask before remove]; otherwise, <c>false</c>.</value>
        public bool sm_askBeforeRemove { get; set; }
        /// <summary>
        /// Executes the command
        /// </summary>
        /// <returns>true, if success and command should be saved to undo/redo</returns>
        public bool execute()
        {
            // A single object is not confirmed with the dialog; it is removed only when its
            // removing event allows it.
            if (_elements.Count == 1)
            {
                //additional handling for symptoms
                if(_elements[0].sm_elementType == SM_ElementTypes.symptom &&
                    _elements[0].sm_trackDataResults.Count > 0)
                {
                    // A symptom with tracked data is not removed: its first result is re-pointed
                    // to the attached parent and execute returns false.
                    _elements[0].sm_trackDataResults[0].sm_showValueChange = false;
                    _elements[0].sm_trackDataResults[0].sm_element = _elements[0].sm_attachedParent;
                }else
                    if(_elements[0].sm_raiseRemoving())
                        return redo();

            }
            else if (!sm_askBeforeRemove || MessageBoxFunctions.showMessageBox("socialmap.objekte.messages.deletequestion.many", MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
            {
                return redo();
            }
            return false;
        }

        /// <summary>
        /// redos this instance and returns true, when finished correctly
        /// </summary>
        /// <returns></returns>
        public bool redo()
        {
            // The done time is recorded on the first run only, so later redos keep the original
            // time.
            if (_doTime == DateTime.MinValue)
                _doTime = DateTime.Now;

            _isUndoable = true;
            _isRedoable = false;

            return sm_showObjekt(false);
        }

        /// <summary>
        /// undoes this instance and returns true, when finished correctly
        /// </summary>
        /// <returns></returns>
        public bool undo()
        {
            _isUndoable = false;
            _isRedoable = true;

            return sm_showObjekt(true);
        }

        /// <summary>
        /// Sms the show objekt.
        /// </summary>
        /// <param name="showIt">if set to <c>true</c> [show it].</param>
        /// <returns></returns>
        private bool sm_showObjekt(bool showIt)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                // Objects that are no longer alive are skipped; the method still reports success.
                if (SM_SocialMapElementDraft.sm_isAlive(_elements[i]))
                {
                    // Deleting means hiding and marking the object to be skipped when saving; undo
                    // reverses both flags.
                    sm_perspectiveData.sm_objektsData.sm_setSavingIgnoreState(_elements[i], !showIt);
                    sm_perspectiveData.sm_objektsData.sm_setVisiblity(_elements[i], showIt, false);
                }
            }
            return true;
        }
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        public bool isDisposed
        {
            get { return _isDisposed; }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Only if the deletion is still in effect are the hidden objects really removed from
            // the data when the command is dropped.
            if (this.canUndo)
            {
                if (_data != null)
                {
                    //remove from dataobject, if not visible
                    for (int i = 0; i < _elements.Count; i++)
                    {
                        // An object is removed only when it is still alive, marked as ignored for
                        // saving and hidden, i.e. still deleted.
                        if (SM_SocialMapElementDraft.sm_isAlive(_elements[i]) && _elements[i].sm_savingIgnoreState && !_elements[i].sm_visible)
                        {
                            sm_perspectiveData.sm_objektsData.sm_remove(_elements[i], false);
                        }
                    }
                }
            }
            // After disposal the element list is null, so text and the other members must not be
            // used any more.
            _elements.Clear();
            _elements = null;
            sm_perspective = null;
            _isDisposed = true;
        }

        /// <summary>
        /// Gets the time the command was done.
        /// </summary>
        /// <value></value>
        public DateTime doTime
        {
            get { return _doTime; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can redo.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can redo; otherwise, <c>false</c>.
        /// </value>
        public bool canRedo
        {
            get
            {
                if (_isDisposed)
                    return false;

                return _isRedoable;
            }
        }

        /// <summary>
        /// Gets the text, which describes the command.(for undo lists, etc)
        /// </summary>

        public string text
        {
            get{
                // The text is built once and cached; with one object it names it, otherwise it
                // gives the count, e.g. "3".
                if (string.IsNullOrEmpty(_text))
                {
                    if (_elements.Count == 1)
                    {
                        _text = CALDARIX.Helpers.Language.GetText("delete", "socialmap.commands.objekt", new[] { _elements[0].Text });
                    }
                    else
                        _text = CALDARIX.Helpers.Language.GetText("delete", "socialmap.commands.objekts", new[] { _elements.Count.ToString() });
                }
                return _text;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
