using System.Threading;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Configurable format settings of date and time values.
    /// </summary>
    public class ConfigDateTimes
    {
        /// <summary>Format of date and time values.</summary>
        public string Format { get; set; }

        /// <summary>
        /// Creates a setting for the format of date and time values.
        /// <para>[dd.mm.yyyy hh:mm:ss]</para>
        /// </summary>
        public ConfigDateTimes()
        {
            Format =
                Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
        }
    }
}
