/*
 * Pairs an objekt drawing with a user in one object; the constructor stores both references, and
 * either setter can later replace them.
 */
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_UserObjektDrawingViewModel
    {
        /// <summary>
        /// Neither argument is checked, so null is stored as given.
        /// </summary>
        public SM_UserObjektDrawingViewModel(SM_ObjektDrawingModel ObjektDrawing, SM_UserModel User)
        {
            this.sm_objektDrawing = ObjektDrawing;
            this.sm_user = User;
        }

        /// <summary>
        /// Gets or sets the drawing object
        /// </summary>
        public SM_ObjektDrawingModel sm_objektDrawing { get; set; }
	
        public SM_UserModel sm_user { get; set; }
    }

}
