/*
 * Deletes one or more relation lines in a way that can be reversed. execute asks for confirmation
 * first. redo then hides the lines and marks them to be ignored when saving, while undo shows them
 * again and clears that mark, so no line is removed before Dispose. Dispose removes for good the
 * lines that are still hidden and ignored, but only if the command's last step left it undoable,
 * so an undone deletion keeps its lines.
 */
using System;
using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    /// <summary>
    /// Class to unDo or reDo the deletion of many objects
    /// </summary>
    public class SM_RelationLineDeleteCommand :  ICommand, IDisposable, IxSocialMapPerspective
    {
        /// <summary>
        /// The lines to delete. The list constructor keeps the caller's list itself, and Dispose
        /// empties it and drops it.
        /// </summary>
        List<SM_RelationLine> _relations;
        bool _isUndoable;
        bool _isDisposed;
        /// <summary>
        /// MinValue until the first redo, then the time of that first run.
        /// </summary>
        DateTime _doTime;
        bool _isRedoable;
        string _text;

        public SM_RelationLineDeleteCommand(SM_RelationLine relationLine)
            : this()
        {
            if (relationLine == null)
            {
                throw new ArgumentException("no objekt is given", "objekts");
            }

            _relations = new List<SM_RelationLine>(1);
            _relations.Add(relationLine);
            sm_socialmapPerspective = relationLine.sm_socialmapPerspective;           

        }

        /// <summary>
        /// Common setup: loads the command language file, allows both undo and redo at the start,
        /// and leaves _doTime unset.
        /// </summary>
        private SM_RelationLineDeleteCommand()
        {
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);
            _isUndoable = true;
            _isRedoable = true;
            _doTime = DateTime.MinValue;

        }

        public SM_RelationLineDeleteCommand(List<SM_RelationLine> relationLines)
            : this()
        {
            if (relationLines == null || relationLines.Count == 0)
            {
                throw new ArgumentException("no relationlines are given", "relationLines");
            }

            _relations = relationLines;
            sm_socialmapPerspective = relationLines[0].sm_socialmapPerspective;         

        }

        public bool disposeAfterExecute
        {
            get { return true; }
        }

        #region IxSocialMapPerspective Members

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get { return sm_socialmapPerspective == null ? null : sm_socialmapPerspective.sm_perspectiveData; }
        }

        #endregion

        public bool canUndo
        {
            get
            {
                if (_isDisposed) { return false; }
                return _isUndoable;
            }
        }

        /// <summary>
        /// The kind of confirmation depends on the count. A single line goes by its
        /// sm_raiseRemoving result, and several lines need a Yes in a question box. If either is
        /// refused, the method returns false and neither the lines nor the undo/redo flags change.
        /// </summary>
        public bool execute()
        {
            if (_relations.Count == 1)
            {
                if (_relations[0].sm_raiseRemoving())
                {
                    return redo();
                }
            }
            else
            {
                if (MessageBoxFunctions.showMessageBox("socialmap.objekte.messages.deletequestion.many", MessageBoxenTypes.QuestionYesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    return redo();
                }
            }
            return false;
        }

        /// <summary>
        /// Mark the relations as hidden
        /// </summary>
        /// <returns>true if all relations are hidden now</returns>
        public bool redo()
        {
            if (_doTime == DateTime.MinValue)
            {
                _doTime = DateTime.Now;
            }
            _isUndoable = true;
            _isRedoable = false;

            return sm_showRelation(false);
        }

        /// <summary>
        /// Mark the relations as visible
        /// </summary>
        /// <returns>true if all relations are visible</returns>
        public bool undo()
        {
            _isUndoable = false;
            _isRedoable = true;
            return sm_showRelation(true);

        }

        /// <summary>
        /// Toogle the Visibility of the Relations
        /// </summary>
        /// <param name="showIt">mark the relation as visible</param>
        /// <returns>true if all relations are toogled</returns>
        private bool sm_showRelation(bool showIt)
        {
            // Dead lines are skipped and the result is true regardless, so the return value
            // doesn't tell how many lines were toggled. The saving-ignore state is always set to
            // the opposite of visibility.
            for (int i = 0; i < _relations.Count; i++)
            {
                if (SM_SocialMapElementDraft.sm_isAlive(_relations[i]))
                {
                    sm_perspectiveData.sm_relationLineData.sm_setSavingIgnoreState(_relations[i], !showIt);
                    sm_perspectiveData.sm_relationLineData.sm_setVisiblity(_relations[i], showIt, false);
                }
            }
            return true;
        }

        #region IDisposable Members
        public bool isDisposed
        {
            get { return _isDisposed; }
        }

        public void Dispose()
        {
            // Example: after execute without undo, canUndo is true and each live line is hidden
            // and ignored, so each one is removed. After undo, canUndo is false and nothing is
            // removed. A command disposed without execute keeps its lines too: canUndo starts
            // true, but the lines are still visible and fail the check.
            if (canUndo && sm_perspectiveData != null)
            {
                for (int i = 0; i < _relations.Count; i++)
                {
                    if (SM_SocialMapElementDraft.sm_isAlive(_relations[i]) &&
                        _relations[i].sm_savingIgnoreState && !_relations[i].sm_visible)
                    {
                        //this object is deleted, so delete it finally
                        sm_perspectiveData.sm_relationLineData.sm_remove(_relations[i], false);
                    }
                }
            }

            // Because the reference was stored, this also clears the list the caller passed to the
            // list constructor.
            _relations.Clear();
            _relations = null;

            _isDisposed = true;
        }
        #endregion

        public DateTime doTime
        {
            get { return _doTime; }
        }

        public bool canRedo
        {
            get
            {
                if (_isDisposed) { return false; }
                return _isRedoable;
            }
        }

        public string text
        {
            get
            {
                // Computed once and cached. A single line yields its own text and several yield
                // their count, both through the same language key.
                if (string.IsNullOrEmpty(_text))
                {
                    if (_relations.Count == 1)
                    {
                        _text = Language.GetText("delete", "socialmap.commands.relationline", _relations[0].Text);
                    }
                    else
                    {
                        _text = Language.GetText("delete", "socialmap.commands.relationline", _relations.Count.ToString());
                    }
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
