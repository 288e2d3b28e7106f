using System.Linq;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// class to manage the DimensionsPunkt
    /// </summary>
    public class SM_DimensionsPunkte
    {
        private SM_SocialMapPerspectiveData sm_perspectiveData;
        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="perspectiveData">the current explorerinterface</param>
        public SM_DimensionsPunkte(SM_SocialMapPerspectiveData perspectiveData)
        {
            sm_perspectiveData = perspectiveData;
        }

        /// <summary>
        /// gets the text for the current dimensionpoint (normally "objekt", "tabpage")
        /// </summary>
        /// <param name="objekt">objekt to get the text from</param>
        /// <param name="typ">view type</param>
        /// <returns>combined text</returns>
        public string SM_GetTextForDimensionpunkt(Control objekt, SM_ElementTypes typ)
        {
            return SM_GetTextForDimensionpunkt(objekt, typ, string.Empty);
        }
        /// <summary>
        /// gets the text for the current dimensionpoint (normally "objekt", "tabpage")
        /// </summary>
        /// <param name="objekt">objekt to get the text from</param>
        /// <param name="typ">view type</param>
        /// <returns>combined text</returns>
        public string SM_GetTextForDimensionpunkt(Control objekt, SM_ElementTypes typ, string Trenner)
        {
            // Null or disposed controls give an empty string.
            if ((objekt != null) && (objekt.IsDisposed == false))
            {
                string ZielNode = objekt.Text;
                // An empty separator is replaced with " -> ", for example "Objekt -> Anna".
                if (Trenner == string.Empty)
                {
                    Trenner = " -> ";
                }
                return CALDARIX.Helpers.Language.GetText(typ.ToString()) + Trenner + ZielNode;
            }
            else
            {
                return "";
            }
        }
    }
}
