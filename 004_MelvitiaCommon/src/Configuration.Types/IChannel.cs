namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Configuration of one channel of a device.
    /// </summary>
    public interface IChannel
    {
        /// <summary>Gets the channel number (from 1).</summary>
        byte Number { get; }

        /// <summary>Gets the user's description of the channel.</summary>
        string Description { get; }

        /// <summary>Gets the unit of the channel's values.</summary>
        string PhysicalUnit { get; }

        /// <summary>Gets the count of decimals the values are shown with.</summary>
        byte Decimals { get; }
    }
}
