/*
 * Lets the user pick the work-area font on an options page, and keeps the pending choice in the
 * read-only text box's Font rather than in a field. Both buttons set _sm_isChanged and redraw the
 * box through sm_showFontDescription. sm_save passes the old settings and the new font values to
 * the base class, but only after a change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SocialMap.Core.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols
{
    public partial class SM_FontOption : SM_OptionsPanel
    {
        bool _sm_isChanged = false;
        bool _sm_isCreated = false;

        public SM_FontOption(ToolTip t)
        {
            // The tooltip must be stored before InitializeComponent, because the designer code
            // copies _sm_tooltip into both buttons' toolTip at that point.
            _sm_tooltip = t;
            CALDARIX.Helpers.Language.LoadFile("SocialMap.SocialMapPerspective.Optioncontrols.SM_FontOption.lang.xml", false);
            InitializeComponent();
        }

        public override bool sm_save()
        {
            // With no change there is nothing to write, so the save counts as successful.
            if (!_sm_isChanged)
            {
                return true;
            }

            // Old values are the current settings as strings, in the same name, size and style
            // order as the new values taken from the text box font.
            string[] oldvalues = new string[] { 
                                                SM_SocialMapSettings.WorkAreaFontName.ToString(),
                                                SM_SocialMapSettings.WorkAreaFontSize.ToString(),
                                                SM_SocialMapSettings.WorkAreaFontStyle.ToString(),
                                              };

            object[] newvalues = new object[] { 
                                                textBox1.Font.Name, 
                                                textBox1.Font.Size,
                                                textBox1.Font.Style
                                              };

            return sm_save(oldvalues, newvalues, true);
        }

        public override bool sm_isChanged
        {
            get
            {
                return _sm_isChanged;
            }
        }

        public SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get;
            set;
        }

        private void EventHandler_ButtonFontSelect_Click(object sender, EventArgs e)
        {
            fontDialog.FontMustExist = true;
            // Seeding the dialog with the text box font makes it open on the pending choice rather
            // than the saved setting.
            fontDialog.Font = textBox1.Font;
            fontDialog.AllowVerticalFonts = false;
            fontDialog.FontMustExist = true;
            fontDialog.ShowEffects = true;
            fontDialog.ShowColor = false;
            fontDialog.ShowApply = false;
            fontDialog.ShowHelp = false;
            if (fontDialog.ShowDialog() == DialogResult.OK &&
                textBox1.Font != fontDialog.Font)
            {
                _sm_isChanged = true;
                sm_showFontDescription(fontDialog.Font);
            }
        }

        private void sm_showFontDescription(Font font)
        {
            textBox1.Font = font;
            // For example, a 12-point bold Arial shows as Arial  |  12  |  Bold.
            textBox1.Text = font.Name + "  |  " + font.Size.ToString() + "  |  " + font.Style.ToString();
        }

        /// <summary>
        /// This method initiates the control and data.
        /// </summary>
        /// <returns>True when everything went well, otherwise false</returns>
        public override bool sm_create()
        {
            // sm_create runs from sm_getOptionPanels and again on Load, and this flag keeps the
            // second call from overwriting a font already picked. sm_socialmapPerspective must be
            // set first.
            if (!_sm_isCreated)
            {
                sm_showFontDescription(sm_socialmapPerspective.sm_workArea.Font);
            }
            _sm_isCreated = true;
            return true;
        }

        private void EventHandler_Load(object sender, EventArgs e)
        {
            sm_create();
        }

        private void sM_Button2_Click(object sender, EventArgs e)
        {
            // The panel's own Font serves as the default that the restore button brings back.
            if (this.Font != textBox1.Font)
            {
                _sm_isChanged = true;
                sm_showFontDescription(this.Font);
            }
        }
    }
}
