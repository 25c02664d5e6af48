/*
 * Drives the main window's panels as a user would and checks that they stay in step with each
 * other and with the preview. Each test runs the whole program through Program.Run, which closes
 * the window afterwards and fails on any crash report. The tests reach private fields and child
 * controls by reflection through Program.Get and Program.Find. The helpers Choose and SetArgb are
 * internal so that MenuTests can use them too. AssertColor checks one color against every panel at
 * once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Ixronex.Common;
using Xunit;

namespace Ixronex.ColorHelper.Tests {
    /// <summary>
    /// The panels of the main window, driven as the user drives them.
    /// </summary>
    public class PanelTests {
        [Fact]
        public void ChoosingAKindLoadsItsColorAndStylePanel() {
            Program.Run(delegate(MainForm form) {
                // At start the Brush kind is chosen with DarkGreen; the hatch panel is shown for
                // Brush and Background, the dash panel only for Pen.
                Assert.Equal(ColorKind.Brush, Program.Get<SelectPanel>(form, "_selectPanel").ColorKind);
                AssertColor(form, Color.DarkGreen);
                Assert.True(Program.Get<Control>(form, "_hatchStylePanel").Visible);
                Assert.False(Program.Get<Control>(form, "_dashStylePanel").Visible);

                Choose(form, ColorKind.Pen);
                AssertColor(form, Color.Black);
                Assert.True(Program.Get<Control>(form, "_dashStylePanel").Visible);
                Assert.False(Program.Get<Control>(form, "_hatchStylePanel").Visible);

                Choose(form, ColorKind.Background);
                AssertColor(form, Color.Silver);
                Assert.True(Program.Get<Control>(form, "_hatchStylePanel").Visible);
            });
        }

        [Fact]
        public void ArgbChangesTheColorInEveryPanelAndThePreview() {
            Program.Run(delegate(MainForm form) {
                // An alpha of 128 must reach the preview's SolidBrush unchanged, not only the
                // panels.
                SetArgb(form, 128, 255, 165, 0);

                AssertColor(form, Color.FromArgb(128, 255, 165, 0));
                Assert.Equal(Color.FromArgb(128, 255, 165, 0), ((SolidBrush)Program.Get<VisualPanel>(form, "_visualPanel").GetBrush()).Color);
            });
        }

        [Fact]
        public void HsbSetsTheColorAndKeepsWhatTheUserTypes() {
            Program.Run(delegate(MainForm form) {
                HsbPanel hsb = Program.Get<HsbPanel>(form, "_hsbPanel");
                NumericUpDown hue = Program.Get<NumericUpDown>(hsb, "_hue");
                hue.Focus();
                Assert.True(hsb.Focused);

                // A fractional hue that the user types must survive the update it triggers; the
                // last assert checks that it is not recomputed from the rounded color.
                hue.Value = 200.5m;

                // The expected color uses the saturation and brightness as the panel holds them
                // after the change.
                Color color = ColorHelper.ColorFromAhsb(255, 200.5m, Program.Get<NumericUpDown>(hsb, "_saturation").Value, Program.Get<NumericUpDown>(hsb, "_brightness").Value);
                Assert.Equal(color, Program.Get<ArgbPanel>(form, "_argbPanel").Color);
                Assert.Equal(color, ((SolidBrush)Program.Get<VisualPanel>(form, "_visualPanel").GetBrush()).Color);
                Assert.Equal(200.5m, hue.Value);
            });
        }

        [Fact]
        public void AnHtmlCodeSetsTheColorAndARefusedOneLeavesIt() {
            Program.Run(delegate(MainForm form) {
                TextBox html = Program.Get<TextBox>(Program.Get<NamesPanel>(form, "_namesPanel"), "_html");

                html.Text = "#FFA500";
                AssertColor(form, Color.Orange);

                // Five hex digits are refused. The color stays Orange, compared by ToArgb because
                // a Color built from numbers is not Equal to the named Color.Orange.
                html.Text = "#12345";
                html.Text = "orange";
                Assert.Equal(Color.Orange.ToArgb(), Program.Get<ArgbPanel>(form, "_argbPanel").Color.ToArgb());
            });
        }

        [Fact]
        public void ThePickerOpensTheKindsOwnDialogAndOnlyOkApplies() {
            Program.Run(delegate(MainForm form) {
                // Find matches by text prefix, so "Pick" finds the button even if its text goes
                // on.
                Button pick = Program.Find<Button>(Program.Get<Control>(form, "_colorPickerPanel"), "Pick");
                Color preset = Color.Empty;
                AnswerColorDialog("_brushColorDialog", Color.Red, "OK", delegate(Color shown) { preset = shown; });
                pick.PerformClick();
                // The dialog opens preset to the current kind's color, DarkGreen for Brush.
                Assert.Equal(Color.DarkGreen.ToArgb(), preset.ToArgb());
                AssertColor(form, Color.Red);

                // With Cancel, the color chosen in the dialog is discarded and Red stays.
                AnswerColorDialog("_brushColorDialog", Color.Blue, "Cancel", delegate(Color shown) { });
                pick.PerformClick();
                AssertColor(form, Color.Red);

                Choose(form, ColorKind.Pen);
                // The pen has a dialog of its own, preset to Black. Picking Blue for it leaves the
                // preview's brush Red.
                AnswerColorDialog("_penColorDialog", Color.Blue, "OK", delegate(Color shown) { preset = shown; });
                pick.PerformClick();
                Assert.Equal(Color.Black.ToArgb(), preset.ToArgb());
                AssertColor(form, Color.Blue);
                Assert.Equal(Color.Red, ((SolidBrush)Program.Get<VisualPanel>(form, "_visualPanel").GetBrush()).Color);
            });
        }

        [Fact]
        public void TheDashStyleSetsThePreviewsPen() {
            Program.Run(delegate(MainForm form) {
                Choose(form, ColorKind.Pen);
                ComboBox styles = Program.Get<ComboBox>(Program.Get<DashStylePanel>(form, "_dashStylePanel"), "_styles");
                // The combo lists exactly Settings.DashStyleNames, in the same order.
                Assert.Equal(Settings.DashStyleNames, styles.Items.Cast<string>());

                styles.SelectedItem = "DashDot";

                Assert.Equal(DashStyle.DashDot, Program.Get<VisualPanel>(form, "_visualPanel").GetPen().DashStyle);
            });
        }

        [Fact]
        public void TheBrushStartsSolidTheBackgroundHatchedAndEitherCanChange() {
            Program.Run(delegate(MainForm form) {
                VisualPanel visual = Program.Get<VisualPanel>(form, "_visualPanel");
                ComboBox styles = Program.Get<ComboBox>(Program.Get<HatchStylePanel>(form, "_hatchStylePanel"), "_styles");
                Assert.IsType<SolidBrush>(visual.GetBrush());

                styles.SelectedItem = "Cross";
                Assert.Equal(HatchStyle.Cross, ((HatchBrush)visual.GetBrush()).HatchStyle);
                // Index 0 of the hatch combo turns the brush back into a SolidBrush.
                styles.SelectedIndex = 0;
                Assert.IsType<SolidBrush>(visual.GetBrush());

                Choose(form, ColorKind.Background);
                // Background uses the same hatch combo, which switches to the default background
                // hatch. Choosing Weave there changes the preview's background while the brush
                // stays solid.
                Assert.Equal(Settings.DefaultBackgroundHatch.ToString(), styles.SelectedItem);
                styles.SelectedItem = "Weave";
                Assert.Equal(HatchStyle.Weave, visual.BackgroundHatchStyle);
                Assert.IsType<SolidBrush>(visual.GetBrush());
            });
        }

        [Fact]
        public void ThePreviewRedrawsAndPaintsTheBrushInsideTheShape() {
            Program.Run(delegate(MainForm form) {
                VisualPanel visual = Program.Get<VisualPanel>(form, "_visualPanel");
                int paints = 0;
                visual.Paint += delegate { paints++; };

                SetArgb(form, 255, 200, 10, 10);
                // DoEvents handles the pending paint, so the Paint counter shows that the color
                // change invalidated the preview.
                Application.DoEvents();

                Assert.True(paints > 0);
                using (Bitmap bitmap = new Bitmap(visual.Width, visual.Height)) {
                    visual.DrawToBitmap(bitmap, visual.ClientRectangle);
                    // The point halfway across and three eighths down is expected inside the
                    // shape, painted in the opaque brush color 200, 10, 10.
                    Assert.Equal(Color.FromArgb(200, 10, 10).ToArgb(), bitmap.GetPixel(visual.Width / 2, visual.Height * 3 / 8).ToArgb());
                    // The corner is background, which may be the default Silver or the black hatch
                    // lines.
                    Assert.Contains(bitmap.GetPixel(1, 1).ToArgb(), new int[] { Color.Silver.ToArgb(), Color.Black.ToArgb() });
                }
            });
        }

        [Fact]
        public void TypingListsTheNamesMovingShowsTheirValuesAndEnterSelects() {
            Program.Run(delegate(MainForm form) {
                TrieControl<string> trie = Program.Get<TrieControl<string>>(form, "_trie");
                TextBox text = Program.Get<TextBox>(trie, "_textBox");
                ListBox list = Program.Get<ListBox>(trie, "_listBox");
                ColorInfo colorInfo = Program.Get<ColorInfo>(form, "_colorInfo");

                // Mixed case checks that the search ignores case.
                text.Text = "dARK";

                // The expected list holds every public static Color whose name starts with Dark,
                // in ordinal order of the lowercased names. That is the order a case-insensitive
                // sorted Trie gives.
                string[] darkNames = typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public).Select(property => property.Name)
                    .Where(name => name.StartsWith("Dark")).OrderBy(name => name.ToLowerInvariant(), StringComparer.Ordinal).ToArray();
                Assert.Equal(17, darkNames.Length);
                Assert.Equal(darkNames, list.Items.Cast<string>());
                // Refill selects the first match and raises Preselect, so DarkBlue is shown
                // without a key press.
                Assert.Equal(Color.DarkBlue, colorInfo.Color);

                // Press calls OnKeyDown, which raises the text box's KeyDown. Down moves the
                // highlight one row, and the change raises Preselect.
                Program.Press(text, Keys.Down);
                Assert.Equal(Color.DarkCyan, colorInfo.Color);
                Assert.Equal("DarkCyan\nRed:\t0\nGreen:\t139\nBlue:\t139\n", Program.Get<RichTextBox>(colorInfo, "_textBox").Text);

                // Setting SelectedItem moves the highlight directly; Enter in the text box then
                // raises Select with that item, which applies it.
                list.SelectedItem = "DarkOrange";
                Program.Press(text, Keys.Enter);
                AssertColor(form, Color.DarkOrange);

                text.Text = "darkz";
                Assert.Empty(list.Items);
                // With no match, SelectedIndex is -1, and Enter raises Select with a null item;
                // the color must stay DarkOrange.
                Program.Press(text, Keys.Enter);
                AssertColor(form, Color.DarkOrange);
            });
        }

        /// <summary>
        /// The color that the ARGB, HSB, names and picker panels show.
        /// </summary>
        private static void AssertColor(MainForm form, Color color) {
            // Only hue and brightness are checked in the HSB panel, by comparing with
            // ColorHelper's own conversions.
            Assert.Equal(color.ToArgb(), Program.Get<ArgbPanel>(form, "_argbPanel").Color.ToArgb());
            HsbPanel hsb = Program.Get<HsbPanel>(form, "_hsbPanel");
            Assert.Equal(ColorHelper.HueFromColor(color), Program.Get<NumericUpDown>(hsb, "_hue").Value);
            Assert.Equal(ColorHelper.BrightnessFromColor(color), Program.Get<NumericUpDown>(hsb, "_brightness").Value);
            NamesPanel names = Program.Get<NamesPanel>(form, "_namesPanel");
            Assert.Equal(ColorHelper.NameFromColor(color), Program.Get<Label>(names, "_name").Text);
            Assert.Equal(ColorHelper.HtmlFromColor(color), Program.Get<TextBox>(names, "_html").Text);
            Assert.Equal(color.ToArgb(), Program.Get<ColorPickerPanel>(form, "_colorPickerPanel").Color.ToArgb());
        }

        internal static void Choose(MainForm form, ColorKind kind) {
            // The radio button is picked by the kind's enum value, so the order of _kinds must
            // follow ColorKind.
            Program.Get<RadioButton[]>(Program.Get<SelectPanel>(form, "_selectPanel"), "_kinds")[(int)kind].PerformClick();
        }

        internal static void SetArgb(MainForm form, int alpha, int red, int green, int blue) {
            ArgbPanel argb = Program.Get<ArgbPanel>(form, "_argbPanel");
            // Each assignment is a separate change, so the color passes through mixed values
            // before all four channels are set.
            Program.Get<NumericUpDown>(argb, "_alpha").Value = alpha;
            Program.Get<NumericUpDown>(argb, "_red").Value = red;
            Program.Get<NumericUpDown>(argb, "_green").Value = green;
            Program.Get<NumericUpDown>(argb, "_blue").Value = blue;
        }

        /// <summary>
        /// When the color dialog opens, hands on the color it shows, chooses color and presses
        /// the button.
        /// </summary>
        private static void AnswerColorDialog(string dialogField, Color color, string button, Action<Color> shown) {
            // The ColorDialog is taken from DialogHelper's private static field, so the test sets
            // the same instance's Color that the program reads after OK.
            ColorDialog dialog = (ColorDialog)typeof(DialogHelper).GetField(dialogField, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Program.WhenShown<Form>(delegate(Form dialogForm) {
                // This runs when the dialog form shows, so shown receives the color the dialog was
                // preset to before it is replaced.
                shown(dialog.Color);
                dialog.Color = color;
                Program.Find<Button>(dialogForm, button).PerformClick();
            });
        }
    }
}
