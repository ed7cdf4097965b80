using System;
using System.Data;
using System.Windows.Threading;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Turtle.ControlLibrary.EventHandlers;

namespace Melvitia.Record.RecordGUI.ViewModels.DataGridViewModels
{
    /// <summary>
    /// Table of the filtered record, with the filter panel and the help panel.
    /// </summary>
    public class DataGridViewModel : ViewModelBase, IDisposable
    {
        #region Variables

        private DataTable table;

        private bool isHelpVisible;

        private bool winFormsHidden;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the table and fills it.
        /// </summary>
        /// <param name="aRecordData">The record.</param>
        /// <param name="filterViewModel">The filter.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        public DataGridViewModel(RecordModel aRecordData, FilterViewModel filterViewModel, Dispatcher mainDispatcher)
        {
            RecordData = aRecordData;
            FilterViewModel = filterViewModel;
            CloseHelpCommand = new RelayCommand(o => SetHelpPanel(false));
            Load();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised when the help panel is shown or hidden.
        /// </summary>
        public event BoolChangeEventHandler ChangeIsHelpVisibleEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the record.
        /// </summary>
        public RecordModel RecordData { get; private set; }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        public FilterViewModel FilterViewModel { get; private set; }

        /// <summary>
        /// Gets the table: a column for each column of the filtered record (named by its
        /// <see cref="ColumnDataGrid.PropertyNameColumn"/>, its title as caption) and a row of cell texts for each row.
        /// </summary>
        public DataTable Table
        {
            get { return table; }
            private set
            {
                table = value;
                OnPropertyChanged("Table");
            }
        }

        /// <summary>
        /// Gets whether the help panel is shown.
        /// </summary>
        public bool IsHelpVisible
        {
            get { return isHelpVisible; }
            private set
            {
                isHelpVisible = value;
                OnPropertyChanged("IsHelpVisible");
                if (ChangeIsHelpVisibleEvent != null)
                {
                    ChangeIsHelpVisibleEvent(this, new BoolChangeEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the hosted WinForms table is hidden (it would cover the dialogs shown over it).
        /// </summary>
        public bool WinFormsHidden
        {
            get { return winFormsHidden; }
            set
            {
                winFormsHidden = value;
                OnPropertyChanged("WinFormsHidden");
            }
        }

        /// <summary>
        /// Gets the command closing the help panel.
        /// </summary>
        public RelayCommand CloseHelpCommand { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Fills the table from the filtered record.
        /// </summary>
        public void Load()
        {
            CommonModel data = RecordData.FilteredRecordData;
            DataTable newTable = new DataTable();
            foreach (ColumnDataGrid column in data.Header.Device.Columns)
            {
                newTable.Columns.Add(column.PropertyNameColumn).Caption = column.ToString();
            }

            foreach (object[] row in data.Data)
            {
                object[] texts = new object[data.CountColumns];
                for (int i = 0; i < texts.Length && i < row.Length; i++)
                {
                    texts[i] = CellText(data.Header.Device.Columns[i], row[i]);
                }
                newTable.Rows.Add(texts);
            }

            Table = newTable;
        }

        /// <summary>
        /// Shows or hides the help panel.
        /// </summary>
        /// <param name="isVisible">True to show.</param>
        public void SetHelpPanel(bool isVisible)
        {
            IsHelpVisible = isVisible;
        }

        /// <summary>
        /// Lets go of the table and the record.
        /// </summary>
        public void Dispose()
        {
            ChangeIsHelpVisibleEvent = null;
            Table = null;
            RecordData = null;
            FilterViewModel = null;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Text of a cell: the time, the value with the channel's decimals, the state title,
        /// the interruption cause or the device action.
        /// </summary>
        private static string CellText(ColumnDataGrid column, object cell)
        {
            if (cell is DateTimeCell)
            {
                return ((DateTimeCell)cell).DateTime.ToString();
            }
            if (cell is AnalogSample)
            {
                return ((AnalogSample)cell).Value.ToString("F" + ((AnalogChannel)column).QuantityDecs);
            }
            if (cell is InterruptSample)
            {
                return ((InterruptSample)cell).Cause;
            }
            if (cell is SpecialULSample)
            {
                return ((SpecialULSample)cell).ActionText;
            }
            if (cell is SpecialMLSample)
            {
                return ((SpecialMLSample)cell).ActionText;
            }
            return cell == null ? string.Empty : cell.ToString();
        }

        #endregion Private methods
    }
}
