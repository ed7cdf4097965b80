namespace Melvitia.Record.RecordGUI.ViewModels
{
  using System;
  using System.Collections.ObjectModel;
  using System.Linq;
  using Melvitia.Record.RecordGUI.Models;
  using Melvitia.Record.RecordDataTypes.DataGridModels;
  using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
  using Melvitia.GUICompoment.MVVMCommon;

  public class FilterViewModel : ViewModelBase
  {
    #region Properties
    public RecordModel RecordData { get; private set; }

    internal ApplyFilterDelegate ApplyFilterDel;

    /// <summary>
    /// Filter parameter.
    /// </summary>
    public AlarmsFilterModel Alarms { get; private set; }

    /// <summary>
    /// Gets or sets whether is filter panel visible.
    /// </summary>
    public bool IsVisible
    {
      get
      {
        return isVisible;
      }
      set
      {
        isVisible = value;
        OnPropertyChanged("IsVisible");
      }
    }

    /// <summary>
    /// Gets or sets whether filter is computing actual.
    /// </summary>
    public bool IsFiltering
    {
      get
      {
        return isFiltering;
      }
      set
      {
        isFiltering = value;
        OnPropertyChanged("IsFiltering");
      }
    }

    /// <summary>
    /// Gets or sets whether is filter active.
    /// </summary>
    public bool IsEnabledClearFilter
    {
      get
      {
        return isEnabledClearFilter;
      }
      set
      {
        isEnabledClearFilter = value;
        OnPropertyChanged("IsEnabledClearFilter");
      }
    }

    /// <summary>
    /// Gets or sets whether is apply button enable.
    /// </summary>
    public bool IsEnabledApplyFilter
    {
      get
      {
        return isEnabledApplyFilter;
      }
      set
      {
        isEnabledApplyFilter = value;
        OnPropertyChanged("IsEnabledApplyFilter");
      }
    }

    /// <summary>
    /// Gets or sets whether shoud show all channels.
    /// </summary>
    public bool IsAllChannels
    {
      get
      {
        return isAllChannels;
      }
      set
      {
        isAllChannels = value;
        OnPropertyChanged("IsAllChannels");
      }
    }

    /// <summary>
    /// Gets or sets date part of time filter.
    /// </summary>
    public DateTime StartDate
    {
      get
      {
        return startDate;
      }
      set
      {
        startDate = value;
        OnPropertyChanged("StartDate");
        IsEnabledApplyFilter = true;
      }
    }

    /// <summary>
    /// Gets or sets date part of time filter.
    /// </summary>
    public DateTime EndDate
    {
      get
      {
        return endDate;
      }
      set
      {
        endDate = value;
        OnPropertyChanged("EndDate");
        IsEnabledApplyFilter = true;
      }
    }


    /// <summary>
    /// Gets or sets time part of time filter.
    /// </summary>
    public TimeSpan StartTime
    {
      get
      {
        return startTime;
      }
      set
      {
        startTime = value;
        OnPropertyChanged("StartTime");
        IsEnabledApplyFilter = true;
      }
    }

    /// <summary>
    /// Gets or sets time part of time filter.
    /// </summary>
    public TimeSpan EndTime
    {
      get
      {
        return endTime.Add(new TimeSpan(0, 0, 0, 0, 999)); // plus 999 ms
      }
      set
      {
        endTime = value;
        OnPropertyChanged("EndTime");
        IsEnabledApplyFilter = true;
      }
    }

    /// <summary>
    /// Gets minimum date selectable by user.
    /// </summary>
    public DateTime StartRangeDate { get; private set; }

    /// <summary>
    /// Gets maximum date selectable by user.
    /// </summary>
    public DateTime EndRangeDate { get; private set; }

    /// <summary>
    /// Gets or sets filter of channels to show.
    /// </summary>
    public ObservableCollection<ChannelFilterModel> Channels
    {
      get
      {
        return channels;
      }
      set
      {
        channels = value;
        OnPropertyChanged("Channels");
      }
    }

    #endregion
    #region Variables

    /// <summary>
    /// Time filter date part bindor property.
    /// </summary>
    private DateTime startDate;

    /// <summary>
    /// Time filter date part bindor property.
    /// </summary>
    private DateTime endDate;

    /// <summary>
    /// Time filter time part bindor property.
    /// </summary>
    private TimeSpan startTime;

    /// <summary>
    /// Time filter time part bindor property.
    /// </summary>
    private TimeSpan endTime;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private bool isFiltering;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private bool isEnabledClearFilter;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private bool isEnabledApplyFilter;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private bool isVisible;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private bool isAllChannels;

    /// <summary>
    /// Backup variable.
    /// </summary>
    private ObservableCollection<ChannelFilterModel> channels;
    #endregion
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="aRecordData">Record data reference.</param>
    public FilterViewModel(RecordModel aRecordData)
    {
      RecordData = aRecordData;
      Alarms = new AlarmsFilterModel();
      Alarms.PropertyChanged += (sender, e) =>
        {
          IsEnabledApplyFilter = true;
        };

      // prepare start and end date
      StartRangeDate = new DateTime(RecordData.RecordData.MinDateTime.Year, RecordData.RecordData.MinDateTime.Month, RecordData.RecordData.MinDateTime.Day);
      EndRangeDate = new DateTime(RecordData.RecordData.MaxDateTime.Year, RecordData.RecordData.MaxDateTime.Month, RecordData.RecordData.MaxDateTime.Day);
      SetMinDateTime();
      SetMaxDateTime();

      IsFiltering = false;
      IsVisible = true;
      IsEnabledApplyFilter = false;
      IsAllChannels = true;

      channels = new ObservableCollection<ChannelFilterModel>();
      foreach (ColumnDataGrid col in RecordData.PreparedRecordData.Header.Device.Columns)
      {
        if (!(col is DateTimeColumn))
        {
          ChannelFilterModel newItem = new ChannelFilterModel(col as Channel);
          if (col is SpecialChannel)
          {
            newItem.IsSelected = !aRecordData.IsFullVersion;
            IsAllChannels = newItem.IsSelected;
          }
          channels.Add(newItem);
          newItem.PropertyChanged += (sender, e) =>
            {
              IsEnabledApplyFilter = true;
            };
        }
      }

      setEnabledClearFilter();
      initCommands();
    }
    #endregion
    #region Command properties
    /// <summary>
    /// Applies filter button command.
    /// </summary>
    public RelayCommand ApplyFilterCommand { get; private set; }

    /// <summary>
    /// Sets minimum date and time button command.
    /// </summary>
    public RelayCommand SetMinDateCommand { get; private set; }

    /// <summary>
    /// Sets maximum date and time button command.
    /// </summary>
    public RelayCommand SetMaxDateCommand { get; private set; }

    /// <summary>
    /// Clear filter button command.
    /// </summary>
    public RelayCommand ClearFilterCommand { get; private set; }

    /// <summary>
    /// Hides or shows all channels.
    /// </summary>
    public RelayCommand HideShowAllChannelsCommand { get; private set; }

    #endregion
    #region Private methods
    /// <summary>
    /// Initialize relay commands.
    /// </summary>
    private void initCommands()
    {
      ApplyFilterCommand = new RelayCommand(o => ApplyFilter());

      SetMinDateCommand = new RelayCommand(o => SetMinDateTime());

      SetMaxDateCommand = new RelayCommand(o => SetMaxDateTime());

      ClearFilterCommand = new RelayCommand(o => ClearFilter());

      HideShowAllChannelsCommand = new RelayCommand(o =>
        {
          IsAllChannels = !IsAllChannels;
          foreach (ChannelFilterModel item in channels)
          {
            item.IsSelected = IsAllChannels;
          }
        });
    }

    /// <summary>
    /// Set if is filter empty.
    /// </summary>
    private void setEnabledClearFilter()
    {
      if (RecordData.PreparedRecordData == null)
      {
        IsEnabledClearFilter = true;
      }
      else
      {
        bool _status;
        if ((long)(RecordData.FilteredRecordData.MinDateTime - RecordData.RecordData.MinDateTime).TotalSeconds != 0
          ||
          (long)(RecordData.FilteredRecordData.MaxDateTime - RecordData.RecordData.MaxDateTime).TotalSeconds != 0)
        {
          _status = true;
        }
        else
        {
          _status = false;
        }

        foreach (ChannelFilterModel item in channels)
        {
          _status |= !item.IsSelected;
        }

        _status |= Alarms.IsAlarmChanged;

        IsEnabledClearFilter = _status;
      }
    }

    /// <summary>
    /// Computes and switches to new request records.
    /// </summary>
    public void ApplyFilter()
    {
      IsFiltering = true;
      System.ComponentModel.BackgroundWorker applyFilterWorker = new System.ComponentModel.BackgroundWorker();
      applyFilterWorker.DoWork += applyFilterWorker_DoWork;
      applyFilterWorker.RunWorkerCompleted += applyFilterWorker_RunWorkerCompleted;

      applyFilterWorker.RunWorkerAsync();
    }

    /// <summary>
    /// Computing run worker completed.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void applyFilterWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      setEnabledClearFilter();
      IsFiltering = false;
      if (!e.Cancelled && e.Error == null)
      {
        IsEnabledApplyFilter = false;
      }
    }

    /// <summary>
    /// Computing run worker work.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void applyFilterWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      DateTime _minDate = startDate.Add(startTime);
      DateTime _maxDate = endDate.Add(EndTime);

      bool _isEnabled = (long)(_minDate - RecordData.RecordData.MinDateTime).TotalSeconds != 0
        || (long)(_maxDate - RecordData.RecordData.MaxDateTime).TotalSeconds != 0;

      DateTimeFilterModel _newDateTimeFilter = new DateTimeFilterModel(_minDate, _maxDate, _isEnabled);

      if (ApplyFilterDel != null)
      {
        ApplyFilterDel(new FilterModel(_newDateTimeFilter, channels.ToList(), Alarms));
      }
    }

    /// <summary>
    /// Set interval borders to min values.
    /// </summary>
    public void SetMinDateTime()
    {
      StartDate = new DateTime(RecordData.RecordData.MinDateTime.Year, RecordData.RecordData.MinDateTime.Month, RecordData.RecordData.MinDateTime.Day);
      StartTime = new TimeSpan(RecordData.RecordData.MinDateTime.Hour, RecordData.RecordData.MinDateTime.Minute, RecordData.RecordData.MinDateTime.Second);
    }

    /// <summary>
    /// Set interval borders to max values.
    /// </summary>
    public void SetMaxDateTime()
    {
      EndDate = new DateTime(RecordData.RecordData.MaxDateTime.Year, RecordData.RecordData.MaxDateTime.Month, RecordData.RecordData.MaxDateTime.Day);
      EndTime = new TimeSpan(RecordData.RecordData.MaxDateTime.Hour, RecordData.RecordData.MaxDateTime.Minute, RecordData.RecordData.MaxDateTime.Second);
    }

    /// <summary>
    /// Sets filter to default values.
    /// </summary>
    public void ClearFilter()
    {
      SetMinDateTime();
      SetMaxDateTime();
      foreach (ChannelFilterModel item in channels)
      {
        item.IsSelected = true;
      }      
      IsAllChannels = true;
      Alarms.IsAlarmChanged = false;
      ApplyFilter();
    }


    #endregion

  }
}
