/*
 * Links a property window model to the draft element it belongs to and a rectangle, and passes
 * through the image from the model's drawing data. Only entries whose image is available count as
 * drawable, and sm_sort orders a list of entries by sm_order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_PropertyWindowIconData : SM_ModelBase
    {

        #region Instance Variables
        SM_SocialMapElementDraft _sm_parent;

        Rectangle _sm_rectangle;

        SM_PropertyWindowModel _sm_propertyWindowData;
        #endregion

        #region Constructor/Destructor
        public SM_PropertyWindowIconData()
            : base()
        {
        }

        /// <summary>
        /// Stores the given model and parent as they are; either may be null, and sm_image then
        /// returns null.
        /// </summary>
        public SM_PropertyWindowIconData(SM_PropertyWindowModel data, SM_SocialMapElementDraft parent)
            : this()
        {
            _sm_propertyWindowData = data;

            _sm_parent = parent;
        }
        #endregion

        public static void sm_sort(List<SM_PropertyWindowIconData> data)
        {
            // Sorts the list in place by ascending sm_order; List.Sort is unstable, so entries
            // with equal order may change places.
            data.Sort(delegate(SM_PropertyWindowIconData x1, SM_PropertyWindowIconData y1)
            {
                return (x1.sm_order.CompareTo(y1.sm_order));
            });
        }           

        #region Properties

        public Boolean sm_isDrawable
        {
            get
            {
                // True only when sm_image returns an image.
                return (sm_image == null) ? false : true;
            }
        }

        public Image sm_image
        {
            get
            { 
                // A null model or null drawing data gives null instead of throwing.
                if (_sm_propertyWindowData != null && _sm_propertyWindowData.sm_objektDrawingData != null)
                    return _sm_propertyWindowData.sm_objektDrawingData.sm_image;

                return null; }
        }

        public SM_SocialMapElementDraft sm_parent
        {
            get { return _sm_parent; }
            set { _sm_parent = value; }
        }

        public Rectangle sm_rectangle
        {
            get { return _sm_rectangle; }
            set { _sm_rectangle = value; }
        }

        public SM_PropertyWindowModel sm_propertyWindowData
        {
            get { return _sm_propertyWindowData; }
            set { _sm_propertyWindowData = value; }
        }     
        #endregion
    }
}
