namespace NPOITest.Excel
{
    /// <summary>
    /// Built-in data format indexes of the workbook.
    /// </summary>
    public enum DataFormat : short
    {
        General = 0,
        Number = 1,
        Decimal = 2,
        Percent = 9,
        Date = 14,
        Text = 49
    }

    /// <summary>
    /// Palette indexes of the old (.xls) colour table.
    /// </summary>
    public enum ExcelColor : short
    {
        Black = 8,
        White = 9,
        Red = 10,
        Blue = 12,
        Yellow = 13,
        Grey25Percent = 22,
        Automatic = 64
    }

    /// <summary>
    /// Cell fill patterns, numbered as NPOI's FillPattern.
    /// </summary>
    public enum FillPattern : short
    {
        NoFill = 0,
        SolidForeground = 1,
        FineDots = 2
    }

    /// <summary>
    /// Page margins, numbered as NPOI's MarginType.
    /// </summary>
    public enum WorkSheetMarginType : short
    {
        LeftMargin = 0,
        RightMargin = 1,
        TopMargin = 2,
        BottomMargin = 3,
        HeaderMargin = 4,
        FooterMargin = 5
    }
}
