/*
 * Computes per-channel statistics of the filtered record data for display. Load walks the header's
 * columns and, for each analog or binary channel, scans every row to build an
 * AnalogStatisticsChannel or BinaryStatisticsChannel. The computation runs on the calling thread,
 * while creating, clearing and filling the bound collections is posted to the main dispatcher.
 * StatisticsSettingsModel supplies the mean kinetic temperature parameters;
 * StatisticsSettingsViewModel replaces it and calls Load again.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
  using System;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows.Threading;
  using Melvitia.GUICompoment.MVVMCommon;
  using Melvitia.Record.RecordGUI.Models;
  using Melvitia.Record.RecordDataTypes;
  using Melvitia.Record.RecordDataTypes.DataGridModels;
  using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
  using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
  using Melvitia.Turtle.ControlLibrary.EventHandlers;
  using Melvitia.Utils.ConvertUtils;
  using Melvitia.Record.RecordGUI.Views.StatisticsViews;

  public class StatisticsViewModel : ViewModelBase, IDisposable
  {
    #region Properties

    public RecordModel RecordData { get; private set; }

    public FilterViewModel FilterViewModel { get; protected set; }

    public event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;

    /// <summary>
    /// Raises both PropertyChanged and ChangeIsSettingsVisibleEvent, and only on an actual change;
    /// the constructor's false assignment therefore raises nothing, as the field already starts
    /// false.
    /// </summary>
    public bool IsSettingsVisible
    {
      get { return isSettingsVisible; }
      set
      {
        if (isSettingsVisible == value)
        {
          return;
        }

        isSettingsVisible = value;
        OnPropertyChanged("IsSettingsVisible");
        if (ChangeIsSettingsVisibleEvent != null)
        {
          ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(value));
        }
      }
    }

    public StatisticsSettingsModel StatisticsSettingsModel { get; set; }

    public StatisticsSettingsView SettingsPanel { get; private set; }

    public ObservableCollection<AnalogStatisticsChannel> AnalogChannels
    {
      get { return analogChannels; }
    }

    public ObservableCollection<BinaryStatisticsChannel> BinaryChannels
    {
      get { return binaryChannels; }
    }

    public bool IsAnalog { get; protected set; }

    public bool IsBinary { get; protected set; }

    #endregion Properties

    #region Variables

    private Dispatcher mainDispatcher;

    private ObservableCollection<AnalogStatisticsChannel> analogChannels;

    private ObservableCollection<BinaryStatisticsChannel> binaryChannels;

    private bool isSettingsVisible;

    #endregion Variables

    public StatisticsViewModel(RecordModel aRecordData, FilterViewModel filterViewModel, Dispatcher mainDispatcher)
    {
      this.mainDispatcher = mainDispatcher;
      RecordData = aRecordData;

      StatisticsSettingsModel = new StatisticsSettingsModel();
      StatisticsSettingsViewModel statisticsSettingsViewModel = new StatisticsSettingsViewModel(this);
      // The settings view and both collections are created on the main dispatcher's thread; Load
      // posts its clear and add actions to the same dispatcher afterwards, so they run once the
      // collections exist, as BeginInvoke calls at one priority run in posting order.
      this.mainDispatcher.BeginInvoke(new Action(() =>
        {
          SettingsPanel = new StatisticsSettingsView { DataContext = statisticsSettingsViewModel };

          analogChannels = new ObservableCollection<AnalogStatisticsChannel>();
          binaryChannels = new ObservableCollection<BinaryStatisticsChannel>();
        }));

      IsSettingsVisible = false;

      FilterViewModel = filterViewModel;

      // compute statistics
      Load();
    }

    /// <summary>
    /// Each call rebuilds both lists from RecordData.FilteredRecordData using the current
    /// StatisticsSettingsModel.
    /// </summary>
    public void Load()
    {
      // clear old data
      mainDispatcher.BeginInvoke(new Action(() =>
        {
          analogChannels.Clear();
          binaryChannels.Clear();
        }));

      Header _header = RecordData.FilteredRecordData.Header;
      IsAnalog = false;
      IsBinary = false;

      for (int colIdx = 0; colIdx < _header.CountColumns; colIdx++)
      {
        if (_header.Device.Columns[colIdx] is Channel)
        {
          if (_header.Device.Columns[colIdx] is AnalogChannel)
          {
            // analog channel
            AnalogStatisticsChannel analogChannel = ComputeAnalogChannel(colIdx, RecordData.FilteredRecordData);
            mainDispatcher.BeginInvoke(new Action(() =>
              {
                analogChannels.Add(analogChannel);
              }));
            IsAnalog = true;
          }
          else if (_header.Device.Columns[colIdx] is BinaryChannel)
          {
            // binary channel
            BinaryStatisticsChannel binaryChannel = ComputeBinaryChannel(colIdx, RecordData.FilteredRecordData);
            mainDispatcher.BeginInvoke(new Action(() =>
              {
                binaryChannels.Add(binaryChannel);
              }));
            IsBinary = true;
          }
        }
      }

      // These notifications fire on the calling thread, possibly before the posted adds have run;
      // IsAnalog and IsBinary are already final here.
      OnPropertyChanged("AnalogChannels");
      OnPropertyChanged("BinaryChannels");
      OnPropertyChanged("IsAnalog");
      OnPropertyChanged("IsBinary");
    }

    #region Private methods

    /// <summary>
    /// Compute channel from record data.
    /// </summary>
    /// <param name="colIdx">Index of column.</param>
    /// <param name="data">The record data.</param>
    /// <returns>Return fitting channel.</returns>
    private BinaryStatisticsChannel ComputeBinaryChannel(int colIdx, CommonModel data)
    {
      // For each binary sample the time since the previous one goes to the invalid total if the
      // sample is interrupted, otherwise to the total of the previous state, and a change of state
      // counts one occurrence of the new state. Example: true at 0 s, true at 10 s, false at 20 s
      // gives 20 s true, 0 s false, timesTrue 1, timesFalse 1.
      BinaryChannel column = data.Header.Device.Columns[colIdx] as BinaryChannel;

      // computing numbers
      bool previousBinarySampleState = false;
      // True only until the first binary sample, which has no previous timestamp: it adds no time
      // and counts one occurrence of its own state.
      bool track = true;

      // statistic items
      DateTime previousTimeStamp = DateTime.MinValue;
      TimeSpan timeTrue = TimeSpan.Zero;
      TimeSpan timeFalse = TimeSpan.Zero;
      TimeSpan timeInvalid = TimeSpan.Zero;

      ushort timesTrue = 0;
      ushort timesFalse = 0;
      ushort timesInvalid = 0;

      // computing cycle
      foreach (object[] cells in data.Data)
      {
        if (colIdx < cells.Count())
        {
          Sample _sample = cells[colIdx] as Sample;
          if (_sample != null)
          {
            if (_sample is BinarySample)
            {
              // The row's timestamp is read from the first cell as a DateTimeCell.
              DateTime _currentTimeStamp = (cells[0] as DateTimeCell).DateTime;

              BinarySample _binarySample = _sample as BinarySample;

              if (!track)
              {
                // Each interrupted sample counts once, even several in a row; its State still
                // becomes the previous state below.
                if (_binarySample.Interrupt)
                {
                  timeInvalid = timeInvalid.Add(_currentTimeStamp - previousTimeStamp);
                  ++timesInvalid;
                }
                else
                {
                  if (previousBinarySampleState)
                  {
                    timeTrue = timeTrue.Add(_currentTimeStamp - previousTimeStamp);
                  }
                  else
                  {
                    timeFalse = timeFalse.Add(_currentTimeStamp - previousTimeStamp);
                  }

                  if (_binarySample.State != previousBinarySampleState)
                  {
                    if (_binarySample.State)
                    {
                      ++timesTrue;
                    }
                    else
                    {
                      ++timesFalse;
                    }
                  }
                }
              }
              else
              {
                if (_binarySample.State)
                {
                  ++timesTrue;
                }
                else
                {
                  ++timesFalse;
                }
              }

              previousTimeStamp = _currentTimeStamp;
              previousBinarySampleState = _binarySample.State;
              track = false;
            }
          }
        }
      }

      // Because every later interval lands in exactly one total, the three times add up to the
      // span between the first and last binary sample.
      BinaryStatisticsChannel newChannel = new BinaryStatisticsChannel(column.Description + " " + column.SignalName, column.StateHTitle, column.StateLTitle, timeTrue, timeFalse, timeInvalid, timesTrue, timesFalse, timesInvalid);

      return newChannel;
    }

    /// <summary>
    /// Compute channel from record data.
    /// </summary>
    /// <param name="colIdx">Index of column.</param>
    /// <param name="data">The record data.</param>
    /// <returns>Return fitting channel.</returns>
    private AnalogStatisticsChannel ComputeAnalogChannel(int colIdx, CommonModel data)
    {
      // Single pass over the rows: every analog sample counts toward the total, but only samples
      // with state Ok update min, max, the running mean, the MKT mean and the sum of squares; any
      // other state sets isInvalid. Rows lacking the column or holding another cell type are
      // skipped.
      AnalogChannel col = data.Header.Device.Columns[colIdx] as AnalogChannel;

      // computing numbers
      uint countTotal = 0;
      uint countGood = 0;

      // Start at opposite extremes so the first good value replaces both; with no good value they
      // keep these values and isAllInvalid stays true.
      double minVal = double.MaxValue;
      double maxVal = double.MinValue;

      double avgValue = 0;
      double mktValue = 0;
      double std = 0;

      bool isInvalid = false;
      bool isAllInvalid = true;
      DateTime bufferTimeStamp = DateTime.MinValue;
      TimeSpan sampleInterval = TimeSpan.MinValue;
      bool isSampleIntervalChanged = false;
      bool isFirstRecord = true;
      bool isFirstSampleInterval = true;

      // computing cycle
      foreach (object[] cells in data.Data)
      {
        // Precaution.
        if (colIdx >= cells.Count())
        {
          continue;
        }

        Sample cell = cells[colIdx] as Sample;
        if (cell == null)
        {
          continue;
        }

        if (!(cell is AnalogSample))
        {
          continue;
        }

        // computing of constant sample interval
        if (!isSampleIntervalChanged)
        {
          // Each gap between consecutive analog samples is compared with the previous gap; once
          // two differ, isSampleIntervalChanged stays true and this block is skipped. Example:
          // stamps at 0, 60, 120 and 150 s give gaps 60, 60, 30, so the flag is set at the fourth
          // sample.
          DateTime actualTimeStamp = (cells[0] as DateTimeCell).DateTime;
          if (!isFirstRecord)
          {
            TimeSpan actualSampleInterval = actualTimeStamp - bufferTimeStamp;

            if (!isFirstSampleInterval)
            {
              isSampleIntervalChanged = !(sampleInterval.TotalSeconds == actualSampleInterval.TotalSeconds);
            }
            sampleInterval = actualSampleInterval;
            isFirstSampleInterval = false;
          }

          bufferTimeStamp = actualTimeStamp;
          isFirstRecord = false;
        }

        AnalogSample analogSample = cell as AnalogSample;

        //increment total count
        ++countTotal;

        if (analogSample.Value.State == FloatStateEnum.Ok)
        {
          // The mean is updated incrementally as avg + (x − avg) / n, so values 10 then 20 give
          // 10, then 15.
          ++countGood;

          // at least one good value
          isAllInvalid = false;

          // find minimum
          if (analogSample.Value.Value < minVal)
          {
            minVal = analogSample.Value.Value;
          }

          // find maximum
          if (analogSample.Value.Value > maxVal)
          {
            maxVal = analogSample.Value.Value;
          }

          // avrage time series value
          avgValue = (analogSample.Value.Value - avgValue) / countGood + avgValue;

          // mkt
          ComputeMKT(analogSample.Value.Value, countGood, ref mktValue);

          // std after computation
          ComputeStd(analogSample.Value.Value, countGood, ref std);
        }
        else
        {
          isInvalid = true;
        }
      }

      // std after 'for' cycle
      std = Math.Pow((std / countGood - Math.Pow(avgValue, 2)), 0.5);

      // mkt code after 'for' cycle
      mktValue = -1 * StatisticsSettingsModel.MKTActivationEnergy / StatisticsSettingsModel.MKTGasConstant / Math.Log(mktValue);
      // mktValue has just been turned from the mean of the exponential terms into kelvin via −E/R
      // / ln(mean); it is now shifted to Celsius and, when configured, converted to Fahrenheit,
      // the unit the inputs were read in. Example: a constant 25 °C gives mean exp(−E/(R·298.15)),
      // which maps back to 298.15 K and then 25.
      if (StatisticsSettingsModel.MKTMeasInFahrenheit)
      {
        mktValue = ConvertTemp.ConvertCelsiusToFahrenheit(mktValue - StatisticsSettingsModel.CelsiusToKelvinShift);
      }
      else 
      {
        mktValue = mktValue - StatisticsSettingsModel.CelsiusToKelvinShift;
      }

      AnalogStatisticsChannel channel = new AnalogStatisticsChannel(
        col.Description + " " + col.QuantityName + " " + col.QuantityUnit, col.QuantityDecs,
        isInvalid, isAllInvalid, isSampleIntervalChanged, countGood, minVal, 
        maxVal, avgValue, mktValue, std);
      return channel;
    }

    /// <summary>
    /// Compute mean kinetic temperature.
    /// </summary>
    /// <param name="newValue">New value computing in actual cycle.</param>
    /// <param name="count">Total count of good value.</param>
    /// <param name="mkt">Mean kinetic temperature inputing parameter.</param>
    private void ComputeMKT(float newValue, uint count, ref double mkt)
    {
      // Converts the value to kelvin (from Fahrenheit first when configured), turns it into
      // exp(−E/(R·T)) and folds that into a running mean like the average; values at or below
      // absolute zero contribute 0 instead.
      double currentValue;

      if (StatisticsSettingsModel.MKTMeasInFahrenheit)
      {
        currentValue = ConvertTemp.ConvertFahrenheitToCelsius(newValue) + StatisticsSettingsModel.CelsiusToKelvinShift;
      }
      else 
      {
        currentValue = newValue + StatisticsSettingsModel.CelsiusToKelvinShift;
      }

      if (currentValue > 0)
      {
        currentValue = Math.Exp(-1 * StatisticsSettingsModel.MKTActivationEnergy / (StatisticsSettingsModel.MKTGasConstant * currentValue));
      }
      else
      {
        currentValue = 0;
      }

      // The first good value sets the mean directly, replacing whatever mkt held.
      if (count == 1)
      {
        mkt = currentValue;
      }
      else
      {
        mkt = (currentValue - mkt) / count + mkt;
      }
    }

    /// <summary>
    /// Compute new iteration of std.
    /// </summary>
    /// <param name="newValue">New value computing in actual cycle.</param>
    /// <param name="count">Total count of good value.</param>
    /// <param name="std">Std inputing parameter.</param>    
    private void ComputeStd(float newValue, uint count, ref double std)
    {
      // Only the sum of squares is kept here; after the scan it becomes the population deviation
      // sqrt(sum/n − mean²), so 10 and 20 give sqrt(500/2 − 225) = 5.
      if (count == 1)
      {
        std = Math.Pow(newValue, 2);
      }
      else
      {
        std = std + Math.Pow(newValue, 2);
      }
    }

    #endregion Private methods

    /// <summary>
    /// Only sets this object's references to null; the channel lists are dropped, not emptied.
    /// </summary>
    public void Dispose()
    {
      this.RecordData = null;
      this.analogChannels = null;
      this.binaryChannels = null;
      this.FilterViewModel = null;
      this.StatisticsSettingsModel = null;
      this.SettingsPanel = null;
    }
  }

  /// <summary>
  /// Celsius and Fahrenheit conversions for the MKT calculation; 0.5555555555555556 is 5/9.
  /// </summary>
  internal static class ConvertTemp
  {
    public static double ConvertCelsiusToFahrenheit(double c)
    {
      return (1.8 * c) + 32.0;
    }

    public static double ConvertFahrenheitToCelsius(double f)
    {
      return (0.5555555555555556 * (f - 32.0));
    }
  }
}
