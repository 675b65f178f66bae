/*
 * Runs a WPF form whose fields bind to a single MainClass instance, which handles the file, row
 * and Excel work. The baohiemModel flag switches the form between two layouts, insurance and
 * valuation, and most handlers branch on it. Scan handlers hide the window, capture screen text
 * through ScaningUtil, keep only its digits, and write a reformatted date or amount into a
 * MainClass property. CheckStatus copies three values into StaticClass before it creates the
 * Second window and hides this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Threading;
using System.Diagnostics;
using Excel_Tool_V2.Properties;

namespace Excel_Tool_V2
{
    /// <summary>
    /// Process-wide holder for the amount text, date text and information text. CheckStatus writes
    /// these fields right before it constructs Second, and each call overwrites the previous
    /// values.
    /// </summary>
    public static class StaticClass { 
        
         public static string _textmoney;
         public static string _date;
         public static string _infor;

    }
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        
        #region fields
        /// <summary>
        /// Records whether Click_CT has widened the window. It starts false, and each click toggles
        /// the width between 525 and 750.
        /// </summary>
        bool expand;
        /// <summary>
        /// True selects the insurance layout. BindingBH and BindingDG always set this together with
        /// mainClass.baohiemmodel, so the window and MainClass agree on the mode.
        /// </summary>
        bool baohiemModel;

       
        /// <summary>
        /// Created once in the constructor and also used as the DataContext, so XAML bindings and
        /// the handlers act on the same object.
        /// </summary>
        public MainClass mainClass;
        #endregion
        #region constructor
        public MainWindow()
        {
          
            InitializeComponent();
            mainClass = new MainClass();
           
            // The instance is created on the line above, so bindings resolve against it as soon as
            // the context is set.
            this.DataContext = mainClass;
            
            this.Topmost = true;

            //Other
            expand = false;
       
            //Bảo hiểm
            baohiemModel = true;
            // The form starts in insurance mode, so these controls are hidden to match. BindingDG
            // is the handler that later shows them.
            DateDG.Visibility = Visibility.Hidden;
            ScanDG.Visibility = Visibility.Hidden;
            Ghichu.Visibility = Visibility.Hidden;
            LabelGTVTT.Visibility = Visibility.Hidden;
            TextBoxGTVTT.Visibility = Visibility.Hidden;
            TBoxGCBHorGTDGL.Visibility = Visibility.Hidden;
        }
        #endregion
        #region event
        private void ClickFileAll(object sender, RoutedEventArgs e)
        {

            mainClass.OpenFileAll();

        }

        private void ClickFileTool(object sender, RoutedEventArgs e)
        {
            mainClass.OpenFileTool();
        }

        private void SelectedRow(object sender, RoutedEventArgs e)
        {
            mainClass.SelectRow();
        }

        private void CheckInfor(object sender, RoutedEventArgs e)
        {
            mainClass.CheckInfro();
        }

        private void ScanLOS(object sender, RoutedEventArgs e)
        {
            // The window is hidden, then the UI thread sleeps 500 ms, which gives the window time
            // to disappear before the screen snip. The form is unresponsive during the wait.
            this.Hide();
            System.Threading.Thread.Sleep(500);
            mainClass.TextLOS = ScaningUtil.SnippingToText();
            this.Show();
        }

        private void ScanDateLOS(object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Threading.Thread.Sleep(500);
            string text = ScaningUtil.SnippingToText();
            // Keeps only the digit characters of the scanned text, in order, so separators such as
            // "/", "." or spaces are dropped.
            List<char> digits =  Reg.MacthesCollection(text, @"\d");
            try
            {
                // Example: the scan "05.03.24" gives digits 050324, so day is "05", month is "03"
                // and year is "24", producing "05/03/2024". Fewer than 4 digits makes GetRange
                // throw, and the empty catch leaves TextDateLOS unchanged.
                string day = new string(digits.GetRange(0,2).ToArray());
                string month = new string(digits.GetRange(2,2).ToArray());
                string year = new string(digits.GetRange(4, digits.Count - 4).ToArray());
                // Only this handler prefixes "20", so it expects a two-digit year. Exactly four
                // digits would yield "dd/mm/20".
                mainClass.TextDateLOS = day + "/" + month + "/20" + year;
            }
            catch { }
            this.Show();
        }

        private void ScanMoney(object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Threading.Thread.Sleep(500);
            string text = ScaningUtil.SnippingToText();
            List<char> digits = Reg.MacthesCollection(text, @"\d");
            string money = new string(digits.ToArray());
            // Example: "1.250.000 đ" gives "1250000", which formats as "1,250,000" with the
            // current culture's group separator. The "0,0" pattern forces at least two digits, so
            // 5 becomes "05". An empty digit string or a value beyond Int64 throws, and the catch
            // leaves the property unchanged.
            try { mainClass.TextMoneySCThu = String.Format("{0:0,0}", Convert.ToInt64(money)); } catch { }
            this.Show();
        }

        private void ScanStartDate(object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Threading.Thread.Sleep(500);
            // Clears any red colour that StartDateChange set earlier, before the new value is
            // written.
            StartDate.Foreground = Brushes.Black;
            string text = ScaningUtil.SnippingToText();
            List<char> digits = Reg.MacthesCollection(text, @"\d");
            try
            {
                string day = new string(digits.GetRange(0, 2).ToArray());
                string month = new string(digits.GetRange(2, 2).ToArray());
                string year = new string(digits.GetRange(4, digits.Count - 4).ToArray());
                // Unlike ScanDateLOS, the year digits are used as-is. For example, "05032024"
                // becomes "05/03/2024".
                mainClass.TextStartDateORMaSB = day + "/" + month + "/" + year;
            }
            catch { }
            this.Show();

        }

        private void ScanEndDateORGTT(object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Threading.Thread.Sleep(500);
            // In insurance mode the shared field holds the end date. In valuation mode it holds
            // the amount and is parsed exactly as in ScanMoney.
            if (baohiemModel)
            {
                EndDate.Foreground = Brushes.Black;
                string text = ScaningUtil.SnippingToText();
                List<char> digits = Reg.MacthesCollection(text, @"\d");
                try
                {
                    string day = new string(digits.GetRange(0, 2).ToArray());
                    string month = new string(digits.GetRange(2, 2).ToArray());
                    string year = new string(digits.GetRange(4, digits.Count - 4).ToArray());
                    mainClass.TextEndDateORGTT = day + "/" + month + "/" + year;
                }
                catch { }
            }
            else
            {
                string text = ScaningUtil.SnippingToText();
                List<char> digits = Reg.MacthesCollection(text, @"\d");
                string money = new string(digits.ToArray());
                try { mainClass.TextEndDateORGTT = String.Format("{0:0,0}", Convert.ToInt64(money)); } catch { }

            }
            this.Show();
        }

        private void CheckStatus(object sender, RoutedEventArgs e)
        {
            // In insurance mode the amount comes from Money, and the date is the range "start -
            // end", for example "01/01/2024 - 31/12/2024". In valuation mode EndDate holds the
            // amount and DateDG holds the date.
            if (baohiemModel)
            {
                StaticClass._textmoney = Money.Text;
                StaticClass._date = StartDate.Text+" - "+EndDate.Text;
                StaticClass._infor = mainClass.Information;

                // This window is passed to Second and only hidden, not closed, so it can be shown
                // again.
                Second second = new Second(this);
                second.Topmost = true;
                second.Show();
                this.Hide();
            }
            else
            {
                StaticClass._textmoney = EndDate.Text;
                StaticClass._date = DateDG.Text;
                StaticClass._infor = mainClass.Information;

                Second second = new Second(this);
                second.Topmost = true;
                second.Show();
                this.Hide();
            }
        }

        private void GetNowTime(object sender, RoutedEventArgs e)
        {
            // Both the time here and the date below use the current culture's short format.
            mainClass.NowTime =  DateTime.Now.ToShortTimeString();
        }

        private void GetNowDate(object sender, RoutedEventArgs e)
        {
            mainClass.NowDate = DateTime.Now.ToShortDateString();
        }

        private void Refresh(object sender, RoutedEventArgs e)
        {
            mainClass.RefreshData();
        }

        private void Run(object sender, RoutedEventArgs e)
        {

            // A true result from CheckData means a value is missing. The export runs only when it
            // returns false.
            if (mainClass.CheckData())
            {
                mainClass.ThongBao = "Có giá trị chưa được nạp vào!!!";

            }
            else
            {
                mainClass.ExcuteDatatoExcel();
                
            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            // While the label still shows the initial no-file text, the window closes without
            // asking MainClass. Otherwise CloseandCheck decides, and a false result keeps the
            // window open.
            if (NameAll.Content == "Chưa chọn file nào")
            {
                this.Close();
            }
            else
            {
                bool result = mainClass.CloseandCheck();
                if (result == true)
                {
                    this.Close();
                }
                else {
                    return;
                }
            }
        }

        private void StartDateChange(object sender, TextChangedEventArgs e)
        {
            if (baohiemModel)
            {
                // In valuation mode BindingDG relabels this field "Mã SB" and skips date checking.
                // In insurance mode BindingBH sets the label to "Ngày BĐ:", so the check runs.
                if (LabelStartDate.Content != "Mã SB")
                {
                    string text = StartDate.Text;
                    List<char> digits = Reg.MacthesCollection(text, @"\d");
                    // A date counts as valid only with exactly 8 digits. "05/03/2024" passes,
                    // while "5/3/2024" has 6 digits and turns red. All validators share ThongBao,
                    // so a valid field clears a message that another field set.
                    if (digits.Count != 8)
                    {
                        StartDate.Foreground = Brushes.Red;
                        mainClass.ThongBao = "Dữ liệu ngày ĐB sai!!!";
                    }
                    else
                    {
                        StartDate.Foreground = Brushes.Black;
                        mainClass.ThongBao = null;
                    }
                }
            }
            else {
                StartDate.Foreground = Brushes.Black;
                mainClass.ThongBao = null;
            }
            
        }

        private void EndDateChange(object sender, TextChangedEventArgs e)
        {
            if (baohiemModel)
            {
                // In insurance mode NgayTBB follows the end date on every edit. In valuation mode
                // DateDgChange sets it from DateDG instead.
                mainClass.NgayTBB = EndDate.Text;
                string text = EndDate.Text;
                List<char> digits = Reg.MacthesCollection(text, @"\d");
                if (digits.Count != 8)
                {
                    EndDate.Foreground = Brushes.Red;
                    mainClass.ThongBao = "Dữ liệu ngày KT sai!!!";
                }
                else
                {
                    EndDate.Foreground = Brushes.Black;
                    mainClass.ThongBao = null;
                }
            }
            else {
                // In valuation mode EndDate holds the amount, so its digits are shown as
                // Vietnamese words in ReadMoney. For example, "1,250,000" becomes 1250000 before
                // conversion.
                if (EndDate.Text == null || EndDate.Text == "")
                {
                    ReadMoney.Content = null;
                    return;
                }
                
                    List<char> digits = Reg.MacthesCollection(EndDate.Text, @"\d");
                    string TextStr = new string(digits.ToArray());
                    if (TextStr == "")
                    {
                        ReadMoney.Content = null;
                        return;
                    }
                    decimal money = Convert.ToDecimal(TextStr);
                    ReadMoney.Content = OfficeUtils.NumberToTextVN(money);

              
            }
            
           
        }

        private void MoneyChange(object sender, TextChangedEventArgs e)
        {
           
            if (baohiemModel) {
                // Skips conversion when the label reads "Số chứng thư:", the valuation caption. In
                // valuation mode this handler does nothing, and ReadMoney is driven by
                // EndDateChange.
                if (Money.Text == null || Money.Text == "" || SoTien_SoChungTu.Content == "Số chứng thư:")
                {
                    ReadMoney.Content = null;
                    return;
                }
                
                    List<char> digits = Reg.MacthesCollection(Money.Text, @"\d");
                    string TextStr = new string(digits.ToArray());
                    if (TextStr == "")
                    {
                        ReadMoney.Content = null;
                        return;
                    }
                    decimal money = Convert.ToDecimal(TextStr);
                    ReadMoney.Content = OfficeUtils.NumberToTextVN(money);
            }
            
        }

        private void Click_CT(object sender, RoutedEventArgs e)
        {
            if (expand == false)
            {
                expand = true;
                this.Width = 750;
                ChungTu.IsChecked = true;
            }
            else
            {
                expand = false;
                this.Width = 525;
                ChungTu.IsChecked = false;
            }
        }

        private void BindingBH(object sender, RoutedEventArgs e)
        {
            baohiemModel = true;
            // The MainClass flag is set before BindingBH and RefreshData run, so both calls see
            // the new mode.
            mainClass.baohiemmodel = true;

            Infor.Width = 400;
            Infor.FontSize = 11;

            ComboTTBH.Visibility = Visibility.Visible;
            LabelTTBH.Content = "Trạng Thái Bảo Hành:";

            DateDG.Visibility = Visibility.Hidden;
            ScanDG.Visibility = Visibility.Hidden;
  
            CongtyBH_DVDG.Content = "Công Ty Bảo Hiểm";

            BtScanMoney.Visibility = Visibility.Visible;
            SoTien_SoChungTu.Content = "Số Tiền:";

            LoaiBHORGhiChu.Content = "Loại Bảo Hiểm:";
            ComboLoaiBHORGhiChu.Visibility = Visibility.Visible;
            Ghichu.Visibility = Visibility.Hidden;

            BtScanStartDate.Visibility = Visibility.Visible;
            LabelStartDate.Content = "Ngày BĐ:";

            LabelEndate_GTT.Content = "Ngày KT:";
            LabelGTVTT.Visibility = Visibility.Hidden;
            TextBoxGTVTT.Visibility = Visibility.Hidden;

            LabelNgayTBB.Content = "Ngày Trên BB:";

            LabelGCBHorGTDGL.Content = "Ghi Chú Bảo Hiểm:";
            ComboGCBHorGTDGL.Visibility = Visibility.Visible;
            TBoxGCBHorGTDGL.Visibility = Visibility.Hidden;

            LabelNgayNLOS.IsEnabled = true;
            LabelNgayNLOS.Content = "Ngày?-LOS";
            btNgayNLOS.Content = "Scan";
            btNgayNLOS.IsEnabled = true;
            TextNgayNLOS.IsEnabled = true;
            // Clears the dash placeholder that BindingDG wrote into the disabled field.
            TextNgayNLOS.Text = "";
            mainClass.BindingBH();
            mainClass.RefreshData();
            mainClass.ThongBao = null;
        }

        private void BindingDG(object sender, RoutedEventArgs e)
        {
            baohiemModel = false;
            // Mirrors BindingBH: both mode flags are set first, then labels are swapped and the
            // valuation-only controls are shown.
            mainClass.baohiemmodel = false;

            Infor.Width = 155;
            Infor.FontSize = 8.5;

            ComboTTBH.Visibility = Visibility.Hidden;
            LabelTTBH.Content = "Ngày ĐG: ";

            DateDG.Visibility = Visibility.Visible;
            ScanDG.Visibility = Visibility.Visible;

            CongtyBH_DVDG.Content = "Đơn vị định giá: ";

            BtScanMoney.Visibility = Visibility.Hidden;
            SoTien_SoChungTu.Content = "Số chứng thư:";
            
            LoaiBHORGhiChu.Content = "Ghi chú: ";
            ComboLoaiBHORGhiChu.Visibility = Visibility.Hidden;
            Ghichu.Visibility = Visibility.Visible;

            BtScanStartDate.Visibility = Visibility.Hidden;
            LabelStartDate.Content = "Mã SB";

            LabelEndate_GTT.Content = "Gía TT:";
            LabelGTVTT.Visibility = Visibility.Visible;
            TextBoxGTVTT.Visibility = Visibility.Visible;

            LabelNgayTBB.Content = "Ngày đến hạn:";

            LabelGCBHorGTDGL.Content = "Gía trị ĐGL:";
            ComboGCBHorGTDGL.Visibility = Visibility.Hidden;
            TBoxGCBHorGTDGL.Visibility = Visibility.Visible;

            LabelNgayNLOS.IsEnabled = false;
            LabelNgayNLOS.Content = "-------";
            btNgayNLOS.IsEnabled = false;
            btNgayNLOS.Content = "----";
            TextNgayNLOS.IsEnabled = false;
            // The disabled LOS-date field is filled with dashes. BindingBH clears it and
            // re-enables the field.
            TextNgayNLOS.Text = "--------------------------";
            mainClass.BindingDG();
            mainClass.RefreshData();
            mainClass.ThongBao = null;
        }
        #endregion

        private void DateDgChange(object sender, TextChangedEventArgs e)
        {
            // The valuation date feeds NgayTBB and uses the same 8-digit rule as the insurance
            // date fields.
            mainClass.NgayTBB = DateDG.Text;
            string text = DateDG.Text;
            List<char> digits = Reg.MacthesCollection(text, @"\d");
            if (digits.Count != 8)
            {
                DateDG.Foreground = Brushes.Red;
                mainClass.ThongBao = "Dữ liệu ngày ĐG sai!!!";
            }
            else
            {
                DateDG.Foreground = Brushes.Black;
                mainClass.ThongBao = null;
            }
        }

        private void ScanDateDg(object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Threading.Thread.Sleep(500);
            DateDG.Foreground = Brushes.Black;
            string text = ScaningUtil.SnippingToText();
            List<char> digits = Reg.MacthesCollection(text, @"\d");
            try
            {
                string day = new string(digits.GetRange(0, 2).ToArray());
                string month = new string(digits.GetRange(2, 2).ToArray());
                string year = new string(digits.GetRange(4, digits.Count - 4).ToArray());
                // The result goes to DateDGL with the year digits unchanged, matching
                // ScanStartDate.
                mainClass.DateDGL = day + "/" + month + "/" + year;
            }
            catch { }
            this.Show();
        }

        private void SelectionCtbhChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem can be null while the list is being reset, so the handler returns
            // early.
            if (ComboCTBH.SelectedItem == null)
            {
                return;
            }
            else if (!baohiemModel)
            {
                // In valuation mode, an item whose text is "1" fills TextMoneySCThu with the fixed
                // code, and any other item clears it. Insurance mode ignores the selection.
                if (ComboCTBH.SelectedItem.ToString() == "1")
                {
                    mainClass.TextMoneySCThu = "VBTTVG";
                }
                else { 
                    mainClass.TextMoneySCThu = "";
                }
            }
        }
    }
}
