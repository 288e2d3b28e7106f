using System;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Bildet eine Spalte ab, welche einen SM_DataGridViewRichTextBoxCell enthält.
    /// </summary>
    public class SM_DataGridViewRichTextBoxColumn : SM_DataGridViewColumn
    {
        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_DataGridViewRichTextBoxColumn() : base(new SM_DataGridViewRichTextBoxCell())
        {
        }

        /// <summary>
        /// Die verwendete Zelle
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            // Any other cell type, including null, is rejected, because `is` is false for null.
            get
            {
                return base.CellTemplate;
            }
            set
            {

                // die Zelle überprüfen
                if (!(value is SM_DataGridViewRichTextBoxCell))
                {
                    // Failing here leaves the previous template in place.
                    throw new InvalidCastException("CellTemplate must be a DataGridViewRichTextBoxCell");
                }

                // den Wert richtig zuweisen
                base.CellTemplate = value;
            }
        }
    }
}
