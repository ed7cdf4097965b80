using System;
using System.Collections.ObjectModel;
using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// Desktops with their buttons, the tools of the selected desktop and a dialog shown over them.
    /// </summary>
    public class DesktopAndPanelViewModel : ViewModelBase, IDisposable
    {
        #region Nested types

        /// <summary>
        /// Data of the change of the selected desktop.
        /// </summary>
        public class SelectedDesktopEventArgs : EventArgs
        {
            private readonly DesktopItem selectedDesktop;

            /// <summary>
            /// Initializes a new instance of the <see cref="SelectedDesktopEventArgs" /> class.
            /// </summary>
            /// <param name="aSelectedDesktop">The newly selected desktop.</param>
            public SelectedDesktopEventArgs(DesktopItem aSelectedDesktop)
            {
                selectedDesktop = aSelectedDesktop;
            }

            /// <summary>
            /// Gets the newly selected desktop.
            /// </summary>
            public DesktopItem SelectedDesktop
            {
                get { return selectedDesktop; }
            }
        }

        #endregion Nested types

        #region Fields

        private readonly ObservableCollection<DesktopItem> destops;
        private DesktopItem selectedDeskop;
        private object dialogContent;
        private bool isDialogVisible;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DesktopAndPanelViewModel" /> class.
        /// </summary>
        public DesktopAndPanelViewModel()
        {
            destops = new ObservableCollection<DesktopItem>();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised when a desktop gets selected.
        /// </summary>
        public event EventHandler<SelectedDesktopEventArgs> ChangeSelectedDesktopEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the desktops.
        /// </summary>
        public ObservableCollection<DesktopItem> Destops
        {
            get { return destops; }
        }

        /// <summary>
        /// Gets or sets the selected desktop, whose content and tools are shown.
        /// </summary>
        public DesktopItem SelectedDeskop
        {
            get { return selectedDeskop; }
            set
            {
                selectedDeskop = value;
                OnPropertyChanged("SelectedDeskop");
                if (value != null && ChangeSelectedDesktopEvent != null)
                {
                    ChangeSelectedDesktopEvent(this, new SelectedDesktopEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the content of the dialog shown over the desktop.
        /// </summary>
        public object DialogContent
        {
            get { return dialogContent; }
            set
            {
                dialogContent = value;
                OnPropertyChanged("DialogContent");
            }
        }

        /// <summary>
        /// Gets or sets whether the dialog is shown.
        /// </summary>
        public bool IsDialogVisible
        {
            get { return isDialogVisible; }
            set
            {
                isDialogVisible = value;
                OnPropertyChanged("IsDialogVisible");
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Adds a desktop; the first desktop added gets selected.
        /// </summary>
        /// <param name="desktop">Desktop to add.</param>
        public void AddDesktop(DesktopItem desktop)
        {
            destops.Add(desktop);
            if (selectedDeskop == null)
            {
                SelectedDeskop = desktop;
            }
        }

        /// <summary>
        /// Releases the desktops, the dialog and the event handlers.
        /// </summary>
        public void Dispose()
        {
            ChangeSelectedDesktopEvent = null;
            selectedDeskop = null;
            dialogContent = null;
            destops.Clear();
        }

        #endregion Public methods
    }
}
