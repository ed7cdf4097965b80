using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Configurable settings of the alarm values.
    /// </summary>
    public class ConfigAlarms
    {
        string headerAlarm1Title;
        string headerAlarm2Title;
        string stateActiveTitle;
        string stateInactiveTitle;

        /// <summary>Status for displaying the alarm columns in the table of values.</summary>
        public bool Enabled { get; set; }
        /// <summary>Status for displaying the alarm titles in the header of the alarm columns in the table of values.</summary>
        public bool EnabledHeaderTitles { get; set; }
        /// <summary>Way of presentation of the main and sub-column for alarms in the table of values.</summary>
        public PresentationAlarms Presentation { get; set; }
        /// <summary>Title for the header of the main and sub-column for alarms in the table of values.</summary>
        public string HeaderAlarm1Title { get { return headerAlarm1Title; } set { headerAlarm1Title = (string.IsNullOrEmpty(value)) ? StrLocal.FixReportsValuesSubColTitleAlarm1 : value; } }
        /// <summary>Title for the header of the main and sub-column for alarms in the table of values.</summary>
        public string HeaderAlarm2Title { get { return headerAlarm2Title; } set { headerAlarm2Title = (string.IsNullOrEmpty(value)) ? StrLocal.FixReportsValuesSubColTitleAlarm2 : value; } }
        /// <summary>State name for the graphical representation for alarms in the table of values and charts of any type.</summary>
        public string StateActiveTitle { get { return stateActiveTitle; } set { stateActiveTitle = (string.IsNullOrEmpty(value)) ? "True" : value; } }
        /// <summary>State name for the graphical representation for alarms in the table of values and charts of any type.</summary>
        public string StateInactiveTitle { get { return stateInactiveTitle; } set { stateInactiveTitle = (string.IsNullOrEmpty(value)) ? "False" : value; } }


        /// <summary>
        /// Creates a setting for the values of alarm values 1 and 2.
        /// <para>- Status "Enabled" = <b>true</b>.</para>
        /// <para>- Status "EnabledHeaderTitles" = <b>false</b>.</para>
        /// <para>- Subcolumn presentation "Presentation" = <b>graphically</b>.</para>
        /// <para>- Subcolumn title "HeaderAlarm1Title" = <b>from the resource file</b>.</para>
        /// <para>- Subcolumn title "HeaderAlarm2Title" = <b>from the resource file</b>.</para>
        /// <para>- State title "StateActiveTitle" = <b>"True"</b>.</para>
        /// <para>- State title "StateInactiveTitle" = <b>"False"</b>.</para>
        /// </summary>
        public ConfigAlarms()
        {
            Enabled = true;
            EnabledHeaderTitles = false;
            Presentation = PresentationAlarms.Graphics;

            HeaderAlarm1Title = null;
            HeaderAlarm2Title = null;
            StateActiveTitle = null;
            StateInactiveTitle = null;
        }
    }
}
