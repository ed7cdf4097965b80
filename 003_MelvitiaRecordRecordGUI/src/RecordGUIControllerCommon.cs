using System.Windows.Threading;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.RecordCodecs;
using Melvitia.Turtle.ControlLibrary.Wrappers;
using Melvitia.VisionDataModel;

namespace Melvitia.Record.RecordGUI
{
    /// <summary>
    /// Record viewer of a record of any device family.
    /// </summary>
    public class RecordGUIControllerCommon : RecordGUIController
    {
        #region Constructors

        /// <summary>
        /// Creates the viewer of a record; its <see cref="RecordGUIController.View"/> shows the record.
        /// </summary>
        /// <param name="recordData">The decoded record.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="sourceName">Name of the file the record comes from.</param>
        /// <param name="aVisionData">Data the program shares with its modules.</param>
        /// <param name="exportToDbWrapper">Export of the record to the database; its work gets the <see cref="RecordModel"/>.</param>
        /// <param name="dataFolderPath">Folder the exported files go to.</param>
        public RecordGUIControllerCommon(RecordData recordData, Dispatcher mainDispatcher, string sourceName, VisionDataModel.VisionDataModel aVisionData, CommandStateProgressWrapper exportToDbWrapper, string dataFolderPath)
            : base(recordData, mainDispatcher, sourceName, aVisionData, exportToDbWrapper, dataFolderPath)
        {
        }

        #endregion Constructors

        #region Protected methods

        /// <summary>
        /// Creates the record model; the version is full when the licence of the record's device family is
        /// (the family told by its device states column: ULogger, Multilogger, otherwise RSLogger).
        /// </summary>
        /// <param name="recordData">The decoded record.</param>
        /// <param name="sourceName">Name of the file the record comes from.</param>
        /// <param name="aVisionData">Data the program shares with its modules.</param>
        /// <returns>The record model.</returns>
        protected override RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            CommonData family = aVisionData.RSLoggerData;
            foreach (ColumnDataGrid column in recordData.CommonModel.Header.Device.Columns)
            {
                if (column is ULoggerSpecialChannel)
                {
                    family = aVisionData.ULoggerData;
                }
                else if (column is MultiloggerSpecialChannel)
                {
                    family = aVisionData.MultiLoggerData;
                }
            }

            return new RecordModel(recordData, sourceName, aVisionData, family.IsFullLicence);
        }

        #endregion Protected methods
    }
}
