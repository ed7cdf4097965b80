/*
 * Holds the mean kinetic temperature settings: a fixed Celsius-to-Kelvin offset and gas constant,
 * plus the adjustable activation energy and whether measured values are in Fahrenheit. The default
 * constructor gives 83.0 and Celsius; the other copies the given values.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
  public class StatisticsSettingsModel
  {
    /// <summary>
    /// Shift number between Kelvin and celsius.
    /// </summary>
    public double CelsiusToKelvinShift
    {
      get { return C_CELSIUS_TO_KELVIN_SHIFT; }
    }

    public double MKTGasConstant
    {
      get { return MKT_GAS_CONSTANT; }
    }

    # region  Constatns

    /// <summary>
    /// Shift number between Kelvin and celsius.
    /// </summary>
    private const double C_CELSIUS_TO_KELVIN_SHIFT = 273.15;

    /// <summary>
    /// Activation energy must use the same energy unit as this constant, because their ratio is
    /// used as a temperature in kelvin.
    /// </summary>
    private const double MKT_GAS_CONSTANT = 0.0083144;

    #endregion  Constatns

    #region Properties

    public double MKTActivationEnergy
    {
      get;
      set;
    }

    public bool MKTMeasInFahrenheit
    {
      get;
      set;
    }

    #endregion Properties

    public StatisticsSettingsModel() 
    {
      MKTActivationEnergy = 83.0;
      MKTMeasInFahrenheit = false;
    }

    public StatisticsSettingsModel(double MKTActivationEnergy, bool MKTMeasInFahrenheit)
    {
      this.MKTActivationEnergy = MKTActivationEnergy;
      this.MKTMeasInFahrenheit = MKTMeasInFahrenheit;
    }
  }
}
