/*
 * Handler signature that passes the cut object with plain EventArgs, which carries no data.
 */
using System;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektCut(SM_Objekte sender, System.EventArgs e);
}
