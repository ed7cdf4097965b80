/*
 * Base for the display view models: it holds the main-thread dispatcher, the shared display model
 * and the shared graph view model passed in by the subclass constructors. It leaves disposal to
 * each subclass.
 */
using Melvitia.Configuration.Types;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Display.Views;
using Melvitia.VisionDataModel;

namespace Melvitia.Display.ViewModels
{
    public abstract class SharedPropertiesViewModel : ViewModelBase, IDisposable
    {
        public Models.DisplayModel DisplayModel { get; protected set; }
        /// <summary>
        /// Dispatcher of the UI thread. GeneralViewModel uses it to create and add device view
        /// models on that thread.
        /// </summary>
        protected Dispatcher mainDispatcher;
        public Graphs.GraphViewModel GraphViewModel { get; protected set; }

        public SharedPropertiesViewModel(Dispatcher aMainDispatcher, Models.DisplayModel aDisplayModel, GraphViewModel aGraphViewModel)
        {
            this.mainDispatcher = aMainDispatcher;
            this.DisplayModel = aDisplayModel;
            this.GraphViewModel = aGraphViewModel;
        }

        public abstract void Dispose();
    }
}
