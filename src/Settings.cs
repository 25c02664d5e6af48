/*
 * Holds application constants, the main window's starting colours and lazily built lookup data.
 * The icon and image are read from embedded resources once and cached in static fields. The help
 * file property opens a fresh resource stream on every read. The dash and hatch style tables are
 * parallel arrays: the names array fixes the order, and the values array holds the enum value for
 * the name at the same index.
 */
using System;
using System.Drawing;

namespace Ixronex.ColorHelper {
    internal static class Settings {
        public static long ProductKey = 1047;
        public static string Website = "http://www.vendor.example";

        public static string ApplicationName = "Color Helper";

        /// <summary>
        /// The URL is built from Website on each read, so a change to Website carries through.
        /// </summary>
        public static string RegistrationUrl {
            get {
                return Website + "/From/App/Purchase.aspx?App=ColorHelper";
            }
        }

        public static string SupportMail {
            get {
                return "support@vendor.example";
            }
        }

        public static Icon ColorHelperIcon {
            get {
                if (_colorHelperIcon == null) {
                    _colorHelperIcon = new Icon(typeof(Settings).Assembly.GetManifestResourceStream("ColorHelper.ico"));
                }

                return _colorHelperIcon;
            }
        }

        public static Image ColorHelperImage {
            get {
                if (_colorHelperImage == null) {
                    _colorHelperImage = new Bitmap(typeof(Settings).Assembly.GetManifestResourceStream("ColorHelper.png"));
                }

                return _colorHelperImage;
            }
        }

        /// <summary>
        /// Not cached: each read calls GetManifestResourceStream again, so every caller gets its
        /// own stream positioned at the start.
        /// </summary>
        public static System.IO.Stream ColorHelperHelpFile {
            get {
                return typeof(Settings).Assembly.GetManifestResourceStream("ColorHelper.Helper");
            }
        }

        public static string[] DashStyleNames {
            get {
                if (_dashStyleNames == null) {
                    // A fixed, alphabetical subset of DashStyle; Custom is not offered.
                    _dashStyleNames = new string[] { "Dash", "DashDot", "DashDotDot", "Dot", "Solid" };
                }

                return _dashStyleNames;
            }
        }

        /// <summary>
        /// Each entry is the enum value for the name at the same index: "Dash" is 1, "DashDot" 3,
        /// "DashDotDot" 4, "Dot" 2 and "Solid" 0.
        /// </summary>
        public static int[] DashStyleValues {
            get {
                if (_dashStyleValues == null) {
                    _dashStyleValues = new int[DashStyleNames.Length];
                    for (int i = 0; i < _dashStyleValues.Length; i++) {
                        _dashStyleValues[i] = (int)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), DashStyleNames[i]);
                    }
                }

                return _dashStyleValues;
            }
        }

        public static string[] HatchStyleNames {
            get {
                if (_hatchStyleNames == null) {
                    // Holds every HatchStyle name, sorted alphabetically, so the order does not
                    // follow the enum values. Names that share a value, such as Cross and
                    // LargeGrid, both appear.
                    _hatchStyleNames = Enum.GetNames(typeof(System.Drawing.Drawing2D.HatchStyle));
                    Array.Sort(_hatchStyleNames);
                }

                return _hatchStyleNames;
            }
        }

        public static int[] HatchStyleValues {
            get {
                if (_hatchStyleValues == null) {
                    // Uses the same index pairing as DashStyleValues. Reading this property first
                    // also builds the sorted names.
                    _hatchStyleValues = new int[HatchStyleNames.Length];
                    for (int i = 0; i < _hatchStyleValues.Length; i++) {
                        _hatchStyleValues[i] = (int)Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), HatchStyleNames[i]);
                    }
                }

                return _hatchStyleValues;
            }
        }

        /// <summary>
        /// The colours and background hatch the main window shows before the user changes anything.
        /// </summary>
        public static Color DefaultPenColor = Color.Black;
        public static Color DefaultBrushColor = Color.DarkGreen;
        public static Color DefaultBackgroundColor = Color.Silver;
        public static System.Drawing.Drawing2D.HatchStyle DefaultBackgroundHatch = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;

        public static string SampleFont = "Tahoma";
        public static string SampleText = "Sample Text";

        private static Icon _colorHelperIcon;
        private static Image _colorHelperImage;

        private static string[] _dashStyleNames;
        private static int[] _dashStyleValues;

        private static string[] _hatchStyleNames;
        private static int[] _hatchStyleValues;
    }
}
