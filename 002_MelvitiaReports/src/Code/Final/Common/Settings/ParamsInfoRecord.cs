using System;

using Melvitia.Reports.Code.Base.Settings;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Code.Final.Common.Settings
{
    /// <summary>
    /// Настройки параметров информации, относящейся к записанному документу регистратора.
    /// </summary>
    public class ParamsInfoRecord : ParamsInfoBase
    {
        /// <summary>Состояние видимости описания сэмпла файла.</summary>
        public bool RecordDescriptionVisible { get; set; }
        /// <summary>Значение описания сэмпла файла для отображения на отчете.</summary>
        public string RecordDescriptionValue { get; set; }

        /// <summary>Состояние видимости периода времени записи файла.</summary>
        public bool RecordDateTimesVisible { get; set; }
        /// <summary>Дата и время начала записи регистрируемых параметров для отображения на дисплеях и сохранению в памяти регистратора.</summary>
        public DateTime RecordDateTimeStart { get; set; }
        /// <summary>Дата и время окончания записи регистрируемых параметров для отображения на дисплеях и сохранению в памяти регистратора.</summary>
        public DateTime RecordDateTimeEnd { get; set; }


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
        /// <para>3: Описание сэмпла файла записи регистратора (текстовый комментарий из файла записи регистратора).</para>
        /// <para>4: Период времени записи файла</para>
        /// </param>
        public override void FillInfoTable(string[,] infoTable)
        {
            base.FillInfoTable(infoTable);

            if (RecordDescriptionVisible)
            {
                infoTable[3, 0] = StrLocal.FixReportsCommonRecordDescription;
                infoTable[3, 1] = RecordDescriptionValue;
            }

            if (RecordDateTimesVisible)
            {
                infoTable[4, 0] = StrLocal.FixReportsCommonRecordInterval;
                infoTable[4, 1] = string.Format(StrLocal.FmtReportsCommonRecordFromTo,
                    RecordDateTimeStart, RecordDateTimeEnd);
            }
        }
    }
}
