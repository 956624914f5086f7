// Stand-in for the vendor's ICheckBoxShape (Syncfusion.XlsIO.Interfaces): only the members this repository calls.
namespace Syncfusion.XlsIO.Interfaces
{
    /// <summary>
    /// A check box over a cell. The .xlsx writer has no form controls, so the box shows as
    /// TRUE/FALSE in its linked cell.
    /// </summary>
    public interface ICheckBoxShape
    {
        ExcelCheckState CheckState { get; set; }

        IRange? LinkedCell { get; set; }
    }
}
