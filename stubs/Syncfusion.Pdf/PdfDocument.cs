// Stand-in for the vendor's PdfDocumentBase, PdfDocument, PdfPage and PdfDocumentTemplate (Syncfusion.Pdf): only the members this repository calls; iTextSharp writes the file on Save.
using System;
using System.Collections.Generic;
using System.IO;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Pdf
{
    public enum PdfColorSpace
    {
        RGB,
    }

    public class ProgressEventArgs : EventArgs
    {
    }

    public abstract class PdfDocumentBase
    {
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs arguments);

        /// <summary>Raised once a save has laid out every page.</summary>
        public event ProgressEventHandler? SaveProgress;

        protected void OnSaveProgress()
        {
            SaveProgress?.Invoke(this, new ProgressEventArgs());
        }
    }

    /// <summary>
    /// A document of A4 pages with 40-point margins. Grids drawn on its pages are laid out when
    /// the document is saved; a grid longer than its page flows onto pages that follow it.
    /// </summary>
    public class PdfDocument : PdfDocumentBase
    {
        public PdfColorSpace ColorSpace { get; set; }

        public PdfPageCollection Pages { get; } = new PdfPageCollection();

        public int PageCount => Pages.Count;

        /// <summary>Header and footer templates of the document.</summary>
        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        public PdfForm Form { get; } = new PdfForm();

        public void Save(Stream stream)
        {
            // The first layout raises the grids' page and cell events, where handlers may change
            // cell values and add form fields; the second writes the result.
            PdfRenderer.Render(this, new MemoryStream(), true);
            PdfRenderer.Render(this, stream, false);
            OnSaveProgress();
        }

        public void Close(bool completely)
        {
            Pages.Clear();
            Form.Fields.Clear();
        }
    }

    public class PdfPageCollection
    {
        private readonly List<PdfPage> pages = new List<PdfPage>();

        public PdfPage this[int index] => pages[index];

        public int Count => pages.Count;

        public PdfPage Add()
        {
            var page = new PdfPage();
            pages.Add(page);
            return page;
        }

        internal void Clear()
        {
            pages.Clear();
        }
    }

    public class PdfPage
    {
        internal PdfPage()
        {
        }

        /// <summary>The grids drawn on this page, in order.</summary>
        internal List<(PdfGrid Grid, PointF Location)> Grids { get; } = new List<(PdfGrid Grid, PointF Location)>();

        /// <summary>The page's number in the last layout.</summary>
        internal int Number { get; set; }

        /// <summary>Size of the area inside the margins, in points.</summary>
        public SizeF GetClientSize()
        {
            return new SizeF(PdfRenderer.PageWidth - 2 * PdfRenderer.Margin, PdfRenderer.PageHeight - 2 * PdfRenderer.Margin);
        }
    }

    /// <summary>The document's header and footer templates; handed to callers, nothing is drawn from it.</summary>
    public class PdfDocumentTemplate
    {
    }
}
