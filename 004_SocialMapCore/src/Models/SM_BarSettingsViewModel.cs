using CALDARIX.Interfaces;
using SocialMap.Core.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SocialMap.Core.Models
{
    /// <summary>
    /// modell für die einstellung einer Bar
    /// </summary>
    public class SM_BarSettingsViewModel
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="userdata"></param>
        /// <param name="control"></param>
        /// <param name="defaultValus"></param>
        public SM_BarSettingsViewModel(SM_Data.SM_UserData userdata, IPlugin control, SM_BarSettingsViewModel defaultValus)
        {
            // defaultValus must not be null; every value reads its fallback from it.
            this.sm_size = new Size(
                                userdata.sm_getAsInt(SM_SystemVars.Width.ToString(), control, defaultValus.sm_size.Width),
                                userdata.sm_getAsInt(SM_SystemVars.Height.ToString(), control, defaultValus.sm_size.Height));

            this.sm_loaction = new Point(
                userdata.sm_getAsInt(SM_SystemVars.X.ToString(), control, defaultValus.sm_loaction.X),
                userdata.sm_getAsInt(SM_SystemVars.Y.ToString(), control, defaultValus.sm_loaction.Y));

            // Each setting is looked up per control under its system variable name, with the
            // matching default value passed in.
            this.sm_dock = userdata.sm_getAsDockStyle(SM_SystemVars.DockStyle.ToString(), control, defaultValus.sm_dock);
            this.sm_visible = userdata.sm_getAsBool(SM_SystemVars.Visible.ToString(), control, defaultValus.sm_visible);
            // The orientation is looked up under the DockStyle key, the same key as sm_dock.
            this.sm_orientation = userdata.sm_getAsOrentation(SM_SystemVars.DockStyle.ToString(), control, defaultValus.sm_orientation);
        }

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_BarSettingsViewModel()
        {

        }

        /// <summary>
        /// Die Größe als Liste
        /// </summary>
        public Size sm_size { get; set; }

        /// <summary>
        /// Die Position im Raum
        /// </summary>
        public Point sm_loaction { get; set; }

        /// <summary>
        /// Die Ausrichtung im Fenster
        /// </summary>
        public DockStyle sm_dock { get; set; }

        /// <summary>
        /// Die Ausrichtung der Bar
        /// </summary>
        public Orientation sm_orientation { get; set; }

        /// <summary>
        /// Ist die Bar sichtbar
        /// </summary>
        public bool sm_visible { get ;set; }
    }
}
