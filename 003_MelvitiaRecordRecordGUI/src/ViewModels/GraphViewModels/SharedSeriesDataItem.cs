/*
 * Carries the data behind one graph series: the main data series, optional min and max series, an
 * alarm palette provider, and a binary flag with the text for each state. Settable properties
 * notify only when the new value differs. LastDataPoint is a plain mutable pair that starts as
 * DateTime.MinValue and NaN.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
  using Abt.Controls.SciChart.Model.DataSeries;
  using Melvitia.Turtle.ControlLibrary.Graphs;
  using Melvitia.GUICompoment.MVVMCommon;
  using System;

  public class SharedSeriesDataItem : ViewModelBase
  {
    #region Public properties

    /// <summary>
    /// Unit and QuantityDecs are plain auto-properties, so bindings are not told when they change.
    /// </summary>
    public string Unit { get; set; }
    public byte? QuantityDecs { get; set; }

    public IDataSeries Data
    {
      get
      {
        return this.data;
      }
      set
      {
        // The check compares the series object by reference, so assigning the same instance raises
        // no notification.
        if (data == value)
        {
          return;
        }

        data = value;
        OnPropertyChanged("Data");
      }
    }

    public AlarmPaletteProvider AlarmProvider
    {
      get
      {
        return this.alarmProvider;
      }
      set
      {
        if (alarmProvider == value)
        {
          return;
        }

        alarmProvider = value;
        OnPropertyChanged("AlarmProvider");
      }
    }

    public bool IsBinar
    {
      get { return this.isBinar; }
      set
      {
        if (isBinar == value)
        {
          return;
        }

        this.isBinar = value;
        OnPropertyChanged("IsBinar");
      }
    }

    /// <summary>
    /// Derived on every read: true once either DataMin or DataMax holds at least one point; no
    /// change notification is raised for it, so points appended later are not announced.
    /// </summary>
    public bool IsAvgMinMax
    {
      get
      {
        return DataMin.Count > 0 || DataMax.Count > 0;
      }
    }

    public string BinarStateTrueDescription
    {
      get
      {
        return binarStateTrueDescription;
      }
      set
      {
        if (binarStateTrueDescription == value)
        {
          return;
        }
        binarStateTrueDescription = value;
        OnPropertyChanged("BinarStateTrueDescription");
      }
    }

    public string BinarStateFalseDescription
    {
      get
      {
        return binarStateFalseDescription;
      }
      set
      {
        if (binarStateFalseDescription == value)
        {
          return;
        }
        binarStateFalseDescription = value;
        OnPropertyChanged("BinarStateFalseDescription");
      }
    }
    #endregion Public properties

    #region Private variables

    private IDataSeries data;

    /// <summary>
    /// Public fields that start as empty time-keyed series, so IsAvgMinMax is false until points
    /// are appended to one of them.
    /// </summary>
    public IDataSeries DataMin = new XyDataSeries<DateTime, double>();

    public IDataSeries DataMax = new XyDataSeries<DateTime, double>();

    private AlarmPaletteProvider alarmProvider;

    private bool isBinar;

    private string binarStateTrueDescription;

    private string binarStateFalseDescription;

    #endregion Private variables

    #region Constructors

    /// <summary>
    /// Fields are set directly instead of through the properties, so construction raises no
    /// notifications; both descriptions start empty.
    /// </summary>
    public SharedSeriesDataItem()
    {
      this.data = null;
      this.alarmProvider = null;
      this.binarStateTrueDescription = "";
      this.binarStateFalseDescription = "";
      this.isBinar = false;
    }

    public SharedSeriesDataItem(IDataSeries aData, AlarmPaletteProvider aAlarmProvider, bool aIsBinar)
    {
      this.data = aData;
      this.alarmProvider = aAlarmProvider;
      this.binarStateTrueDescription = "";
      this.binarStateFalseDescription = "";
      this.isBinar = aIsBinar;
    }

    #endregion Constructors
  }

  public class LastDataPoint
  {
    public DateTime Time { get; set; }
    public double Value { get; set; }

    public LastDataPoint()
    {
      Time = DateTime.MinValue;
      Value = double.NaN;
    }

    public LastDataPoint(DateTime time, double value)
    {
      Time = time;
      Value = value;
    }

    public void Update(DateTime time, double value)
    {
      Time = time;
      Value = value;
    }
  }
}
