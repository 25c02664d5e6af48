/*
 * Maps a DashStyle to a list position by its int value in Settings.DashStyleValues, which must
 * line up index for index with Settings.DashStyleNames. Picking an entry raises Changed; setting
 * from code does not.
 */
using System.Drawing.Drawing2D;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Chooses the pen's dash style among Settings.DashStyleNames.
    /// </summary>
    internal class DashStylePanel : EditorPanel {
        public DashStylePanel() : base("Dash Style") {
            _styles = AddField(null, CreateList(Settings.DashStyleNames));
        }

        public DashStyle DashStyle {
            set {
                UpdateFields(delegate {
                    _styles.SelectedIndex = System.Array.IndexOf(Settings.DashStyleValues, (int)value);
                });
            }
            get {
                return (DashStyle)Settings.DashStyleValues[_styles.SelectedIndex];
            }
        }

        private System.Windows.Forms.ComboBox _styles;
    }
}
