using Melvitia.Reports.Data.Objects.Groups;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
    public class BinaryStateGroup : BaseGroup<ValueGroup>
    {
        private static readonly string LABEL_STATE = Resources.StrLocal.FixReportsTotalGrpBinStateState;
        private static readonly string LABEL_DURATION = Resources.StrLocal.FixReportsTotalGrpBinStateDuration;
        private static readonly string LABEL_CHANGES = Resources.StrLocal.FixReportsTotalGrpBinStateChanges;

        /// <summary>
        /// Adds the State to the group.
        /// </summary>
        public readonly ValueGroup State;
        /// <summary>
        /// Adds the Duration to the group.
        /// </summary>
        public readonly ValueGroup Duration;
        /// <summary>
        /// Adds the ChangesCount to the group.
        /// </summary>
        public readonly ValueGroup ChangesCount;

        /// <summary>
        /// Constructs a new instance of this group.
        /// </summary>
        public BinaryStateGroup()
            : base()
        {
            State = new ValueGroup(LABEL_STATE);
            AddChild(State);
            Duration = new ValueGroup(LABEL_DURATION);
            AddChild(Duration);
            ChangesCount = new ValueGroup(LABEL_CHANGES);
            AddChild(ChangesCount);
        }
    }
}
