/*
 * These xUnit tests drive the whole program through Program.Run, which takes a callback that
 * receives the MainForm (or null for none) and returns the exit code. Each test seeds
 * Program.Settings first, and the finally blocks reset keys that would break other tests, since
 * the values outlive a run. Program.WhenShown registers a handler for a dialog before Run is
 * called. The two helpers at the end reach named private controls through Program.Get and fake
 * mouse input by reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Ixronex.Common;
using Ixronex.Common.Licensing;
using Xunit;

namespace Ixronex.ColorHelper.Tests {
    /// <summary>
    /// Start, the trial gate, the crash report and the settings kept between runs.
    /// </summary>
    public class StartTests {
        [Fact]
        public void FirstRunOpensTheWindowInTrialWithEveryPanelLaidOut() {
            // An install date of DateTime.MaxValue is what the IsTrialValid assertion below
            // depends on.
            Program.Settings.WriteDateTime("License.InstallDate", DateTime.MaxValue);

            int exitCode = Program.Run(delegate(MainForm form) {
                Assert.Equal("Color Helper", form.Text);
                Assert.NotNull(form.Icon);
                Assert.NotNull(Program.FindMenuItem(form.Menu, "&Code"));
                Assert.NotNull(Program.FindMenuItem(form.Menu, "&Help"));
                Assert.True(LicenseSettings.IsTrialValid);
                // A single open form means no activation or other dialog came up next to the main
                // window.
                Assert.Single(Application.OpenForms);

                Rectangle select = ScreenBounds(form, "_selectPanel");
                Rectangle picker = ScreenBounds(form, "_colorPickerPanel");
                Rectangle hatch = ScreenBounds(form, "_hatchStylePanel");
                Rectangle argb = ScreenBounds(form, "_argbPanel");
                Rectangle hsb = ScreenBounds(form, "_hsbPanel");
                Rectangle names = ScreenBounds(form, "_namesPanel");
                Rectangle visual = ScreenBounds(form, "_visualPanel");
                Rectangle trie = ScreenBounds(form, "_trie");
                Rectangle colorInfo = ScreenBounds(form, "_colorInfo");

                // The select, picker and hatch panels are stacked top to bottom, and so are the
                // argb, hsb and names panels. That second stack sits to the right of the first,
                // the visual panel lies below both stacks, and trie and colorInfo form a column
                // further right.
                Assert.True(select.Bottom <= picker.Top && picker.Bottom <= hatch.Top);
                Assert.True(argb.Bottom <= hsb.Top && hsb.Bottom <= names.Top);
                Assert.True(select.Right <= argb.Left && hatch.Right <= names.Left);
                Assert.True(hatch.Bottom <= visual.Top && names.Bottom <= visual.Top);
                Assert.True(names.Right <= trie.Left && visual.Right <= colorInfo.Left);
                Assert.True(trie.Bottom <= colorInfo.Top);
                // The union of the top-left and bottom-right panels spans the whole layout, so the
                // whole layout must lie within the client area in screen coordinates.
                Assert.True(form.RectangleToScreen(form.ClientRectangle).Contains(Rectangle.Union(select, colorInfo)));

                Assert.Equal("Visual Panel", Program.Get<Control>(form, "_visualPanel").Parent.Text);
                Assert.Equal("Colors By Name", Program.Get<Control>(form, "_trie").Parent.Text);
                Assert.Equal("Colors By Name", Program.Get<Control>(form, "_colorInfo").Parent.Text);
            });

            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void TheSplitterFollowsTheMouseWithinItsBounds() {
            Program.Run(delegate(MainForm form) {
                Control right = Program.Get<Control>(form, "_trie").Parent.Parent;
                Control layer1 = right.Parent;
                // The starting split is 65% of the width plus a 2-pixel offset. For a width of
                // 1000, right.Left is 652.
                Assert.Equal((int)Math.Round(layer1.Width * 0.65) + 2, right.Left);

                // This press lands on the splitter, 2 pixels left of the right side.
                Mouse(layer1, "OnMouseDown", right.Left - 2);
                Mouse(layer1, "OnMouseMove", layer1.Width / 10);
                // Dragging to 10% is clamped to half the width. For a width of 1000, the drag to
                // x=100 gives 502.
                Assert.Equal((int)Math.Round(layer1.Width * 0.50) + 2, right.Left);
                Mouse(layer1, "OnMouseMove", layer1.Width * 7 / 10);
                Mouse(layer1, "OnMouseUp", layer1.Width * 7 / 10);
                // After the button is released, moving the mouse must not drag the splitter. It
                // stays at 70%, which is 702 for a width of 1000.
                Mouse(layer1, "OnMouseMove", layer1.Width);
                Assert.Equal(layer1.Width * 7 / 10 + 2, right.Left);
            });
        }

        [Fact]
        public void AnUnhandledExceptionShowsTheCrashReportAndEndsWithExitCodeOne() {
            // A value that does not parse as a boolean makes MainForm.OnLoad throw a
            // FormatException. The finally block restores a valid value for later tests.
            Program.Settings.WriteString("UseCSharp", "maybe");
            try {
                Assert.Equal(1, Program.Run(null));
            }
            finally {
                Program.Settings.WriteBoolean("UseCSharp", true);
            }
            Assert.Contains("FormatException", Program.CrashReport);
            Assert.Contains("MainForm.OnLoad", Program.CrashReport);
        }

        [Fact]
        public void AnExpiredTrialOpensTheActivationDialogAndCancelEndsTheProgram() {
            Program.Settings.WriteString("License.Code", "");
            // With no licence code and an install date 31 days in the past, the trial is expected
            // to be over.
            Program.Settings.WriteDateTime("License.InstallDate", DateTime.Now.AddDays(-31));
            bool shown = false;
            try {
                Program.WhenShown<ActivationForm>(delegate(ActivationForm form) {
                    shown = true;
                    ((Button)form.CancelButton).PerformClick();
                });

                // Cancelling the activation dialog still gives exit code 0, and no form is left
                // open.
                Assert.Equal(0, Program.Run(null));
            }
            finally {
                Program.Settings.WriteDateTime("License.InstallDate", DateTime.MaxValue);
            }
            Assert.True(shown);
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void PlacementCustomColorsLanguageAndLicenceAreKeptBetweenRuns() {
            // The stored code is read back on the next run but does not count as a valid licence.
            Program.Settings.WriteString("License.Code", "ABC-123");
            DateTime installDate = DateTime.Now.AddDays(-3);
            Program.Settings.WriteDateTime("License.InstallDate", installDate);
            int[] customColors = new int[16];
            customColors[0] = 0x123456;

            Program.Run(delegate(MainForm form) {
                form.Bounds = new Rectangle(40, 30, 900, 650);
                DialogHelper.PenCustomColors = customColors;
                DialogHelper.BackgroundCustomColors = new int[16];
                Program.Click(form, "Use V&isual Basic");
            });
            // Clearing the pen colours between runs means the second run can only match them by
            // reloading them from settings.
            DialogHelper.PenCustomColors = new int[16];

            Program.Run(delegate(MainForm form) {
                Assert.Equal(new Rectangle(40, 30, 900, 650), form.Bounds);
                Assert.Equal(customColors, DialogHelper.PenCustomColors);
                Assert.Equal(new int[16], DialogHelper.BackgroundCustomColors);
                Assert.True(Program.FindMenuItem(form.Menu, "Use V&isual Basic").Checked);
                Assert.Equal("ABC-123", LicenseSettings.License.Code);
                Assert.False(LicenseSettings.IsLicenseValid);
                Assert.Equal(installDate, LicenseSettings.InstallDate);
                // Switches back to C# so later runs start with the default language.
                Program.Click(form, "Use C&#");
            });
        }

        private static void Mouse(Control control, string handler, int x) {
            // Calls Control's protected handler by reflection with a left-button single click at
            // the given x, y fixed at 10 and no wheel delta.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0) });
        }

        private static Rectangle ScreenBounds(MainForm form, string field) {
            Control control = Program.Get<Control>(form, field);
            // The field name doubles as the failure message. A hidden or collapsed control (20
            // pixels or less in either size) fails the test.
            Assert.True(control.Visible && control.Width > 20 && control.Height > 20, field);
            return control.RectangleToScreen(control.ClientRectangle);
        }
    }
}
