// Stand-in for the DevComponents DotNetBar library: the tree node and column header types of its tree control.
using System.ComponentModel;

namespace DevComponents.AdvTree
{
    /// <summary>A node of a tree.</summary>
    [ToolboxItem(false)]
    public class Node : Component
    {
        private string _name = string.Empty;

        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public object Tag { get; set; }
    }

    /// <summary>A column of a tree, shown with its Text.</summary>
    [ToolboxItem(false)]
    public class ColumnHeader : Component
    {
        private string _text = string.Empty;

        public ColumnHeader()
        {
        }

        public ColumnHeader(string text)
        {
            Text = text;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
