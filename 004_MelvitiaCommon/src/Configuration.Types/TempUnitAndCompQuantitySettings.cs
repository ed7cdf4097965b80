using System.Collections.Generic;
using System.Linq;

namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Temperature unit and computed quantities the display shows for a device family.
    /// Two settings are equal when they have the same unit and the same quantities in any order.
    /// </summary>
    public class TempUnitAndCompQuantitySettings
    {
        #region Variables

        private readonly TemperatureUnitEnum temperatureUnit;

        private readonly List<ComputedQuantitiesEnum> computedQuantities;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates settings of degrees Celsius and no computed quantity.
        /// </summary>
        public TempUnitAndCompQuantitySettings()
            : this(TemperatureUnitEnum.Celsius, new List<ComputedQuantitiesEnum>())
        {
        }

        /// <summary>
        /// Creates settings.
        /// </summary>
        /// <param name="temperatureUnit">Temperature unit.</param>
        /// <param name="computedQuantities">Computed quantities to show.</param>
        public TempUnitAndCompQuantitySettings(TemperatureUnitEnum temperatureUnit, List<ComputedQuantitiesEnum> computedQuantities)
        {
            this.temperatureUnit = temperatureUnit;
            this.computedQuantities = computedQuantities;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the temperature unit.
        /// </summary>
        public TemperatureUnitEnum TemperatureUnit
        {
            get { return temperatureUnit; }
        }

        /// <summary>
        /// Gets the computed quantities to show.
        /// </summary>
        public List<ComputedQuantitiesEnum> ComputedQuantities
        {
            get { return computedQuantities; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// True when <paramref name="obj"/> has the same unit and the same set of computed quantities.
        /// </summary>
        public override bool Equals(object obj)
        {
            TempUnitAndCompQuantitySettings other = obj as TempUnitAndCompQuantitySettings;
            return other != null && temperatureUnit == other.temperatureUnit
                && new HashSet<ComputedQuantitiesEnum>(computedQuantities).SetEquals(other.computedQuantities);
        }

        /// <summary>
        /// Hash of the unit and the set of quantities.
        /// </summary>
        public override int GetHashCode()
        {
            return computedQuantities.Distinct().Aggregate((int)temperatureUnit, (hash, q) => hash ^ (1 << ((int)q + 4)));
        }

        #endregion Public methods
    }
}
