using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Chooses which color the other panels edit. Choosing a kind raises Changed, also when it is
    /// chosen from code.
    /// </summary>
    internal class SelectPanel : EditorPanel {
        public SelectPanel() : base("Color") {
            _kinds = new RadioButton[] { AddKind("Pen"), AddKind("Brush"), AddKind("Background") };
        }

        public ColorKind ColorKind {
            set {
                _kinds[(int)value].Checked = true;
            }
            get {
                return _colorKind;
            }
        }

        private RadioButton AddKind(string text) {
            RadioButton kind = AddField(null, new RadioButton());
            kind.Text = text;
            kind.AutoSize = true;
            kind.CheckedChanged += new System.EventHandler(Kind_CheckedChanged);
            return kind;
        }

        private void Kind_CheckedChanged(object sender, System.EventArgs e) {
            // The kind that is left raises no second Changed.
            if (((RadioButton)sender).Checked) {
                _colorKind = (ColorKind)System.Array.IndexOf(_kinds, sender);
                Field_Changed(sender, e);
            }
        }

        private RadioButton[] _kinds;
        private ColorKind _colorKind;
    }
}
