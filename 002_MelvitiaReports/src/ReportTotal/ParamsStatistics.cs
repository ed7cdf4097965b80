/*
 * Value struct pairing the IsFahrenheitsMKT flag with an activation energy; the constructor stores
 * both without range checks.
 */
namespace Melvitia.Reports.ReportTotal
{
    public struct ParamsStatistics
    {
        public bool IsFahrenheitsMKT;
        public double ActivationEnergy;

        public ParamsStatistics(bool isFahrenheitsMKT, double activationEnergy)
        {
            IsFahrenheitsMKT = isFahrenheitsMKT;
            ActivationEnergy = activationEnergy;
        }
    }
}
