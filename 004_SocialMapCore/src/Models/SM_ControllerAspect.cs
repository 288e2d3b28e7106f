/*
 * Represents one selectable aspect, identified by guid and name. Its display text and tooltip are
 * resolved lazily from the aspects language namespace, and its login header image falls back to a
 * built-in bitmap. sm_convertFrom turns a query result into a list of aspects and decodes an
 * optional base64 image for each row.
 */
using CALDARIX.Functions;
using CALDARIX.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SocialMap.Core.Models {
    public class SM_ControllerAspect : SM_ModelBase {
        public const string LANGUAGE_NAMESPACE = "aspects";
        private string _sm_text;
        private string _sm_toolTipText;
        private Bitmap _sm_loginHeaderImage;

        /// <summary>
        /// Every construction loads the aspects language file and sets the default header image.
        /// sm_convertFrom replaces that image only when a row carries one that decodes.
        /// </summary>
        public SM_ControllerAspect() {
            Language.LoadFile("SocialMap.Core.Aspects.lang.xml", false);
            this._sm_loginHeaderImage = Core.Properties.Resources.res_Bitmap_LoginHeaderInit;
        }

        public string sm_text {
            get {
                // The text is cached after the first lookup with a non-empty sm_name, so later
                // changes to sm_name do not refresh it. While the name is empty the getter returns
                // null.
                if(this._sm_text == null && !String.IsNullOrEmpty(this.sm_name))
                    this._sm_text = Language.GetText(this.sm_name, SM_ControllerAspect.LANGUAGE_NAMESPACE);
                return this._sm_text;
            }
        }
        public string sm_toolTipText {
            get {
                if (this._sm_toolTipText == null && !String.IsNullOrEmpty(this.sm_name))
                    this._sm_toolTipText = Language.GetToolTipText(this.sm_name, SM_ControllerAspect.LANGUAGE_NAMESPACE);
                return this._sm_toolTipText;
            }
        }
        public Bitmap sm_loginHeaderImage {
            get { return _sm_loginHeaderImage; }
            set { _sm_loginHeaderImage = value; }
        }

        public override string ToString() {
            // Returns the localized text, so the aspect displays by its translated name; this is
            // null while sm_name is empty.
            return this.sm_text;
        }

        public static List<SM_ControllerAspect> sm_convertFrom(DataTable dataTable) {
            // A null table yields null and an empty table yields an empty list. Every row must
            // have guid and aspect_name columns.
            if (dataTable == null) return null;
            List<SM_ControllerAspect> aspects = new List<SM_ControllerAspect>(dataTable.Rows.Count);
            SM_ControllerAspect aspect;

            for (int i = 0; i < dataTable.Rows.Count; i++) {
                aspect = new SM_ControllerAspect();
                aspect.sm_guid = dataTable.Rows[i]["guid"].ToString();
                aspect.sm_name = dataTable.Rows[i]["aspect_name"].ToString();
                
                if(!dataTable.Rows[i].IsNull("aspect_image") && dataTable.Rows[i]["aspect_image"].ToString() != String.Empty)
                    try {
                        aspect.sm_loginHeaderImage = GraphicFunctions.convertBase64StringToImage(dataTable.Rows[i]["aspect_image"].ToString()) as Bitmap;
                    }
                    catch(Exception ex) {
                        DebugLogbook.write(ex);
                    }

                aspects.Add(aspect);
            }
            aspect = null;

            return aspects;
        }
    }
}
