using System;

using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Code.Base.Settings
{
    /// <summary>
    /// Базовые настройки параметров информации, относящейся к итоговым документам.
    /// </summary>
    public class ParamsInfoBase
    {
        /// <summary>Состояние видимости наименования устройства.</summary>
        public bool DeviceNameVisible { get; set; }
        /// <summary>Наименование устройства для отображения на отчете.</summary>
        public string DeviceNameValue { get; set; }

        /// <summary>Состояние видимости серийного номера регистратора.</summary>
        public bool DeviceSerialVisible { get; set; }
        /// <summary>Серийный номер регистратора для отображения на отчете.</summary>
        public string DeviceSerialValue { get; set; }

        /// <summary>Состояние видимости имени записанного файла.</summary>
        public bool RecordFileNameVisible { get; set; }
        /// <summary>Имя записанного файла с регистрируемыми параметрами для отображения на отчете.</summary>
        public string RecordFileNameValue { get; set; }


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
        /// <para>3: ...</para>
        /// <para>4: ...</para>
        /// </param>
        public virtual void FillInfoTable(string[,] infoTable)
        {
            Array.Clear(infoTable, 0, infoTable.Length);

            if (DeviceNameVisible)
            {
                infoTable[0, 0] = StrLocal.FixReportsCommonDeviceName;
                infoTable[0, 1] = DeviceNameValue;
            }

            if (DeviceSerialVisible)
            {
                infoTable[1, 0] = StrLocal.FixReportsCommonSerialNumber;
                infoTable[1, 1] = DeviceSerialValue;
            }

            if (RecordFileNameVisible)
            {
                infoTable[2, 0] = StrLocal.FixReportsCommonFileName;
                infoTable[2, 1] = RecordFileNameValue;
            }
        }
    }
}
