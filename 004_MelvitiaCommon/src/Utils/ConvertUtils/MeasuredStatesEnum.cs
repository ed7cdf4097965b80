namespace Melvitia.Utils.ConvertUtils
{
    /// <summary>
    /// Names of measured value states, for comparing with <see cref="Types.FloatAndState.State"/>.
    /// </summary>
    public static class MeasuredStatesEnum
    {
        /// <summary>The value is a valid measurement.</summary>
        public const FloatStateEnum Correct = FloatStateEnum.OK;
    }
}
