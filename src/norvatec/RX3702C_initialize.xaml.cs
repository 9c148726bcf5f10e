/*
 * Dialog that loads the shared DVDD IO index into its selector; on confirm it stores the choice,
 * sets the initialized flag, raises dvdd_io_selectchanged and closes.
 */
using System.Windows;

namespace norvatec
{
    /// <summary>
    /// RX3702C_initialize.xaml 的交互逻辑
    /// </summary>
    public partial class RX3702C_initialize : Window
    {
        public delegate void initDelegate(object sender, RoutedEventArgs e);
        public event initDelegate dvdd_io_selectchanged;
        public RX3702C_initialize()
        {
            InitializeComponent();
            // Preselects the stored index so reopening shows the last choice.
            DVDD_IO_SEL.SelectedIndex = RX3702C_Function.DVDD_IO_index;
            confirm.Click += Confirm_Click;
        }
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            RX3702C_Function.DVDD_IO_index = DVDD_IO_SEL.SelectedIndex;
            RX3702C_Function.initialzed = true;
            // Raised after the static fields are written, so handlers see the new index.
            dvdd_io_selectchanged(sender, e);
            this.Close();
        }
    }
}
