using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using Ixronex.ColorHelper;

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
            int exitCode = (int)typeof(Start).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            ThrowFailure();
            return exitCode;
        }

        /// <summary>
        /// Runs the action on the next form of type T once it shows, also inside a modal loop. A
        /// failure closes the form and is thrown by ThrowFailure.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate {
                foreach (Form form in Application.OpenForms) {
                    if (form is T && form.Visible) {
                        timer.Dispose();
                        try {
                            action((T)form);
                        }
                        catch (Exception exception) {
                            _failure = exception;
                            form.Close();
                        }
                        return;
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
