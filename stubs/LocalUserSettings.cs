// Stands in for the maker's library Ixronex.Common, which cannot be had: the per-user settings file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>
    /// Per-user settings in ApplicationData/Ixronex/ProductName/Settings.txt, one key=value a line.
    /// Every Write saves the file at once.
    /// </summary>
    public class LocalUserSettings {
        private LocalUserSettings(string path) {
            _path = path;
            if (File.Exists(path)) {
                _values = File.ReadAllLines(path).Select(line => line.Split(new char[] { '=' }, 2)).Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0], pair => pair[1]);
            }
        }

        public static LocalUserSettings CurrentUser {
            get {
                if (_currentUser == null) {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _currentUser = new LocalUserSettings(Path.Combine(folder, "Ixronex", Application.ProductName, "Settings.txt"));
                }
                return _currentUser;
            }
        }

        public string ReadString(string key, string defaultValue) => Read(key, defaultValue, text => text);

        public void WriteString(string key, string value) {
            _values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, _values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public bool ReadBoolean(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);

        public void WriteBoolean(string key, bool value) => WriteString(key, value.ToString());

        /// <summary>
        /// Stored as Ticks, so DateTime.MaxValue round-trips.
        /// </summary>
        public DateTime ReadDateTime(string key, DateTime defaultValue) =>
            Read(key, defaultValue, text => new DateTime(long.Parse(text, CultureInfo.InvariantCulture)));

        public void WriteDateTime(string key, DateTime value) => WriteString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));

        public int[] ReadInt32Array(string key, int[] defaultValue) =>
            Read(key, defaultValue, text => text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => int.Parse(item, CultureInfo.InvariantCulture)).ToArray());

        public void WriteInt32Array(string key, int[] value) =>
            WriteString(key, string.Join(",", value.Select(item => item.ToString(CultureInfo.InvariantCulture))));

        /// <summary>
        /// Restores name.Placement ("x,y,width,height,state", state 0 normal or 2 maximized), or
        /// only sets the default size if there is none. Call before the window shows.
        /// </summary>
        public void ReadFormPlacement(string name, Form form, int defaultWidth, int defaultHeight) {
            int[] placement = ReadInt32Array(name + ".Placement", null);
            if (placement == null) {
                form.Size = new Size(defaultWidth, defaultHeight);
                return;
            }
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(placement[0], placement[1], placement[2], placement[3]);
            form.WindowState = (FormWindowState)placement[4];
        }

        /// <summary>
        /// Saves the normal bounds and the state; a minimized window counts as normal.
        /// </summary>
        public void WriteFormPlacement(string name, Form form) {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            int state = form.WindowState == FormWindowState.Maximized ? 2 : 0;
            WriteInt32Array(name + ".Placement", new int[] { bounds.X, bounds.Y, bounds.Width, bounds.Height, state });
        }

        private T Read<T>(string key, T defaultValue, Func<string, T> parse) {
            string value;
            return _values.TryGetValue(key, out value) ? parse(value) : defaultValue;
        }

        private static LocalUserSettings _currentUser;

        private readonly string _path;
        private Dictionary<string, string> _values = new Dictionary<string, string>();
    }
}
