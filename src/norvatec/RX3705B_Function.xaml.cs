/*
 * Partial WPF window class that, when constructed, lays out a register list, loads register
 * definitions from one of two paths chosen by the static ChipSerial, and then applies defaults.
 * The navigation handlers raise subscriber events and then call Window_Closed. Window_Closed
 * releases the serial port when COM_Bool marks it open, and shows the owner again unless OwnerShow
 * was cleared. The remaining fields hold per-channel control and value arrays that the other parts
 * of the class share.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace norvatec
{
    /// <summary>
    /// RX3705B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3705B_Function : Window
    {
        /// <summary>
        /// Only 0 picks the RX3705 path, both in the constructor and in Chips_Select_Click. Any
        /// other value takes the RX3707 branch, so this must be set before the window is
        /// constructed.
        /// </summary>
        public static int ChipSerial { get; set; }//默认为0为3705，1为3707
        public static int DVDD_IO_index { get; set; }
        public static bool initialzed { get; set; }
        /// <summary>
        /// True while the serial port is open; Window_Closed replaces it with the value returned by
        /// MainWindow.PortClose.
        /// </summary>
        private bool COM_Bool;
        private static int DenominatorOffset;
        public RX3705B_Function()
        {
            InitializeComponent();

            RegsList_Layout(ListRow);
            // The path is fixed at construction time, so changing ChipSerial later does not reload
            // an open window.
            if (ChipSerial == 0) { RegsList_Load(RegsList_Path); }
            else { RegsList_Load(RegsList_Path_RX3707); }
            Default_Load();
        }

        #region 界面跳转事件
        public event myDelegate support_Click;
        /// <summary>
        /// Fills the shared support contact fields on MainWindow before raising the event, so the
        /// subscriber reads them already set; with no subscriber, nothing is changed and no event
        /// fires.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例省示例市示例区示例路1号"; 
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }
        /// <summary>
        /// Routes the one button to the selection handler that matches ChipSerial, using the same 0
        /// versus other-value test as the constructor.
        /// </summary>
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            if (ChipSerial == 0)
            {
                RX3705B_Select_Click(sender, e);
            }
            else
            {
                RX3707_Select_Click(sender, e);
            }
        }
        public event myDelegate RX3705B_select_click;
        /// <summary>
        /// Clearing OwnerShow before calling Window_Closed keeps the owner window hidden when this
        /// window closes for a chip selection.
        /// </summary>
        private void RX3705B_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3705B_select_click != null)
            {
                RX3705B_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        public event myDelegate RX3707_select_click;
        private void RX3707_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3707_select_click != null)
            {
                RX3707_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        /// <summary>
        /// Also called directly by both selection handlers. It closes the port only when COM_Bool
        /// is set, restores the owner only while OwnerShow is true, and then closes this window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow)
            {
                Owner.Visibility = Visibility.Visible;
            }
            Close();
        }
        #endregion

		#region This Regs Define
        /// <summary>
        /// Defaults to true so an ordinary close shows the owner again; only the two chip-selection
        /// handlers set it to false.
        /// </summary>
        private bool OwnerShow=true;
        /// <summary>
        /// Each of these four arrays is sized by NumOfRegs, giving one entry per register position.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private TextBox[] BackGround = new TextBox[NumOfRegs];
        private TextBox[] DefaultList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        #endregion

		#region RX_channel Reg Define
        /// <summary>
        /// Each of these arrays has five entries, one per channel slot, matching the five-slot
        /// control arrays below.
        /// </summary>
        private int[] ISEL = new int[5];
        private int[] QTune=new int[5];
        private int[] RCTune = new int[5];
        private int[] OBUF_I=new int[5];
        private int[] OBUF_ISEL = new int[5];
        private int[] BW_Index = new int[5];
        private int[] Num_Index = new int[5];
        private int[] ADCBUF_ISEL = new int[5];

        /// <summary>
        /// Six entries, one more than the five-slot channel arrays, like constant_val, FDR_int,
        /// Switch and Crystal.
        /// </summary>
        private double[] FDR = new double[6];
        private int[] constant_val = new int[6] ;
        private int[] FDR_int= new int[6];
        /// <summary>
        /// Seven fixed values; QTDSI and QTST below also have seven entries.
        /// </summary>
        private int[] FilterSetVal = new int[7] { 2, 2, 2, 4, 3, 1, 3 };

        private int[] FreqCenterLastStepValue = new int[5];
        private TextBox[] LO = new TextBox[5];
        private CheckBox[] Switch = new CheckBox[6];
        private ComboBox[] Crystal = new ComboBox[6];
        private CheckBox[] AGC = new CheckBox[5];
        private ComboBox[] RFGain = new ComboBox[5];
        private ComboBox[] IFAGain = new ComboBox[5];
        private ComboBox[] PGAGain = new ComboBox[5];
        private ComboBox[] OBFGain = new ComboBox[5];
        private TextBox[] AngGain = new TextBox[5];
        private TextBox[] DigGain = new TextBox[5];
        private ComboBox[] CenterFreq = new ComboBox[5];
        private ComboBox[] BandWidth = new ComboBox[5];
        private ComboBox[] OutputMode = new ComboBox[5];
        private ComboBox[] LO_Mode = new ComboBox[5];
        private ComboBox[] LO_Mode_Copy = new ComboBox[5];
        private ComboBox[] FilterMode = new ComboBox[5];
        private ComboBox[] Target = new ComboBox[5];
        private CheckBox[] Crystal_Div = new CheckBox[5];
        private ComboBox[] ADCGain = new ComboBox[5];

        private CheckBox[] MixCal_Switch = new CheckBox[5];
        private CheckBox[] PhaseCal_Switch = new CheckBox[5];
        private ComboBox[] MixCal = new ComboBox[5];
        private ComboBox[] MixCal_I_RX = new ComboBox[5];
        private ComboBox[] MixCal_Q_RX = new ComboBox[5];
        private ComboBox[] PhaseCal_I_RX = new ComboBox[5];
        private ComboBox[] PhaseCal_Q_RX = new ComboBox[5];
        private Label[] CH_Label_PW_I_RX = new Label[5];
        private Label[] CH_Label_PW_Q_RX = new Label[5];
        private Label[] CH_Label_PH_I_RX = new Label[5];
        private Label[] CH_Label_PH_Q_RX = new Label[5];
        #endregion

		#region RX_CalReg Define
        /// <summary>
        /// Three-entry groups, sized separately from the five-slot channel arrays.
        /// </summary>
        private CheckBox[] Filter_Bypass = new CheckBox[3];
        private ComboBox[] RCTUNE_Offset = new ComboBox[3];
        private CheckBox[] RCTUNE_Offset_Allow = new CheckBox[3];
        #endregion

		#region 动态波形显示
        private Label[] Shift = new Label[5];
        private int[] QTDSI = new int[7] { 5, 10, 10, 10, 10, 13, 10 };
        private int[] QTST = new int[7] { 10, 10, 10, 15, 15, 15, 20 };
        private int[] TIA_GAINATT = new int[5];
        #endregion

		#region Tx_Demood
        /// <summary>
        /// String grid of 36 rows by 4 columns.
        /// </summary>
        private string[,] TX_Power_dataTable = new string[36, 4];
		#endregion

		#region CLK Chip Define
        /// <summary>
        /// Five entries, matching the channel slot count.
        /// </summary>
        private int[] SamSwVal = new int[5];
        #endregion
	}
}
