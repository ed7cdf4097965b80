using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Sample of a binary channel.
    /// </summary>
    public class BinarySample : SampleWithAlarms
    {
        #region Variables

        private readonly BinaryChannel channel;

        #endregion Variables

        /// <summary>
        /// Creates a binary sample.
        /// </summary>
        /// <param name="state">State of the signal.</param>
        /// <param name="channel">Channel of the sample, giving the state titles.</param>
        /// <param name="interrupt">True when the record was interrupted before this sample.</param>
        /// <param name="existAlarms">True when the record holds the alarm states.</param>
        /// <param name="alarm1State">True when alarm 1 is active.</param>
        /// <param name="alarm2State">True when alarm 2 is active.</param>
        public BinarySample(bool state, BinaryChannel channel, bool interrupt, bool existAlarms, bool alarm1State, bool alarm2State)
            : base(interrupt, existAlarms, alarm1State, alarm2State)
        {
            State = state;
            this.channel = channel;
        }

        /// <summary>
        /// Gets the state of the signal (true is high).
        /// </summary>
        public bool State { get; }

        /// <summary>
        /// Returns the channel's title of the state.
        /// </summary>
        public override string ToString()
        {
            return State ? channel.StateHTitle : channel.StateLTitle;
        }
    }
}
