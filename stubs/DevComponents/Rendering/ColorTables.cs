// Stand-in for the DevComponents DotNetBar library: the colour tables of the global styles, which only hold their values.
using System.Drawing;

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme
    {
        Blue,
        Black,
        Silver,
        VistaGlass
    }

    public enum eOffice2010ColorScheme
    {
        Blue,
        Black,
        Silver
    }

    public enum eWindows7ColorScheme
    {
        Blue
    }

    /// <summary>
    /// Colour table of a global style. Each read of a SuperTab part gives a new table, so a tab
    /// whose colours are changed does not change the others.
    /// </summary>
    public class Office2007ColorTable
    {
        protected Office2007ColorTable()
        {
        }

        public Office2007ColorTable(eOffice2007ColorScheme scheme)
        {
        }

        public SuperTabColorTable SuperTab
        {
            get { return new SuperTabColorTable(); }
        }

        public SuperTabItemColorTable SuperTabItem
        {
            get { return new SuperTabItemColorTable(); }
        }

        public SuperTabPanelColorTable SuperTabPanel
        {
            get { return new SuperTabPanelColorTable(); }
        }
    }

    public class Office2010ColorTable : Office2007ColorTable
    {
        public Office2010ColorTable(eOffice2010ColorScheme scheme)
        {
        }
    }

    public class Windows7ColorTable : Office2007ColorTable
    {
        public Windows7ColorTable(eWindows7ColorScheme scheme)
        {
        }
    }
}

namespace DevComponents.DotNetBar
{
    /// <summary>Colours of a SuperTabControl's tab strip.</summary>
    public class SuperTabColorTable
    {
    }

    /// <summary>Colours of a SuperTabControlPanel.</summary>
    public class SuperTabPanelColorTable
    {
    }

    /// <summary>Colours of a tab; the tab strip draws the text in Default.Normal.Text or Default.Selected.Text when set.</summary>
    public class SuperTabItemColorTable
    {
        public SuperTabItemColorTable()
        {
            Default = new SuperTabColorStates();
        }

        public SuperTabColorStates Default { get; private set; }
    }

    public class SuperTabColorStates
    {
        public SuperTabColorStates()
        {
            Normal = new SuperTabItemStateColorTable();
            Selected = new SuperTabItemStateColorTable();
            MouseOver = new SuperTabItemStateColorTable();
            SelectedMouseOver = new SuperTabItemStateColorTable();
        }

        public SuperTabItemStateColorTable Normal { get; private set; }
        public SuperTabItemStateColorTable Selected { get; private set; }
        public SuperTabItemStateColorTable MouseOver { get; private set; }
        public SuperTabItemStateColorTable SelectedMouseOver { get; private set; }
    }

    public class SuperTabItemStateColorTable
    {
        public SuperTabItemStateColorTable()
        {
            Text = Color.Empty;
        }

        public Color Text { get; set; }
    }
}
