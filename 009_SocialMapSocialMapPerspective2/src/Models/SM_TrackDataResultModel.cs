/*
 * Holds one result for a trackbar definition: a current value, description text, visibility flag
 * and display order. When synchronisation is on, each change is pushed to the trackbar management
 * of the attached element. Synchronisation needs an element: without one, management is null and
 * reading it clears the sync flag, and without management the flag also needs a non-empty guid.
 * Assigning a definition resets value and text to its defaults and, for colour-changing
 * definitions, paints a 101×2 gradient bitmap that sm_currentColor samples at the current value.
 * Values arrive through sm_loadData from a data row or through sm_mergeValues from another model,
 * and sm_clone produces a copy that does not synchronise.
 */
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// SocialMap.SocialMapPerspective2.Models.SM_TrackDataResultModel
    /// </summary>
    public class SM_TrackDataResultModel : SM_ModelBase, ICloneable, IxSocialMapPerspectiveData
    {
        /// <summary>
        /// SM_TrackDataResultModel
        /// </summary>
        public SM_TrackDataResultModel(SM_TrackDataDefinition trackDataDefinition, SM_SocialMapElementDraft element)
        {
            // The definition goes through its property setter, which fills value, text and bitmap
            // by writing fields directly, so no management calls happen here. A null definition
            // leaves the setter idle and then fails when its order is read on the next line.
            this.sm_trackDataDefinition = trackDataDefinition;
            this._sm_order = trackDataDefinition.sm_order;
            if (element != null)
            {
                // With an element, synchronisation starts on. Because the element field is still
                // null, the sm_element setter only stores the element and does not register this
                // model with management during construction.
                this._sm_synchroniseWithCore = true;
                sm_element = element;
            }
            else
            {
                this._sm_synchroniseWithCore = false;
            }
        }
        /// <summary>
        /// SM_TrackDataResultModel
        /// </summary>
        public SM_TrackDataResultModel(SM_TrackDataDefinition trackDataDefinition)
            : this(trackDataDefinition, null) { }
        /// <summary>
        /// sm_perspectiveData
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }
        /// <summary>
        /// _sm_synchroniseWithCore
        /// </summary>
        private bool _sm_synchroniseWithCore = true;
        /// <summary>
        /// sm_synchroniseWithCore
        /// </summary>
        public bool sm_synchroniseWithCore
        {
            get
            {
                // When management exists, only the flag counts. Otherwise synchronisation also
                // needs a guid. A model with no element returns false, because reading
                // sm_trackbarManagement above clears the flag.
                if (this.sm_trackbarManagement != null)
                {
                    return this._sm_synchroniseWithCore;
                }
                else
                {
                    return !string.IsNullOrEmpty(this.sm_guid) && this._sm_synchroniseWithCore;
                }
            }
            set
            {
                this._sm_synchroniseWithCore = value;
            }
        }
        /// <summary>
        /// sm_trackbarManagement
        /// </summary>
        public SM_TrackbarManagement sm_trackbarManagement
        {
            get
            {
                if (this.sm_element == null)
                {
                    // This side effect is persistent: once cleared, the flag stays false even if
                    // an element is assigned later, until sm_synchroniseWithCore is set to true
                    // again.
                    this._sm_synchroniseWithCore = false;
                    return null;
                }
                return this.sm_element.sm_trackbarManagement;
            }
        }
        /// <summary>
        /// _sm_element
        /// </summary>
        private SM_SocialMapElementDraft _sm_element;
        /// <summary>
        /// sm_element
        /// </summary>
        public SM_SocialMapElementDraft sm_element
        {
            get
            {
                return this._sm_element;
            }
            set
            {
                // The first assignment only stores the element. Replacing it with a different
                // element stores the new one and, if synchronisation is on, registers this model
                // with that element's management. Replacing it with null just stores null and
                // makes no call.
                if (this._sm_element == null)
                {
                    this._sm_element = value;
                }
                else if (this._sm_element != value)
                {
                    this._sm_element = value;
                    if (this._sm_element != null && this.sm_synchroniseWithCore)
                    {
                        this.sm_trackbarManagement.sm_setElement(this);
                    }
                }
            }
        }
        /// <summary>
        /// sm_name
        /// </summary>
        public override string sm_name
        {
            get
            {
                // The name always comes from the definition, and the setter discards whatever is
                // assigned.
                return this.sm_trackDataDefinition.sm_name;
            }
            set
            {
            }
        }
        /// <summary>
        /// _sm_trackDataDefinition
        /// </summary>
        private SM_TrackDataDefinition _sm_trackDataDefinition;
        /// <summary>
        /// sm_trackDataDefinition
        /// </summary>
        public SM_TrackDataDefinition sm_trackDataDefinition
        {
            get
            {
                return this._sm_trackDataDefinition;
            }
            set
            {
                // Assigning a different definition resets value and text to that definition's
                // defaults and rebuilds the bitmap. Fields are written directly, so no sync calls
                // are made. For definitions that do not change colour, the bitmap builder returns
                // early and the existing bitmap stays as it is.
                if (this._sm_trackDataDefinition != value)
                {
                    this._sm_trackDataDefinition = value;
                    this._sm_currentValue = this._sm_trackDataDefinition.sm_defaultValue;
                    this._sm_text = this._sm_trackDataDefinition.sm_text;
                    this.sm_createColorGradiantBitmap();
                }
            }
        }
        /// <summary>
        /// sm_trackDataGroupsDefinition
        /// </summary>
        public SM_TrackDataGroupsDefinition sm_trackDataGroupsDefinition { get { return null; } }
        /// <summary>
        /// sm_changeMethod
        /// </summary>
        public SM_TrackbarChangeMethods sm_changeMethod
        {
            get
            {
                return this._sm_trackDataDefinition.sm_changeMethod;
            }
        }
        /// <summary>
        /// _sm_currentValue
        /// </summary>
        private int _sm_currentValue;
        /// <summary>
        /// sm_currentValue
        /// </summary>
        public int sm_currentValue
        {
            get
            {
                return this._sm_currentValue;
            }
            set
            {
                // Only a real change is propagated, and only when synchronisation is on and a
                // definition is present.
                if (this._sm_currentValue != value)
                {
                    this._sm_currentValue = value;
                    if (this.sm_synchroniseWithCore && this._sm_trackDataDefinition != null)
                    {
                        this.sm_trackbarManagement.sm_setValue(this);
                    }
                }
            }
        }
        /// <summary>
        /// sm_currentLineThickness
        /// </summary>
        public int sm_currentLineThickness
        {
            get
            {
                // Integer division gives two pixels plus one for every full ten of the value. For
                // example, 0 gives 2, 45 gives 6 and 100 gives 12.
                return (this._sm_currentValue / 10) + 2;
            }
        }
        /// <summary>
        /// sm_currentColor
        /// </summary>
        public Color sm_currentColor
        {
            get
            {
                // The bitmap is 101 pixels wide, so values 0 to 100 map to pixels at row 1. A
                // value outside that range makes GetPixel throw ArgumentOutOfRangeException.
                // Definitions that do not change colour, or that have no colour data, get magenta.
                if (this.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor && this.sm_colorGradiantBitmap != null)
                {
                    return this.sm_colorGradiantBitmap.GetPixel(this._sm_currentValue, 1);
                }
                else
                {
                    return Color.Magenta;
                }
            }
        }
        /// <summary>
        /// _sm_relationTypeResult
        /// </summary>
        private SM_RelationTypeResult _sm_relationTypeResult;
        /// <summary>
        /// sm_relationTypeResult
        /// </summary>
        public SM_RelationTypeResult sm_relationTypeResult
        {
            get
            {
                // The relation result is created once per model from the definition's relation
                // type and stays null if the definition has none. Its description is rebuilt on
                // every read; for example, value 40 with text "slight" gives "40% - slight".
                if (this._sm_relationTypeResult == null
                    && this.sm_trackDataDefinition.sm_relationTypeDefinition != null)
                {
                    this._sm_relationTypeResult = new SM_RelationTypeResult(this.sm_trackDataDefinition.sm_relationTypeDefinition);
                }
                if (this._sm_relationTypeResult != null)
                {
                    this._sm_relationTypeResult.sm_description = this.sm_currentValue + "% - " + this.sm_text;
                }
                return this._sm_relationTypeResult;
            }
        }
        /// <summary>
        /// sm_showValueChange
        /// </summary>
        private bool _sm_sm_showValueChange;
        /// <summary>
        /// sm_showValueChange
        /// </summary>
        public bool sm_showValueChange
        {
            get
            {
                return this._sm_sm_showValueChange;
            }
            set
            {
                // Only a real change is propagated, following the same pattern as sm_currentValue:
                // sync on and a definition present.
                if (this._sm_sm_showValueChange != value)
                {
                    this._sm_sm_showValueChange = value;
                    if (this.sm_synchroniseWithCore && this._sm_trackDataDefinition != null)
                    {
                        this.sm_trackbarManagement.sm_setShowIt(this);
                    }
                }
            }
        }
        /// <summary>
        /// _text
        /// </summary>
        private string _sm_text = string.Empty;
        /// <summary>
        /// sm_text
        /// </summary>
        public string sm_text
        {
            get
            {
                return this._sm_text;
            }
            set
            {
                // A null value is ignored and the old text is kept. Trimming happens before the
                // comparison, so " a " after "a" counts as no change. Unlike the value and
                // visibility setters, this one checks only the sync flag and not the definition.
                if (value == null)
                {
                    return;
                }
                value = value.Trim();
                if (this._sm_text != value)
                {
                    this._sm_text = value;
                    if (this.sm_synchroniseWithCore)
                    {
                        this.sm_trackbarManagement.sm_setDescription(this);
                    }
                }
            }
        }
        /// <summary>
        /// _sm_colorGradiantBitmap
        /// </summary>
        private Bitmap _sm_colorGradiantBitmap;
        /// <summary>
        /// sm_colorGradiantBitmap
        /// </summary>
        public Bitmap sm_colorGradiantBitmap
        {
            get
            {
                return this._sm_colorGradiantBitmap;
            }
        }
        /// <summary>
        /// sm_createColorGradiantBitmap
        /// </summary>
        private void sm_createColorGradiantBitmap()
        {
            // Only colour-changing definitions get a bitmap, and only when they carry at least one
            // colour range.
            if (this.sm_changeMethod != SM_TrackbarChangeMethods.ChangeColor)
            {
                return;
            }
            var sm_queryResult = this.sm_trackDataDefinition.sm_trackbarColorData;
            if (this.sm_trackDataDefinition.sm_trackbarColorData != null
                && this.sm_trackDataDefinition.sm_trackbarColorData.Count > 0)
            {
                // A width of 101 covers the values 0 to 100 that sm_currentColor samples, and a
                // height of 2 makes row 1 valid.
                this._sm_colorGradiantBitmap = new Bitmap(101, 2, PixelFormat.Format32bppRgb);
                this._sm_colorGradiantBitmap.MakeTransparent();
                using (Graphics gc = Graphics.FromImage(this._sm_colorGradiantBitmap))
                {
                    LinearGradientBrush linearGradientBrush;
                    float currentStartValue, currentEndValue;
                    // Ranges are walked from last to first. Each range is filled solid from its
                    // start to its end inclusive, and then the span from its end to the previous
                    // entry's start is blended between the two colours. For example, with entries
                    // [{60,100,red},{0,40,green}], pixels 0–40 become green, 40–60 blend from
                    // green to red, and 60–100 become red.
                    for (int i = (sm_queryResult.Count - 1); i >= 0; i--)
                    {
                        //current set
                        currentStartValue = this.sm_trackDataDefinition.sm_trackbarColorData[i].sm_startValue;
                        currentEndValue = this.sm_trackDataDefinition.sm_trackbarColorData[i].sm_endValue;
                        // The same colour is used at both ends, so this brush paints one flat
                        // colour across the range.
                        linearGradientBrush = new LinearGradientBrush(new PointF(currentStartValue, 1), new PointF(currentEndValue, 1), this.sm_trackDataDefinition.sm_trackbarColorData[i].sm_color, this.sm_trackDataDefinition.sm_trackbarColorData[i].sm_color);
                        gc.FillRectangle(linearGradientBrush, currentStartValue, 0, currentEndValue - currentStartValue + 1, 2);
                        gc.Flush();
                        if (i - 1 >= 0)
                        {
                            currentStartValue = this.sm_trackDataDefinition.sm_trackbarColorData[i - 1].sm_startValue;
                            // The blend runs from this range's colour at its end to the earlier
                            // entry's colour at its start. Its width is positive only when the
                            // earlier entry lies to the right.
                            linearGradientBrush = new LinearGradientBrush(new PointF(currentEndValue, 1), new PointF(currentStartValue, 1), this.sm_trackDataDefinition.sm_trackbarColorData[i].sm_color, this.sm_trackDataDefinition.sm_trackbarColorData[i - 1].sm_color);
                            //vom vorherigen endset zum folgenden startset
                            gc.FillRectangle(linearGradientBrush, currentEndValue, 0, currentStartValue - currentEndValue, 2);
                            gc.Flush();
                        }
                    }
                    gc.Flush();
                }
            }
            sm_queryResult = null;
        }
        /// <summary>
        /// sm_loadData
        /// </summary>
        /// <param name="dataRow"></param>
        public void sm_loadData(DataRow dataRow)
        {
            // A null row is ignored and leaves the model unchanged.
            if (dataRow == null)
            {
                return;
            }
            // The guid is set before the other fields so that, without management, the sync check
            // already sees it when the following setters fire.
            this.sm_guid = dataRow["guid"].ToString();
            // The column must hold a boxed float, because unboxing another type throws
            // InvalidCastException. The cast to int truncates, so 42.7 becomes 42.
            this.sm_currentValue = (int)((float)dataRow["value"]);
            this.sm_showValueChange = (bool)dataRow["visible_on_screen"];
            // A database null description becomes an empty string.
            if (dataRow["description"] != DBNull.Value)
            {
                this.sm_text = (string)dataRow["description"];
            }
            else
            {
                this.sm_text = string.Empty;
            }
            // The display order column must hold an int.
            this.sm_order = (int)dataRow["displayorder"];
        }
        /// <summary>
        /// sm_mergeValues
        /// </summary>
        /// <param name="mergeable"></param>
        public bool sm_mergeValues(SM_TrackDataResultModel mergeable)
        {
            // Order and text are copied through setters, then visibility and value, so every
            // changed field except order triggers its own management call when synchronisation is
            // on. A null argument throws NullReferenceException, and the result is always true.
            this.sm_order = mergeable.sm_order;
            this.sm_text = mergeable.sm_text;
            this.sm_showValueChange = mergeable.sm_showValueChange;
            this.sm_currentValue = mergeable.sm_currentValue;
            return true;
        }
        /// <summary>
        /// sm_clone
        /// </summary>
        /// <returns></returns>
        public SM_TrackDataResultModel sm_clone()
        {
            // The clone gets the same definition and element. Because an element is passed in,
            // construction briefly turns synchronisation on.
            var _return = new SM_TrackDataResultModel(this._sm_trackDataDefinition, _sm_element);
            // Synchronisation is switched off right away. The fields below are then copied
            // directly, so no management calls occur, and the bitmap and relation result become
            // shared references rather than new objects.
            _return.sm_synchroniseWithCore = false;
            _return.sm_guid = this.sm_guid;
            _return.sm_order = this.sm_order;
            _return._sm_colorGradiantBitmap = this._sm_colorGradiantBitmap;
            _return._sm_text = this._sm_text;
            _return._sm_sm_showValueChange = this._sm_sm_showValueChange;
            _return._sm_relationTypeResult = this._sm_relationTypeResult;
            _return._sm_currentValue = this._sm_currentValue;
            return _return;
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // ICloneable returns the same non-synchronising copy as sm_clone, typed as object.
            return this.sm_clone();
        }
    }
}
