/*
 * Lets a help view close itself: the close command calls whatever handler is stored in
 * OnCloseHelp, passing this view model as sender.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
  using System;
  using Melvitia.GUICompoment.MVVMCommon;

  public class AllInOneHelpViewModel : ViewModelBase
  {
    #region Properties

    /// <summary>
    /// A settable delegate property rather than an event, so assigning replaces any earlier handler
    /// instead of adding to it; assigning the same handler again raises no notification.
    /// </summary>
    public EventHandler OnCloseHelp
    {
      get { return onCloseHelp; }
      set
      {
        if (onCloseHelp == value)
        {
          return;
        }

        onCloseHelp = value;
        OnPropertyChanged("OnCloseHelp");
      }
    }

    #endregion Properties

    #region Variables

    EventHandler onCloseHelp;

    #endregion Variables

    public AllInOneHelpViewModel()
    {
      onCloseHelp = null;
      InitializeCommands();
    }

    #region Methods

    private void InitializeCommands()
    {
      CloseHelpCommand = new RelayCommand(o =>
       {
         // With no handler assigned the command does nothing.
         if (OnCloseHelp != null)
         {
           OnCloseHelp(this, new EventArgs());
         }
       });
    }

    public RelayCommand CloseHelpCommand { get; private set; }

    #endregion Methods
  }
}
