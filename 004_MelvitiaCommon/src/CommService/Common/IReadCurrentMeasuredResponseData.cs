namespace Melvitia.CommService.Common
{
    /// <summary>
    /// Response of a device to the reading of its current measured data. Each device family has its
    /// own response class: <see cref="ULoggerReadCurrentMeasuredDataResponseData"/>,
    /// <see cref="RSLoggerReadCurrentMeasuredDataResponseData"/>, <see cref="MultiloggerReadCurrentMeasuredDataResponseData"/>.
    /// </summary>
    public interface IReadCurrentMeasuredResponseData
    {
    }
}
