
/*
 * Holds a pair of name and display text; ToString returns the text, so a control that shows its
 * items through ToString displays the text while code can still read the name.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    class SM_Gender
    {
        string _name;
        string _text;

        public SM_Gender(string Name, string Text)
        {
            this.name = Name;
            this.text = Text;
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
