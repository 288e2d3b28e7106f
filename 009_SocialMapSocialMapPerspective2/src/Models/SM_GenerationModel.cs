using System;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Eine Generation des Genogramms (Zeile der Tabelle generations). Die Texte stehen in der
    /// Sprachdatei im Namensraum "genogram.generations" unter dem Namen der Generation.
    /// </summary>
    public class SM_GenerationModel : SM_ModelBase
    {
        #region constants

        /// <summary>
        /// Namensraum der Texte
        /// </summary>
        public const string LANGUAGE_NAMESPACE = "genogram.generations";

        #endregion

        #region fields

        private readonly Language _sm_language;

        #endregion

        #region constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="language">Sprachverwaltung für die Texte</param>
        public SM_GenerationModel(Language language)
        {
            this._sm_language = language;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gehört die Generation zu denen, die ein neues Genogramm anlegt?
        /// </summary>
        public bool sm_standard { get; set; }

        /// <summary>
        /// Name der Generation, z. B. "Großeltern"
        /// </summary>
        public string sm_text
        {
            get { return this.sm_getText(this.sm_name); }
        }

        /// <summary>
        /// Text hinter der Nummer der Generationslinie, z. B. "1. Generation"
        /// </summary>
        public string sm_textb
        {
            get { return this.sm_getText(Language.combineNameSpaceAndKey(this.sm_name, "count")); }
        }

        /// <summary>
        /// Übersetzter Text der Generationslinie
        /// </summary>
        public string sm_textc
        {
            get { return this.sm_getText(Language.combineNameSpaceAndKey(this.sm_name, "translated")); }
        }

        /// <summary>
        /// Menüeintrag, der eine Linie dieser Generation anlegt (Tag ist die Generation)
        /// </summary>
        public ToolStripMenuItem sm_toolStripMenuItem
        {
            get
            {
                ToolStripMenuItem item = new ToolStripMenuItem(this.sm_text);
                item.Name = this.sm_guid;
                item.Tag = this;
                return item;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Lädt die Generation aus einer Zeile der Tabelle generations
        /// </summary>
        /// <param name="row">guid, generationname, displayorder, standard</param>
        public bool sm_loadData(DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            this.sm_guid = row["guid"].ToString();
            this.sm_name = row["generationname"].ToString();
            if (!row.IsNull("displayorder"))
            {
                this.sm_order = Convert.ToInt32(row["displayorder"]);
            }
            if (!row.IsNull("standard"))
            {
                this.sm_standard = Convert.ToBoolean(row["standard"]);
            }
            return true;
        }

        private string sm_getText(string key)
        {
            Language language = this._sm_language ?? Language.Instance();
            return language == null ? key : language.SM_GetText(key, LANGUAGE_NAMESPACE);
        }

        #endregion
    }
}
