using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.IO.Ports;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using System.Windows.Media;
using DocumentFormat.OpenXml.Office2013.Excel;
using System.Security;


namespace norvatec
{
    public partial class RX3705_Function : Window
    {
        //芯片型号参数设置
        private static string ChipName = "RX3705";
        /// <summary>
        /// Sets the length of RegsList, BackGround, DefaultList and RegsLabel and the number of
        /// records loaded, saved and sent over the port; together with RegBytes it fixes the
        /// default file size read at startup, 70 × 7 = 490 bytes.
        /// </summary>
        private static int NumOfRegs = 70;      //总寄存器数
        /// <summary>
        /// Used as a count of hex digits, not bytes: registers are 4 × RegBytes = 24 bits, RegCount
        /// pads its output to this many digits, and each file record is RegBytes characters plus
        /// one separator. The save and send code splits the text at offsets 0, 2 and 4, so every
        /// value needs at least six digits.
        /// </summary>
        private static int RegBytes = 6;        //单个寄存器占用的字节数（4~8）

        /// <summary>
        /// Rows per column in the register grid; RegsList_Layout starts a new column after every 14
        /// entries, so 70 registers fill exactly five columns.
        /// </summary>
        private static int ListRow = 14;        //寄存器列表行数

        /// <summary>
        /// Default register file, read by RegsList_Load at startup and read again whenever a loaded
        /// file fails its format check, so it is also the reference CompareText highlights
        /// differences against.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/" + ChipName + "_RegsList.txt";
        
        //寄存器串口发送字符串转化表（芯片对应型号，软件对应型号）
        //①直接发送：地址10进制
        private static string[] DealSend = new string[10] { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" };
        //②进行最大字节地址替换：待发送地址16进制字符+最大字节地址
        private static string[] DealBackS = new string[10] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };

        //寄存器串口接受字符串转化表（芯片对应型号，软件对应型号）
        //①直接发送：地址10进制
        private static string[] DealRead = new string[10] { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };
        //②进行最大字节地址替换：待发送地址16进制字符+最大字节地址
        private static string[] DealBackR = new string[10] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        //默认本振、参考钟、中心频及带宽参数
        private static double[] DefaultLO = new double[5] { 1615.68, 1195, 2480, 1584, 1249 };
        /// <summary>
        /// Parallel to Crystal_RegValSEL: the crystal combo boxes list these values in this order,
        /// and Reg2_Count maps the selected index to a 3-bit selection code. For example index 3
        /// (19.2 MHz) gives code 2, while indexes 4 and 5 share code 3.
        /// </summary>
        private static double[] Crystal_Value = new double[12] { 10, 16.32, 16.368, 19.2, 20, 20.0026, 25, 26, 30, 30.72, 38.4, 40 };
        private static int[] Crystal_RegValSEL = new int[12] { 0, 1, 1, 2, 3, 3, 4, 5, 6, 6, 7, 7 };
        /// <summary>
        /// Channel 1 center frequencies; index 0 (0 MHz) is treated as low-pass by FilterBW_Reset
        /// and ISEL_QT_Select, and the selected index itself is written into a 3-bit field of
        /// register 4, so the list must stay within eight entries.
        /// </summary>
        private static double[] CenterFreq_Value = new double[7] { 0, 12, 14, 16, 18, 20, 22 };
        /// <summary>
        /// Channel 1 bandwidth candidates: the low-pass list shows all six, while FilterBW_Reset
        /// offers only those of the first three band-pass entries that leave at least 2 MHz below
        /// the center.
        /// </summary>
        private static double[] BandWidth_Value_LPF = new double[6] { 10, 18, 20, 30, 40, 60 };
        private static double[] BandWidth_Value_BPF = new double[6] { 10, 18, 20, 30, 40, 60 };
        /// <summary>
        /// Channel 2 center frequencies; the selected index goes into a 2-bit field of register 5,
        /// so at most four entries fit.
        /// </summary>
        private static double[] CenterFreq_RN_Value = new double[4] { 0, 12.24, 16.36, 18 };
        /// <summary>
        /// Channel 2 offers two bandwidths, so its index fits the 1-bit field written in register
        /// 5.
        /// </summary>
        private static double[] BandWidth_RN_Value_LPF = new double[2] { 4, 8 };
        private static double[] BandWidth_RN_Value_BPF = new double[2] { 4, 8 };

        public static int ChipSerial { get; set; }
        public static int DVDD_IO_index { get; set; }
        public static bool initialzed { get; set; }

        //事件函数
        public event myDelegate support_Click;
        public event myDelegate RX3705_select_click;
        /// <summary>
        /// Signature shared by both public events; subscribers receive the sender and routed
        /// arguments of the click that raised them.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        //控件数组及寄存器计算参数
        private bool OwnerShow = true;
        /// <summary>
        /// Amount subtracted from the fractional denominator 2^22 − 3 in every synthesizer
        /// calculation and mirrored into register 18. It stays 0 unless the Offset box is checked,
        /// in which case DenominatorOffset_Count searches for it; being static, it is shared by all
        /// instances.
        /// </summary>
        private static int DenominatorOffset;
        /// <summary>
        /// Per-channel filter settings indexed by channel number 1 and 2, filled by ISEL_QT_Select
        /// from the config tables and packed into registers 4, 5, 21, 34, 35, 40 and 41. When no
        /// table line matches, they keep their previous values.
        /// </summary>
        private int[] ISEL = new int[5];
        private int[] QTune = new int[5];
        private int[] RCTune = new int[5];
        private int[] OBUF_I = new int[5];
        private int[] OBUF_ISEL = new int[5];
        /// <summary>
        /// Position of the selected bandwidth: the matching line number in a low-pass table or the
        /// index in the band-pass value array. It goes into a 3-bit field of register 4 for channel
        /// 1 and a 1-bit field of register 5 for channel 2.
        /// </summary>
        private int[] BW_Index = new int[5];
        /// <summary>
        /// Number of band-pass entries FilterBW_Reset skipped before the first one it kept, so
        /// SelectedIndex + Num_Index indexes the full bandwidth array.
        /// </summary>
        private int[] Num_Index = new int[5];
        private int[] ADCBUF_ISEL = new int[5];
        /// <summary>
        /// Synthesizer division ratios by slot: 0 is the sampling-clock PLL, 1 and 2 the receive
        /// LOs, 5 the transmit LO. FDR_int keeps each integer part and constant_val the multiplier
        /// (1, 2, 4 or 5) found by the reference divider search.
        /// </summary>
        private double[] FDR = new double[6];
        private int[] constant_val = new int[6];
        private int[] FDR_int = new int[6];
        private int[] FilterSetVal = new int[7] { 2, 2, 2, 4, 3, 1, 3 };
        /// <summary>
        /// Center-frequency index each channel had before its last change; CenterFreq_Changed
        /// forces the I-path output only when this previous index was 0 (low-pass).
        /// </summary>
        private int[] FreqCenterLastStepValue = new int[5];
        /// <summary>
        /// Control arrays are indexed by channel: 1 and 2 are the receive channels and slot 0,
        /// where used, is the transmit LO or the sampling clock. Default_Load fills them, so
        /// anything that runs before it sees null entries.
        /// </summary>
        private TextBox[] LO = new TextBox[5];
        /// <summary>
        /// Slot 0 is the sampling-clock switch; slots 1 and 2 enable the receive channels and are
        /// the sources of the IsEnabled bindings made in ControlsBinding.
        /// </summary>
        private CheckBox[] Switch = new CheckBox[6];
        /// <summary>
        /// Slot 0 is the sampling-clock reference, 1 and 2 the receive channels and 3 the transmit
        /// path; ControlsBinding makes slots 1 to 3 follow slot 0's selection.
        /// </summary>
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
        /// <summary>
        /// Second selector shown instead of LO_Mode while a channel is in band-pass mode;
        /// ControlsBinding binds its SelectedIndex to follow LO_Mode.
        /// </summary>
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
        /// <summary>
        /// Indexed by channel number 1 and 2; each checked state becomes bit 0 of register 34 or
        /// 40.
        /// </summary>
        private CheckBox[] Filter_Bypass = new CheckBox[3];
        private Label[] Shift = new Label[5];
        private int[] QTDSI = new int[7] { 5, 10, 10, 10, 10, 13, 10 };
        private int[] QTST = new int[7] { 10, 10, 10, 15, 15, 15, 20 };
        /// <summary>
        /// Filled by TIA_Change from the AGC state: 2 with AGC on (3 for index 4), 0 otherwise.
        /// </summary>
        private int[] TIA_GAINATT = new int[5];
        /// <summary>
        /// Five sampling-clock switch bits that Reg2_Count writes into register 2, bits 12 down to
        /// 8; SwitchClick and SamClockMode_Changed replace the whole array with one of a few fixed
        /// patterns.
        /// </summary>
        private int[] SamSwVal = new int[5];
        /// <summary>
        /// Transmit power rows from the spreadsheet: column 0 is the value listed in TX_Power_bw1
        /// and columns 1 to 3 are the field values Reg46_Count packs. It holds 34 rows, and rows
        /// not read stay null.
        /// </summary>
        private string[,] TX_Power_dataTable = new string[34, 4];

        /// <summary>
        /// Order matters here: the grid boxes must exist before the default file fills them, and
        /// Default_Load binds controls to those boxes and runs every register calculation.
        /// </summary>
        public RX3705_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            // Fills RegsList, BackGround and DefaultList with identical text, so nothing shows as
            // different until a calculation changes a value.
            RegsList_Load(RegsList_Path);
            Default_Load();
        }       

