/*
 * Declares enumerations for bar styles, languages and technical indicator types, numbered
 * implicitly from zero except for one explicit jump.
 */
namespace TechLine
{
    public enum BarTypes
    {
        Sine,
        BarChart,
        KLine
    }

    public enum LanguageTypes
    {
        Chinese,
        English
    }

    public enum TechTypes
    {
        None,
        AvgVolumn,
        RSI,
        KD,
        William,
        PSY,
        MACD,
        MTM,
        OBV,
        AR,
        BR,
        VR,
        Bias,
        Bias3_6,
        RSI_2,
        DMI,
        RSV,
        /// <summary>
        /// RSV falls at 16, so values 17 to 19 stay unassigned, and Stock, Twf, Pt and BBP continue
        /// as 21 to 24.
        /// </summary>
        Lon = 20,
        Stock,
        Twf,
        Pt,
        BBP
    }
}
