/*
 * Creates a relation line between two objects, or a genogram child line from an existing relation
 * to an object, as an undoable command. The constructors check that the endpoints are alive and
 * store them. Before execute, the caller must set sm_socialmapPerspective, which supplies
 * sm_perspectiveData, and sm_allowedViewStyle, because redo reads both. execute runs redo, which
 * asks the relation line data whether the line can be created. It then either reactivates a hidden
 * line or builds a new SM_RelationLine, and keeps it in sm_resultRelation, which undo hides again.
 */
using System;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Commands {
    public class SM_RelationLineCreateCommand : ICommand, IxSocialMapPerspective {
        #region CONSTRUCTORS

        public SM_RelationLineCreateCommand(
            SM_Objekte StartObjekt,
            SM_Objekte EndObjekt,
            SM_ViewStyles ViewStyle,
            bool CreateImmediately = false)
            : this() {
            // Both endpoints must be alive, or an ArgumentException is thrown before any property
            // is stored.
            if (!SM_SocialMapElementDraft.sm_isAlive(StartObjekt)) { throw new ArgumentException("null or dead", "StartObjekt"); }
            if (!SM_SocialMapElementDraft.sm_isAlive(EndObjekt)) { throw new ArgumentException("null or dead", "EndObjekt"); }
            sm_createImmediately = CreateImmediately;
            sm_startObjekt = StartObjekt;
            sm_endObjekt = EndObjekt;
            sm_viewStyle = ViewStyle;
        }

        /// <summary>
        /// The start is an existing relation, and the view style is fixed to GenogramChild, so redo
        /// and text take their relation branches.
        /// </summary>
        public SM_RelationLineCreateCommand(SM_RelationLine StartRelation, SM_Objekte EndObjekt, bool CreateImmediately = false)
            : this() {
            if (!SM_SocialMapElementDraft.sm_isAlive(StartRelation)) { throw new ArgumentException("null or dead", "StartObjekt"); }
            if (!SM_SocialMapElementDraft.sm_isAlive(EndObjekt)) { throw new ArgumentException("null or dead", "EndObjekt"); }
            sm_createImmediately = CreateImmediately;
            sm_startRelation = StartRelation;
            sm_endObjekt = EndObjekt;
            sm_viewStyle = SM_ViewStyles.GenogramChild;
        }

        /// <summary>
        /// Both public constructors chain here: it loads the language file that text reads, and
        /// leaves doTime at MinValue so the first redo stamps it.
        /// </summary>
        private SM_RelationLineCreateCommand()
            : base() {
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml");
            _isUndoable = true;
            _isRedoable = true;
            doTime = DateTime.MinValue;
        }

        #endregion

        #region Viewproperties

        /// <summary>
        /// Set by redo only when the line is drawable and a branch matches; it stays null
        /// otherwise, and sm_hideRelation then returns false.
        /// </summary>
        public SM_RelationLine sm_resultRelation {
            get;
            private
            set;
        }

        public bool sm_createImmediately {
            get;
            private
            set;
        }

        public SM_Objekte sm_startObjekt {
            get;
            private
            set;
        }

        public SM_RelationLine sm_startRelation {
            get;
            private
            set;
        }

        public SM_Objekte sm_endObjekt {
            get;
            private
            set;
        }

        public SM_ViewStyles sm_viewStyle {
            get;
            private
            set;
        }

        #endregion;

        #region Dataproperties
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        /// <summary>
        /// Yields null while no perspective is assigned, and redo and sm_hideRelation dereference
        /// it directly, so assign sm_socialmapPerspective first.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData {
            get {
                if (this.sm_socialmapPerspective != null) { return this.sm_socialmapPerspective.sm_perspectiveData; } else {
                    return null;
                }
            }
        }



        public IPerspectivePlugin sm_perspective {
            get;
            set;
        }
        #endregion

        #region IxParameter
        public DateTime doTime {
            get;
            private
            set;
        }

        #endregion
        #region IDisposable Member

        public bool isDisposed {
            get;
            private
            set;
        }

        public bool disposeAfterExecute {
            get {
                return false;
            }
        }
        #endregion

        #region IUndoable Member

        private bool _isUndoable;
        public bool canUndo {
            get {
                if (isDisposed) { return false; }
                return _isUndoable;
            }
        }

        public bool execute() {
            return this.redo();
        }

        /// <summary>
        /// A bit mask that a candidate view style must fully contain: with an allowed mask of A|B,
        /// a candidate of A alone gives A &amp; (A|B) = A, which is not A|B, so it is rejected.
        /// </summary>
        public SM_ViewStyles sm_allowedViewStyle { get; set; }

        public bool redo() {
            // doTime is stamped only on the first run, so a redo after undo keeps the original
            // time.
            if (doTime == DateTime.MinValue) { doTime = DateTime.Now; }

            SM_RelationDrawInformation co;
            // Child lines are checked from the start relation, and all other lines from the start
            // object.
            if (sm_viewStyle == SM_ViewStyles.GenogramChild) {
                co = sm_perspectiveData.sm_relationLineData.sm_creatable(sm_startRelation, sm_endObjekt);
            } else {
                co = sm_perspectiveData.sm_relationLineData.sm_creatable(sm_startObjekt, sm_endObjekt);
            }

            if (co.sm_drawable) {
                // When an existing hidden line can be reactivated and its style covers the allowed
                // mask, it is made visible and saved again instead of creating a duplicate.
                if (co.sm_activedHiddenRelationLine && co.sm_relationLineForActivation != null
                    && (co.sm_relationLineForActivation.sm_viewStyle & sm_allowedViewStyle) == sm_allowedViewStyle
                    ) {
                    sm_perspectiveData.sm_relationLineData.sm_setSavingIgnoreState(co.sm_relationLineForActivation, false);
                    sm_perspectiveData.sm_relationLineData.sm_setVisiblity(co.sm_relationLineForActivation, true);
                    sm_resultRelation = co.sm_relationLineForActivation;
                } else if ((co.sm_viewStyle & sm_allowedViewStyle) == sm_allowedViewStyle
                    || co.sm_viewStyle == sm_allowedViewStyle
                    ) {
                    // Reached when the candidate style covers or equals the allowed mask; the new
                    // line takes this command's view style, not the candidate's.
                    sm_resultRelation = new SM_RelationLine();

                    sm_resultRelation.sm_viewStyle = sm_viewStyle;

                    if (sm_viewStyle == SM_ViewStyles.GenogramChild) {
                        // A child line hangs off its parent relation and gets no start object.
                        sm_resultRelation.sm_parentRelationLine = sm_startRelation;
                    } else {
                        sm_resultRelation.sm_startObjekt = sm_startObjekt;
                    }

                    sm_resultRelation.sm_endObjekt = sm_endObjekt;
                    // Refresh(true) runs only with sm_createImmediately; otherwise the new line is
                    // only configured.
                    if (sm_createImmediately) { sm_resultRelation.Refresh(true); }
                }



            }

            // The flags change and true is returned even when nothing was drawable and no line was
            // created.
            _isUndoable = true;
            _isRedoable = false;
            return true;
        }
        /// <summary>
        /// The flags flip first; the result reports whether hiding actually took effect.
        /// </summary>
        public bool undo() {

            _isUndoable = false;
            _isRedoable = true;

            return sm_hideRelation();
        }
        #endregion
        #region Funktionen

        /// <summary>
        /// Returns false when there is no live result; otherwise it hides the line and confirms
        /// success by reading sm_visible back.
        /// </summary>
        public bool sm_hideRelation() {
            if (!SM_SocialMapElementDraft.sm_isAlive(sm_resultRelation)) { return false; }
            sm_perspectiveData.sm_relationLineData.sm_setVisiblity(sm_resultRelation, false, false);
            return !sm_resultRelation.sm_visible;
        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// Setting isDisposed makes both canUndo and canRedo report false afterwards.
        /// </summary>
        public void Dispose() {
            sm_startObjekt = null;
            sm_endObjekt = null;
            sm_startRelation = null;
            sm_resultRelation = null;
            sm_perspective = null;
            isDisposed = true;
        }

        #endregion
        #region IRedoable Member

        private bool _isRedoable;
        public bool canRedo {
            get {
                if (isDisposed) { return false; }
                return _isRedoable;
            }
        }

        #endregion
        #region CompressableCommand

        private string _text;
        public string text {
            get {
                // Built once and cached. Child mode names only the end object, because
                // sm_startObjekt is null there.
                if (String.IsNullOrEmpty(_text)) {
                    if (sm_viewStyle == SM_ViewStyles.GenogramChild) {
                        _text = Language.GetText("createchild", "socialmap.commands.relation", sm_endObjekt.Text);
                    } else {
                        _text = Language.GetText("create", "socialmap.commands.relation", sm_startObjekt.Text, sm_endObjekt.Text);
                    }
                }
                return _text;
            }
        }
        public override string ToString() {
            return this.text;
        }
        #endregion
    }
}
