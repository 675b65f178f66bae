/*
 * Keeps the form fields used to fill one row of a main Excel workbook and, in one layout, to
 * append a matching row to a second tool workbook. Each field change raises a property-change
 * notification. OpenFileAll and OpenFileTool load the two workbooks through ExcelUtils. SelectRow
 * takes the row number from the main workbook's active cell, and CheckInfro, CheckData and
 * ExcuteDatatoExcel all key on that SelectedRow string. The baohiemmodel flag chooses between two
 * field layouts in RefreshData, CheckData and ExcuteDatatoExcel, while BindingBH and BindingDG
 * reload the choice lists and defaults for each layout. ExcuteDatatoExcel writes fields into fixed
 * column numbers, turns typed dates into yyyyMMdd or MM/dd/yyyy strings, saves, and reports the
 * result in ThongBao; CloseandCheck closes both workbooks once the main one is saved.
 */
namespace Excel_Tool_V2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Excel;
    using Range = Microsoft.Office.Interop.Excel.Range;

    /// <summary>
    /// Most string properties follow one pattern: a backing field plus a setter that stores the
    /// value and then calls OnPropertyChanged with the property's own name. That name string must
    /// match the property exactly, or listeners never see the change.
    /// </summary>
    public class MainClass : ViewModelBase
    {
        /// <summary>
        /// The full paths are plain auto-properties with no change notification; OpenFileAll and
        /// OpenFileTool set only the display names, not these paths.
        /// </summary>
        public string FileAllPath { get; set; }
        public string FileToolPath { get; set; }

        private string infor;

        /// <summary>
        /// Status text. CheckInfro writes the two looked-up cell values here, or an error text when
        /// no row or no main worksheet is set.
        /// </summary>
        public string Information
        {
            get
            {
                return this.infor;
            }

            set
            {
                this.infor = value;
                this.OnPropertyChanged("Information");
            }
        }

        private string fileallname;

        /// <summary>
        /// Display name of the main workbook, set from the chosen path by OpenFileAll; the
        /// constructor starts it with a placeholder text.
        /// </summary>
        public string FileAllName
        {
            get
            {
                return this.fileallname;
            }

            set
            {
                this.fileallname = value;
                this.OnPropertyChanged("FileAllName");
            }
        }

        private string filetoolname;

        public string FileToolName
        {
            get
            {
                return this.filetoolname;
            }

            set
            {
                this.filetoolname = value;
                this.OnPropertyChanged("FileToolName");
            }
        }

        private string thongbao;

        /// <summary>
        /// Outcome message set by ExcuteDatatoExcel and CloseandCheck, and cleared to null by
        /// RefreshData.
        /// </summary>
        public string ThongBao
        {
            get
            {
                return this.thongbao;
            }

            set
            {
                this.thongbao = value;
                this.OnPropertyChanged("ThongBao");
            }
        }

        private string row;

        /// <summary>
        /// Row number kept as a string of digits, such as "12". SelectRow fills it, and every
        /// ExcelUtils cell call on the main worksheet receives it unchanged. Null means no row is
        /// chosen, which CheckInfro and CheckData test for.
        /// </summary>
        public string SelectedRow
        {
            get
            {
                return this.row;
            }

            set
            {
                this.row = value;
                this.OnPropertyChanged("SelectedRow");
            }
        }

        private string textlos;

        /// <summary>
        /// Written to column 26 in the first layout and to column 25 in the other.
        /// </summary>
        public string TextLOS
        {
            get
            {
                return this.textlos;
            }

            set
            {
                this.textlos = value;
                this.OnPropertyChanged("TextLOS");
            }
        }

        private string textdatelos;

        /// <summary>
        /// Date text for column 52, first layout only. Only its digits are used, read as day (2),
        /// month (2) and year (4), so it needs at least eight digits.
        /// </summary>
        public string TextDateLOS
        {
            get
            {
                return this.textdatelos;
            }

            set
            {
                this.textdatelos = value;
                this.OnPropertyChanged("TextDateLOS");
            }
        }

        /// <summary>
        /// Choice lists such as this one are auto-properties, so replacing them, as BindingBH does,
        /// raises no change notification; only ListCTBH below notifies.
        /// </summary>
        public List<string> ListTTBH { get; set; }

        private string selectedttbh;

        /// <summary>
        /// Written to main column 27 and tool column 5 in the first layout.
        /// </summary>
        public string SelectedTTBH
        {
            get
            {
                return this.selectedttbh;
            }

            set
            {
                this.selectedttbh = value;
                this.OnPropertyChanged("SelectedTTBH");
            }
        }

        private List<string> listctybh = new List<string>();
        /// <summary>
        /// Raises a notification when replaced. RefreshData and BindingDG swap it between the
        /// eighteen named entries and a three-entry list, and SelectedCTBH always indexes whichever
        /// list is current.
        /// </summary>
        public List<string> ListCTBH
        {
            get
            {
                return this.listctybh;
            }

            set
            {
                this.listctybh = value;
                this.OnPropertyChanged("ListCTBH");
            }
        }

        private string selectedctbh;

        /// <summary>
        /// Written to column 28 in both layouts and to tool column 6 in the first. It holds an
        /// entry of the current list, so after a list swap it is reset, as RefreshData, BindingDG
        /// and BindingBH do.
        /// </summary>
        public string SelectedCTBH
        {
            get
            {
                return this.selectedctbh;
            }

            set
            {
                this.selectedctbh = value;
                this.OnPropertyChanged("SelectedCTBH");
            }
        }

        private string textmoney;

        /// <summary>
        /// Amount field for column 29 and tool column 7. CheckData treats only "" as missing, so
        /// null passes that check. The second branch of RefreshData prefills it with a fixed text.
        /// </summary>
        public string TextMoneySCThu
        {
            get
            {
                return this.textmoney;
            }

            set
            {
                this.textmoney
                     = value;
                this.OnPropertyChanged("TextMoneySCThu");
            }
        }

        public List<string> ListLBH { get; set; }

        private string selectedlbh;

        /// <summary>
        /// Written to main column 30 and tool column 8 in the first layout only.
        /// </summary>
        public string SelectedLBH
        {
            get
            {
                return this.selectedlbh;
            }

            set
            {
                this.selectedlbh = value;
                OnPropertyChanged("SelectedLBH");
            }
        }

        private string ghichu;

        /// <summary>
        /// Second layout only: written to column 30 and prefilled with a fixed text by RefreshData
        /// and BindingDG.
        /// </summary>
        public string Ghichu
        {
            get
            {
                return this.ghichu;
            }

            set
            {
                this.ghichu = value;
                this.OnPropertyChanged("Ghichu");
            }
        }

        private string textstartdate;

        /// <summary>
        /// Shared by both layouts. In the first it is a start date whose digits become yyyyMMdd for
        /// column 31 and tool column 9. In the second it is written unchanged to column 31 and
        /// prefilled with "SB".
        /// </summary>
        public string TextStartDateORMaSB
        {
            get
            {
                return this.textstartdate;
            }

            set
            {
                this.textstartdate = value;
                this.OnPropertyChanged("TextStartDateORMaSB");
            }
        }

        private string textenddate;

        /// <summary>
        /// Also shared. In the first layout it is an end date converted to yyyyMMdd for column 32
        /// and tool column 10. In the second its raw text goes to both column 32 and column 33.
        /// </summary>
        public string TextEndDateORGTT
        {
            get
            {
                return this.textenddate;
            }

            set
            {
                this.textenddate = value;
                this.OnPropertyChanged("TextEndDateORGTT");
            }
        }

        public List<string> ListGCBH { get; set; }

        private string selectedgcbh;

        /// <summary>
        /// Written to column 33 in the first layout only.
        /// </summary>
        public string SelectedGCBH
        {
            get
            {
                return this.selectedgcbh;
            }

            set
            {
                this.selectedgcbh = value;
                this.OnPropertyChanged("SelectedGCBH");
            }
        }

        public List<string> ListKQKT { get; set; }

        private string selectedkqkt;

        /// <summary>
        /// Written to column 36 in both layouts; every reset selects index 0.
        /// </summary>
        public string SelectedKQKT
        {
            get
            {
                return this.selectedkqkt;
            }

            set
            {
                this.selectedkqkt = value;
                this.OnPropertyChanged("SelectedKQKT");
            }
        }

        private string nowtime;

        /// <summary>
        /// Time stamp text for column 41. The constructor and BindingBH use the short time form,
        /// while RefreshData uses the long form.
        /// </summary>
        public string NowTime
        {
            get
            {
                return this.nowtime;
            }

            set
            {
                this.nowtime = value;
                this.OnPropertyChanged("NowTime");
            }
        }

        private string nowdate;

        public string NowDate
        {
            get
            {
                return this.nowdate;
            }

            set
            {
                this.nowdate = value;
                this.OnPropertyChanged("NowDate");
            }
        }


        /// <summary>
        /// Plain auto-properties without notification. The constructor, RefreshData and BindingBH
        /// reset them to fixed values, and they are written to columns 43 and 44.
        /// </summary>
        public string CVKSTT { get; set; }
        public string LTH { get; set; }

        public List<string> ListTTNL { get; set; }

        private string selectedttnl;

        /// <summary>
        /// Written to column 45. The first layout defaults to index 1 and the second to index 0.
        /// </summary>
        public string SelectedTTNL
        {
            get
            {
                return this.selectedttnl;
            }

            set
            {
                this.selectedttnl = value;
                this.OnPropertyChanged("SelectedTTNL");
            }
        }

        private string chungtu;

        /// <summary>
        /// Written to column 35. Its default text differs between the two layouts, and each reset
        /// path puts back the text for its own layout.
        /// </summary>
        public string TextChungTu
        {
            get
            {
                return this.chungtu;
            }

            set
            {
                this.chungtu = value;
                this.OnPropertyChanged("TextChungTu");
            }
        }

        private string gtvtt;

        /// <summary>
        /// Second layout only: written to column 34. CheckData requires it to be non-null, and
        /// RefreshData sets it to "", which passes that check.
        /// </summary>
        public string GTVTT
        {
            get
            {
                return this.gtvtt;
            }

            set
            {
                this.gtvtt = value;
                this.OnPropertyChanged("GTVTT");
            }
        }

        private string dateDGL;

        /// <summary>
        /// Second layout only: its first eight digits become yyyyMMdd in column 27. RefreshData
        /// resets it to "", which has no digits, so a write attempted before it is filled throws in
        /// GetRange and ends with the error message.
        /// </summary>
        public string DateDGL
        {
            get
            {
                return this.dateDGL;
            }

            set
            {
                this.dateDGL
                     = value;
                this.OnPropertyChanged("DateDGL");
            }
        }

        private string ngaytbb;

        /// <summary>
        /// Date text for column 39 in both layouts, written as MM/dd/yyyy from its digits. No reset
        /// path in this class clears it.
        /// </summary>
        public string NgayTBB
        {
            get
            {
                return this.ngaytbb;
            }

            set
            {
                this.ngaytbb = value;
                this.OnPropertyChanged("NgayTBB");
            }
        }

        private string textbks;

        public string TextBKS
        {
            get
            {
                return this.textbks;
            }

            set
            {
                this.textbks = value;
                this.OnPropertyChanged("TextBKS");
            }
        }

        private string textsokhung;

        public string TextSoKhung
        {
            get
            {
                return this.textsokhung;
            }

            set
            {
                this.textsokhung
                     = value;
                this.OnPropertyChanged("TextSoKhung");
            }
        }

        private string textsomay;

        public string TextSoMay
        {
            get
            {
                return this.textsomay;
            }

            set
            {
                this.textsomay
                     = value;
                this.OnPropertyChanged("TextSoMay");
            }
        }

        private string readmoney;

        public string ReadMoney
        {
            get
            {
                return this.readmoney;
            }

            set
            {
                this.readmoney
                     = value;
                this.OnPropertyChanged("ReadMoney");
            }
        }

        /// <summary>
        /// True selects the first layout in RefreshData, CheckData and ExcuteDatatoExcel, and false
        /// selects the second. It is a public field, so changing it raises no notification, and
        /// BindingBH and BindingDG leave it unchanged.
        /// </summary>
        public bool baohiemmodel = true;

        #region Excel

        /// <summary>
        /// The All set comes from OpenFileAll and the Tool set from OpenFileTool. Each stays null
        /// until its file is opened, which SelectRow and CheckInfro test for before using them.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application xlAppAll;
        public Microsoft.Office.Interop.Excel.Application xlAppTool;

        public Workbook WorkBookAll;
        public Workbook WorkBookTool;

        public Worksheet worksheetAll;
        public Worksheet worksheetTool;

        private Microsoft.Office.Interop.Excel.Application xlApp;
        #endregion

        /// <summary>
        /// Fills the choice lists and picks defaults by index, so each index must stay inside its
        /// list. ListCTBH[16] is the seventeenth of eighteen entries, and ListLBH[10] is the entry
        /// numbered 11. RefreshData and BindingBH repeat the same values and indexes, so a change
        /// to a list or index has to be made in all three places.
        /// </summary>
        public MainClass()
        {


            xlApp = new Microsoft.Office.Interop.Excel.Application();

            ListTTBH = new List<string>
            {
                        "YES",
                        "N0",
            };

            ListCTBH = new List<String>()
            {
                "BH.BAOLONG", "BH.BAOMINH", "BH.BAOVIET",
                "BH.BIDV.BIC", "BH.BUUDIEN.PTI", "BH.DAUKHI.PVI",
                "BH.FUBON.VN", "BH.HANGKHONG", "BH.KHAC",
                "BH.LIBERTY", "BH.LIENHIEP.UIC", "BH.NGANHANGNONGNGHIEP.ABIC",
                "BH.QUANDOI", "BH.SHBVINACOMIN.SVIC", "BH.TOANCAU",
                "BH.VIENDONG", "BH.XANGDAU.PJICO", "BH.XUANTHANH"
            };

            ListLBH = new List<string>()
            {
                "1.BH cho HH van chuyen bang dg bien","2.BH cho HH van chuyen bang dg bo","3.BH cho HH v.chuyen= dg thuy noi d",
                "4.BH cho HH van chuyen = dg sat","5.BH cho HH v.chuyen =dg Hang khong","6.BH than tau bien","7.BH than tau song",
                "8.BH than tau ca","9.BH hoa hoan va cac RR d.biet HH","10.BH XD va lap dat cho cong trinh",
                "11.BH thiet hai vat chat xe co gioi","12.BH may moc va thiet bi dien tu","13.BH than may bay va phu tung mbay",
                "14.BH nha tu nhan","15.BH chong chay no"
            };

            ListGCBH = new List<string>()
            {
                "GSSV TOOL","GSSV TOOL 2"
            };

            ListKQKT = new List<string>()
            {
                "Tuân thủ","Chờ bổ sung hồ sơ","Trả về ĐVKD",
                "Sai MĐSDV","Có dấu hiệu nghi vấn gian lận",
                "Có dấu hiệu rủi ro","Đã tất toán"
            };

            ListTTNL = new List<string>
            {
                "YES", "NO",
            };

            SelectedTTBH = ListTTBH[0];
            SelectedCTBH = ListCTBH[16];
            SelectedLBH = ListLBH[10];
            SelectedKQKT = ListKQKT[0];
            SelectedGCBH = ListGCBH[0];
            NowTime = DateTime.Now.ToShortTimeString();
            NowDate = DateTime.Now.ToShortDateString();
            CVKSTT = "USER01.TT4";
            LTH = "1";
            // Index 1 is "NO"; the second layout switches this to index 0.
            SelectedTTNL = ListTTNL[1];
            FileAllName = "Chưa chọn file nào";
            FileToolName = "Chưa chọn file nào";
            Information = "Chọn dòng cell trước khi bấm Check Infor";
            TextChungTu = "ĐKX, GCN BH, HĐBH, chuyển quyền thụ hưởng, hoá đơn, phiếu thu, xác nhận tt";
        }

        /// <summary>
        /// Asks for a path; an empty string returns with every field unchanged. Otherwise the tuple
        /// from ExcelUtils.OpenExcelFile supplies the application, the worksheet and the workbook,
        /// in that order, and they replace any earlier ones.
        /// </summary>
        public void OpenFileAll()
        {
            var path = OfficeUtils.GetPathDialog("Chon file Excel Tong", "All file|*.*");
            if (path == "")
                return;
            var result = ExcelUtils.OpenExcelFile(path, 1);
            FileAllName = OfficeUtils.GetFileNameByPath(path);
            xlAppAll = result.Item1;
            worksheetAll = result.Item2;
            WorkBookAll = result.Item3;
        }

        /// <summary>
        /// Same steps as OpenFileAll, but stores into the Tool set, which ExcuteDatatoExcel appends
        /// to and CloseandCheck closes.
        /// </summary>
        public void OpenFileTool()
        {
            var path = OfficeUtils.GetPathDialog("Chon file Excel Tong", "All file|*.*");
            if (path == "")
                return;
            var result = ExcelUtils.OpenExcelFile(path, 1);
            FileToolName = OfficeUtils.GetFileNameByPath(path);
            xlAppTool = result.Item1;
            worksheetTool = result.Item2;
            WorkBookTool = result.Item3;
        }
        /// <summary>
        /// Returns silently until the main workbook is open. The active cell's A1 address, such as
        /// "$E$12", is reduced to its digit characters, giving "12". The column is discarded, so
        /// only the active cell's row matters, and that cell must be selected in the Excel instance
        /// opened by OpenFileAll.
        /// </summary>
        public void SelectRow()
        {
            if (this.xlAppAll == null)
                return;
            string address = xlAppAll.ActiveCell.get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
            var digits = Reg.MacthesCollection(address, @"\d");
            this.SelectedRow = new String(digits.ToArray());
        }

        /// <summary>
        /// Reads columns 5 and 7 of the selected row in the main worksheet and shows them joined by
        /// " - ", so the row can be checked before anything is written. SelectedRow is not read
        /// again from Excel here, so SelectRow must run first.
        /// </summary>
        public void CheckInfro()
        {
            if (this.SelectedRow != null && this.worksheetAll != null)
            {
                var value1 = ExcelUtils.GetValueByCell(this.worksheetAll, this.SelectedRow, 5);
                var value2 = ExcelUtils.GetValueByCell(this.worksheetAll, this.SelectedRow, 7);
                this.Information =  value1 + " - " + value2;
            }
            else
            {
                this.Information = @"Kiểm tra lại Dòng Cel hoặc Excel File";
            }
        }

        /// <summary>
        /// Resets the form for the next row. The first branch restores the constructor's defaults,
        /// with TextMoneySCThu set to "" so that CheckData counts it as missing. The second branch
        /// installs the three-entry ListCTBH and fixed texts for the other layout; it sets
        /// SelectedTTNL twice, and the later index 0 is the value kept. Neither branch clears
        /// NgayTBB, TextDateLOS or the workbook handles.
        /// </summary>
        public void RefreshData()
        {
            if (baohiemmodel)
            {
                Information = "Chọn dòng cell trước khi bấm Check Infor";
                SelectedRow = null;
                TextLOS = null;
                ThongBao = null;
                SelectedTTBH = ListTTBH[0];
                SelectedCTBH = ListCTBH[16];
                SelectedLBH = ListLBH[10];
                SelectedKQKT = ListKQKT[0];
                SelectedGCBH = ListGCBH[0];
                // Uses the long time string here, unlike the short form in the constructor and
                // BindingBH.
                NowTime = DateTime.Now.ToLongTimeString();
                NowDate = DateTime.Now.ToShortDateString();
                CVKSTT = "USER01.TT4";
                LTH = "1";
                SelectedTTNL = ListTTNL[1];
                TextMoneySCThu = "";
                TextStartDateORMaSB = null;
                TextEndDateORGTT = null;
                TextChungTu = "ĐKX, GCN BH, HĐBH, chuyển quyền thụ hưởng, hoá đơn, phiếu thu, xác nhận tt";
            }
            else
            {
                Information = "Chọn dòng cell trước khi bấm Check Infor";
                SelectedRow = null;
                TextLOS = null;
                ThongBao = null;
                NowTime = DateTime.Now.ToLongTimeString();
                NowDate = DateTime.Now.ToShortDateString();
                CVKSTT = "USER01.TT4";
                LTH = "1";
                SelectedTTNL = ListTTNL[1];
                DateDGL = "";
                ListCTBH = new List<string>()
                {
                    "1","2","3"
                };
                SelectedCTBH = ListCTBH[0];
                Ghichu= "DINH GIA LAI";
                TextStartDateORMaSB = "SB";
                TextMoneySCThu = "VBTTVG";
                TextEndDateORGTT = "";
                GTVTT = "";
                SelectedKQKT = ListKQKT[0];
                SelectedTTNL = ListTTNL[0];
                TextChungTu = "GCN QSDĐ, Chứng thư, ĐKX, BCĐG, VBTTVG";
            }
        }

        /// <summary>
        /// Returns false when every listed field is filled and true when at least one is missing.
        /// Each field is checked for null except TextMoneySCThu, which is compared with "", so a
        /// null amount is accepted. The second layout also requires Ghichu and GTVTT.
        /// </summary>
        public bool CheckData()
        {
            if (baohiemmodel)
            {
                if (SelectedRow != null &&
                TextLOS != null &&
                TextMoneySCThu != "" &&
                TextStartDateORMaSB != null &&
                TextEndDateORGTT != null &&
                NowTime != null &&
                NowDate != null &&
                CVKSTT != null &&
                LTH != null
                   )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else 
            {
                if (SelectedRow != null &&
                TextLOS != null &&
                TextMoneySCThu != "" &&
                TextStartDateORMaSB != null &&
                Ghichu != null &&
                TextEndDateORGTT != null &&
                GTVTT !=null &&
                NowTime != null &&
                NowDate != null &&
                CVKSTT != null &&
                LTH != null
                   )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Closes both workbooks and returns true only when WorkBookAll reports no unsaved changes;
        /// otherwise it sets ThongBao and returns false. Any exception, such as from a null
        /// workbook, also returns true. If WorkBookTool is null, the main workbook has already been
        /// closed by the time the exception is thrown.
        /// </summary>
        public bool CloseandCheck()
        {
            bool result = false;
            try
            {
                if (WorkBookAll.Saved == true)
                {
                    result = true;
                    WorkBookAll.Close();
                    WorkBookTool.Close();

                }
                else
                {
                    ThongBao = @"File chưa save, hãy save file trước!!!";
                }
            }
            catch (Exception)
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Scans column 5 of the tool worksheet from row 6 through row 499 for the first cell whose
        /// value is null or empty, starting from 6. ExcuteDatatoExcel runs the same scan itself.
        /// </summary>
        public void FindEmptyToolRow()
        {
            int row = 6;
            for (int i = 6; i < 500; i++)
            {
                var cell = (Range)this.worksheetTool.Cells[i, 5];
                if (cell.Value == "" || cell.Value == null || cell.Value == String.Empty)
                {
                    row = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Writes the form into the selected row of the main worksheet and, in the first layout,
        /// appends a shorter record to the tool worksheet, then saves each through its
        /// application's ActiveWorkbook. Cells are written one at a time, so an exception part-way,
        /// such as a date with fewer than eight digits, leaves the earlier cells written but
        /// unsaved and shows the outer catch's message. Column numbers are fixed and must match the
        /// sheet layout.
        /// </summary>
        public void ExcuteDatatoExcel ()
        {
            if (baohiemmodel)
            {
                try
                {
                    // Becomes true only after the main workbook saves, and a failed tool save sets
                    // it back to false, so the success message needs every attempted save to
                    // succeed. If worksheetAll is null it stays false.
                    bool CheckSave = false;
                    if (this.worksheetAll != null)
                    {
                        // LOS
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 26, TextLOS);
                        // TTBH                     
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 27, SelectedTTBH);
                        // CTBH                      
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 28, SelectedCTBH);
                        // Tien 
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 29, TextMoneySCThu);
                        // Loại
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 30, SelectedLBH);
                        // Start Date                     
                        var startDigits = Reg.MacthesCollection(TextStartDateORMaSB, @"\d");
                        // Only the digits of the typed date are kept, read as dd, MM and yyyy. The
                        // digits 0,5,0,3,2,0,2,4 (typed as 05/03/2024 or 05032024) give 05, 03 and
                        // 2024, and the cell gets "20240305". Digits beyond the eighth are
                        // ignored, and fewer than eight make GetRange throw.
                        var startDay = new String(startDigits.GetRange(0, 2).ToArray());
                        var startMonth = new String(startDigits.GetRange(2, 2).ToArray());
                        var startYear = new String(startDigits.GetRange(4, 4).ToArray());
                        string startDate = startYear + startMonth + startDay;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 31, startDate);
                        // End Date  
                        var endDigits = Reg.MacthesCollection(TextEndDateORGTT, @"\d");
                        // Same digit split as the start date, written as yyyyMMdd to column 32.
                        var endDay = new String(endDigits.GetRange(0, 2).ToArray());
                        var endMonth = new String(endDigits.GetRange(2, 2).ToArray());
                        var endYear = new String(endDigits.GetRange(4, 4).ToArray());
                        string endDate =  endYear + endMonth + endDay ;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 32, endDate);
                        // Giam sat
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 33, SelectedGCBH);
                        // Chung tu
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 35, TextChungTu);
                        // Ket qua kiem tra
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 36, SelectedKQKT);
                        // TGTTBH                    
                        var tbbDigits = Reg.MacthesCollection(NgayTBB, @"\d");
                        var tbbDay = new String(tbbDigits.GetRange(0, 2).ToArray());
                        var tbbMonth = new String(tbbDigits.GetRange(2, 2).ToArray());
                        var tbbYear = new String(tbbDigits.GetRange(4, 4).ToArray());
                        // Unlike columns 31 and 32, this date is written month first with slashes:
                        // the digits 0,5,0,3,2,0,2,4 give "03/05/2024".
                        string tbbDate = tbbMonth + "/" + tbbDay + "/" + tbbYear;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 39, tbbDate);
                        // Time
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 41, NowTime);
                        // Date
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 42, NowDate);
                        // CVKSTT
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 43, CVKSTT);
                        // Số LTH
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 44, LTH);
                        // Trạng thái nợ
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 45, SelectedTTNL);
                        // HSD BH
                        var hsdDigits = Reg.MacthesCollection(TextDateLOS, @"\d");
                        var hsdDay = new String(hsdDigits.GetRange(0, 2).ToArray());
                        var hsdMonth = new String(hsdDigits.GetRange(2, 2).ToArray());
                        var hsdYear = new String(hsdDigits.GetRange(4, 4).ToArray());
                        // Same month-first format as column 39, taken from TextDateLOS into column
                        // 52.
                        string hsdDate = hsdMonth + "/" + hsdDay + "/" + hsdYear;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 52, hsdDate);
                        try
                        {
                            // Saves whichever workbook is active in the main application, which
                            // need not be WorkBookAll if another workbook in that instance is
                            // active.
                            this.xlAppAll.ActiveWorkbook.Save();
                            CheckSave = true;
                        }
                        catch (Exception)
                        {
                            CheckSave = false;
                        }

                    }
                    // The tool record is written independently of whether the main block above
                    // ran.
                    if (this.worksheetTool != null)
                    {
                        // Tim dong trong
                        var rowAdd = 6;
                        int i = 6;
                        // Finds the first row from 6 to 499 whose column 5 is null or empty. If
                        // every row is filled, rowAdd keeps 6 and that row is overwritten.
                        while (i < 500)
                        {
                            var cell = (Range)this.worksheetTool.Cells[i, 5];
                            if ((cell.Value == "" ||
                        cell.Value == null ||
                        cell.Value == String.Empty))
                            {
                                rowAdd = i;
                                break;
                            }
                            i++;
                        }
                        // Copies column 1 of the selected main row into column 4 of the new tool
                        // row, followed by the same fields the main row received.
                        var tmpk = ExcelUtils.GetValueByCell(this.worksheetAll, SelectedRow, 1);
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 4, tmpk);
                        // TTBH   
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 5, SelectedTTBH);
                        // CTBH   
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 6, SelectedCTBH);
                        // Tien 
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 7, TextMoneySCThu);
                        // Loại
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 8, SelectedLBH);
                        // Start Date   
                        var startDigits = Reg.MacthesCollection(TextStartDateORMaSB, @"\d");
                        var startDay = new String(startDigits.GetRange(0, 2).ToArray());
                        var startMonth = new String(startDigits.GetRange(2, 2).ToArray());
                        var startYear = new String(startDigits.GetRange(4, 4).ToArray());
                        // Same yyyyMMdd conversion as for main column 31, repeated here for tool
                        // column 9.
                        string startDate = startYear + startMonth + startDay;
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 9, startDate);
                        // End Date  
                        var endDigits = Reg.MacthesCollection(TextEndDateORGTT, @"\d");
                        var endDay = new String(endDigits.GetRange(0, 2).ToArray());
                        var endMonth = new String(endDigits.GetRange(2, 2).ToArray());
                        var endYear = new String(endDigits.GetRange(4, 4).ToArray());
                        string endDate = endYear + endMonth + endDay;
                        ExcelUtils.SetValueByCell(this.worksheetTool, rowAdd, 10, endDate);
                        try
                        {
                            // A successful save leaves CheckSave as the main save set it; only a
                            // failure changes it.
                            this.xlAppTool.ActiveWorkbook.Save();
                        }
                        catch (Exception)
                        {
                            CheckSave = false;
                        }


                    }
                    if (CheckSave) { ThongBao = @"Done, Refesh Data đi nhé!!!"; }
                    else { ThongBao = @"Bị tắc rồi. Save thủ công đi!!!"; }
                }
                catch
                {
                    ThongBao = @"Có sự cố, kiểm tra lại nội dung excel!!!";
                }

            }
            else
            {
                // The second layout writes only to the main worksheet. The tool workbook is
                // untouched, and the LBH, TTBH and TextDateLOS fields are not written.
                try
                {
                    bool CheckSave = false;
                    if (this.worksheetAll != null)
                    {
                        // LOS
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 25, TextLOS);
                        var dglDigits = Reg.MacthesCollection(DateDGL, @"\d");
                        var dglDay = new String(dglDigits.GetRange(0, 2).ToArray());
                        var dglMonth = new String(dglDigits.GetRange(2, 2).ToArray());
                        var dglYear = new String(dglDigits.GetRange(4, 4).ToArray());
                        // DateDGL's digits become yyyyMMdd in column 27: the digits
                        // 1,0,1,2,2,0,2,3 give "20231210".
                        string dglDate = dglYear + dglMonth + dglDay;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 27, dglDate);
                        // CTBH                      
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 28, SelectedCTBH);
                        // Tien 
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 29, TextMoneySCThu);
                        // Ghi chu
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 30, Ghichu);
                        // Ma SB
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 31, TextStartDateORMaSB);
                        // GTT
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 32, TextEndDateORGTT);
                        // The same text goes to both column 32 and column 33.
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 33, TextEndDateORGTT);
                        // GTVTT
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 34, GTVTT);
                        // Chung tu
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 35, TextChungTu);
                        // Ket qua kiem tra
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 36, SelectedKQKT);
                        // TGTTBH                    
                        var tbbDigits = Reg.MacthesCollection(NgayTBB, @"\d");
                        var tbbDay = new String(tbbDigits.GetRange(0, 2).ToArray());
                        var tbbMonth = new String(tbbDigits.GetRange(2, 2).ToArray());
                        var tbbYear = new String(tbbDigits.GetRange(4, 4).ToArray());
                        string tbbDate = tbbMonth + "/" + tbbDay + "/" + tbbYear;
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 39, tbbDate);
                        // Time
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 41, NowTime);
                        // Date
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 42, NowDate);
                        // CVKSTT
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 43, CVKSTT);
                        // Số LTH
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 44, LTH);
                        // Trạng thái nợ
                        ExcelUtils.SetValueByCell(this.worksheetAll, SelectedRow, 45, SelectedTTNL);
                        try
                        {
                            this.xlAppAll.ActiveWorkbook.Save();
                            CheckSave = true;
                        }
                        catch (Exception)
                        {
                            CheckSave = false;
                        }

                    }
                    // As in the first layout, the success message requires worksheetAll to be set
                    // and its save to succeed.
                    if (CheckSave) { ThongBao = @"Done, Refesh Data đi nhé!!!"; }
                    else { ThongBao = @"Bị tắc rồi. Save thủ công đi!!!"; }
                }
                catch
                {
                    ThongBao = @"Có sự cố, kiểm tra lại nội dung excel!!!";
                }

            }
        }

        /// <summary>
        /// Switches the choice data to the second layout without changing baohiemmodel. It installs
        /// the three-entry ListCTBH, selects "1", and sets the same fixed texts as the second
        /// branch of RefreshData. Other selections, such as SelectedKQKT, keep their current
        /// values.
        /// </summary>
        public void BindingDG()
        {
            ListCTBH = new List<string>()
            {
                "1","2","3"
            };
            SelectedCTBH = ListCTBH[0];
            Ghichu = "DINH GIA LAI";
            TextStartDateORMaSB = "SB";
            SelectedTTNL = ListTTNL[0];
            TextChungTu = "GCN QSDĐ, Chứng thư, ĐKX, BCĐG, VBTTVG";
        }

        /// <summary>
        /// Rebuilds every choice list and default for the first layout, matching the constructor
        /// except that the file names are left as they are. This restores the named ListCTBH that
        /// BindingDG replaced. Only the ListCTBH replacement raises a change notification, because
        /// the other lists are auto-properties.
        /// </summary>
        public void BindingBH()
        {
            ListTTBH = new List<string>
            {
                        "YES",
                        "N0",
            };

            ListCTBH = new List<String>()
            {
                "BH.BAOLONG", "BH.BAOMINH", "BH.BAOVIET",
                "BH.BIDV.BIC", "BH.BUUDIEN.PTI", "BH.DAUKHI.PVI",
                "BH.FUBON.VN", "BH.HANGKHONG", "BH.KHAC",
                "BH.LIBERTY", "BH.LIENHIEP.UIC", "BH.NGANHANGNONGNGHIEP.ABIC",
                "BH.QUANDOI", "BH.SHBVINACOMIN.SVIC", "BH.TOANCAU",
                "BH.VIENDONG", "BH.XANGDAU.PJICO", "BH.XUANTHANH"
            };

            ListLBH = new List<string>()
            {
                "1.BH cho HH van chuyen bang dg bien","2.BH cho HH van chuyen bang dg bo","3.BH cho HH v.chuyen= dg thuy noi d",
                "4.BH cho HH van chuyen = dg sat","5.BH cho HH v.chuyen =dg Hang khong","6.BH than tau bien","7.BH than tau song",
                "8.BH than tau ca","9.BH hoa hoan va cac RR d.biet HH","10.BH XD va lap dat cho cong trinh",
                "11.BH thiet hai vat chat xe co gioi","12.BH may moc va thiet bi dien tu","13.BH than may bay va phu tung mbay",
                "14.BH nha tu nhan","15.BH chong chay no"
            };

            ListGCBH = new List<string>()
            {
                "GSSV TOOL","GSSV TOOL 2"
            };

            ListKQKT = new List<string>()
            {
                "Tuân thủ","Chờ bổ sung hồ sơ","Trả về ĐVKD",
                "Sai MĐSDV","Có dấu hiệu nghi vấn gian lận",
                "Có dấu hiệu rủi ro","Đã tất toán"
            };

            ListTTNL = new List<string>
            {
                "YES", "NO",
            };

            SelectedTTBH = ListTTBH[0];
            // Index 16 relies on the eighteen-entry list just built, not on the three-entry list
            // from BindingDG.
            SelectedCTBH = ListCTBH[16];
            SelectedLBH = ListLBH[10];
            SelectedKQKT = ListKQKT[0];
            SelectedGCBH = ListGCBH[0];
            NowTime = DateTime.Now.ToShortTimeString();
            NowDate = DateTime.Now.ToShortDateString();
            CVKSTT = "USER01.TT4";
            LTH = "1";
            SelectedTTNL = ListTTNL[1];
            Information = "Chọn dòng cell trước khi bấm Check Infor";
            TextChungTu = "ĐKX, GCN BH, HĐBH, chuyển quyền thụ hưởng, hoá đơn, phiếu thu, xác nhận tt";
        }
    }
}
