/*
 * Exercises MainClass against real workbooks on disk. Each test builds a master workbook with
 * ClosedXML in its own temporary folder, opens it through ExcelUtils.OpenExcelFile, and copies the
 * returned application, worksheet and workbook into MainClass's fields. It then calls SelectRow,
 * CheckInfro, CheckData, ExcuteDatatoExcel and CloseandCheck in the order each check needs.
 * Finally it reopens the saved files and reads the cells written back. xUnit creates a new
 * instance for every test, so each test gets a fresh folder, which Dispose removes.
 */
namespace Excel_Tool_V2.Tests
{
    using System;
    using System.IO;
    using ClosedXML.Excel;
    using Xunit;

    public class MainClassTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder is created when the field is initialised, so tests running in
        /// parallel never share or overwrite each other's master.xlsx or tool.xlsx.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            // The recursive flag also removes the saved workbooks; without it, Delete throws on a
            // folder that is not empty.
            Directory.Delete(this.folder, true);
        }

        // A master workbook whose row 12 holds a loan, with C12 saved as the active cell.
        private string MakeMaster()
        {
            var path = Path.Combine(this.folder, "master.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("All");
                // Row 12 fills columns A, E and G; CheckInfro later joins E and G as "Nguyen Van A
                // - LD123".
                sheet.Cell(12, 1).Value = "HD001";
                sheet.Cell(12, 5).Value = "Nguyen Van A";
                sheet.Cell(12, 7).Value = "LD123";
                // Saving C12 as the active cell lets Application.ActiveCell return it, so
                // SelectRow reports row "12".
                sheet.Cell(12, 3).Active = true;
                book.SaveAs(path);
            }
            return path;
        }

        private MainClass OpenMaster()
        {
            var mainClass = new MainClass();
            // Item1, Item2 and Item3 land in the application, worksheet and workbook fields that
            // the other MainClass calls read.
            var result = ExcelUtils.OpenExcelFile(this.MakeMaster(), 1);
            mainClass.xlAppAll = result.Item1;
            mainClass.worksheetAll = result.Item2;
            mainClass.WorkBookAll = result.Item3;
            return mainClass;
        }

        [Fact]
        public void SelectRowAndCheckInfroShowTheCustomerOfTheActiveRow()
        {
            // With no workbook opened, SelectRow and CheckInfro must not throw; Information
            // carries the message asking to check the row or file instead.
            var empty = new MainClass();
            empty.SelectRow();
            empty.CheckInfro();
            Assert.Equal("Kiểm tra lại Dòng Cel hoặc Excel File", empty.Information);

            var mainClass = this.OpenMaster();
            mainClass.SelectRow();
            Assert.Equal("12", mainClass.SelectedRow);
            mainClass.CheckInfro();
            Assert.Equal("Nguyen Van A - LD123", mainClass.Information);
        }

        [Fact]
        public void RunInInsuranceModeWritesTheRowAndTheToolRow()
        {
            var mainClass = this.OpenMaster();
            var toolPath = Path.Combine(this.folder, "tool.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Tool");
                sheet.Cell(6, 5).Value = "YES";
                sheet.Cell(7, 5).Value = "YES";
                book.SaveAs(toolPath);
            }
            var tool = ExcelUtils.OpenExcelFile(toolPath, 1);
            mainClass.xlAppTool = tool.Item1;
            mainClass.worksheetTool = tool.Item2;
            mainClass.WorkBookTool = tool.Item3;
            // CheckData is true while the row and inputs are unset and false once they are filled,
            // so a true result means input is still missing.
            Assert.True(mainClass.CheckData());

            mainClass.SelectRow();
            mainClass.TextLOS = "LOS-7";
            mainClass.TextDateLOS = "15/01/2021";
            mainClass.TextMoneySCThu = "1,250,000";
            mainClass.TextStartDateORMaSB = "15/01/2021";
            mainClass.TextEndDateORGTT = "15/01/2022";
            mainClass.NgayTBB = "15/01/2022";
            // The run happens only after CheckData reports nothing missing.
            Assert.False(mainClass.CheckData());
            mainClass.ExcuteDatatoExcel();

            Assert.Equal("Done, Refesh Data đi nhé!!!", mainClass.ThongBao);
            // CloseandCheck returns true here because ExcuteDatatoExcel saved both files; compare
            // the unsaved case below.
            Assert.True(mainClass.CloseandCheck());
            // Reading from a freshly opened copy proves the values reached the file on disk, not
            // just the in-memory sheet.
            var savedTool = ExcelUtils.OpenExcelFile(toolPath, 1).Item2;
            Assert.Equal("HD001", ExcelUtils.GetValueByCell(savedTool, 8, 4));
            Assert.Equal("20210115", ExcelUtils.GetValueByCell(savedTool, 8, 9));
            Assert.Equal("20220115", ExcelUtils.GetValueByCell(savedTool, 8, 10));
            var saved = ExcelUtils.OpenExcelFile(Path.Combine(this.folder, "master.xlsx"), 1).Item2;
            Assert.Equal("LOS-7", ExcelUtils.GetValueByCell(saved, 12, 26));
            Assert.Equal("BH.XANGDAU.PJICO", ExcelUtils.GetValueByCell(saved, 12, 28));
            Assert.Equal("1,250,000", ExcelUtils.GetValueByCell(saved, 12, 29));
            Assert.Equal("20210115", ExcelUtils.GetValueByCell(saved, 12, 31));
            Assert.Equal("20220115", ExcelUtils.GetValueByCell(saved, 12, 32));
            // NgayTBB 15/01/2022 is stored month-first as 01/15/2022 in column AM, unlike the
            // yyyyMMdd columns.
            Assert.Equal("01/15/2022", ExcelUtils.GetValueByCell(saved, 12, 39));
            Assert.Equal("01/15/2021", ExcelUtils.GetValueByCell(saved, 12, 52));
        }

        [Fact]
        public void RunInValuationModeWritesTheRow()
        {
            var mainClass = this.OpenMaster();
            // Setting baohiemmodel to false selects valuation mode. Here BindingDG and RefreshData
            // run before SelectRow.
            mainClass.baohiemmodel = false;
            mainClass.BindingDG();
            mainClass.RefreshData();
            mainClass.SelectRow();
            mainClass.DateDGL = "20/03/2023";
            mainClass.NgayTBB = "20/03/2024";
            // In this mode TextEndDateORGTT holds an amount, copied unchanged to column AF.
            mainClass.TextEndDateORGTT = "1,500,000,000";
            mainClass.GTVTT = "900,000,000";
            Assert.True(mainClass.CheckData());

            mainClass.TextLOS = "LOS-9";
            // TextLOS is the last missing input: CheckData flips from true to false once it is
            // set.
            Assert.False(mainClass.CheckData());
            mainClass.ExcuteDatatoExcel();

            Assert.Equal("Done, Refesh Data đi nhé!!!", mainClass.ThongBao);
            var saved = ExcelUtils.OpenExcelFile(Path.Combine(this.folder, "master.xlsx"), 1).Item2;
            Assert.Equal("LOS-9", ExcelUtils.GetValueByCell(saved, 12, 25));
            Assert.Equal("20230320", ExcelUtils.GetValueByCell(saved, 12, 27));
            Assert.Equal("1", ExcelUtils.GetValueByCell(saved, 12, 28));
            Assert.Equal("VBTTVG", ExcelUtils.GetValueByCell(saved, 12, 29));
            Assert.Equal("DINH GIA LAI", ExcelUtils.GetValueByCell(saved, 12, 30));
            Assert.Equal("SB", ExcelUtils.GetValueByCell(saved, 12, 31));
            Assert.Equal("1,500,000,000", ExcelUtils.GetValueByCell(saved, 12, 32));
            Assert.Equal("900,000,000", ExcelUtils.GetValueByCell(saved, 12, 34));
            Assert.Equal("03/20/2024", ExcelUtils.GetValueByCell(saved, 12, 39));
            Assert.Equal("YES", ExcelUtils.GetValueByCell(saved, 12, 45));
        }

        [Fact]
        public void CloseandCheckRefusesWhileTheMasterIsUnsaved()
        {
            var mainClass = this.OpenMaster();
            // Changing a cell without saving leaves the master dirty, so CloseandCheck refuses and
            // sets ThongBao.
            ExcelUtils.SetValueByCell(mainClass.worksheetAll, 12, 26, "LOS-7");

            Assert.False(mainClass.CloseandCheck());
            Assert.Equal("File chưa save, hãy save file trước!!!", mainClass.ThongBao);
        }

        [Fact]
        public void NumberToTextVNReadsTheAmountInVietnamese()
        {
            Assert.Equal("Một triệu hai trăm năm mươi nghìn đồng", OfficeUtils.NumberToTextVN(1250000));
            // 2021 shows an empty hundreds place read as "không trăm", and 105 shows a zero tens
            // place read as "linh".
            Assert.Equal("Hai nghìn không trăm hai mươi mốt đồng", OfficeUtils.NumberToTextVN(2021));
            Assert.Equal("Một trăm linh năm đồng", OfficeUtils.NumberToTextVN(105));
            Assert.Equal("Mười lăm đồng", OfficeUtils.NumberToTextVN(15));
            // Zero reads as "Không đồng" rather than an empty string.
            Assert.Equal("Không đồng", OfficeUtils.NumberToTextVN(0));
        }
    }
}
