// Stands in for the maker's library Ixronex.Common, which cannot be had: licence and trial state; it refuses every licence code.
using System;

namespace Ixronex.Common.Licensing {
    /// <summary>
    /// The licence and the trial. The trial is real, but no licence code is ever valid here.
    /// </summary>
    public static class LicenseSettings {
        public static int DaysInTrial { get; set; }

        public static long ProductKey { get; set; }

        public static License License { get; private set; }

        public static DateTime InstallDate { get; private set; }

        public static bool IsLicenseValid => License != null && IsCodeValid(License.Code);

        /// <summary>
        /// True from InstallDate until DaysInTrial days after it.
        /// </summary>
        public static bool IsTrialValid => TrialDaysLeft(InstallDate, DaysInTrial) > 0;

        /// <summary>
        /// An empty code removes the licence.
        /// </summary>
        public static void SetLicense(string code) => License = string.IsNullOrEmpty(code) ? null : new License(code);

        /// <summary>
        /// DateTime.MaxValue marks a first run: the trial starts now.
        /// </summary>
        public static void SetInstallDate(DateTime date) => InstallDate = date == DateTime.MaxValue ? DateTime.Now : date;

        // The maker's key algorithm (which would use ProductKey) cannot be had: every code is refused.
        internal static bool IsCodeValid(string code) => false;

        /// <summary>
        /// Whole days left, rounded up; 0 once the trial has ended or before it begins.
        /// </summary>
        internal static int TrialDaysLeft(DateTime installDate, int daysInTrial) {
            DateTime now = DateTime.Now;
            if (now < installDate || now >= installDate.AddDays(daysInTrial)) {
                return 0;
            }
            return (int)Math.Ceiling((installDate.AddDays(daysInTrial) - now).TotalDays);
        }
    }
}
