using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Base of the window's editing panels: a titled group box whose fields flow from left to
    /// right, and a Changed event that is raised only when the user changes a field.
    /// </summary>
    internal abstract class EditorPanel : UserControl {
        protected EditorPanel(string title) {
            GroupBox groupBox = new GroupBox();
            groupBox.Text = title;
            groupBox.Dock = DockStyle.Fill;
            Controls.Add(groupBox);

            _fields = new FlowLayoutPanel();
            _fields.Dock = DockStyle.Fill;
            groupBox.Controls.Add(_fields);
        }

        public event System.EventHandler Changed;

        /// <summary>
        /// Adds a field, after its label when there is one; the two wrap together.
        /// </summary>
        protected T AddField<T>(string label, T control) where T : Control {
            Control field = control;
            if (label != null) {
                Label fieldLabel = new Label();
                fieldLabel.Text = label;
                fieldLabel.AutoSize = true;
                fieldLabel.Margin = new Padding(3, 6, 0, 0);

                field = new FlowLayoutPanel();
                field.AutoSize = true;
                field.Margin = Padding.Empty;
                field.Controls.Add(fieldLabel);
                field.Controls.Add(control);
            }
            _fields.Controls.Add(field);
            return control;
        }

        protected NumericUpDown CreateNumber(decimal maximum, int decimalPlaces) {
            NumericUpDown number = new NumericUpDown();
            number.Maximum = maximum;
            number.DecimalPlaces = decimalPlaces;
            number.Increment = (decimalPlaces == 0) ? 1.0m : 0.01m;
            number.Width = 60;
            number.ValueChanged += new System.EventHandler(Field_Changed);
            return number;
        }

        protected ComboBox CreateList(object[] items) {
            ComboBox list = new ComboBox();
            list.DropDownStyle = ComboBoxStyle.DropDownList;
            list.Width = 180;
            list.Items.AddRange(items);
            list.SelectedIndexChanged += new System.EventHandler(Field_Changed);
            return list;
        }

        /// <summary>
        /// Shows a value set from code without raising Changed, since the window sets every
        /// panel on each update.
        /// </summary>
        protected void UpdateFields(MethodInvoker update) {
            _updating = true;
            try {
                update();
            }
            finally {
                _updating = false;
            }
        }

        protected void Field_Changed(object sender, System.EventArgs e) {
            if (!_updating && Changed != null) {
                Changed(this, System.EventArgs.Empty);
            }
        }

        private FlowLayoutPanel _fields;
        private bool _updating;
    }
}
