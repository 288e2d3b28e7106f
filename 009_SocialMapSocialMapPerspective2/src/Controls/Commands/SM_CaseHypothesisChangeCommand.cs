/*
 * Undoable command that, for one history entry, switches the case hypothesis of a perspective data
 * object between two stored string values. The caller stores both values with sm_setParameter, and
 * execute then runs redo, which writes the new value and enables undo. Undo writes the old value
 * and enables redo, so each call swaps the flags and only one direction is open at a time. Dispose
 * drops the data reference, after which canUndo and canRedo report false and writes return false.
 */
using System;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Commands {
    public class SM_CaseHypothesisChangeCommand : ICommand,IDisposable,IxSocialMapPerspectiveData {
        private string _newValue;
        private string _oldValue;
        private string _historyGuid;

        /// <summary>
        /// Both flags start true, and the execution time starts at DateTime.MinValue, which redo
        /// reads as not yet executed.
        /// </summary>
        public SM_CaseHypothesisChangeCommand(SM_SocialMapPerspectiveData perspectiveData, string historyGuid) {
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);
            _isUndoable = true;
            _isRedoable = true;
            _executionTime = DateTime.MinValue;
            sm_perspectiveData = perspectiveData;
            _historyGuid = historyGuid;
        }

        #region ICommand items

        public bool disposeAfterExecute {
            get { return false; }
        }

        public SM_SocialMapPerspectiveData sm_perspectiveData {get;set;}

        private bool _isUndoable;

        public bool canUndo {
            get {
                if (_isDisposed) {
                    return false;
                }
                return _isUndoable;
            }
        }
        #endregion

        /// <summary>
        /// Must be called before execute: otherwise both values stay null, compare equal, and redo
        /// returns false without writing.
        /// </summary>
        public void sm_setParameter(string newValue, string oldValue) {
            _newValue=newValue;
            _oldValue=oldValue;
        }

        public bool execute() {
            return redo();
        }

        public bool undo() {
            // The flags switch before the write, so they change even when the write fails because
            // the data reference is gone.
            _isUndoable=false;
            _isRedoable=true;
            return sm_setValue(_oldValue);
        }

        /// <summary>
        /// Returns false without writing when the data reference is null, as after Dispose;
        /// otherwise it stores the value under the history guid given at construction.
        /// </summary>
        private bool sm_setValue(string value) {
            if (sm_perspectiveData == null) {
                return false;
            }
            sm_perspectiveData.sm_caseHypothesis.sm_set(_historyGuid,value);
            return true;
        }

        #region IDisposable items

        private bool _isDisposed;

        public bool isDisposed {
            get { return _isDisposed; }
        }

        public void Dispose() {
            _isDisposed=true;
            sm_perspectiveData = null;
        }

        #endregion

        #region IDisposableCommand items

        private DateTime _executionTime;

        public DateTime doTime {
            get { return _executionTime; }
        }

        private bool _isRedoable;

        public bool canRedo {
            get { 
                if (_isDisposed) {
                    return false;
                }
                return _isRedoable; 
            }
        }

        public bool redo() {
            // Only the first run stamps the time, so later redos keep the original execution time.
            if (_executionTime==DateTime.MinValue) {
                _executionTime=DateTime.Now;
            }
            // Compares string values and is also true when both are null. For example, old "A" and
            // new "A" disable both directions and return false, while old "A" and new "B" write
            // "B" and leave canUndo true and canRedo false.
            if (_oldValue==_newValue) {
                _isUndoable=false;
                _isRedoable=false;
                return false;
            }
            if (_oldValue!=null && _newValue!=null) {
                if (_oldValue==_newValue) {
                    _isUndoable=false;
                    _isRedoable=false;
                    return false;
                }
            } 

            _isUndoable=true;
            _isRedoable=false;
            return sm_setValue(_newValue);
        }

        #endregion

        private string _text;

        public string text {
            get {
                if (string.IsNullOrEmpty(_text)) {
                    // Looked up once and then cached; an empty lookup result is fetched again on
                    // the next access.
                    _text = Language.GetText("changehypothesis","socialmap.commands");
                }
                return _text;
            }
        }

        public override string ToString() {
            return text;
        }
    }
}
