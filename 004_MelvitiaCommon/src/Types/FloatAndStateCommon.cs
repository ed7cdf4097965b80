using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Types
{
    /// <summary>
    /// Measured value with its state, as the loggers and the record files give it.
    /// </summary>
    public class FloatAndStateCommon : FloatAndState
    {
        #region Variables

        private readonly float value;

        private readonly FloatStateEnum state;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates value 0 in state <see cref="FloatStateEnum.OK"/>.
        /// </summary>
        public FloatAndStateCommon()
            : this(0f, FloatStateEnum.OK)
        {
        }

        /// <summary>
        /// Creates a value with its state.
        /// </summary>
        /// <param name="value">Value, or the error code when the state is an error.</param>
        /// <param name="state">State of the value.</param>
        public FloatAndStateCommon(float value, FloatStateEnum state)
        {
            this.value = value;
            this.state = state;
        }

        #endregion Constructors

        #region Properties

        /// <inheritdoc/>
        public override float Value
        {
            get { return value; }
        }

        /// <inheritdoc/>
        public override FloatStateEnum State
        {
            get { return state; }
        }

        #endregion Properties
    }
}
