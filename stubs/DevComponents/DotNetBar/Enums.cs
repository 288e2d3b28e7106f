// Stand-in for the DevComponents DotNetBar library: the enumerations SocialMap uses (only the names matter).
namespace DevComponents.DotNetBar
{
    /// <summary>Kind of a Bar: a status bar is shown as a StatusStrip.</summary>
    public enum eBarType
    {
        Toolbar,
        StatusBar
    }

    public enum eBorderSide
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    public enum eBorderType
    {
        None,
        SingleLine,
        Etched
    }

    public enum eButtonColor
    {
        Default,
        BlueWithBackground,
        OrangeWithBackground
    }

    public enum eButtonStyle
    {
        Default,
        ImageAndText
    }

    public enum eCheckBoxPosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum eColorSchemePart
    {
        None,
        BarBackground,
        BarDockedBorder,
        MenuText,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText
    }

    public enum eCornerType
    {
        Inherit,
        Square,
        Rounded
    }

    /// <summary>Visual styles. The stand-in draws every style the same way.</summary>
    public enum eDotNetBarStyle
    {
        OfficeXP,
        Office2000,
        Office2003,
        VS2005,
        Office2007,
        Office2010,
        Windows7,
        Metro,
        StyleManagerControlled
    }

    public enum eEventSource
    {
        Code,
        Mouse,
        Keyboard
    }

    public enum eGrabHandleStyle
    {
        None,
        ResizeHandle
    }

    public enum eImagePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum eItemAlignment
    {
        Near,
        Far
    }

    /// <summary>How a Bar lays out its items; DockContainer shows the control of its DockContainerItem.</summary>
    public enum eLayoutType
    {
        Toolbar,
        DockContainer
    }

    public enum eMenuVisibility
    {
        VisibleIfRecentlyUsed,
        VisibleAlways
    }

    public enum eOrientation
    {
        Horizontal,
        Vertical
    }

    public enum ePopupAnimation
    {
        SystemDefault,
        None,
        Random,
        Unfold
    }

    public enum eProgressBarItemColor
    {
        Normal,
        Error
    }

    /// <summary>Keyboard shortcuts of items; the names are read by <see cref="ShortcutsCollection"/>.</summary>
    public enum eShortcut
    {
        None,
        AltF4,
        CtrlA,
        CtrlC,
        CtrlN,
        CtrlO,
        CtrlP,
        CtrlS,
        CtrlV,
        CtrlX,
        CtrlY,
        CtrlZ,
        Del,
        F1,
        F2,
        Ins
    }

    /// <summary>
    /// Global colour styles. SocialMap shows these names in a menu and parses them back, so they
    /// stay exactly as they are.
    /// </summary>
    public enum eStyle
    {
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2007VistaGlass,
        Office2010Silver,
        Office2010Blue,
        Office2010Black,
        Windows7Blue
    }

    public enum eStyleBackgroundImage
    {
        Stretch,
        Center,
        Tile
    }

    public enum eStyleBorderType
    {
        None,
        Solid
    }

    public enum eStyleTextAlignment
    {
        Near,
        Center,
        Far
    }

    public enum eSuperTabLayoutType
    {
        SingleLine,
        SingleLineFit,
        MultiLine,
        MultiLineFit
    }

    public enum eSuperTabStyle
    {
        Office2007,
        Office2003,
        OneNote2007,
        Office2010BackstageBlue
    }

    public enum eTabStripAlignment
    {
        Top,
        Bottom
    }

    /// <summary>State of a wizard button on a page: Auto lets the wizard decide from the page's position.</summary>
    public enum eWizardButtonState
    {
        Auto,
        True,
        False
    }

    public enum eWizardFormAcceptButton
    {
        None,
        NextOrFinish
    }
}
