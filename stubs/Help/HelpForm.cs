// Stands in for the maker's library Ixronex.Common, which cannot be had: the help window.
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ixronex.Common.Help {
    /// <summary>
    /// A modeless, resizable window that shows a plain UTF-8 help text.
    /// </summary>
    public class HelpForm : Form {
        /// <summary>
        /// The flag is kept for the caller and has no meaning here.
        /// </summary>
        public HelpForm(bool flag) {
            Icon = BaseDialogForm.ApplicationIcon;
            ClientSize = new Size(600, 450);
            StartPosition = FormStartPosition.CenterScreen;
            _textBox = new TextBox { Multiline = true, ReadOnly = true, BackColor = SystemColors.Window, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            Controls.Add(_textBox);
        }

        /// <summary>
        /// Shows the stream's UTF-8 text and disposes the stream.
        /// </summary>
        public void OpenStream(Stream stream) {
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8)) {
                _textBox.Text = reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
            _textBox.Select(0, 0);
        }

        private TextBox _textBox;
    }
}
