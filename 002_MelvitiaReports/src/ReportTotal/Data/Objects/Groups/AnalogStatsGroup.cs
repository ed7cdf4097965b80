using System.Text;

using Melvitia.Reports.Data.Objects.Groups;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
    public class AnalogStatsGroup : NamedGroup<ValueGroup>
    {
        private static readonly string NAME_GROUP = Resources.StrLocal.FixReportsTotalGrpChStats;

        private static readonly string LABEL_TIME = Resources.StrLocal.FixReportsTotalGrpChStatsTime;
        private static readonly string LABEL_MINIMUM = Resources.StrLocal.FixReportsTotalGrpChStatsMinimum;
        private static readonly string LABEL_MAXIMUM = Resources.StrLocal.FixReportsTotalGrpChStatsMaximum;
        private static readonly string LABEL_AVERAGE = Resources.StrLocal.FixReportsTotalGrpChStatsAverage;
        private static readonly string LABEL_STDEV = Resources.StrLocal.FixReportsTotalGrpChStatsStdDev;
        private static readonly string LABEL_MKT = Resources.StrLocal.FixReportsTotalGrpChStatsMKT;
        private static readonly string LABEL_VALUES = Resources.StrLocal.FixReportsTotalGrpChStatsValues;
        private static readonly string LABEL_ERRORS = Resources.StrLocal.FixReportsTotalGrpChStatsErrors;
        private static readonly string LABEL_INTERRUPTS = Resources.StrLocal.FixReportsTotalGrpChStatsInterrupts;

        /// <summary>
        /// Adds the minimum and its time to this group.
        /// </summary>
        public readonly ValueGroup MinimumAndTime;
        /// <summary>
        /// Adds the maximum and its time to this group.
        /// </summary>
        public readonly ValueGroup MaximumAndTime;
        /// <summary>
        /// Adds the average to this group.
        /// </summary>
        public readonly ValueGroup Average;
        /// <summary>
        /// Adds the standard deviation to this group.
        /// </summary>
        public readonly ValueGroup StDev;
        /// <summary>
        /// Adds the mean kinetic temperature to this group.
        /// </summary>
        public readonly ValueGroup MKT;
        /// <summary>
        /// Adds the values count to this group.
        /// </summary>
        public readonly ValueGroup ValuesCount;
        /// <summary>
        /// Adds the errors count to this group.
        /// </summary>
        public readonly ValueGroup ErrorsCount;
        /// <summary>
        /// Adds the interrupts count to this group.
        /// </summary>
        public readonly ValueGroup InterruptsCount;

        /// <summary>
        /// Constructs a new instance of this group.
        /// </summary>
        public AnalogStatsGroup()
            : base(NAME_GROUP)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(LABEL_MINIMUM);
            builder.Append(' ');
            builder.Append('|');
            builder.Append(' ');
            builder.Append(LABEL_TIME);

            MinimumAndTime = new ValueGroup(builder.ToString());
            AddChild(MinimumAndTime);

            builder.Clear();
            builder.Append(LABEL_MAXIMUM);
            builder.Append(' ');
            builder.Append('|');
            builder.Append(' ');
            builder.Append(LABEL_TIME);

            MaximumAndTime = new ValueGroup(builder.ToString());
            AddChild(MaximumAndTime);

            Average = new ValueGroup(LABEL_AVERAGE);
            AddChild(Average);
            StDev = new ValueGroup(LABEL_STDEV);
            AddChild(StDev);
            MKT = new ValueGroup(LABEL_MKT);
            AddChild(MKT);

            ValuesCount = new ValueGroup(LABEL_VALUES);
            AddChild(ValuesCount);
            ErrorsCount = new ValueGroup(LABEL_ERRORS);
            AddChild(ErrorsCount);
            InterruptsCount = new ValueGroup(LABEL_INTERRUPTS);
            AddChild(InterruptsCount);
        }
    }
}
