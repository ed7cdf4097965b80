namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Конфигурируемые настройки состояний аварийной звукозаписи / режимов работы регистратора.
    /// </summary>
    public class ConfigStates
    {
        /// <summary>Вид представления записанных состояний в таблице значений.</summary>
        public PresentationStates Presentation { get; set; }


        /// <summary>
        /// Создает настройки записанных состояний аварийной звукозаписи / режимов работы регистратора.
        /// <para>- Вид представления записанных состояний "Presentation" = <b>Наименованиями записанных состояний</b>.</para>
        /// </summary>
        public ConfigStates()
        {
            Presentation = PresentationStates.Titles;
        }
    }
}
