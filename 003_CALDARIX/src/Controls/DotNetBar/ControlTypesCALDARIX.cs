/*
 * Shared delegate and enum types for the form controls. The byte enums pick a file dialog mode, an
 * information panel kind and a round button style. The two delegates define a per-entry bool check
 * and a value-changed event.
 */
namespace CALDARIX.Controls.DotNetBar
{
    using System;
    using CALDARIX.Interfaces;

    public delegate bool FillComboBoxCheck(object entry);
}

namespace CALDARIX.Controls.Forms
{
    using CALDARIX.Functions;
    using CALDARIX.Controls.DotNetBar;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// These are byte enums, so a default or zeroed field reads as the member with value 0, for
    /// example OpenFile or None.
    /// </summary>
    public enum FileSelectType : byte
    {
        OpenFile = 0,
        SaveFile = 1,
        SelectFolder = 2
    }

    public enum InformationPanelTypes : byte
    {
        None = 0,
        Info = 1,
        Error = 2,
        Warning = 3,
        Forbidden = 4,
        Overridden = 5
    }

    public enum RoundButtonStyles : byte
    {
        Add = 0,
        Delete = 1,
        Play = 2,
        Rewind = 3,
        FastForward = 4,
        FastRewind = 5,
        Close = 6,
        Up = 7,
        Down = 8,
        Break = 9,
        Zoom = 10,
        Question = 11,
        Empty = 12,
        Check = 13,
        Save = 14,
        Setting = 15,
        Exchange = 16,
        thin = 17,
        full = 18
    }

    public delegate void SM_IpBoxValueChanged(object sender, EventArgs e);

}
