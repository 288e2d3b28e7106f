/*
 * Event data for a content change made through the property window, carrying the old and new
 * values together with the window model they belong to.
 */
using System;

using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_ObjektContentChangedEventArgs : EventArgs
    {
        public SM_ObjektContentChangedEventArgs(SM_PropertyWindowModel propertyWindowData, SM_PropertyWindowValueData oldValue, SM_PropertyWindowValueData newValue)  : base()
        {
            this._sm_newValue = newValue;
            this._sm_oldValue = oldValue;
            this._sm_propertyWindowData = propertyWindowData;
        }

        private SM_PropertyWindowModel _sm_propertyWindowData;
        public SM_PropertyWindowModel sm_propertyWindowData { get { return _sm_propertyWindowData; } }
        /// <summary>
        /// Tests each step of the chain for null, so the result is true only when the model, its
        /// drawing data and its image all exist.
        /// </summary>
        public bool sm_containsIcon { get { return this._sm_propertyWindowData != null && this._sm_propertyWindowData.sm_objektDrawingData != null && this._sm_propertyWindowData.sm_objektDrawingData.sm_image != null; } }
        /// <summary>
        /// Unlike sm_containsIcon, this reads through the model directly and needs a non-null
        /// model.
        /// </summary>
        public SM_ContentIdentifierForGUIChanges sm_contentIdentifier { get { return this._sm_propertyWindowData.sm_contentIdentifier; } }

        private SM_PropertyWindowValueData _sm_oldValue;
        public SM_PropertyWindowValueData sm_oldValue { get { return this._sm_oldValue; } }
        private SM_PropertyWindowValueData _sm_newValue;
        public SM_PropertyWindowValueData sm_newValue { get { return this._sm_newValue; } }
    }
}
