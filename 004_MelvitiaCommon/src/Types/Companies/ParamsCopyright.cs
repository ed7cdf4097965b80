namespace Melvitia.Types.Companies
{
    /// <summary>
    /// Copyright holder printed in the reports.
    /// </summary>
    public struct ParamsCopyright
    {
        /// <summary>Who holds the copyright.</summary>
        public string Who;

        /// <summary>Web address of the holder.</summary>
        public string Http;
    }
}
