namespace Melvitia.ServiceUtils
{
    /// <summary>
    /// Kind of a log message.
    /// </summary>
    public enum LogTypeEnum
    {
        /// <summary>Detail for debugging.</summary>
        Debug,

        /// <summary>Something happened that the user may want to know.</summary>
        Event,

        /// <summary>Something went wrong but work goes on.</summary>
        Warning
    }
}