        //联系我们
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no handler is subscribed; otherwise the contact fields on
            // MainWindow are set first so the subscriber can read them.
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }

        //芯片选择
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            // Forwards to RX3705_Select_Click so this click shares the same event raising and
            // window closing.
            RX3705_Select_Click(sender, e);
        }

        //芯片选择函数
        private void RX3705_Select_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers hear about the chip selection before the window closes.
            if (RX3705_select_click != null)
            {
                RX3705_select_click(sender, e);
            }
            // Cleared so that Window_Closed skips showing the owner window again on this path.
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        #region 退出  
        /// <summary>
        /// Tracks whether this window opened the shared MainWindow port; the read and write
        /// handlers also check the port's own IsOpen before sending anything.
        /// </summary>
        private bool COM_Bool=false;//判断串口是否已打开
        private void Window_Closed(object sender, EventArgs e)
        {
            // The port is closed only when this window has it marked open; PortClose returns the
            // new state.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            // On an ordinary close the owner window becomes visible again; the chip-selection path
            // clears OwnerShow to skip this.
            if (OwnerShow)
            {
                this.Owner.Visibility = Visibility.Visible;
            }
            this.Close();
        }
        #endregion

        //加载默认信息
        private void Default_Load()
        {
            TypeOfTrip.Content = ChipName;

            #region 串口
            //初始化串口
            COM_ComboBox.Items.Clear();
            // Fills the port list with the names the system reports when the window loads.
            string[] str = SerialPort.GetPortNames();
            for (int i = 0; i < str.Length; i++)
            {
                COM_ComboBox.Items.Add(str[i]);
            }
            // If selecting the first port fails, a message reports that no serial device was
            // found.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            //初始化SPI
            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            // Four-wire SPI is the default; Reg1_Count sets bit 23 of register 1 only for index 0
            // (three-wire) and writes the opposite value into bit 15.
            SPI_Select.SelectedIndex = 1;
            #endregion

            #region 加载本振频率
            //本振赋默认值
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[0] = LO_TX;
            // Only the first three DefaultLO entries are shown: slot 0 transmit, 1 and 2 receive;
            // LO_Changed and TX_LO_Changed restore these values after a failed parse.
            for (int i = 0; i <= 2; i++)
            {
                LO[i].Text = DefaultLO[i].ToString();
            }
            #endregion

            #region 加载本振选择
            //本振赋默认值
            LO_Mode[1] = LO_Mode_RX1;
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode_Copy[1] = LO_Mode_Copy_RX1;
            LO_Mode_Copy[2] = LO_Mode_Copy_RX2;
            for (int i = 1; i <= 2; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换");
                LO_Mode[i].Items.Add("IQ交换");
                // LO_Mode starts hidden with the copy selector shown, matching the band-pass
                // centers chosen below; CenterFreq_Changed swaps their visibility when a channel
                // goes low-pass.
                LO_Mode[i].SelectedIndex = 1;

                LO_Mode_Copy[i].Items.Clear();
                LO_Mode_Copy[i].Items.Add("高本振");
                LO_Mode_Copy[i].Items.Add("低本振");

                LO_Mode[i].Visibility = Visibility.Hidden;
                LO_Mode_Copy[i].SelectedIndex = 1;
            }
            #endregion

            //采样钟默认值
            SamClock.Text = "80";

            #region 初始化工作状态
            //工作状态赋默认值
            Switch[0] = SamClock_Switch;
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            #endregion

            #region 加载参考钟选择
            //参考钟选择默认值
            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            Crystal[3] = Crystal_TX;
            // All four crystal lists get the same items and start at index 0 (10 MHz); the
            // bindings made later keep slots 1 to 3 on slot 0's choice.
            for (int i = 0; i < 4; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < Crystal_Value.Length; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }
            #endregion

            #region 初始化AGC开关
            //AGC开关
            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;
            #endregion

            #region 加载AGC目标选择
            //AGC目标选择默认值
            Target[1] = Target1;
            Target[2] = Target2;
            for (int i = 1; i <= 2; i++)
            {
                Target[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                // Sixteen entries from −4.5 to 3.0 dBm in 0.5 dB steps; the index, not the text,
                // goes into a 4-bit field of register 1, so the list cannot grow past 16 items.
                for (int j = 0; j < 16; j++)
                {
                    Target[i].Items.Add((-4.5 + (0.5 * j)).ToString("0.0") + "dBm");
                }
                Target[i].SelectedIndex = 0;
            }
            #endregion

            #region 加载增益选择
            //增益选择默认值
            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            DigGain[1] = DigGain_RX1;
            DigGain[2] = DigGain_RX2;
            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            OBFGain[1] = OBFGain_RX1;
            OBFGain[2] = OBFGain_RX2;
            ADCGain[1] = ADCGain_RX1;
            ADCGain[2] = ADCGain_RX2;

            for (int i = 1; i <= 2; i++)
            {
                // Six RF entries, 22 to 42 dB in 4 dB steps, with index 5 (42 dB) selected.
                // ChannelGain recomputes the dB value as index × 4 + 22, so this list and that
                // formula have to change together.
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                {
                    RFGain[i].Items.Add((j * 4 + 22) + "dB");
                }
                RFGain[i].SelectedIndex = 5;

                PGAGain[i].Items.Clear();
                // 128 PGA entries from 0.0 to 63.5 dB in 0.5 dB steps, one per value of the 7-bit
                // field Reg6_Count writes.
                for (int j = 0; j < 128; j++)
                {
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;

                OBFGain[i].Items.Clear();
                // Eight output-buffer entries in whole dB, one per value of a 3-bit field.
                for (int j = 0; j <= 7; j++)
                {
                    OBFGain[i].Items.Add(j + "dB");
                }
                OBFGain[i].SelectedIndex = 0;

                ADCGain[i].Items.Clear();
                // Eight ADC entries from 0.0 to 3.5 dB in 0.5 dB steps, also packed into 3-bit
                // fields.
                for (int j = 0; j <= 7; j++)
                {
                    ADCGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                ADCGain[i].SelectedIndex = 0;

                // Needs AGC[i] to be assigned, which happens earlier in this method; with the
                // defaults (RF index 5, all others 0) both gain boxes show 42dB.
                ChannelGain(i);
            }
            #endregion

            #region 加载中心频选择
            //中心频初始化
            CenterFreq[1] = CenterFreq1;
            CenterFreq[2] = CenterFreq2;
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            // Channel 1 uses the full center list and rebuilds its bandwidth list through
            // FilterBW_Reset; index 3 is 16 MHz, a band-pass setting.
            for (int i = 1; i <= 1; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < CenterFreq_Value.Length; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 3;
                FilterBW_Reset(i);
            }
            // Channel 2 gets the shorter center list and a fixed two-entry bandwidth list that
            // FilterBW_Reset never rebuilds.
            for (int i = 2; i <= 2; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < CenterFreq_RN_Value.Length; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_RN_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 2;
                BandWidth[i].Items.Clear();
                BandWidth[i].Items.Add(BandWidth_RN_Value_BPF[0].ToString() + "MHz");
                BandWidth[i].Items.Add(BandWidth_RN_Value_BPF[1].ToString() + "MHz");
            }

            // Both bandwidth selections must exist before the filter-mode loop below, because
            // ISEL_QT_Select reads them to find its table line.
            BandWidth[1].SelectedIndex = 0;
            BandWidth[2].SelectedIndex = 1;
            #endregion

            #region 加载工作模式
            //工作模式初始化
            FilterMode[1] = FilterMode1;
            FilterMode[2] = FilterMode2;
            // ISEL_QT_Select runs once per channel only after center frequency and bandwidth are
            // set, so the per-channel filter arrays hold table values before Regs_Count packs
            // them.
            for (int i = 1; i <= 2; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("常规");
                FilterMode[i].Items.Add("高线性");
                FilterMode[i].SelectedIndex = 1;
                ISEL_QT_Select(i);
            }
            #endregion

            #region 加载输出模式
            //输出模式初始化
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            // Indexes 0 to 2 are analog outputs and 3 to 5 digital; Reg3_Count and Reg4_Count both
            // split on index 2, and index 2 (IQ analog) is the default.
            for (int i = 1; i <= 1; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].Items.Add("Q 路模拟输出");
                OutputMode[i].Items.Add("IQ 路模拟输出");
                OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出");
                OutputMode[i].Items.Add("IQ 路4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }
            // Channel 2 offers only the first output entry, so its index stays 0.
            for (int i = 2; i <= 2; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].SelectedIndex = 0;
            }
            #endregion

            #region 加载分频选择
            //中心缓存分频选择初始化
            Crystal_Div[1] = Crystal_Div_1;
            Crystal_Div[2] = Crystal_Div_2;
            Crystal_Div[0] = Crystal_Div_0;
            // Dividers start unchecked, so Reg9to12_Count and Reg16_17_Count use a multiplier of 1
            // until a box is checked.
            for (int i = 0; i <= 2; i++)
            {
                Crystal_Div[i].IsChecked = false;
            }
            #endregion

            #region 加载ADC转换功能选择
            //ADC驱动控制初始化
            ADC_Driver.Items.Clear();
            // Sixteen 4-bit binary labels whose value equals their index; the index goes into bits
            // 5 to 8 of register 3, and index 2 is "0010".
            for (int j = 0; j < 16; j++)
            {
                ADC_Driver.Items.Add(Convert.ToString(j, 2).PadLeft(4, '0'));
            }
            ADC_Driver.SelectedIndex = 2;
            //ADC数据控制初始化
            ADC_OM.Items.Clear();
            ADC_OM.Items.Add("偏移码");
            ADC_OM.Items.Add("补码");
            ADC_OM.Items.Add("sign mag");
            ADC_OM.SelectedIndex = 0;
            //ADC边缘采集触发初始化
            ADC_EDGE.Items.Clear();
            ADC_EDGE.Items.Add("下降沿");
            ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;
            //AGC方式控制
            AGC_Mode.Items.Clear();
            AGC_Mode.Items.Add("单环模式");
            AGC_Mode.Items.Add("LNA手动控制,PGA自动控制");
            AGC_Mode.SelectedIndex = 0;
            //LO_Share初始化
            LO_Share.IsChecked = false;
            //LO_ExInput初始化
            LO_ExInput.IsChecked = false;
            //采样钟驱动控制
            SamClockDrive.Items.Clear();
            // Index 6 matches what SamClock_Count picks for the default 80 MHz: 80 ≤ 84 gives
            // level 5, shown at index 5 + 1.
            for (int j = 0; j < 16; j++)
            {
                SamClockDrive.Items.Add(Convert.ToString(j, 2).PadLeft(4, '0'));
            }
            SamClockDrive.SelectedIndex = 6;
            #endregion

            #region 加载非线性补偿

            MixCal_Switch[1] = MixCal_Switch1;
            MixCal_Switch[2] = MixCal_Switch2;
            PhaseCal_Switch[1] = PhaseCal_Switch1;
            PhaseCal_Switch[2] = PhaseCal_Switch2;
            MixCal[1] = MixCal1;
            MixCal[2] = MixCal2;
            MixCal_I_RX[1] = MixCal_I_RX1;
            MixCal_I_RX[2] = MixCal_I_RX2;
            MixCal_Q_RX[1] = MixCal_Q_RX1;
            MixCal_Q_RX[2] = MixCal_Q_RX2;
            PhaseCal_I_RX[1] = PhaseCal_I_RX1;
            PhaseCal_I_RX[2] = PhaseCal_I_RX2;
            PhaseCal_Q_RX[1] = PhaseCal_Q_RX1;
            PhaseCal_Q_RX[2] = PhaseCal_Q_RX2;

            // Calibration switches start unchecked and their selectors are disabled after binding;
            // MixSwitch_Click, PhaseCalSwitch_Click and SwitchClick_Enable_Binding enable them
            // later.
            for (int i = 1; i <= 2; i++)
            {
                MixCal_Switch[i].IsChecked = false;
                PhaseCal_Switch[i].IsChecked = false;
                MixCal[i].Items.Clear();
                MixCal[i].Items.Add("幅度校准");
                MixCal[i].Items.Add("IIP2校准");
                MixCal[i].SelectedIndex = 0;

                MixCal_I_RX[i].Items.Clear();
                MixCal_Q_RX[i].Items.Clear();
                PhaseCal_I_RX[i].Items.Clear();
                PhaseCal_Q_RX[i].Items.Clear();

                // 35 values (0 to 34) for mixer calibration and 16 (0 to 15) for phase
                // calibration, each with index equal to value.
                for (int j = 0; j < 35; j++)
                {
                    MixCal_I_RX[i].Items.Add(j.ToString());
                    MixCal_Q_RX[i].Items.Add(j.ToString());
                }
                for (int j = 0; j < 16; j++)
                {
                    PhaseCal_I_RX[i].Items.Add(j.ToString());
                    PhaseCal_Q_RX[i].Items.Add(j.ToString());
                }

                MixCal_I_RX[i].SelectedIndex = 0;
                MixCal_Q_RX[i].SelectedIndex = 0;
                PhaseCal_I_RX[i].SelectedIndex = 0;
                PhaseCal_Q_RX[i].SelectedIndex = 0;
            }


            CH_Label_PW_I_RX[1] = CH_Label_PW_I_RX1;
            CH_Label_PW_I_RX[2] = CH_Label_PW_I_RX2;
            CH_Label_PW_Q_RX[1] = CH_Label_PW_Q_RX1;
            CH_Label_PW_Q_RX[2] = CH_Label_PW_Q_RX2;
            CH_Label_PH_I_RX[1] = CH_Label_PH_I_RX1;
            CH_Label_PH_I_RX[2] = CH_Label_PH_I_RX2;
            CH_Label_PH_Q_RX[1] = CH_Label_PH_Q_RX1;
            CH_Label_PH_Q_RX[2] = CH_Label_PH_Q_RX2;
            #endregion

            #region 信道Filter Bypass初始化
            Filter_Bypass[1] = Filter_Bypass1;
            Filter_Bypass[2] = Filter_Bypass2;
            #endregion

            #region 发送发射配置初始化
            // Index 1 is the default transmit bandwidth; a change only repacks register 2.
            TX_BW.Items.Clear();
            TX_BW.Items.Add("1.63MHz");
            TX_BW.Items.Add("4.08MHz");
            TX_BW.Items.Add("8.1MHz");
            TX_BW.SelectedIndex = 1;

            // Reads the spreadsheet and fills TX_Power_bw1 before EventsAdd attaches
            // TX_GainChanged to it.
            TX_Power_Load();

            #endregion

            for (int i = 1; i <= 2; i++)
            {
                Filter_Bypass[i].IsChecked = false;
            }

            // Bindings need both the control arrays filled above and the grid boxes
            // RegsList_Layout created in the constructor.
            ControlsBinding();
            // Disabled here because the calibration switches start unchecked; only the click
            // handlers turn them back on.
            for (int i = 1; i <= 2; i++)
            {
                MixCal[i].IsEnabled = false;
                MixCal_I_RX[i].IsEnabled = false;
                MixCal_Q_RX[i].IsEnabled = false;
                PhaseCal_I_RX[i].IsEnabled = false;
                PhaseCal_Q_RX[i].IsEnabled = false;
            }



            // Handlers are attached only after every default is set. The AGC and sampling-clock
            // clicks raised next make AGCMode compute register 6 and SwitchClick set SamSwVal
            // once; register 6 is not part of Regs_Count.
            EventsAdd();
            for (int i = 1; i <= 2; i++)
            {
                AGC[i].IsChecked = false;
                AGC[i].RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            Tooltips();
            SamClock_Switch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

            // Regs_Count recomputes the remaining registers from the controls, and CompareText
            // then colors every grid box that differs from the default file.
            Regs_Count();
            CompareText();

        }

        private void TX_Power_Load()
        {
            TX_Power_DataLoad();
            TX_Power_bw1.Items.Clear();
            for(int i = 0; i < 34; i++)
            {
                // A null first column ends the list, so the combo box holds the rows read before
                // the first empty one, in table order.
                if (TX_Power_dataTable[i, 0] == null) break;
                TX_Power_bw1.Items.Add(double.Parse(TX_Power_dataTable[i, 0]).ToString());
            }
            // Index 16 is the default row, which needs at least 17 rows in the sheet.
            TX_Power_bw1.SelectedIndex = 16;

        }

        //控件提示
        private void Tooltips()
        {
            // Receive-channel tooltips; Reg9to12_Count later replaces the LO tooltips with text
            // that also states integer or fractional mode.
            for (int i = 1; i <= 2; i++)
            {
                Switch[i].ToolTip = "勾选表示通道打开\n反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";
                CenterFreq[i].ToolTip = "滤波器可以分为低通模式和带通模式\n滤波器中心频点为0MHz时为低通模式\n其他状态为带通模式";
                OutputMode[i].ToolTip = "“I路模拟输出”指通道为I路单独输出，输出信号为模拟差分信号\r\n“IQ路模拟输出”指通道为IQ两路同时输出，输出信号为模拟差分信号";
                FilterMode[i].ToolTip = "“低功耗”模式时\r\n芯片通道线性较差\r\n芯片功耗较低;\r\n“常规”模式时\r\n芯片通道线性一般\r\n芯片功耗一般;\r\n“高线性”模式时\r\n芯片通道线性较好\r\n芯片功耗较高;\r\n各模式下除线性和功耗，\r\n其他性能基本无差异";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
            }
            LO[1].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[2].ToolTip = "支持本振范围2.2GHz~2.7GHz";
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
            AGC_Mode.ToolTip = "单环模式：LNA、PGA共为一个环路控制";
        }

        //事件绑定
        private void EventsAdd()
        {
            for (int i = 1; i <= 2; i++)
            {
                // DropDownClosed fires whenever the user closes a list, even with an unchanged
                // selection, so these handlers repack their registers on every close; setting
                // SelectedIndex in code does not raise it.
                CenterFreq[i].DropDownClosed += CenterFreq_Changed;
                OutputMode[i].DropDownClosed += OutputModeChanged;
                BandWidth[i].DropDownClosed += BandWidth_Changed;
                // Two handlers per receive switch: one repacks register 1, the other enables or
                // disables that channel's calibration selectors.
                Switch[i].Click += SwitchClick_RX;
                Switch[i].Click += SwitchClick_Enable_Binding;
                AGC[i].Click += AGCMode;
                RFGain[i].DropDownClosed += GainChanged;
                PGAGain[i].DropDownClosed += GainChanged;
                OBFGain[i].DropDownClosed += GainChanged;
                Crystal[i].DropDownClosed += CrystalChanged;
                // Selecting the whole text when the mouse captures the box lets a typed value
                // replace the old one at once.
                LO[i].GotMouseCapture += LO_Click;
                // TextChanged runs on every keystroke, so LO_Changed sees partial numbers and
                // repacks only when the value is in range.
                LO[i].TextChanged += LO_Changed;
                LO_Mode[i].DropDownClosed += LO_Mode_Changed;
                FilterMode[i].DropDownClosed += FilterMode_Changed;
                Target[i].DropDownClosed += TargetChanged;
                ADCGain[i].DropDownClosed += ADCGain_Changed;
                Filter_Bypass[i].Click += Filter_Bypass_Click;
            }
            // Slot 0 is the sampling-clock switch, which updates SamSwVal and register 2 rather
            // than register 1.
            Switch[0].Click += SwitchClick;
            Crystal[0].DropDownClosed += CrystalChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClockDrive.DropDownClosed += SamClockDrive_Changed;
            // All three mode radio buttons share one handler, which reads the digit at the end of
            // the sender's name.
            SamClockMode1.Click += SamClockMode_Changed;
            SamClockMode2.Click += SamClockMode_Changed;
            SamClockMode3.Click += SamClockMode_Changed;
            SPI_Select.DropDownClosed += SPI_Select_Changed;
            for (int i = 1; i <= 2; i++)
            {
                Crystal_Div[i].Click += Crystal_Div_Click;
            }
            Offset.Click += Freq_Offset_Click;
            ADC_Driver.DropDownClosed += ADC_Driver_Changed;
            ADC_EDGE.DropDownClosed += ADC_Fuction_Changed;
            ADC_OM.DropDownClosed += ADC_Fuction_Changed;
            AGC_Mode.DropDownClosed += AGC_Mode_Changed;
            LO_Share.Click += LOSHARE_Click;
            LO_ExInput.Click += LOExInput_Click;
            LO_TX.GotMouseCapture += TX_LO_Click;
            LO_TX.TextChanged += TX_LO_Changed;
            TX_BW.DropDownClosed += TX_BW_Changed;
            Crystal_Div_0.Click += TX_Crystal_Div_Click;
            Switch_TX_SPI.Click += Switch_TX_SPI_Click;
            Switch_TX.Click += Switch_TX_Click;
            List_SaveButton.Click += Save_ListButton_Click;
            // TX_Power_bw1 is the only control wired to Reg46_Count.
            TX_Power_bw1.DropDownClosed += TX_GainChanged;
        }
        private void EventsRemove()
        {
        }

        //控件绑定
        private void ControlsBinding()
        {
            #region 工作模式控件绑定
            //收发链路控件绑定关系
            for (int i = 1; i <= 2; i++)
            {
                Binding enableBinding = new Binding();
                enableBinding.Source = Switch[i];
                enableBinding.Path = new PropertyPath("IsChecked");
                //应用绑定关系
                LO[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                LO_Mode[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                Crystal[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                CenterFreq[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                BandWidth[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                OutputMode[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                OBFGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                AGC[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                Target[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                AngGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                DigGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                RFGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                PGAGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                FilterMode[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                Crystal_Div[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                ADCGain[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
                Filter_Bypass[i].SetBinding(UIElement.IsEnabledProperty, enableBinding);
            }

            //采样钟控件绑定关系
            Binding samEnableBinding = new Binding();
            samEnableBinding.Source = SamClock_Switch;
            samEnableBinding.Path = new PropertyPath("IsChecked");
            //应用绑定关系
            Crystal_Sam0.SetBinding(UIElement.IsEnabledProperty, samEnableBinding);
            SamClock.SetBinding(UIElement.IsEnabledProperty, samEnableBinding);
            SamClockMode.SetBinding(UIElement.IsEnabledProperty, samEnableBinding);
            SamClockAuto.SetBinding(UIElement.IsEnabledProperty, samEnableBinding);
            // The drive selector can be edited only while the auto box is checked.
            Binding auotEnableBinding = new Binding();
            auotEnableBinding.Source = SamClockAuto;
            auotEnableBinding.Path = new PropertyPath("IsChecked");
            SamClockDrive.SetBinding(UIElement.IsEnabledProperty, auotEnableBinding);

            // Crystal selections for channels 1 and 2 follow slot 0, so one choice sets the
            // reference for every path, as their tooltip states.
            for (int i = 1; i <= 2; i++)
            {
                Binding crystalSelect = new Binding("SelectedIndex");
                crystalSelect.Source = Crystal[0];
                Crystal[i].SetBinding(Selector.SelectedIndexProperty, crystalSelect);

                // The copy selector follows LO_Mode, so the swap bit Reg34_Count and Reg40_Count
                // take from LO_Mode matches whichever selector is visible.
                Binding LO_Mode_Copy_Select = new Binding("SelectedIndex");
                LO_Mode_Copy_Select.Source = LO_Mode[i];
                LO_Mode_Copy[i].SetBinding(Selector.SelectedIndexProperty, LO_Mode_Copy_Select);
            }
            // The transmit crystal follows slot 0 as well.
            Binding TXcrystalSelect = new Binding("SelectedIndex");
            TXcrystalSelect.Source = Crystal[0];
            Crystal[3].SetBinding(Selector.SelectedIndexProperty, TXcrystalSelect);
            #endregion

            #region 寄存器文本控件绑定
            // Bindings for the register readouts: each Reg<n>_Live_xx box shows the text of grid
            // box n, and several boxes can mirror the same register.
            Binding Reg1_binding_01 = new Binding("Text");
            Binding Reg1_binding_02 = new Binding("Text");
            Binding Reg1_binding_03 = new Binding("Text");
            Binding Reg1_binding_04 = new Binding("Text");
            Binding Reg1_binding_05 = new Binding("Text");
            Binding Reg2_binding_01 = new Binding("Text");
            Binding Reg2_binding_02 = new Binding("Text");
            Binding Reg2_binding_03 = new Binding("Text");
            Binding Reg2_binding_04 = new Binding("Text");
            Binding Reg2_binding_05 = new Binding("Text");
            Binding Reg3_binding_01 = new Binding("Text");
            Binding Reg3_binding_02 = new Binding("Text");
            Binding Reg3_binding_03 = new Binding("Text");
            Binding Reg3_binding_04 = new Binding("Text");
            Binding Reg3_binding_05 = new Binding("Text");
            Binding Reg4_binding_01 = new Binding("Text");
            Binding Reg4_binding_02 = new Binding("Text");
            Binding Reg4_binding_04 = new Binding("Text");
            Binding Reg5_binding_01 = new Binding("Text");
            Binding Reg5_binding_02 = new Binding("Text");
            Binding Reg5_binding_04 = new Binding("Text");
            Binding Reg6_binding_01 = new Binding("Text");
            Binding Reg6_binding_02 = new Binding("Text");
            Binding Reg6_binding_04 = new Binding("Text");
            Binding Reg9_binding_01 = new Binding("Text");
            Binding Reg9_binding_02 = new Binding("Text");
            Binding Reg10_binding_01 = new Binding("Text");
            Binding Reg10_binding_02 = new Binding("Text");
            Binding Reg11_binding_01 = new Binding("Text");
            Binding Reg11_binding_02 = new Binding("Text");
            Binding Reg12_binding_01 = new Binding("Text");
            Binding Reg12_binding_02 = new Binding("Text");
            Binding Reg13_binding_03 = new Binding("Text");
            Binding Reg14_binding_03 = new Binding("Text");
            Binding Reg15_binding_03 = new Binding("Text");
            Binding Reg16_binding_05 = new Binding("Text");
            Binding Reg17_binding_05 = new Binding("Text");
            Binding Reg18_binding_01 = new Binding("Text");
            Binding Reg18_binding_02 = new Binding("Text");
            Binding Reg18_binding_04 = new Binding("Text");
            Binding Reg18_binding_05 = new Binding("Text");
            Binding Reg21_binding_01 = new Binding("Text");
            Binding Reg21_binding_02 = new Binding("Text");
            Binding Reg34_binding_01 = new Binding("Text");
            Binding Reg34_binding_02 = new Binding("Text");
            Binding Reg34_binding_04 = new Binding("Text");
            Binding Reg35_binding_01 = new Binding("Text");
            Binding Reg35_binding_02 = new Binding("Text");
            Binding Reg35_binding_04 = new Binding("Text");
            Binding Reg40_binding_01 = new Binding("Text");
            Binding Reg40_binding_02 = new Binding("Text");
            Binding Reg40_binding_04 = new Binding("Text");
            Binding Reg41_binding_01 = new Binding("Text");
            Binding Reg41_binding_02 = new Binding("Text");
            Binding Reg41_binding_04 = new Binding("Text");
            Binding Reg46_binding_05 = new Binding("Text");

            //应用绑定
            Reg1_binding_01.Source = RegsList[1];
            Reg1_binding_02.Source = RegsList[1];
            Reg1_binding_03.Source = RegsList[1];
            Reg1_binding_04.Source = RegsList[1];
            Reg1_binding_05.Source = RegsList[1];
            Reg2_binding_01.Source = RegsList[2];
            Reg2_binding_02.Source = RegsList[2];
            Reg2_binding_03.Source = RegsList[2];
            Reg2_binding_04.Source = RegsList[2];
            Reg2_binding_05.Source = RegsList[2];
            Reg3_binding_01.Source = RegsList[3];
            Reg3_binding_02.Source = RegsList[3];
            Reg3_binding_03.Source = RegsList[3];
            Reg3_binding_04.Source = RegsList[3];
            Reg3_binding_05.Source = RegsList[3];
            Reg4_binding_01.Source = RegsList[4];
            Reg4_binding_02.Source = RegsList[4];
            Reg4_binding_04.Source = RegsList[4];
            Reg5_binding_01.Source = RegsList[5];
            Reg5_binding_02.Source = RegsList[5];
            Reg5_binding_04.Source = RegsList[5];
            Reg6_binding_01.Source = RegsList[6];
            Reg6_binding_02.Source = RegsList[6];
            Reg6_binding_04.Source = RegsList[6];
            Reg9_binding_01.Source = RegsList[9];
            Reg9_binding_02.Source = RegsList[9];
            Reg10_binding_01.Source = RegsList[10];
            Reg10_binding_02.Source = RegsList[10];
            Reg11_binding_01.Source = RegsList[11];
            Reg11_binding_02.Source = RegsList[11];
            Reg12_binding_01.Source = RegsList[12];
            Reg12_binding_02.Source = RegsList[12];
            Reg13_binding_03.Source = RegsList[13];
            Reg14_binding_03.Source = RegsList[14];
            Reg15_binding_03.Source = RegsList[15];
            Reg16_binding_05.Source = RegsList[16];
            Reg17_binding_05.Source = RegsList[17];
            Reg18_binding_01.Source = RegsList[18];
            Reg18_binding_02.Source = RegsList[18];
            Reg18_binding_04.Source = RegsList[18];
            Reg18_binding_05.Source = RegsList[18];
            Reg21_binding_01.Source = RegsList[21];
            Reg21_binding_02.Source = RegsList[21];
            Reg34_binding_01.Source = RegsList[34];
            Reg34_binding_02.Source = RegsList[34];
            Reg34_binding_04.Source = RegsList[34];
            Reg35_binding_01.Source = RegsList[35];
            Reg35_binding_02.Source = RegsList[35];
            Reg35_binding_04.Source = RegsList[35];
            Reg40_binding_01.Source = RegsList[40];
            Reg40_binding_02.Source = RegsList[40];
            Reg40_binding_04.Source = RegsList[40];
            Reg41_binding_01.Source = RegsList[41];
            Reg41_binding_02.Source = RegsList[41];
            Reg41_binding_04.Source = RegsList[41];
            Reg46_binding_05.Source = RegsList[46];

            //将要绑定的寄存器文本控件源赋值
            Reg1_Live_01.SetBinding(TextBox.TextProperty, Reg1_binding_01);
            Reg1_Live_02.SetBinding(TextBox.TextProperty, Reg1_binding_02);
            Reg1_Live_03.SetBinding(TextBox.TextProperty, Reg1_binding_03);
            Reg1_Live_04.SetBinding(TextBox.TextProperty, Reg1_binding_04);
            Reg1_Live_05.SetBinding(TextBox.TextProperty, Reg1_binding_05);
            Reg2_Live_01.SetBinding(TextBox.TextProperty, Reg2_binding_01);
            Reg2_Live_02.SetBinding(TextBox.TextProperty, Reg2_binding_02);
            Reg2_Live_03.SetBinding(TextBox.TextProperty, Reg2_binding_03);
            Reg2_Live_04.SetBinding(TextBox.TextProperty, Reg2_binding_04);
            Reg2_Live_05.SetBinding(TextBox.TextProperty, Reg2_binding_05);
            Reg3_Live_01.SetBinding(TextBox.TextProperty, Reg3_binding_01);
            Reg3_Live_02.SetBinding(TextBox.TextProperty, Reg3_binding_02);
            Reg3_Live_03.SetBinding(TextBox.TextProperty, Reg3_binding_03);
            Reg3_Live_04.SetBinding(TextBox.TextProperty, Reg3_binding_04);
            Reg3_Live_05.SetBinding(TextBox.TextProperty, Reg3_binding_05);
            Reg4_Live_01.SetBinding(TextBox.TextProperty, Reg4_binding_01);
            Reg4_Live_02.SetBinding(TextBox.TextProperty, Reg4_binding_02);
            Reg4_Live_04.SetBinding(TextBox.TextProperty, Reg4_binding_04);
            Reg5_Live_01.SetBinding(TextBox.TextProperty, Reg5_binding_01);
            Reg5_Live_02.SetBinding(TextBox.TextProperty, Reg5_binding_02);
            Reg5_Live_04.SetBinding(TextBox.TextProperty, Reg5_binding_04);
            Reg6_Live_01.SetBinding(TextBox.TextProperty, Reg6_binding_01);
            Reg6_Live_02.SetBinding(TextBox.TextProperty, Reg6_binding_02);
            Reg6_Live_04.SetBinding(TextBox.TextProperty, Reg6_binding_04);
            Reg9_Live_01.SetBinding(TextBox.TextProperty, Reg9_binding_01);
            Reg9_Live_02.SetBinding(TextBox.TextProperty, Reg9_binding_02);
            Reg10_Live_01.SetBinding(TextBox.TextProperty, Reg10_binding_01);
            Reg10_Live_02.SetBinding(TextBox.TextProperty, Reg10_binding_02);
            Reg11_Live_01.SetBinding(TextBox.TextProperty, Reg11_binding_01);
            Reg11_Live_02.SetBinding(TextBox.TextProperty, Reg11_binding_02);
            Reg12_Live_01.SetBinding(TextBox.TextProperty, Reg12_binding_01);
            Reg12_Live_02.SetBinding(TextBox.TextProperty, Reg12_binding_02);
            Reg13_Live_03.SetBinding(TextBox.TextProperty, Reg13_binding_03);
            Reg14_Live_03.SetBinding(TextBox.TextProperty, Reg14_binding_03);
            Reg15_Live_03.SetBinding(TextBox.TextProperty, Reg15_binding_03);
            Reg16_Live_05.SetBinding(TextBox.TextProperty, Reg16_binding_05);
            Reg17_Live_05.SetBinding(TextBox.TextProperty, Reg17_binding_05);
            Reg18_Live_01.SetBinding(TextBox.TextProperty, Reg18_binding_01);
            Reg18_Live_02.SetBinding(TextBox.TextProperty, Reg18_binding_02);
            Reg18_Live_04.SetBinding(TextBox.TextProperty, Reg18_binding_04);
            Reg18_Live_05.SetBinding(TextBox.TextProperty, Reg18_binding_05);
            Reg21_Live_01.SetBinding(TextBox.TextProperty, Reg21_binding_01);
            Reg21_Live_02.SetBinding(TextBox.TextProperty, Reg21_binding_02);
            Reg34_Live_01.SetBinding(TextBox.TextProperty, Reg34_binding_01);
            Reg34_Live_02.SetBinding(TextBox.TextProperty, Reg34_binding_02);
            Reg34_Live_04.SetBinding(TextBox.TextProperty, Reg34_binding_04);
            Reg35_Live_01.SetBinding(TextBox.TextProperty, Reg35_binding_01);
            Reg35_Live_02.SetBinding(TextBox.TextProperty, Reg35_binding_02);
            Reg35_Live_04.SetBinding(TextBox.TextProperty, Reg35_binding_04);
            Reg40_Live_01.SetBinding(TextBox.TextProperty, Reg40_binding_01);
            Reg40_Live_02.SetBinding(TextBox.TextProperty, Reg40_binding_02);
            Reg40_Live_04.SetBinding(TextBox.TextProperty, Reg40_binding_04);
            Reg41_Live_01.SetBinding(TextBox.TextProperty, Reg41_binding_01);
            Reg41_Live_02.SetBinding(TextBox.TextProperty, Reg41_binding_02);
            Reg41_Live_04.SetBinding(TextBox.TextProperty, Reg41_binding_04);
            Reg46_Live_05.SetBinding(TextBox.TextProperty, Reg46_binding_05);

            //寄存器背景控件绑定
            Binding Reg1_background_01 = new Binding("Background");
            Binding Reg1_background_02 = new Binding("Background");
            Binding Reg1_background_03 = new Binding("Background");
            Binding Reg1_background_04 = new Binding("Background");
            Binding Reg1_background_05 = new Binding("Background");
            Binding Reg2_background_01 = new Binding("Background");
            Binding Reg2_background_02 = new Binding("Background");
            Binding Reg2_background_03 = new Binding("Background");
            Binding Reg2_background_04 = new Binding("Background");
            Binding Reg2_background_05 = new Binding("Background");
            Binding Reg3_background_01 = new Binding("Background");
            Binding Reg3_background_02 = new Binding("Background");
            Binding Reg3_background_03 = new Binding("Background");
            Binding Reg3_background_04 = new Binding("Background");
            Binding Reg3_background_05 = new Binding("Background");
            Binding Reg4_background_01 = new Binding("Background");
            Binding Reg4_background_02 = new Binding("Background");
            Binding Reg4_background_04 = new Binding("Background");
            Binding Reg5_background_01 = new Binding("Background");
            Binding Reg5_background_02 = new Binding("Background");
            Binding Reg5_background_04 = new Binding("Background");
            Binding Reg6_background_01 = new Binding("Background");
            Binding Reg6_background_02 = new Binding("Background");
            Binding Reg6_background_04 = new Binding("Background");
            Binding Reg9_background_01 = new Binding("Background");
            Binding Reg9_background_02 = new Binding("Background");
            Binding Reg10_background_01 = new Binding("Background");
            Binding Reg10_background_02 = new Binding("Background");
            Binding Reg11_background_01 = new Binding("Background");
            Binding Reg11_background_02 = new Binding("Background");
            Binding Reg12_background_01 = new Binding("Background");
            Binding Reg12_background_02 = new Binding("Background");
            Binding Reg13_background_03 = new Binding("Background");
            Binding Reg14_background_03 = new Binding("Background");
            Binding Reg15_background_03 = new Binding("Background");
            Binding Reg16_background_05 = new Binding("Background");
            Binding Reg17_background_05 = new Binding("Background");
            Binding Reg18_background_01 = new Binding("Background");
            Binding Reg18_background_02 = new Binding("Background");
            Binding Reg18_background_04 = new Binding("Background");
            Binding Reg18_background_05 = new Binding("Background");
            Binding Reg21_background_01 = new Binding("Background");
            Binding Reg21_background_02 = new Binding("Background");
            Binding Reg34_background_01 = new Binding("Background");
            Binding Reg34_background_02 = new Binding("Background");
            Binding Reg34_background_04 = new Binding("Background");
            Binding Reg35_background_01 = new Binding("Background");
            Binding Reg35_background_02 = new Binding("Background");
            Binding Reg35_background_04 = new Binding("Background");
            Binding Reg40_background_01 = new Binding("Background");
            Binding Reg40_background_02 = new Binding("Background");
            Binding Reg40_background_04 = new Binding("Background");
            Binding Reg41_background_01 = new Binding("Background");
            Binding Reg41_background_02 = new Binding("Background");
            Binding Reg41_background_04 = new Binding("Background");
            Binding Reg46_background_05 = new Binding("Background");

            //应用绑定
            Reg1_background_01.Source = BackGround[1];
            Reg1_background_02.Source = BackGround[1];
            Reg1_background_03.Source = BackGround[1];
            Reg1_background_04.Source = BackGround[1];
            Reg1_background_05.Source = BackGround[1];
            Reg2_background_01.Source = BackGround[2];
            Reg2_background_02.Source = BackGround[2];
            Reg2_background_03.Source = BackGround[2];
            Reg2_background_04.Source = BackGround[2];
            Reg2_background_05.Source = BackGround[2];
            Reg3_background_01.Source = BackGround[3];
            Reg3_background_02.Source = BackGround[3];
            Reg3_background_03.Source = BackGround[3];
            Reg3_background_04.Source = BackGround[3];
            Reg3_background_05.Source = BackGround[3];
            Reg4_background_01.Source = BackGround[4];
            Reg4_background_02.Source = BackGround[4];
            Reg4_background_04.Source = BackGround[4];
            Reg5_background_01.Source = BackGround[5];
            Reg5_background_02.Source = BackGround[5];
            Reg5_background_04.Source = BackGround[5];
            Reg6_background_01.Source = BackGround[6];
            Reg6_background_02.Source = BackGround[6];
            Reg6_background_04.Source = BackGround[6];
            Reg9_background_01.Source = BackGround[9];
            Reg9_background_02.Source = BackGround[9];
            Reg10_background_01.Source = BackGround[10];
            Reg10_background_02.Source = BackGround[10];
            Reg11_background_01.Source = BackGround[11];
            Reg11_background_02.Source = BackGround[11];
            Reg12_background_01.Source = BackGround[12];
            Reg12_background_02.Source = BackGround[12];
            Reg13_background_03.Source = BackGround[13];
            Reg14_background_03.Source = BackGround[14];
            Reg15_background_03.Source = BackGround[15];
            Reg16_background_05.Source = BackGround[16];
            Reg17_background_05.Source = BackGround[17];
            Reg18_background_01.Source = BackGround[18];
            Reg18_background_02.Source = BackGround[18];
            Reg18_background_04.Source = BackGround[18];
            Reg18_background_05.Source = BackGround[18];
            Reg21_background_01.Source = BackGround[21];
            Reg21_background_02.Source = BackGround[21];
            Reg34_background_01.Source = BackGround[34];
            Reg34_background_02.Source = BackGround[34];
            Reg34_background_04.Source = BackGround[34];
            Reg35_background_01.Source = BackGround[35];
            Reg35_background_02.Source = BackGround[35];
            Reg35_background_04.Source = BackGround[35];
            Reg40_background_01.Source = BackGround[40];
            Reg40_background_02.Source = BackGround[40];
            Reg40_background_04.Source = BackGround[40];
            Reg41_background_01.Source = BackGround[41];
            Reg41_background_02.Source = BackGround[41];
            Reg41_background_04.Source = BackGround[41];
            Reg46_background_05.Source = BackGround[46];

            //将要绑定的背景文本控件源赋值
            Reg1_Live_01.SetBinding(TextBox.BackgroundProperty, Reg1_background_01);
            Reg1_Live_02.SetBinding(TextBox.BackgroundProperty, Reg1_background_02);
            Reg1_Live_03.SetBinding(TextBox.BackgroundProperty, Reg1_background_03);
            Reg1_Live_04.SetBinding(TextBox.BackgroundProperty, Reg1_background_04);
            Reg1_Live_05.SetBinding(TextBox.BackgroundProperty, Reg1_background_05);
            Reg2_Live_01.SetBinding(TextBox.BackgroundProperty, Reg2_background_01);
            Reg2_Live_02.SetBinding(TextBox.BackgroundProperty, Reg2_background_02);
            Reg2_Live_03.SetBinding(TextBox.BackgroundProperty, Reg2_background_03);
            Reg2_Live_04.SetBinding(TextBox.BackgroundProperty, Reg2_background_04);
            Reg2_Live_05.SetBinding(TextBox.BackgroundProperty, Reg2_background_05);
            Reg3_Live_01.SetBinding(TextBox.BackgroundProperty, Reg3_background_01);
            Reg3_Live_02.SetBinding(TextBox.BackgroundProperty, Reg3_background_02);
            Reg3_Live_03.SetBinding(TextBox.BackgroundProperty, Reg3_background_03);
            Reg3_Live_04.SetBinding(TextBox.BackgroundProperty, Reg3_background_04);
            Reg3_Live_05.SetBinding(TextBox.BackgroundProperty, Reg3_background_05);
            Reg4_Live_01.SetBinding(TextBox.BackgroundProperty, Reg4_background_01);
            Reg4_Live_02.SetBinding(TextBox.BackgroundProperty, Reg4_background_02);
            Reg4_Live_04.SetBinding(TextBox.BackgroundProperty, Reg4_background_04);
            Reg5_Live_01.SetBinding(TextBox.BackgroundProperty, Reg5_background_01);
            Reg5_Live_02.SetBinding(TextBox.BackgroundProperty, Reg5_background_02);
            Reg5_Live_04.SetBinding(TextBox.BackgroundProperty, Reg5_background_04);
            Reg6_Live_01.SetBinding(TextBox.BackgroundProperty, Reg6_background_01);
            Reg6_Live_02.SetBinding(TextBox.BackgroundProperty, Reg6_background_02);
            Reg6_Live_04.SetBinding(TextBox.BackgroundProperty, Reg6_background_04);
            Reg9_Live_01.SetBinding(TextBox.BackgroundProperty, Reg9_background_01);
            Reg9_Live_02.SetBinding(TextBox.BackgroundProperty, Reg9_background_02);
            Reg10_Live_01.SetBinding(TextBox.BackgroundProperty, Reg10_background_01);
            Reg10_Live_02.SetBinding(TextBox.BackgroundProperty, Reg10_background_02);
            Reg11_Live_01.SetBinding(TextBox.BackgroundProperty, Reg11_background_01);
            Reg11_Live_02.SetBinding(TextBox.BackgroundProperty, Reg11_background_02);
            Reg12_Live_01.SetBinding(TextBox.BackgroundProperty, Reg12_background_01);
            Reg12_Live_02.SetBinding(TextBox.BackgroundProperty, Reg12_background_02);
            Reg13_Live_03.SetBinding(TextBox.BackgroundProperty, Reg13_background_03);
            Reg14_Live_03.SetBinding(TextBox.BackgroundProperty, Reg14_background_03);
            Reg15_Live_03.SetBinding(TextBox.BackgroundProperty, Reg15_background_03);
            Reg16_Live_05.SetBinding(TextBox.BackgroundProperty, Reg16_background_05);
            Reg17_Live_05.SetBinding(TextBox.BackgroundProperty, Reg17_background_05);
            Reg18_Live_01.SetBinding(TextBox.BackgroundProperty, Reg18_background_01);
            Reg18_Live_02.SetBinding(TextBox.BackgroundProperty, Reg18_background_02);
            Reg18_Live_04.SetBinding(TextBox.BackgroundProperty, Reg18_background_04);
            Reg18_Live_05.SetBinding(TextBox.BackgroundProperty, Reg18_background_05);
            Reg21_Live_01.SetBinding(TextBox.BackgroundProperty, Reg21_background_01);
            Reg21_Live_02.SetBinding(TextBox.BackgroundProperty, Reg21_background_02);
            Reg34_Live_01.SetBinding(TextBox.BackgroundProperty, Reg34_background_01);
            Reg34_Live_02.SetBinding(TextBox.BackgroundProperty, Reg34_background_02);
            Reg34_Live_04.SetBinding(TextBox.BackgroundProperty, Reg34_background_04);
            Reg35_Live_01.SetBinding(TextBox.BackgroundProperty, Reg35_background_01);
            Reg35_Live_02.SetBinding(TextBox.BackgroundProperty, Reg35_background_02);
            Reg35_Live_04.SetBinding(TextBox.BackgroundProperty, Reg35_background_04);
            Reg40_Live_01.SetBinding(TextBox.BackgroundProperty, Reg40_background_01);
            Reg40_Live_02.SetBinding(TextBox.BackgroundProperty, Reg40_background_02);
            Reg40_Live_04.SetBinding(TextBox.BackgroundProperty, Reg40_background_04);
            Reg41_Live_01.SetBinding(TextBox.BackgroundProperty, Reg41_background_01);
            Reg41_Live_02.SetBinding(TextBox.BackgroundProperty, Reg41_background_02);
            Reg41_Live_04.SetBinding(TextBox.BackgroundProperty, Reg41_background_04);
            Reg46_Live_05.SetBinding(TextBox.BackgroundProperty, Reg46_background_05);
            #endregion

            
        }

        #region 寄存器列表管理

        //寄存器列表布局
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden twins at the same canvas positions: only their Background brush, bound to the
        /// Live boxes, and the text copy LastStep makes are used.
        /// </summary>
        private TextBox[] BackGround = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden copy of the default file values, the reference CompareText compares against.
        /// </summary>
        private TextBox[] DefaultList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        /// <summary>
        /// Places labels, value boxes and the two hidden sets on the canvas column by column:
        /// register col × row + j sits in row j of column col.
        /// </summary>
        private void RegsList_Layout(int row)
        {
            #region   寄存器标签
            int col = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    // Stops a column early once registers run out; 70 fills five columns of 14
                    // exactly.
                    if (i >= NumOfRegs) break;
                    RegsLabel[i] = new Label();
                    string LabelName = "Reg" + i;
                    RegsLabel[i].Content = LabelName;
                    RegsLabel[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    // Rows are 32 px apart and columns 145 px; register 15 lands in column 1, row
                    // 1, so its label sits at top 47, left 187.
                    Canvas.SetTop(RegsLabel[i], j * 32 + 15);
                    Canvas.SetLeft(RegsLabel[i], col * 145 + 42);
                    i++;
                }
                col++;
            }
            #endregion

            #region   寄存器值
            int val_col = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break;
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    // Read-only with an arrow cursor: values change only through the controls,
                    // file loads or serial reads.
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    // The index is shown until RegsList_Load overwrites it with the file value.
                    RegsList[i].Text = i.ToString("G");
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 32 + 17);
                    Canvas.SetLeft(RegsList[i], val_col * 145 + 90);
                    i++;
                }
                val_col++;
            }
            #endregion

            #region   背景寄存器
            int background_col = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break;
                    BackGround[i] = new TextBox();
                    BackGround[i].Width = 64;
                    BackGround[i].Height = 21;
                    BackGround[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    BackGround[i].IsReadOnly = true;
                    BackGround[i].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    BackGround[i].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    BackGround[i].Text = i.ToString("G");
                    BackGround[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(BackGround[i]);
                    Canvas.SetTop(BackGround[i], j * 32 + 17);
                    Canvas.SetLeft(BackGround[i], background_col * 145 + 90);
                    // Hidden so that only RegsList is visible, although all three sets overlap
                    // exactly.
                    BackGround[i].Visibility = Visibility.Hidden;
                    i++;
                }
                background_col++;
            }
            #endregion

            #region   参考寄存器
            int default_col = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break;
                    DefaultList[i] = new TextBox();
                    DefaultList[i].Width = 64;
                    DefaultList[i].Height = 21;
                    DefaultList[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    DefaultList[i].IsReadOnly = true;
                    DefaultList[i].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    DefaultList[i].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    DefaultList[i].Text = i.ToString("G");
                    DefaultList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(DefaultList[i]);
                    Canvas.SetTop(DefaultList[i], j * 32 + 17);
                    Canvas.SetLeft(DefaultList[i], default_col * 145 + 90);
                    DefaultList[i].Visibility = Visibility.Hidden;
                    i++;
                }
                default_col++;
            }
            #endregion
        }
        //寄存器默认列表加载
        private void RegsList_Load(string Path)
        {
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // One record per register: RegBytes characters plus a separator, 490 bytes for 70
            // registers, read in a single call.
            byte[] byteArray = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(byteArray, 0, byteArray.Length);

            for (int i = 0; i < NumOfRegs; i++)
            {
                // Record i starts at byte i × 7 and the separator byte is skipped; this assumes
                // one byte per character, as hex text is.
                string str1 = Encoding.UTF8.GetString(byteArray, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = str1;

                // All three lists start equal, so CompareText finds no difference until a
                // calculation changes a value.
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }
            fs.Close();
            fs.Dispose();
        }

        //保存寄存器列表
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Saves the grid in the record layout RegsList_Load and Load_SPIList_Click read: each
            // value followed by a tab.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write(RegsList[i].Text + "\t");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //保存寄存器列表C
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            // Writes all values as comma-separated hex literals on one line, for example 0x123456,
            // .
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //保存寄存器列表C--详细格式--8bit一行
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            // Writes one line per register: the address, then the value's three byte pairs as
            // separate hex literals.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    //地址
                    sw.Write("0x" + i.ToString("X2") + ",");
                    //高8bit
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    //中8bit
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    //低8bit
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //保存寄存器列表
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            // Writes Reg<i>, a tab and the value on each line, a layout different from the
            // fixed-width one Load_SPIList_Click reads.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("Reg" + i + "\t");
                    sw.WriteLine(RegsList[i].Text);
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the format chooser; each confirm event runs one of the four Save_List_Format
            // handlers, which shows its own save dialog.
            RegsListSave regsSaveWindows = new RegsListSave();
            regsSaveWindows.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            regsSaveWindows.Show();
            regsSaveWindows.Topmost = true;
            regsSaveWindows.formatConfirm1 += Save_List_Format1;
            regsSaveWindows.formatConfirm2 += Save_List_Format2;
            regsSaveWindows.formatConfirm3 += Save_List_Format3;
            regsSaveWindows.formatConfirm4 += Save_List_Format4;
        }

        //保存寄存器配置--格式一
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Format 1 matches the fixed-width layout Load_SPIList_Click reads back.
                    sw.Write(RegsList[i].Text + "\t");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        //保存寄存器配置--格式二，全部拆分
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                // Format 2 writes address and three value bytes per line, then a comment block
                // describing that layout.
                StreamWriter sw = new StreamWriter(fs);
                //文件主体
                for (int i = 0; i < NumOfRegs; i++)
                {
                    //地址
                    sw.Write("0x" + i.ToString("X2") + ",");
                    //高8bit
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    //中8bit
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    //低8bit
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                sw.WriteLine("");
                sw.WriteLine("");
                //文件结尾
                sw.WriteLine("/********************************************************************************************");
                // Chip name and register count come from the constants, so the trailer follows any
                // change to them.
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t第二个0xXX：表示寄存器高8bits数据");
                sw.WriteLine("\t第三个0xXX：表示寄存器中8bits数据");
                sw.WriteLine("\t第四个0xXX：表示寄存器低8bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        //保存寄存器配置--格式三，侧逗号分隔十个数据换行
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write); 
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    // A line break follows every tenth value, that is after registers 9, 19, 29
                    // and so on.
                    if ((i + 1) % 10 == 0) sw.Write("\n");
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                // RegBytes × 4 gives the 24 bits each value holds.
                sw.WriteLine("\t0xXXXXXX：表示寄存器全部" + RegBytes * 4 + "bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
                
        }

        //保存寄存器配置--格式四，带地址
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write); 
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Address byte and value are joined into one literal: register 5 holding
                    // 123456 becomes 0x05123456.
                    sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0) sw.Write("\n");
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        //加载寄存器列表
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "文本文件|*.txt";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckPathExists = true;
            if (openFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                // Reads the whole file as text; records are then taken by character offset rather
                // than byte offset.
                var Contents = sr.ReadToEnd();
                try
                {
                    // Expected end-of-record text, compared with the single character after each
                    // value.
                    string a = "\t\0";//获取寄存器末尾字符
                    // At the first record whose separator does not match, the default file is
                    // reloaded into the grid, a message asks for a proper file and the loop stops;
                    // values already copied from the chosen file are overwritten by that reload.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        //分段获取每块固定长度的字符
                        RegsList[i].Text = Contents.Substring(i * (RegBytes + 1), RegBytes);
                        if (string.Compare(Contents.Substring(i * (RegBytes + 1) + RegBytes, 1), a) != 0)
                        {
                            if (i < NumOfRegs)
                            {
                                RegsList_Load(RegsList_Path);
                                MessageBox.Show("请调用正确配置");
                                break;
                            }
                        }
                    }

                }
                catch
                {
                    // A file too short for 70 records makes Substring throw, and the grid falls
                    // back to the default file the same way.
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }
                sr.Close();
                fs.Close();
            }
        }
        #endregion

        // -------------------- 开关机切换 -------------------- //
        #region      
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the shared port: closes it if open, otherwise points MainWindow's port at
            // the selected name and opens it; the returned flag then decides which LED shows.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            if (COM_Bool)
            {
                LED_Green.Visibility = Visibility.Visible;
                LED_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                LED_Red.Visibility = Visibility.Visible;
                LED_Green.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        /* -------------------- 收发数据 -------------------- */
        #region      
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Reads every register from the chip one byte at a time over the shared port,
            // replacing each grid value with the data bytes received.
            Mouse.SetCursor(Cursors.Wait);
            int ErrCount = 0;
            bool flag_ErrCount = false;
            // The local flag and the port's own state must both report open before any byte is
            // sent.
            if ((COM_Bool == true) && (MainWindow.Port1.IsOpen == true))
            {
                // The outer loop runs exactly once.
                for (int j = 1; j <= 1; j++)
                {
                    byte[] writeBytes = new byte[1];
                    byte[] readBytes = new byte[1];
                    string SendStr;
                    string RegAddr = "FF";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Ten steps per register: steps 0 to 6 send a frame byte and check the
                        // reply against DealBackR, steps 7 to 9 send the DealRead byte and keep
                        // each reply as one data byte.
                        for (int k = 0; k < 10; k++)
                        {
                            if (k < 7)
                            {
                                if (DealRead[k] == "XX")
                                {
                                    switch (k)
                                    {
                                        // Slot 3 of DealRead is sent as 07 and slot 5 as the
                                        // register address in two hex digits, for example register
                                        // 10 as 0A.
                                        case 3:
                                            RegAddr = "07";
                                            break;
                                        case 5:
                                            RegAddr = i.ToString("X2");
                                            break;
                                    }
                                }
                                else
                                {
                                    RegAddr = DealRead[k];
                                }
                                writeBytes[0] = Convert.ToByte(RegAddr, 16);   //待发送数据的字节数组  
                                MainWindow.Port1.Write(writeBytes, 0, 1);
                                try
                                {
                                    // A failed read leaves 0xE0 in the buffer, a byte none of the
                                    // expected replies names, so the step counts as a mismatch.
                                    MainWindow.Port1.Read(readBytes, 0, 1);
                                }
                                catch
                                {
                                    readBytes[0] = 0xE0;
                                }
                                SendStr = MainWindow.ToHexString(readBytes);
                                if (SendStr == DealBackR[k])
                                {
                                    continue;
                                }
                                else
                                {
                                    // ErrCount is not reset between registers, so failures add up
                                    // over the whole read and the 201st ends it.
                                    ErrCount++;
                                    if (ErrCount > 200)
                                    {
                                        flag_ErrCount = true;
                                    }
                                    // Stepping i back and leaving the step loop restarts the same
                                    // register from step 0, so one bad reply repeats the whole
                                    // frame.
                                    i--;
                                    break;
                                }
                            }
                            else
                            {
                                // Data steps have no expected reply; whatever byte arrives becomes
                                // part of the value.
                                RegAddr = DealRead[k];
                                writeBytes[0] = Convert.ToByte(RegAddr, 16);   //待发送数据的字节数组  
                                MainWindow.Port1.Write(writeBytes, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(readBytes, 0, 1);
                                }
                                catch
                                {
                                    // A timed-out data byte also restarts the register; text
                                    // appended so far is replaced when step 7 runs again.
                                    ErrCount++;
                                    if (ErrCount > 200)
                                    {
                                        flag_ErrCount = true;
                                    }
                                    i--;
                                    break;
                                }
                                SendStr = MainWindow.ToHexString(readBytes);
                                // The first data byte replaces the old text and the next two are
                                // appended, giving six hex digits for a 24-bit register.
                                if (k == 7)
                                {
                                    RegsList[i].Text = SendStr;
                                }
                                else
                                {
                                    RegsList[i].Text += SendStr;
                                }


                            }
                        }
                        // Stops after the 201st failure; registers after the one that failed keep
                        // their old text.
                        if (flag_ErrCount)
                        {
                            break;
                        }
                    }
                    // Only the total failure count decides which message appears.
                    if (ErrCount > 200)
                    {
                        MessageBox.Show("读取错误");
                    }
                    else
                    {
                        MessageBox.Show("读取完成");
                    }
                }
            }
            else
            {

                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }

        /// <summary>
        /// Writes every register to the chip: each of the ten frame bytes is sent and its reply
        /// compared with DealBackS, and any mismatch restarts that register from the first byte.
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int ErrCount = 0;
            bool flag_ErrCount = false;
            if ((COM_Bool == true) && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {
                    byte[] writeBytes = new byte[1];
                    byte[] readBytes = new byte[1];
                    string RegAddrStr = "FF";
                    int Num;
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Num is the register being sent; it equals i, including after i is
                        // stepped back for a retry.
                        Num = i;
                        for (int k = 0; k < 10; k++)
                        {
                            // Slots marked XX are filled by position: 5 with the address in hex, 6
                            // to 8 with the first, middle and last byte pairs of the register
                            // text; all other slots are sent as listed.
                            if (DealSend[k] == "XX")
                            {
                                switch (k)
                                {
                                    case 5:
                                        RegAddrStr = Num.ToString("X2");
                                        break;
                                    case 6:
                                        // Needs the register text to hold at least six hex digits.
                                        RegAddrStr = RegsList[Num].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        RegAddrStr = RegsList[Num].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        RegAddrStr = RegsList[Num].Text.Substring(4, 2);
                                        break;
                                }
                            }
                            else
                            {
                                RegAddrStr = DealSend[k];
                            }
                            // Register text must be valid hex here, since Convert.ToByte with base
                            // 16 throws otherwise.
                            writeBytes[0] = Convert.ToByte(RegAddrStr, 16);   //待发送数据的字节数组  
                            MainWindow.Port1.Write(writeBytes, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(readBytes, 0, 1);
                            }
                            catch
                            {
                                // Same failed-read marker as in Read_Regs_Click, so a timeout
                                // counts as a mismatch and triggers a retry.
                                readBytes[0] = 0xE0;
                            }
                            if (MainWindow.ToHexString(readBytes) == DealBackS[k])
                            {
                                continue;
                            }
                            else
                            {
                                // Failures count over the whole write; the 201st ends it and shows
                                // the error message.
                                ErrCount++;
                                if (ErrCount > 200)
                                {
                                    flag_ErrCount = true;
                                }
                                i--;
                                break;

                            }
                        }

                        if (flag_ErrCount)
                        {
                            break;
                        }
                    }
                    if (ErrCount > 200)
                    {
                        MessageBox.Show("写入错误");
                    }
                    else
                    {
                        MessageBox.Show("写入完成");
                    }
                }
            }
            else
            {

                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
        #endregion

        /* -------------------- 寄存器计算功能函数 -------------------- */
        #region      
        private int bool2int(bool Bool)
        {
            if (Bool == true)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Any string other than "1", null included, gives false.
        /// </summary>
        private bool str2bool(string str)
        {
            if (str == "1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Packs a bit array back into hex. code[0] is the most significant bit and code[4 ×
        /// RegBytes − 1] the least, so bit i carries weight 2^i. A slot holding a value above 1 is
        /// simply multiplied by its weight, which NewRegCode relies on to store a whole field in
        /// one slot.
        /// </summary>
        private string RegCount(int[] code)
        {
            double Temp = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                Temp += Math.Pow(2, i) * code[(4 * RegBytes - 1) - i];
            }
            // 24 bits fit an int, and the double sum is exact at this size.
            int Result = (int)Temp;
            
            // Uppercase hex padded to RegBytes digits, so 3 becomes 000003.
            return Result.ToString("X" + RegBytes);
        }
        /// <summary>
        /// Re-reads the default file on every call and returns record num, using the same 7-byte
        /// record layout as RegsList_Load.
        /// </summary>
        private string RegsList_Search(string Path, int num)
        {
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] byteArray = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(byteArray, 0, byteArray.Length);
            string str = Encoding.UTF8.GetString(byteArray, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();
            return str;
        }
        /// <summary>
        /// Writes value into the field of width bits starting at bit strat, counted from the least
        /// significant bit. It zeroes the field's slots, then stores the whole value in the one
        /// slot of bit strat, so RegCount adds value × 2^strat. Example: NewRegCode(14, 3, 5, code)
        /// clears bits 14 to 16 and RegCount then sets bits 14 and 16. Nothing masks value, so it
        /// has to fit the width; calls apply in order, later ones winning on shared bits.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            for (int i = strat; i < (strat + width); i++)
            {
                // The index is mirrored because slot 0 holds the most significant bit.
                code[(4 * RegBytes - 1) - i] = 0;
            }
            // The caller's array is modified in place and returned.
            code[(4 * RegBytes - 1) - strat] = value;
            return code;
        }

        /// <summary>
        /// Marks typed text handled, so it is dropped, whenever it contains a character other than
        /// a digit or a dot; repeated dots still get through and are caught by the parse handlers.
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }
        //高亮重置
        private void TipColor_Reset(params int[] SerialNum)
        {
            // The register numbers are accepted but not read; every call recolors the whole grid
            // through CompareText.
            CompareText();
        }
        //比对差异并将之前不同的结果改为统一背景
        //以寄存器列表RegsList为基准，找出与其他列表的差异，差异处改变背景BackGround并更新；
        private void LastStep(params int[] SerialNum)
        {
            // Starts a new change step: all highlights are cleared, then each listed register's
            // text is copied into its hidden twin. The Count methods called next compare with
            // their own saved text and paint GreenYellow only where a value moves, so only the
            // latest step stays marked.
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }
        //比较并突出文本显示
        private void CompareText()
        {
            // Blue marks each register whose text differs from the default file; a value changed
            // and then changed back turns white again.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                {
                    RegsList[i].Background = Brushes.DodgerBlue;
                }
                else
                {
                    RegsList[i].Background = Brushes.White;
                }
            }
            //添加ReadOnly标记
            ReadOnly_Mark();
        }
        //ReadOnly寄存器标记
        private void ReadOnly_Mark()
        {
            // These 13 registers are painted gray after the comparison, so a difference in them
            // never shows as blue.
            int[] markNum = new int[13] { 0, 22, 23,49, 50, 51, 52, 60, 61, 62, 63,64, 65};
            for (int i = 0; i < markNum.Length; i++)
            {
                RegsList[markNum[i]].Background = Brushes.LightGray;
            }
        }

        #region 寄存器数据计算
        /// <summary>
        /// Full recalculation used at startup: fixed values first, then each register rebuilt from
        /// the controls. Register 6 is not included; Default_Load gets it from the raised AGC
        /// clicks.
        /// </summary>
        private void Regs_Count()
        {
            // Has to run first, since the later methods start from the current register text and
            // replace only their own fields.
            DefualtRegsChanged();
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            // Index 1 updates registers 9 and 10, index 2 registers 11 and 12.
            Reg9to12_Count(1);
            Reg9to12_Count(2);
            // Also fills registers 13 and 15 through Reg13to15_Count when it finds a divider.
            SamClock_Count();
            Reg18_Count();
            Reg21_Count();
            Reg34_Count();
            Reg35_Count();
            Reg40_Count();
            Reg41_Count();
        }

        private void DefualtRegsChanged()
        {
            // Replaces these registers with fixed text whatever the file held, so CompareText
            // shows any of them blue if the file differs.
            RegsList[3].Text = "771040";
            RegsList[6].Text = "280280";
            RegsList[7].Text = "B04700";

            RegsList[20].Text = "F0061A";
            RegsList[21].Text = "21CCC0";

            RegsList[34].Text = "EAB016";
            RegsList[35].Text = "19FC00";
            //评测板采样钟偏慢，和程控确认（产品手册里MIXEVEN正确）
            RegsList[37].Text = "B4BFE4";
            RegsList[40].Text = "EAB076";
            RegsList[41].Text = "21FC00";
            RegsList[42].Text = "7E0004";
            //评测板采样钟偏慢，和程控确认（产品手册里MIXEVEN正确）
            RegsList[43].Text = "345DE6";
            RegsList[44].Text = "C8FFC8";
            RegsList[46].Text = "F848E6";

            // Register 1 is unpacked and repacked with no field changed, leaving its text in
            // RegCount's uppercase, fixed-width form.
            int val = 1;
            int[] NewReg = new int[4 * RegBytes];
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            RegsList[val].Text = RegCount( NewReg);
            
            // Register 20 keeps its fixed value except bits 8 and 7, which are both set.
            val = 20;
            NewReg = new int[4*RegBytes];
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            NewReg = NewRegCode(0+8, 1, 1, NewReg);//LO7~4数字校准值更新信号设置为1
            NewReg = NewRegCode(0+7, 1, 1, NewReg);//LO3~0数字校准值更新信号设置为1
            RegsList[val].Text = RegCount(NewReg);
           
        }
        /// <summary>
        /// Register 1: bit 21 always set, bits 20 and 19 follow the receive switches of channels 1
        /// and 2, bit 23 is 1 only for three-wire SPI, bit 17 follows Switch_TX, bit 15 is the
        /// opposite of bit 23, and bits 4 to 7 and 0 to 3 take the AGC target indexes of channels 1
        /// and 2.
        /// </summary>
        private void Reg1_Count()
        {
            int val = 1;
            int[] NewReg = new int[4 * RegBytes];
            // The old text is kept so the register is highlighted only when the new packing
            // differs.
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            NewReg = NewRegCode(32-11, 1, 1, NewReg);

            int Temp_RX;
            bool Temp_I;
            for (int j = 1; j <= 2; j++)
            {
                Temp_I = Switch[j].IsChecked == true;
                if (Temp_I == true)
                {
                    Temp_RX = 1;
                }
                else
                {
                    Temp_RX = 0;
                }
                NewReg = NewRegCode(32 - 11 - j, 1, Temp_RX, NewReg);
            }
            if (SPI_Select.SelectedIndex == 0)
            {
                Temp_RX = 1;
            }
            else
            {
                Temp_RX = 0;
            }
            NewReg = NewRegCode(32 - 9, 1, Temp_RX, NewReg);//PH_CMSET
            Temp_I = Switch_TX.IsChecked == true;
            NewReg = NewRegCode(32 - 15, 1, bool2int(Temp_I), NewReg);//TX_EN
            // Example: channel 1 on, channel 2 off, four-wire SPI and transmit off give bit 20 =
            // 1, bit 19 = 0, bit 23 = 0, bit 17 = 0 and bit 15 = 1.
            NewReg = NewRegCode(32 - 17, 1, 1 - Temp_RX, NewReg);//DC_MODE
            //TARGET_TY1
            NewReg = NewRegCode(32 - 28, 4, Target[1].SelectedIndex, NewReg);
            //TARGET_TY2
            NewReg = NewRegCode(32 - 32, 4, Target[2].SelectedIndex, NewReg);
            RegsList[val].Text = RegCount(NewReg);
            

            // Paints the hidden twin, which the bound Live boxes show as the change highlight.
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 2: the 3-bit crystal code at bits 14 to 16 and the five SamSwVal bits at bits
        /// 12 down to 8. A 26 MHz crystal (index 7) gives code 5.
        /// </summary>
        private void Reg2_Count()
        {
            int val = 2;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);

            //注意更改sen选择方式，20210927，现纠正为和产品手册一致
            int val2 = Crystal_RegValSEL[Crystal[0].SelectedIndex];
            NewReg = NewRegCode(20 - 6, 3, val2, NewReg);
            NewReg = NewRegCode(20 - 8, 1, SamSwVal[0], NewReg);   //#1***
            NewReg = NewRegCode(20 - 9, 1, SamSwVal[1], NewReg);   //#2***
            NewReg = NewRegCode(20 - 10, 1, SamSwVal[2], NewReg);  //#3***
            NewReg = NewRegCode(20 - 11, 1, SamSwVal[3], NewReg);   //#4***
            NewReg = NewRegCode(20 - 12, 1, SamSwVal[4], NewReg);   //#5***

            RegsList[val].Text = RegCount(NewReg);
            
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }

        }
        /// <summary>
        /// Register 3: drive level at bits 12 to 15, ADC output format at 10 to 11, ADC edge at 9,
        /// ADC driver at 5 to 8, and a digital-output flag per channel at bit 4 (channel 1) and bit
        /// 3 (channel 2).
        /// </summary>
        private void Reg3_Count()
        {
            int val = 3;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            NewReg = NewRegCode(32 - 20, 4, SamClockDrive.SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 22, 2, ADC_OM.SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 23, 1, ADC_EDGE.SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 27, 4, ADC_Driver.SelectedIndex, NewReg);
            int Temp;
            for (int i = 1; i <= 2; i++)
            {
                // Output indexes 3 to 5 are the digital modes, so only they set the flag.
                if (OutputMode[i].SelectedIndex <= 2)
                {
                    Temp = 0;
                }
                else
                {
                    Temp = 1;
                }
                    
                NewReg = NewRegCode(5 - i, 1, Temp, NewReg);
            }
            RegsList[val].Text = RegCount(NewReg);
           
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }

        }
        /// <summary>
        /// Register 4 holds channel 1's filter and output fields: center index at bits 8 to 10,
        /// BW_Index at 5 to 7, ISEL at 1 to 4, output code at 22 to 23, ADC gain at 14 to 16 and 17
        /// to 19, and buffer gain at 11 to 13.
        /// </summary>
        private void Reg4_Count()
        {
            int val = 4;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int val2 = 0;
            NewReg = NewRegCode(32 - 11, 3, OBFGain[2].SelectedIndex, NewReg);
            for (int j = 1; j <= 1; j++)
            {
                NewReg = NewRegCode(32 - 24, 3, CenterFreq[j].SelectedIndex, NewReg);
                val2 = BW_Index[j];
                NewReg = NewRegCode(32 - 27, 3, val2, NewReg);
                val2 = ISEL[j];
                NewReg = NewRegCode(32 - 31, 4, val2, NewReg);
            }
            for(int j = 1; j <= 1; j++)
            {
                // The output code is 1, 2 or 3 for both analog (indexes 0 to 2) and digital (3 to
                // 5) modes, because register 3 already records whether the path is digital.
                // Example: index 5 gives 5 − 2 = 3.
                if (OutputMode[j].SelectedIndex <= 2)
                {
                    val2 = OutputMode[j].SelectedIndex+1;
                }
                else
                {
                    val2 = OutputMode[j].SelectedIndex-2;
                }
                NewReg = NewRegCode(32 - 10, 2, val2, NewReg);
            }
            // The same ADC gain index goes into two 3-bit fields.
            NewReg = NewRegCode(32 - 18, 3, ADCGain[1].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 15, 3, ADCGain[1].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 21, 3, OBFGain[1].SelectedIndex, NewReg);
            RegsList[val].Text = RegCount(NewReg);

            
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 5 is channel 2's counterpart of register 4 with narrower fields: center index
        /// at bits 9 to 10, BW_Index at bit 8 and ISEL at 4 to 7.
        /// </summary>
        private void Reg5_Count()
        {
            int val = 5;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int val2;
            for (int j = 2; j <= 2; j++)
            {
                NewReg = NewRegCode(32 - 23, 2, CenterFreq[j].SelectedIndex, NewReg);
                val2 = BW_Index[j];
                NewReg = NewRegCode(32 - 24, 1, val2, NewReg);
                val2 = ISEL[j];
                NewReg = NewRegCode(32 - 28, 4, val2, NewReg);
            }
            for (int j = 2; j <= 2; j++)
            {
                if (OutputMode[j].SelectedIndex <= 2)
                {
                    val2 = OutputMode[j].SelectedIndex + 1;
                }
                else
                {
                    val2 = OutputMode[j].SelectedIndex - 2;
                }
                NewReg = NewRegCode(32 - 10, 2, val2, NewReg);
            }
            NewReg = NewRegCode(32 - 18, 3, ADCGain[2].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 15, 3, ADCGain[2].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 21, 3, OBFGain[2].SelectedIndex, NewReg);
            RegsList[val].Text = RegCount(NewReg);

            
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 6 holds gain control for both channels: channel 1 has a 2-bit mode at bits 22
        /// to 23, RF gain at 19 to 21 and PGA gain at 12 to 18; channel 2 uses the same layout 12
        /// bits lower.
        /// </summary>
        private void Reg6_Count()
        {
            int val = 6;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int val2;
            bool Temp_I;
            for (int j = 1; j <= 2; j++)
            {
                Temp_I = AGC[j].IsChecked == true;
                if (Temp_I == true)
                {
                    // With AGC on, single-loop mode writes mode 2 and leaves both gain fields as
                    // they were; the manual-LNA mode writes mode 1 together with the RF gain
                    // index.
                    if (AGC_Mode.SelectedIndex ==0)
                    {
                        val2 = 2;
                    }
                    else
                    {
                        val2 = 1;
                        NewReg = NewRegCode(19-12*(j-1), 3, RFGain[j].SelectedIndex, NewReg);
                    }
                }
                else
                {
                    // With AGC off, mode 0 and both manual gain indexes are written; for channel
                    // 1, RF index 5 and PGA index 20 put 5 into bits 19 to 21 and 20 into bits 12
                    // to 18.
                    val2 = 0;
                    //VGA_GAIN_TY1
                    NewReg = NewRegCode(19-12*(j-1), 3, RFGain[j].SelectedIndex, NewReg);
                    //PGA_GAIN_TY1
                    NewReg = NewRegCode(12-12*(j-1), 7, PGAGain[j].SelectedIndex, NewReg);
                }
                NewReg = NewRegCode(22-12*(j-1), 2, val2, NewReg);
            }
            
            RegsList[val].Text = RegCount(NewReg);
            
            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Packs a receive LO's synthesizer settings into register index × 2 + 7 (integer part and
        /// multiplier code) and the register after it (fraction and integer-mode flag). The ratio
        /// is LO × 2 × multiplier / reference; for LO 1195 MHz and 10 MHz it is exactly 239, so the
        /// fraction is 0, the mode bit is set and the tooltip reports integer mode.
        /// </summary>
        private void Reg9to12_Count(int index)
        {
            //参考钟、LO选择
            int val = index * 2 + 7;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int Temp;
            // Multipliers tried in this order when the divider box is checked; the first one that
            // makes the ratio whole is kept.
            int[] PL = new int[] { 1, 2, 4, 5 };
            // An empty LO box leaves both registers unchanged.
            if (LO[index].Text == "") return;
            constant_val[index] = 1;
            if (Crystal_Div[index].IsChecked == true)
            {
                for(int i=0;i<4;i++)
                {
                    FDR[index] = double.Parse(LO[index].Text) * 2 * PL[i] / Crystal_Value[Crystal[index].SelectedIndex];
                    // With LO 1195 MHz and a 20 MHz reference, multiplier 1 gives 119.5 and
                    // multiplier 2 gives 239, so 2 is kept; when none gives a whole ratio, 1 is
                    // used.
                    if(FDR[index] == (int)FDR[index])
                    {
                        constant_val[index] = PL[i];
                        break;
                    }
                    else
                    {
                        constant_val[index] = 1;
                    }
                }
            }
            else
            {
                constant_val[index] = 1;
            }
            FDR[index] = double.Parse(LO[index].Text) * 2 * constant_val[index] / Crystal_Value[Crystal[index].SelectedIndex];
            // Adding 1e-13 before truncating keeps a ratio computed a hair below a whole number
            // from dropping to the next lower integer.
            FDR_int[index] = (int)(FDR[index]+1e-13);
            int val2;
            // With Offset checked, the denominator search runs on each call and uses the FDR
            // values currently stored for every synthesizer, including those not recomputed in
            // this call.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // The fraction is scaled to the denominator 2^22 − 3 − offset and rounded: LO 1615.68
            // MHz with 10 MHz gives ratio 323.136, integer part 323 and a fraction field of about
            // 0.136 × 4194301 ≈ 570425.
            int val22 = (int)((FDR[index] - FDR_int[index]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);
            
            // Multiplier to 2-bit code: 1 → 0, 2 → 1, 4 → 2, and 5 falls to the default, 3.
            switch (constant_val[index])
            {
                case 1:
                    Temp = 0;
                    break;
                case 2:
                    Temp = 1;
                    break;
                case 4:
                    Temp = 2;
                    break;
                default:
                    Temp = 3;
                    break;
            }
            NewReg = NewRegCode(32-10, 2, Temp, NewReg);//NPL
            Temp = FDR_int[index];
            // The integer part has to fit 12 bits, at most 4095.
            NewReg = NewRegCode(32-32, 12, Temp, NewReg);//NUM_INT
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }


            //LO小数分频值
            RegTemp = RegsList[val + 1].Text;
            NewReg = MainWindow.HexToBin(RegsList[val + 1].Text, 4 * RegBytes);
            
            // A zero fraction sets bit 23 of the second register and switches the tooltip to
            // integer mode; any other fraction clears it.
            if (val22==0)
            {
                NewReg = NewRegCode(32 - 9, 1, 1, NewReg);//DEN_INT
                switch (index)
                {
                    case 1:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    case 2:
                        LO[index].ToolTip = "支持本振范围2.2GHz~2.7GHz\n当前为整数模式";
                        break;
                }
            }
            else
            {
                NewReg = NewRegCode(32 - 9, 1, 0, NewReg);//DEN_INT
                
                switch (index)
                {
                    case 1:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    case 2:
                        LO[index].ToolTip = "支持本振范围2.2GHz~2.7GHz\n当前为小数模式";
                        break;
                }
            }
            val2 = val22;
            // The fraction fills bits 0 to 21; values up to 2^22 − 3 fit.
            NewReg = NewRegCode(32-32, 22, val2, NewReg);//NUM_FRA
            RegsList[val+1].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val+1].Text)
            {
                BackGround[val+1].Background = Brushes.GreenYellow;
            }

        }
        /// <summary>
        /// Sampling-clock PLL settings computed from SamClock_Count's result: the output divider
        /// and integer part go into register 13, the fraction and integer-mode flag into register
        /// 15. Register 14 is not written here.
        /// </summary>
        private void Reg13to15_Count(int DIV,double FDR)
        {
            int val = 13;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);

            int val2=DIV;
            // The divider, 9 to 155 from the caller, fits the 8-bit field at bits 12 to 19.
            NewReg = NewRegCode(32-20, 8, val2, NewReg);//DIV
            // Kept in FDR_int[0] because DenominatorOffset_Count reads it.
            FDR_int[0] = (int)(FDR + 1e-13);
            val2 = FDR_int[0];
            NewReg = NewRegCode(32-32, 12, val2, NewReg);//NUM_INT
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }

            val = 15;
            string RegTemp2 = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);


            

            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            int val22 = (int)((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);
            if (val22 == 0)
            {
                // With width 0 nothing is cleared first, but the slot of bit 23 is still
                // overwritten, so the flag is set or cleared as it would be with width 1.
                NewReg = NewRegCode(32-9, 0, 1, NewReg);//DEN_INT
            }
            else
            {
                NewReg = NewRegCode(32-9, 0, 0, NewReg);//DEN_INT
            }
            val2 = val22;
            NewReg = NewRegCode(32-32, 22, val2, NewReg);//NUM_FRA
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp2 != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Transmit counterpart of Reg9to12_Count writing registers 16 and 17, using LO[0], divider
        /// box 0 and the slot-0 reference, with its state in slot 5 of FDR, FDR_int and
        /// constant_val. The default 1615.68 MHz with 10 MHz gives ratio 323.136, so fractional
        /// mode.
        /// </summary>
        private void Reg16_17_Count()
        {
            //参考钟、LO选择
            int val = 16;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int index = 0;
            int Temp;
            int[] PL = new int[] { 1, 2, 4, 5 };
            if (LO[index].Text == "") return;
            constant_val[5] = 1;
            if (Crystal_Div[index].IsChecked == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    FDR[5] = double.Parse(LO[index].Text) * 2 * PL[i] / Crystal_Value[Crystal[index].SelectedIndex];
                    if (FDR[5] == (int)FDR[5])
                    {
                        constant_val[5] = PL[i];
                        break;
                    }
                    else
                    {
                        constant_val[5] = 1;
                    }
                }
            }
            else
            {
                constant_val[5] = 1;
            }
            FDR[5] = double.Parse(LO[index].Text) * 2 * constant_val[5] / Crystal_Value[Crystal[index].SelectedIndex];
            FDR_int[5] = (int)(FDR[5] + 1e-13);
            int val2;
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            int val22 = (int)((FDR[5] - FDR_int[5]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);
            switch (constant_val[5])
            {
                case 1:
                    Temp = 0;
                    break;
                case 2:
                    Temp = 1;
                    break;
                case 4:
                    Temp = 2;
                    break;
                default:
                    Temp = 3;
                    break;
            }
            NewReg = NewRegCode(32 - 10, 2, Temp, NewReg);//NPL
            Temp = FDR_int[5];
            NewReg = NewRegCode(32 - 32, 12, Temp, NewReg);//NUM_INT
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }


            //LO小数分频值
            RegTemp = RegsList[val + 1].Text;
            NewReg = MainWindow.HexToBin(RegsList[val + 1].Text, 4 * RegBytes);

            // Same integer-mode rule as the receive LOs, with the transmit tooltip text.
            if (val22 == 0)
            {
                NewReg = NewRegCode(32 - 9, 1, 1, NewReg);//DEN_INT
                LO[index].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为整数模式";
            }
            else
            {
                NewReg = NewRegCode(32 - 9, 1, 0, NewReg);//DEN_INT
                LO[index].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为小数模式";
            }
            val2 = val22;
            NewReg = NewRegCode(32 - 32, 22, val2, NewReg);//NUM_FRA
            RegsList[val + 1].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val + 1].Text)
            {
                BackGround[val + 1].Background = Brushes.GreenYellow;
            }

        }
        /// <summary>
        /// Register 18 holds the shared fractional denominator: (int)(2^22 − 3 − offset + 1 + 0.5)
        /// − 1 equals 2^22 − 3 − offset, so with no offset the field is 4194301, the same divisor
        /// every fraction uses.
        /// </summary>
        private void Reg18_Count()
        {
            int val = 18;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);

            int val2 = (int)((Math.Pow(2, 22) - 3 - DenominatorOffset+1) +0.5);
            NewReg = NewRegCode(32 - 32, 22, val2 - 1, NewReg); //数字校准分母设置为固定值
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 21: channel 1's RCTune at bits 12 to 15 and channel 2's at bits 8 to 11, both
        /// loaded by ISEL_QT_Select.
        /// </summary>
        private void Reg21_Count()
        {
            int val = 21;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);


            for (int i = 1; i<=2; i++)
            {
                //数字校准参数赋值
                NewReg = NewRegCode(32 - 16 - 4 * i, 4, RCTune[i], NewReg);
            }
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Register 34 for channel 1: ADCBUF_ISEL at bits 10 to 11, OBUF_I at 7 to 9, the LO_Mode
        /// index at bit 2 and filter bypass at bit 0. Register 40 has the same layout for channel
        /// 2.
        /// </summary>
        private void Reg34_Count()
        {
            int val = 34;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int index = 1;
            NewReg = NewRegCode(32 - 22, 2, ADCBUF_ISEL[index],NewReg);
            NewReg = NewRegCode(32 - 25, 3, OBUF_I[index], NewReg);
            NewReg = NewRegCode(32 - 30, 1, LO_Mode[index].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 32, 1, bool2int(Filter_Bypass[index].IsChecked == true), NewReg);
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 35 for channel 1: QTune at bits 19 to 23 and, at bits 13 to 14, code 2 for
        /// I-only, 1 for Q-only and 3 for IQ analog output while AGC is on, otherwise 0. Register
        /// 41 repeats this for channel 2.
        /// </summary>
        private void Reg35_Count()
        {
            int val = 35;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int index = 1;
            NewReg = NewRegCode(32 - 13, 5, QTune[index], NewReg);
            int val2;
            if (AGC[index].IsChecked == true)
            {
                if (OutputMode[index].SelectedIndex == 0)
                {
                    val2 = 2;
                }
                else if(OutputMode[index].SelectedIndex == 1)
                {
                    val2 = 1;
                }
                else if (OutputMode[index].SelectedIndex == 2)
                {
                    val2 = 3;
                }
                else
                {
                    val2 = 0;
                }
            }
            else
            {
                val2 = 0;
            }
            NewReg = NewRegCode(32 - 19, 2, val2, NewReg);

            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Channel 2 counterpart of Reg34_Count, called by the same handlers.
        /// </summary>
        private void Reg40_Count()
        {
            int val = 40;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int index = 2;
            NewReg = NewRegCode(32 - 22, 2, ADCBUF_ISEL[index],NewReg);
            NewReg = NewRegCode(32 - 25, 3, OBUF_I[index], NewReg);
            NewReg = NewRegCode(32 - 30, 1, LO_Mode[index].SelectedIndex, NewReg);
            NewReg = NewRegCode(32 - 32, 1, bool2int(Filter_Bypass[index].IsChecked == true),NewReg);
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Channel 2 counterpart of Reg35_Count; channel 2 lists only output index 0, so with AGC
        /// on the code is 2.
        /// </summary>
        private void Reg41_Count()
        {
            int val = 41;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            int index = 2;
            NewReg = NewRegCode(32 - 13, 5, QTune[index], NewReg);

            int val2;
            if (AGC[index].IsChecked == true)
            {
                if (OutputMode[index].SelectedIndex == 0)
                {
                    val2 = 2;
                }
                else if (OutputMode[index].SelectedIndex == 1)
                {
                    val2 = 1;
                }
                else if (OutputMode[index].SelectedIndex == 2)
                {
                    val2 = 3;
                }
                else
                {
                    val2 = 0;
                }
            }
            else
            {
                val2 = 0;
            }
            NewReg = NewRegCode(32 - 19, 2, val2, NewReg);

            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        /// <summary>
        /// Register 46 takes three fields from the selected power row: column 1 at bits 11 to 12,
        /// column 2 at 5 to 9, column 3 at 1 to 4. The row equals the combo box index because items
        /// were added in row order.
        /// </summary>
        private void Reg46_Count()
        {
            int val = 46;
            int[] NewReg = new int[4 * RegBytes];
            string RegTemp = RegsList[val].Text;
            NewReg = MainWindow.HexToBin(RegsList[val].Text, 4 * RegBytes);
            // int.Parse throws when a cell is empty or not a whole number.
            NewReg = NewRegCode(32 - 21, 2, int.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 1]), NewReg);
            NewReg = NewRegCode(32 - 27, 5, int.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 2]), NewReg);
            NewReg = NewRegCode(32 - 31, 4, int.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 3]), NewReg);
            RegsList[val].Text = RegCount(NewReg);

            if (RegTemp != RegsList[val].Text)
            {
                BackGround[val].Background = Brushes.GreenYellow;
            }
        }
        #endregion
        #endregion

        /* -------------------- 页面 -------------------- */
        #region      
        //数据表当前增益
        private void ChannelGain(int index)
        {
            // Shows a channel's nominal gain: digital = RF (index × 4 + 22) + PGA × 0.5 + ADC ×
            // 0.5, analog = RF + PGA × 0.5 + buffer. Example: RF index 5, PGA 10, ADC 2 and buffer
            // 3 give 42 + 5 + 1 = 48 dB digital and 42 + 5 + 3 = 50 dB analog.
            if(AGC[index].IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
            }
            else
            {
                double Temp = RFGain[index].SelectedIndex * 4 + 22;
                Temp += PGAGain[index].SelectedIndex * 0.5;
                Temp += ADCGain[index].SelectedIndex * 0.5;
                DigGain[index].Text = Temp.ToString() + "dB";

                // Taking the ADC term back out leaves the analog-path base before the buffer gain
                // is added.
                Temp -= ADCGain[index].SelectedIndex * 0.5;
                Temp += OBFGain[index].SelectedIndex;
                AngGain[index].Text = Temp.ToString() + "dB";
            }
            
        }
        //带外抑制切换
        private void FilterBW_Reset(int index)
        {
            //逻辑大部分相同，但是由于不同型号任然有对应关系的差异，这部分需要判断
            if (index == 1)
            {
                // Rebuilds channel 1's bandwidth list for its current center; channel 2's list is
                // fixed, so only its Num_Index is cleared.
                BandWidth[index].Items.Clear();
                if (CenterFreq[index].SelectedIndex == 0)
                {
                    Num_Index[index] = 0;
                    for (int i = 0; i < BandWidth_Value_LPF.Length; i++)
                    {
                        BandWidth[index].Items.Add("±" + BandWidth_Value_LPF[i] + "MHz");
                    }
                    // The low-pass default is index 3, ±30 MHz.
                    BandWidth[index].SelectedIndex = 3;
                }
                else
                {
                    Num_Index[index] = 0;
                    Boolean flag = true;
                    int Temp = -1;
                    // Band-pass keeps each of the first three bandwidths that sit at least 2 MHz
                    // below the center. Center 16 keeps only ±10 (index 0 selected); center 20
                    // keeps ±10 and ±18 (index 1); center 22 keeps all three and still selects
                    // index 1.
                    for (int i = 0; i <= 2; i++)
                    {
                        if ((CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value_BPF[i]) >= 2)
                        {
                            BandWidth[index].Items.Add("±" + BandWidth_Value_BPF[i] + "MHz");
                            Temp += 1;
                            flag = false;
                        }
                        else if (flag)
                        {
                            // Counts entries dropped before the first kept one, so the visible
                            // index plus Num_Index recovers the array position.
                            Num_Index[index] += 1;
                        }
                    }
                    // With three kept entries the second is selected, otherwise the last kept one;
                    // if nothing is kept Temp stays −1 and no item is selected.
                    if (Temp > 1)
                    {
                        BandWidth[index].SelectedIndex = Temp - 1;
                    }
                    else
                    {
                        BandWidth[index].SelectedIndex = Temp;
                    }

                }
            }
            else
            {
                Num_Index[index] = 0;
            }

        }
        //寄存器值选择
        private void ISEL_QT_Select(int index)
        {
            // Looks up a channel's filter settings in a tab-separated table chosen by filter mode,
            // channel number and low-pass or band-pass mode under the application folder. The
            // first line whose bandwidth (and, for band-pass, center) matches the current
            // selection supplies ISEL, OBUF_I, OBUF_ISEL, QTune and RCTune.
            string ISELPath = "/config/RX3705/";//根据工作模式、中心频、补偿带宽读取对应的滤波器值
            if (FilterMode[index].SelectedIndex == 0)
            {
                ISELPath += "低功耗";
            }
            else if (FilterMode[index].SelectedIndex == 1)
            {
                ISELPath += "常规";
            }
            else
            {
                ISELPath += "高线性";
            }
            ISELPath = ISELPath + "/CH" + index.ToString() + "/";
            if (index == 1)
            {
                if (CenterFreq[index].SelectedIndex == 0)
                {
                    ISELPath = ISELPath + "低通模式.txt";
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ISELPath, FileMode.OpenOrCreate, FileAccess.Read);
                    StreamReader ssr = new StreamReader(fs);
                    string strTemp;
                    // The array position is the visible index plus Num_Index; channel 1's low-pass
                    // list shows every entry, so here the sum equals the visible index.
                    double CF = BandWidth_Value_LPF[BandWidth[index].SelectedIndex + Num_Index[index]];
                    int row = 0;
                    // Low-pass lines hold the bandwidth and then the five values; the matching
                    // line's number becomes BW_Index, so BW_Index depends on the row order of the
                    // file.
                    while ((strTemp = ssr.ReadLine()) != null)
                    {
                        string[] str = strTemp.Split('\t');
                        if (CF == double.Parse(str[0]))
                        {
                            ISEL[index] = int.Parse(str[1]);
                            OBUF_I[index] = int.Parse(str[2]);
                            OBUF_ISEL[index] = int.Parse(str[3]);
                            QTune[index] = int.Parse(str[4]);
                            RCTune[index] = int.Parse(str[5]);
                            BW_Index[index] = row;
                            break;
                        }
                        else
                        {
                            row++;
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                }
                else
                {
                    ISELPath = ISELPath + "带通模式.txt";
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ISELPath, FileMode.OpenOrCreate, FileAccess.Read);
                    StreamReader ssr = new StreamReader(fs);
                    string strTemp;
                    double CF = BandWidth_Value_BPF[BandWidth[index].SelectedIndex + Num_Index[index]];
                    double CCF = CenterFreq_Value[CenterFreq[index].SelectedIndex];
                    while ((strTemp = ssr.ReadLine()) != null)
                    {
                        string[] str = strTemp.Split('\t');
                        // Band-pass lines hold center, bandwidth and the five values; both keys
                        // have to match exactly as doubles.
                        if (CCF == double.Parse(str[0]) && CF == double.Parse(str[1]))
                        {
                            ISEL[index] = int.Parse(str[2]);
                            OBUF_I[index] = int.Parse(str[3]);
                            OBUF_ISEL[index] = int.Parse(str[4]);
                            QTune[index] = int.Parse(str[5]);
                            RCTune[index] = int.Parse(str[6]);
                            // BW_Index is the bandwidth's position in the band-pass array, so 18
                            // MHz gives 1; int.Parse needs the bandwidth column to be a whole
                            // number.
                            BW_Index[index] = Array.IndexOf(BandWidth_Value_BPF, (double)int.Parse(str[1]));
                            break;
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                }
            }
            else
            {
                if (CenterFreq[index].SelectedIndex == 0)
                {
                    ISELPath = ISELPath + "低通模式.txt";
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ISELPath, FileMode.OpenOrCreate, FileAccess.Read);
                    StreamReader ssr = new StreamReader(fs);
                    string strTemp;
                    // Channel 2 indexes its own arrays directly, without Num_Index.
                    double CF = BandWidth_RN_Value_LPF[BandWidth[index].SelectedIndex];
                    int row = 0;
                    while ((strTemp = ssr.ReadLine()) != null)
                    {
                        string[] str = strTemp.Split('\t');
                        if (CF == double.Parse(str[0]))
                        {
                            ISEL[index] = int.Parse(str[1]);
                            OBUF_I[index] = int.Parse(str[2]);
                            OBUF_ISEL[index] = int.Parse(str[3]);
                            QTune[index] = int.Parse(str[4]);
                            RCTune[index] = int.Parse(str[5]);
                            BW_Index[index] = row;
                            break;
                        }
                        else
                        {
                            row++;
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                }
                else
                {
                    ISELPath = ISELPath + "带通模式.txt";
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ISELPath, FileMode.OpenOrCreate, FileAccess.Read);
                    StreamReader ssr = new StreamReader(fs);
                    string strTemp;
                    double CF = BandWidth_RN_Value_BPF[BandWidth[index].SelectedIndex];
                    double CCF = CenterFreq_RN_Value[CenterFreq[index].SelectedIndex];
                    while ((strTemp = ssr.ReadLine()) != null)
                    {
                        string[] str = strTemp.Split('\t');
                        if (CCF == double.Parse(str[0]) && CF == double.Parse(str[1]))
                        {
                            ISEL[index] = int.Parse(str[2]);
                            OBUF_I[index] = int.Parse(str[3]);
                            OBUF_ISEL[index] = int.Parse(str[4]);
                            QTune[index] = int.Parse(str[5]);
                            RCTune[index] = int.Parse(str[6]);
                            BW_Index[index] = Array.IndexOf(BandWidth_RN_Value_BPF , (double)int.Parse(str[1]));
                            break;
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        //修改输出模式
        private void OutputModeChanged(Object sender, EventArgs e)
        {
            // Shows the analog or digital gain box for the new output mode, then repacks the
            // registers that depend on it.
            ComboBox item = sender as ComboBox;
            // The channel number is the last character of the control's name, so this only works
            // for controls named with a trailing 1 or 2.
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            if (OutputMode[val].SelectedIndex <= 2)
            {
                AngGain[val].Visibility = Visibility.Visible;
                DigGain[val].Visibility = Visibility.Hidden;
            }
            else
            {
                AngGain[val].Visibility = Visibility.Hidden;
                DigGain[val].Visibility = Visibility.Visible;
            }
            ChannelGain(val);
            //增益增加寄存器修改
            LastStep(3,4,5,35,41);
            // Registers 3, 4, 5, 35 and 41 all read output mode, so each is repacked.
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg35_Count();
            Reg41_Count();
            TipColor_Reset(2,3,5,35,41);
        }
        //中心频切换
        private void CenterFreq_Changed(Object sender, EventArgs e)
        {
            // Switching a channel between low-pass (index 0) and band-pass swaps the visible I/Q
            // selector, rebuilds the bandwidth list, reloads filter settings and repacks every
            // register that uses them.
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            // Low-pass forces IQ analog output, index 2.
            if (CenterFreq[val].SelectedIndex == 0)
            {
                LO_Mode[val].Visibility = Visibility.Visible;
                LO_Mode_Copy[val].Visibility = Visibility.Hidden;
                OutputMode[val].SelectedIndex = 2;
            }
            else
            {
                LO_Mode[val].Visibility = Visibility.Hidden;
                LO_Mode_Copy[val].Visibility = Visibility.Visible;
                // Entering band-pass from low-pass forces I-path output; moving between two
                // band-pass centers keeps the user's choice.
                if (FreqCenterLastStepValue[val] == 0)
                {
                    OutputMode[val].SelectedIndex = 0;
                }
            }
            // Detached while FilterBW_Reset clears and refills the list so the rebuild does not
            // run BandWidth_Changed, then attached to SelectionChanged at the end.
            BandWidth[val].SelectionChanged -= BandWidth_Changed;

            FreqCenterLastStepValue[val] = CenterFreq[val].SelectedIndex;
            LastStep(4,5,21,34,35,40,41);//比较并给相应控件添加高亮，带参数
            // Must come before ISEL_QT_Select, which reads the new bandwidth selection and
            // Num_Index.
            FilterBW_Reset(val);
            ISEL_QT_Select(val);

            //ISEL值寄存器修改
            Reg4_Count();
            Reg5_Count();
            Reg21_Count();
            Reg35_Count();
            Reg41_Count();
            //直流幅度相位Reg34
            Reg34_Count();
            Reg40_Count();

            BandWidth[val].SelectionChanged += BandWidth_Changed;
            TipColor_Reset(4, 5, 21, 34, 35, 40, 41);


        }
        //补偿带宽切换
        private void BandWidth_Changed(Object sender, EventArgs e)
        {
            // A bandwidth change only reloads the filter settings; the list itself is left as
            // built.
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            LastStep(4, 5, 21, 34, 35, 40, 41);
            ISEL_QT_Select(val);

            //ISEL值寄存器修改
            Reg4_Count();
            Reg5_Count();
            Reg21_Count();
            Reg35_Count();
            Reg41_Count();
            //直流幅度相位Reg34
            Reg34_Count();
            Reg40_Count();
            TipColor_Reset(4,5,21, 34,35,40,41);

        }
        //工作状态切换
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            // SamSwVal is all zero while the sampling clock is off; otherwise each mode radio
            // button has its own pattern, the third pattern also applying when none is checked.
            if (Switch[0].IsChecked == false)
            {
                SamSwVal = new int[5] { 0, 0, 0, 0, 0 };
            }
            else
            {
                if (SamClockMode1.IsChecked == true)
                {
                    SamSwVal = new int[5] { 1, 0, 0, 1, 1 };
                }
                else if (SamClockMode2.IsChecked == true)
                {
                    SamSwVal = new int[5] { 0, 1, 0, 1, 1 };
                }
                else
                {
                    SamSwVal = new int[5] { 0, 0, 1, 0, 0 };
                }
            }
            // Only register 2 reads SamSwVal.
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        //采样钟输出模式切换
        private void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            // Like SwitchClick, except that with the sampling clock off it still uses the second
            // pattern when any channel has AGC on or a digital output, and it also updates the
            // drive level.
            bool flagAGC = false;
            for (int i = 1; i <= 2; i++)
            {
                if (AGC[i].IsChecked == true)
                {
                    flagAGC = true;
                    break;
                }
            }
            bool flagDrive = false;
            for (int i = 1; i <= 2; i++)
            {
                if (OutputMode[i].SelectedIndex >= 3)
                {
                    flagDrive = true;
                    break;
                }
            }
            if (Switch[0].IsChecked == false)
            {
                if ((flagAGC == true) || (flagDrive == true))
                {
                    SamSwVal = new int[5] { 0, 1, 0, 0, 1 };
                }
                else
                {
                    SamSwVal = new int[5] { 0, 0, 0, 0, 0 };
                }
            }
            else
            {
                if (SamClockMode1.IsChecked == true)
                {
                    SamSwVal = new int[5] { 1, 0, 0, 1, 1 };
                }
                else if (SamClockMode2.IsChecked == true)
                {
                    SamSwVal = new int[5] { 0, 1, 0, 1, 1 };
                }
                else
                {
                    SamSwVal = new int[5] { 0, 0, 1, 0, 0 };
                }
            }
            RadioButton item = sender as RadioButton;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            // Mode 2 uses drive index 1; the other modes derive the level from the frequency with
            // SamClock_Count's thresholds, so 100 MHz gives level 8 and index 9.
            if (val == 2) SamClockDrive.SelectedIndex = 1;
            else if (SamClock.Text != "")
            {
                try
                {
                    double val2 = double.Parse(SamClock.Text);
                    int val3;
                    if (val2 <= 16)
                        val3 = 0;
                    else if (val2 <= 24)
                        val3 = 1;
                    else if (val2 <= 37)
                        val3 = 2;
                    else if (val2 <= 62)
                        val3 = 3;
                    else if (val2 <= 73)
                        val3 = 4;
                    else if (val2 <= 84)
                        val3 = 5;
                    else if (val2 <= 92)
                        val3 = 6;
                    else if (val2 <= 96)
                        val3 = 7;
                    else if (val2 <= 103)
                        val3 = 8;
                    else if (val2 <= 111)
                        val3 = 9;
                    else if (val2 <= 115)
                        val3 = 10;
                    else if (val2 <= 126)
                        val3 = 11;
                    else if (val2 <= 129)
                        val3 = 12;
                    else if (val2 <= 133)
                        val3 = 13;
                    else if (val2 <= 136)
                        val3 = 14;
                    else val3 = 14;
                    // Levels 0 to 14 map to indexes 1 to 15; anything above 136 MHz stays at level
                    // 14.
                    SamClockDrive.SelectedIndex = val3 + 1;
                }
                catch
                {

                }

            }
            LastStep(2, 3);
            Reg2_Count();
            Reg3_Count();
            TipColor_Reset(2,3);
        }
        //工作状态切换
        private void SwitchClick_RX(Object sender, RoutedEventArgs e)
        {
            // Enabling or disabling a receive channel only touches bits 20 and 19 of register 1.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        //AGC模式
        private void AGCMode(Object sender, RoutedEventArgs e)
        {
            // Rebuilds a channel's gain lists for its AGC state: in single-loop mode with AGC on
            // both RF and PGA show one automatic entry; in manual-LNA mode RF keeps its dB list
            // (index 4, 38 dB) and only PGA is automatic; with AGC off both return to manual
            // lists.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));

            // Detached while the lists are cleared and refilled, then attached to SelectionChanged
            // at the end, so later selection changes recompute the gains.
            RFGain[val].SelectionChanged -= GainChanged;
            PGAGain[val].SelectionChanged -= GainChanged;
            if (AGC_Mode.SelectedIndex != 1) {
                if (AGC[val].IsChecked == true)
                {
                    Target[val].Visibility = Visibility.Visible;
                    RFGain[val].Items.Clear();
                    RFGain[val].Items.Add("自动调节");
                    RFGain[val].SelectedIndex = 0;
                    PGAGain[val].Items.Clear();
                    PGAGain[val].Items.Add("自动调节");
                    PGAGain[val].SelectedIndex = 0;
                }
                else
                {
                    Target[val].Visibility = Visibility.Hidden;
                    RFGain[val].Items.Clear();
                    for (int i = 0; i < 6; i++)
                    {
                        RFGain[val].Items.Add(i * 4 + 22 + "dB");
                    }
                    RFGain[val].SelectedIndex = 5;
                    PGAGain[val].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[val].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[val].SelectedIndex = 0;
                }
            }
            else
            {
                if (AGC[val].IsChecked == true)
                {
                    Target[val].Visibility = Visibility.Visible;
                    RFGain[val].Items.Clear();
                    for (int i = 0; i < 6; i++)
                    {
                        RFGain[val].Items.Add(i * 4 + 22 + "dB");
                    }
                    RFGain[val].SelectedIndex = 4;
                    PGAGain[val].Items.Clear();
                    PGAGain[val].Items.Add("自动调节");
                    PGAGain[val].SelectedIndex = 0;
                }
                else
                {
                    Target[val].Visibility = Visibility.Hidden;
                    RFGain[val].Items.Clear();
                    for (int i = 0; i < 6; i++)
                    {
                        RFGain[val].Items.Add(i * 4 + 22 + "dB");
                    }
                    RFGain[val].SelectedIndex = 4;
                    PGAGain[val].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[val].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[val].SelectedIndex = 0;
                }
            }
            
            RFGain[val].SelectionChanged += GainChanged;
            PGAGain[val].SelectionChanged += GainChanged;
            // Register 6 holds the AGC mode and manual gains, so it is the only register repacked.
            LastStep(6);
            ChannelGain(val);


            Reg6_Count();
            TipColor_Reset(6);
        }
        //增益切换
        private void GainChanged(Object sender, EventArgs e)
        {
            // Any gain change repacks registers 3 to 6; ChannelGain refreshes the displayed totals
            // first.
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            LastStep(3, 4,5,6);
            ChannelGain(val);

            //增益增加寄存器修改
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg6_Count();
            TipColor_Reset(3,4, 5,6);
        }

        //TIA配置变化
        private void TIA_Change(int index)
        {
            // Index 4 gets 3 instead of 2 while AGC is on.
            if (AGC[index].IsChecked == true)
            {
                if (index != 4)
                {
                    TIA_GAINATT[index] = 2;
                }
                else
                {
                    TIA_GAINATT[index] = 3;
                }
            }
            else
            {
                TIA_GAINATT[index] = 0;
            }
        }
        //Sam参考钟选择
        private void CrystalChanged(Object sender, EventArgs e)
        {
            // The reference feeds every synthesizer, so the sampling PLL, both receive LOs, the
            // transmit LO, the denominator register and register 1 are all repacked.
            LastStep(1, 2, 3,9,10,10,12,13,14,15,16,17,18);
            SamClock_Count();
            Reg9to12_Count(1);
            Reg9to12_Count(2);
            Reg16_17_Count();
            Reg18_Count();
            Reg1_Count();
            TipColor_Reset(1, 2, 3,9,10,10,12,13,14,15,16,17,18);
        }
        //LO鼠标悬停
        private void LO_Click(Object sender, RoutedEventArgs e)
        {
            // Selects the whole LO text when the mouse captures the box.
            TextBox item = sender as TextBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            LO[val].SelectAll();
        }
        //采样钟鼠标悬停
        private void SamClock_Click(Object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        //LO值改变
        private void LO_Changed(Object sender, RoutedEventArgs e)
        {
            // Validates a receive LO while it is typed: channel 1 accepts 1100 to 1650 MHz,
            // channel 2 2200 to 2700 MHz. In range, that channel's registers are repacked; from
            // 1000 up to below the range, or above it, the box turns red and nothing is repacked.
            TextBox item = sender as TextBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            int low, high;
            if (val == 1)
            {
                low = 1100;
                high = 1650;
            }
            else
            {
                low = 2200;
                high = 2700;
            }
            if (LO[val].Text != "")
            {
                try
                {

                    double Val = double.Parse(LO[val].Text);
                    if (Val <= high && Val >= low)
                    {
                        LO[val].Background = Brushes.White;
                        // For channel 1 these are registers 9 and 10, for channel 2 registers 11
                        // and 12.
                        LastStep((val * 2 + 7), (val * 2 + 8));
                        Reg9to12_Count(val);
                        TipColor_Reset(val * 2 + 7, val * 2 + 8);
                    }
                    else if (Val < low && Val >= 1000)
                    {
                        // Values under 1000, such as the first digits of a number being typed,
                        // fall through to the white branch and change nothing.
                        LO[val].Background = Brushes.Red;
                    }
                    else if (Val > high)
                    {
                        LO[val].Background = Brushes.Red;
                    }
                    else
                    {
                        LO[val].Background = Brushes.White;
                    }



                }
                catch
                {
                    // A failed parse resets the text to the default, which raises TextChanged
                    // again and repacks with that value.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[val].Text = DefaultLO[val].ToString();
                }
            }
        }
        //LO选择
        private void LO_Mode_Changed(Object sender, EventArgs e)
        {
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            if (LO_Mode[val].SelectedIndex == 0)
            {
                for (int j = 1; j < 3; j++)
                {
                    CH_Label_PW_I_RX[j].Content = "I路";
                    CH_Label_PW_Q_RX[j].Content = "Q路";
                    CH_Label_PH_I_RX[j].Content = "I路";
                    CH_Label_PH_Q_RX[j].Content = "Q路";
                }
            }
            else
            {
                for (int j = 1; j < 3; j++)
                {
                    CH_Label_PW_I_RX[j].Content = "Q路";
                    CH_Label_PW_Q_RX[j].Content = "I路";
                    CH_Label_PH_I_RX[j].Content = "Q路";
                    CH_Label_PH_Q_RX[j].Content = "I路";
                }
            }
            LastStep(34,40);
            Reg34_Count();
            Reg40_Count();
            TipColor_Reset(34,40);
        }
        //采样钟计算
        private void SamClock_Count()
        {
            // Finds the sampling-clock PLL settings: a drive level from the frequency, then an
            // output divider from 9 to 155 that puts the VCO, 2 × clock × divider, within 2800 to
            // 3100 MHz. The first pass needs a whole ratio VCO / reference of at most 8191, the
            // second accepts a fractional one. For 80 MHz and 10 MHz, divider 18 gives 2880 MHz
            // and ratio 288.
            if (SamClock.Text != "")
            {
                try
                {
                    double Val = double.Parse(SamClock.Text);
                    int val22;
                    if (Val <= 16)
                        val22 = 0;
                    else if (Val <= 24)
                        val22 = 1;
                    else if (Val <= 37)
                        val22 = 2;
                    else if (Val <= 62)
                        val22 = 3;
                    else if (Val <= 73)
                        val22 = 4;
                    else if (Val <= 84)
                        val22 = 5;
                    else if (Val <= 92)
                        val22 = 6;
                    else if (Val <= 96)
                        val22 = 7;
                    else if (Val <= 103)
                        val22 = 8;
                    else if (Val <= 111)
                        val22 = 9;
                    else if (Val <= 115)
                        val22 = 10;
                    else if (Val <= 126)
                        val22 = 11;
                    else if (Val <= 129)
                        val22 = 12;
                    else if (Val <= 133)
                        val22 = 13;
                    else if (Val <= 136)
                        val22 = 14;
                    else val22 = 14;
                    // The drive level is left alone while auto is checked or mode 2 is selected.
                    if (!(SamClockAuto.IsChecked == true || SamClockMode2.IsChecked == true))
                    {
                        SamClockDrive.SelectedIndex = val22 + 1;
                    }
                    double val; ;
                    val = Crystal_Value[Crystal[0].SelectedIndex];
                    // Outside 10 to 190 MHz only the drive level is updated.
                    if (Val >= 10 && Val <= 190)
                    {
                        Boolean flag = false;
                        for (int i = 9; i <= 155; i++)
                        {
                            double val2 = Val * i * 2;
                            if (val2 >= 2800 && val2 <= 3100)
                            {
                                FDR[0] = val2 / val;
                                if (FDR[0] <= (Math.Pow(2, 13) - 1) && ((FDR[0] - (int)FDR[0]) == 0))
                                {
                                    flag = true;
                                    SamVCO.Text = val2.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    // Only the first divider that meets the conditions is used.
                                    Reg13to15_Count(i, FDR[0]);
                                    break;
                                }
                            }
                        }
                        if (!flag)
                        {
                            for (int i = 9; i <= 155; i++)
                            {
                                double val2 = Val * i * 2;
                                if (val2 >= 2800 && val2 <= 3100)
                                {
                                    FDR[0] = val2 / val;
                                    if (FDR[0] <= (Math.Pow(2, 13) - 1))
                                    {
                                        flag = true;
                                        SamVCO.Text = val2.ToString() + "MHz";
                                        SamOutDIV.Text = i.ToString();
                                        Reg13to15_Count(i, FDR[0]);
                                        break;
                                    }
                                }
                            }
                        }
                        // Reached when no divider puts the VCO inside the window with a ratio of
                        // at most 8191.
                        if (!flag)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    // A failed parse resets the text to 80, which raises TextChanged again.
                    SamClock.Text = "80";
                }
            }
        }
        //采样钟值输入
        private void SamClock_TextChanged(Object sender, RoutedEventArgs e)
        {
            // Runs on each keystroke, repacking register 3 and, through SamClock_Count, registers
            // 13 and 15.
            LastStep(3, 13, 14, 15);
            Reg3_Count();
            SamClock_Count();
            TipColor_Reset(3, 13, 14, 15);
        }
        //采样钟驱动变化
        private void SamClockDrive_Changed(Object sender, EventArgs e)
        {
            // The drive level lives only in register 3.
            LastStep(3);
            Reg3_Count();
            TipColor_Reset(3);
        }
        //采样钟输出变化
        private void SamCLockOutput_Changed(Object sender, RoutedEventArgs e)
        {
            // Repacks register 2 from the current SamSwVal without changing it.
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        //工作模式切换
        private void FilterMode_Changed(Object sender, EventArgs e)
        {
            // The filter mode picks the table folder ISEL_QT_Select reads, so every register
            // filled from that table is repacked.
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));

            // FilterSetVal is replaced by a fixed set per mode; indexes 1 and 2 use the same set.
            if (FilterMode[val].SelectedIndex == 0)
            {
                FilterSetVal = new int[7] { 1, 1, 1, 2, 1, 1, 1 };
            }
            else if (FilterMode[val].SelectedIndex == 1)
            {
                FilterSetVal = new int[7] { 2, 2, 4, 4, 3, 3, 3 };
            }
            else
            {
                FilterSetVal = new int[7] { 2, 2, 4, 4, 3, 3, 3 };
            }
            LastStep(4, 5, 21, 34, 35, 40,41);
            ISEL_QT_Select(val);
            //ISEL值寄存器修改
            Reg4_Count();
            Reg5_Count();
            Reg21_Count();
            Reg34_Count();
            Reg35_Count();
            Reg40_Count();
            Reg41_Count();
            TipColor_Reset(4, 5,21,34,35,40,41);

        }
        private void TargetChanged(Object sender, EventArgs e)
        {
            // The AGC target indexes live in register 1.
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        //SPI_Sclect
        private void SPI_Select_Changed(Object sender, EventArgs e)
        {
            // SPI mode sets bits 23 and 15 of register 1.
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        //分频选择
        private void Crystal_Div_Click(Object sender, RoutedEventArgs e)
        {
            // The divider box changes the multiplier search for that channel's LO: registers 9 and
            // 10 for channel 1, 11 and 12 for channel 2.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            LastStep(7 + val * 2, 7 + val * 2 + 1);
            Reg9to12_Count(val);
            TipColor_Reset(7 + val * 2, 7 + val * 2 + 1);
        }
        //小数偏移
        private int DenominatorOffset_Count()
        {
            // Searches offsets from 0 upward for the first one where every fraction in FDR slots 0
            // to 4, scaled by 4194301 − offset, comes out whole after rounding. It returns 0 when
            // no offset below 4194301 works, and repacks register 18 from the result before
            // returning.
            double[] Temp = new double[6];
            Boolean flag = false;
            DenominatorOffset = 0;
            while (DenominatorOffset < 4194301)
            {
                for (int i = 0; i <= 4; i++)
                {
                    // Keeps only the fractional part of the scaled value.
                    Temp[i] = (FDR[i] - FDR_int[i]) * (4194301 - DenominatorOffset) % 1;
                    // Adding 1e-6 and rounding to five decimals turns 0.9999996 into 1 and
                    // 0.0000002 into 0, both of which the string test below accepts.
                    Temp[i] = double.Parse((Temp[i] + 0.000001).ToString("0.00000"));
                }
                for (int i = 0; i <= 4; i++)
                {
                    // Every slot has to read "0" or "1"; the first other value rejects this
                    // offset.
                    if (Temp[i].ToString() == "0" || Temp[i].ToString() == "1")
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag == true)
                {
                    break;
                }
                DenominatorOffset++;
            }
            if (flag == false) DenominatorOffset = 0;     //分母减到0前都找不到，则不偏移
            LastStep(18);
            Reg18_Count();
            TipColor_Reset(18);
            return DenominatorOffset;
        }
        //整数模式判断
        private void Freq_Offset_Click(Object sender, RoutedEventArgs e)
        {
            // Unchecking clears the offset at once, while checking lets the Count methods search
            // for one; all synthesizer registers and the denominator are then repacked.
            if (Offset.IsChecked == false)
            {
                DenominatorOffset = 0;
            }
            LastStep(9, 10, 11, 12, 13, 14, 15, 16, 17,18);
            Reg9to12_Count(1);
            Reg9to12_Count(2);
            SamClock_Count();
            Reg18_Count();
            TipColor_Reset(9, 10, 11, 12, 13, 14, 15,16, 17,18);
        }
        //ADC驱动控制
        private void ADC_Driver_Changed(Object sender, EventArgs e)
        {
            LastStep(3);
            Reg3_Count();
            TipColor_Reset(3);
        }
        //ADC数据输出控制/边缘触发
        private void ADC_Fuction_Changed(Object sender, EventArgs e)
        {
            LastStep(3);
            Reg3_Count();
            TipColor_Reset(3);
        }
        //AGC重置
        private void AGCReset(int index)
        {
            // Counterpart of AGCMode that AGC_Mode_Changed runs for each channel; here the manual
            // RF lists run from 20 to 40 dB.
            RFGain[index].SelectionChanged -= GainChanged;
            PGAGain[index].SelectionChanged -= GainChanged;
            if (AGC_Mode.SelectedIndex != 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    // Index 4 instead gets five RF entries from 24 to 40 dB.
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            RFGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
        }
        //ADC增益变化
        private void ADCGain_Changed(Object sender, EventArgs e)
        {
            LastStep(4,5);
            Reg4_Count();
            Reg5_Count();
            TipColor_Reset(4, 5);
        }
        //AGC模式变化
        private void AGC_Mode_Changed(Object sender, EventArgs e)
        {
            // Both channels' gain lists are rebuilt first, so register 6 is repacked from the new
            // selections.
            AGCReset(1);
            AGCReset(2);

            LastStep(6);
            Reg6_Count();
            TipColor_Reset(6);
        }
        //本振共享模式变化
        private void LOSHARE_Click(Object sender, RoutedEventArgs e)
        {
        }
        //本振输入源变化
        private void LOExInput_Click(Object sender, RoutedEventArgs e)
        {
        }
        private void MixPhaseCal_SelectChanged(Object sender, EventArgs e)
        {
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
        }
        private void MixSwitch_Click(Object sender, RoutedEventArgs e)
        {
            // Enables the mixer calibration selectors only while their switch is checked.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            if (MixCal_Switch[val].IsChecked == true)
            {
                MixCal[val].IsEnabled = true;
                MixCal_I_RX[val].IsEnabled = true;
                MixCal_Q_RX[val].IsEnabled = true;
            }
            else
            {
                MixCal[val].IsEnabled = false;
                MixCal_I_RX[val].IsEnabled = false;
                MixCal_Q_RX[val].IsEnabled = false;
            }
        }
        private void PhaseCalSwitch_Click(Object sender, RoutedEventArgs e)
        {

            // Enables the phase calibration selectors only while their switch is checked.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            if (PhaseCal_Switch[val].IsChecked == true)
            {
                PhaseCal_I_RX[val].IsEnabled = true;
                PhaseCal_Q_RX[val].IsEnabled = true;
            }
            else
            {
                PhaseCal_I_RX[val].IsEnabled = false;
                PhaseCal_Q_RX[val].IsEnabled = false;
            }
        }

        private void SwitchClick_Enable_Binding(Object sender, RoutedEventArgs e)
        {
            // Keeps calibration selectors in step with the channel switch: with the channel on
            // they follow their own switches, with it off all are disabled.
            CheckBox item = sender as CheckBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
            if (Switch[val].IsChecked == true)
            {
                if (MixCal_Switch[val].IsChecked == true)
                {
                    MixCal[val].IsEnabled = true;
                    MixCal_I_RX[val].IsEnabled = true;
                    MixCal_Q_RX[val].IsEnabled = true;
                }
                else
                {
                    MixCal[val].IsEnabled = false;
                    MixCal_I_RX[val].IsEnabled = false;
                    MixCal_Q_RX[val].IsEnabled = false;
                }
                if (PhaseCal_Switch[val].IsChecked == true)
                {
                    PhaseCal_I_RX[val].IsEnabled = true;
                    PhaseCal_Q_RX[val].IsEnabled = true;
                }
                else
                {
                    PhaseCal_I_RX[val].IsEnabled = false;
                    PhaseCal_Q_RX[val].IsEnabled = false;
                }
            }
            else
            {
                MixCal[val].IsEnabled = false;
                MixCal_I_RX[val].IsEnabled = false;
                MixCal_Q_RX[val].IsEnabled = false;
                PhaseCal_I_RX[val].IsEnabled = false;
                PhaseCal_Q_RX[val].IsEnabled = false;
            }
        }
        private void MixCal_SelectChanged(Object sender, EventArgs e)
        {
            ComboBox item = sender as ComboBox;
            int val = Convert.ToInt32(item.Name.Substring(item.Name.Length - 1, 1));
        }
        private void initEventTrig(Object sender, RoutedEventArgs e)
        {
        }
        private void DVDD_IO_SelectChanged(Object sender, EventArgs e)
        {

        }
        /* -------------------- 测试寄存器列表显示 -------------------- */
        private void Filter_Bypass_Click(object sender, RoutedEventArgs e)
        {
            // Filter bypass is bit 0 of registers 34 and 40.
            LastStep(34,40);//比较并给相应控件添加高亮，带参数

            //直流幅度相位Reg34
            Reg34_Count();
            Reg40_Count();
            TipColor_Reset(34,40);
        }

        
        
        
        /* -------------------- 发射模块 -------------------- */
        //发射状态控制界面
        private void TXForm_Controls_Enable()
        {
            #region 选择表格自动灰化
            // The transmit controls are usable while either the SPI transmit switch or the plain
            // transmit switch is on.
            if (Switch_TX_SPI.IsChecked == true || Switch_TX.IsChecked == true)
            {
                TX_LO_Preset.IsEnabled = true;
                LO_TX.IsEnabled = true;
                Crystal_Div[0].IsEnabled = true;
                TX_BW.IsEnabled = true;
                Crystal_TX.IsEnabled = true;
                TX_PPA.IsEnabled = true;
                TX_LPF.IsEnabled = true;
                TX_Gain.IsEnabled = true;
                Loop_Filter.IsEnabled = true;
                TX_Power_bw1.IsEnabled = true;
            }
            else
            {
                TX_LO_Preset.IsEnabled = false;
                LO_TX.IsEnabled = false;
                Crystal_Div[0].IsEnabled = false;
                TX_BW.IsEnabled = false;
                Crystal_TX.IsEnabled = false;
                TX_PPA.IsEnabled = false;
                TX_LPF.IsEnabled = false;
                TX_Gain.IsEnabled = false;
                Loop_Filter.IsEnabled = false;
                TX_Power_bw1.IsEnabled = false;
            }
            #endregion
        }
        //本振设置
        private void TX_LO_Click(Object sender, RoutedEventArgs e)
        {
            LO_TX.SelectAll();
        }
        //本振值改变
        private void TX_LO_Changed(Object sender, RoutedEventArgs e)
        {

            // Accepts transmit LO values from 1400 to 1700 MHz; above 1700 a message appears and
            // the default is restored, and values below 1400, including partial entries, change
            // nothing.
            if (LO[0].Text != "")
            {
                try
                {
                    double Val = double.Parse(LO[0].Text);

                    // Restoring the default raises TextChanged again, and that pass repacks
                    // registers 16 and 17 with 1615.68 MHz.
                    if (Val > 1700)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[0].Text = DefaultLO[0].ToString();
                    }
                    if (Val >= 1400 && Val <= 1700)
                    {
                        LastStep(16, 17);
                        Reg16_17_Count();
                        TipColor_Reset(16, 17);
                   }

                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    LO[0].Text = DefaultLO[0].ToString();
                }
            }
        }

        //BW模式切换
        private void TX_BW_Changed(Object sender, EventArgs e)
        {
            // A transmit bandwidth change repacks register 2 only.
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        //TX增益切换
        private void TX_GainChanged(Object sender, EventArgs e)
        {
            LastStep(46);
            Reg46_Count();
            TipColor_Reset(46);
        }
        //Div选择
        private void TX_Crystal_Div_Click(Object sender, RoutedEventArgs e)
        {
            // The transmit divider box changes the multiplier search for registers 16 and 17.
            LastStep(16,17);
            Reg16_17_Count();
            TipColor_Reset(16,17);

        }
        //TX SPI 配置开关
        private void Switch_TX_SPI_Click(Object sender, RoutedEventArgs e)
        {
            #region 选择表格自动灰化
            TXForm_Controls_Enable();
            #endregion
            #region SPI TX 开关且另一选项灰化
            // While SPI transmit is on, the plain transmit switch is locked.
            if (Switch_TX_SPI.IsChecked == true)
            {
                Switch_TX.IsEnabled = false;
            }
            else
            {
                Switch_TX.IsEnabled = true;
            }
            #endregion

            // Register 1 is repacked after either switch changes; it reads Switch_TX for bit 17.
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);

        }
        //TX开关
        private void Switch_TX_Click(Object sender, RoutedEventArgs e)
        {
            #region 选择表格自动灰化
            TXForm_Controls_Enable();
            #endregion
            // Register 1 carries the transmit enable bit 17, so it is repacked.
            LastStep(1,2,3);
            Reg1_Count();
            TipColor_Reset(1,2,3);
        }
        #endregion

        /*数据处理相关函数*/
        #region
        public static String GetValue(Cell cell, SharedStringTablePart stringTablePart)
        {
            // Returns a cell's text: null for a cell without child elements, otherwise its value,
            // looked up in the shared string table when the cell is a shared-string reference.
            if (cell.ChildElements.Count == 0)
            {
                return null;
            }
            String value = cell.CellValue.InnerText;
            // Shared-string cells store an index into that table rather than the text itself.
            if (cell.DataType != null && cell.DataType == CellValues.SharedString)
            {
                value = stringTablePart.SharedStringTable.ChildElements[
               Int32.Parse(value)].InnerText;
            }
            return value;
        }
        private void TX_Power_DataLoad()
        {
            // Fills TX_Power_dataTable from Sheet1 of the chip's spreadsheet, starting at sheet
            // row 3 and keeping the first four cells of each row. The file is first opened with
            // FileShare.None to detect another program holding it; if that fails, a message
            // appears and the table stays cleared.
            Mouse.SetCursor(Cursors.Wait);
            string excel_path = AppDomain.CurrentDomain.BaseDirectory + "\\config\\" + ChipName + "\\TX输出功率设置.xlsx";
            //每次加载数据前先清空数据表
            Array.Clear(TX_Power_dataTable, 0, TX_Power_dataTable.Length);
            // The table was cleared just above, so rows missing from the sheet read as null.
            if (File.Exists(@excel_path))
            {
                FileStream sr;
                try
                {
                    sr = new FileStream(excel_path, FileMode.Open, FileAccess.Read, FileShare.None);
                    sr.Close();
                }
                catch
                {
                    MessageBox.Show("DataSheet文件被其他程序占用");
                    return;
                }

                //打开Excel不锁定文件
                SpreadsheetDocument mySpreadsheet = SpreadsheetDocument.Open(excel_path, false);
                //获取Excel工作表
                var wbPart = mySpreadsheet.WorkbookPart;
                IEnumerable<Sheet> sheets = mySpreadsheet.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Sheet1");
                // Without a Sheet1 the table stays empty.
                if (sheets.Count() == 0) return;
                //获取首个Sheet引用
                IEnumerable<Row> Row = ((WorksheetPart)(mySpreadsheet.WorkbookPart.GetPartById(sheets.First().Id))).Worksheet.Descendants<Row>();
                var stringTable = mySpreadsheet.WorkbookPart.SharedStringTablePart;
                // Rows are placed by RowIndex, so sheet row 3 fills table row 0 and the 34-row
                // table takes sheet rows 3 to 36.
                int StartRow = 3;
                int StartCol = 1;
                int Col = 0;
                string Temp;
                foreach (Row row in Row)
                {
                    if (row.RowIndex >= StartRow)
                    {
                        Col = 0;
                        // Columns are counted by position among the cells present in the row, not
                        // by cell reference, so a row with an omitted cell shifts later values
                        // left.
                        foreach (Cell cell in row)
                        {
                            Col += 1;
                            if (Col >= StartCol)
                            {
                                // Only the first four cells are kept: the display value and the
                                // three field values Reg46_Count reads.
                                if (Col > StartCol + 3)
                                {
                                    break;
                                }
                                Temp = GetValue(cell, stringTable);
                                TX_Power_dataTable[row.RowIndex - StartRow, Col - StartCol] = Temp;
                            }
                        }

                    }
                }
            }
            else
            {
                // With no file the table stays empty, so TX_Power_Load adds no entries.
                MessageBox.Show("DataSheet文件不存在");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
        #endregion
    }
}
