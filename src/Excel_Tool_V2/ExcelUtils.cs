/*
 * Opens a workbook in a new, visible Excel instance and reads or writes single cells of one sheet.
 * OpenExcelFile returns the application and workbook, still open, along with the sheet, so the
 * caller can save and close them.
 */
namespace Excel_Tool_V2
{
    using System;
    using Microsoft.Office.Interop.Excel;
    using Range = Microsoft.Office.Interop.Excel.Range;

    public static class ExcelUtils
    {
        public static Tuple<Application, Worksheet, Workbook> OpenExcelFile(string path, int sheet)
        {
            var app = new Application();
            app.Visible = true;
            var workbook = app.Workbooks.Open(path);
            // Sheet numbers count from 1.
            var worksheet = (Worksheet)workbook.Worksheets[sheet];
            return Tuple.Create(app, worksheet, workbook);
        }

        public static string GetValueByCell(Worksheet sheet, object row, int column)
        {
            var cell = (Range)sheet.Cells[row, column];
            // An empty cell gives null, which Convert.ToString turns into an empty string.
            return Convert.ToString(cell.Value);
        }

        public static void SetValueByCell(Worksheet sheet, object row, int column, object value)
        {
            var cell = (Range)sheet.Cells[row, column];
            cell.Value = value;
        }
    }
}
