/*
 * Code-behind for the RX3701B function window. The constructor runs InitializeComponent and then
 * three loading steps in a fixed order. The support button stores contact details in static
 * MainWindow fields and then raises support_Click. The chip-select button raises
 * RX3701B_select_click and closes the window without bringing its owner back. Closing the window
 * closes the serial port if COM_Bool is set, and makes the owner visible again if OwnerShow is
 * still true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows.Threading;

namespace norvatec
{
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Records whether the serial port is open; Window_Closed passes it to MainWindow.PortClose
        /// and stores the value that comes back.
        /// </summary>
        bool COM_Bool = false;
        public static int ChipSerial { get; set; }
        /// <summary>
        /// While true, closing the window makes Owner visible again; RX3701B_Select_Click clears it
        /// so that switching chips leaves the owner hidden.
        /// </summary>
        private bool OwnerShow = true;
        /// <summary>
        /// Indexed by register number; BackGround and DefaultList are created with the same size.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private TextBox[] BackGround = new TextBox[NumOfRegs];
        private TextBox[] DefaultList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        int[] ISEL = new int[5];
        int[] QTune = new int[5];
        int[] RCTune = new int[5];
        int[] OBUF_I = new int[5];
        int[] OBUF_ISEL = new int[5];
        int[] BW_Index = new int[5];
        int[] Num_Index = new int[5];
        double[] FDR = new double[6];
        int[] constant_val = new int[6];
        int[] FDR_int = new int[6];
        int[] QTDSI = { 5, 10, 10, 10, 10, 13, 10 };
        int[] QTST = { 10, 10, 10, 15, 15, 15, 20 };
        int[] TX_PPA_Index = new int[59];
        int[] TX_LPF_Index = new int[59];
        int[] TX_PPA_NC3Q2_Index = new int[48];
        int[] TX_LPF_NC3Q2_Index = new int[48];
        int[] TX_MIX_NC3Q2_Index = new int[48];
        int[] TX_IBIAS_NC3Q2_Index = new int[48];
        int[] TIA_GAINATT = new int[5];
        TextBox[] LO = new TextBox[5];
        CheckBox[] Switch = new CheckBox[6];
        ComboBox[] Crystal = new ComboBox[6];
        CheckBox[] AGC = new CheckBox[5];
        ComboBox[] RFGain = new ComboBox[5];
        ComboBox[] IFAGain = new ComboBox[5];
        ComboBox[] PGAGain = new ComboBox[5];
        ComboBox[] OBFGain = new ComboBox[5];
        TextBox[] AngGain = new TextBox[5];
        TextBox[] DigGain = new TextBox[5];
        ComboBox[] CenterFreq = new ComboBox[5];
        ComboBox[] BandWidth = new ComboBox[5];
        ComboBox[] BandWidth_BPF = new ComboBox[5];
        ComboBox[] OutputMode = new ComboBox[5];
        ComboBox[] LO_Mode = new ComboBox[5];
        ComboBox[] FilterMode = new ComboBox[5];
        ComboBox[] Target = new ComboBox[5];
        ComboBox[] Target_show = new ComboBox[5];
        ComboBox[] RCTUNE_Offset = new ComboBox[5];
        CheckBox[] RCTUNE_Offset_Allow = new CheckBox[5];
        CheckBox[] Crystal_Div = new CheckBox[5];
        ComboBox[] ADCGain = new ComboBox[5];
        Label[] Shift = new Label[5];
        public RX3701B_Function()
        {
            // InitializeComponent must run first, because the later steps work with named controls
            // created from the XAML.
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }

        //支持/订购按钮
        public event myDelegate support_Click;
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            //如果support_Click事件中有内容，则按钮显示相应参数在MainWindow中的声明值
            if (support_Click != null)
            {
                // The static MainWindow fields are filled just before the event is raised, so its
                // handlers read these values.
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click.Invoke(sender, e);
            }
        }
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            RX3701B_Select_Click(sender, e);             
        }

        //RX3701B选择按钮
        public event myDelegate RX3701B_select_click;
        private void RX3701B_Select_Click(object sender, RoutedEventArgs e)
        {
            //如果RX3701B_Select_Click事件中有内容
            if (RX3701B_select_click != null) RX3701B_select_click.Invoke(sender, e);
            // Cleared before closing, so Window_Closed skips making the owner visible.
            OwnerShow = false;
            Window_Closed(sender, e);
        }
       
	
        //关闭效果
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool) 
            {
                // The value PortClose returns becomes the new COM_Bool.
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow) 
            {
                // Owner must be set whenever OwnerShow is true; otherwise this line throws
                // NullReferenceException.
                Owner.Visibility = Visibility.Visible;
            }     
            this.Close();
        }


     
    }
}
