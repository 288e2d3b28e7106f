using System.ComponentModel;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
    /// <summary>
    /// Basisklasse der Hauptcontrols der Perspektive (Hauptpanel, Arbeitsfläche, Objektexplorer,
    /// Eigenschaftenfenster, Dokumentansicht): das SM_ControlDraft des Kerns mit der Perspektive,
    /// ihren Daten und ihrer Arbeitsfläche.
    /// </summary>
    public class SM_ControlDraft : SocialMap.Core.Controls.Maincontrols.SM_ControlDraft, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region Felder

        private SM_SocialMapPerspective2 _sm_socialmapPerspective;
        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        #endregion

        #region Prop

        /// <summary>
        /// Die Perspektive, zu der das Control gehört.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get { return this._sm_socialmapPerspective; }
            set { this._sm_socialmapPerspective = value; }
        }

        /// <summary>
        /// Die Daten der Perspektive: die zugewiesenen, sonst die der Perspektive (null ohne
        /// Perspektive).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (this._sm_perspectiveData == null && this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_perspectiveData;
                }
                return this._sm_perspectiveData;
            }
            set { this._sm_perspectiveData = value; }
        }

        /// <summary>
        /// Die Arbeitsfläche der Perspektive, null ohne Perspektive.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual SM_WorkArea sm_workArea
        {
            get
            {
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_workArea;
                }
                return null;
            }
        }

        #endregion
    }
}
