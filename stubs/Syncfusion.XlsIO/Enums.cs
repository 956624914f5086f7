// Stand-in for the vendor's Syncfusion.XlsIO enumerations: only the values this repository uses.
namespace Syncfusion.XlsIO
{
    /// <summary>File format of a workbook; every version is saved as .xlsx.</summary>
    public enum ExcelVersion
    {
        Excel2013,
    }

    public enum ExcelUnderline
    {
        None,
        Single,
    }

    public enum ExcelCheckState
    {
        Unchecked,
        Checked,
    }

    public enum ExcelGroupBy
    {
        ByRows,
    }

    public enum ExcelLineStyle
    {
        None,
        Thin,
    }

    public enum ExcelBordersIndex
    {
        DiagonalDown,
        DiagonalUp,
    }

    public enum ExcelVAlign
    {
        VAlignCenter,
    }

    public enum ExcelHAlign
    {
        HAlignLeft,
        HAlignCenter,
        HAlignRight,
    }
}
