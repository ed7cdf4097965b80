using Melvitia.Reports.Code.Base.Settings;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Code.Final.Common.Settings
{
    /// <summary>
    /// Настройки параметров информации, относящейся к итоговым графическим документам.
    /// </summary>
    public class ParamsInfoCharts : ParamsInfoBase
    {
        /// <summary>Состояние видимости названия графического документа.</summary>
        public bool ChartsDescriptionVisible { get; set; }
        /// <summary>Значение названия графического документа для отображения на отчете.</summary>
        public string ChartsDescriptionValue { get; set; }


        /// <summary>
        /// Заполняет таблицу [5x2] информацией о записанном документе и параметров записи документа для отображения на отчете.
        /// </summary>
        /// <param name="infoTable">
        /// Таблица [5x2] информации о записи документа.
        /// <para>Колонка 0: Наименования параметров.</para>
        /// <para>Колонка 1: Значения параметров.</para>
        /// <para>Строка формата [5x2]:</para>
        /// <para>0: Наименование устройства / Номер устройства</para>
        /// <para>1: Серийный номер регистратора</para>
        /// <para>2: Имя файла записи регистратора</para>
        /// <para>3: Название графического документа</para>
        /// <para>4: Период времени записи файла</para>
        /// </param>
        public override void FillInfoTable(string[,] infoTable)
        {
            base.FillInfoTable(infoTable);

            if (ChartsDescriptionVisible)
            {
                infoTable[3, 0] = StrLocal.FixReportsChartDescription;
                infoTable[3, 1] = ChartsDescriptionValue;
            }
        }
    }
}
