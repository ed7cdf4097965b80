using Melvitia.Reports.Data.Objects.Groups;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
    public class AlarmStateGroup : NamedGroup<ValueGroup>
    {
        private static readonly string LABEL_CONDITION = Resources.StrLocal.FixReportsTotalGrpAlStateCondition;
        private static readonly string LABEL_DURATION = Resources.StrLocal.FixReportsTotalGrpAlStateDuration;
        private static readonly string LABEL_HYSTERESIS = Resources.StrLocal.FixReportsTotalGrpAlStateHysteresis;
        private static readonly string LABEL_FIRSTTIME = Resources.StrLocal.FixReportsTotalGrpAlStateFirstTime;
        private static readonly string LABEL_LASTTIME = Resources.StrLocal.FixReportsTotalGrpAlStateLastTime;
        private static readonly string LABEL_LONGESTDURATION = Resources.StrLocal.FixReportsTotalGrpAlStateLongestDuration;
        private static readonly string LABEL_TOTALDURATION = Resources.StrLocal.FixReportsTotalGrpAlStateTotalDuration;
        private static readonly string LABEL_EVENTS = Resources.StrLocal.FixReportsTotalGrpAlStateEvents;
        private static readonly string LABEL_CURRENTSTATUS = Resources.StrLocal.FixReportsTotalGrpAlStateCurrentStatus;

        /// <summary>
        /// Adds the condition to the group.
        /// </summary>
        public readonly ValueGroup Condition;
        /// <summary>
        /// Adds the duration to the group.
        /// </summary>
        public readonly ValueGroup Duration;
        /// <summary>
        /// Adds the hysteresis to the group.
        /// </summary>
        public readonly ValueGroup Hysteresis;
        /// <summary>
        /// Adds the first date time to the group.
        /// </summary>
        public readonly ValueGroup FirstTime;
        /// <summary>
        /// Adds the last date time to the group.
        /// </summary>
        public readonly ValueGroup LastTime;
        /// <summary>
        /// Adds the longest duration to the group.
        /// </summary>
        public readonly ValueGroup LongestDuration;
        /// <summary>
        /// Adds the total duration to the group.
        /// </summary>
        public readonly ValueGroup TotalDuration;
        /// <summary>
        /// Adds the events count to the group.
        /// </summary>
        public readonly ValueGroup EventsCount;
        /// <summary>
        /// Adds the current status to the group.
        /// </summary>
        public readonly ValueGroup CurrentStatus;

        /// <summary>
        /// Constructs a new instance of this group.
        /// </summary>
        /// <param name="name">Gets a new name.</param>
        public AlarmStateGroup(string name)
            : base(name)
        {
            Condition = new ValueGroup(LABEL_CONDITION);
            Condition.Tag = 1;
            AddChild(Condition);
            Duration = new ValueGroup(LABEL_DURATION);
            Duration.Tag = 1;
            AddChild(Duration);
            Hysteresis = new ValueGroup(LABEL_HYSTERESIS);
            Hysteresis.Tag = 1;
            AddChild(Hysteresis);
            FirstTime = new ValueGroup(LABEL_FIRSTTIME);
            AddChild(FirstTime);
            LastTime = new ValueGroup(LABEL_LASTTIME);
            AddChild(LastTime);
            LongestDuration = new ValueGroup(LABEL_LONGESTDURATION);
            AddChild(LongestDuration);
            TotalDuration = new ValueGroup(LABEL_TOTALDURATION);
            AddChild(TotalDuration);
            EventsCount = new ValueGroup(LABEL_EVENTS);
            AddChild(EventsCount);
            CurrentStatus = new ValueGroup(LABEL_CURRENTSTATUS);
            AddChild(CurrentStatus);
        }
    }
}
