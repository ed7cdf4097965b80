using System.Threading;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Конфигурируемые настройки числовых значений.
    /// </summary>
    public class ConfigNumbers
    {
        /// <summary>Настройка разделителя между целыми и дробными частями.</summary>
        public string DecimalSeparator { get; set; }
        /// <summary>Настройка разделителя между групп разрядов.</summary>
        public string GroupSeparator { get; set; }


        /// <summary>
        /// Создает настройки числовых значений.
        /// <para>- Десятичный разделитель [запятая/точка] (по умолчанию в соответствии с настройками Windows).</para>
        /// <para>- Разделитель разрядов ["пробел"/апостроф/запятая] (по умолчанию в соответствии с настройками Windows).</para>
        /// </summary>
        public ConfigNumbers()
        {
            DecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            GroupSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator;
        }
    }
}
