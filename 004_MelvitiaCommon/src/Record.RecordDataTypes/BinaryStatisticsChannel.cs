using System;

namespace Melvitia.Record.RecordDataTypes
{
    /// <summary>
    /// Statistics of a binary channel over the shown record data.
    /// </summary>
    public class BinaryStatisticsChannel
    {
        /// <summary>
        /// Creates the statistics of a binary channel.
        /// </summary>
        /// <param name="name">Channel name.</param>
        /// <param name="onDescription">Title of the high state.</param>
        /// <param name="offDescription">Title of the low state.</param>
        /// <param name="onDuring">Total time in the high state.</param>
        /// <param name="offDuring">Total time in the low state.</param>
        /// <param name="interuptDuring">Total time of interruptions.</param>
        /// <param name="countChangesToOn">Count of changes to the high state.</param>
        /// <param name="countChangesToOff">Count of changes to the low state.</param>
        /// <param name="countOfInterupt">Count of interruptions.</param>
        public BinaryStatisticsChannel(string name, string onDescription, string offDescription, TimeSpan onDuring, TimeSpan offDuring, TimeSpan interuptDuring, ushort countChangesToOn, ushort countChangesToOff, ushort countOfInterupt)
        {
            Name = name;
            OnDescription = onDescription;
            OffDescription = offDescription;
            OnDuring = onDuring;
            OffDuring = offDuring;
            InteruptDuring = interuptDuring;
            CountChangesToOn = countChangesToOn;
            CountChangesToOff = countChangesToOff;
            CountOfInterupt = countOfInterupt;
        }

        /// <summary>Gets the channel name.</summary>
        public string Name { get; }

        /// <summary>Gets the title of the high state.</summary>
        public string OnDescription { get; }

        /// <summary>Gets the title of the low state.</summary>
        public string OffDescription { get; }

        /// <summary>Gets the total time in the high state.</summary>
        public TimeSpan OnDuring { get; }

        /// <summary>Gets the total time in the low state.</summary>
        public TimeSpan OffDuring { get; }

        /// <summary>Gets the total time of interruptions.</summary>
        public TimeSpan InteruptDuring { get; }

        /// <summary>Gets the count of changes to the high state.</summary>
        public ushort CountChangesToOn { get; }

        /// <summary>Gets the count of changes to the low state.</summary>
        public ushort CountChangesToOff { get; }

        /// <summary>Gets the count of interruptions.</summary>
        public ushort CountOfInterupt { get; }
    }
}
