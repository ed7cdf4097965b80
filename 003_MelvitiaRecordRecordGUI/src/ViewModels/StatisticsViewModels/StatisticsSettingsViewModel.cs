/*
 * Backs the statistics settings panel. Edits go into a private StatisticsSettingsModel that starts
 * at defaults; Apply copies those values into a new model on the owning StatisticsViewModel,
 * recomputes its statistics and hides the panel, while Cancel only hides the panel.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
  using Melvitia.GUICompoment.MVVMCommon;

  public class StatisticsSettingsViewModel : ViewModelBase
  {
    #region Properties

    public double MKTActivationEnergy {
      get
      {
        return statisticsSettingsModel.MKTActivationEnergy;
      }
      set
      {
        statisticsSettingsModel.MKTActivationEnergy = value;
        OnPropertyChanged("MKTActivationEnergy");
      }
    }

    public bool MKTMeasInFahrenheit
    {
      get
      {
        return statisticsSettingsModel.MKTMeasInFahrenheit;
      }
      set
      {
        statisticsSettingsModel.MKTMeasInFahrenheit = value;
        OnPropertyChanged("MKTMeasInFahrenheit");
      }
    }

    #endregion Properties

    #region Variables

    /// <summary>
    /// Separate from the owner's model, so edits have no effect until Apply; after Cancel the
    /// edited values remain here and reappear if this same instance is shown again.
    /// </summary>
    private StatisticsSettingsModel statisticsSettingsModel;

    private StatisticsViewModel statisticsViewModel;

    #endregion Variables

    public StatisticsSettingsViewModel(StatisticsViewModel statisticsViewModel)
    {
      this.statisticsViewModel = statisticsViewModel;
      statisticsSettingsModel = new StatisticsSettingsModel();
      
      initCommands();
    }

    #region Methods

    private void initCommands()
    {
      ApplyCommand = new RelayCommand(o =>
      {
        // A fresh copy is assigned so later edits in this panel do not change the model used by
        // the owner's calculations; Load then runs on the thread executing the command.
        statisticsViewModel.StatisticsSettingsModel = new StatisticsSettingsModel(statisticsSettingsModel.MKTActivationEnergy, statisticsSettingsModel.MKTMeasInFahrenheit);
        statisticsViewModel.Load();
        statisticsViewModel.IsSettingsVisible = false;
      });

      CancelCommand = new RelayCommand(o =>
      {
        statisticsViewModel.IsSettingsVisible = false;
      });
    }

    #endregion Methods

    #region Command properties

    /// <summary>
    /// Set filter, compute statistics, and close panel.
    /// </summary>
    public RelayCommand ApplyCommand { get; private set; }

    /// <summary>
    /// Close panel.
    /// </summary>
    public RelayCommand CancelCommand { get; private set; }

    #endregion Command properties

  }
}
