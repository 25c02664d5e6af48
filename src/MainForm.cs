/*
 * The main window keeps one colour each for pen, brush and background plus a selected kind, and
 * routes every colour edit through UpdateColor. The picker, ARGB, HSB and names panels raise
 * Changed. UpdateColor then stores the colour in the selected kind's slot, passes it to the visual
 * preview and writes it back to every editor so they agree. Switching kind reloads the editors
 * from the stored colour and swaps the dash and hatch panels. Licence, placement, custom colours
 * and language are read in OnLoad and saved in OnClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Reflection;
using System.Web;
using System.Windows.Forms;

using Ixronex.Common;
using Ixronex.Common.Help;
using Ixronex.Common.Licensing;

namespace Ixronex.ColorHelper {
    internal class MainForm : Form {
        /// <summary>
        /// Builds the nested panel tree from the top down. Each layout object is created only after
        /// every child of the control it receives has been added.
        /// </summary>
        public MainForm() : base() {
            Text = Settings.ApplicationName;
            Icon = Settings.ColorHelperIcon;

            // Starts with C#; OnLoad then replaces this with the saved choice through UseCSharp or
            // UseVisualBasic.
            _codeGenerator = new CSharpCodeGenerator();

            // The three per-kind colours begin from the Settings defaults and afterwards change
            // only in UpdateColor.
            _penColor = Settings.DefaultPenColor;
            _brushColor = Settings.DefaultBrushColor;
            _backgroundColor = Settings.DefaultBackgroundColor;

            ControlFactory formFactory = new ControlFactory(this);

            Panel layer1 = formFactory.CreatePanel();
            layer1.Dock = DockStyle.Fill;

            _statusBar = formFactory.CreateStatusBar(1);
            _statusBar.Panels[0].AutoSize = StatusBarPanelAutoSize.Spring;

            ControlFactory layer1Factory = new ControlFactory(layer1);

            Panel halfAndHalfLayer = layer1Factory.CreatePanel();
            Panel layer2Right = layer1Factory.CreatePanel();

            ControlLayerOuter halfAndHalfInitializer = new VerticalSplitterControlLayerOuter(layer1, 0.65, 0.50, 0.90);
            halfAndHalfInitializer.BorderSize = 0;

            ControlFactory halfAndHalfLayerFactory = new ControlFactory(halfAndHalfLayer);

            Panel layer2Left = halfAndHalfLayerFactory.CreatePanel();
            Panel layer2Center = halfAndHalfLayerFactory.CreatePanel();

            ControlLayerOuter colorControlLayerInitializer = new HorizontalSplitterControlLayerOuter(halfAndHalfLayer, 0.5, 0.1, 0.7);

            ControlFactory layer2LeftFactory = new ControlFactory(layer2Left);

            Panel layer3Left = layer2LeftFactory.CreatePanel();
            Panel layer3Right = layer2LeftFactory.CreatePanel();

            // The two-column grid lays out layer3Left and layer3Right inside layer2Left.
            VariableGridControlLayerOuter layer2LeftInitializer = new VariableGridControlLayerOuter(layer2Left, new double[] { .50, .50 }, new double[] { 1.0 });
            layer2LeftInitializer.BorderSize = 0;

            ControlFactory layer3LeftFactory = new ControlFactory(layer3Left);

            _selectPanel = new SelectPanel();
            _selectPanel.Changed += new System.EventHandler(SelectPanel_Changed);
            layer3Left.Controls.Add(_selectPanel);

            _colorPickerPanel = new ColorPickerPanel();
            _colorPickerPanel.Changed += new System.EventHandler(ColorPickerPanel_Changed);
            layer3Left.Controls.Add(_colorPickerPanel);

            Panel layer4 = layer3LeftFactory.CreatePanel();

            GridControlLayerOuter layer3LeftInitializer = new GridControlLayerOuter(layer3Left, 1, 3);
            layer3LeftInitializer.BorderSize = 2;

            ControlFactory layer4Factory = new ControlFactory(layer4);

            _dashStylePanel = new DashStylePanel();
            _dashStylePanel.Changed += new System.EventHandler(DashStylePanel_Changed);
            layer4.Controls.Add(_dashStylePanel);

            _hatchStylePanel = new HatchStylePanel();
            _hatchStylePanel.Changed += new System.EventHandler(HatchStylePanel_Changed);
            layer4.Controls.Add(_hatchStylePanel);

            // The dash and hatch panels share layer4. SelectPanel_Changed keeps exactly one of
            // them visible and enabled.
            ControlLayerOuter layer4Initializer = new SharedControlLayerOuter(layer4);

            ControlFactory layer3RightFactory = new ControlFactory(layer3Right);

            _argbPanel = new ArgbPanel();
            // The editors start out showing the pen colour. The kind chosen at the end of the
            // constructor decides what they show next.
            _argbPanel.Color = _penColor;
            _argbPanel.Changed += new System.EventHandler(ArgbPanel_Changed);
            layer3Right.Controls.Add(_argbPanel);

            _hsbPanel = new HsbPanel();
            _hsbPanel.Color = _penColor;
            _hsbPanel.Changed += new System.EventHandler(HsbPanel_Changed);
            layer3Right.Controls.Add(_hsbPanel);

            _namesPanel = new NamesPanel();
            _namesPanel.Color = _penColor;
            _namesPanel.Changed += new System.EventHandler(NamesPanel_Changed);
            layer3Right.Controls.Add(_namesPanel);

            GridControlLayerOuter layer3RightInitializer = new GridControlLayerOuter(layer3Right, 1, 3);
            layer3RightInitializer.BorderSize = 2;

            _visualPanel = new VisualPanel();
            _visualPanel.PenColor = _penColor;
            _visualPanel.BrushColor = _brushColor;
            _visualPanel.BackgroundColor = _backgroundColor;
            _visualPanel.BackgroundHatchStyle = Settings.DefaultBackgroundHatch;
            layer2Center.Controls.Add(_visualPanel);

            GroupBoxControlLayerOuter layer2CenterInitializer = new GroupBoxControlLayerOuter(layer2Center, "Visual Panel");

            ControlFactory layer2RightFactory = new ControlFactory(layer2Right);

            _trie = layer2RightFactory.CreateTrieControl<string>(new Trie<string>(false, true, true));
            _trie.TextBoxFont = new Font("Arial Rounded MT Bold", 13.0f);
            _trie.ListViewFont = new Font("Arial Rounded MT Bold", 13.0f);
            // The name list is filled before its Select, Preselect and drawing handlers are
            // attached below.
            PopulateColors();

            _colorInfo = new ColorInfo();
            layer2Right.Controls.Add(_colorInfo);

            GroupBoxControlLayerOuter layer2RightInitializer = new GroupBoxControlLayerOuter(layer2Right, "Colors By Name");

            Menu mainMenu = formFactory.CreateMainMenu();

            Menu codeMenu = formFactory.CreateSubMenu("&Code", mainMenu);
            // UseCSharp and UseVisualBasic keep these two items mutually exclusive. Their Checked
            // state is what OnClosing saves.
            _useCSharpMenuItem = formFactory.CreateMenuItem("Use C&#", codeMenu, new System.EventHandler(Menu_Code_UseCSharp));
            _useVisualBasicMenuItem = formFactory.CreateMenuItem("Use V&isual Basic", codeMenu, new System.EventHandler(Menu_Code_UseVisualBasic));
            formFactory.CreateMenuSeperator(codeMenu);
            formFactory.CreateMenuItem("Copy &Color Snippet", codeMenu, new System.EventHandler(Menu_Code_Color));
            formFactory.CreateMenuItem("Copy &Pen Snippet", codeMenu, new System.EventHandler(Menu_Code_Pen));
            formFactory.CreateMenuItem("Copy &Brush Snippet", codeMenu, new System.EventHandler(Menu_Code_Brush));
            formFactory.CreateMenuItem("Copy &Using/Import Statements", codeMenu, new System.EventHandler(Menu_Code_Using));
            formFactory.CreateMenuSeperator(codeMenu);
            formFactory.CreateMenuItem("Copy Color As &HTML", codeMenu, new System.EventHandler(Menu_Code_Html));

            Menu helpMenu = formFactory.CreateSubMenu("&Help", mainMenu);
            formFactory.CreateMenuItem("&Help...", Shortcut.F1, helpMenu, new System.EventHandler(this.Menu_Help_Help));
            formFactory.CreateMenuSeperator(helpMenu);
            formFactory.CreateMenuItem("&Buy Now...", helpMenu, new System.EventHandler(this.Menu_Help_BuyNow));
            formFactory.CreateMenuItem("Acti&vate...", helpMenu, new System.EventHandler(this.Menu_Help_Activate));
            formFactory.CreateMenuSeperator(helpMenu);
            formFactory.CreateMenuItem("&About " + Settings.ApplicationName + "...", helpMenu, new System.EventHandler(this.Menu_Help_About));

            _trie.Select += new SelectEventHandler(Trie_Select);
            _trie.Preselect += new SelectEventHandler(Trie_Preselect);
            // Every row of the name list is painted by Trie_DrawListItem.
            _trie.DrawListItemHandler = new DrawListItemHandler(Trie_DrawListItem);

            // This runs after every panel and handler above exists, so anything it triggers finds
            // them ready. The editors were filled with the pen colour, but this picks the brush
            // kind.
            _selectPanel.ColorKind = ColorKind.Brush;
        }

        protected override void OnLoad(System.EventArgs e) {
            // A missing licence code reads as an empty string, and a missing install date reads as
            // DateTime.MaxValue. OnClosing writes both keys back.
            LicenseSettings.SetLicense(LocalUserSettings.CurrentUser.ReadString("License.Code", ""));
            LicenseSettings.SetInstallDate(LocalUserSettings.CurrentUser.ReadDateTime("License.InstallDate", System.DateTime.MaxValue));

            // 800 by 580 is the size used when no placement is stored.
            LocalUserSettings.CurrentUser.ReadFormPlacement("MainForm", this, 800, 580);

            // With no stored list, each dialog gets an empty custom-colour array.
            DialogHelper.PenCustomColors = LocalUserSettings.CurrentUser.ReadInt32Array("PenCustomColors", new int[0]);
            DialogHelper.BrushCustomColors = LocalUserSettings.CurrentUser.ReadInt32Array("BrushCustomColors", new int[0]);
            DialogHelper.BackgroundCustomColors = LocalUserSettings.CurrentUser.ReadInt32Array("BackgroundCustomColors", new int[0]);

            // Defaults to C# when no language choice is stored.
            bool useCSharp = LocalUserSettings.CurrentUser.ReadBoolean("UseCSharp", true);
            if (useCSharp) {
                UseCSharp();
            }
            else {
                UseVisualBasic();
            }

            // Show the activation form if activation is required
            if (!LicenseSettings.IsLicenseValid && !LicenseSettings.IsTrialValid) {
                DialogResult result = DialogHelper.ShowActivationForm();
                if (result != DialogResult.OK) {
                    // Close is posted with BeginInvoke so that it runs after OnLoad has returned,
                    // instead of closing the form from inside its own load.
                    BeginInvoke(new MethodInvoker(Close));
                }
            }

            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e) {
            // A null licence is saved as an empty string, which OnLoad reads back the same way as
            // a missing key.
            if (LicenseSettings.License == null) {
                LocalUserSettings.CurrentUser.WriteString("License.Code", "");
            }
            else {
                LocalUserSettings.CurrentUser.WriteString("License.Code", LicenseSettings.License.Code.ToString());
            }

            LocalUserSettings.CurrentUser.WriteDateTime("License.InstallDate", LicenseSettings.InstallDate);

            LocalUserSettings.CurrentUser.WriteFormPlacement("MainForm", this);

            LocalUserSettings.CurrentUser.WriteInt32Array("PenCustomColors", DialogHelper.PenCustomColors);
            LocalUserSettings.CurrentUser.WriteInt32Array("BrushCustomColors", DialogHelper.BrushCustomColors);
            LocalUserSettings.CurrentUser.WriteInt32Array("BackgroundCustomColors", DialogHelper.BackgroundCustomColors);

            // The C# check mark is the only record of which language is in use.
            LocalUserSettings.CurrentUser.WriteBoolean("UseCSharp", _useCSharpMenuItem.Checked);

            base.OnClosing(e);
        }

        protected override void OnActivated(System.EventArgs e) {
            // Whenever the window becomes active, the name list takes focus, so typing goes
            // straight to it.
            _trie.Focus();

            base.OnActivated(e);
        }

        /// <summary>
        /// Enforces a minimum size of 800 by 600 by pushing the size back up. Example: a drag to
        /// 700 by 500 ends at 800 by 600.
        /// </summary>
        protected override void OnResize(System.EventArgs e) {
            int minWidth = 800;
            if (this.Width < minWidth) {
                this.Width = minWidth;
            }

            int minHeight = 600;
            if (this.Height < minHeight) {
                this.Height = minHeight;
            }

            base.OnResize(e);
        }

        private void Menu_Code_UseCSharp(Object sender, System.EventArgs e) {
            UseCSharp();
        }

        private void Menu_Code_UseVisualBasic(Object sender, System.EventArgs e) {
            UseVisualBasic();
        }

        private void Menu_Code_Color(Object sender, System.EventArgs e) {
            // The ARGB panel holds the selected kind's colour, because both SelectPanel_Changed
            // and UpdateColor set it, so the snippet matches what the user is editing.
            System.Windows.Forms.Clipboard.SetText(_codeGenerator.GenerateColorCode(_argbPanel.Color));
        }

        private void Menu_Code_Pen(Object sender, System.EventArgs e) {
            // GeneratePenCode reads both colour and dash style from the pen the visual panel
            // returns. The brush snippet likewise comes from the visual panel's brush.
            System.Windows.Forms.Clipboard.SetText(_codeGenerator.GeneratePenCode(_visualPanel.GetPen()));
        }

        private void Menu_Code_Brush(Object sender, System.EventArgs e) {
            System.Windows.Forms.Clipboard.SetText(_codeGenerator.GenerateBrushCode(_visualPanel.GetBrush()));
        }

        private void Menu_Code_Using(Object sender, System.EventArgs e) {
            System.Windows.Forms.Clipboard.SetText(_codeGenerator.GenerateUsingCode());
        }

        private void Menu_Code_Html(Object sender, System.EventArgs e) {
            System.Windows.Forms.Clipboard.SetText(ColorHelper.HtmlFromColor(_argbPanel.Color));
        }

        private void Menu_Help_Help(Object sender, System.EventArgs e) {
            DialogHelper.ShowHelpForm();
        }

        private void Menu_Help_About(Object sender, System.EventArgs e) {
            DialogHelper.ShowAboutForm();
        }

        private void Menu_Help_BuyNow(Object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start(Settings.RegistrationUrl);
        }

        private void Menu_Help_Activate(Object sender, System.EventArgs e) {
            // The dialog result is not used here, unlike at startup.
            DialogHelper.ShowActivationForm();
        }

        private void SelectPanel_Changed(Object sender, System.EventArgs e) {
            // The picker gets the new kind first. Then the stored colour of that kind is loaded
            // into all four editors. A pen shows the dash panel; a brush or background shows the
            // hatch panel, filled from the preview's current setting for that kind.
            _colorPickerPanel.ColorKind = _selectPanel.ColorKind;
            switch (_selectPanel.ColorKind) {
                case ColorKind.Pen:
                    _argbPanel.Color = _penColor;
                    _hsbPanel.Color = _penColor;
                    _namesPanel.Color = _penColor;
                    _colorPickerPanel.Color = _penColor;
                    _dashStylePanel.DashStyle = _visualPanel.DashStyle;

                    _dashStylePanel.Enabled = true;
                    _dashStylePanel.Visible = true;

                    _hatchStylePanel.Enabled = false;
                    _hatchStylePanel.Visible = false;
                    break;
                case ColorKind.Brush:
                    _argbPanel.Color = _brushColor;
                    _hsbPanel.Color = _brushColor;
                    _namesPanel.Color = _brushColor;
                    _colorPickerPanel.Color = _brushColor;
                    _hatchStylePanel.HatchStyle = _visualPanel.BrushHatchStyle;

                    _hatchStylePanel.Enabled = true;
                    _hatchStylePanel.Visible = true;

                    _dashStylePanel.Enabled = false;
                    _dashStylePanel.Visible = false;
                    break;
                case ColorKind.Background:
                    _argbPanel.Color = _backgroundColor;
                    _hsbPanel.Color = _backgroundColor;
                    _namesPanel.Color = _backgroundColor;
                    _colorPickerPanel.Color = _backgroundColor;
                    _hatchStylePanel.HatchStyle = _visualPanel.BackgroundHatchStyle;

                    _hatchStylePanel.Enabled = true;
                    _hatchStylePanel.Visible = true;

                    _dashStylePanel.Enabled = false;
                    _dashStylePanel.Visible = false;
                    break;
            }
        }

        private void DashStylePanel_Changed(Object sender, System.EventArgs e) {
            // Only the preview's dash style changes; the pen colour stays as it is.
            _visualPanel.DashStyle = _dashStylePanel.DashStyle;
            _visualPanel.Invalidate();
        }

        private void HatchStylePanel_Changed(Object sender, System.EventArgs e) {
            // For the pen kind, no hatch is assigned, and the hatch panel is hidden in that case
            // anyway.
            switch (_selectPanel.ColorKind) {
                case ColorKind.Brush:
                    _visualPanel.BrushHatchStyle = _hatchStylePanel.HatchStyle;
                    break;
                case ColorKind.Background:
                    _visualPanel.BackgroundHatchStyle = _hatchStylePanel.HatchStyle;
                    break;
            }

            _visualPanel.Invalidate();
        }

        private void ColorPickerPanel_Changed(Object sender, System.EventArgs e) {
            // All four editors funnel into UpdateColor, so the selected kind decides which colour
            // an edit changes.
            UpdateColor(_colorPickerPanel.Color);
        }

        private void ArgbPanel_Changed(Object sender, System.EventArgs e) {
            UpdateColor(_argbPanel.Color);
        }

        private void HsbPanel_Changed(Object sender, System.EventArgs e) {
            UpdateColor(_hsbPanel.Color);
        }

        private void NamesPanel_Changed(Object sender, System.EventArgs e) {
            UpdateColor(_namesPanel.Color);
        }

        private void Trie_Select(Object sender, SelectEventArgs e) {
            // A null item means nothing is selected. Otherwise, the item is a Color property name,
            // which FromName resolves and which is then applied like any editor change.
            if (e.Item == null) {
                return;
            }
            
            Color color = Color.FromName((string) e.Item);
            UpdateColor(color);
        }

        private void Trie_Preselect(Object sender, SelectEventArgs e) {
            if (e.Item == null) {
                return;
            }

            // Preselection only shows the colour in the info box; the stored colours and the
            // editors stay unchanged.
            _colorInfo.Color = Color.FromName((string) e.Item);
        }

        /// <summary>
        /// Paints a row as its name in the colour itself over a two-pixel shadow. The shadow is
        /// black for colours with brightness above 0.21 and white otherwise. Example: Maroon (128,
        /// 0, 0) has brightness (128 + 0) / 2 / 255 ≈ 0.25, so its shadow is black; Black has
        /// brightness 0 and gets a white shadow.
        /// </summary>
        private void Trie_DrawListItem(Object item, String column, Graphics graphics, Rectangle bounds, Font font, Brush textBrush) {
            string name = (string)item;
            Color color = Color.FromName(name);
            // Transparent text would not show up. That one name is drawn in the list's own back
            // colour instead, so mainly its shadow is visible.
            Brush backgroundBrush = (color != Color.Transparent) ? new SolidBrush(color) : new SolidBrush(_trie.BackColor);
            Brush foregroundBrush = null;
            if (color.GetBrightness() > 0.21f) {
                foregroundBrush = new SolidBrush(Color.Black);
            }
            else {
                foregroundBrush = new SolidBrush(Color.White);
            }

            int shadowSize = 2;
            // bounds is a struct copy, so moving it here does not affect the caller. The shadow is
            // drawn at +1,+1 and then +2,+2 from the row origin.
            for (int i = 0; i < shadowSize; i++) {
                bounds.X += 1;
                bounds.Y += 1;
                graphics.DrawString(name, font, foregroundBrush, bounds);
            }

            // Shifting back by shadowSize returns to the row origin, so the coloured name lands
            // above and to the left of its shadow.
            bounds.X -= shadowSize;
            bounds.Y -= shadowSize;
            graphics.DrawString(name, font, backgroundBrush, bounds);
            // Both brushes are made for each row, so they are disposed here.
            backgroundBrush.Dispose();
            foregroundBrush.Dispose();
        }

        private void PopulateColors() {
            // Each public static property of Color whose name is longer than one character becomes
            // a list entry. These names are what Color.FromName resolves when a row is drawn,
            // previewed or picked.
            PropertyInfo[] colorProperties = typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public);
            foreach (PropertyInfo property in colorProperties) {
                if (property.Name.Length > 1) {
                    _trie.Trie.AddItem(property.Name);
                }
            }
        }

        /// <summary>
        /// Stores the colour in the selected kind's slot and in the preview. It then writes the
        /// colour back into every editor, including the one that raised the change.
        /// </summary>
        private void UpdateColor(Color color) {
            switch (_selectPanel.ColorKind) {
                case ColorKind.Pen:
                    _penColor = color;
                    _visualPanel.PenColor = color;
                    break;
                case ColorKind.Brush:
                    _brushColor = color;
                    _visualPanel.BrushColor = color;
                    break;
                case ColorKind.Background:
                    _backgroundColor = color;
                    _visualPanel.BackgroundColor = color;
                    break;
            }

            _argbPanel.Color = color;
            // The HSB panel is left alone while it has focus, so a round trip through RGB cannot
            // rewrite the values being entered. Example: at saturation 0 every hue gives the same
            // grey, so reconverting would lose the hue just typed.
            if (!_hsbPanel.Focused) {
                _hsbPanel.Color = color;
            }
            _namesPanel.Color = color;
            _colorPickerPanel.Color = color;
        }

        private void UseCSharp() {
            // A fresh generator is created on each switch; the generators keep no per-instance
            // state.
            _codeGenerator = new CSharpCodeGenerator();
            _useCSharpMenuItem.Checked = true;
            _useVisualBasicMenuItem.Checked = false;
        }

        private void UseVisualBasic() {
            _codeGenerator = new VisualBasicCodeGenerator();
            _useCSharpMenuItem.Checked = false;
            _useVisualBasicMenuItem.Checked = true;
        }

        private Ixronex.Common.TrieControl<string> _trie;
        private ColorInfo _colorInfo;
        private CodeGenerator _codeGenerator;
        private System.Windows.Forms.StatusBar _statusBar;

        /// <summary>
        /// One colour is kept for each kind, and the editors show only the selected kind's colour.
        /// </summary>
        private System.Drawing.Color _penColor;
        private System.Drawing.Color _brushColor;
        private System.Drawing.Color _backgroundColor;

        private VisualPanel _visualPanel;
        private SelectPanel _selectPanel;
        private ColorPickerPanel _colorPickerPanel;
        private DashStylePanel _dashStylePanel;
        private HatchStylePanel _hatchStylePanel;
        private ArgbPanel _argbPanel;
        private HsbPanel _hsbPanel;
        private NamesPanel _namesPanel;
        private MenuItem _useCSharpMenuItem;
        private MenuItem _useVisualBasicMenuItem;
    }
}
