/*
 * Rates a password and draws the result. checkPassword stores the rating in _state and calls
 * showState, which updates the tooltip and invalidates the control. OnPaint then draws a bar whose
 * fill share and colour follow _state, and below it the name of the level, taken from the language
 * file loaded in the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// Zeigt, wie sicher ein Passwort ist: ein Balken (rot, gelb, grün) und der Name der Stufe.
    /// Die Stufe zählt die Zeichenarten (Klein-, Großbuchstaben, Ziffern, Sonderzeichen):
    /// Minimal unter 6 Zeichen oder mit nur einer Art, Good ab 8 Zeichen mit mindestens drei
    /// Arten, sonst Normal. Texte: CALDARIX.Controls.Forms.PasswordSecurityBox.lang.xml.
    /// </summary>
    public class PasswordSecurityBox : UserControl
    {
        /// <summary>
        /// The texts of the levels are looked up in this namespace under the lower-cased enum name,
        /// for example "good".
        /// </summary>
        private const string LANGUAGE_NAMESPACE = "caldarix.passwordsecurity";

        private PasswordSecurityStates _state = PasswordSecurityStates.None;
        private ToolTip _toolTip;

        public PasswordSecurityBox()
        {
            // The file is loaded before anything is painted, because OnPaint and showState read
            // their texts from it.
            Language.LoadFile("CALDARIX.Controls.Forms.PasswordSecurityBox.lang.xml", false);
            // Reduces flicker when the bar is repainted after every check.
            DoubleBuffered = true;
        }

        public PasswordSecurityBox(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// Zeigt den Hinweis zur Stufe als ToolTip
        /// </summary>
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                showState();
            }
        }

        /// <summary>
        /// Prüft das Passwort und zeigt seine Stufe.
        /// </summary>
        /// <returns>true ab der Stufe Normal</returns>
        public bool checkPassword(string password)
        {
            _state = getState(password);
            showState();
            return _state >= PasswordSecurityStates.Normal;
        }

        private static PasswordSecurityStates getState(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return PasswordSecurityStates.None;
            }
            bool lower = false, upper = false, digit = false, other = false;
            foreach (char c in password)
            {
                // Each character counts toward exactly one kind. Letters that are neither lower
                // nor upper case, such as CJK characters, count as other.
                if (char.IsLower(c)) lower = true;
                else if (char.IsUpper(c)) upper = true;
                else if (char.IsDigit(c)) digit = true;
                else other = true;
            }
            int kinds = (lower ? 1 : 0) + (upper ? 1 : 0) + (digit ? 1 : 0) + (other ? 1 : 0);
            // Examples: "abcdefgh" has one kind, so it is Minimal. "abc123" has 6 characters and 2
            // kinds, so it is Normal. "Abc123!x" has 8 characters and 4 kinds, so it is Good.
            if (password.Length < 6 || kinds < 2)
            {
                return PasswordSecurityStates.Minimal;
            }
            if (password.Length >= 8 && kinds >= 3)
            {
                return PasswordSecurityStates.Good;
            }
            return PasswordSecurityStates.Normal;
        }

        private string stateText
        {
            get { return Language.GetText(_state.ToString().ToLower(), LANGUAGE_NAMESPACE); }
        }

        private void showState()
        {
            if (_toolTip != null)
            {
                // A null ToolTip is allowed; the rating is then shown only by painting.
                _toolTip.SetToolTip(this, Language.GetToolTipText(_state.ToString().ToLower(), LANGUAGE_NAMESPACE));
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The bar is at most 12 pixels high and one pixel narrower and lower than the control,
            // so its border stays inside.
            Rectangle bar = new Rectangle(0, 0, Width - 1, System.Math.Min(12, Height - 1));
            // Good is green and Normal is gold; every other state, None included, is red.
            Color color = _state == PasswordSecurityStates.Good ? Color.ForestGreen
                : _state == PasswordSecurityStates.Normal ? Color.Gold : Color.Firebrick;
            // Scales the bar width by the numeric value of _state over that of Good. Multiplying
            // first keeps the integer division from rounding every partial fill down to zero.
            int filled = bar.Width * (int)_state / (int)PasswordSecurityStates.Good;
            using (Brush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, bar.X, bar.Y, filled, bar.Height);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
            // With no rating, only the bar is drawn, without a level name.
            if (_state != PasswordSecurityStates.None)
            {
                TextRenderer.DrawText(e.Graphics, stateText, Font, new Point(0, bar.Bottom + 2), ForeColor);
            }
        }
    }
}
