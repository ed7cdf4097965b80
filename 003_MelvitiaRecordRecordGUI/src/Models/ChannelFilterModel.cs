using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;

namespace Melvitia.Record.RecordGUI.Models
{
    /// <summary>
    /// A channel of the filter and whether it is shown.
    /// </summary>
    public class ChannelFilterModel : ModelBase
    {
        #region Variables

        private bool isSelected;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the filter of a channel; the channel is selected.
        /// </summary>
        /// <param name="channel">The channel.</param>
        public ChannelFilterModel(Channel channel)
        {
            Channel = channel;
            isSelected = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the channel.
        /// </summary>
        public Channel Channel { get; }

        /// <summary>
        /// Gets the title of the channel.
        /// </summary>
        public string Name
        {
            get { return Channel.ToString(); }
        }

        /// <summary>
        /// Gets or sets whether the channel is shown.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        #endregion Properties
    }
}
