// Stands in for the maker's library Ixronex.Common, which cannot be had: a search box over a Trie's items.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>The item a TrieControl preselected or selected; null when there is none.</summary>
    public class SelectEventArgs : EventArgs {
        public SelectEventArgs(object item) {
            Item = item;
        }

        public object Item { get; }
    }

    public delegate void SelectEventHandler(object sender, SelectEventArgs e);

    /// <summary>Draws one list item. A TrieControl has one column and passes "" as column.</summary>
    public delegate void DrawListItemHandler(object item, string column, Graphics graphics, Rectangle bounds, Font font, Brush textBrush);

    /// <summary>A text box over the list of the Trie's items whose text starts with what is typed.</summary>
    public class TrieControl<T> : UserControl {
        public TrieControl(Trie<T> trie) {
            Trie = trie;
            _textBox.Dock = DockStyle.Top;
            _textBox.TextChanged += delegate { Refill(); };
            _textBox.KeyDown += TextBox_KeyDown;
            _listBox.Dock = DockStyle.Fill;
            _listBox.IntegralHeight = false;
            _listBox.DrawMode = DrawMode.OwnerDrawFixed;
            _listBox.DrawItem += ListBox_DrawItem;
            _listBox.SelectedIndexChanged += delegate { if (!_refilling) Raise(Preselect); };
            _listBox.DoubleClick += delegate { Raise(Select); };
            _listBox.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Raise(Select); };
            Controls.Add(_textBox);
            Controls.Add(_listBox);
            // In front, so it fills what the text box leaves.
            _listBox.BringToFront();
            // Callers paint in it; Mono's list takes it from here.
            BackColor = SystemColors.Window;
        }

        /// <summary>Raised when the highlight moves or the list is refilled; Item is null if nothing matches.</summary>
        public event SelectEventHandler Preselect;

        /// <summary>Raised on Enter or a double click on the list.</summary>
        public new event SelectEventHandler Select;

        public Trie<T> Trie { get; }

        public Font TextBoxFont {
            get => _textBox.Font;
            set => _textBox.Font = value;
        }

        public Font ListViewFont {
            get => _listBox.Font;
            set {
                _listBox.Font = value;
                _listBox.ItemHeight = value.Height + 4;
            }
        }

        /// <summary>Draws each list item when set; else its text is drawn plainly.</summary>
        public DrawListItemHandler DrawListItemHandler { get; set; }

        /// <summary>Focuses the text box (Mono's Control.Focus() would not).</summary>
        public new bool Focus() => _textBox.Focus();

        protected override void OnLoad(EventArgs e) {
            Refill();
            base.OnLoad(e);
        }

        private void Refill() {
            _refilling = true;
            _listBox.BeginUpdate();
            _listBox.Items.Clear();
            foreach (T item in Trie.Find(_textBox.Text)) {
                _listBox.Items.Add(item);
            }
            _listBox.SelectedIndex = _listBox.Items.Count > 0 ? 0 : -1;
            _listBox.EndUpdate();
            _refilling = false;
            Raise(Preselect);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            int index = _listBox.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0);
            if (e.KeyCode == Keys.Enter) {
                Raise(Select);
            } else if (index != _listBox.SelectedIndex) {
                _listBox.SelectedIndex = Math.Min(_listBox.Items.Count - 1, Math.Max(0, index));
            } else {
                return;
            }
            e.SuppressKeyPress = e.Handled = true;
        }

        private void ListBox_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();
            if (e.Index >= 0) {
                object item = _listBox.Items[e.Index];
                using (Brush brush = new SolidBrush(e.ForeColor)) {
                    if (DrawListItemHandler != null) {
                        DrawListItemHandler(item, "", e.Graphics, e.Bounds, e.Font, brush);
                    } else {
                        e.Graphics.DrawString(Convert.ToString(item), e.Font, brush, e.Bounds);
                    }
                }
            }
        }

        private void Raise(SelectEventHandler handler) => handler?.Invoke(this, new SelectEventArgs(_listBox.SelectedItem));

        private readonly TextBox _textBox = new TextBox();
        private readonly ListBox _listBox = new ListBox();
        private bool _refilling;
    }
}
