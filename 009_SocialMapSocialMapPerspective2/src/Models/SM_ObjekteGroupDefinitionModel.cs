using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Definition einer Objektgruppe (Zeile der Tabelle objectsgroups): ihre Art und wie sie
    /// gezeichnet wird. Der Text steht in der Sprachdatei im Namensraum "objectsgroups" unter dem
    /// Gruppennamen.
    /// </summary>
    public class SM_ObjekteGroupDefinitionModel : SM_ModelBase
    {
        #region constants

        /// <summary>
        /// Namensraum der Texte
        /// </summary>
        public const string LANGUAGE_NAMESPACE = "objectsgroups";

        #endregion

        #region enums

        /// <summary>
        /// Art der Gruppe
        /// </summary>
        public enum SM_GroupTypes
        {
            /// <summary>
            /// eine einfache Gruppe
            /// </summary>
            None,
            /// <summary>
            /// Mehrlinge
            /// </summary>
            Multiples,
            /// <summary>
            /// eineiige Mehrlinge
            /// </summary>
            IdenticalMultiples,
            /// <summary>
            /// zweieiige Mehrlinge
            /// </summary>
            NonIdenticalMultiples
        }

        #endregion

        #region properties

        /// <summary>
        /// Art der Gruppe
        /// </summary>
        public SM_GroupTypes sm_groupTypes { get; set; }

        /// <summary>
        /// Umrandung der Gruppe, null wenn keine gezeichnet wird
        /// </summary>
        public Pen sm_pen { get; set; }

        /// <summary>
        /// Füllung der Gruppe, null wenn keine gezeichnet wird
        /// </summary>
        public Brush sm_brush { get; set; }

        /// <summary>
        /// Farbe der Füllung (auch Hintergrund des Gruppentextes)
        /// </summary>
        public Color sm_brushBackColor { get; set; }

        /// <summary>
        /// Anzuzeigender Text
        /// </summary>
        public string sm_text
        {
            get { return Language.GetText(this.sm_name, LANGUAGE_NAMESPACE); }
        }

        /// <summary>
        /// Menüeintrag, der eine Gruppe dieser Art anlegt (Name ist die Guid, Tag die Definition)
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
        /// Lädt die Definition aus einer Zeile der Tabelle objectsgroups
        /// </summary>
        /// <param name="row">guid, groupname, grouptype, linecolor, fillcolor (Farben als ARGB)</param>
        /// <returns>false, wenn die Zeile keine gültige Gruppenart hat</returns>
        public bool sm_loadData(DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            this.sm_guid = row["guid"].ToString();
            this.sm_name = row["groupname"].ToString();

            if (!row.IsNull("grouptype"))
            {
                string type = row["grouptype"].ToString();
                if (!Enum.IsDefined(typeof(SM_GroupTypes), type))
                {
                    return false;
                }
                this.sm_groupTypes = (SM_GroupTypes)Enum.Parse(typeof(SM_GroupTypes), type);
            }
            if (!row.IsNull("linecolor"))
            {
                this.sm_pen = new Pen(Color.FromArgb(Convert.ToInt32(row["linecolor"])), 2f);
            }
            if (!row.IsNull("fillcolor"))
            {
                this.sm_brushBackColor = Color.FromArgb(Convert.ToInt32(row["fillcolor"]));
                this.sm_brush = new SolidBrush(this.sm_brushBackColor);
            }
            return true;
        }

        #endregion
    }
}
