using System.Windows;
using System.Windows.Controls;
using DocumentFormat.OpenXml.Office2010.ExcelAc;
namespace norvatec
{
    public partial class RX3702C_Function : Window
    {
        #region 变量数组 与其他
        TextBox[] RegsList = new TextBox[NumOfRegs];
        TextBox[] BackGround = new TextBox[NumOfRegs];
        TextBox[] DefaultList = new TextBox[NumOfRegs];
        Label[] RegsLabel = new Label[NumOfRegs];
        private bool OwnerShow = true;
        private bool COM_Bool = false;
        private int[] ISEL = new int[5];
        private int[] QTune = new int[5];
        private int[] RCTune = new int[5];
        private int[] OBUF_I = new int[5];
        private int[] OBUF_ISEL = new int[5];
        private int[] BW_Index = new int[5];
        private int[] Num_Index = new int[5];
        private double[] FDR = new double[6];
        private int[] constant_val = new int[6];
        private int[] FDR_int = new int[6];
        private int[] ADCBUF_ISEL = new int[5];
        int[] FilterSetVal = new int[] { 2, 2, 2, 4, 3, 1, 3 };
        int[] FreqCenterLastStepValue = new int[5];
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
        ComboBox[] OutputMode = new ComboBox[5];
        ComboBox[] LO_Mode = new ComboBox[5];
        ComboBox[] LO_Mode_Copy = new ComboBox[5];
        ComboBox[] FilterMode = new ComboBox[5];
        ComboBox[] Target = new ComboBox[5];
        CheckBox[] Crystal_Div = new CheckBox[5];
        ComboBox[] ADCGain = new ComboBox[5];
        // Cal
        CheckBox[] MixCal_Switch = new CheckBox[5];
        CheckBox[] PhaseCal_Switch = new CheckBox[5];
        ComboBox[] MixCal = new ComboBox[5];
        ComboBox[] MixCal_I_RX = new ComboBox[5];
        ComboBox[] MixCal_Q_RX = new ComboBox[5];
        ComboBox[] PhaseCal_I_RX = new ComboBox[5];
        ComboBox[] PhaseCal_Q_RX = new ComboBox[5];
        Label[] CH_Label_PW_I_RX = new Label[5];
        Label[] CH_Label_PW_Q_RX = new Label[5];
        Label[] CH_Label_PH_I_RX = new Label[5];
        Label[] CH_Label_PH_Q_RX = new Label[5];
        ComboBox[] RCTUNE_Offset = new ComboBox[5];
        CheckBox[] RCTUNE_Offset_Allow = new CheckBox[5];
        Label[] Shift = new Label[5];
        int[] QTDSI = new int[] { 5, 10, 10, 10, 10, 13, 10 };
        int[] QTST = new int[] { 10, 10, 10, 15, 15, 15, 20 };
        //ADC使用
        private static int DenominatorOffset;//分母基础值
        int[] TIA_GAINATT = new int[5];
        public static int ChipSerial { get; set; }
        public static int DVDD_IO_index { get; set; }
        #endregion
        public static bool initialzed { get; set; }
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public RX3702C_Function()
        {
            this.InitializeComponent();

            //寄存器列表框
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();

        }
    }
}
