/*
 * Two enums whose integer values are all set explicitly, so the numbers stay fixed even if members
 * are reordered or inserted.
 */
namespace SolnoLin
{
    public enum EAntennaType
    {
        AIR = 0,
        CABLE = 1,
        SATELLITE = 2
    }

    public enum EModulation
    {
        /// <summary>
        /// UNKNOWN is -1, outside the known types, which run from 0 to 19 without gaps.
        /// </summary>
        MODULATION_TYPE_UNKNOWN = -1,
        MODULATION_TYPE_NTSC = 0,
        MODULATION_TYPE_64QAM = 1,
        MODULATION_TYPE_256QAM = 2,
        MODULATION_TYPE_8VSB = 3,
        MODULATION_TYPE_16VSB = 4,
        MODULATION_TYPE_QPSK = 5,
        MODULATION_TYPE_PAL = 6,
        MODULATION_TYPE_DMBT = 7,
        MODULATION_TYPE_OFDM = 8,
        MODULATION_TYPE_ISDB_T = 9,
        MODULATION_TYPE_ISDB_S = 10,
        MODULATION_TYPE_128QAM = 11,
        MODULATION_TYPE_GB2006_SINGLE = 12,
        MODULATION_TYPE_GB2006_MULTI = 13,
        MODULATION_TYPE_16QAM = 14,
        MODULATION_TYPE_32QAM = 15,
        MODULATION_TYPE_8PSK = 16,
        MODULATION_TYPE_16APSK = 17,
        MODULATION_TYPE_32APSK = 18
        ,MODULATION_TYPE_OFDM_T2 = 19
    }
}
