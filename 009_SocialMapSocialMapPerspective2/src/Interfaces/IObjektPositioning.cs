using System;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    /// <summary>
    /// Dieses Interface wird benötigt, wenn man die Objekte positionieren will
    /// </summary>
    public interface IObjektPositioning : IPlugin, IDisposable, IxSocialMapPerspective, IWindow,ITranslate
    {
        /// <summary>
        /// Returns the position at which the given object should be placed.
        /// </summary>
        Point sm_getPosition(SM_Objekte objekt);

        string Text
        {
            get;
        }

        /// <summary>
        /// Gibt die Position zurück, die für die Null (Besonders wichtig beim Drag'n'Drop von Objekten aus der Toolbar)
        /// </summary>
        Point sm_nullPoint
        {
            // Reference point that positions are counted from. It is used when objects are dropped
            // from the toolbar.
            get;
        }
    }
}
