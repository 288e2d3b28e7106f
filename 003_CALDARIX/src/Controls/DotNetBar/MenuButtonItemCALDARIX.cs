/*
 * Lets a DotNetBar menu button draw its text and tooltip from a language table, looked up by a
 * translation key combined with a translation namespace. Changing the key, the namespace or the
 * useTranslation flag calls translate(). translate() acts only while canUseTranslation is true; it
 * then writes base.Text and Tooltip directly. While canUseTranslation is true, the Text setter
 * ignores outside assignments, so fixed text applies only when translation can't be used. The
 * toolTipText, DropDownItems and OwnerItem members forward to the DotNetBar Tooltip, SubItems and
 * Parent.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Helpers;
using System.Drawing;
using CALDARIX.Interfaces;
using System.ComponentModel;
using CALDARIX.Functions;


namespace CALDARIX.Controls.DotNetBar {
    /// <summary>
    /// MenüButtonItem der sich Translaten lässt
    /// </summary>
    public class MenuButtonItemCALDARIX : ButtonItem ,ITranslate{
        #region Constructor

        public MenuButtonItemCALDARIX()
            : base() {
        }

       
        public MenuButtonItemCALDARIX(string text)
            : this(text, null) { }

        /// <summary>
        /// useTranslation is cleared before Text is assigned because the Text setter drops values
        /// while canUseTranslation is true. The parameterless constructor keeps the default of
        /// true. A null text or image leaves the base value unchanged.
        /// </summary>
        public MenuButtonItemCALDARIX(string text, System.Drawing.Bitmap image) {
            useTranslation = false;
            if(text != null) {
                this.Text = text;
            } 
          
            if(image != null) {
                this.Image = image;
            }
        } 


        #endregion // Ende Constructor 

        #region Translate

        /// <summary>
        /// Ladet die Übersetzung für einen bestimmten Translationkey
        /// welchen man setzten kann.
        /// </summary>		
        public void translate() {
            // When translation can't be used, nothing changes, and isTranslated keeps its previous
            // value rather than being reset to false.
            if(canUseTranslation) { 
                reloadText();
                reloadToolTipText();
                isTranslated = true;
            }
        }

        #region Properties


        public BaseItem OwnerItem {
            get {
                return this.Parent; 
            }
        }
        /// <summary>
        /// Get the translated text age to used to. Automatic translation need to be turned off.
        /// </summary>
        public override string Text {
            get {
                return base.Text;
            }
            set {
                // Assignments are silently ignored while canUseTranslation is true, so a
                // translated caption can't be overwritten by accident; reloadText and formatText
                // write base.Text to bypass this guard.
                if(!canUseTranslation) {
                    base.Text = value;
                }
            }
        }


        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        public bool canUseTranslation {
            get {
                return TranslateFunctions.canUsetranslation(this);
            }
        }

        public void reloadText() {
            if(canUseTranslation) {
                // The looked-up key is the namespace and key joined by
                // Language.combineNameSpaceAndKey, e.g. namespace "menu" and key "save".
                base.Text = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(_translationNameSpace, _translationKey));
            }
        }

        public void formatText(params string[] replacements) {
            // The text is reloaded first so the format template comes from the language table;
            // with "{0} files" and "3" the result is "3 files". If translation is off, reloadText
            // does nothing and the current caption is used as the template. string.Format throws
            // FormatException when the template references more arguments than are supplied.
            reloadText();
            base.Text = string.Format(base.Text, replacements);
        }

        public void reloadToolTipText() {
            if (canUseTranslation) {
                this.Tooltip =  Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(_translationNameSpace, _translationKey));
            }
        }


        private string _translationKey = string.Empty;
        [DefaultValue("")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        public string translationKey {
            get { return _translationKey; }
            set {
                // The comparison uses the lowercased, trimmed value, but the stored key also has
                // leading and trailing dots removed. For example, " Menu.Save. " is compared as
                // "menu.save." and stored as "menu.save".
                value = value.ToLower().Trim();
                if(value != _translationKey) {
                    _translationKey = value.ToLower().Trim().Trim(char.Parse("."));
                    translate();
                }
                
            }
        }

        private bool _useTranslation = true;
        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        [Category("Translation")]
        public bool useTranslation {
            get
            {
                return _useTranslation;
            }
            set
            {
                if(_useTranslation != value) {
                    _useTranslation = value;
                    // Only a real change retranslates; turning translation off does not restore
                    // any earlier text.
                    translate();
                }
            }
        }
        public SubItemsCollection DropDownItems {
            get {
                return this.SubItems;
            }
        }
        
        

        [Browsable(false)] 
        [Category("Translation")]
        public string toolTipText {
            get {
                return this.Tooltip;
            }
            set {
                this.Tooltip = value; 
            }
        }

        [Category("Translation")]
        [Browsable(true)]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated {
            get;
            private set;
        }

        private string _translationNameSpace = string.Empty;
        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace {
            get { return _translationNameSpace; }
            set {
                // Dots are trimmed before whitespace, and the namespace keeps its case, unlike the
                // key; for example, "app.menu." becomes "app.menu".
                value = value.Trim(char.Parse(".")).Trim();
                if(_translationNameSpace != value) {
                    _translationNameSpace = value;
                    translate();
                }
              
            }
        }

        #region ToolTip

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.Windows.Forms.ToolTip toolTip {
            // Always returns null and discards any assigned value, and it is hidden from the
            // designer and from serialization; tooltips for this item go through Tooltip and
            // toolTipText.
            get { return null; }
            set {
            }
        }

        #endregion //Endregion ToolTip
       
        #endregion
        #endregion //Endregion Translation
    }
}
