using System.Drawing;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// bildet einen zelleneintrag im ListControl ab
    /// </summary>
    public class SM_ListBoxItem
    {
        /// <summary>
        /// lokales feld für den text
        /// </summary>
        private string _text;
        /// <summary>
        /// lokales feld für das icon
        /// </summary>
        private Image _icon;
        /// <summary>
        /// lokales feld für das tag
        /// </summary>
        private object _tag;

        /// <summary>
        /// Der Text um diese Zeile beschreiben zu können
        /// </summary>
        public string sm_text
        {
            get { return _text; }
            // Null is accepted here, so ToString() can return null despite the constructors
            // defaulting to "".
            set { _text = value; }
        }

        /// <summary>
        /// Ein Bild um es im dazugehörigem Feld anzeigen zu können
        /// </summary>
        public Image sm_icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Zum speichern von Informationen welche den eintrag in der Liste beschreiben sollen
        /// </summary>
        public object sm_tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="text">welcher text</param>
        /// <param name="icon">welches bild</param>
        public SM_ListBoxItem(string text, Image icon)
        {
            this._text = text;
            // The icon may be null; the single-argument constructor always passes null.
            this._icon = icon;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="text">welcher text</param>
        public SM_ListBoxItem(string text) : this(text, null)
        {

        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_ListBoxItem() : this("") { }

        /// <summary>
        /// Liefert die Text-Eigenschaft dieses Controls.
        /// </summary>
        /// <returns>Die String, die den Text enthält, der diesem Control zugeordnet ist, oder NULL, wenn die Text-Eigenschaft einen Nullverweis (in Visual Basic auch Nothing) enthält.</returns>
        public override string ToString()
        {
            // ListBox shows an item by its ToString(), so this text is the visible label.
            return _text;
        }

    }
}
