/*
 * Holds four whole-number boxes, each limited to 0 to 255, and converts between them and a Color.
 * A user's edit raises the base class's Changed event, but assigning Color from code does not.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Edits the color as alpha, red, green and blue, each 0 to 255.
    /// </summary>
    internal class ArgbPanel : EditorPanel {
        public ArgbPanel() : base("ARGB") {
            _alpha = AddField("Alpha", CreateNumber(255, 0));
            _red = AddField("Red", CreateNumber(255, 0));
            _green = AddField("Green", CreateNumber(255, 0));
            _blue = AddField("Blue", CreateNumber(255, 0));
        }

        public Color Color {
            set {
                // Assigning inside UpdateFields keeps the four ValueChanged events from raising
                // Changed, so a value set from code stays silent.
                UpdateFields(delegate {
                    _alpha.Value = value.A;
                    _red.Value = value.R;
                    _green.Value = value.G;
                    _blue.Value = value.B;
                });
            }
            get {
                // The boxes have no decimal places, so the int casts lose nothing.
                return Color.FromArgb((int)_alpha.Value, (int)_red.Value, (int)_green.Value, (int)_blue.Value);
            }
        }

        private NumericUpDown _alpha;
        private NumericUpDown _red;
        private NumericUpDown _green;
        private NumericUpDown _blue;
    }
}
