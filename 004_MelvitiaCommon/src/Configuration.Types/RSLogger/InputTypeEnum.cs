namespace Melvitia.Configuration.Types.RSLogger
{
    /// <summary>
    /// Input type of an RSLogger channel. The two spellings of each computed quantity are the same value.
    /// </summary>
    public enum InputTypeEnum
    {
        /// <summary>Channel not used.</summary>
        None,

        /// <summary>Combined temperature and humidity probe.</summary>
        BinaryProbe,

        /// <summary>Ni1000 temperature sensor.</summary>
        NiT,

        /// <summary>Pt1000 temperature sensor.</summary>
        PtT,

        /// <summary>Relative humidity sensor.</summary>
        RH,

        /// <summary>Binary (two-state) input.</summary>
        DIGITAL,

        /// <summary>Transmitter 4-20 mA.</summary>
        TxIn4_20Ma,

        /// <summary>Transmitter 4-20 mA, linearized.</summary>
        TxLn4_20Ma,

        /// <summary>Transmitter 0-1 mA, linearized (32-bit conversion).</summary>
        TxLn0_1Ma,

        /// <summary>Transmitter with voltage output.</summary>
        TxIn_V,

        /// <summary>Transmitter with voltage output, linearized.</summary>
        TxLn_V,

        /// <summary>Energy counter.</summary>
        CNT_ENERGY,

        /// <summary>Volume counter.</summary>
        CNT_VOLUME,

        /// <summary>Dew point, computed.</summary>
        COMP_DP,

        /// <summary>Same as <see cref="COMP_DP"/>.</summary>
        DewPointComputedQuantity = COMP_DP,

        /// <summary>Temperature difference, computed.</summary>
        COMP_DIF,

        /// <summary>Absolute humidity, computed.</summary>
        COMP_ABS_HUM,

        /// <summary>Same as <see cref="COMP_ABS_HUM"/>.</summary>
        AbsoluteHumidityComputedQuantity = COMP_ABS_HUM,

        /// <summary>Specific humidity, computed.</summary>
        COMP_SPEC_HUM,

        /// <summary>Same as <see cref="COMP_SPEC_HUM"/>.</summary>
        SpecificHumidityComputedQuantity = COMP_SPEC_HUM,

        /// <summary>Mixing ratio, computed.</summary>
        COMP_MIX_RAT,

        /// <summary>Same as <see cref="COMP_MIX_RAT"/>.</summary>
        MixRatioComputedQuantity = COMP_MIX_RAT,

        /// <summary>Specific enthalpy, computed.</summary>
        COMP_SPEC_ENTH,

        /// <summary>Same as <see cref="COMP_SPEC_ENTH"/>.</summary>
        SpecificEnthalpyComputedQuantity = COMP_SPEC_ENTH
    }
}
