/*
 * Lists "(solid)" at index 0, then Settings.HatchStyleNames, so list index i above 0 maps to
 * Settings.HatchStyleValues[i - 1], and null means solid. Setting from code goes through
 * UpdateFields and raises nothing.
 */
using System.Drawing.Drawing2D;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Chooses the hatch style of the brush or background among Settings.HatchStyleNames, or
    /// solid (null), which comes first.
    /// </summary>
    internal class HatchStylePanel : EditorPanel {
        public HatchStylePanel() : base("Hatch Style") {
            _styles = AddField(null, CreateList(new object[] { "(solid)" }));
            _styles.Items.AddRange(Settings.HatchStyleNames);
        }

        public HatchStyle? HatchStyle {
            set {
                UpdateFields(delegate {
                    // The +1 skips the solid entry: a style at position 2 of HatchStyleValues
                    // selects list index 3.
                    _styles.SelectedIndex = value.HasValue ? System.Array.IndexOf(Settings.HatchStyleValues, (int)value.Value) + 1 : 0;
                });
            }
            get {
                if (_styles.SelectedIndex == 0) {
                    return null;
                }
                return (HatchStyle)Settings.HatchStyleValues[_styles.SelectedIndex - 1];
            }
        }

        private System.Windows.Forms.ComboBox _styles;
    }
}
