// Stands in for the maker's library Ixronex.Common, which cannot be had: the base of its dialogs.
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>
    /// A fixed, centered dialog that shows the application's name, icon and image.
    /// </summary>
    public class BaseDialogForm : Form {
        public BaseDialogForm() {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Icon = ApplicationIcon;
            Text = ApplicationName;
        }

        public static string ApplicationName { get; set; }

        public static Icon ApplicationIcon { get; set; }

        public static Image ApplicationImage { get; set; }

        /// <summary>
        /// Sets the client size, then adds the image at the top left and the name in bold beside it.
        /// </summary>
        protected void SetUp(int width, int height) {
            ClientSize = new Size(width, height);
            Controls.Add(new PictureBox { Image = ApplicationImage, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(12, 12, 64, 64) });
            AddLabel(ApplicationName, 12, 1).Font = new Font(Font, FontStyle.Bold);
        }

        /// <summary>
        /// Adds a label right of the image, the given number of lines high.
        /// </summary>
        protected Label AddLabel(string text, int y, int lines) {
            Label label = new Label { Text = text, UseMnemonic = false, Bounds = new Rectangle(ContentLeft, y, ClientSize.Width - ContentLeft - 12, 18 * lines) };
            Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Adds a button at the bottom right; position 0 is the rightmost.
        /// </summary>
        protected Button AddButton(string text, int position, DialogResult result) {
            Button button = new Button { Text = text, DialogResult = result };
            button.Bounds = new Rectangle(ClientSize.Width - 87 * (position + 1), ClientSize.Height - 35, 75, 23);
            Controls.Add(button);
            return button;
        }

        protected const int ContentLeft = 88;
    }
}
