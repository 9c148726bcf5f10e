using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO.Ports;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3701_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701_Function : Window
    {
        /// <summary>
        /// Register count; every per-register array, the file layouts and the serial loops are
        /// sized from it, and the layout puts it into 7 columns of 15 rows.
        /// </summary>
        private static int NumOfRegs = 104;                               //RX3701的寄存器量
        /// <summary>
        /// Hex characters per register text: 6 characters make 24 bits, so 4*RegBytes is the
        /// bit-array length used by HexToBin, NewRegCode and RegCount, and RegBytes+1 is the
        /// per-register stride in the text file (six characters plus one separator).
        /// </summary>
        private static int RegBytes = 6;                                     //RX3701的寄存器字节数
        /// <summary>
        /// Rows per column in RegsList_Layout; with 104 registers the last column holds registers
        /// 90-103.
        /// </summary>
        private static int ListRow = 15;                                    //寄存器排列行数
        /// <summary>
        /// Values in MHz, indexed 0-3 for receive channels 1-4 and 4 for transmit; LO_Changed and
        /// TX_LO_Changed restore channel i from DefaultLO[i - 1] after bad input.
        /// </summary>
        private static double[] DefaultLO = {1284, 1573, 1192, 2476, 1615.68 }; //默认LO_CH1 LO_CH2 LO_CH3 LO_CH4 LO_TX
        /// <summary>
        /// Read at startup and again whenever a loaded configuration is rejected; it is expected to
        /// hold 104 records of six characters plus one separator, the layout Save_SPIList_Click
        /// writes.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + @"/RegsList/RX3701_RegsList.txt";       // 默认寄存器配置

        /// <summary>
        /// Each array has one entry per byte of a ten-byte exchange: the serial loops write entry j
        /// and compare the single byte read back with entry j of the matching Back array, while
        /// "XX" marks positions filled at run time with the register number or register data.
        /// </summary>
        private static String[] DealSend = { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" }; //SPI数据发送协议
        private static String[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" }; //SPI写返回协议
        private static String[] DealRead = { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" }; //SPI数据接收协议
        private static String[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" }; //SPI读返回协议

        public delegate void myDelegate(object sender, RoutedEventArgs e); //详见主窗体

        /// <summary>
        /// Reference clock choices in MHz; every crystal ComboBox's SelectedIndex indexes this
        /// array, so the item order built in Default_Load must stay the same as here.
        /// </summary>
        private static double[] Crystal_Value = new double[] { 10, 16.368, 19.2, 20, 25, 26, 40 };
        /// <summary>
        /// Centre frequency choices in MHz; the selected index is written unchanged as a 4-bit
        /// field into registers 5 and 6, and index 0 sends ISEL_QT_Select and FilterBW_Reset down
        /// their full-list branch.
        /// </summary>
        private static double[] CenterFreq_Value = new double[] { 0, 4, 6, 8, 10, 12, 14, 15.14, 15.48, 15.74, 16, 18 };
        /// <summary>
        /// Filter half-bandwidths in MHz, shown with ±; a BandWidth box may list only a contiguous
        /// slice of this array, and Num_Index holds where that slice starts.
        /// </summary>
        private static double[] BandWidth_Value = new double[] { 0.4, 2, 4, 5, 8, 10, 12, 16, 20, 25, 30, 40 };

        /// <summary>
        /// The register texts are the single store that every Reg*_Count method reads and writes
        /// back and that the serial, save and binding code reads.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];

        /// <summary>
        /// True while this window holds MainWindow's serial port open; it is set only from the
        /// values PortOpen and PortClose return.
        /// </summary>
        private bool COM_Bool = false;//串口状态

        /// <summary>
        /// Per-channel filter settings indexed 1-4, with element 0 unused: ISEL_QT_Select fills
        /// ISEL, QTune and BW_Index, FilterBW_Reset fills Num_Index, and Reg5_Count, Reg6_Count and
        /// Regs_QT_Count copy them into registers.
        /// </summary>
        private int[] ISEL = new int[5] { 0, 0, 0, 0, 0 };
        private int[] QTune = new int[5] { 0, 0, 0, 0, 0 };
        private int[] BW_Index = new int[5] { 0, 0, 0, 0, 0 };
        private int[] Num_Index = new int[5] { 0, 0, 0, 0, 0 };

        /// <summary>
        /// Control arrays indexed by channel 1-4 and filled in Default_Load; element 0 of Switch
        /// and Crystal holds the sample-clock switch and reference, and element 0 of the other
        /// arrays stays null.
        /// </summary>
        private TextBox[] LO = new TextBox[5];
        private CheckBox[] Switch = new CheckBox[5];
        private ComboBox[] Crystal = new ComboBox[5];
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

        /// <summary>
        /// Cleared by RX3701_Select_Click so that Window_Closed leaves the owner's visibility
        /// unchanged.
        /// </summary>
        private bool OwnerShow = true;

        public RX3701_Function()
        {
            InitializeComponent();
            // Order matters: the register boxes must exist before RegsList_Load fills them, and
            // Default_Load's register calculations use that loaded text as the base for their
            // read-modify-write.
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }

        /// <summary>
        /// 打开支持窗口，调用外部Window
        /// </summary>
        public event myDelegate support_Click;
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                // The contact fields on MainWindow are set before the event is raised, so any
                // handler of it sees this window's values.
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }
        /// <summary>
        /// 返回功能选择界面，调用外部Window
        /// </summary>
        public event myDelegate RX3701_select_click;
        private void RX3701_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3701_select_click != null)
            {
                RX3701_select_click(sender, e);
            }
            // OwnerShow is cleared before the close path runs, so the owner is not made visible
            // from here.
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // The port is closed only when this window's flag says it is open, and COM_Bool takes
            // whatever PortClose returns.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            // The owner is shown again unless RX3701_Select_Click cleared OwnerShow.
            if (OwnerShow)
            {
                Owner.Visibility = Visibility.Visible;
            }
            Close();
        }
        /// <summary>
        /// 窗体默认参数
        /// </summary>
        private void Default_Load()
        {
            COM_ComboBox.Items.Clear();
            // The port list is built from the ports present when the window loads.
            string[] str = SerialPort.GetPortNames();
            for (int i = 0; i < str.Length; i++)
            {
                COM_ComboBox.Items.Add(str[i]);
            }
            // If selecting the first entry throws, an error message is shown and the rest of the
            // setup still runs.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            // LO[0] stays null; the transmit LO box is handled separately as LO_TX.
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_RX3; LO[4] = LO_RX4;
            for (int i = 1; i <= 4; i++)
            {
                // Channel i takes DefaultLO[i - 1]: 1284, 1573, 1192 and 2476 for channels 1-4.
                LO[i].Text = DefaultLO[i - 1].ToString();
            }
            LO_TX.Text = DefaultLO[4].ToString();
            // 80 MHz is the default sample clock; SamClock_Count later resolves it to divider 20.
            SamClock.Text = "80";
            Switch[0] = SamClock_Switch;
            Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_RX3; Switch[4] = Switch_RX4;
            Crystal[0] = Crystal_Sam0; Crystal[1] = Crystal_RX1; Crystal[2] = Crystal_RX2; Crystal[3] = Crystal_RX3; Crystal[4] = Crystal_RX4;
            // The sample-clock reference and channels 1-4 all get the same seven items in
            // Crystal_Value order, so SelectedIndex can index that array directly.
            for (int i = 0; i <= 4; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 7; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }
            AGC[1] = AGCSwitch_RX1; AGC[2] = AGCSwitch_RX2; AGC[3] = AGCSwitch_RX3; AGC[4] = AGCSwitch_RX4;
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2; AngGain[3] = AngGain_RX3; AngGain[4] = AngGain_RX4;
            DigGain[1] = DigGain_RX1; DigGain[2] = DigGain_RX2; DigGain[3] = DigGain_RX3; DigGain[4] = DigGain_RX4;
            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2; RFGain[3] = RFGain_RX3; RFGain[4] = RFGain_RX4;
            // RF gain items run from 22 to 42 dB in 4 dB steps (j*4 + 22 for j 0-5), and index 5
            // selects 42 dB; ChannelGain and Reg7to10_Count use the index, not the text, and
            // AGCMode rebuilds identical lists, so the two places must stay in step.
            for (int i = 1; i <= 4; i++)
            {
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                    RFGain[i].Items.Add(j * 4 + 22 + "dB");
                RFGain[i].SelectedIndex = 5;
            }
            // IF gain items are 0-16 dB in 4 dB steps, five entries, and the index is written to a
            // 3-bit field.
            IFAGain[1] = IFAGain_RX1; IFAGain[2] = IFAGain_RX2; IFAGain[3] = IFAGain_RX3; IFAGain[4] = IFAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                IFAGain[i].Items.Clear();
                for (int j = 0; j < 5; j++)
                    IFAGain[i].Items.Add((j * 4).ToString() + "dB");
                IFAGain[i].SelectedIndex = 0;
            }
            // PGA gain has 128 half-dB steps from 0.0 to 63.5 dB, matching the 7-bit field that
            // Reg7to10_Count writes at bits 0-6.
            PGAGain[1] = PGAGain_RX1; PGAGain[2] = PGAGain_RX2; PGAGain[3] = PGAGain_RX3; PGAGain[4] = PGAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                PGAGain[i].SelectedIndex = 0;
            }
            // OBF gain runs from 0 to 8 dB in 2 dB steps and is added only to the analog gain
            // figure in ChannelGain.
            OBFGain[1] = OBFGain_RX1; OBFGain[2] = OBFGain_RX2; OBFGain[3] = OBFGain_RX3; OBFGain[4] = OBFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 5; j++)
                    OBFGain[i].Items.Add(j * 2 + "dB");
                OBFGain[i].SelectedIndex = 0;
            }
            CenterFreq[1] = CenterFreq1; CenterFreq[2] = CenterFreq2; CenterFreq[3] = CenterFreq3; CenterFreq[4] = CenterFreq4;
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < 12; j++)
                    CenterFreq[i].Items.Add(CenterFreq_Value[j] + "MHz");
                CenterFreq[i].SelectedIndex = 0;
            }
            // FilterBW_Reset needs CenterFreq[i] to have a selection already; index 0 here gives
            // the full 12-entry list with ±20 MHz preselected.
            BandWidth[1] = BandWidth1; BandWidth[2] = BandWidth2; BandWidth[3] = BandWidth3; BandWidth[4] = BandWidth4;
            for (int i = 1; i <= 4; i++)
            {
                FilterBW_Reset(i);
            }
            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2; OutputMode[3] = OutputMode_RX3; OutputMode[4] = OutputMode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("IQ双通道同时模拟输出");
                OutputMode[i].Items.Add("IQ双通道同时2Bit输出");
                OutputMode[i].Items.Add("仅I通道4Bit输出,Q通道不输出");
                OutputMode[i].Items.Add("I通道不输出,仅Q通道4Bit输出");
                OutputMode[i].Items.Add("抗干扰模式,仅I通道模拟输出");
                OutputMode[i].Items.Add("抗干扰模式,仅Q通道模拟输出");
                // Index 3 is the default; Reg4_Count writes indices 0-3 as they are and turns 4
                // and 5 into field values 6 and 7.
                OutputMode[i].SelectedIndex = 3;
            }
            Switch_TX.IsChecked = true;
            Crystal_TX.Items.Clear();
            for (int i = 0; i < 7; i++)
            {
                Crystal_TX.Items.Add(Crystal_Value[i] + "MHz");
            }
            Crystal_TX.SelectedIndex = 0;
            TX_BW.Items.Clear();
            TX_BW.Items.Add("1.63MHz");
            TX_BW.Items.Add("4.08mHz");
            // Reg1_Count writes 1 - SelectedIndex into bit 9, so the default index 1 gives 0 and
            // index 0 gives 1.
            TX_BW.SelectedIndex = 1;
            TX_PPA.Items.Clear();
            for (int i = 0; i < 6; i++)
            {
                // PPA items run from -12 to +18 dB in 6 dB steps; TX_GainShow sums the gains from
                // the indices, and Reg11_Count stores the index plus 3.
                TX_PPA.Items.Add(i * 6 - 12 + "dB");
            }
            TX_PPA.SelectedIndex = 1;
            TX_LPF.Items.Clear();
            for (int i = 0; i < 32; i++)
            {
                // LPF items run from -17.5 to -2 dB in 0.5 dB steps, 32 entries; the default index
                // 3 is -16 dB.
                TX_LPF.Items.Add((-17.5 + 0.5 * i) + "dB");
            }
            TX_LPF.SelectedIndex = 3;
            // ISEL, QTune and BW_Index must be derived before Regs_Count, because Reg5_Count,
            // Reg6_Count and Regs_QT_Count copy them into registers.
            for (int i = 1; i <= 4; i++)
            {
                ISEL_QT_Select(i);
            }
            // Handlers are attached only after every control has its items and default selection,
            // so filling the lists above does not set off register recalculation on half-built
            // state.
            EventsAdd();
            // Builds every control-driven register once from the defaults, except register 11,
            // which TX_GainShow computes just below.
            Regs_Count();
            for (int i = 1; i <= 4; i++)
            {
                ChannelGain(i);
            }
            TX_GainShow();
            // Bindings come last, after every control has items and handlers.
            ControlsBinding();
            Tooltips();
        }

        /// <summary>
        /// 绑定提示
        /// </summary>
        private void Tooltips()
        {
            // These ranges are the ones LO_Changed checks for channels 1-3 and channel 4.
            for (int i = 1; i <= 3; i++)
            {
                LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            }
            LO[4].ToolTip = "支持本振范围2.3GHz~2.55GHz";
            LO_TX.ToolTip = "支持本振范围1.1GHz~1.65GHz";
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
        }
        /// <summary>
        /// 事件添加
        /// </summary>
        private void EventsAdd()
        {
            int i;
            for (i = 1; i <= 4; i++)
            {
                // The channel handlers take their channel from the last character of the control
                // name, so every control wired here must be named ending in its channel digit 1-4.
                CenterFreq[i].SelectionChanged += CenterFreq_Changed;
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BandWidth[i].SelectionChanged += BandWidth_Changed;
                Switch[i].Click += SwitchClick;
                AGC[i].Click += AGCMode;
                RFGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                OBFGain[i].SelectionChanged += GainChanged;
                Crystal[i].SelectionChanged += CrystalChanged;
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
            }
            Switch_TX.Click += TX_Switch_Click;
            TX_BW.SelectionChanged += TX_BW_Changed;
            LO_TX.GotMouseCapture += TX_LO_Click;
            LO_TX.TextChanged += TX_LO_Changed;
            TX_PPA.SelectionChanged += TX_GainChanged;
            TX_LPF.SelectionChanged += TX_GainChanged;
            // The transmit crystal box and all receive crystal boxes share CrystalChanged, which
            // recomputes every clock and LO register, not only the one that changed.
            Crystal_TX.SelectionChanged += CrystalChanged;
            // i is reused as 0 to wire the sample-clock switch and reference, which sit in element
            // 0 of Switch and Crystal.
            i = 0;
            Switch[i].Click += SwitchClick;
            Crystal[i].SelectionChanged += CrystalChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
        }
        /// <summary>
        /// 控件绑定
        /// </summary>
        private void ControlsBinding()
        {
            for (int i = 1; i <= 4; i++)
            {
                // One Binding per channel is shared by all of that channel's controls, so
                // unchecking the channel switch disables all of them together.
                Binding Switch_Binding = new Binding() { Source = Switch[i], Path = new PropertyPath("IsChecked") };
                LO[i].SetBinding(IsEnabledProperty, Switch_Binding);
                Crystal[i].SetBinding(IsEnabledProperty, Switch_Binding);
                CenterFreq[i].SetBinding(IsEnabledProperty, Switch_Binding);
                BandWidth[i].SetBinding(IsEnabledProperty, Switch_Binding);
                OutputMode[i].SetBinding(IsEnabledProperty, Switch_Binding);
                OBFGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
                AGC[i].SetBinding(IsEnabledProperty, Switch_Binding);
                AngGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
                DigGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
                RFGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
                IFAGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
                PGAGain[i].SetBinding(IsEnabledProperty, Switch_Binding);
            }
            LO_TX.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            TX_BW.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            Crystal_TX.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            TX_PPA.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            TX_LPF.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            TX_Gain.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = Switch_TX });
            // Each receive crystal box and the transmit crystal box follow
            // Crystal[0].SelectedIndex, so the sample-clock reference choice is the one used by
            // every LO calculation.
            for (int i=1;i<=4; i++)
            {
                Crystal[i].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[0] });
            }
            Crystal_TX.SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[0] });
            // Each RegN_Live box is bound to RegsList[N].Text and so shows every recalculated
            // value; registers 1, 4, 5 and 6 are bound to more than one box.
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_5.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg5_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg6_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });
            Reg9_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
            Reg10_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });
            Reg11_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[11] });
            Reg18_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[18] });
            Reg19_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[19] });
            Reg20_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[20] });
            Reg21_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[21] });
            Reg22_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[22] });
            Reg23_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
            Reg24_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[24] });
            Reg25_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[25] });
            Reg26_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[26] });
            Reg27_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[27] });
            Reg28_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[28] });
            Reg29_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[29] });
            Reg49_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[49] });
            Reg55_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[55] });
            Reg61_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[61] });
            Reg67_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[67] });
        }
        /// <summary>
        /// 寄存器列表排列
        /// </summary>
        private void RegsList_Layout(int row)
        {
            // The first pass places one label per register, walking down row entries and then
            // moving to the next column; with 15 rows, registers 0-14 fill column 0 and column 6
            // holds 90-103.
            int column = 0;
            int num;
            string Regs_Content;
            for (num = 0; num < NumOfRegs; )
            {
                for (int i = 0; i < row; i++)
                {
                    if (num >= NumOfRegs) break;
                    RegsLabel[num] = new Label();
                    Regs_Content = "Reg" + num;
                    RegsLabel[num].Content = Regs_Content;
                    RegsLabel[num].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[num]);
                    // Labels for Reg100 and above use a 113-pixel column pitch instead of 114;
                    // only the last column holds them.
                    if (num < 100)
                    {
                        Canvas.SetTop(RegsLabel[num], i * 30 + 6);
                        Canvas.SetLeft(RegsLabel[num], column * 114);
                    }
                    else
                    {
                        Canvas.SetTop(RegsLabel[num], i * 30 + 6);
                        Canvas.SetLeft(RegsLabel[num], column * 113);
                    }
                    num++; //从0排序
                }
                column++;
            }
            // The second pass walks the same way for the value boxes, 48 pixels to the right of
            // and 2 pixels below their labels, so box k sits beside label k.
            column = 0; int row_2;
            for (row_2 = 0; row_2 < NumOfRegs; )
            {
                for (int i = 0; i < row; i++)
                {
                    if (row_2 >= NumOfRegs) break;
                    RegsList[row_2] = new TextBox();
                    RegsList[row_2].Width = 60;
                    RegsList[row_2].Height = 21;
                    RegsList[row_2].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[row_2].IsReadOnly = true;
                    RegsList[row_2].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    RegsList[row_2].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // The placeholder text is the register index; RegsList_Load replaces it right
                    // after layout.
                    RegsList[row_2].Text = row_2.ToString("G");
                    RegsList[row_2].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[row_2]);
                    Canvas.SetTop(RegsList[row_2], i * 30 + 8);
                    Canvas.SetLeft(RegsList[row_2], column * 114 + 48);
                    row_2++; //从0排序
                }
                column++;
            }
        }
        /// <summary>
        /// 读取寄存器配置
        /// </summary>
        private void RegsList_Load(String Path)
        {
            // Reads up to 104*7 bytes in one call; register i's six characters are taken from byte
            // offset i*7, and the separator byte after each one is skipped.
            FileStream fileStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            Byte[] array = new Byte[NumOfRegs * (RegBytes + 1)];
            fileStream.Read(array, 0, array.Length);
            String str;
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Example: register 2 is decoded from bytes 14-19.
                str = Encoding.UTF8.GetString(array, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = str;
            }
            fileStream.Close();
            fileStream.Dispose();
        }
        /// <summary>
        /// 计数
        /// </summary>
        private String RegCount(int[] code)
        {
            // Rebuilds the register value from the 24-element array, in which element 0 is the
            // most significant bit: element 23 - i is weighted 2^i.
            double HuNum = 0;
            for (int i = 0; i < (4 * RegBytes); i++)
            {
                // An element may hold more than 0 or 1 because NewRegCode stores a whole field
                // value in one slot; the weighting then adds value*2^start. Example: value 5
                // stored for start bit 10 adds 5*1024 = 0x1400.
                HuNum = HuNum + Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int HuNum_int = (int)HuNum;
            // X6 gives six upper-case hex digits with leading zeros, keeping each computed
            // register text at exactly six characters for the file, send and save routines.
            // Example: bit 16 alone gives 010000.
            return HuNum_int.ToString("X6");
        }
        /// <summary>
        /// 寄存器查找
        /// </summary>
        private String RegsList_Search(String Path, int num)
        {
            // Reads the same file layout as RegsList_Load and returns only register num's six
            // characters; the file is opened again on every call.
            FileStream fileStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            Byte[] array = new Byte[NumOfRegs * (RegBytes + 1)];
            fileStream.Read(array, 0, array.Length);
            String str;
            str = Encoding.UTF8.GetString(array, num * (RegBytes + 1), RegBytes);
            fileStream.Close();
            fileStream.Dispose();
            return str;
        }
        /// <summary>
        /// 低位（从后往前）0位开始计数的 从末尾数起，从第strat位起，共有width个，赋值为value
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears width bits counted from the least significant end, then puts the whole value
            // into the slot of the field's lowest bit; RegCount's weighting turns that into value
            // shifted left by strat. The array passed in is changed in place and also returned.
            for (int i = strat; i < (strat + width); i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            // Example: strat 7, width 3, value 4 clears bits 7-9 and stores 4 in code[16], which
            // RegCount counts as 4*128 = 0x200, the same as setting bit 9.
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }
        /// <summary>
        /// 第1个寄存器计数
        /// </summary>
        private void Reg1_Count()
        {
            // Read-modify-write of register 1: the current hex text is the base, so bits not named
            // here keep whatever was loaded, read or last computed.
            int regs = 1;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            // Bit 16 is always set to 1.
            code = NewRegCode(16, 1, 1, code);

            int Value;
            for (int i = 1; i <= 4; i++)
            {
                if (Switch[i].IsChecked == true)
                {
                    Value = 1;
                }
                else
                {
                    Value = 0;
                }
                // Channel i's switch goes to bit 21 - i: channel 1 at bit 20 through channel 4 at
                // bit 17.
                code = NewRegCode(21 - i, 1, Value, code);
            }

            // Bit 11 is always set to 1, and bit 10 follows the transmit switch.
            code = NewRegCode(11, 1, 1, code);
            if (Switch_TX.IsChecked == true)
            {
                Value = 1;
            }
            else
            {
                Value = 0;
            }
            code = NewRegCode(10, 1, Value, code);
            // TX_BW index 0 writes 1 and index 1 writes 0.
            code = NewRegCode(9, 1, 1 - TX_BW.SelectedIndex, code);
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器2计数
        /// </summary>
        private void Reg2_Count()
        {
            int regs = 2;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            int value;
            if (Switch[0].IsChecked == true)
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
            // Bit 8 follows the sample-clock switch Switch[0].
            code = NewRegCode(8, 1, value, code);
            bool Receiver = false;
            for (int i = 1; i <= 4; i++)
            {
                // Bit 7 is set when any channel uses output mode 1-3 or AGC, whether or not that
                // channel's switch is on. With the default mode 3 on every channel, bit 7 starts
                // as 1.
                if ((OutputMode[i].SelectedIndex >= 1 && OutputMode[i].SelectedIndex <= 3) || (AGC[i].IsChecked == true))
                {
                    Receiver = true; break;
                }
            }
            if (Receiver == true)
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
            code = NewRegCode(7, 1, value, code);
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器4计数
        /// </summary>
        private void Reg4_Count()
        {
            int regs = 4;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            int value;
            for (int i = 1; i <= 4; i++)
            {
                // The output-mode index becomes a 3-bit field: 0-3 unchanged, 4 and 5 written as 6
                // and 7.
                if (OutputMode[i].SelectedIndex <= 3)
                {
                    value = OutputMode[i].SelectedIndex;
                }
                else
                {
                    value = OutputMode[i].SelectedIndex + 2;
                }
                // Channel i's field starts at bit 27 - 6i: bits 21-23 for channel 1, 15-17, 9-11,
                // and 3-5 for channel 4.
                code = NewRegCode(27 - 6 * i, 3, value, code);
            }
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器5计数
        /// </summary>
        private void Reg5_Count()
        {
            int regs = 5;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            int value;
            // Serial walks channels 1 and 2 while i picks the field group: channel 1 fills bits
            // 20-23 (centre-frequency index), 16-19 (BW_Index) and 12-15 (ISEL), and channel 2
            // fills bits 8-11, 4-7 and 0-3.
            int Serial = 1;
            for (int i = 1; i <= 2; i++)
            {
                value = CenterFreq[Serial].SelectedIndex;
                code = NewRegCode(32 - 12 * i, 4, value, code);
                value = BW_Index[Serial];
                code = NewRegCode(28 - 12 * i, 4, value, code);
                value = ISEL[Serial];
                code = NewRegCode(24 - 12 * i, 4, value, code);
                ++Serial;
            }
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器6计数
        /// </summary>
        private void Reg6_Count()
        {
            int regs = 6;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            int value;
            // Same field layout as register 5, for channels 3 and 4 (i + 2).
            for (int i = 1; i <= 2; i++)
            {
                value = CenterFreq[i + 2].SelectedIndex;
                code = NewRegCode(32 - 12 * i, 4, value, code);
                value = BW_Index[i + 2];
                code = NewRegCode(28 - 12 * i, 4, value, code);
                value = ISEL[i + 2];
                code = NewRegCode(24 - 12 * i, 4, value, code);
            }
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器7989110计数
        /// </summary>
        private void Reg7to10_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            // Registers 7-10 belong to channels 1-4, found as SerialNum - 6.
            int value; int num = SerialNum - 6;
            value = OBFGain[num].SelectedIndex;
            // Fields: OBF gain index in bits 15-17, AGC in bits 13-14, RF index in bits 10-12, IF
            // index in bits 7-9 and PGA index in bits 0-6.
            code = NewRegCode(15, 3, value, code);
            if (AGC[num].IsChecked == true)
            {
                // AGC writes 3, both bits of its field; under AGC each gain box holds a single
                // item, so the RF, IF and PGA fields below become 0.
                value = 3;
            }
            else
            {
                value = 0;
            }
            code = NewRegCode(13, 2, value, code);
            value = RFGain[num].SelectedIndex;
            code = NewRegCode(10, 3, value, code);
            value = IFAGain[num].SelectedIndex;
            code = NewRegCode(7, 3, value, code);
            value = PGAGain[num].SelectedIndex;
            code = NewRegCode(0, 7, value, code);
            RegsList[SerialNum].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器11计数
        /// </summary>
        private void Reg11_Count()
        {
            int regs = 11;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[regs].Text, 4 * RegBytes);
            // Bits 12-14 get the TX_PPA index plus 3, so the default index 1 gives 4; bits 9-11
            // get the TX_LPF index.
            code = NewRegCode(12, 3, TX_PPA.SelectedIndex + 3, code);
            code = NewRegCode(9, 3, TX_LPF.SelectedIndex, code);
            RegsList[regs].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器1819计数
        /// </summary>
        private void Regs18to25_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            // Register pairs 18/19, 20/21, 22/23 and 24/25 belong to channels 1-4: (SerialNum -
            // 16) / 2 maps 18 to 1 and 24 to 4.
            int num = (SerialNum - 16) / 2;
            // An empty LO box leaves both registers unchanged, as when the user has cleared the
            // field.
            if (LO[num].Text == "") return;
            // The ratio is twice the LO divided by the reference, both in MHz. Example: LO 1284
            // with a 10 MHz reference gives 256.8.
            double _double = double.Parse(LO[num].Text) * 2 / Crystal_Value[Crystal[num].SelectedIndex];//LO / 参考钟
            int int_num = (int)_double;
            // The fraction is scaled by 2^22 - 3 and rounded by adding 0.5 before truncating: 0.8
            // becomes 3355441.
            int _int = (int)((_double - int_num) * (Math.Pow(2, 22) - 3) + 0.5);
            int Value = int_num;
            // The integer part, 256 in the example, goes to bits 0-11 of the first register, which
            // is stored before the second register is read.
            code = NewRegCode(0, 12, Value, code);
            RegsList[SerialNum].Text = RegCount(code);
            code = MainWindow.HexToBin(RegsList[SerialNum + 1].Text, 4 * RegBytes);
            // Bit 23 of the second register marks an integer ratio and is set only when the scaled
            // fraction rounds to 0. Example: LO 1600 with a 10 MHz reference gives exactly 320.
            if (_int == 0)
            {
                code = NewRegCode(23, 1, 1, code);
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);
            }
            Value = _int;
            // The scaled fraction fills bits 0-21 of the second register.
            code = NewRegCode(0, 22, Value, code);
            RegsList[SerialNum + 1].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器2627计数
        /// </summary>
        private void Reg26_27_Count()
        {
            // Transmit counterpart of Regs18to25_Count, with the same calculation on LO_TX and
            // Crystal_TX written into registers 26 and 27. Example: the default 1615.68 with 10
            // MHz gives 323.136, so the integer part is 323 and the rounded scaled fraction is
            // 570425.
            int SerialNum = 26;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            if (LO_TX.Text == "") return;
            double _double = double.Parse(LO_TX.Text) * 2 / Crystal_Value[Crystal_TX.SelectedIndex];//LO / 参考钟
            int int_num = (int)_double;
            int _int = (int)((_double - int_num) * (Math.Pow(2, 22) - 3) + 0.5);
            int Value = int_num;
            code = NewRegCode(0, 12, Value, code);
            RegsList[SerialNum].Text = RegCount(code);
            code = MainWindow.HexToBin(RegsList[SerialNum+1].Text, 4 * RegBytes);
            if (_int == 0)
            {
                code = NewRegCode(23, 1, 1, code);
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);
            }
            Value = _int;
            code = NewRegCode(0, 22, Value, code);
            RegsList[SerialNum + 1].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器2829计数
        /// </summary>
        private void Reg28_29_Count(int DIV, double FDR)
        {
            // DIV goes to bits 12-19 of register 28 and the integer part of FDR to bits 0-11.
            // Register 29 takes the scaled fraction in bits 0-21 and sets bit 23 only when FDR
            // equals its integer part. Example: an 80 MHz sample clock with a 10 MHz reference
            // gives DIV 20 and FDR 320, so bit 23 is 1 and the fraction is 0.
            int SerialNum = 28;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            //寄存器 28
            int Value = DIV;
            code = NewRegCode(12, 8, Value, code);
            int int_num = (int)FDR;
            Value = int_num;
            code = NewRegCode(0, 12, Value, code);
            RegsList[SerialNum].Text = RegCount(code);
            //寄存器 29
            SerialNum = 29;
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int _int = (int)((FDR - int_num) * (Math.Pow(2, 22) - 3) + 0.5);
            if (FDR == int_num)
            {
                code = NewRegCode(23, 1, 1, code);//是否设置为整数，是则置于1
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);//否则为0
            }
            Value = _int;
            code = NewRegCode(0, 22, Value, code);
            RegsList[SerialNum].Text = RegCount(code);

        }
        /// <summary>
        /// 寄存器4349556167计数
        /// </summary>
        private void Regs_QT_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            // Registers 49, 55, 61 and 67 belong to channels 1-4, found as (SerialNum - 43) / 6.
            int num = (SerialNum - 43) / 6;
            int value = QTune[num];
            // The channel's QTune goes to bits 16-20.
            code = NewRegCode(16, 5, value, code);
            if ((AGC[num].IsChecked == true) || (OutputMode[num].SelectedIndex >= 1 && OutputMode[num].SelectedIndex <= 3))
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
            // Bits 10 and 9 get the same flag, set under AGC or output modes 1-3, the same test
            // Reg2_Count applies across channels.
            code = NewRegCode(10, 1, value, code);
            code = NewRegCode(9, 1, value, code);
            RegsList[SerialNum].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器计数(复位用)
        /// </summary>
        private void Regs_Count()
        {
            // Recomputes every register the controls drive except register 11; each call starts
            // from that register's current text.
            Reg1_Count();
            Reg2_Count();
            Reg4_Count();
            Reg5_Count();
            Reg6_Count();
            Reg7to10_Count(7);
            Reg7to10_Count(8);
            Reg7to10_Count(9);
            Reg7to10_Count(10);
            Regs18to25_Count(18);
            Regs18to25_Count(20);
            Regs18to25_Count(22);
            Regs18to25_Count(24);
            Reg26_27_Count();
            // SamClock_Count fills registers 28 and 29 together with the VCO and divider display
            // boxes.
            SamClock_Count();
            Regs_QT_Count(49);
            Regs_QT_Count(55);
            Regs_QT_Count(61);
            Regs_QT_Count(67);
        }

        /// <summary>
        /// 保存SPI发送格式配置
        /// </summary>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDia = new SaveFileDialog();
            saveFileDia.Filter = "文本文件|*.txt"; //可见后缀名
            saveFileDia.RestoreDirectory = true; //保存对话框显示最后一次对话框时的目录
            saveFileDia.CheckPathExists = true;
            if (saveFileDia.ShowDialog() == true)
            {
                FileStream fileStream = File.Open(saveFileDia.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Each register is written as six characters and a tab with no line breaks,
                    // which gives the seven-character stride that Load_SPIList_Click and
                    // RegsList_Load expect.
                    streamWriter.Write(RegsList[i].Text + "\t");
                }
                streamWriter.Flush();
                streamWriter.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// 保存单片机可读格式配置
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDia = new SaveFileDialog();
            saveFileDia.Filter = "文本文件|*.txt"; //可见后缀名
            saveFileDia.RestoreDirectory = true; //保存对话框显示最后一次对话框时的目录
            saveFileDia.CheckPathExists = true;
            if (saveFileDia.ShowDialog() == true)
            {
                FileStream fileStream = File.Open(saveFileDia.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // One line per register: the index and then its three bytes, each as
                    // 0x-prefixed hex followed by a comma. Example: register 5 holding 123456
                    // writes 0x05,0x12,0x34,0x56,
                    streamWriter.Write("0x" + i.ToString("X2") + ",");
                    streamWriter.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    streamWriter.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    streamWriter.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                streamWriter.Flush();
                streamWriter.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// 保存便于读取格式配置
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDia = new SaveFileDialog();
            saveFileDia.Filter = "文本文件|*.txt"; //可见后缀名
            saveFileDia.RestoreDirectory = true; //保存对话框显示最后一次对话框时的目录
            saveFileDia.CheckPathExists = true;
            if (saveFileDia.ShowDialog() == true)
            {
                FileStream fileStream = File.Open(saveFileDia.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes lines such as Reg5, a tab and the six hex characters;
                    // Load_SPIList_Click does not accept this layout.
                    streamWriter.Write("Reg" + i + "\t");
                    streamWriter.WriteLine(RegsList[i].Text);
                }
                streamWriter.Flush();
                streamWriter.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// 加载SPI发送配置
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog OpenFileDia = new OpenFileDialog();
            OpenFileDia.Filter = "文本文件|*.txt"; //可见后缀名
            OpenFileDia.RestoreDirectory = true; //保存对话框显示最后一次对话框时的目录
            OpenFileDia.CheckPathExists = true;
            if (OpenFileDia.ShowDialog() == true)
            {
                FileStream fileStream = File.Open(OpenFileDia.FileName, FileMode.Open, FileAccess.Read);
                StreamReader streamReader = new StreamReader(fileStream);
                String str = streamReader.ReadToEnd();
                try
                {
                    // Register i is the six characters at offset i*7, and the seventh character
                    // must be the tab separator; on a mismatch the defaults are reloaded from
                    // RegsList_Path and the loop stops, so no half-loaded table remains. Loaded
                    // values go only into the register boxes, and the channel controls are not
                    // updated from them.
                    String substr = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = str.Substring(i * (RegBytes + 1), RegBytes);
                        if (String.Compare(str.Substring(i * (RegBytes + 1) + RegBytes, 1), substr) != 0)//判断寄存器后一位是否为TAB分隔符
                        {
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    // A file shorter than 104*7 characters makes Substring throw, which lands here
                    // and also restores every register from the default file.
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }
                streamReader.Close();
                fileStream.Close();
            }
        }
        /// <summary>
        /// 串口开关
        /// </summary>
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                // The selected port name is applied before opening; the LEDs then show whatever
                // state PortOpen or PortClose returned.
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
        /// <summary>
        /// 读取寄存器数据
        /// </summary>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int fail = 0;
            bool FailBool = false;
            // Both this window's flag and the shared port's own IsOpen must be true before any
            // bytes are sent.
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                //寄存器数量递进
                for (int i = 1; i <= 1; i++)
                {
                    byte[] BackData = new Byte[1];
                    byte[] OtherData = new Byte[1];
                    String DealStrData;
                    String RegsStrNum = "FF";
                    // Each register is fetched by a ten-byte exchange; fail counts mismatches over
                    // the whole run, not per register, so more than 200 failures anywhere end the
                    // read.
                    for (int RegsNum = 0; RegsNum < NumOfRegs; RegsNum++)
                    {
                        //主字节数量递进
                        for (int j = 0; j < 10; j++)
                        {
                            // Bytes 0-6 are request bytes whose one-byte replies must match
                            // DealBackR; the replies to bytes 7-9 are the register data.
                            if (j < 7)
                            {
                                if (DealRead[j] == "XX")
                                {
                                    switch (j)
                                    {
                                        case 3:
                                            // The XX at position 3 is always sent as 0x07, and the
                                            // one at position 5 carries the register index in hex.
                                            RegsStrNum = (0x07).ToString("X2"); break;
                                        case 5:
                                            RegsStrNum = RegsNum.ToString("X2"); break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    RegsStrNum = DealRead[j];
                                }
                                BackData[0] = Convert.ToByte(RegsStrNum, 16);
                                MainWindow.Port1.Write(BackData, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(OtherData, 0, 1);
                                }
                                catch
                                {
                                    // A read that throws is replaced by 0xE0, which matches no
                                    // expected entry of DealBackR, so it counts as a failure.
                                    OtherData[0] = 0xE0;
                                }
                                DealStrData = MainWindow.ToHexString(OtherData);
                                if (DealStrData == DealBackR[j])
                                {
                                    continue;
                                }
                                else
                                {
                                    ++fail;
                                    if (fail > 200)
                                    {
                                        FailBool = true;
                                    }
                                    // Decrementing before the loop's increment makes the same
                                    // register start again from byte 0.
                                    --RegsNum; //计数重置回去
                                    break;
                                }
                            }
                            else
                            {
                                RegsStrNum = DealRead[j];
                                BackData[0] = Convert.ToByte(RegsStrNum, 16);
                                MainWindow.Port1.Write(BackData, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(OtherData, 0, 1);
                                }
                                catch
                                {
                                    // In the data phase a failed read also counts and restarts the
                                    // same register.
                                    ++fail;
                                    if (fail > 200)
                                    {
                                        FailBool = true;
                                    }
                                    --RegsNum; //计数重置回去
                                    break;
                                }
                                DealStrData = MainWindow.ToHexString(OtherData);
                                // The reply to byte 7 replaces the box text and the replies to
                                // bytes 8 and 9 are appended, so three replies make up the
                                // register's text.
                                if (j == 7)
                                {
                                    RegsList[RegsNum].Text = DealStrData;
                                }
                                else
                                {
                                    RegsList[RegsNum].Text += DealStrData;
                                }
                            }
                        }
                        if (FailBool)
                        {
                            break;
                        }
                    }
                    // The message depends only on the cumulative count: 200 failures or fewer
                    // reports success.
                    if (fail <= 200)
                    {
                        MessageBox.Show("读取完成");
                    }
                    else
                    {
                        MessageBox.Show("读取错误");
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
        /// 写入寄存器数据
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int fail = 0;
            bool FailBool = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                //寄存器数量递进
                for (int i = 1; i <= 1; i++)
                {
                    byte[] BackData = new Byte[1];
                    byte[] OtherData = new Byte[1];
                    String RegsStrNum = "FF";
                    for (int RegsNum = 0; RegsNum < NumOfRegs; RegsNum++)
                    {
                        //主字节数量递进
                        for (int j = 0; j < 10; j++)
                        {
                            // Positions 5-8 are filled at run time with the register index and
                            // then the register's three byte pairs. Example: register 2 holding
                            // 001080 sends 02, 00, 10 and 80 there.
                            if (DealSend[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 5:
                                        RegsStrNum = RegsNum.ToString("X2"); break;
                                    case 6:
                                        // Relies on the register text being six characters, which
                                        // X6 formatting and the six-character load slices give.
                                        RegsStrNum = RegsList[RegsNum].Text.Substring(0, 2); break;
                                    case 7:
                                        RegsStrNum = RegsList[RegsNum].Text.Substring(2, 2); break;
                                    case 8:
                                        RegsStrNum = RegsList[RegsNum].Text.Substring(4, 2); break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                RegsStrNum = DealSend[j];
                            }
                            BackData[0] = Convert.ToByte(RegsStrNum, 16);
                            MainWindow.Port1.Write(BackData, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(OtherData, 0, 1);
                            }
                            catch
                            {
                                // As in the read path, a read that throws becomes 0xE0, which
                                // matches no entry of DealBackS.
                                OtherData[0] = 0xE0;
                            }
                            if (MainWindow.ToHexString(OtherData) != DealBackS[j])
                            {
                                ++fail;
                                if (fail > 200)
                                {
                                    FailBool = true;
                                }
                                // A mismatched reply restarts the whole ten-byte exchange for this
                                // register, and the shared fail count ends the run after 200.
                                --RegsNum; //计数重置回去
                                break;
                            }
                        }
                        if (FailBool)
                        {
                            break;
                        }
                    }
                    if (fail <= 200)
                    {
                        MessageBox.Show("写入完成");
                    }
                    else
                    {
                        MessageBox.Show("写入错误");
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
        /// 输出类型改变
        /// </summary>
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Output mode feeds bit 7 of register 2 and the per-channel fields of register 4.
            Reg2_Count();
            Reg4_Count();
        }
        /// <summary>
        /// 中心频率改变
        /// </summary>
        private void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox NewSender = (ComboBox)sender;
            // The channel comes from the last character of the control name, e.g. CenterFreq3
            // gives 3.
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            // The bandwidth handler is detached while FilterBW_Reset clears and refills the list,
            // so it does not run for the intermediate selections; ISEL_QT_Select then runs once on
            // the final one.
            BandWidth[i].SelectionChanged -= BandWidth_Changed;
            FilterBW_Reset(i);
            ISEL_QT_Select(i);
            Reg4_Count();
            Reg5_Count();
            Reg6_Count();
            // Channel i's tuning register is 43 + 6i: 49 for channel 1 up to 67 for channel 4.
            Regs_QT_Count((i * 6) + 43);
            BandWidth[i].SelectionChanged += BandWidth_Changed;
        }
        /// <summary>
        /// 滤波器带宽改变
        /// </summary>
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox NewSender = (ComboBox)sender;
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            // A new bandwidth changes ISEL, QTune and BW_Index, which registers 5, 6 and the
            // channel's tuning register carry.
            ISEL_QT_Select(i);
            Reg4_Count();
            Reg5_Count();
            Reg6_Count();
            Regs_QT_Count((i * 6) + 43);
        }
        /// <summary>
        /// ISEL QT数值选择
        /// </summary>
        private void ISEL_QT_Select(int i)
        {
            // With centre index 0 the bandwidth picks ISEL and QTune from the table; any other
            // centre uses ISEL 9 and QTune 20 and only maps BW_Index.
            if (CenterFreq[i].SelectedIndex == 0)
            {
                // Adding Num_Index turns the list position back into a BandWidth_Value index, and
                // multiplying by 10 gives an integer key. Example: centre 0 and list index 8 give
                // ±20 MHz, key 200, so ISEL 3, QTune 6 and BW_Index 9.
                int BW = (int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10);
                switch (BW)
                {
                    case 4:ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 1; break;
                    case 20:ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 2; break;
                    case 40:ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 3; break;
                    case 50:ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 4; break;
                    case 80:ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 5; break;
                    case 100:ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 6; break;
                    case 120:ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 7; break;
                    case 160:ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 8; break;
                    case 200:ISEL[i] = 3; QTune[i] = 6; BW_Index[i] = 9; break;
                    case 250:ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 10; break;
                    case 300:ISEL[i] = 4; QTune[i] = 9; BW_Index[i] = 11; break;
                    case 400:ISEL[i] = 4; QTune[i] = 6; BW_Index[i] = 12; break;
                    // A key with no case leaves the channel's previous values in place.
                    default: break;
                }
            }
            else
            {
                ISEL[i] = 9;
                QTune[i] = 20;
                int BW = (int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10);
                switch (BW)
                {
                    case 4: BW_Index[i] = 1; break;
                    case 20: BW_Index[i] = 2; break;
                    case 40: BW_Index[i] = 3; break;
                    case 50: BW_Index[i] = 4; break;
                    case 80: BW_Index[i] = 5; break;
                    case 100: BW_Index[i] = 6; break;
                    case 120: BW_Index[i] = 7; break;
                    case 160: BW_Index[i] = 8; break;
                    case 200: BW_Index[i] = 9; break;
                    case 250: BW_Index[i] = 10; break;
                    case 300: BW_Index[i] = 11; break;
                    case 400: BW_Index[i] = 12; break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// 滤波器带宽重置
        /// </summary>
        private void FilterBW_Reset(int index)
        {
            BandWidth[index].Items.Clear();
            int j;
            // Centre index 0 lists all twelve bandwidths and preselects index 8 (±20 MHz).
            if (CenterFreq[index].SelectedIndex == 0)
            {
                Num_Index[index] = 0;
                for (j = 0; j < 12; j++)
                {
                    BandWidth[index].Items.Add("±" + BandWidth_Value[j] + "MHz");
                }
                BandWidth[index].SelectedIndex = 8;
            }
            else
            {
                bool Switch_Num = true;
                int num = -1;
                Num_Index[index] = 0;
                for (j = 0; j < 12; j++)
                {
                    // Otherwise a bandwidth is offered only when centre minus bandwidth is at
                    // least 2 MHz and at most half the centre; because the array is sorted, the
                    // accepted entries form one run. Example: centre 16 accepts 8, 10 and 12.
                    if (((CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[j]) >= 2) && ((CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[j]) <= (CenterFreq_Value[CenterFreq[index].SelectedIndex] / 2)))
                    {
                        BandWidth[index].Items.Add("±" + BandWidth_Value[j] + "MHz");
                        ++num;
                        Switch_Num = false;
                    }
                    else if (Switch_Num == true)
                    {
                        // Counts the rejected entries before the first accepted one, so list index
                        // plus Num_Index gives the BandWidth_Value index; in the centre-16 example
                        // Num_Index is 4.
                        ++Num_Index[index];
                    }
                }
                // num is the last list index: with three or more entries the third from the end is
                // preselected (±8 MHz for centre 16), otherwise the last one. If nothing
                // qualified, num stays -1 and nothing is selected.
                if (num > 1)
                {
                    BandWidth[index].SelectedIndex = num - 2;
                }
                else
                {
                    BandWidth[index].SelectedIndex = num;
                }
            }
        }
        /// <summary>
        /// 滤波器开关
        /// </summary>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            // The channel switches and the sample-clock switch share this handler; it rewrites
            // register 1's channel bits and register 2's sample-clock bit whichever one was
            // clicked.
            Reg1_Count();
            Reg2_Count();
        }
        /// <summary>
        /// 滤波器AGC模式
        /// </summary>
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox NewSender = (CheckBox)sender;
            // The channel comes from the last character of the checkbox name.
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            // The gain handlers are detached while the lists are rebuilt, so clearing and
            // reselecting does not recompute gain and registers at each step; both are done once
            // at the end.
            RFGain[i].SelectionChanged -= GainChanged;
            IFAGain[i].SelectionChanged -= GainChanged;
            PGAGain[i].SelectionChanged -= GainChanged;
            // With AGC on, each gain box holds a single automatic-adjust item at index 0, so the
            // RF, IF and PGA register fields become 0.
            if (AGC[i].IsChecked == true)
            {
                RFGain[i].Items.Clear();
                RFGain[i].Items.Add("自动调节");
                RFGain[i].SelectedIndex = 0;
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("自动调节");
                IFAGain[i].SelectedIndex = 0;
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("自动调节");
                PGAGain[i].SelectedIndex = 0;
            }
            else
            {
                // Turning AGC off rebuilds the same lists as Default_Load, returning to 42 dB RF,
                // 0 dB IF and 0 dB PGA rather than the earlier manual choices.
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                    RFGain[i].Items.Add(j * 4 + 22 + "dB");
                RFGain[i].SelectedIndex = 5;
                IFAGain[i].Items.Clear();
                for (int j = 0; j < 5; j++)
                    IFAGain[i].Items.Add((j * 4).ToString() + "dB");
                IFAGain[i].SelectedIndex = 0;
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                PGAGain[i].SelectedIndex = 0;
            }
            RFGain[i].SelectionChanged += GainChanged;
            IFAGain[i].SelectionChanged += GainChanged;
            PGAGain[i].SelectionChanged += GainChanged;
            ChannelGain(i);
            // Register 2 and the channel's register 7-10 both depend on the AGC state.
            Reg2_Count();
            Reg7to10_Count(i + 6);
        }
        /// <summary>
        /// 各通道增益状态
        /// </summary>
        private void ChannelGain(int index)
        {
            if (AGC[index].IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
            }
            else
            {
                double Value;
                // Gains are rebuilt from indices, not item text: RF 22+4k, PGA 0.5k and IF 4k make
                // the digital figure, and OBF 2k is added for the analog one. Example: RF index 5,
                // PGA 3, IF 1 and OBF 2 give 42+1.5+4 = 47.5 dB digital and 51.5 dB analog.
                Value = RFGain[index].SelectedIndex * 4 + 22;
                Value = Value + PGAGain[index].SelectedIndex * 0.5;
                Value = Value + IFAGain[index].SelectedIndex * 4;
                DigGain[index].Text = Value.ToString() + "dB";
                Value = Value + OBFGain[index].SelectedIndex * 2;
                AngGain[index].Text = Value.ToString() + "dB";
            }
        }
        /// <summary>
        /// 增益改变
        /// </summary>
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox NewSender = (ComboBox)sender;
            // Also handles the OBF boxes; every gain box name must end in its channel digit.
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            ChannelGain(i);
            Reg7to10_Count(i + 6);
        }
        /// <summary>
        /// 参考钟改变
        /// </summary>
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            // Recomputes the sample clock, all four receive LO pairs and the transmit pair, since
            // all of them divide by a reference clock.
            SamClock_Count();
            Regs18to25_Count(18);//LO_RX1计数
            Regs18to25_Count(20);//LO_RX2计数
            Regs18to25_Count(22);//LO_RX3计数
            Regs18to25_Count(24);//LO_RX4计数
            Reg26_27_Count();
        }
        /// <summary>
        /// 输入限制，不符合的输入舍弃
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.]+");
            // Marking the event handled drops any typed text that holds characters other than
            // digits and '.'; repeated dots still get through and are caught by double.Parse in
            // the change handlers.
            e.Handled = re.IsMatch(e.Text);
        }
        /// <summary>
        /// 鼠标点击全选
        /// </summary>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox NewSender = (TextBox)sender;
            // The channel comes from the last character of the LO box name, e.g. LO_RX2 gives 2.
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            LO[i].SelectAll();
        }

        private void TX_LO_Click(object sender, RoutedEventArgs e)
        {
            LO_TX.SelectAll();
        }

        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }

        /// <summary>
        /// 本振改变
        /// </summary>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox NewSender = (TextBox)sender;
            int i = Convert.ToInt32(NewSender.Name.Substring(NewSender.Name.Length - 1, 1));
            if (LO[i].Text != "")
            {
                try
                {
                    double Value = double.Parse(LO[i].Text);
                    // Channels 1-3 accept 1100-1650 MHz and channel 4 accepts 2300-2550 MHz; only
                    // values in range update the channel's LO registers.
                    if (i != 4)
                    {
                        if (Value > 1650)
                        {
                            MessageBox.Show("超出通道支持的本振范围");
                            // Setting the default text fires this handler again, which then
                            // recomputes the registers from the default value.
                            LO[i].Text = DefaultLO[i - 1].ToString();
                        }
                        // Values below the lower limit stay in the box with no message and leave
                        // the registers at their last value, so partial entries such as 12 pass
                        // quietly.
                        if ((Value >= 1100) && (Value <= 1650))
                        {
                            Regs18to25_Count(i * 2 + 16);
                        }
                    }
                    else
                    {
                        if (Value > 2550)
                        {
                            MessageBox.Show("超出通道支持的本振范围");
                            LO[i].Text = DefaultLO[i - 1].ToString();
                        }
                        if ((Value >= 2300) && (Value <= 2550))
                        {
                            Regs18to25_Count(i * 2 + 16);
                        }
                    }
                }
                catch
                {
                    // When double.Parse throws, for example on 1.2.3, the channel's default is
                    // restored.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[i].Text = DefaultLO[i - 1].ToString();
                }

            }
        }
        private void TX_LO_Changed(object sender, RoutedEventArgs e)
        {
            if (LO_TX.Text != "")
            {
                try
                {
                    double Value = double.Parse(LO_TX.Text);
                    // Values above 2000 MHz reset the box to the 1615.68 default; only 1100-1650
                    // MHz recomputes registers 26 and 27, so values between 1650 and 2000 stay in
                    // the box without changing the registers.
                    if (Value > 2000)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO_TX.Text = DefaultLO[4].ToString();
                    }
                    if ((Value >= 1100) && (Value <= 1650))
                    {
                        Reg26_27_Count();
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    LO_TX.Text = DefaultLO[4].ToString();
                }
            }
        }

        /// <summary>
        /// 采样钟计数
        /// </summary>
        private void SamClock_Count()
        {
            if (SamClock.Text != "")
            {
                try
                {
                    double Clock_sam = double.Parse(SamClock.Text);
                    double Clock_REF = Crystal_Value[Crystal[0].SelectedIndex];
                    // Only sample clocks of 10-190 MHz are processed; other values are ignored
                    // without a message.
                    if ((Clock_sam >= 10) && (Clock_sam <= 190))
                    {
                        bool RefClock = false;
                        // Searches dividers from 175 down to 8 for the largest one whose VCO, 2 x
                        // divider x sample clock, lies in 2200-3300 MHz and whose ratio to the
                        // reference is at most 8191.
                        for (int i = 175; i >= 8; --i)
                        {
                            // Example: 80 MHz needs 2200 <= 160i <= 3300, so i = 20 is the first
                            // hit, giving a 3200 MHz VCO and, with a 10 MHz reference, FREQ 320.
                            double RefVCO = Clock_sam * i * 2;
                            if ((RefVCO >= 2200) && (RefVCO <= 3300))
                            {
                                double FREQ = RefVCO / Clock_REF;
                                if (FREQ <= Math.Pow(2, 13) - 1)
                                {
                                    RefClock = true;
                                    SamVCO.Text = RefVCO.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    // The divider and ratio are written to registers 28 and 29
                                    // only on success; otherwise those registers keep their last
                                    // values.
                                    Reg28_29_Count(i, FREQ);
                                    break;
                                }
                            }
                        }
                        if (RefClock == false)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    // A parse failure restores 80, which fires SamClock_TextChanged again and
                    // recomputes from that value.
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "80";
                }
            }
        }
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            SamClock_Count();
        }

        /// <summary>
        /// 发送器滤波器带宽选择
        /// </summary>
        private void TX_BW_Changed(object sender, SelectionChangedEventArgs e)
        {
            // The transmit filter bandwidth is bit 9 of register 1.
            Reg1_Count();
        }
        /// <summary>
        /// 发送器开关
        /// </summary>
        private void TX_Switch_Click(object sender, RoutedEventArgs e)
        {
            // The transmit enable is bit 10 of register 1.
            Reg1_Count();
        }
        /// <summary>
        /// 发送器增益改变
        /// </summary>
        private void TX_GainChanged(object sender, SelectionChangedEventArgs e)
        {
            TX_GainShow();
        }
        /// <summary>
        /// 发送器增益计算
        /// </summary>
        private void TX_GainShow()
        {
            Reg11_Count();
            // The shown gain is the PPA term (index*6 - 12) plus the LPF term (-17.5 + 0.5*index);
            // the defaults 1 and 3 give -6 + -16 = -22 dB.
            TX_Gain.Text = (TX_PPA.SelectedIndex * 6 - 12 + (-17.5 + 0.5 * TX_LPF.SelectedIndex)) + "dB";
        }
    }
}
