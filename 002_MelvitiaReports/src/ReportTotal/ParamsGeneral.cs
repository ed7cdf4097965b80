namespace Melvitia.Reports.ReportTotal
{
    /// <summary>
    /// Выбор изменения отображения элементов из FibXML
    /// </summary>
    public struct ParamsGeneral
    {
        public bool AlarmStatsVisible;

        public ParamsGeneral(bool alarmStatsVisible)
        {
            AlarmStatsVisible = alarmStatsVisible;
        }
    }
}
