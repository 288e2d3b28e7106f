using System;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Klasse für die Erstellung eines neuen Objekts.
    /// </summary>
    public class SM_ObjectCreationModel : IDisposable, IGenogram
    {

        #region IGenogram

        /// <summary>
        /// Code.
        /// </summary>
        public short sm_sort
        {
            get
            {
                return this._sm_sort;
            }
            set
            {
                this._sm_sort = value;
            }
        }

        /// <summary>
        /// Spalte.
        /// </summary>
        public short sm_level
        {
            get
            {
                return this._sm_level;
            }
            set
            {
                this._sm_level = value;
            }
        }

        /// <summary>
        /// ObjectsCase-Guid
        /// </summary>
        public string sm_objectscaseGuid
        {
            get
            {
                return this._sm_objectscaseGuid;
            }
            set
            {
                this._sm_objectscaseGuid = value;
            }
        }

        /// <summary>
        /// Objects-Guid
        /// </summary>
        public string sm_objectsGuid
        {
            get
            {
                return this._sm_objectsGuid;
            }
            set
            {
                this._sm_objectsGuid = value;
            }
        }

        /// <summary>
        /// Guid des Containers indem das Objekt im Ablaufplan gemacht wurde.
        /// </summary>
        public string sm_container
        {
            get
            {
                return this._sm_container;
            }
            set
            {
                this._sm_container = value;
            }
        }

        /// <summary>
        /// Viewstyle
        /// </summary>
        public SM_ViewStyles sm_viewStyle
        {
            get
            {
                // Only this fixed container guid marks the Genogram view; any other value,
                // including empty, gives the eco map.
                if (this._sm_container == "11111111-1111-1111-1111-111111111111")
                    return SM_ViewStyles.Genogram;
                else
                    return SM_ViewStyles.EcoMap;
            }
            // The setter ignores the value; the view style always follows sm_container.
            set { }
        }
        #endregion
        #region fields

        private string _sm_parentObjectsGuid;

        /// <summary>
        /// Valid Objects Guid of Objektperspective and to connect with other Cases (Split/Copy and Paste)
        /// </summary>
        public string sm_parentObjectsGuid
        {
            get { return this._sm_parentObjectsGuid; }
            set 
            {
                this._sm_parentObjectsGuid = value;
                // An all-zero guid is stored as empty so it counts as "no parent" for
                // sm_isOriginal.
                if (this._sm_parentObjectsGuid == System.Guid.Empty.ToString())
                    this._sm_parentObjectsGuid = string.Empty;
            }
        }

        /// <summary>
        /// Flag if this is an original Object (original is the first object, and othe r are transformed)
        /// </summary>
        public bool sm_isOriginal
        {
            // True whenever no parent guid is set, including after the empty-guid normalisation.
            get { return string.IsNullOrEmpty(this._sm_parentObjectsGuid); }
        }

        /// <summary>
        /// -1 marks sort and level as not yet assigned.
        /// </summary>
        private short _sm_sort = -1;

        private short _sm_level = -1;

        private string _sm_objectscaseGuid = string.Empty;

        private string _sm_objectsGuid = string.Empty;

        private string _sm_container = string.Empty;

        private SM_ElementTypes _sm_elementTyp = SM_ElementTypes.empty;
        public SM_ElementTypes sm_elementTyp
        {
            get
            {
                return _sm_elementTyp;
            }
            set
            {
                _sm_elementTyp = value;
            }
        }

        private bool _sm_visible = true;
        public bool sm_visible
        {
            get
            {
                return _sm_visible;
            }

            set
            {
                _sm_visible = value;
            }
        }

        private System.Drawing.Point _sm_loaction;

        /// <summary>
        /// Location
        /// </summary>
        public System.Drawing.Point sm_loaction
        {
            get { return this._sm_loaction; }
            set { this._sm_loaction = value; }
        }

        #endregion

        #region construktors
        #endregion
    
        #region methods

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Dispose clears the guid strings to null, so the getters return null afterwards, not
            // empty.
            this._sm_container = null;

            this._sm_objectsGuid = null;

            this._sm_objectscaseGuid = null;
        }
        #endregion

    }
}
