using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using Ixronex.Common;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixronex.ColorHelper.Tests {
    /// <summary>
    /// Starts the program through Start.Main, as a user does, and hands its windows to the tests
    /// from the program's own message loop.
    /// </summary>
    internal static class Program {
        static Program() {
            // The settings of the test run stay in a folder of their own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ColorHelper.Tests." + Guid.NewGuid()));
        }

        /// <summary>
        /// The program's settings, in the test run's folder.
        /// </summary>
        public static LocalUserSettings Settings {
            get {
                return LocalUserSettings.CurrentUser;
            }
        }

        /// <summary>
        /// Runs Start.Main; steps, when given, run on the main window once it shows and then close
        /// it. Returns the exit code.
        /// </summary>
        public static int Run(Action<MainForm> steps) {
            if (steps != null) {
                WhenShown<MainForm>(delegate(MainForm form) {
                    steps(form);
                    form.Close();
                });
            }

            // Each run hooks Start's handler again, so every crash report that shows is closed.
            CrashReport = null;
            Timer crashReports = new Timer();
            crashReports.Interval = 50;
            crashReports.Tick += delegate {
                foreach (CrashReportForm form in Application.OpenForms.OfType<CrashReportForm>().ToArray()) {
                    CrashReport = CrashReport ?? Find<TextBox>(form, "").Text;
                    form.Close();
                }
            };
            crashReports.Start();
            Environment.ExitCode = 0;
            int exitCode = (int)typeof(Start).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            crashReports.Dispose();

            ThrowFailure();
            if (steps != null) {
                Assert.Null(CrashReport);
            }
            return exitCode;
        }

        /// <summary>
        /// The text of the crash report that the last run showed, if any.
        /// </summary>
        public static string CrashReport { get; private set; }

        /// <summary>
        /// Runs the action on the newest form of type T once it shows, also inside a modal loop. A
        /// failure closes the form and is thrown by ThrowFailure.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(shown => shown.Visible);
                if (form != null) {
                    timer.Dispose();
                    try {
                        action(form);
                    }
                    catch (Exception exception) {
                        _failure = exception;
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        public static void ThrowFailure() {
            Exception failure = _failure;
            _failure = null;
            if (failure != null) {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// A private field of the program's windows and panels.
        /// </summary>
        public static T Get<T>(object owner, string field) {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The first control of type T under root whose text starts with text.
        /// </summary>
        public static T Find<T>(Control root, string text) where T : Control {
            foreach (Control control in root.Controls) {
                T found = (control is T && control.Text.StartsWith(text)) ? (T)control : Find<T>(control, text);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// A key that the user presses in the control.
        /// </summary>
        public static void Press(Control control, Keys key) {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        public static MenuItem FindMenuItem(Menu menu, string text) {
            foreach (MenuItem item in menu.MenuItems) {
                MenuItem found = (item.Text == text) ? item : FindMenuItem(item, text);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        public static void Click(MainForm form, string menuText) {
            FindMenuItem(form.Menu, menuText).PerformClick();
            Application.DoEvents();
        }

        private static Exception _failure;
    }
}
