/*
 * Shows all channels on one display made of an analog chart and a binary chart, each bound to its
 * own item view model. Channels are registered with NewChannel, fed with NewDataValue and dropped
 * with RemoveChannel. Each registered channel maps to a series in ChannelToSeriesRelations, and
 * work on series is queued on the main dispatcher, while the channel counters change at once on
 * the calling thread. UpdateLayout uses the counters to pick which chart fills the main panel and
 * whether the binary chart goes to the secondary one. ReLoad disposes the charts and starts over
 * with new view models and an empty map.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

using System.Windows.Media.Media3D;

using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;

using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Configuration.Types;
using Melvitia.Turtle.ControlLibrary.Graphs;

using Melvitia.Types;
using Melvitia.VisionDataModel;
using Melvitia.VisionDataModel.DataModels;
using Melvitia.Display.Models;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Display.Views;
using Melvitia.Display.Views.Graphs;

namespace Melvitia.Display.ViewModels.Graphs
{
	public class AllInOneViewModel : ViewModelBase, IDisposable
	{
		#region Private attributes.
		Dispatcher mainDispatcher;
		Dictionary<ChannelViewModel, IChartSeriesViewModel> channelToSeriesRelations;

		AllInOneItemViewModel analogViewModel;
		AllInOneItemViewModel binarViewModel;

		ContentControl mainPanel;
		ContentControl secondaryPanel;

		GraphAllInOneAnalogWrap analogChart;
		GraphAllInOneBinarWrap binarChart;

		/// <summary>
		/// Counts of registered binary channels and of all channels. They drive the layout choice
		/// and are zeroed by ResetLayout.
		/// </summary>
		int binarChannelsCounter;
		int totalChannelsCounter;

		bool isFullLicence;

		bool isSettingsVisible;

		#endregion

		#region Events
		internal event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;
		#endregion

		#region Public properties.
		/// <summary>
		/// Raises ChangeIsSettingsVisibleEvent with the new value after the property notification.
		/// Neither fires when the value is unchanged.
		/// </summary>
		public bool IsSettingsVisible
		{
			get { return isSettingsVisible; }
			set
			{
				if (isSettingsVisible != value)
				{
					isSettingsVisible = value;
					OnPropertyChanged("IsSettingsVisible");
					if (ChangeIsSettingsVisibleEvent != null)
					{
						ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(value));
					}
				}
			}
		}
		public SettingsViewModel SettingsViewModel
		{
			get;
			private set;
		}

		public SettingsView SettingsView
		{
			get;
			private set;
		}

		public bool IsFullLicence
		{
			get { return isFullLicence; }
			set
			{
				if (isFullLicence != value)
				{
					isFullLicence = value;
					OnPropertyChanged("IsFullLicence");
				}
			}
		}

		public Dictionary<ChannelViewModel, IChartSeriesViewModel> ChannelToSeriesRelations
		{
			get { return channelToSeriesRelations; }
			set
			{
				if (channelToSeriesRelations == value)
					return;

				channelToSeriesRelations = value;
				OnPropertyChanged("ChannelToSeriesRelations");
			}
		}
		public AllInOneItemViewModel AnalogViewModel
		{
			get { return analogViewModel; }
			set
			{
				if (analogViewModel == value)
					return;

				analogViewModel = value;
				OnPropertyChanged("AnalogViewModel");
			}
		}
		public AllInOneItemViewModel BinarViewModel
		{
			get { return binarViewModel; }
			set
			{
				if (binarViewModel == value)
					return;

				binarViewModel = value;
				OnPropertyChanged("BinarViewModel");
			}
		}

		public ContentControl MainPanel
		{
			get { return mainPanel; }
			set
			{
				if (mainPanel == value)
					return;

				mainPanel = value;
				OnPropertyChanged("MainPanel");
			}
		}

		public ContentControl SecondaryPanel
		{
			get { return secondaryPanel; }
			set
			{
				if (secondaryPanel == value)
					return;

				secondaryPanel = value;
				OnPropertyChanged("SecondaryPanel");
			}
		}

		public DisplayModel DisplayModel
		{
			get;
			private set;
		}
		#endregion

		public AllInOneViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel, SettingsViewModel aSettingsViewModel)
		{
			mainDispatcher = aMainDispatcher;
			DisplayModel = aDisplayModel;

			SettingsViewModel = aSettingsViewModel;
			SettingsView = new SettingsView();
			SettingsView.DataContext = SettingsViewModel;

			// Applying and closing the settings both just hide the settings view.
			SettingsViewModel.ApplySettingsEvent += delegate(object sender, EventArgs e) { IsSettingsVisible = false; };
			SettingsViewModel.CloseSettingsEvent += delegate(object sender, EventArgs e) { IsSettingsVisible = false; };

			//the view holds graphs, need to be reloaded if some settings changed
			analogViewModel = null;
			binarViewModel = null;

			isFullLicence = true;//initially considering license as a full licence

			// ReLoad builds the item view models, the channel map and the label provider, so the
			// object is usable once the constructor returns.
			ReLoad();
		}

		#region Public methods.
		/// <summary>
		/// The charts are disposed first because each is bound to the old item view models.
		/// ResetLayout then clears the references and counters, so the next UpdateLayout creates
		/// fresh charts on the new view models. Channels registered earlier must be added again
		/// through NewChannel.
		/// </summary>
		public void ReLoad()
		{
			ReleaseGraph();

			AnalogViewModel = new AllInOneItemViewModel(DisplayModel);
			BinarViewModel = new AllInOneItemViewModel(DisplayModel);

			ChannelToSeriesRelations = new Dictionary<ChannelViewModel, IChartSeriesViewModel>();

			BinarViewModel.BinLabelProvider = new BinarLabelProvider();

			ResetLayout();
		}

		/// <summary>
		/// A channel already in the map is ignored. Its series is created and recorded later on the
		/// dispatcher, so until that runs NewDataValue and RemoveChannel do not find the channel.
		/// </summary>
		public void NewChannel(ChannelViewModel channelViewModel)
		{
			if (!ChannelToSeriesRelations.ContainsKey(channelViewModel))
			{
				AllInOneItemViewModel itemViewModel;

				if (channelViewModel.IsBinar)
				{
					binarChannelsCounter++;
					itemViewModel = BinarViewModel;
				}
				else
				{
					itemViewModel = AnalogViewModel;
				}

				totalChannelsCounter++;

				mainDispatcher.BeginInvoke(new Action(
					delegate
					{
						IChartSeriesViewModel svm = itemViewModel.CreateNewLine(channelViewModel);

						ChannelToSeriesRelations.Add(channelViewModel, svm);
					}
				));

				// UpdateLayout waits on the dispatcher through Invoke, unlike the queued series
				// creation above.
				UpdateLayout();
			}
		}

		public void RemoveChannel(ChannelViewModel channelViewModel)
		{
			IChartSeriesViewModel svm;

			if (ChannelToSeriesRelations.TryGetValue(channelViewModel, out svm))
			{
				if (channelViewModel.IsBinar)
				{
					binarChannelsCounter--;
				}

				totalChannelsCounter--;

				mainDispatcher.BeginInvoke(new Action(
					delegate
					{
						if (channelViewModel.IsBinar)
						{
							BinarViewModel.RemoveLine(svm);
						}
						else
						{
							AnalogViewModel.RemoveLine(svm);
						}

						ChannelToSeriesRelations.Remove(channelViewModel);
					}
				));

				UpdateLayout();
			}
		}

		/// <summary>
		/// Only channels already in the map are drawn. ChannelCurrentMeasuredData is read when the
		/// queued action runs, not when this method is called.
		/// </summary>
		internal void NewDataValue(ChannelViewModel channelViewModel, bool aIsInterrupt)
		{
			IChartSeriesViewModel svm;

			if (ChannelToSeriesRelations.TryGetValue(channelViewModel, out svm))
			{
				mainDispatcher.BeginInvoke(new Action(
					delegate
					{
						if (channelViewModel.IsBinar)
						{
							BinarViewModel.AddActualData(svm, channelViewModel.ChannelCurrentMeasuredData, aIsInterrupt);
						}
						else
						{
							AnalogViewModel.AddActualData(svm, channelViewModel.ChannelCurrentMeasuredData, aIsInterrupt);
						}
					}
				));
			}
		}
		#endregion

		/// <summary>
		/// Chooses panels from the counters. With no binary channels, including no channels at all,
		/// the analog chart alone fills MainPanel; when every channel is binary, the binary chart
		/// alone does. Otherwise, say 3 channels with 1 binary, analog goes to MainPanel and binary
		/// to SecondaryPanel. Charts are created on first need and reused on later calls.
		/// </summary>
		internal void UpdateLayout()
		{
            mainDispatcher.Invoke(new Action(
				delegate
				{
					if (binarChannelsCounter == 0)
					{
						if (analogChart == null)
						{
							analogChart = new GraphAllInOneAnalogWrap();

							analogChart.DataContext = AnalogViewModel;
						}

						MainPanel = analogChart;
						SecondaryPanel = null;
					}
					else if (binarChannelsCounter == totalChannelsCounter)
					{
						if (binarChart == null)
						{
							binarChart = new GraphAllInOneBinarWrap();

							binarChart.DataContext = BinarViewModel;
						}

						MainPanel = binarChart;
						SecondaryPanel = null;
					}
					else
					{
						if (analogChart == null)
						{
							analogChart = new GraphAllInOneAnalogWrap();

							analogChart.DataContext = AnalogViewModel;
						}

						MainPanel = analogChart;

						if (binarChart == null)
						{
							binarChart = new GraphAllInOneBinarWrap();

							binarChart.DataContext = BinarViewModel;
						}

						SecondaryPanel = binarChart;
					}
				}
			));
		}

		/// <summary>
		/// Drops the chart references without disposing them; ReLoad disposes them first through
		/// ReleaseGraph.
		/// </summary>
		internal void ResetLayout()
		{
			analogChart = null;
			binarChart = null;

			binarChannelsCounter = 0;
			totalChannelsCounter = 0;
		}

		#region Private methods.

		/// <summary>
		/// Runs synchronously on the main dispatcher, disposing and clearing each chart that
		/// exists; with no charts it does nothing.
		/// </summary>
		void ReleaseGraph()
		{
			mainDispatcher.Invoke(new Action(
				delegate
				{
					if (analogChart != null)
					{
						analogChart.Dispose();
						analogChart = null;
					}

					if (binarChart != null)
					{
						binarChart.Dispose();
						binarChart = null;
					}
				}
			));
		}
		#endregion

		/// <summary>
		/// Gives both item view models the same range, skipping any that is null.
		/// </summary>
		public void RefreshRange(DateRange newRange)
		{
			if (AnalogViewModel != null)
			{
				AnalogViewModel.DisplayRange = newRange;
			}

			if (BinarViewModel != null)
			{
				BinarViewModel.DisplayRange = newRange;
			}
		}

		/// <summary>
		/// Disposes the charts through ReleaseGraph, so the call blocks until the main dispatcher
		/// has run it.
		/// </summary>
		public void Dispose()
		{
			ReleaseGraph();
		}
	}
}
