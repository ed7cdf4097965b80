using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    /// <summary>
    /// Settings shared by the graphs of a record.
    /// </summary>
    public class GraphSettingsData : ViewModelBase
    {
        #region Variables

        private string dataFolderPath;

        private bool isRolloverVisible;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets the folder the exported files go to.
        /// </summary>
        public string DataFolderPath
        {
            get { return dataFolderPath; }
            set
            {
                dataFolderPath = value;
                OnPropertyChanged("DataFolderPath");
            }
        }

        /// <summary>
        /// Gets or sets whether the graphs show the values under the mouse.
        /// </summary>
        public bool IsRolloverVisible
        {
            get { return isRolloverVisible; }
            set
            {
                isRolloverVisible = value;
                OnPropertyChanged("IsRolloverVisible");
            }
        }

        #endregion Properties
    }
}
