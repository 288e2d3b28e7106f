/*
 * Models one group of property-window controls. sm_loadData fills the group from a data row, and
 * sm_addControl collects SM_PropertyWindowModel entries into it. The localized text and tooltip
 * are fetched lazily through a key built from the element type, the fixed namespace
 * "propertywindowgroups" and the group name, and the first non-empty result is cached. sm_groupKey
 * joins the group guid with every control guid on its first read and keeps that string, so
 * controls added later do not change it. Clone gives the copy its own list and clones each control
 * by passing the new group to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using CALDARIX.Helpers;
using SocialMap.Core.Helpers;
using SocialMap.Core.Models;
using SocialMap.Core.Interfaces;
using CALDARIX.Functions;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Gruppierung von Controls im Eigenschaftsfenster.
    /// </summary>
    public class SM_PropertyWindowGroupData : SM_ModelBase, IDisposable, ILanguage, IxSocialMapPerspectiveData
    {

        #region constructors

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public SM_PropertyWindowGroupData()
        {
            // The list is created here so that sm_addControl, Clone and sm_groupKey can use it,
            // but the public setter can still replace it, which is why the header getter checks
            // for null.
            sm_controlslist = new List<SM_PropertyWindowModel>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Icon
        /// </summary>
        public Bitmap sm_icon { get; set; }

        /// <summary>
        /// Laedt die Daten aus einer DataRow.
        /// </summary>
        public bool sm_loadData(DataRow GroupRow)
        {
            // Column values go through ToString, so a DBNull guid or name becomes an empty string
            // instead of throwing.
            this.sm_guid = GroupRow["guid"].ToString();
            this.sm_name = GroupRow["groupname"].ToString();
            // Enum.Parse ignores case here, so a stored "Objekt" maps to objekt; an unknown name
            // throws, and so does a display order that int.Parse cannot read.
            sm_elementType = (SM_ElementTypes)Enum.Parse(typeof(SM_ElementTypes), GroupRow["elementtyp"].ToString(), true);
            sm_order = int.Parse(GroupRow["groupdisplayorder"].ToString());

            // The direct cast needs a bool column; a DBNull value throws InvalidCastException.
            sm_headerVisible = (bool)GroupRow["headervisible"];

            // The icon is optional: a null or empty column leaves sm_icon unchanged.
            if (!GroupRow.IsNull("icon") && !string.IsNullOrEmpty(GroupRow["icon"].ToString()))
            {
                // A bad icon string is only logged, so the group still loads without an icon.
                try
                {
                    sm_icon = GraphicFunctions.convertBase64StringToImage(GroupRow["icon"].ToString()) as Bitmap;
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                }
            }

            // Every path that finishes returns true; failures show up only as exceptions.
            return true;
        }

        #endregion

        #region overridden methods

        /// <summary>
        /// Text
        /// </summary>
        public override string ToString()
        {
            // The hash code is appended so that groups with equal names usually print differently;
            // for example, "Daten" with hash 12345 gives "Daten12345".
            return this.sm_name + GetHashCode().ToString();
        }

        #endregion

        #region private fields

        /// <summary>
        /// Cache for sm_toolTipText; null or empty means the lookup has not yet succeeded.
        /// </summary>
        private string _sm_toolTipText;

        private string _sm_text;

        /// <summary>
        /// Cache for sm_groupKey, filled on its first read.
        /// </summary>
        private string _sm_groupKey;

        /// <summary>
        /// The requested header visibility; the getter can still report false while this is true.
        /// </summary>
        private bool _sm_headerVisible = true;

        #endregion

        #region propertys

        /// <summary>
        /// Once the header is requested as visible, the getter shows it only if at least one
        /// control has a created sm_control.
        /// </summary>
        public bool sm_headerVisible
        {
            get
            {
                // When requested, the header shows only if some control has a created sm_control;
                // for example, three models that all have a null sm_control give false.
                if (_sm_headerVisible)
                {
                    if(this.sm_controlslist == null)
                    {
                       return false;
                    }

                    if (this.sm_controlslist.Count == 0)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.sm_controlslist.Count; i++)
                    {
                        if(this.sm_controlslist[i].sm_control != null)
                        {
                            return true;
                        }
                    }

                    return false;
                }

                // This is reached only when the stored flag is false.
                return _sm_headerVisible;
            }
            set
            {
               this._sm_headerVisible = value;
            }
        }

        /// <summary>
        /// Sprachpaket.
        /// </summary>
        public Language sm_language
        {
            get
            {
                return Language.Instance();
            }
        }

        /// <summary>
        /// Anzuzeigender ToolTip
        /// </summary>
        public string sm_toolTipText
        {
            get
            {
                // The lookup repeats on every read until it returns a non-empty text.
                if (sm_language != null && string.IsNullOrEmpty(_sm_toolTipText))
                {
                    _sm_toolTipText = sm_language.sm_getTooltipText2(this.sm_languageKey);
                }

                return _sm_toolTipText;
            }
        }

        /// <summary>
        /// Identhifier für Sprache.
        /// </summary>
        public string sm_languageKey
        {
            get
            {
                // The key depends on the element type and the name, so texts should be read only
                // after sm_loadData sets them, because any non-empty text cached earlier is kept.
                return Language.combineNameSpaceAndKey(this.sm_elementType.ToString(), "propertywindowgroups", this._sm_name);
            }
        }

        /// <summary>
        /// Anzuzeigender Text.
        /// </summary>
        public string sm_text
        {
            get
            {
                if (sm_language != null && string.IsNullOrEmpty(_sm_text))
                {
                    _sm_text = sm_language.sm_getText2(this.sm_languageKey);
                }

                return _sm_text;
            }
        }

        /// <summary>
        /// Elementtyp (objekt, container,link).
        /// </summary>
        public SM_ElementTypes sm_elementType { get; set; }

        /// <summary>
        /// Controls die in der Gruppe angezeigt werden sollen.
        /// </summary>
        public List<SM_PropertyWindowModel> sm_controlslist { get; set; }

        /// <summary>
        /// Individueller Gruppenkey.
        /// </summary>
        public string sm_groupKey
        {
            get
            {
                // The key is built once from the group guid followed by each control guid in list
                // order; for example, guid G with controls A and B yields "GAB". The capacity
                // argument only presizes the builder.
                if (string.IsNullOrEmpty(_sm_groupKey))
                {
                    StringBuilder sb = new StringBuilder((this.sm_controlslist.Count + 1));

                    sb.Append(this.sm_guid);

                    this.sm_controlslist.ForEach(pwd => sb.Append(pwd.sm_guid));

                    this._sm_groupKey = sb.ToString();
                }

                return _sm_groupKey;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Erstellt ein SM_PropertyWindowModel
        /// </summary>
        public SM_PropertyWindowModel sm_createControl()
        {
            return new SM_PropertyWindowModel(this);
        }

        /// <summary>
        /// Fügt ein Control der Gruppe hinzu.
        /// </summary>
        public void sm_addControl(SM_PropertyWindowModel controldata)
        {
            this.sm_controlslist.Add(controldata);
        }

        /// <summary>
        /// Räumt auf.
        /// </summary>
        public void Dispose()
        {
           
        }

        /// <summary>
        /// Klont.
        /// </summary>
        public SM_PropertyWindowGroupData Clone()
        {
            // MemberwiseClone copies every field, so the copy shares the icon and perspective data
            // references and starts with the same cached text, tooltip and group key.
            SM_PropertyWindowGroupData instance = MemberwiseClone() as SM_PropertyWindowGroupData;

            // A fresh list keeps additions to the copy out of the original's list.
            instance.sm_controlslist = new List<SM_PropertyWindowModel>();

            for (int i = 0; i < this.sm_controlslist.Count; i++)
            {
                instance.sm_controlslist.Add(this.sm_controlslist[i].Clone(instance));
            }

            return instance;
        }

        #endregion

        #region IxSocialMapPerspectiveData Members

        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

        #endregion
    }
}
