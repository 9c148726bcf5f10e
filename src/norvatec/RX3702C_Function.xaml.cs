/*
 * Defines the RX3702C control window's fixed chip data and the control arrays its handlers share,
 * then builds the register list when constructed. Static tables give the register geometry, four
 * SPI packet templates and lookups for reference clock, filter centre, bandwidth and ADC drive.
 * Instance arrays hold per-channel controls and tuning values. The constructor initializes the
 * XAML, then calls the register-list layout, the list file load and the default load, in that
 * order.
 */
using System.Windows;
using System.Windows.Controls;
using DocumentFormat.OpenXml.Office2010.ExcelAc;
namespace norvatec
{
    public partial class RX3702C_Function : Window
    {
        #region 芯片参数
        /// <summary>
        /// ChipName must stay declared above RegsList_Path: static initializers run in text order,
        /// and a null name would turn the path into .../RegsList/_RegsList.txt.
        /// </summary>
        private static string ChipName = "RX3702C";//芯片型号
        private static int NumOfRegs = 83;//芯片内部的寄存器数量
        /// <summary>
        /// Six hex characters give 24 bits per register value.
        /// </summary>
        private static int RegBytes = 6;//寄存器位数（十六进制字符数）
        /// <summary>
        /// With 83 registers and 14 rows per column, the list needs six columns: five full ones and
        /// a last one holding 13.
        /// </summary>
        private static int ListRow = 14;//寄存器列表每列的行数
        //寄存器列表文件路径
        private static string RegsList_Path = System.AppDomain.CurrentDomain.BaseDirectory + "/RegsList/" + ChipName + "_RegsList.txt";
        //SPI通讯包的定义
        private static string[] DealSend = { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" };//发送
        /// <summary>
        /// All four packet templates hold ten two-character entries. In the send and read
        /// templates, the XX entries are positions that the template leaves unfixed.
        /// </summary>
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };//接收
        private static string[] DealRead = { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };//读取
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };//读回
        //各通道默认本振，下标1~4对应RX1~RX4
        private static double[] DefaultLO = { 1615.68, 1580, 1250, 1584, 1249 };
        //参考钟频率（MHz）及对应寄存器值
        private static double[] Crystal_Value = { 10, 16.32, 16.368, 19.2, 20, 20.0026, 25, 26, 30, 30.72, 38.4, 40 };
        /// <summary>
        /// Parallel to Crystal_Value by index, and several clocks share one setting. For example,
        /// 16.32 and 16.368 MHz both map to 1, and 20 and 20.0026 MHz both map to 3.
        /// </summary>
        private static int[] Crystal_RegValSEL = { 0, 1, 1, 2, 3, 3, 4, 5, 6, 6, 7, 7 };
        //滤波器中心频率（MHz），0为低通模式
        private static double[] CenterFreq_Value = { 0, 8, 10, 12, 14, 15.48, 16, 18, 20, 22 };
        //滤波器带宽（MHz）
        private static double[] BandWidth_Value_LPF = { 20, 30, 40, 50, 60, 70, 80 };
        private static double[] BandWidth_Value_BPF = { 0.4, 2, 10, 18, 20, 30, 40 };
        //ADC驱动电流（mA）
        private static double[] ADC_Driver_Value = { 0, 2.2, 4.4, 6.6, 8.8, 11, 13.2, 15.4, 17.6, 19.8, 22, 24.2, 26.4, 28.6, 30.8, 33 };
        #endregion
        #region 变量数组 与其他
        /// <summary>
        /// These four arrays are sized to NumOfRegs, and each element is null until assigned, so
        /// any code reading these controls needs them filled first.
        /// </summary>
        TextBox[] RegsList = new TextBox[NumOfRegs];
        TextBox[] BackGround = new TextBox[NumOfRegs];
        TextBox[] DefaultList = new TextBox[NumOfRegs];
        Label[] RegsLabel = new Label[NumOfRegs];
        private bool OwnerShow = true;
        private bool COM_Bool = false;
        /// <summary>
        /// The per-channel arrays sized 5 line up with DefaultLO, where indexes 1 to 4 stand for
        /// RX1 to RX4.
        /// </summary>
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
        /// <summary>
        /// Static, so its value is shared by every instance of this window.
        /// </summary>
        public static bool initialzed { get; set; }
        /// <summary>
        /// Its signature matches RoutedEventHandler, so ordinary WPF event handler methods can be
        /// bound to it.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public RX3702C_Function()
        {
            this.InitializeComponent();

            //寄存器列表框
            RegsList_Layout(ListRow);
            // Runs after the layout call and reads the file at RegsList_Path.
            RegsList_Load(RegsList_Path);
            Default_Load();

        }
    }
}
