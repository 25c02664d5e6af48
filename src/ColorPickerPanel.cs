/*
 * Shows the current color as a bordered swatch, and Pick... opens the dialog of the kind set
 * through ColorKind. A color chosen there replaces _color, repaints the swatch and raises Changed
 * through Field_Changed, while a null result leaves everything as it was. The Color setter itself
 * raises nothing, so a value set from code stays silent without UpdateFields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Shows the color and picks another from the color dialog of the selected kind, so each kind
    /// keeps its own custom colors.
    /// </summary>
    internal class ColorPickerPanel : EditorPanel {
        public ColorPickerPanel() : base("Picker") {
            _sample = AddField(null, new Panel());
            _sample.Size = new Size(60, 23);
            _sample.BorderStyle = BorderStyle.FixedSingle;
            // The swatch paints itself from _color, and the Color setter invalidates it so it
            // repaints.
            _sample.Paint += new PaintEventHandler(Sample_Paint);

            Button pick = AddField(null, new Button());
            pick.Text = "Pick...";
            pick.Click += new System.EventHandler(Pick_Click);
        }

        public ColorKind ColorKind {
            set {
                _colorKind = value;
            }
            get {
                return _colorKind;
            }
        }

        public Color Color {
            set {
                _color = value;
                _sample.Invalidate();
            }
            get {
                return _color;
            }
        }

        private void Sample_Paint(object sender, PaintEventArgs e) {
            using (Brush brush = new SolidBrush(_color)) {
                e.Graphics.FillRectangle(brush, _sample.ClientRectangle);
            }
        }

        /// <summary>
        /// Cancel in the dialog changes nothing.
        /// </summary>
        private void Pick_Click(object sender, System.EventArgs e) {
            Color? color = null;
            switch (_colorKind) {
                case ColorKind.Pen:
                    // Each case passes _color before showing that kind's dialog; a kind outside
                    // these three leaves color null.
                    DialogHelper.SetPenColor(_color);
                    color = DialogHelper.ShowPenColorDialog();
                    break;
                case ColorKind.Brush:
                    DialogHelper.SetBrushColor(_color);
                    color = DialogHelper.ShowBrushColorDialog();
                    break;
                case ColorKind.Background:
                    DialogHelper.SetBackgroundColor(_color);
                    color = DialogHelper.ShowBackgroundColorDialog();
                    break;
            }

            if (color.HasValue) {
                // Assigning through Color rather than _color also repaints the swatch.
                // Field_Changed then raises Changed, since _updating is false here.
                Color = color.Value;
                Field_Changed(sender, e);
            }
        }

        private Panel _sample;
        private ColorKind _colorKind;
        private Color _color;
    }
}
