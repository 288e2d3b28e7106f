using System;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Helpers;
using SocialMap.SocialMapPerspective2.Models;
using System.Drawing.Imaging;

namespace SocialMap.SocialMapPerspective2.Maincontrols
{
    /// <summary>
    /// Delegate für den SM_TrackBarShowItChanged Event
    /// </summary>
    public delegate void SM_TrackBarShowItChanged(object sender, EventArgs e);

    /// <summary>
    /// Delegate für den SM_TrackBarShowItChanging Event
    /// </summary>
    public delegate void SM_TrackBarShowItChanging(object sender, CheckBoxEventArgs e);

    /// <summary>
    /// Delegate für den SM_TrackBarDescriptionChanged Event
    /// </summary>
    public delegate void SM_TrackBarDescriptionChanged(object sender, EventArgs e);

    /// <summary>
    /// Delegate für den SM_TrackBarValueChanged Event
    /// </summary>
    public delegate void SM_TrackBarValueChanged(object sender, EventArgs e);
}
