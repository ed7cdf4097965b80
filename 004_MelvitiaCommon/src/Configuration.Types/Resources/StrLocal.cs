using System.Resources;

namespace Melvitia.Configuration.Types.Resources
{
    /// <summary>
    /// Localized names of the quantities the display computes (StrLocal.resx).
    /// </summary>
    public class StrLocal
    {
        #region Variables

        private static ResourceManager resourceManager;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets the resource manager of these texts.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("Melvitia.Configuration.Types.Resources.StrLocal", typeof(StrLocal).Assembly);
                }

                return resourceManager;
            }
        }

        /// <summary>Gets the text "Absolute humidity".</summary>
        public static string AbsoluteHumidityStr
        {
            get { return ResourceManager.GetString("AbsoluteHumidityStr"); }
        }

        /// <summary>Gets the text "Specific humidity".</summary>
        public static string SpecificHumidityStr
        {
            get { return ResourceManager.GetString("SpecificHumidityStr"); }
        }

        /// <summary>Gets the text "Mixing ratio".</summary>
        public static string MixRatioStr
        {
            get { return ResourceManager.GetString("MixRatioStr"); }
        }

        /// <summary>Gets the text "Specific enthalpy".</summary>
        public static string SpecificEnthalpyStr
        {
            get { return ResourceManager.GetString("SpecificEnthalpyStr"); }
        }

        /// <summary>Gets the text "Humidex".</summary>
        public static string HumidexStr
        {
            get { return ResourceManager.GetString("HumidexStr"); }
        }

        /// <summary>Gets the text "Dew point".</summary>
        public static string DewPointStr
        {
            get { return ResourceManager.GetString("DewPointStr"); }
        }

        #endregion Properties
    }
}
