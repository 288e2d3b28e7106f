/*
 * A DevComponents combo-box entry that carries, besides the display text and optional image
 * inherited from ComboItem, a separate name string and an arbitrary source object, so a selected
 * entry can lead back to the object it was built for.
 */
using System;
using DevComponents.Editors;
using System.Windows.Forms;
using System.Drawing;

namespace CALDARIX.Controls.DotNetBar
{
    public class ComboBoxItemCALDARIX : ComboItem
    {
        #region Members

        private String _Name;
        /// <summary>
        /// This class never reads or checks this value; its type is whatever the caller passed in.
        /// </summary>
        private Object _Source;

        #endregion

        #region Constructors

        public ComboBoxItemCALDARIX()
        {

        }

        public ComboBoxItemCALDARIX(String text):base(text)
        {
        }

        /// <summary>
        /// Represents an entry in the ColorProfileManager ComboBox
        /// </summary>
        /// <param name="text"></param>
        /// <param name="name"></param>
        /// <param name="image"></param>
        /// <param name="sourceEntry"></param>
        public ComboBoxItemCALDARIX(String text, String name, Image image, object sourceEntry):base(text, image)
        {
            this._Name = name;
            this._Source = sourceEntry;
            // Only this constructor places the image left of near-aligned text; the other two keep
            // ComboItem's defaults and leave the name and source null.
            this.ImagePosition = HorizontalAlignment.Left;
            this.TextAlignment = StringAlignment.Near;
        }

        #endregion

        #region public Get/Set

        public String Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public Object Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }

        #endregion
    }
}
