/*
 * Offers four format choices; a click raises the matching event with the click's sender and
 * arguments, then closes the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace norvatec
{
    /// <summary>
    /// RegsListSave_RX3901.xaml 的交互逻辑
    /// </summary>
    public partial class RegsListSave_RX3901 : Window
    {
        /// <summary>
        /// Shaped like a routed click handler so the button's arguments pass straight through to
        /// subscribers.
        /// </summary>
        public delegate void listDelegate(object sender, RoutedEventArgs e);
        public event listDelegate formatConfirm1;
        public event listDelegate formatConfirm2;
        public event listDelegate formatConfirm3;
        public event listDelegate formatConfirm4;
        public RegsListSave_RX3901()
        {
            InitializeComponent();
            // Button formatN forwards to event formatConfirmN.
            format1.Click += FormatConfirm1;
            format2.Click += FormatConfirm2;
            format3.Click += FormatConfirm3;
            format4.Click += FormatConfirm4;
        }
        private void FormatConfirm1(object sender, RoutedEventArgs e)
        {
            // The subscriber runs before Close, while the dialog is still open, and must be
            // attached before the click.
            formatConfirm1(sender, e);
            this.Close();
        }
        private void FormatConfirm2(object sender, RoutedEventArgs e)
        {
            formatConfirm2(sender, e);
            this.Close();
        }
        private void FormatConfirm3(object sender, RoutedEventArgs e)
        {
            formatConfirm3(sender, e);
            this.Close();
        }
        private void FormatConfirm4(object sender, RoutedEventArgs e)
        {
            formatConfirm4(sender, e);
            this.Close();
        }
        /// <summary>
        /// Handler-shaped overload that only closes the window.
        /// </summary>
        private void Close(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
