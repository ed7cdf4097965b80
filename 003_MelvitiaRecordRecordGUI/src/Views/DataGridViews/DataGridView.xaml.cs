using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Controls;
using Melvitia.Record.RecordGUI.ViewModels.DataGridViewModels;

namespace Melvitia.Record.RecordGUI.Views.DataGridViews
{
    /// <summary>
    /// Table of the record in a hosted WinForms grid, with the filter panel and the help panel.
    /// </summary>
    public partial class DataGridView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridView" /> class.
        /// </summary>
        public DataGridView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                if (e.OldValue is DataGridViewModel)
                {
                    ((DataGridViewModel)e.OldValue).PropertyChanged -= ViewModel_PropertyChanged;
                }
                if (e.NewValue is DataGridViewModel)
                {
                    ((DataGridViewModel)e.NewValue).PropertyChanged += ViewModel_PropertyChanged;
                }
                ShowTable();
            };
            grid.DataBindingComplete += (s, e) =>
            {
                DataTable table = grid.DataSource as DataTable;
                if (table != null)
                {
                    foreach (System.Windows.Forms.DataGridViewColumn column in grid.Columns)
                    {
                        column.HeaderText = table.Columns[column.DataPropertyName].Caption;
                    }
                }
            };
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Table")
            {
                Dispatcher.BeginInvoke(new Action(ShowTable));
            }
        }

        /// <summary>
        /// Puts the table of the view model into the grid.
        /// </summary>
        private void ShowTable()
        {
            DataGridViewModel viewModel = DataContext as DataGridViewModel;
            grid.DataSource = viewModel == null ? null : viewModel.Table;
        }
    }
}
