namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Standardisierte MouseActions
    /// </summary>
    public enum SM_MouseActions : byte
    {
        /// <summary>
        /// Keine
        /// </summary>
        None = 0x0,


        /// <summary>
        /// Mit der linken Maustaste gedrückt.
        /// </summary>
        DownLeft = 0x1,

        /// <summary>
        /// Mit der rechten Maustaste gedrückt
        /// </summary>
        DownRight = 0x2,

        /// <summary>
        /// Up nach down
        /// </summary>
        Up = 0x3,

        /// <summary>
        /// Maus verlassen.
        /// </summary>
        Leave = 0x4,

        /// <summary>
        /// Maus hovert
        /// </summary>
        Hover = 0x5,

        /// <summary>
        /// Move 
        /// </summary>
        Move = 0x6,

        /// <summary>
        /// Move mit linker gedrückter Mautaste
        /// </summary>
        MoveLeft = 0x7,

        /// <summary>
        /// Move mit rechter gedrückter Maustaste
        /// </summary>
        MoveRight = 0x8
    }
}
