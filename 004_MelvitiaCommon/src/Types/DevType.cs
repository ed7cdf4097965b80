namespace Melvitia.Types
{
    /// <summary>
    /// Kind of device the program talks to.
    /// </summary>
    public enum DevType
    {
        /// <summary>Device kind not known.</summary>
        DTUndefined,

        /// <summary>ULogger.</summary>
        DTULogger,

        /// <summary>RSLogger (and its RLogger variant).</summary>
        DTRSLogger,

        /// <summary>Multilogger.</summary>
        DTMultiLogger,

        /// <summary>Data center.</summary>
        DTDataCenter,

        /// <summary>G-Net.</summary>
        DTGNet,

        /// <summary>Power quality meter.</summary>
        DTPQM,

        /// <summary>Battery powered device: the display reads it no more often than every 10 s.</summary>
        BATTERY
    }
}
