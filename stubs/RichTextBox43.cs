// Stands in for the maker's library Ixronex.Common, which cannot be had: a rich text box that appends formatted text.
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>A RichTextBox that appends text in a given font and color, also when ReadOnly.</summary>
    public class RichTextBox43 : RichTextBox {
        public void InsertText(string text, Font font, Color color) {
            int start = TextLength;
            AppendText(text);
            Select(start, TextLength - start);
            SelectionFont = font;
            SelectionColor = color;
            Select(TextLength, 0);
        }
    }
}
