/*
 * Holds the value of one property shown in a property window, together with optional display
 * flags: whether an icon is shown, whether the content is marked as third-party, and whether
 * events are to be raised for it. An instance is built either from explicit values or from a
 * DataRow through sm_load. The shorter constructors default event calling to true, and the
 * two-argument one also leaves both flags null. Access rights are not stored here but read through
 * from the owning SM_PropertyWindowModel.
 */
using System;
using System.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Wertedaten für eine bestimmte Eigenschaft
    /// </summary>
    public class SM_PropertyWindowValueData
    {
        private SM_PropertyWindowModel _sm_propertyWindowData = null;
        public SM_PropertyWindowValueData(SM_PropertyWindowModel propertyWindowData, Object value, Nullable<bool> showIcon, Nullable<bool> markAsThirdParty, bool callEvents)
        {

            this.sm_propertyWindowData = propertyWindowData;
          
            this.sm_value = value;

            this.sm_markAsThirdParty = markAsThirdParty;

            this.sm_showIcon = showIcon;
            this.sm_callEvents = callEvents;
        }
        public SM_PropertyWindowValueData(SM_PropertyWindowModel propertyWindowData, Object value, Nullable<bool> showIcon, Nullable<bool> markAsThirdParty)
            : this(propertyWindowData, value, showIcon, markAsThirdParty, true)
        {


        }
        public SM_PropertyWindowValueData(SM_PropertyWindowModel propertyWindowData, Object value)
            : this(propertyWindowData, value, null, null, true)
        {


        }

        /// <summary>
        /// The owning model is set before sm_load runs. If the row is null, sm_load returns false
        /// and the value and both flags stay null.
        /// </summary>
        public SM_PropertyWindowValueData(SM_PropertyWindowModel propertyWindowData, DataRow zeile)
        {
            this.sm_propertyWindowData = propertyWindowData;
            this.sm_load(zeile);
            this.sm_callEvents = true;
        }
        #region Properties
        /// <summary>
        /// Referenz auf das Modell, welches diese Eigenschaft beinhaltet
        /// </summary>
        public SM_PropertyWindowModel sm_propertyWindowData
        {
            get { return _sm_propertyWindowData; }
            set { _sm_propertyWindowData = value; }
        }

        public byte sm_access
        {
            // Reads through to the owning model, so the model must be set before this is read,
            // otherwise a NullReferenceException is thrown.
            get { return _sm_propertyWindowData.sm_access; }
        }

        private bool _sm_callEvents = true;
        public bool sm_callEvents
        {
            get { return _sm_callEvents; }
            set { _sm_callEvents = value; }
        }
        private Nullable<bool> _sm_showIcon;
        public Nullable<bool> sm_showIcon
        {
            get { return this._sm_showIcon; }
            set { this._sm_showIcon = value; }
        }
      
        private object _sm_value = null;
       
        /// <summary>
        /// Der dazugehörige Wert für das entsprechende Thema
        /// </summary>
        public object sm_value
        {
            get
            {
                    return _sm_value;

              
            }
            set
            {
                
                this._sm_value = value;
            }
        }

        private Nullable<bool> _sm_markAsThirdParty = null;

        /// <summary>
        /// Zweitparteidaten. Person, Name, ... haben eine andere Person beschrieben
        /// </summary>
        public Nullable<bool> sm_markAsThirdParty
        {
            get { return _sm_markAsThirdParty; }
            set { _sm_markAsThirdParty = value; }
        }
        #endregion
        /// <summary>
        /// Lädt die gegebenden Daten von einem DataRow
        /// </summary>
        /// <param name="zeile"></param>
        /// <returns></returns>
        public bool sm_load(DataRow zeile)
        {
            if (zeile == null) return false;
          
            // The "value" column must exist. A database null is stored as DBNull.Value, not as
            // null, so ToString then yields an empty string through DBNull's own ToString.
            this.sm_value = zeile["value"];

            if (zeile.Table != null)
            {
                // Optional columns are read only when they are present and not null, so absent
                // columns keep the earlier flags. A present column must hold a bool or the cast
                // throws.
                if (zeile.Table.Columns.Contains("thirdpartycontent") && !zeile.IsNull("thirdpartycontent")) this.sm_markAsThirdParty = (bool)zeile["thirdpartycontent"];
                if (zeile.Table.Columns.Contains("show_icon") && !zeile.IsNull("show_icon")) this.sm_showIcon = (bool)zeile["show_icon"];
            }


            return true;

        }

        public override string ToString()
        {
            if (sm_value == null)
                return String.Empty;
            else
                return sm_value.ToString();
        }

    }
}
