using System.ComponentModel;

namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// What the channel configurations of every device family hold alike; a change of the unit is announced to the views.
    /// </summary>
    public abstract class ChannelBase : IChannel, INotifyPropertyChanged
    {
        #region Variables

        private byte number;

        private string description;

        private string physicalUnit;

        private byte decimals;

        #endregion Variables

        #region Events

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        /// <inheritdoc/>
        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <inheritdoc/>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <inheritdoc/>
        public string PhysicalUnit
        {
            get { return physicalUnit; }
            set
            {
                if (physicalUnit != value)
                {
                    physicalUnit = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("PhysicalUnit"));
                    }
                }
            }
        }

        /// <inheritdoc/>
        public byte Decimals
        {
            get { return decimals; }
            set { decimals = value; }
        }

        #endregion Properties

        #region Protected methods

        /// <summary>
        /// True when the other channel has the same number, description, unit and decimals.
        /// </summary>
        protected bool IsSameBase(ChannelBase other)
        {
            return number == other.number && description == other.description && physicalUnit == other.physicalUnit && decimals == other.decimals;
        }

        #endregion Protected methods
    }
}
