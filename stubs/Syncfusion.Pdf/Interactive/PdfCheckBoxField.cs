// Stand-in for the vendor's Syncfusion.Pdf.Interactive form types (PdfForm, its field collection, PdfCheckBoxField): only the members this repository calls.
using System.Collections.Generic;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Interactive
{
    public enum PdfCheckBoxStyle
    {
        Check,
    }

    /// <summary>A check box field of the document's form, placed on a page.</summary>
    public class PdfCheckBoxField
    {
        public PdfCheckBoxField(PdfPage page, string name)
        {
            Page = page;
            Name = name;
        }

        public PdfPage Page { get; }

        public string Name { get; }

        public bool Checked { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>Place on the page, from its top-left corner.</summary>
        public RectangleF Bounds { get; set; }

        public PdfColor BorderColor { get; set; }

        public PdfCheckBoxStyle Style { get; set; }
    }

    public class PdfForm
    {
        public PdfFormFieldCollection Fields { get; } = new PdfFormFieldCollection();
    }

    public class PdfFormFieldCollection
    {
        private readonly List<PdfCheckBoxField> fields = new List<PdfCheckBoxField>();

        public void Add(PdfCheckBoxField field)
        {
            fields.Add(field);
        }

        internal IReadOnlyList<PdfCheckBoxField> Items => fields;

        internal void Clear()
        {
            fields.Clear();
        }
    }
}
