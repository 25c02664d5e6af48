using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Edits the color as alpha (0 to 255), hue (0 to 360), saturation and brightness (0 to 1).
    /// </summary>
    internal class HsbPanel : EditorPanel {
        public HsbPanel() : base("HSB") {
            _alpha = AddField("Alpha", CreateNumber(255, 0));
            _hue = AddField("Hue", CreateNumber(360, 1));
            _saturation = AddField("Sat.", CreateNumber(1, 3));
            _brightness = AddField("Bright.", CreateNumber(1, 3));
        }

        public Color Color {
            set {
                UpdateFields(delegate {
                    _alpha.Value = ColorHelper.AlphaFromColor(value);
                    _hue.Value = ColorHelper.HueFromColor(value);
                    _saturation.Value = ColorHelper.SaturationFromColor(value);
                    _brightness.Value = ColorHelper.BrightnessFromColor(value);
                });
            }
            get {
                return ColorHelper.ColorFromAhsb(_alpha.Value, _hue.Value, _saturation.Value, _brightness.Value);
            }
        }

        /// <summary>
        /// True while one of the fields has the focus, so that the window leaves what the user
        /// types alone.
        /// </summary>
        public override bool Focused {
            get {
                return ContainsFocus;
            }
        }

        private NumericUpDown _alpha;
        private NumericUpDown _hue;
        private NumericUpDown _saturation;
        private NumericUpDown _brightness;
    }
}
