using System;
using System.Collections.Generic;
using System.Linq;
using SocialMap.Core.Models;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// eine VerlaufsPhase eine Historie
    /// </summary>
    public class SM_HistoryPhaseModel : SM_ModelBase
    {
        public const string LANGUAGE_NAMESPACE = "historyphasen";
        private string _sm_toolTipText;
        private string _sm_text;

        /// <summary>
        /// converts a list of available SM_HistoryPhase to an Imagelist
        /// </summary>
        /// <param name="liste">active list of SM_HistoryPhase, key is the guid, Image the Image</param>
        /// <param name="components">components for the Imagelist</param>
        /// <returns>an new ImageList</returns>
        /// <exception cref="System.ArgumentNullException">value for an parameter is null</exception>
        public static System.Windows.Forms.ImageList sm_convertToImageList(List<SM_HistoryPhaseModel> liste, System.Drawing.Size imageSize, System.ComponentModel.IContainer components)
        {
            // Sizes below 4 pixels are raised to 4 in either dimension, for example 2x10 becomes
            // 4x10.
            if (liste == null) { throw new ArgumentNullException("liste"); }
            if (imageSize.Width < 4) { imageSize.Width = 4; }
            if (imageSize.Height < 4) { imageSize.Height = 4; }

            System.Windows.Forms.ImageList _imageList = new System.Windows.Forms.ImageList(components);
            _imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            _imageList.ImageSize = imageSize;
            _imageList.TransparentColor = System.Drawing.Color.Transparent;
            foreach (SM_HistoryPhaseModel item in liste)
            {
                // Images are keyed by the phase guid, so they can be looked up by guid.
                _imageList.Images.Add(item.sm_guid, item.sm_image);
            }

            return _imageList;
        }

        #region New Members

        /// <summary>
        /// ToolTipText
        /// </summary>
        public string sm_toolTipText
        {
            get
            {
                // The text is looked up once by sm_name in the historyphasen namespace and cached.
                // With no name it stays null or empty and is looked up again on every read.
                if (string.IsNullOrEmpty(_sm_toolTipText) && !string.IsNullOrEmpty(this.sm_name))
                {
                    _sm_toolTipText = Language.GetToolTipText(this.sm_name, SM_HistoryPhaseModel.LANGUAGE_NAMESPACE);
                }
                return _sm_toolTipText;
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string sm_text
        {
            get
            {
                if (string.IsNullOrEmpty(_sm_text) && !string.IsNullOrEmpty(this.sm_name))
                {
                    _sm_text = Language.GetText(this.sm_name, LANGUAGE_NAMESPACE);
                }

                return _sm_text;
            }
        }

        /// <summary>
        /// Returns an Text for Override
        /// </summary>
        public override string ToString()
        {
            return sm_text;
        }

        /// <summary>
        /// calculated Image
        /// </summary>
        public System.Drawing.Bitmap sm_image { get; set; }
        /// <summary>
        /// set the Image from an Blob
        /// </summary>
        public void sm_setImage(string imageAsText)
        {
            // An empty string leaves the current image as it is. A decoded image that is not a
            // Bitmap sets sm_image to null.
            if (!string.IsNullOrEmpty(imageAsText))
            {
                sm_image = CALDARIX.Functions.GraphicFunctions.convertBase64StringToImage(imageAsText) as System.Drawing.Bitmap;
            }
        }

        #endregion
    }
}
