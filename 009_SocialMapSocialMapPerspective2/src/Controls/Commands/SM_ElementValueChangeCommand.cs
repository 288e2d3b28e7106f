/*
 * Wraps one property-window edit of a map element, or of the work area, as an undoable command.
 * After construction, sm_setParameter must supply the property data and the new and old values.
 * execute then runs redo, which skips edits that change nothing and otherwise hands the new value
 * to the property window's sm_setValue; undo hands back the old value the same way. The
 * _isUndoable and _isRedoable flags swap on each redo or undo, and after Dispose canUndo and
 * canRedo report false for good.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Commands {
    using System;

    using CALDARIX.Helpers;
    using CALDARIX.Interfaces;

    using SocialMap.Core.Interfaces;
    using SocialMap.SocialMapPerspective2.Data;
    using SocialMap.SocialMapPerspective2.Models;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    
    public class SM_ElementValueChangeCommand : ICommand {
        /// <summary>
        /// Set only through sm_setParameter. While it is null, sm_setValue returns false, and the
        /// text getter dereferences it to build its label.
        /// </summary>
        private SM_PropertyWindowModel _propertyWindowData;
        private SM_PropertyWindowValueData _newValue = null;
        private SM_PropertyWindowValueData _oldValue = null;

        private SM_SocialMapElementDraft _element = null;
        private SM_PropertyWindow _propertyWindow = null;
        private SM_ElementTypes _elementType;
        private IPerspectivePlugin _sm_perspective;

        private bool _isUndoable;
        private bool _isDisposed;
        /// <summary>
        /// Stays DateTime.MinValue until the first redo, then keeps that first time across later
        /// redo calls.
        /// </summary>
        private DateTime _executionTime;
        private bool _isRedoable;
        private string _text;

        #region Constructor
            public SM_ElementValueChangeCommand(SM_PropertyWindow propWindow, SM_SocialMapElementDraft element, SM_ElementTypes type) {
                Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);

                _isUndoable    = true;
                _isRedoable    = true;
                _executionTime = DateTime.MinValue;


                // propWindow is dereferenced here, so it must not be null.
                this.sm_perspective = propWindow.sm_window.sm_currentPerspective;


                _element       = element;
                _propertyWindow = propWindow;
                _elementType    = type;                
            }
        #endregion

        #region Properties
            public bool disposeAfterExecute { get { return false; } }
            public SM_PropertyWindowModel sm_propertyWindowData { get { return _propertyWindowData; } }

            public IPerspectivePlugin sm_perspective {
                get { return _sm_perspective; }
                set { _sm_perspective = value; }
            }
        #endregion
        #region Public methods
            public bool canUndo {
                get { return (this._isDisposed == true ? false : _isUndoable); }
            }

            public void sm_setParameter(SM_PropertyWindowModel propertyWindowData, SM_PropertyWindowValueData newValue, SM_PropertyWindowValueData oldValue) {
                _newValue             = newValue;
                _oldValue             = oldValue;
                _propertyWindowData    = propertyWindowData;                
            }

            /// <summary>
            /// Replaces only the value to apply. The old value and property data from
            /// sm_setParameter stay, so undo still restores the original value.
            /// </summary>
            public void sm_updateParameter(SM_PropertyWindowValueData newValue) {
                _newValue = newValue;
            }

            public bool execute() {
                return this.redo();
            }

            public bool redo() {
                if (_executionTime == DateTime.MinValue) {
                    _executionTime = DateTime.Now;
                }

                // manchmal werden die Events doppelt ausgelöst?
                if (_oldValue == _newValue) {
                    // The same reference, including both values being null, counts as no change.
                    // The command then turns itself off for both undo and redo and reports false.
                    _isUndoable = false;
                    _isRedoable = false;
                    return false;
                }

                // manchmal werden die Events doppelt ausgelöst?
                if (this._oldValue != null && this._newValue != null && this._oldValue.sm_value is string && this._newValue.sm_value is string && this._oldValue.sm_value.ToString() == this._newValue.sm_value.ToString()) {
                    _isUndoable = false;
                    _isRedoable = false;
                    return false;
                }

                // A real change can be undone, but not redone until undo runs.
                _isUndoable = true;
                _isRedoable = false;

                return sm_setValue(_newValue);
            }

            /// <summary>
            /// The flags flip before the value is applied, so they change even when sm_setValue
            /// returns false.
            /// </summary>
            public bool undo() {
                _isUndoable = false;
                _isRedoable = true;

                return sm_setValue(_oldValue);
            }

            /// <summary>
            /// Each guard returns false without touching the window: a missing or disposed window,
            /// the empty element type, no property data, or a missing or disposed element.
            /// </summary>
            private bool sm_setValue(SM_PropertyWindowValueData value) {
                if (this._propertyWindow == null) { return false; }
                if (this._propertyWindow.IsDisposed) { return false; }
                if (_elementType == SM_ElementTypes.empty) { return false; }
                if (_propertyWindowData == null) { return false; }
                // Only the arbeitsbereich type may run with a null element. In that case the text
                // getter names the work area instead of an element.
                if (_elementType != SM_ElementTypes.arbeitsbereich && this._element == null) { return false; }
                if (this._element != null && this._element.IsDisposed) { return false; } 

                return _propertyWindow.sm_setValue(_element, _elementType, value);
            }
        #endregion

        #region ICommand member
            public bool isDisposed {
                get { return _isDisposed; } 
            }

            /// <summary>
            /// Drops the element and perspective references. Afterwards canUndo and canRedo both
            /// report false, whatever the flags hold.
            /// </summary>
            public void Dispose() {
                this._isDisposed = true;
                this._element = null;
                this._sm_perspective = null;
            }

            public DateTime doTime {
                get { return _executionTime; }
            }

            public bool canRedo {
                get { return (this._isDisposed == true ? false : _isRedoable); }
            }

            public string text {
                get {
                    if (string.IsNullOrEmpty(_text)) {
                        // The text is built once and then cached. With no element, the work area's
                        // Text names the target; otherwise the element's Text does. Both the
                        // property label and this name are passed into the changeproperty text.
                        string elementName = (this._element == null ? this._propertyWindow.sm_workArea.Text : this._element.Text);
                        _text = Language.GetText("changeproperty", "socialmap.commands", new string[] { _propertyWindowData.sm_labelText, elementName });
                    }

                    return _text;
                }
            }
        #endregion
        
        #region Overrides
            public override string ToString() {
                return text;
            }
        #endregion 
    }
}
