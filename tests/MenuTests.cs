/*
 * Checks the Code and Help menus by running the whole program with Program.Run and clicking menu
 * items by their exact text, ampersands included. The steps run on the main window once it shows.
 * Dialogs that a click opens are answered by handlers registered beforehand with
 * Program.WhenShown. Afterwards, Program.ThrowFailure rethrows any assertion that failed inside
 * such a handler. Snippet results are read back from the clipboard after each menu command.
 */
using System.Linq;
using System.Windows.Forms;

using Ixronex.Common.Help;
using Ixronex.Common.Licensing;
using Xunit;

namespace Ixronex.ColorHelper.Tests {
    /// <summary>
    /// The Code and Help menus.
    /// </summary>
    public class MenuTests {
        [Fact]
        public void TheCodeMenuCopiesTheChosenLanguagesSnippets() {
            // Sets the pen color to 10, 20, 30 and its dash style to Dash, then compares the Code
            // menu's output in both languages.
            Program.Run(delegate(MainForm form) {
                PanelTests.Choose(form, ColorKind.Pen);
                PanelTests.SetArgb(form, 255, 10, 20, 30);
                Program.Get<ComboBox>(Program.Get<DashStylePanel>(form, "_dashStylePanel"), "_styles").SelectedItem = "Dash";

                // The two language items act as a pair: checking Visual Basic unchecks C#.
                Program.Click(form, "Use V&isual Basic");
                Assert.True(Program.FindMenuItem(form.Menu, "Use V&isual Basic").Checked);
                Assert.False(Program.FindMenuItem(form.Menu, "Use C&#").Checked);
                Assert.Equal("Dim penColor As Color = Color.FromArgb(10, 20, 30)\r\nDim pen As New Pen(penColor)\r\npen.DashStyle = DashStyle.Dash\r\n", Copy(form, "Copy &Pen Snippet"));
                // The brush snippet still holds 0, 100, 0 (DarkGreen), because only the pen's
                // color was changed.
                Assert.Equal("Dim brush As Brush = New SolidBrush(Color.FromArgb(0, 100, 0))\r\n", Copy(form, "Copy &Brush Snippet"));
                // Unlike the snippets above, the import text ends without a line break.
                Assert.Equal("Imports System.Drawing\r\nImports System.Drawing.Drawing2D", Copy(form, "Copy &Using/Import Statements"));

                Program.Click(form, "Use C&#");
                Assert.True(Program.FindMenuItem(form.Menu, "Use C&#").Checked);
                // With alpha at 255, the color snippet uses the three-argument FromArgb.
                Assert.Equal("Color.FromArgb(10, 20, 30)", Copy(form, "Copy &Color Snippet"));
                Assert.Equal("Color penColor = Color.FromArgb(10, 20, 30);\r\nPen pen = new Pen(penColor);\r\npen.DashStyle = DashStyle.Dash;\r\n", Copy(form, "Copy &Pen Snippet"));
                // The HTML form writes each channel as two lowercase hex digits: 10, 20, 30 gives
                // 0a, 14, 1e.
                Assert.Equal("#0a141e", Copy(form, "Copy Color As &HTML"));
            });
        }

        [Fact]
        public void TheHelpMenuShowsHelpAboutAndRefusesAnActivationCode() {
            Program.Run(delegate(MainForm form) {
                Program.Click(form, "&Help...");
                Program.Click(form, "&Help...");
                // After two clicks, Single requires exactly one open help window, so the second
                // click must not open another.
                HelpForm help = Application.OpenForms.OfType<HelpForm>().Single();
                Assert.Contains("Colors By Name", Program.Find<TextBox>(help, "").Text);
                help.Close();

                string about = null;
                // The handler must be registered before the click, since WhenShown polls every 50
                // ms and its timer also ticks inside the dialog's message loop.
                Program.WhenShown<AboutForm>(delegate(AboutForm aboutForm) {
                    about = string.Join(" ", aboutForm.Controls.Cast<Control>().Select(control => control.Text));
                    aboutForm.Close();
                });
                Program.Click(form, "&About Color Helper...");
                // A failed Assert inside the handler only closes the dialog and is stored; this
                // rethrows it here.
                Program.ThrowFailure();
                Assert.Contains("Color Helper", about);
                Assert.Contains("days left", about);

                string refusal = null;
                Program.WhenShown<ActivationForm>(delegate(ActivationForm activation) {
                    // LicenseSettings.IsCodeValid returns false for every code. Ok_Click therefore
                    // only sets the message label, and because the OK button carries
                    // DialogResult.None, the dialog stays visible.
                    Program.Get<TextBox>(activation, "_codeBox").Text = "1047-0000-0000";
                    ((Button)activation.AcceptButton).PerformClick();
                    Assert.True(activation.Visible);
                    refusal = Program.Get<Label>(activation, "_messageLabel").Text;
                    ((Button)activation.CancelButton).PerformClick();
                });
                Program.Click(form, "Acti&vate...");
                Program.ThrowFailure();
                Assert.Contains("refused", refusal);
                // SetLicense never ran, so no licence is held.
                Assert.False(LicenseSettings.IsLicenseValid);
            });
        }

        /// <summary>
        /// The clipboard is shared across the machine; the assembly attribute in Program turns off
        /// parallel tests, so no other test writes to it meanwhile.
        /// </summary>
        private static string Copy(MainForm form, string menuText) {
            Program.Click(form, menuText);
            return Clipboard.GetText();
        }
    }
}
