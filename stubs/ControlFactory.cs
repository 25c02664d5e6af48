// Stands in for the maker's library Ixronex.Common, which cannot be had: a factory for controls and menus.
using System;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>Makes controls, adds each to the parent's Controls and returns it.</summary>
    public class ControlFactory {
        public ControlFactory(Control parent) {
            _parent = parent;
        }

        public Panel CreatePanel() => Add(new Panel());

        public RichTextBox43 CreateRichTextBox43() => Add(new RichTextBox43());

        public TrieControl<T> CreateTrieControl<T>(Trie<T> trie) => Add(new TrieControl<T>(trie));

        public StatusBar CreateStatusBar(int panelCount) {
            StatusBar statusBar = new StatusBar { ShowPanels = true };
            for (int i = 0; i < panelCount; i++) {
                statusBar.Panels.Add(new StatusBarPanel());
            }
            return Add(statusBar);
        }

        /// <summary>Sets a new MainMenu as the Menu of the parent Form.</summary>
        public MainMenu CreateMainMenu() => ((Form)_parent).Menu = new MainMenu();

        public MenuItem CreateSubMenu(string text, Menu parent) => CreateMenuItem(text, parent, null);

        public MenuItem CreateMenuItem(string text, Menu parent, EventHandler click) => CreateMenuItem(text, Shortcut.None, parent, click);

        public MenuItem CreateMenuItem(string text, Shortcut shortcut, Menu parent, EventHandler click) {
            MenuItem item = new MenuItem(text, click, shortcut);
            parent.MenuItems.Add(item);
            return item;
        }

        public MenuItem CreateMenuSeperator(Menu parent) => CreateMenuItem("-", parent, null);

        private T Add<T>(T control) where T : Control {
            _parent.Controls.Add(control);
            return control;
        }

        private readonly Control _parent;
    }
}
