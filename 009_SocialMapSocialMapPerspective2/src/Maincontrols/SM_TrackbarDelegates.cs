using System;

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
