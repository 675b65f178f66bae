// Stand-in for Excel's interop assembly: the Excel application, whose workbooks are kept through ClosedXML.
namespace Microsoft.Office.Interop.Excel
{
    using System.Linq;

    public class Application
    {
        public Application()
        {
            this.Workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook { get; internal set; }

        // The active cell saved in the file for the active sheet, A1 where the file names none.
        public Range ActiveCell
        {
            get
            {
                var book = this.ActiveWorkbook.Book;
                var sheet = book.Worksheets.FirstOrDefault(s => s.TabActive) ?? book.Worksheet(1);
                return new Range(this.ActiveWorkbook, sheet.ActiveCell ?? sheet.Cell(1, 1));
            }
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Open(string filename)
        {
            var workbook = new Workbook(filename);
            this.application.ActiveWorkbook = workbook;
            return workbook;
        }
    }
}
