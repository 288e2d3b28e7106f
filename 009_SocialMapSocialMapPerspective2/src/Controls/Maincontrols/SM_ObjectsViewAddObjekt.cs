namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Objekt muss in View hinzugefügt werden.
    /// </summary>
    public delegate void SM_ObjectsViewAddObjekt(SM_ObjektsEntry oe);
}
