/*
 * Shows a colour in a read-only rich text box. The first line is the colour's name in a large
 * font, followed by its red, green and blue values. Each set of Color clears and rewrites the
 * whole text, even when the same colour is set again.
 */
using System.Drawing;
using System.Windows.Forms;

using Ixronex.Common;

namespace Ixronex.ColorHelper {
    internal class ColorInfo : UserControl {
        public ColorInfo() {
            TabStop = false;

            ControlFactory colorInfoFactory = new ControlFactory(this);

            // Initialize the control
            _textBox = colorInfoFactory.CreateRichTextBox43();
            _textBox.ReadOnly = true;

            // The layout object is built only for its effect on this control; the variable is not
            // used afterwards.
            GridControlLayerOuter colorInfoInitializer = new GridControlLayerOuter(this, 1, 1);
        }

        public Color Color {
            set {
                _color = value;

                Populate();
            }
            get {
                return _color;
            }
        }

        private void Populate() {
            _textBox.Clear();

            string nameTitle = _color.Name + "\n";
            // The title is drawn in the colour it names, while the channel values use the system
            // window-text colour.
            _textBox.InsertText(nameTitle, _nameTitleFont, _color);

            string colorInfo = string.Format("Red:\t{0}\nGreen:\t{1}\nBlue:\t{2}\n", _color.R, _color.G, _color.B);
            _textBox.InsertText(colorInfo, _colorFont, SystemColors.WindowText);
        }

        private Ixronex.Common.RichTextBox43 _textBox;
        private System.Drawing.Color _color;
        // Made once and shared: the text box keeps drawing with the fonts it is given.
        private static readonly Font _nameTitleFont = new Font("Arial Rounded MT Bold", 13.0f);
        private static readonly Font _colorFont = new Font("Verdana", 9.0f);
    }
}
