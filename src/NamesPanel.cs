using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Shows the color's name and HTML code. An HTML code that the user enters sets the color;
    /// one that ColorFromHtml refuses leaves it as it was.
    /// </summary>
    internal class NamesPanel : EditorPanel {
        public NamesPanel() : base("Names") {
            _name = AddField("Name", new Label());
            _name.AutoSize = true;
            _name.Margin = new Padding(3, 6, 3, 0);

            _html = AddField("HTML", new TextBox());
            _html.Width = 70;
            _html.TextChanged += new System.EventHandler(Html_TextChanged);
        }

        public Color Color {
            set {
                UpdateFields(delegate {
                    _name.Text = ColorHelper.NameFromColor(value);
                    // The code being typed stays as the user wrote it.
                    if (!_html.Focused) {
                        _html.Text = ColorHelper.HtmlFromColor(value);
                    }
                });
                // Set after the fields, whose own change would drop the alpha.
                _color = value;
            }
            get {
                return _color;
            }
        }

        private void Html_TextChanged(object sender, System.EventArgs e) {
            Color? color = ColorHelper.ColorFromHtml(_html.Text);
            if (color.HasValue) {
                _color = color.Value;
                Field_Changed(sender, e);
            }
        }

        private Label _name;
        private TextBox _html;
        private Color _color;
    }
}
