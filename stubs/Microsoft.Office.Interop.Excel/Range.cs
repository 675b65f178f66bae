// Stand-in for Excel's interop assembly: a cell of a worksheet kept through ClosedXML.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using ClosedXML.Excel;

    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150,
    }

    public class Range
    {
        private readonly Workbook workbook;
        private readonly IXLCell cell;

        internal Range(Workbook workbook, IXLCell cell)
        {
            this.workbook = workbook;
            this.cell = cell;
        }

        // As Excel's Range.Item: row and column counted from this range's first cell, 1-based.
        public Range this[object row, object column] => new Range(
            this.workbook,
            this.cell.Worksheet.Cell(
                this.cell.Address.RowNumber + Convert.ToInt32(row) - 1,
                this.cell.Address.ColumnNumber + Convert.ToInt32(column) - 1));

        public object Value
        {
            get
            {
                var value = this.cell.Value;
                if (value.IsBlank)
                    return null;
                if (value.IsNumber)
                    return value.GetNumber();
                if (value.IsBoolean)
                    return value.GetBoolean();
                if (value.IsDateTime)
                    return value.GetDateTime();
                return value.ToString();
            }

            set
            {
                this.cell.Value = XLCellValue.FromObject(value);
                this.workbook.Saved = false;
            }
        }

        /// <summary>
        /// Ignores rowAbsolute, columnAbsolute, external and relativeTo in this stub, always giving
        /// absolute A1 or R1C1 form; Excel honours them, giving A1 when both absolute flags are
        /// false.
        /// </summary>
        public string get_Address(object rowAbsolute, object columnAbsolute, XlReferenceStyle referenceStyle, object external, object relativeTo)
        {
            if (referenceStyle == XlReferenceStyle.xlR1C1)
                return "R" + this.cell.Address.RowNumber + "C" + this.cell.Address.ColumnNumber;
            return this.cell.Address.ToStringFixed();
        }
    }
}
