// Stand-in for Excel's interop assembly: a workbook file, read and written back through ClosedXML.
namespace Microsoft.Office.Interop.Excel
{
    using ClosedXML.Excel;

    public class Workbook
    {
        internal Workbook(string filename)
        {
            this.Book = new XLWorkbook(filename);
            this.Worksheets = new Sheets(this);
            this.Saved = true;
        }

        internal XLWorkbook Book { get; }

        public Sheets Worksheets { get; }

        public bool Saved { get; set; }

        public void Save()
        {
            this.Book.Save();
            this.Saved = true;
        }

        /// <summary>
        /// Drops unsaved changes without asking in this stub; Excel's Close prompts to save a
        /// changed workbook unless told otherwise.
        /// </summary>
        public void Close()
        {
            this.Book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        // 1-based, as in Excel.
        public Worksheet this[int index] => new Worksheet(this.workbook, this.workbook.Book.Worksheet(index));
    }

    public class Worksheet
    {
        internal Worksheet(Workbook workbook, IXLWorksheet sheet)
        {
            this.Cells = new Range(workbook, sheet.Cell(1, 1));
        }

        public Range Cells { get; }
    }
}
