using System;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Renders cells whose text has the form "CheckBoxField,&lt;bool&gt;" as read-only PDF checkbox
    /// fields, and blanks that text so it is not drawn as well.
    /// </summary>
    internal class SwitchColumnExportingController
    {
        #region Fields

        /// <summary>
        /// Stores the PdfPage object used for rendering PDF content of Switch Column.
        /// </summary>
        private PdfPage CurrentPDFPage = null;

        /// <summary>
        /// Stores the PdfDocument object used for rendering PDF content of Switch Column.
        /// </summary>
        private PdfDocument PDFDocument = null;

        /// <summary>
        /// Stores the PdfGrid object used for rendering PDF content of Switch Column.
        /// </summary>
        private PdfGrid PDFGrid = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor. Initializes an instance.
        /// </summary>
        /// <param name="document">The Pdfdocument object.</param>
        /// <param name="pdfGrid">The PdfGrid object.</param>
        public SwitchColumnExportingController(PdfDocument document, PdfGrid pdfGrid)
        {
            // The grid and document are kept so the handlers can unhook themselves once saving
            // starts.
            PDFDocument = document;
            PDFGrid = pdfGrid;

            // Each page being laid out is recorded because a form field has to be created on the
            // page that holds its cell.
            PDFGrid.BeginPageLayout += new BeginPageLayoutEventHandler(PdfGrid_BeginPageLayout);

            this.PDFGrid.BeginCellLayout += new PdfGridBeginCellLayoutEventHandler(PdfGrid_BeginCellLayout);

            // Handlers are detached on SaveProgress, after the grid has been drawn, so the grid
            // and document are not held by this controller after export.
            this.PDFDocument.SaveProgress += new PdfDocumentBase.ProgressEventHandler(PDFDocument_SaveProgress);
        }

        #endregion

        #region Events

        /// <summary>
        /// Event to set the current PdfPage.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">BeginPageLayoutEventArgs object.</param>
        private void PdfGrid_BeginPageLayout(object sender, BeginPageLayoutEventArgs e)
        {
            // Only the most recent page is kept, so cell layout on a page always uses that page.
            this.CurrentPDFPage = e.Page;
        }

        /// <summary>
        /// Event to remove the unwanted object and allocated memory.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="arguments">ProgressEventArgs object.</param>
        private void PDFDocument_SaveProgress(object sender, ProgressEventArgs arguments)
        {
            // SaveProgress can fire more than once during a save; the null checks let the later
            // calls do nothing.
            if (this.PDFGrid != null)
            {
                this.PDFGrid.BeginPageLayout -= new BeginPageLayoutEventHandler(PdfGrid_BeginPageLayout);

                this.PDFGrid.BeginCellLayout -= new PdfGridBeginCellLayoutEventHandler(PdfGrid_BeginCellLayout);
            }

            if (this.PDFDocument != null)
            {
                this.PDFDocument.SaveProgress -= new PdfDocumentBase.ProgressEventHandler(PDFDocument_SaveProgress);

                // Clearing the document reference makes the unhook run once only, because the
                // check above fails on every later call.
                this.PDFDocument = null;
            }

            this.CurrentPDFPage = null;
        }

        /// <summary>
        /// Event to draw the SwitchColumn.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">PdfGridBeginCellLayoutEventArgs object.</param>
        private void PdfGrid_BeginCellLayout(object sender, PdfGridBeginCellLayoutEventArgs args)
        {
            // A switch cell value is expected as "CheckBoxField,True" or "CheckBoxField,False";
            // any other text is left as it is.
            string[] valueCollection = args.Value.Split(',');

            // A value that contains extra commas splits into more than two parts and is drawn as
            // plain text.
            if (valueCollection.Length == 2 && valueCollection[0] == "CheckBoxField")
            {
                bool isChecked = false;
                // If the flag is not a valid bool, no field is added, but the cell text is still
                // cleared below.
                if (bool.TryParse(valueCollection[1], out isChecked))
                {
                    // Field names must be unique within the form. Joining the indexes with no
                    // separator can still repeat a name: row 1, cell 12 and row 11, cell 2 both
                    // give "CheckBoxField112".
                    PdfCheckBoxField pdfCheckBoxField = new PdfCheckBoxField(this.CurrentPDFPage, "CheckBoxField" + args.RowIndex.ToString() + args.CellIndex.ToString());
                    pdfCheckBoxField.Checked = isChecked;
                    pdfCheckBoxField.ReadOnly = true;
                    // Centres a 10x10 box in the cell. For a cell at X=100 with Width=60, the left
                    // edge is 100+30-5=125.
                    pdfCheckBoxField.Bounds = new RectangleF(args.Bounds.X + (args.Bounds.Width / 2) - 5, args.Bounds.Y + (args.Bounds.Height / 2) - 5, 10, 10);
                    pdfCheckBoxField.BorderColor = new PdfColor(Color.Gray);
                    pdfCheckBoxField.Style = PdfCheckBoxStyle.Check;
                    // Adding the field to the document form makes it an interactive field on
                    // CurrentPDFPage, not ink drawn on the grid.
                    PDFDocument.Form.Fields.Add(pdfCheckBoxField);
                }

                (sender as PdfGrid).Rows[args.RowIndex].Cells[args.CellIndex].Value = string.Empty;
            }
        }

        #endregion
    }
}
