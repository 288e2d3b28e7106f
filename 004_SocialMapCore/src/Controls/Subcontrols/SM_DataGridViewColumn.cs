/*
 * Builds the header text and tooltip of a grid column from the translation helpers. translate
 * copies the results of getText and getToolTip into HeaderText and ToolTipText, but only while
 * canUseTranslation is true. A new value for translationKey, useTranslation or
 * translationNameSpace calls translate right away, so the column re-translates whenever one of
 * these settings changes. The toolTip member always returns null and discards assignments.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Subcontrols;

#endregion

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Die DataGridViewColumn
    /// </summary>
    public class SM_DataGridViewColumn : DataGridViewColumn, ITranslate
    {
        /// <summary>
        /// Set to true by the first translate that passes the canUseTranslation check, and never
        /// set back to false in this class.
        /// </summary>
        private bool _sm_isTranlated;
        private string _sm_translationKey = string.Empty;
        private bool _sm_useTranslation = true;
        private string _sm_translationNameSpace = string.Empty;

        /// <summary>
		/// Der Konstruktor
		/// </summary>
		public SM_DataGridViewColumn():base()
        {
        }


        /// <summary>
        /// Der Konstruktor
        /// </summary>
        /// <param name="celltemplate">Die Zellvorlage</param>
        public SM_DataGridViewColumn(DataGridViewCell celltemplate):base(celltemplate)
        {
        }


        #region ITranslate Members

        /// <summary>
        /// Übersetzt das Control
        /// </summary>
        public void translate()
        {
            // When this is false, HeaderText, ToolTipText and the translated flag all keep their
            // current values.
            if (canUseTranslation)
            {
                HeaderText = this.getText();
                ToolTipText = this.getToolTip();
                _sm_isTranlated = true;
            }
        }

        /// <summary>
        /// Gibt an ob alle Voraussetzungen für die Übersetzung erfüllt sind
        /// </summary>
        [
            Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"),
            Category("Translation"),
            DefaultValue(true)
        ]
        public bool canUseTranslation
        {
            // Delegates to the canUsetranslation extension, which receives this column, so the
            // answer can change between calls.
            get { return this.canUsetranslation(); }
        }

        /// <summary>
        /// Der Übersetzungs Key der verwendet werden soll
        /// </summary>
        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue("")]
        public string translationKey
        {
            get { return _sm_translationKey; }
            set
            {
                // Null or empty input is ignored, so once a key is set this setter cannot clear
                // it.
                if (string.IsNullOrEmpty(value)) return;
                value = value.ToLower().Trim();
                // The comparison uses the lower-cased, trimmed input before the dot cut below.
                // Assigning "Grid.Name" twice compares "grid.name" with the stored ".name" each
                // time, so translate runs again.
                if (value != _sm_translationKey)
                {
                    _sm_translationKey = value.ToLower().Trim();

                    //Wenn der Key mit einem namespace übergeben wurde da,
                    //nur das letzte nehmen
                    if (_sm_translationKey.Contains("."))
                    {
                        int i1 = _sm_translationKey.LastIndexOf(".");
                        // The substring starts at the last dot itself, so the dot is kept:
                        // "Grid.Name" becomes "grid.name" and then ".name".
                        _sm_translationKey = _sm_translationKey.Substring(i1);
                    }
                    translate();
                }
            }
        }

        /// <summary>
        /// Gibt an ob dieses Control übersetzt werden soll
        /// </summary>
        [Category("Translation"), Description("Muss dieses Control übersetzt werden"), DefaultValue(true)]
        public bool useTranslation
        {
            get { return _sm_useTranslation; }
            set
            {
                // translate also runs when the value switches to false; whether it then changes
                // anything depends on canUseTranslation.
                if (_sm_useTranslation != value)
                {
                    _sm_useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Der übersetzte ToolTip
        /// </summary>
        [
            Category("Translation"),
            Browsable(false),
            Description("Der übersetzte ToolTipText"),
            EditorBrowsable(EditorBrowsableState.Never),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string toolTipText
        {
            // Read-only view of the base ToolTipText that translate fills.
            get { return ToolTipText; }
        }

        /// <summary>
        /// Wurde dieses Control schon übersetzt
        /// </summary>
        [
            Category("Translation"),
            Browsable(true),
            Description("Wurde dieses Control schon übersetzt")
        ]
        public bool isTranslated
        {
            get { return _sm_isTranlated; }
        }

        /// <summary>
        /// Der Übersetzungsnamespace der verwendet werden soll
        /// </summary>
        [
            Category("Translation"),
            Description("Der Namespace für die Übersetung"),
            DefaultValue("")
        ]
        public string translationNameSpace
        {
            get { return _sm_translationNameSpace; }
            set
            {
                // Null or empty input is ignored, so an existing namespace cannot be cleared here.
                if (string.IsNullOrEmpty(value)) return;
                // Dots are trimmed from both ends before whitespace is trimmed, so ".app.forms."
                // is stored as "app.forms". A surrounding space keeps the dots, because the dot
                // trim stops at the space.
                value = value.Trim(char.Parse(".")).Trim();
                if (_sm_translationNameSpace != value)
                {
                    _sm_translationNameSpace = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Das SM ToolTip
        /// </summary>
        [
            Category("Translation"),
            Browsable(false),
            Description("ToolTip Control dieses Control"),
            DefaultValue((string)null),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            EditorBrowsable(EditorBrowsableState.Never)
        ]
        public ToolTip toolTip
        {
            // Always null; the setter discards whatever is assigned.
            get { return null; }
            set{}
        }

        #endregion
    }
}
