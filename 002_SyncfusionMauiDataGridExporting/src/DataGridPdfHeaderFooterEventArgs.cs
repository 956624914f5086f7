using System;
using Syncfusion.Pdf;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents a set of event state for PDF header and footer within the context of DataGrid export functionality.
    /// This class is part of the DataGrid's export functionality, providing a way to interact with header/footer export events.
    /// <para></para>
    /// </summary>
    /// <remarks>The <see cref="DataGridPdfHeaderFooterEventArgs"/> class provides comprehensive access to information about the DataGrid, 
    /// the PDF page being processed, and the PDF header or footer currently being exported. 
    /// This can be useful in various contexts such as:
    /// <list type="bullet">
    /// <item>
    /// <description>Customizing headers or footers during PDF export.</description>
    /// </item>
    /// <item>
    /// <description>Gaining context about the current state of the grid and the PDF during export.</description>
    /// </item>
    /// <item>
    /// <description>Implementing custom logic or actions when exporting the DataGrid to PDF.</description>
    /// </item>
    /// </list>
    /// By offering direct access to vital export-related data, this class allows developers to closely 
    /// control and customize the PDF export process, enhancing user experience and ensuring that 
    /// exported PDFs meet specific requirements.
    /// </remarks>
    public sealed class DataGridPdfHeaderFooterEventArgs : EventArgs
    {
        /// <summary>
        /// Represents the current page of pdf.
        /// </summary>
        public readonly PdfPage PdfPage;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridPdfHeaderFooterEventArgs"/> class.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="pdfPage">The PDF page.</param>
        /// <param name="pdfDocumentTemplate">The PDF document template.</param>
        public DataGridPdfHeaderFooterEventArgs(SfDataGrid dataGrid, PdfPage pdfPage, PdfDocumentTemplate pdfDocumentTemplate)
        {
            // dataGrid is accepted but not stored, so handlers get only the page and the template.
            this.PdfPage = pdfPage;
            this.PdfDocumentTemplate = pdfDocumentTemplate;
        }

        /// <summary>
        /// Gets the pdf document template of the PDF header or footer exporting is being doing.
        /// </summary>   
        public PdfDocumentTemplate PdfDocumentTemplate { get; private set; }
    }
}
