/*
 * Displays the info, date and amount-in-words held in StaticClass and, when closed, shows again
 * the main window it was given.
 */
using System;
using System.Windows;

namespace Excel_Tool_V2
{
    /// <summary>
    /// Interaction logic for Second.xaml
    /// </summary>
    public partial class Second : Window
    {
        #region fields
        private MainWindow mainWindow;
        #endregion
        #region constructor
        public Second(MainWindow mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            // Read once here; nothing in this window refreshes them if StaticClass changes later.
            Infor.Text = StaticClass._infor;
            Date.Text = StaticClass._date;
            TextMoney.Text = StaticClass._textmoney;
        }
        #endregion
        #region event
        private void SecondClosed(object sender, EventArgs e)
        {
            mainWindow.Show();
        }
        #endregion
    }
}
