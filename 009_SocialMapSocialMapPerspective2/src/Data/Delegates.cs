/*
 * Declares callback signatures for changes to track data results, removal of relation types and
 * visibility of objects. The void delegates only notify. The bool delegates hand a result back to
 * the code that raises them, and how that result is used is up to that code.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_TrackDataValueChanged(SM_TrackDataResultModel trackdata);

    public delegate void SM_TrackDataShowItChanged(SM_TrackDataResultModel trackdata);

    /// <summary>
    /// Because this delegate returns bool, invoking an event of this type that has several handlers
    /// yields only the last handler's return value.
    /// </summary>
    public delegate bool SM_TrackDataShowItChanging(SM_TrackDataResultModel trackdata);

    public delegate void SM_TrackDataDescriptionChanged(SM_TrackDataResultModel trackdata);

    public delegate void SM_TrackDataElementChanged(SM_TrackDataResultModel trackdata);

    public delegate void SM_TrackDataAdded(SM_TrackDataResultModel trackdata);

    public delegate void SM_TrackDataRemoved(SM_TrackDataResultModel trackdata);

    public delegate bool SM_TrackDataRemoving(SM_TrackDataResultModel trackdata);

    public delegate void SM_RelationTypeRemoved(SM_RelationLine linie, SM_RelationTypeResult RelationResult);

    public delegate bool SM_RelationTypeRemoving(SM_RelationLine linie, SM_RelationTypeResult RelationResult);

    /// <summary>
    /// The two visibility delegates pass a sender plus event arguments rather than a track data
    /// model.
    /// </summary>
    public delegate void SM_objektVisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e);
    public delegate void SM_objektVisibilityChanging(SM_Objekte sender, SM_VisibilityChangingEventArgs e);
}
