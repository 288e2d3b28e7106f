using System;
using System.Collections.Generic;
using CALDARIX.Helpers;
using SocialMap.Core.Data;

namespace SocialMap.Core.Models
{
    /// <summary>
    /// Modell für eine BenutzerGruppe
    /// </summary>
    public class SM_ControllerUserGroups : SM_ModelBase
    {
        /// <summary>
        /// Der Namespace für die Sprachdatei
        /// </summary>
        public const string LANGUAGE_NAMESPACE = "usergroups";

        /// <summary>
        /// lokales feld für den anzuzeigenden Text
        /// </summary>
        private string _sm_text;

        /// <summary>
        /// lokales feld für den anzuzeigenden Tooltiptext
        /// </summary>
        private string _sm_toolTipText;

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_ControllerUserGroups()
            : base()
        {
            // The language file is loaded again for every new instance.
            Language.LoadFile("SocialMap.Core.UserGroups.lang.xml", false);
            sm_rights = new List<SM_RightModel>();
        }

        /// <summary>
        /// Alle Zugriffrechte auf diese Gruppe
        /// </summary>
        public List<SM_RightModel> sm_rights { get; private set; }

        /// <summary>
        /// Überprüft auf ein Recht
        /// </summary>
        /// <param name="rightGuid">Die Guid einen rechtes</param>
        /// <returns>true = falls das Recht vorhanden sein sollte, sonst false</returns>
        public bool sm_existsRight(string rightGuid)
        {
            return SM_RightModel.sm_existsRight(this.sm_rights, rightGuid);

        }

        /// <summary>
        /// Der anzuzeigende Text
        /// </summary>
        public string sm_text
        {
            get
            {
                // The text is cached only once a non-null result comes back; later changes to
                // sm_name do not refresh it.
                if (_sm_text == null && !string.IsNullOrEmpty(sm_name))
                {
                    _sm_text = Language.GetText(sm_name, LANGUAGE_NAMESPACE);
                }

                return _sm_text;
            }
        }

        /// <summary>
        /// Der anzuzeigende ToolTipText
        /// </summary>
        public string sm_toolTipText
        {
            get
            {
                // This is cached the same way as sm_text, independently of it.
                if (_sm_toolTipText == null && !string.IsNullOrEmpty(sm_name))
                {
                    _sm_toolTipText = Language.GetToolTipText(sm_name, LANGUAGE_NAMESPACE);
                }

                return _sm_toolTipText;
            }
        }

        /// <summary>
        /// die Namenseigenschaft
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This can return null when sm_name is empty or no text is found.
            return sm_text;
        }

    }
}
