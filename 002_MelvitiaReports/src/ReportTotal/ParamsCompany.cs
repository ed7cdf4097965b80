/*
 * Value struct holding three company strings; the constructor stores them as given, without
 * checks, so null stays null.
 */
namespace Melvitia.Reports.ReportTotal
{
    /// <summary>
    /// Данные компании, составившей отчет
    /// </summary>
    public struct ParamsCompany
    {
        public string LogoFilePath;
        public string Http;
        public string Address;

        public ParamsCompany(string logoFilePath, string http, string address)
        {
            LogoFilePath = logoFilePath;
            Http = http;
            Address = address;
        }
    }
}
