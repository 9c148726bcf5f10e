/*
 * Runs a WPF window that edits the 83 registers of a four-channel receiver chip, each held as six
 * hex digits (24 bits) in a generated read-only TextBox of RegsList. Per-channel controls live in
 * arrays indexed 1 to 4, and slot 0 of Switch and Crystal holds the sample clock controls. Their
 * change handlers call the Reg*_Count methods. Each of those turns one register's hex text into a
 * bit array through MainWindow.HexToBin, rewrites fields with NewRegCode and writes the result
 * back through RegCount. The constructor lays out the boxes, loads the register file and then runs
 * Default_Load, which fills the controls, binds them, attaches handlers last and computes every
 * register once. The RegsList texts are shared state for the live-bound displays, the text exports
 * and import, and the serial read and write loops that swap ten-byte echo-checked frames over
 * MainWindow.Port1.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace norvatec
{
    /// <summary>
    /// RX3702B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3702B_Function : Window
    {
        /// <summary>
        /// Register count; RegsList, RegsLabel, the register file records and every export or
        /// serial loop use this length, so it must match the number of entries in the loaded list.
        /// </summary>
        static int NumOfRegs = 83;
        /// <summary>
        /// Hex characters per register, so each register is 6 × 4 = 24 bits: 4 * RegBytes sizes
        /// every bit array, RegBytes + 1 is the record stride in the register file (six characters
        /// plus one separator), and RegCount pads to six digits to match.
        /// </summary>
        static int RegBytes = 6;
        /// <summary>
        /// Rows per column in the register grid; with 83 registers and 14 rows the layout fills
        /// five full columns and a sixth with 13 entries.
        /// </summary>
        static int ListRow = 14;
        /// <summary>
        /// Register list read at start-up and read again whenever an imported list is rejected; it
        /// is parsed as fixed 7-byte records.
        /// </summary>
        static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3702B_RegsList.txt";
        /// <summary>
        /// Tracks whether this window has the serial port open; MainWindow.PortOpen and PortClose
        /// return the new state, and Window_Closed uses it to close the port on exit.
        /// </summary>
        bool COM_Bool = false;
        /// <summary>
        /// Ten-byte write frame sent one byte at a time; each XX slot is filled in Send_Regs_Click,
        /// slot 5 with the register address and slots 6 to 8 with the register's three hex byte
        /// pairs.
        /// </summary>
        static string[] DealSend = { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Byte the device must echo after each byte of a write frame, matched by position with
        /// DealSend; any other reply restarts that register's frame.
        /// </summary>
        static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Read frame: bytes 0 to 6 are request bytes whose echoes are checked, with slot 3 sent as
        /// 07 and slot 5 as the register index; bytes 7 to 9 are sent to clock out the register's
        /// three data bytes.
        /// </summary>
        static string[] DealRead = { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Expected echoes for the first seven bytes of a read frame; the last three entries are
        /// never compared because those replies carry register data.
        /// </summary>
        static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };
        /// <summary>
        /// Default local oscillator in MHz for channels 1 to 4, indexed by channel minus one; also
        /// the value restored when an LO entry is rejected.
        /// </summary>
        static double[] DefaultLO = { 1575, 1250, 1550, 1187.5 };
        /// <summary>
        /// Crystal frequencies in MHz; a Crystal combo box SelectedIndex indexes this table
        /// directly, so item order and table order must stay identical.
        /// </summary>
        static double[] Crystal_Value = { 10, 16.368, 19.2, 20, 25, 26, 30, 30.72, 38.4, 40 };
        /// <summary>
        /// Center frequencies in MHz matching the CenterFreq items; index 0 (0 MHz) selects the
        /// zero-center branches for the LO mode labels, the bandwidth list and the ISEL_QT_Select
        /// tables.
        /// </summary>
        static double[] CenterFreq_Value = { 0, 4, 6, 8, 10, 12, 14, 15.14, 15.48, 15.74, 16, 18 };
        /// <summary>
        /// Single-sided filter bandwidths in MHz; ISEL_QT_Select switches on ten times these
        /// values, so 0.4 becomes case 4 and 40 becomes case 400.
        /// </summary>
        static double[] BandWidth_Value = { 0.4, 2, 4, 5, 8, 10, 12, 16, 20, 25, 30, 40 };
        /// <summary>
        /// When false, Window_Closed leaves Owner hidden; the chip-switch handlers clear it before
        /// closing.
        /// </summary>
        bool OwnerShow = true;
        /// <summary>
        /// These events let the owner react to the support button and the chip-switch buttons; the
        /// handlers below raise them only when a subscriber exists.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public event myDelegate support_Click;
        public event myDelegate RX3706_select_click;
        public event myDelegate RX3708_select_click;

        /// <summary>
        /// Shared across windows: 0 titles the window RX3706 and makes Reg3_Count code 4-bit output
        /// as 3; any other value titles it RX3708 and codes 2, and exactly 1 adds a ninth IQ 4-bit
        /// output mode.
        /// </summary>
        public static int ChipSerial { get; set; } = 0;
        /// <summary>
        /// One read-only TextBox per register, created by RegsList_Layout; its Text holds the
        /// register as six hex digits and is the only store of register values.
        /// </summary>
        TextBox[] RegsList = new TextBox[NumOfRegs];
        Label[] RegsLabel = new Label[NumOfRegs];
        /// <summary>
        /// Per-channel filter results from ISEL_QT_Select, indexed 1 to 4: ISEL and BW_Index feed
        /// Reg4_Count and Reg5_Count, QTune feeds Regs_QT_Count, and Num_Index is the offset from a
        /// BandWidth item index to its BandWidth_Value index.
        /// </summary>
        int[] ISEL = new int[5], QTune = new int[5], BW_Index = new int[5], Num_Index = new int[5];
        /// <summary>
        /// Control arrays have five slots; channel controls use 1 to 4 and slot 0 stays empty
        /// except in Switch and Crystal, where it holds the sample clock controls.
        /// </summary>
        TextBox[] LO = new TextBox[5];
        CheckBox[] Switch = new CheckBox[5];
        ComboBox[] Crystal = new ComboBox[5];
        CheckBox[] AGC = new CheckBox[5];
        ComboBox[] RFGain = new ComboBox[5], IFAGain = new ComboBox[5], PGAGain = new ComboBox[5], OBFGain = new ComboBox[5],
                   CenterFreq = new ComboBox[5],BandWidth = new ComboBox[5], OutputMode = new ComboBox[5], LO_Mode = new ComboBox[5],
                   FilterMode = new ComboBox[5], Target = new ComboBox[5];
        TextBox[] AngGain = new TextBox[5], DigGain = new TextBox[5];
        Label[] Shift = new Label[5];
        int[] QTDSI = { 5, 10, 10, 10, 10, 13, 10 };
        int[] QTST = { 10, 10, 10, 15, 15, 15, 20 };

        /// <summary>
        /// Order matters: RegsList_Load writes into the TextBoxes that RegsList_Layout creates, and
        /// Default_Load computes registers on top of those loaded values.
        /// </summary>
        public RX3702B_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }
        //事件
        void Support_Click(object sender, RoutedEventArgs e)
        {
            // With a handler attached, MainWindow's static support contact fields are filled
            // before the event is raised, so the handler sees them already set.
            if (support_Click != null) //在产生这个事件的时候不至于因为对象为空而引发错误
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@chipvendor.example";
                support_Click.Invoke(sender, e);
            }
        }
        //芯片切换
        void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            // ChipSerial 0 raises the RX3706 switch event and any other value the RX3708 one; both
            // paths then close this window.
            if (ChipSerial == 0)
            {
                RX3706_Select_Click(sender, e);
            }
            else
            {
                RX3708_Select_Click(sender, e);
            }
        }
        void RX3706_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3706_select_click != null) //在产生这个事件的时候不至于因为对象为空而引发错误
            {
                RX3706_select_click.Invoke(sender, e);
            }
            // Cleared before closing so Window_Closed does not make the owner visible again while
            // another chip window takes over.
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        void RX3708_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3708_select_click != null) //在产生这个事件的时候不至于因为对象为空而引发错误
            {
                RX3708_select_click.Invoke(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        /// <summary>
        /// Closes the serial port first if this window has it open, then restores the owner unless
        /// a chip switch cleared OwnerShow, and finally closes the window.
        /// </summary>
        void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow)
            {
                Owner.Visibility = Visibility.Visible;
            }
            Close(); //窗体关闭
        }
        //加载默认项
        void Default_Load()
        {
            //界面标题
            if (ChipSerial == 0)
            {
                TypeOfTrip.Content = "RX3706";
            }
            else
            {
                TypeOfTrip.Content = "RX3708";
            }
            //检测串口，如果非空，就把值赋给COM_ComboBox
            COM_ComboBox.Items.Clear();
            // Every port name found on the machine becomes a COM_ComboBox item, and the first one
            // is preselected.
            string[] PortNames = SerialPort.GetPortNames();
            for (int i = 0; i < PortNames.Length; i++)
            {
                COM_ComboBox.Items.Add(PortNames[i]);
            }
            // An exception from selecting item 0 is reported as no serial device detected; the
            // window still opens.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            //SPI
            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            // Index 1 is 4-wire SPI, which Reg1_Count codes as bit 23 = 0 and bit 15 = 1.
            SPI_Select.SelectedIndex = 1;

            //本振值
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_RX3; LO[4] = LO_RX4;
            // Channel i shows DefaultLO[i - 1], so channel 1 starts at 1575 MHz and channel 4 at
            // 1187.5 MHz.
            for(int i=1;i<=4;i++)
            {
                LO[i].Text = DefaultLO[i - 1].ToString();
            }
            //数字控制本振IQ顺序
            LO_Mode[1] = LO_Mode_RX1; LO_Mode[2] = LO_Mode_RX2; LO_Mode[3] = LO_Mode_RX3; LO_Mode[4] = LO_Mode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换");
                LO_Mode[i].Items.Add("IQ交换");
                LO_Mode[i].SelectedIndex = 0;
            }
            // Set before handlers are attached, so no sample clock calculation runs here;
            // Regs_Count later computes it from this 80 MHz.
            SamClock.Text = "80";

            //启用开关
            Switch[0] = SamClock_Switch;
            // Slot 0 is the sample clock switch, read by Reg2_Count for bit 22; slots 1 to 4 are
            // the channel enables read by Reg1_Count.
            Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_RX3; Switch[4] = Switch_RX4;

            //晶振频率
            Crystal[0] = Crystal_Sam0; Crystal[1] = Crystal_RX1; Crystal[2] = Crystal_RX2; Crystal[3] = Crystal_RX3; Crystal[4] = Crystal_RX4;
            for (int i = 0; i <= 4; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 10; j++)
                {
                    Crystal[i].Items.Add($"{ Crystal_Value[j]}MHz");
                }
                // Index 4 selects 25 MHz in every box; the binding made in ControlsBinding then
                // keeps channel boxes on Crystal[0]'s index.
                Crystal[i].SelectedIndex = 4;
            }

            //AGC开关
            AGC[1] = AGCSwitch_RX1; AGC[2] = AGCSwitch_RX2; AGC[3] = AGCSwitch_RX3; AGC[4] = AGCSwitch_RX4;

            //增益目标值
            Target[1] = Target1; Target[2] = Target2; Target[3] = Target3; Target[4] = Target4;
            for(int i=1;i<=4;i++)
            {
                Target[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                for (int j = 0; j < 16; j++)
                {
                    // Items run from -4.5 dB (j = 0) to 3.0 dB (j = 15) in 0.5 dB steps; index 9
                    // is 0.0 dB, and Reg65_Count writes the index itself into a 4-bit field.
                    Target[i].Items.Add($"{(-4.5 + 0.5 * j).ToString("0.0")}dB");
                }
                Target[i].SelectedIndex = 9;
            }
            //通道增益
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2; AngGain[3] = AngGain_RX3; AngGain[4] = AngGain_RX4;
            DigGain[1] = DigGain_RX1; DigGain[2] = DigGain_RX2; DigGain[3] = DigGain_RX3;DigGain[4] = DigGain_RX4;

            //RF增益
            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2; RFGain[3] = RFGain_RX3; RFGain[4] = RFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                {
                    // Six RF gains, 22 to 42 dB in 4 dB steps; index 5 is 42 dB, and ChannelGain
                    // recomputes the dB value as index × 4 + 22.
                    RFGain[i].Items.Add($"{j * 4 + 22}dB");
                }
                RFGain[i].SelectedIndex = 5;
            }
            
            //IFA增益
            IFAGain[1] = IFAGain_RX1; IFAGain[2] = IFAGain_RX2; IFAGain[3] = IFAGain_RX3; IFAGain[4] = IFAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                IFAGain[i].Items.Clear();
                for (int j=0;j<5;j++)
                {
                    // Five IFA gains, 0 to 16 dB in 4 dB steps; the index goes into a 3-bit field
                    // in Reg6to9_Count.
                    IFAGain[i].Items.Add((j*4).ToString() + "dB");
                }
                IFAGain[i].SelectedIndex = 0;
            }
            //PGA增益
            PGAGain[1] = PGAGain_RX1; PGAGain[2] = PGAGain_RX2; PGAGain[3] = PGAGain_RX3; PGAGain[4] = PGAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                {
                    // 128 PGA steps, 0.0 to 63.5 dB in 0.5 dB steps; 128 entries exactly fill the
                    // 7-bit field that Reg6to9_Count writes.
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }
            //OBF增益
            OBFGain[1] = OBFGain_RX1; OBFGain[2] = OBFGain_RX2; OBFGain[3] = OBFGain_RX3; OBFGain[4] = OBFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 8; j++)
                {
                    // Eight OBF gains, 0 to 7 dB, matching the 3-bit field in Reg6to9_Count.
                    OBFGain[i].Items.Add($"{j}dB");
                }
                OBFGain[i].SelectedIndex = 0;
            }
            //中心频率与采样率
            CenterFreq[1] = CenterFreq1; CenterFreq[2] = CenterFreq2; CenterFreq[3] = CenterFreq3; CenterFreq[4] = CenterFreq4;
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < 12; j++)
                {
                    CenterFreq[i].Items.Add($"{CenterFreq_Value[j]}MHz");
                }
                // Center frequency index 0 (0 MHz) is the default, so FilterBW_Reset below builds
                // the full bandwidth list.
                CenterFreq[i].SelectedIndex = 0;
            }
            //滤波带宽
            BandWidth[1] = BandWidth1; BandWidth[2] = BandWidth2; BandWidth[3] = BandWidth3; BandWidth[4] = BandWidth4;
            for(int i=1;i<=4;i++)
            {
                // Needs CenterFreq filled first, since FilterBW_Reset picks the bandwidth list
                // from the selected center frequency and sets Num_Index.
                FilterBW_Reset(i);
            }
            //滤波模式
            FilterMode[1] = FilterMode1; FilterMode[2] = FilterMode2; FilterMode[3] = FilterMode3; FilterMode[4] = FilterMode4;
            for (int i = 1; i <= 4; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("高线性");
                // Index 1 is the high-linearity mode; Regs_Obuf_Count writes 4 for it and 0 for
                // low power.
                FilterMode[i].SelectedIndex = 1;
            }
            //输出接口类型
            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2; OutputMode[3] = OutputMode_RX3; OutputMode[4] = OutputMode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].Items.Add("Q 路模拟输出");
                OutputMode[i].Items.Add("IQ 路模拟输出");
                OutputMode[i].Items.Add("I 路2Bit数字输出");
                OutputMode[i].Items.Add("Q 路2Bit数字输出");
                OutputMode[i].Items.Add("IQ 路2Bit数字输出");
                OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出");
                // The ninth mode exists only when ChipSerial is 1; Reg3_Count codes index 8 as 3
                // in the first field and 2 in the second.
                if(ChipSerial==1)
                {
                    OutputMode[i].Items.Add("IQ 路4Bit数字输出");
                }
                OutputMode[i].SelectedIndex = 2;
            }
            // Runs after BandWidth, CenterFreq and FilterMode all have selections, since it reads
            // all three to fill ISEL, QTune and BW_Index.
            for(int i=1;i<=4;i++)
            {
                ISEL_QT_Select(i);
            }
            //采样钟驱动0-15
            SamClockDrive.Items.Clear();
            for (int i=0;i<16;i++)
            {
                // Items are the 4-bit binary forms of 0 to 15, so the SelectedIndex equals the
                // value Reg2_Count writes into bits 7 to 10; index 2 shows 0010.
                SamClockDrive.Items.Add(Convert.ToString(i, 2).PadLeft(4, '0'));
            }
            SamClockDrive.SelectedIndex = 2;
            for(int i=1;i<=4;i++)
            {
                // Fills the gain summary boxes from the defaults: 42 + 0 + 0 = 42 dB in both,
                // since OBF also starts at 0 dB.
                ChannelGain(i);
            }
            // Fixed hex values placed into registers 36, 42, 48, 54 and 64 before any computation,
            // replacing what the file supplied for them.
            RegsList[36].Text = "73F790"; RegsList[42].Text = "73F790"; RegsList[48].Text = "73F790"; RegsList[54].Text = "73F790";RegsList[64].Text = "09B014";
            // Regs_Count runs only after bindings and handlers exist, and it reads every control
            // filled above as well as the ISEL, QTune and BW_Index tables.
            ControlsBinding();
            EventsAdd();
            Regs_Count();
            Tooltips(); 
        }

        /// <summary>
        /// The LO tooltip range, 1.1 to 1.65 GHz, is the window LO_Changed accepts (1100 to 1650
        /// MHz), and the sample clock range matches the 10 to 190 MHz check in SamClock_Count.
        /// </summary>
        void Tooltips()
        {
            for (int i=1;i<=4;i++)
            {
                LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz";
                Target[i].ToolTip = "AGC目标值偏差调整";
            }
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
        }

        void EventsAdd() //避免在onload事件加载前就触发列表选择值改变事件
        {
            // The channel handlers find their channel from the last character of the control's
            // Name, so these controls must keep names ending in the digit 1 to 4.
            for (int i = 1; i <= 4; i++)
            {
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
                LO_Mode[i].SelectionChanged += LO_Mode_Changed;
                FilterMode[i].SelectionChanged += FilterMode_Changed;
                Target[i].SelectionChanged += TargetChanged;
            }
            //单独添加采样钟相关
            int i1 = 0;
            Switch[i1].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClockDrive.SelectionChanged += SamClockDrive_Changed;
            //三线/四线SPI选择
            SPI_Select.SelectionChanged += SPI_Select_Changed;
        }
        //交互控件绑定
        void ControlsBinding()
        {
            //除了启用框，其他交互都要跟随启用框而改变
            for (int i = 1; i <= 4; i++)
            {
                // One Binding per channel, sourced from that channel's enable CheckBox, is shared
                // by every control of the channel, so unchecking the box disables them all
                // together.
                Binding input = new Binding();
                input.Source = Switch[i];
                input.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(UIElement.IsEnabledProperty, input);
                LO_Mode[i].SetBinding(UIElement.IsEnabledProperty, input);
                Crystal[i].SetBinding(UIElement.IsEnabledProperty, input);
                CenterFreq[i].SetBinding(UIElement.IsEnabledProperty, input);
                BandWidth[i].SetBinding(UIElement.IsEnabledProperty, input);
                OutputMode[i].SetBinding(UIElement.IsEnabledProperty, input);
                OBFGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                AGC[i].SetBinding(UIElement.IsEnabledProperty, input);
                AngGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                DigGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                RFGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                IFAGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                PGAGain[i].SetBinding(UIElement.IsEnabledProperty, input);
                FilterMode[i].SetBinding(UIElement.IsEnabledProperty, input);
            }
            //采样钟单独绑定
            Crystal_Sam0.SetBinding(UIElement.IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            SamClockDrive.SetBinding(UIElement.IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            SamClock.SetBinding(UIElement.IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            //修正晶振和Samclock一样
            for (int i = 1; i <= 4; i++)
            {
                // Each channel crystal box follows Crystal[0]'s SelectedIndex, so all channels
                // share the sample clock crystal; since CrystalChanged is attached to all five
                // boxes, one change can run it several times with the same result.
                Crystal[i].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[0] });
            }
            //实时寄存器绑定
            //初始化寄存器修改成基于用户界面寄存器
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg3_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg5_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });
            Reg9_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
            Reg15_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[15] });
            Reg16_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg18_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[18] });
            Reg19_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[19] });
            Reg20_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[20] });
            Reg21_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[21] });
            Reg22_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[22] });
            Reg23_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
            Reg24_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[24] });
            Reg26_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[26] });
            Reg40_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[40] });
            Reg46_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[46] });
            Reg52_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[52] });
            Reg58_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[58] });
            Reg39_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[39] });
            Reg45_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[45] });
            Reg51_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[51] });
            Reg57_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[57] });
            Reg65_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[65] });
    }
        //寄存器列表显示布局
        void RegsList_Layout(int row)
        {
            // Places labels and boxes column by column: count2 runs through register indices, i is
            // the row in the column and count1 the column, so register 20 lands in column 1, row
            // 6.
            int count1 = 0;
            int count2 = 0;
            string RegConnect = "";
            while (count2 < NumOfRegs)
            {
                for (int i = 0; i < row; i++)
                {
                    if(count2>=NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[count2] = new Label();
                    RegConnect = "Reg" + count2;
                    RegsLabel[count2].Content = RegConnect;

                    RegsLabel[count2].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[count2]);
                    // Rows are 30 units apart and columns 120 apart; each box sits 2 units lower
                    // and 48 to the right of its label so each pair reads as one line.
                    Canvas.SetTop(RegsLabel[count2], i * 30 + 14);
                    Canvas.SetLeft(RegsLabel[count2], count1 * 120);
                    count2++;
                }
                count1++;
            }
            int count3 = 0;
            int count4 = 0;
            while (count4 < NumOfRegs)
            {
                for (int i = 0; i < row; i++)
                {
                    if(count4>= NumOfRegs)
                    {
                        break;
                    }
                    RegsList[count4] = new TextBox();
                    RegsList[count4].Width = 64;
                    RegsList[count4].Height = 21;
                    RegsList[count4].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[count4].IsReadOnly = true;
                    RegsList[count4].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    RegsList[count4].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    // Temporary text showing the index; RegsList_Load replaces it right after
                    // layout in the constructor.
                    RegsList[count4].Text = count4.ToString("G");
                    RegsList[count4].Cursor = System.Windows.Input.Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[count4]);
                    Canvas.SetTop(RegsList[count4], i * 30 + 16);
                    Canvas.SetLeft(RegsList[count4], count3 * 120 + 48);
                    count4++;
                }
                count3++;
            }
        }
        //从文件中加载寄存器
        void RegsList_Load(string Path)
        {
            // Reads up to 83 × 7 = 581 bytes in one call; OpenOrCreate makes a missing file get
            // created empty instead of throwing.
            FileStream RegsList1 = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] RegCodeByte = new byte[NumOfRegs * (RegBytes + 1)];
            RegsList1.Read(RegCodeByte, 0, RegCodeByte.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Record i starts at byte i × 7 and its first six bytes are the hex digits, so
                // register 2 is bytes 14 to 19; the seventh byte, the separator, is skipped.
                string RegCode = System.Text.Encoding.UTF8.GetString(RegCodeByte, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = RegCode;
            }
            RegsList1.Close();
            RegsList1.Dispose();
        }
        //将列表的二进制码转换成16进制
        string RegCount(int[] code)
        {
            // Treats code[0] as the most significant of 24 bits: code[23 - i] is weighted 2^i,
            // then the sum is formatted as six upper-case hex digits. Example: code[0] = 1 and
            // code[23] = 1 give 8388609, shown as 800001. A slot holding a value above 1, as
            // NewRegCode leaves, is weighted the same way.
            double Num = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                Num += Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int NumConvert = (int)Num;
            return NumConvert.ToString("X6");
        }
        //搜索列表中特定寄存器值
        string RegsList_Search(string Path, int num)
        {
            // Returns the six hex characters of record num from the register file, using the same
            // 7-byte stride as RegsList_Load.
            FileStream RegsList1 = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] RegCodeByte = new byte[NumOfRegs * (RegBytes + 1)];
            RegsList1.Read(RegCodeByte, 0, RegCodeByte.Length);
            string RegCode = System.Text.Encoding.UTF8.GetString(RegCodeByte, num * (RegBytes + 1), RegBytes);
            RegsList1.Close();
            RegsList1.Dispose();
            return RegCode;
        }
        //将数字量赋予寄存器
        int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears bits strat to strat + width - 1, counted from the least significant end, then
            // stores the whole value in the single slot of bit strat; RegCount weights that slot
            // by 2^strat, so the value lands in the field. Example: NewRegCode(7, 4, 2, code)
            // zeroes bits 7 to 10 and sets code[16] = 2, adding 2 × 128 = 256, which is bit 8. The
            // value must fit in width bits, since nothing masks it; the array is changed in place
            // and also returned.
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }
        //寄存器运算
        void Regs_Count()
        {
            //通道功能
            Reg1_Count();
            // Each step rereads its register's current text and overwrites only its own fields, so
            // bits from the loaded file outside those fields are kept.
            Reg2_Count();//通道输出接口
            Reg3_Count();//通道输出模式
            Reg4_Count();//通道1滤波带宽、模拟输出基带带宽
            Reg5_Count();//通道3滤波带宽、模拟输出基带带宽
            Reg6to9_Count(6);//通道增益控制
            Reg6to9_Count(7);
            Reg6to9_Count(8);
            Reg6to9_Count(9);
            //通道本振
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            //采样钟
            SamClock_Count();
            Reg26_Count();
            //寄存器修改
            Regs_QT_Count(40);
            Regs_QT_Count(46);
            Regs_QT_Count(52);
            Regs_QT_Count(58);
            Regs_Obuf_Count(39);
            Regs_Obuf_Count(45);
            Regs_Obuf_Count(51);
            Regs_Obuf_Count(57);
            Reg65_Count();

            // Runs last and is called only from here, so its fixed bits are applied once at
            // start-up on top of the loaded and computed values; the change handlers never reach
            // it.
            DefualtRegsChanged();
        }
        //调整默认数值
        void DefualtRegsChanged()
        {
            //偏移到寄存器地址遍历依次修改
            #region 38_Reg32
            int i= 38;
            // code2 is replaced by HexToBin's result, so the array allocated before each call is
            // discarded at once.
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            // Sets bit 3 (value 8) in registers 38, 44, 50 and 56 and keeps every other bit.
            code2 = NewRegCode(3, 1, 1, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
            #region 44_Reg38
            i = 44;
            code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            code2 = NewRegCode(3, 1, 1, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
            #region 50_Reg44
            i = 50;
            code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            code2 = NewRegCode(3, 1, 1, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
            #region 56_Reg50
            i = 56;
            code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            code2 = NewRegCode(3, 1, 1, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
            #region 27_Reg23
            i = 27;
            code2 = new int[4*RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            // Four 2-bit fields at bits 12, 8, 4 and 0 are each set to 3, adding 3333 in hex to
            // the low bits of register 27; bits between the fields keep their loaded values.
            code2 = NewRegCode(12, 2, 3, code2);
            code2 = NewRegCode(8, 2, 3, code2);
            code2 = NewRegCode(4, 2, 3, code2);
            code2 = NewRegCode(0, 2, 3, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
            #region 66_Reg64
            i = 66;
            code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);//16进制转换成2进制
            // Sets bit 23, the top bit, of register 66.
            code2 = NewRegCode(23, 1, 1, code2);
            RegsList[i].Text = RegCount(code2);
            #endregion
        }

        /// <summary>
        /// Sets bit 21 to 1 every time; bits 20, 19, 18 and 17 enable channels 1 to 4 from their
        /// switches, and the SPI choice writes the complementary bits 23 and 15.
        /// </summary>
        void Reg1_Count()//本振IQ顺序交换使能、3线4线SPI使能
        {
            int index = 1;
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);//16进制转换成2进制
            //本振反I
            code2 = NewRegCode(21, 1, 1, code2);
            //通道
            int temp=0;
            for(int i=1;i<=4;i++)
            {
                if(Switch[i].IsChecked==true)
                {
                    temp = 1;
                }
                else
                {
                    temp = 0;
                }
                // Channel 1 goes to bit 20 and channel 4 to bit 17; an unset IsChecked (null)
                // counts as off.
                code2 = NewRegCode(21-i, 1, temp, code2);
            }
            //三线4线SPI使能
            if (SPI_Select.SelectedIndex == 0)//三线SPI
            {
                temp = 1;
            }
            else//四线SPI
            {
                temp = 0;
            }
            // 3-wire gives bit 23 = 1 and bit 15 = 0, 4-wire the reverse; 1 - temp keeps the two
            // bits opposite.
            code2 = NewRegCode(23, 1, temp, code2);
            code2 = NewRegCode(15, 1, 1-temp, code2);
            RegsList[index].Text = RegCount(code2);
        }
        /// <summary>
        /// Writes bit 22 from the sample clock switch (null counts as off), sets bit 19 to 1, and
        /// puts SamClockDrive's index 0 to 15 into bits 7 to 10. Example: switch on with index 2
        /// sets 0x400000, 0x80000 and 2 × 128 = 0x100.
        /// </summary>
        void Reg2_Count()//通道输出接口选择
        {
            int index = 2;
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);//16进制转换成2进制
            bool? input = Switch[0].IsChecked;
            bool check = true;
            int temp = 0;
            if (input == check)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            code2 = NewRegCode(22, 1, temp, code2);
            //使能采样钟PLL
            code2 = NewRegCode(19, 1, 1, code2);
            
            //采样钟驱动程度
            code2 = NewRegCode(7, 4, SamClockDrive.SelectedIndex, code2);
            RegsList[index].Text = RegCount(code2);
        }
        /// <summary>
        /// Each channel has two 2-bit fields: at 28 - 6i the I/Q choice (I 1, Q 2, IQ 3 from
        /// SelectedIndex % 3 + 1) and at 26 - 6i the output kind (0 analog, 1 for 2-bit, 3 or 2 for
        /// 4-bit by ChipSerial). Channel 1 uses bits 22-23 and 20-21, channel 4 bits 4-5 and 2-3.
        /// </summary>
        void Reg3_Count()//通道输出模式选择
        {
            int index = 3;
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);//16进制转换成2进制
            #region 输出模式设置
            for (int i = 1; i <= 4; i++)//通道4个
            {
                // Example: index 5 (IQ 2-bit) gives 5 % 3 + 1 = 3 here and 1 in the second field;
                // index 6 (I 4-bit) gives 1 here and 3 or 2 there.
                int temp = OutputMode[i].SelectedIndex % 3 + 1;
                code2 = NewRegCode(28 - i * 6, 2, temp, code2);
                if (OutputMode[i].SelectedIndex <= 2)
                {
                    temp = 0;
                }
                else if (OutputMode[i].SelectedIndex >= 6)//4bit
                {
                    if(ChipSerial==0)
                    {
                        temp = 3;
                    }
                    else
                    {
                        temp = 2;
                    }
                }
                else
                {
                    temp = 1;
                }
                code2 = NewRegCode(26 - i * 6, 2, temp, code2);
            }
            #endregion
            RegsList[index].Text = RegCount(code2);
        }
        /// <summary>
        /// Packs channels 1 (i = 1) and 2 (i = 2) as three 4-bit fields each: center frequency
        /// index at bits 20 or 8, BW_Index at 16 or 4, ISEL at 12 or 0. It reads the ISEL and
        /// BW_Index tables, so ISEL_QT_Select must run first whenever bandwidth, filter mode or
        /// center frequency changes.
        /// </summary>
        void Reg4_Count()//通道1滤波带宽、模拟输出基带带宽选择
        {
            int index = 4;
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);//16进制转换成2进制
            int temp = 0;

            //滤波选择
            for (int i = 1, j = 1; i <= 2; i++, j++)
            {
                code2 = NewRegCode(32 - i * 12, 4, CenterFreq[j].SelectedIndex, code2);
                temp = BW_Index[j];
                code2 = NewRegCode(28 - i * 12, 4, temp, code2);
                temp = ISEL[j];
                code2 = NewRegCode(24 - i * 12, 4, temp, code2);
            }
            RegsList[index].Text = RegCount(code2);
        }
        /// <summary>
        /// Same layout as Reg4_Count for channels 3 and 4, with j starting at 3.
        /// </summary>
        void Reg5_Count()//通道3滤波带宽、模拟输出基带带宽选择
        {
            int index = 5;
            int[] code2 = new int[4 * RegBytes];
            code2 = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);//16进制转换成2进制
            int temp = 0;
            //滤波选择
            for (int i = 1, j = 3; i <= 2; i++, j++)
            {
                code2 = NewRegCode(32 - i * 12, 4, CenterFreq[j].SelectedIndex, code2);
                temp = BW_Index[j];
                code2 = NewRegCode(28 - i * 12, 4, temp, code2);
                temp = ISEL[j];
                code2 = NewRegCode(24 - i * 12, 4, temp, code2);
            }
            RegsList[index].Text = RegCount(code2);
        }
        /// <summary>
        /// SerialNum 6 to 9 is channel 1 to 4. Fields: OBF index bits 15-17, AGC 3 or 0 in bits
        /// 13-14, RF index 10-12, IFA index 7-9, PGA index 0-6. Under AGC the RF, IFA and PGA boxes
        /// hold only the automatic item, so those fields become 0. Example: defaults put RF index 5
        /// here as 5 × 1024 = 0x1400.
        /// </summary>
        void Reg6to9_Count(int SerialNum)//通道增益控制寄存器
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int Num;
            int IndexOfRx = SerialNum - 5;
            Num = OBFGain[IndexOfRx].SelectedIndex;
            code = NewRegCode(15, 3, Num, code);
            bool? input = AGC[IndexOfRx].IsChecked;
            bool check = true;
            if (input == check)
            {
                Num = 3;
            }
            else
            {
                Num = 0;
            }
            code = NewRegCode(13, 2, Num, code);
            Num = RFGain[IndexOfRx].SelectedIndex;
            code = NewRegCode(10, 3, Num, code);
            Num = IFAGain[IndexOfRx].SelectedIndex;
            code = NewRegCode(7, 3, Num, code);
            Num = PGAGain[IndexOfRx].SelectedIndex;
            code = NewRegCode(0, 7, Num, code);
            RegsList[SerialNum].Text = RegCount(code);
        }
        /// <summary>
        /// SerialNum 15, 17, 19, 21 is channel 1 to 4 via (SerialNum - 13) / 2; register SerialNum
        /// gets the integer part of 2 × LO / crystal in bits 0-11, and SerialNum + 1 gets the
        /// fraction scaled by 2^22 - 3 in bits 0-21 plus a bit 23 flag set only for a zero
        /// fraction.
        /// </summary>
        void Regs15to22_Count(int SerialNum)//通道本振寄存器
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int RxIndex = (SerialNum - 13) / 2;
            double loValue;
            // Text that does not parse leaves both registers unchanged.
            if (!double.TryParse(LO[RxIndex].Text, out loValue))
            {
                return;
            }
            // Example: LO 1550 with a 26 MHz crystal gives 3100 / 26 = 119.2308, so intp is 119;
            // with 25 MHz the defaults 1575, 1250, 1550 and 1187.5 all divide exactly (126, 100,
            // 124, 95).
            double divValue = loValue * 2 / Crystal_Value[Crystal[RxIndex].SelectedIndex];
            int intp = (int)divValue;
            // Rounds the fractional part to the nearest step: 0.230769 × 4194301 + 0.5 gives
            // 967916 for the 119.2308 case, while an exact ratio gives 0 and sets the flag below.
            int frac = (int)((divValue - intp) * (Math.Pow(2, 22) - 3) + 0.5);
            int Num = intp;
            code = NewRegCode(0, 12, Num, code);
            RegsList[SerialNum].Text = RegCount(code);
            code = MainWindow.HexToBin(RegsList[SerialNum + 1].Text, 4 * RegBytes);
            if (frac == 0)
            {
                code = NewRegCode(23, 1, 1, code);
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);
            }
            Num = frac;
            code = NewRegCode(0, 22, Num, code);
            RegsList[SerialNum + 1].Text = RegCount(code);
        }
        /// <summary>
        /// Register 23 gets the output divider in bits 14-21 and the integer part of the feedback
        /// ratio in bits 2-13; register 24 gets the fraction scaled by 2^22 - 3 in bits 0-21 and
        /// bit 23 as the zero-fraction flag. Example: 80 MHz from 25 MHz gives DIV 20 and FDR 128,
        /// so the fraction is 0 and bit 23 is 1.
        /// </summary>
        void Reg23_24_Count(int DIV, double FDR)//采样钟本振寄存器
        {
            int index = 23;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            int Num = DIV;
            code = NewRegCode(14, 8, Num, code);
            int FDR1 = (int)FDR;
            Num = FDR1;
            code = NewRegCode(2, 12, Num, code);
            RegsList[index].Text = RegCount(code);
            index = 24;
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            int FDR2 = (int)((FDR - FDR1) * (Math.Pow(2, 22) - 3) + 0.5);
            if (FDR2 == 0)
            {
                // Width 0 clears no bits, but NewRegCode's final assignment still writes code[0],
                // so bit 23 ends up 1 or 0 as with a 1-bit field.
                code = NewRegCode(23, 0, 1, code);
            }
            else
            {
                code = NewRegCode(23, 0, 0, code);
            }
            Num = FDR2;
            code = NewRegCode(0, 22, Num, code);
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// Codes the shared crystal choice into bits 1-3: indices 0 to 5 map to themselves, 30 and
        /// 30.72 MHz both give 6, 38.4 and 40 MHz both give 7, and no selection (-1) falls to 0.
        /// </summary>
        void Reg26_Count()//修正系统寄存器 
        {
            int index = 26;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            int Num = 0;
            int Condition = Crystal[0].SelectedIndex;
            switch (Condition)
            {
                case 0://10mhz
                    Num = 0;
                    break;
                case 1://16.368mhz
                    Num = 1;
                    break;
                case 2://19.2mhz
                    Num = 2;
                    break;
                case 3://20mhz
                    Num = 3;
                    break;
                case 4://25mhz
                    Num = 4;
                    break;
                case 5://26mhz
                    Num = 5;
                    break;
                case 6://30mhz
                    Num = 6;
                    break;
                case 7://30.72mhz
                    Num = 6;
                    break;
                case 8://38.4mhz
                    Num = 7;
                    break;
                case 9://40mhz
                    Num = 7;
                    break;
                default:
                    Num = 0;
                    break;
            }
            code = NewRegCode(1, 3, Num, code);
            RegsList[index].Text = RegCount(code);
        }

        //修改
        void Regs_QT_Count(int SerialNum)//大电容修改寄存器
        {
            // SerialNum 40, 46, 52, 58 is channel 1 to 4 via (SerialNum - 34) / 6. Writes QTune
            // into bits 16-20, the LO_Mode index into bit 23, and two fields that switch on manual
            // PGA at 0 dB.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int RxIndex = (SerialNum - 34) / 6;
            int Num = QTune[RxIndex];
            code = NewRegCode(16, 5, Num, code);
            code = NewRegCode(23, 1, LO_Mode[RxIndex].SelectedIndex, code);
            bool? input = AGC[RxIndex].IsChecked; bool check = true; int temp = 0;
            // Only with AGC off and PGA at index 0 (0.0 dB) is temp 3; a null AGC state counts as
            // off, since null != true.
            if (PGAGain[RxIndex].SelectedIndex==0 && input!=check)
            {
                temp = 3;
            }
            else
            {
                temp = 0;
            }
            code = NewRegCode(14, 2, temp, code);
            // Bits 11-13 get (3 - temp) × 7 / 3: temp 3 gives 0 and temp 0 gives 7, so the two
            // fields switch together.
            code = NewRegCode(11, 3, (3 - temp) * 7 / 3, code);
            RegsList[SerialNum].Text = RegCount(code);
        }
        void Regs_Obuf_Count(int SerialNum)//大电容1修改寄存器
        {
            // SerialNum 39, 45, 51, 57 is channel 1 to 4 via (SerialNum - 33) / 6; fields come
            // from the filter mode, and from IFA and PGA sitting at 0 dB with AGC off.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int RxIndex = (SerialNum - 33) / 6;
            int Num;
            //低功耗模式时
            if (FilterMode[RxIndex].SelectedIndex == 0)
            {
                // Bits 0-2 hold 0 in low-power mode and 4 in high-linearity mode.
                Num = 0;
            }
            else
            {
                Num = 4;
            }
            code = NewRegCode(0, 3, Num, code);

            bool? input = AGC[RxIndex].IsChecked; bool check = true;
            // IFA at 0 dB with AGC off gives bit 22 = 1 with bits 21 and 23 = 0; any other case
            // gives bit 22 = 0 with bits 21 and 23 = 1.
            if (IFAGain[RxIndex].SelectedIndex == 0 && input!=check)
            {
                Num = 1;
            }
            else
            {
                Num = 0;
            }
            code = NewRegCode(22, 1, Num, code);
            code = NewRegCode(23, 1, 1 - Num, code);
            code = NewRegCode(21, 1, 1 - Num, code);
            // Bits 19-20 get 3 - Num: 0 when PGA is at 0 dB with AGC off, otherwise 3.
            if (PGAGain[RxIndex].SelectedIndex==0 && input != check)
            {
                Num = 3;
            }
            else
            {
                Num = 0;
            }
            code = NewRegCode(19, 2, 3 - Num, code);
            RegsList[SerialNum].Text = RegCount(code);
        }
        /// <summary>
        /// Target indices of channels 1 to 4 go into 4-bit fields at bits 20, 16, 12 and 8; with
        /// the default index 9 in every channel those bits read 999900 in hex.
        /// </summary>
        void Reg65_Count()//目标值寄存器
        {
            int index = 65;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            for (int i = 1; i <= 4; i++)
            {
                code = NewRegCode(24 - i * 4, 4, Target[i].SelectedIndex, code);
            }
            RegsList[index].Text = RegCount(code);
        }

        //list导出
        void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes each register's six digits followed by a tab with no line breaks, the same
            // 7-character stride RegsList_Load and Load_SPIList_Click read, so this file can be
            // loaded back.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文本文件|*.txt";//文件类别，只保存txt格式
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)
            {
                FileStream RegsSend = System.IO.File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter Sr = new StreamWriter(RegsSend);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    Sr.Write(RegsList[i].Text + "\t");
                }
                Sr.Flush();
                Sr.Close();
                RegsSend.Close();
            }
        }
        void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文本文件|*.txt";//文件类别，只保存txt格式
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)//当我把文件名和文件类型（就是我上面勾选的保存格式类型）都确定后，请点击保存
            {
                FileStream RegsSend = System.IO.File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter Sr = new StreamWriter(RegsSend);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes the registers as 0x-prefixed values separated by comma and space;
                    // Load_SPIList_Click reads only the tab format.
                    Sr.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }
                Sr.Flush();
                Sr.Close();
                RegsSend.Close();
            }
        }
        void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文本文件|*.txt";//文件类别，只保存txt格式
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)
            {
                FileStream RegsSend = System.IO.File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter Sr = new StreamWriter(RegsSend);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // One line per register, its label and hex value separated by a tab.
                    Sr.Write("Reg" + i + "\t");
                    Sr.WriteLine(RegsList[i].Text);
                }
                Sr.Flush();
                Sr.Close();
                RegsSend.Close();
            }
        }
        void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "文本文件|*.txt";//文件类别，只保存txt格式
            od.RestoreDirectory = true;
            od.CheckPathExists = true;
            if (od.ShowDialog() == true)
            {
                FileStream RegsLoad = System.IO.File.Open(od.FileName, FileMode.Open, FileAccess.Read);
                //建立读取对象
                StreamReader Sr = new StreamReader(RegsLoad);
                // The whole file is read as text; register i comes from characters i × 7 to i × 7
                // + 5, matching the export of Save_SPIList_Click.
                string ReadAll = Sr.ReadToEnd();
                try
                {
                    string P1 = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = ReadAll.Substring(i * (RegBytes+1), RegBytes);
                        // Each record's seventh character is compared with P1; a mismatch, or a
                        // Substring past the end of a short file landing in the catch, reloads the
                        // start-up list from RegsList_Path, so a bad file leaves no partly loaded
                        // list.
                        if (string.Compare(ReadAll.Substring(i * (RegBytes + 1) + RegBytes,1), P1) != 0 && i<NumOfRegs)
                        {
                           RegsList_Load(RegsList_Path); MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    RegsList_Load(RegsList_Path); MessageBox.Show("请调用正确配置");
                }

                Sr.Close();
                RegsLoad.Close();
            }
        }

        //串口通讯
        void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            //检测串口，如果已打开就关闭并切断通讯，再次单击打开。
            if (COM_Bool == true)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                // The selected port name is handed to MainWindow.PortReset before opening; the
                // LEDs below show the resulting state whichever branch ran.
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            if (COM_Bool == true)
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
        void Read_Regs_Click(object sender, RoutedEventArgs e)//读取
        {
            // NumWrong counts bad echoes over the whole read, not per register; above 200 the read
            // stops.
            int NumWrong = 0;
            bool GiveUp = false;
            Mouse.SetCursor(Cursors.Wait);
            //检查返回值读取与预设相同否，不同则重读
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                //更新用于调试的代码，将Send值换成Back值来判定异常
                for (int j = 1; j <= 1; j++)
                {
                    // This body runs exactly once; send and back are single-byte buffers because
                    // each frame byte is written and answered one at a time.
                    byte[] send = new byte[1];
                    byte[] back = new byte[1];
                    string SendCode;//十六进制变成字符串用的
                    string SendNum = "FF";

                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int m = 0; m < 10; m++)
                        {
                            // Bytes 0-6 form the request: each is sent and its echo compared with
                            // DealBackR[m].
                            if (m < 7)
                            {
                                if (DealRead[m] == "XX")
                                {
                                    // Only slots 3 and 5 are placeholders in this range: 3 is sent
                                    // as 07 and 5 as register i in two hex digits, so register 26
                                    // goes out as 1A.
                                    switch (m)
                                    {
                                        case 3:
                                            SendNum = "07";
                                            break;
                                        case 5:
                                            SendNum = i.ToString("X2");
                                            break;
                                    }
                                }
                                else
                                {
                                    SendNum = DealRead[m];
                                }
                                send[0] = Convert.ToByte(SendNum, 16);
                                MainWindow.Port1.Write(send, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(back, 0, 1);
                                }
                                catch
                                {
                                    // A failed read counts as reply 0xE0, which matches no
                                    // expected echo, so a timeout becomes a retry.
                                    back[0] = 0xe0;
                                }
                                SendCode = MainWindow.ToHexString(back).ToString();
                                if (SendCode != DealBackR[m])
                                {
                                    NumWrong++;
                                    if (NumWrong > 200)
                                    {
                                        GiveUp = true;
                                    }
                                    // i-- with break restarts this register's frame at byte 0 once
                                    // the loop's i++ runs; after GiveUp the outer break ends the
                                    // read instead.
                                    i--;
                                    break;
                                }
                                continue;
                            }
                            // Bytes 7-9 send 08 and the reply is data: byte 7 replaces the
                            // register text and bytes 8 and 9 append, giving six hex digits, so
                            // replies 12, 34, 56 give 123456.
                            SendNum = DealRead[m];
                            send[0] = Convert.ToByte(SendNum, 16);
                            MainWindow.Port1.Write(send, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(back, 0, 1);
                            }
                            catch
                            {
                                // A failed data read is not retried; it pushes NumWrong past 200
                                // so the read ends with the error message.
                                NumWrong = 201;
                                GiveUp = true;
                                break;
                            }
                            if (m == 7)
                            {
                                RegsList[i].Text = MainWindow.ToHexString(back).ToString();
                            }
                            else
                            {
                                RegsList[i].Text += MainWindow.ToHexString(back).ToString();
                            }
                        }
                        if (GiveUp)
                        {
                            break;
                        }
                    }
                    if (NumWrong <= 200)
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
        void Send_Regs_Click(object sender, RoutedEventArgs e)//写入
        {
            // Writes all registers, each as a ten-byte DealSend frame whose every byte must be
            // echoed as DealBackS[m]; a bad echo restarts the frame, and more than 200 bad echoes
            // in total abandon the write.
            int NumWrong = 0;
            bool GiveUp = false;
            Mouse.SetCursor(Cursors.Wait);
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                //更新用于调试的代码，将Send值换成Back值来判定异常
                for (int j=1;j<=1;j++)
                {
                    byte[] send = new byte[1];
                    byte[] back = new byte[1];
                    string SendCode="FF";//十六进制变成字符串用的
                    int addr;
                    // i starts at -1 so register 26 is sent once before the pass over 0 to 82,
                    // which sends it again in order.
                    for (int i = -1; i < NumOfRegs; i++)
                    {
                        if (i == -1)
                        {
                            addr = 26;
                        }
                        else
                        {
                            addr = i;
                        }
                        for (int m = 0; m < 10; m++)
                        {
                            if (DealSend[m] == "XX")
                            {
                                switch (m)
                                {
                                    case 5:
                                        SendCode = addr.ToString("X2");
                                        break;
                                    case 6:
                                        // Slots 6-8 take the register text's hex pairs from the
                                        // left, so 123456 is sent as 12, 34, 56; the text needs at
                                        // least six hex digits.
                                        SendCode = RegsList[addr].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        SendCode = RegsList[addr].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        SendCode = RegsList[addr].Text.Substring(4, 2);
                                        break;
                                }
                            }
                            else
                            {
                                SendCode = DealSend[m];
                            }
                            send[0] = Convert.ToByte(SendCode, 16);
                            MainWindow.Port1.Write(send, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(back, 0, 1);
                            }
                            catch
                            {
                                // As in the read loop, a failed read becomes 0xE0, which no
                                // DealBackS entry matches, so it triggers a retry.
                                back[0] = 0xe0;
                            }
                            SendCode = MainWindow.ToHexString(back).ToString();
                            if (SendCode!=DealBackS[m])
                            {
                                NumWrong++;
                                if(NumWrong>200)
                                {
                                    GiveUp = true;
                                }
                                // i-- with break makes the loop's i++ resend the same register;
                                // from i = -1 it goes to -2 and back to -1, so register 26 is
                                // retried too.
                                i--;
                                break;
                            }
                        }
                        if (GiveUp)
                        {
                            break;
                        }
                    }
                    if(NumWrong<=200)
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

        //下列选项是选择之后联动的界面读取修改
        void OutputModeChanged(object sender, SelectionChangedEventArgs e)//路输出模式改变
        {
            // Reg3_Count holds the output mode fields; Reg2_Count is refreshed along with it.
            Reg2_Count();
            Reg3_Count();
        }
        void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)//中心频率改变->判断是否对零中频
        {
            ComboBox source = (ComboBox)sender;
            // The channel number is the last character of the sending control's Name, so
            // CenterFreq3 gives 3.
            int RxIndex = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            #region 存储原本的LOMODE选项值
            int index = LO_Mode[RxIndex].SelectedIndex;
            // LO_Mode_Changed is detached while the items are rebuilt, because Clear leaves no
            // selection and the handler would otherwise run Regs_QT_Count with a SelectedIndex of
            // -1.
            LO_Mode[RxIndex].SelectionChanged -= LO_Mode_Changed;
            LO_Mode[RxIndex].Items.Clear();
            // Zero center frequency labels the two LO_Mode choices as IQ order and any other as
            // high or low LO; the saved index, and so bit 23 of the QT register, stays as it was.
            if (CenterFreq[RxIndex].SelectedIndex == 0)//0中心频率
            {
                LO_Mode[RxIndex].Items.Add("IQ不交换");
                LO_Mode[RxIndex].Items.Add("IQ交换");
            }
            else
            {
                LO_Mode[RxIndex].Items.Add("高本振");
                LO_Mode[RxIndex].Items.Add("低本振");
            }
            LO_Mode[RxIndex].SelectedIndex = index;
            LO_Mode[RxIndex].SelectionChanged += LO_Mode_Changed;
            #endregion
            #region 改变滤波带宽列表
            // BandWidth_Changed is detached while the list is rebuilt and a new default selected;
            // the recomputation below does its work once.
            BandWidth[RxIndex].SelectionChanged -= BandWidth_Changed;
            FilterBW_Reset(RxIndex);
            //以上BandWidth_Changed不会触发
            ISEL_QT_Select(RxIndex);
            Reg4_Count();
            Reg5_Count();
            Regs_QT_Count(RxIndex * 6 + 34);//大电容修改寄存器
            // Reattached only after all registers are consistent with the new bandwidth list.
            BandWidth[RxIndex].SelectionChanged += BandWidth_Changed;
            #endregion
        }
        void BandWidth_Changed(object sender, SelectionChangedEventArgs e)//滤波带宽改变
        {
            ComboBox source = (ComboBox)sender;
            int RxIndex = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            // Recomputes the channel's ISEL, QTune and BW_Index before the registers that read
            // them; Reg4 and Reg5 are both rewritten whichever channel changed.
            ISEL_QT_Select(RxIndex);
            Reg4_Count();
            Reg5_Count();
            Regs_QT_Count(RxIndex * 6 + 34);//大电容修改寄存器
        }
        void ISEL_QT_Select(int i)
        {
            // Looks up ISEL, QTune and BW_Index for channel i from the actual bandwidth,
            // BandWidth_Value[SelectedIndex + Num_Index], times ten, in one of four tables picked
            // by filter mode and by a 0 MHz center. BW_Index is always the table position plus
            // one, and a bandwidth matching no case leaves the previous values.
            if (FilterMode[i].SelectedIndex == 0)//低功耗模式
            {
                if (CenterFreq[i].SelectedIndex == 0)//0中心频率
                {
                    // Example: zero center, low power, ±20 MHz selected at item 8 with Num_Index
                    // 0: 20 × 10 = 200 gives ISEL 4, QTune 10, BW_Index 9.
                    switch ((int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10))
                    {
                        case 4:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 1;
                            break;
                        case 20:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 2;
                            break;
                        case 40:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 3;
                            break;
                        case 50:
                            ISEL[i] = 1;
                            QTune[i] = 3;
                            BW_Index[i] = 4;
                            break;
                        case 80:
                            ISEL[i] = 1;
                            QTune[i] = 3;
                            BW_Index[i] = 5;
                            break;
                        case 100:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 6;
                            break;
                        case 120:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 7;
                            break;
                        case 160:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 8;
                            break;
                        case 200:
                            ISEL[i] = 4;
                            QTune[i] = 10;
                            BW_Index[i] = 9;
                            break;
                        case 250:
                            ISEL[i] = 4;
                            QTune[i] = 7;
                            BW_Index[i] = 10;
                            break;
                        case 300:
                            ISEL[i] = 5;
                            QTune[i] = 6;
                            BW_Index[i] = 11;
                            break;
                        case 400:
                            ISEL[i] = 6;
                            QTune[i] = 2;
                            BW_Index[i] = 12;
                            break;
                    }
                }
                else
                {
                    // Example: center 10 MHz lists ±5 and ±8 MHz with Num_Index 3, so item 1 reads
                    // BandWidth_Value[4] = 8, and case 80 gives ISEL 7, QTune 16, BW_Index 5 in
                    // low power.
                    switch ((int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10))
                    {
                        case 4:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 1;
                            break;
                        case 20:
                            ISEL[i] = 2;
                            QTune[i] = 3;
                            BW_Index[i] = 2;
                            break;
                        case 40:
                            ISEL[i] = 3;
                            QTune[i] = 6;
                            BW_Index[i] = 3;
                            break;
                        case 50:
                            ISEL[i] = 4;
                            QTune[i] = 14;
                            BW_Index[i] = 4;
                            break;
                        case 80:
                            ISEL[i] = 7;
                            QTune[i] = 16;
                            BW_Index[i] = 5;
                            break;
                        case 100:
                            ISEL[i] = 8;
                            QTune[i] = 16;
                            BW_Index[i] = 6;
                            break;
                        case 120:
                            ISEL[i] = 9;
                            QTune[i] = 16;
                            BW_Index[i] = 7;
                            break;
                        case 160:
                            ISEL[i] = 9;
                            QTune[i] = 20;
                            BW_Index[i] = 8;
                            break;
                        case 200:
                            ISEL[i] = 9;
                            QTune[i] = 20;
                            BW_Index[i] = 9;
                            break;
                        case 250:
                            ISEL[i] = 9;
                            QTune[i] = 20;
                            BW_Index[i] = 10;
                            break;
                        case 300:
                            ISEL[i] = 9;
                            QTune[i] = 20;
                            BW_Index[i] = 11;
                            break;
                        case 400:
                            ISEL[i] = 9;
                            QTune[i] = 20;
                            BW_Index[i] = 12;
                            break;
                    }
                }
            }
            else//高线性模式
            {
                // The high-linearity tables match the low-power ones except for some QTune values;
                // zero center ±20 MHz gives QTune 15 here instead of 10.
                if (CenterFreq[i].SelectedIndex == 0)//0中心频率
                {
                    switch ((int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10))
                    {
                        case 4:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 1;
                            break;
                        case 20:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 2;
                            break;
                        case 40:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 3;
                            break;
                        case 50:
                            ISEL[i] = 1;
                            QTune[i] = 3;
                            BW_Index[i] = 4;
                            break;
                        case 80:
                            ISEL[i] = 1;
                            QTune[i] = 3;
                            BW_Index[i] = 5;
                            break;
                        case 100:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 6;
                            break;
                        case 120:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 7;
                            break;
                        case 160:
                            ISEL[i] = 2;
                            QTune[i] = 6;
                            BW_Index[i] = 8;
                            break;
                        case 200:
                            ISEL[i] = 4;
                            QTune[i] = 15;
                            BW_Index[i] = 9;
                            break;
                        case 250:
                            ISEL[i] = 4;
                            QTune[i] = 14;
                            BW_Index[i] = 10;
                            break;
                        case 300:
                            ISEL[i] = 5;
                            QTune[i] = 14;
                            BW_Index[i] = 11;
                            break;
                        case 400:
                            ISEL[i] = 6;
                            QTune[i] = 11;
                            BW_Index[i] = 12;
                            break;
                    }
                }
                else
                {
                    switch ((int)(BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]] * 10))
                    {
                        case 4:
                            ISEL[i] = 1;
                            QTune[i] = 1;
                            BW_Index[i] = 1;
                            break;
                        case 20:
                            ISEL[i] = 2;
                            QTune[i] = 3;
                            BW_Index[i] = 2;
                            break;
                        case 40:
                            ISEL[i] = 3;
                            QTune[i] = 6;
                            BW_Index[i] = 3;
                            break;
                        case 50:
                            ISEL[i] = 4;
                            QTune[i] = 16;
                            BW_Index[i] = 4;
                            break;
                        case 80:
                            ISEL[i] = 7;
                            QTune[i] = 22;
                            BW_Index[i] = 5;
                            break;
                        case 100:
                            ISEL[i] = 8;
                            QTune[i] = 24;
                            BW_Index[i] = 6;
                            break;
                        case 120:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 7;
                            break;
                        case 160:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 8;
                            break;
                        case 200:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 9;
                            break;
                        case 250:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 10;
                            break;
                        case 300:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 11;
                            break;
                        case 400:
                            ISEL[i] = 9;
                            QTune[i] = 24;
                            BW_Index[i] = 12;
                            break;
                    }
                }
            }
        }
        void FilterBW_Reset(int index)//使用作用域外的变量，少用
        {
            // Rebuilds the channel's bandwidth list from its center frequency and sets Num_Index
            // so that item k stands for BandWidth_Value[k + Num_Index].
            BandWidth[index].Items.Clear();
            if (CenterFreq[index].SelectedIndex == 0)//0中心频率
            {
                Num_Index[index] = 0;
                for (int i = 0; i < 12; i++)
                {
                    BandWidth[index].Items.Add("±" + $"{BandWidth_Value[i]}MHz");
                }
                // Zero center lists all twelve bandwidths with Num_Index 0 and selects item 8, ±20
                // MHz.
                BandWidth[index].SelectedIndex = 8;
            }
            else
            {
                int num = -1;
                Num_Index[index] = 0;
                bool Condition = true;
                for (int i = 0; i < 12; i++)
                {
                    // A bandwidth is kept when center minus bandwidth is at least 2 MHz and at
                    // most half the center. Example: center 10 keeps 5 and 8 (10 - 5 = 5, 10 - 8 =
                    // 2) after skipping 0.4, 2 and 4, so Num_Index is 3.
                    if (CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[i] >= 2 && CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[i] <= CenterFreq_Value[CenterFreq[index].SelectedIndex] / 2)
                    {
                        // At 18 MHz the 16 MHz bandwidth also passes the range test (18 - 16 = 2)
                        // and is dropped here, leaving 10 and 12.
                        if (!(CenterFreq_Value[CenterFreq[index].SelectedIndex] == 18 && BandWidth_Value[i] == 16))
                        {
                            BandWidth[index].Items.Add("±" + $"{BandWidth_Value[i]}MHz");
                            num++;
                            Condition = false;
                        }

                    }
                    else
                    {
                        // Num_Index counts only entries skipped before the first kept one, so the
                        // offset holds because the kept bandwidths form one unbroken run of the
                        // table.
                        if (Condition)
                        {
                            Num_Index[index]++;
                        }
                    }
                }
                // num is the last item index: with three or more items the third from last is
                // chosen, otherwise the last. Example: center 15.14 lists 8, 10 and 12, num is 2,
                // and item 0, ±8 MHz, is selected.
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
        void SwitchClick(object sender, RoutedEventArgs e)//通道开关事件
        {
            // Channel and sample clock switches both recompute Reg1 (channel enables) and Reg2
            // (sample clock enable).
            Reg1_Count();
            Reg2_Count();
        }
        void AGCMode(object sender, RoutedEventArgs e)//AGC模式选择事件
        {
            // Rebuilds the channel's RF, IFA and PGA lists for the new AGC state with GainChanged
            // detached, so the empty lists between Clear and the new selection never reach the
            // gain registers; the registers are computed once at the end.
            CheckBox source = (CheckBox)sender;
            int index = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            RFGain[index].SelectionChanged -= GainChanged;
            IFAGain[index].SelectionChanged -= GainChanged; 
            PGAGain[index].SelectionChanged -= GainChanged;
            bool? input = AGC[index].IsChecked;
            bool check = true;
            if (input==check)
            {
                Target[index].Visibility = Visibility.Visible;
                // Under AGC each gain box holds a single automatic item at index 0 and the target
                // box becomes visible.
                RFGain[index].Items.Clear(); RFGain[index].Items.Add("自动调节"); RFGain[index].SelectedIndex = 0;
                IFAGain[index].Items.Clear(); IFAGain[index].Items.Add("自动调节"); IFAGain[index].SelectedIndex = 0;
                PGAGain[index].Items.Clear(); PGAGain[index].Items.Add("自动调节"); PGAGain[index].SelectedIndex = 0;
            }
            else
            {
                Target[index].Visibility = Visibility.Hidden;
                RFGain[index].Items.Clear();
                for (int i = 0; i < 6; i++)
                {
                    RFGain[index].Items.Add($"{i * 4 + 22}dB");
                }
                // Leaving AGC restores the manual lists at the start-up defaults, RF 42 dB, IFA 0
                // dB and PGA 0.0 dB, so earlier manual choices are not kept.
                RFGain[index].SelectedIndex = 5;
                IFAGain[index].Items.Clear();
                for (int i = 0; i < 5; i++)
                {
                    IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                }
                IFAGain[index].SelectedIndex = 0;
                PGAGain[index].Items.Clear();
                for (int i = 0; i < 128; i++)
                {
                    PGAGain[index].Items.Add((i* 0.5).ToString("0.0") + "dB");
                }
                PGAGain[index].SelectedIndex = 0;
            }
            RFGain[index].SelectionChanged += GainChanged;
            IFAGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
            // Regs_Obuf_Count and Regs_QT_Count read the AGC state and the rebuilt gain indices,
            // and Reg6to9_Count rewrites the AGC field.
            ChannelGain(index);
            Reg2_Count();
            Regs_Obuf_Count(index * 6 + 33);
            Regs_QT_Count(index * 6 + 34);
            Reg6to9_Count(index + 5);
        }
        void ChannelGain(int index)//根据通道增益，判断显示值
        {
            // DigGain shows RF + IFA + PGA and AngGain adds OBF on top, all from SelectedIndex
            // rather than item text. Example: RF index 2 (30 dB), IFA 1 (4 dB), PGA 3 (1.5 dB),
            // OBF 2 (2 dB) give 35.5 dB and 37.5 dB.
            bool? input = AGC[index].IsChecked;
            bool check = true;
            if (input == check)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
                return;
            }
            double Gain = RFGain[index].SelectedIndex * 4 + 22;
            Gain += IFAGain[index].SelectedIndex * 4;
            Gain += PGAGain[index].SelectedIndex * 0.5;
            DigGain[index].Text = (Gain.ToString() + "dB");
            Gain += OBFGain[index].SelectedIndex;
            AngGain[index].Text = (Gain.ToString() + "dB");
        }
        void GainChanged(object sender, SelectionChangedEventArgs e)//四级AGC增益
        {
            ComboBox source = (ComboBox)sender;
            // The channel digit comes from the sending box's Name; the summary and that channel's
            // three gain-dependent registers are recomputed.
            int index = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            ChannelGain(index);
            Reg6to9_Count(index + 5);
            Regs_Obuf_Count(index * 6 + 33);//大电容1修改寄存器
            Regs_QT_Count(index * 6 + 34);//大电容修改寄存器
        }
        void CrystalChanged(object sender, SelectionChangedEventArgs e)//修正系统相关数值改变
        {
            // The crystal feeds the sample clock PLL and every channel's LO division, so all of
            // them and the crystal code in register 26 are recomputed.
            SamClock_Count();
            #region 采样钟与选中晶振频率的PLL计算
            //通道本振ch1 & ch2
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            //通道本振ch3 & ch4
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            #endregion
            //修正系统寄存器
            Reg26_Count();//修正系统寄存器
        }
        //输入框处理
        void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text holding any character other than a digit or a dot; several dots
            // can still get through, which the parse handlers report.
            Regex Num_Regex = new Regex("[^0-9.]+");
            e.Handled = Num_Regex.IsMatch(e.Text);
        }
        void LO_Click(object sender, RoutedEventArgs e)
        {
            // Selecting all on mouse capture lets a click replace the whole LO value.
            TextBox source = (TextBox)sender;
            int index = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            LO[index].SelectAll();
        }
        void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox source = (TextBox)sender;
            int RxIndex= Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            // Empty text is ignored, so clearing the box to type a new value leaves the registers
            // as they were.
            if (LO[RxIndex].Text!="")
            {
                try
                {
                    double NUM = Double.Parse(LO[RxIndex].Text);
                    // Values above 1650 MHz reset to the channel default, values from 1100 to 1650
                    // recompute the LO registers, and values below 1100 change nothing, so partial
                    // entries while typing, such as 15 on the way to 1550, raise no message.
                    if(NUM>1650)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        // Setting Text raises TextChanged again, so the restored default is
                        // recomputed by that nested call.
                        LO[RxIndex].Text = DefaultLO[RxIndex - 1].ToString();
                    }
                    if (NUM >= 1100 && NUM <= 1650)
                    {
                        Regs15to22_Count(RxIndex * 2 + 13);
                    }
                }
                catch
                {
                    // Parse failures, such as a second dot, reset the box to the channel default.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[RxIndex].Text = DefaultLO[RxIndex - 1].ToString();
                }
            }
        }
        void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox source = (ComboBox)sender;
            int index = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            // Only Regs_QT_Count reads the LO_Mode index, at bit 23.
            Regs_QT_Count(index * 6 + 34);
        }
        void SamClock_Count()
        {
            // Searches output dividers from 175 down to 8 for a VCO of 2 × SamClock × divider
            // between 2200 and 3250 MHz. The first pass wants VCO / crystal to be a whole number
            // of at most 8191, and the second accepts a fractional ratio. The first match sets the
            // displays and registers 23 and 24. Example: 80 MHz with 25 MHz: 21 gives 3360, above
            // range; 20 gives 3200 and 3200 / 25 = 128.
            if (SamClock.Text != "")
            {
                try
                {
                    string SamClockValue = SamClock.Text;
                    double SamValue = Double.Parse(SamClockValue);
                    double divValue = Crystal_Value[Crystal[0].SelectedIndex];
                    // Sample clocks outside 10 to 190 MHz are skipped without a message, leaving
                    // registers 23 and 24 and the displays as they were.
                    if (SamValue >= 10 && SamValue <= 190)
                    {
                        bool StrongJudge = false;
                        for (int i = 175; i >= 8; i--)
                        {
                            #region Reg23&24
                            double TempRam = SamValue * i * 2;
                            if (TempRam >= 2200 && TempRam <= 3250)
                            {
                                double TempSam = TempRam / divValue;
                                if (TempSam <= Math.Pow(2, 13) - 1 && TempSam - (int)TempSam == 0)
                                {
                                    StrongJudge = true;
                                    SamVCO.Text = TempRam.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    Reg23_24_Count(i, TempSam);
                                    break;
                                }
                            }
                            #endregion
                        }
                        if (!StrongJudge)
                        {
                            for (int i = 175; i >= 8; i--)
                            {
                                #region Reg23&24
                                double TempRam = SamValue * i * 2;
                                if (TempRam >= 2200 && TempRam <= 3250)
                                {
                                    double TempSam = TempRam / divValue;
                                    if (TempSam <= Math.Pow(2, 13) - 1)
                                    {
                                        StrongJudge = true;
                                        SamVCO.Text = TempRam.ToString() + "MHz";
                                        SamOutDIV.Text = i.ToString();
                                        Reg23_24_Count(i, TempSam);
                                        break;
                                    }
                                }
                                #endregion
                            }
                        }
                        // Only when neither pass finds a divider is the user told the clock cannot
                        // be produced.
                        if (!StrongJudge)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }

                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    // Resetting to 80 raises TextChanged, which runs this calculation again with
                    // the default.
                    SamClock.Text = "80";
                }
            }
        }
        void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            // Every keystroke recomputes; intermediate values outside 10 to 190 are passed over by
            // SamClock_Count.
            SamClock_Count();
        }
        void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Drive strength occupies bits 7-10 of register 2.
            Reg2_Count();
        }
        void FilterMode_Changed(object sender, SelectionChangedEventArgs e)//滤波模式改变
        {
            //calculate ISEL[QT]
            ComboBox source = (ComboBox)sender;
            int RxIndex = Convert.ToInt32(source.Name.Substring(source.Name.Length - 1, 1));
            // ISEL_QT_Select must run before Reg4, Reg5 and the QT register read its results;
            // Regs_Obuf_Count reads the mode directly.
            ISEL_QT_Select(RxIndex);
            Regs_Obuf_Count(RxIndex * 6 + 33);//大电容1修改寄存器
            Reg4_Count();
            Reg5_Count();
            Regs_QT_Count(RxIndex * 6 + 34);//大电容修改寄存器
        }
        void TargetChanged(object sender, SelectionChangedEventArgs e)
        {
            // Register 65 holds all four targets, so any channel's change rewrites every target
            // field.
            Reg65_Count();//寄存器运算
        }
        void SPI_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
            // The SPI choice lives in bits 23 and 15 of register 1.
            Reg1_Count();
        }
    }
}
