/*
 * Models the register map of a four-channel receiver chip in a WPF window. It builds an 84-cell
 * register grid, fills it from a default text file, sets default choices on the channel controls,
 * and recomputes register fields whenever a control changes. Each per-register method works the
 * same way. It parses the cell's six hex digits into a 24-element bit array with
 * MainWindow.HexToBin, overwrites only its own fields through NewRegCode, and writes the result
 * back with RegCount, so bits it does not touch keep their loaded value. Control arrays use index
 * 1 to 4 for channels and index 0 for the sampling clock. The grid text can be saved in three
 * formats, reloaded from a file, and written to or read from the chip one byte at a time over
 * MainWindow.Port1, with each echoed byte checked.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3706_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3706_Function : Window
    {
        //定义寄存器数目和字节数
        static private int NumOfRegs = 84;
        /// <summary>
        /// Counts hex characters per register, not bytes. Six characters give 24 bits, so 4 *
        /// RegBytes is the bit-array length used everywhere. A file record is RegBytes characters
        /// plus one separator.
        /// </summary>
        static private int RegBytes = 6;
        /// <summary>
        /// Cells per grid column. With 84 registers this gives six columns of 14.
        /// </summary>
        static private int ListRow = 14;               //寄存器表单列高
        /// <summary>
        /// Default LO per channel, indexed by channel minus one. LO_Changed also restores these
        /// values after invalid input.
        /// </summary>
        static private double[] DefaultLO = new double[] { 1268.75, 1562.5, 1175, 1575.42 };      //定义4个通道默认本振频率
        /// <summary>
        /// The file is read as fixed records: NumOfRegs records of RegBytes characters, each
        /// followed by one separator character.
        /// </summary>
        static private string RegsList_Path = System.AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3706_RegsList.txt";       //寄存器默认路径
        //定义SPI时序
        static private string[] DealSend = new string[] { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Each reply byte to a DealSend position must equal the entry at the same position. Any
        /// mismatch restarts that register from its first byte.
        /// </summary>
        static private string[] DealBackS = new string[] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// The "XX" slots are filled while sending: slot 3 with a fixed value and slot 5 with the
        /// register index. Slots 7 to 9 are sent as listed, and the replies to them become the
        /// register value.
        /// </summary>
        static private string[] DealRead = new string[] { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Read_Regs compares replies only for positions 0 to 6. Positions 7 to 9 carry data and
        /// are never compared, so their "XX" entries are not used.
        /// </summary>
        static private string[] DealBackR = new string[] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Combo indexes map straight onto this array. The default index 4 selects 25 MHz.
        /// </summary>
        static private double[] Crystal_Value = { 10, 16.368, 19.2, 20, 25, 26, 40 };        //时钟源范围，单位MHz
        /// <summary>
        /// Index 0 (0 MHz) selects the real path in ISEL_QT_Select and a 0 flag in Reg4/Reg5. Any
        /// other index is written there as index minus one.
        /// </summary>
        static private double[] CenterFreq_Value = { 0, 4, 6, 8, 10, 12, 14, 16, 18 };       //中心频率范围，单位MHz
        /// <summary>
        /// ISEL_QT_Select switches on each value times ten, cast to int, so 0.2 becomes case 2 and
        /// 40 becomes case 400.
        /// </summary>
        static private double[] BandWidth_Value = { 0.2, 2, 4, 5, 8, 10, 12, 16, 20, 25, 30, 40 };    //信号带宽范围，单位MHz

        /// <summary>
        /// Signature of the events raised to the owning window.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// True only while this window has the port open. Read and write also require Port1.IsOpen
        /// before sending.
        /// </summary>
        private bool COM_Bool = false;      //COM串口开关

        /// <summary>
        /// The text of these read-only boxes is the only register model. Every Count method reads
        /// and rewrites it, and the save and send paths take their data from it.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];        //寄存器显示表单寄存器数目(SPI通讯)
        private Label[] RegsLabel = new Label[NumOfRegs];           //寄存器标签

        /// <summary>
        /// These four arrays are indexed by channel 1 to 4. ISEL_QT_Select and FilterBW_Reset fill
        /// them, and Reg4, Reg5 and Regs_QT_Count consume them.
        /// </summary>
        private int[] ISEL = new int[5];        //平均群时延电路电流选择
        private int[] QTune = new int[5];       //低通滤波器截止频率调整
        private int[] BW_Index = new int[5];    //带宽序数
        /// <summary>
        /// Number of BandWidth_Value entries skipped before the first one listed in a channel's
        /// bandwidth combo. Combo index plus this value gives the BandWidth_Value index.
        /// </summary>
        private int[] Num_Index = new int[5];   //辅助计数

        /// <summary>
        /// Only Switch and Crystal fill slot 0, for the sampling clock. In the other arrays slot 0
        /// stays null and is never used.
        /// </summary>
        private TextBox[] LO = new TextBox[5];
        private CheckBox[] Switch = new CheckBox[5];
        private ComboBox[] Crystal = new ComboBox[5];
        private CheckBox[] AGC = new CheckBox[5];
        private ComboBox[] RFGain = new ComboBox[5];
        private ComboBox[] PGAGain = new ComboBox[5];
        private ComboBox[] OBFGain = new ComboBox[5];
        private TextBox[] AngGain = new TextBox[5];
        private TextBox[] DigGain = new TextBox[5];
        private ComboBox[] CenterFreq = new ComboBox[5];
        private ComboBox[] BandWidth = new ComboBox[5];
        private ComboBox[] OutputMode = new ComboBox[5];
        private ComboBox[] LO_Mode = new ComboBox[5];

        #region 窗口初始化和退出
        /// <summary>
        /// When true, closing makes the owner visible again. RX3706_Select_Click clears it so the
        /// owner stays hidden.
        /// </summary>
        bool OwnerShow = true;
        /// <summary>
        /// The order matters: the grid boxes must exist before RegsList_Load fills them, and
        /// Default_Load computes registers from the loaded text.
        /// </summary>
        public RX3706_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }

        public event myDelegate support_Click;
        /// <summary>
        /// Fills the contact fields on MainWindow and forwards the click, but only when the owner
        /// has subscribed.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例省示例市示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }
        public event myDelegate RX3706_select_click;
        /// <summary>
        /// Forwards the selection, then closes without showing the owner again.
        /// </summary>
        private void RX3706_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3706_select_click != null)
            {
                RX3706_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// Closes the serial port if this window opened it, shows the owner unless OwnerShow was
        /// cleared, and then calls Close.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool == true)
                COM_Bool = MainWindow.PortClose(COM_Bool);
            if (OwnerShow == true)
                this.Owner.Visibility = Visibility.Visible;

            this.Close();
        }
        #endregion
        #region 默认配置加载和控件监听

        //界面控件初始化
        private void Default_Load()
        {
            // Lists every serial port name the system reports.
            COM_ComboBox.Items.Clear();         //清空列表
            string[] str = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < str.Length; i++)
            {
                COM_ComboBox.Items.Add(str[i]);
            }
            // If selecting the first entry throws, a message reports that no serial device was
            // found.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            // Channel slots 1 to 4 get their LO boxes with the default frequencies.
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_RX3; LO[4] = LO_RX4;
            for (int i = 1; i <= 4; i++)
            {
                LO[i].Text = DefaultLO[i - 1].ToString();
            }

            // Index 0 is low LO and index 1 is high LO. Regs_QT_Count writes this index directly
            // into bit 0, so the default sets that bit to 1.
            LO_Mode[1] = LO_Mode_RX1; LO_Mode[2] = LO_Mode_RX2; LO_Mode[3] = LO_Mode_RX3; LO_Mode[4] = LO_Mode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("低本振");
                LO_Mode[i].Items.Add("高本振");
                LO_Mode[i].SelectedIndex = 1;
            }
            // Default sampling clock in MHz. SamClock_Count also falls back to "80" when parsing
            // fails.
            SamClock.Text = "80";

            // Slot 0 holds the sampling-clock switch and crystal, next to the four channel ones.
            Switch[0] = SamClock_Switch; Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_RX3; Switch[4] = Switch_RX4;
            Crystal[0] = Crystal_Sam0; Crystal[1] = Crystal_RX1; Crystal[2] = Crystal_RX2; Crystal[3] = Crystal_RX3; Crystal[4] = Crystal_RX4;
            for (int i = 0; i <= 4; i++)
            {
                Crystal[i].Items.Clear();
                // Seven entries in the same order as Crystal_Value. Index 4 shows 25MHz.
                for (int j = 0; j < 7; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 4;
            }

            AGC[1] = AGCSwitch_RX1; AGC[2] = AGCSwitch_RX2; AGC[3] = AGCSwitch_RX3; AGC[4] = AGCSwitch_RX4;
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2; AngGain[3] = AngGain_RX3; AngGain[4] = AngGain_RX4;
            DigGain[1] = DigGain_RX1; DigGain[2] = DigGain_RX2; DigGain[3] = DigGain_RX3; DigGain[4] = DigGain_RX4;
            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2; RFGain[3] = RFGain_RX3; RFGain[4] = RFGain_RX4;
            // Items run from 22 to 42 dB in steps of 4 (index 5 is 42 dB). ChannelGain rebuilds
            // the dB value from the index with the same formula, so the two must agree.
            for (int i = 1; i <= 4; i++)
            {
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                {
                    RFGain[i].Items.Add(j * 4 + 22 + "dB");
                }
                RFGain[i].SelectedIndex = 5;
            }

            PGAGain[1] = PGAGain_RX1; PGAGain[2] = PGAGain_RX2; PGAGain[3] = PGAGain_RX3; PGAGain[4] = PGAGain_RX4;
            // 128 entries from 0.0 to 63.5 dB in 0.5 dB steps. The index fits the 7-bit field
            // written by Reg6to9_Count.
            for (int i = 1; i <= 4; i++)
            {
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                {
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }

            OBFGain[1] = OBFGain_RX1; OBFGain[2] = OBFGain_RX2; OBFGain[3] = OBFGain_RX3; OBFGain[4] = OBFGain_RX4;
            // Five entries from 0 to 8 dB in steps of 2. The index goes into a 3-bit field.
            for (int i = 1; i <= 4; i++)
            {
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 5; j++)
                {
                    OBFGain[i].Items.Add(j * 2 + "dB");
                }
                OBFGain[i].SelectedIndex = 0;
            }

            CenterFreq[1] = CenterFreq1; CenterFreq[2] = CenterFreq2; CenterFreq[3] = CenterFreq3; CenterFreq[4] = CenterFreq4;
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < 9; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 0;
            }

            // FilterBW_Reset reads CenterFreq[i].SelectedIndex, so it has to run after the
            // center-frequency combos are filled and selected.
            BandWidth[1] = BandWidth1; BandWidth[2] = BandWidth2; BandWidth[3] = BandWidth3; BandWidth[4] = BandWidth4;
            for (int i = 1; i <= 4; i++)
                FilterBW_Reset(i);

            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2; OutputMode[3] = OutputMode_RX3; OutputMode[4] = OutputMode_RX4;
            // The index 0 to 3 is written into a 2-bit field of Reg3. Indexes 2 and 3 also set bit
            // 7 of Reg2.
            for (int i = 1; i <= 4; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("关断输出(高阻)");
                OutputMode[i].Items.Add("模拟输出");
                OutputMode[i].Items.Add("2Bit数字输出");
                OutputMode[i].Items.Add("4Bit数字输出");
                OutputMode[i].SelectedIndex = 3;
            }

            // Needs the bandwidth lists and Num_Index from FilterBW_Reset to pick ISEL, QTune and
            // BW_Index.
            for (int i = 1; i <= 4; i++)
                ISEL_QT_Select(i);

            // Sixteen entries shown as 4-digit binary. The index goes into the 4-bit field at bits
            // 3 to 6 of Reg2.
            SamClockDrive.Items.Clear();
            for (int i = 0; i < 16; i++)
            {
                SamClockDrive.Items.Add(Convert.ToString(i, 2).PadLeft(4, '0'));
            }
            SamClockDrive.SelectedIndex = 0;

            // Handlers are attached only after every default is set, so filling the lists fires no
            // recomputes. Regs_Count then computes all registers once, and ChannelGain fills the
            // gain boxes.
            EventsAdd();
            Regs_Count();
            for (int i = 1; i <= 4; i++)
            {
                ChannelGain(i);
            }
            ControlsBinding();

            Tooltips();
        }

        //工具提示
        private void Tooltips()
        {
            //定义所有工具提示
            for (int i = 1; i <= 4; i++)
                LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            // The 10 to 190 MHz range matches the check in SamClock_Count. The LO tip's upper
            // limit matches the 1650 check in LO_Changed.
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
        }
        //监听控件
        private void EventsAdd()
        {
            // Several controls share one handler and recover the channel from the last character
            // of the control's Name. Each named control must therefore end in its channel digit 1
            // to 4.
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].SelectionChanged += CenterFreq_Changed;
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BandWidth[i].SelectionChanged += BandWidth_Changed;
                Switch[i].Click += SwitchClick;
                AGC[i].Click += AGCMode;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                OBFGain[i].SelectionChanged += GainChanged;
                Crystal[i].SelectionChanged += CrystalChanged;
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                LO_Mode[i].SelectionChanged += LO_Mode_Changed;
            }

            // Sampling-clock controls in slot 0. SwitchClick recomputes Reg2, which holds the
            // sampling-clock enable bit.
            int cha = 0;
            Switch[cha].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;

            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClockDrive.SelectionChanged += SamClockDrive_Changed;
        }
        //控件绑定
        private void ControlsBinding()
        {
            // A channel's controls are enabled only while its Switch is checked. LO_Mode is not
            // bound and stays enabled.
            for (int i = 1; i <= 4; i++)
            {
                Binding Bind_Channel_Switch = new Binding();
                Bind_Channel_Switch.Source = Switch[i];
                Bind_Channel_Switch.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                Crystal[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                CenterFreq[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                BandWidth[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                OutputMode[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                OBFGain[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                AGC[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                AngGain[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                DigGain[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                RFGain[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
                PGAGain[i].SetBinding(IsEnabledProperty, Bind_Channel_Switch);
            }
            // Every channel crystal combo follows Crystal[0]'s SelectedIndex, so the one choice in
            // slot 0 sets all channels.
            for (int i = 1; i <= 4; i++)
            {
                Binding Bind_Crystal_Index = new Binding();
                Bind_Crystal_Index.Source = Crystal[0];
                Bind_Crystal_Index.Path = new PropertyPath("SelectedIndex");
                Crystal[i].SetBinding(ComboBox.SelectedIndexProperty, Bind_Crystal_Index);
            }

            // The *_Live boxes mirror grid cells so a register can be shown beside the controls
            // that set it. Only the registers bound below have such mirrors.
            Binding Bind_REG1 = new Binding();
            Bind_REG1.Source = RegsList[1];
            Bind_REG1.Path = new PropertyPath("Text");
            Reg1_Live.SetBinding(TextBox.TextProperty, Bind_REG1);
            Reg1_Live_2.SetBinding(TextBox.TextProperty, Bind_REG1);
            Reg1_Live_3.SetBinding(TextBox.TextProperty, Bind_REG1);
            Reg1_Live_4.SetBinding(TextBox.TextProperty, Bind_REG1);

            Binding Bind_REG2 = new Binding();
            Bind_REG2.Source = RegsList[2];
            Bind_REG2.Path = new PropertyPath("Text");
            Reg2_Live.SetBinding(TextBox.TextProperty, Bind_REG2);

            Binding Bind_REG3 = new Binding();
            Bind_REG3.Source = RegsList[3];
            Bind_REG3.Path = new PropertyPath("Text");
            Reg3_Live.SetBinding(TextBox.TextProperty, Bind_REG3);
            Reg3_Live_2.SetBinding(TextBox.TextProperty, Bind_REG3);
            Reg3_Live_3.SetBinding(TextBox.TextProperty, Bind_REG3);
            Reg3_Live_4.SetBinding(TextBox.TextProperty, Bind_REG3);

            Binding Bind_REG4 = new Binding();
            Bind_REG4.Source = RegsList[4];
            Bind_REG4.Path = new PropertyPath("Text");
            Reg4_Live.SetBinding(TextBox.TextProperty, Bind_REG4);
            Reg4_Live_2.SetBinding(TextBox.TextProperty, Bind_REG4);

            Binding Bind_REG5 = new Binding();
            Bind_REG5.Source = RegsList[5];
            Bind_REG5.Path = new PropertyPath("Text");
            Reg5_Live.SetBinding(TextBox.TextProperty, Bind_REG5);
            Reg5_Live_2.SetBinding(TextBox.TextProperty, Bind_REG5);

            Binding Bind_REG6 = new Binding();
            Bind_REG6.Source = RegsList[6];
            Bind_REG6.Path = new PropertyPath("Text");
            Reg6_Live.SetBinding(TextBox.TextProperty, Bind_REG6);

            Binding Bind_REG7 = new Binding();
            Bind_REG7.Source = RegsList[7];
            Bind_REG7.Path = new PropertyPath("Text");
            Reg7_Live.SetBinding(TextBox.TextProperty, Bind_REG7);

            Binding Bind_REG8 = new Binding();
            Bind_REG8.Source = RegsList[8];
            Bind_REG8.Path = new PropertyPath("Text");
            Reg8_Live.SetBinding(TextBox.TextProperty, Bind_REG8);

            Binding Bind_REG9 = new Binding();
            Bind_REG9.Source = RegsList[9];
            Bind_REG9.Path = new PropertyPath("Text");
            Reg9_Live.SetBinding(TextBox.TextProperty, Bind_REG9);

            Binding Bind_REG15 = new Binding();
            Bind_REG15.Source = RegsList[15];
            Bind_REG15.Path = new PropertyPath("Text");
            Reg15_Live.SetBinding(TextBox.TextProperty, Bind_REG15);

            Binding Bind_REG16 = new Binding();
            Bind_REG16.Source = RegsList[16];
            Bind_REG16.Path = new PropertyPath("Text");
            Reg16_Live.SetBinding(TextBox.TextProperty, Bind_REG16);

            Binding Bind_REG17 = new Binding();
            Bind_REG17.Source = RegsList[17];
            Bind_REG17.Path = new PropertyPath("Text");
            Reg17_Live.SetBinding(TextBox.TextProperty, Bind_REG17);

            Binding Bind_REG18 = new Binding();
            Bind_REG18.Source = RegsList[18];
            Bind_REG18.Path = new PropertyPath("Text");
            Reg18_Live.SetBinding(TextBox.TextProperty, Bind_REG18);

            Binding Bind_REG19 = new Binding();
            Bind_REG19.Source = RegsList[19];
            Bind_REG19.Path = new PropertyPath("Text");
            Reg19_Live.SetBinding(TextBox.TextProperty, Bind_REG19);

            Binding Bind_REG20 = new Binding();
            Bind_REG20.Source = RegsList[20];
            Bind_REG20.Path = new PropertyPath("Text");
            Reg20_Live.SetBinding(TextBox.TextProperty, Bind_REG20);

            Binding Bind_REG21 = new Binding();
            Bind_REG21.Source = RegsList[21];
            Bind_REG21.Path = new PropertyPath("Text");
            Reg21_Live.SetBinding(TextBox.TextProperty, Bind_REG21);

            Binding Bind_REG22 = new Binding();
            Bind_REG22.Source = RegsList[22];
            Bind_REG22.Path = new PropertyPath("Text");
            Reg22_Live.SetBinding(TextBox.TextProperty, Bind_REG22);

            Binding Bind_REG23 = new Binding();
            Bind_REG23.Source = RegsList[23];
            Bind_REG23.Path = new PropertyPath("Text");
            Reg23_Live.SetBinding(TextBox.TextProperty, Bind_REG23);

            Binding Bind_REG24 = new Binding();
            Bind_REG24.Source = RegsList[24];
            Bind_REG24.Path = new PropertyPath("Text");
            Reg24_Live.SetBinding(TextBox.TextProperty, Bind_REG24);

            Binding Bind_REG41 = new Binding();
            Bind_REG41.Source = RegsList[41];
            Bind_REG41.Path = new PropertyPath("Text");
            Reg41_Live.SetBinding(TextBox.TextProperty, Bind_REG41);

            Binding Bind_REG49 = new Binding();
            Bind_REG49.Source = RegsList[49];
            Bind_REG49.Path = new PropertyPath("Text");
            Reg49_Live.SetBinding(TextBox.TextProperty, Bind_REG49);

            Binding Bind_REG57 = new Binding();
            Bind_REG57.Source = RegsList[57];
            Bind_REG57.Path = new PropertyPath("Text");
            Reg57_Live.SetBinding(TextBox.TextProperty, Bind_REG57);

            Binding Bind_REG65 = new Binding();
            Bind_REG65.Source = RegsList[65];
            Bind_REG65.Path = new PropertyPath("Text");
            Reg65_Live.SetBinding(TextBox.TextProperty, Bind_REG65);
        }
        #endregion
        #region 寄存器表单布局、读取和计算
        //创建寄存器显示表单
        private void RegsList_Layout(int row)
        {
            // Labels go first, then boxes, in columns of `row` cells with a 30 px vertical and 120
            // px horizontal pitch. For example, k = 15 with row 14 lands in column 1, row 1: top
            // 44, left 120.
            int i = 0;
            int k = 0;
            while ((k < NumOfRegs))
            {
                int j = 0;
                while ((j < row))
                {
                    // Stops inside a column when the count runs out, for the case where NumOfRegs
                    // is not a multiple of row.
                    if ((k >= NumOfRegs))
                    {
                        break;
                    }

                    RegsLabel[k] = new Label();
                    string str = ("Reg" + k);
                    RegsLabel[k].Content = str;
                    RegsLabel[k].FontFamily = new FontFamily("Microsoft YaHei");
                    this.RegsCanvas.Children.Add(this.RegsLabel[k]);
                    Canvas.SetTop(this.RegsLabel[k], ((j * 30) + 14));
                    Canvas.SetLeft(this.RegsLabel[k], (i * 120));
                    j = (j + 1);
                    k = (k + 1);
                }
                i = (i + 1);
            }

            int num = 0;
            int n = 0;
            while ((n < NumOfRegs))
            {
                int num4 = 0;
                while ((num4 < row))
                {
                    if ((n >= NumOfRegs))
                    {
                        break;
                    }

                    // Boxes sit 48 px to the right of their labels and 2 px lower. Their initial
                    // index text is overwritten by RegsList_Load.
                    RegsList[n] = new TextBox();
                    RegsList[n].Width = 64;
                    RegsList[n].Height = 21;
                    RegsList[n].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[n].IsReadOnly = true;
                    RegsList[n].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[n].HorizontalContentAlignment = HorizontalAlignment.Center;
                    RegsList[n].Text = n.ToString("G");
                    RegsList[n].Cursor = Cursors.Arrow;
                    this.RegsCanvas.Children.Add(this.RegsList[n]);
                    Canvas.SetTop(this.RegsList[n], ((num4 * 30) + 16));
                    Canvas.SetLeft(this.RegsList[n], ((num * 120) + 48));
                    num4 = (num4 + 1);
                    n = (n + 1);
                }
                num = (num + 1);
            }
        }
        //数据加载进寄存器表单
        private void RegsList_Load(string Path)
        {
            // OpenOrCreate creates an empty file if none exists. In that case the buffer stays
            // zero-filled and each box receives six NUL characters.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] arrline = new byte[NumOfRegs * (RegBytes + 1)];         //(RegBytes+1)字节数*拆分数(换行)

            // Only one Read call is made. If the file is shorter than 84 records of 7 bytes, the
            // bytes past its end stay zero.
            fs.Read(arrline, 0, arrline.Length);

            for (int i = 0; i < NumOfRegs; i++)
            {
                // Record i starts at byte i * 7, and only its six characters are taken, not the
                // separator. For example, Reg3 is bytes 21 to 26.
                string comp = Encoding.UTF8.GetString(arrline, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = comp;
            }
            fs.Close();
            fs.Dispose();
        }
        //寄存器通用计算特征值
        private string RegCount(int[] code)
        {
            // code[0] is the most significant bit, so bit i sits at code[23 - i] and adds code[23
            // - i] * 2^i. NewRegCode can place a multi-bit value in one element; its weight
            // 2^start still gives the right number as long as the value fits its width. The sum is
            // formatted as six uppercase hex digits.
            double decnum = 0;
            for (int i = 0; i < 4 * RegBytes; ++i)
                decnum += Math.Pow(2, i) * code[4 * RegBytes - 1 - i];

            return ((int)decnum).ToString("X6");
        }
        //从寄存器加载文件中读取指定寄存器
        private string RegsList_Search(string Path, int num)
        {
            // Uses the same record layout as RegsList_Load but returns only the six characters of
            // record num.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] arrline = new byte[NumOfRegs * (RegBytes + 1)];         //(RegBytes+1)字节数*拆分数(换行)

            fs.Read(arrline, 0, arrline.Length);

            string reg = Encoding.UTF8.GetString(arrline, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();

            return reg;
        }
        //寄存器值二进制替换
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears the width bits starting at bit strat. It then stores the whole value in the
            // element for bit strat, and RegCount weights that element by 2^strat. For example,
            // (3, 4, 5) adds 5 * 8 = 40, which sets bits 3 and 5. A value of 2^width or more
            // carries into higher fields. The passed array is modified and returned.
            for (int j = strat; j < strat + width; j++)
                code[4 * RegBytes - 1 - j] = 0;

            code[4 * RegBytes - 1 - strat] = value;

            return code;
        }
        #region 具体寄存器计算
        //更新寄存器1
        private void Reg1_Count()
        {
            // Bit 21 is always set. Bits 20 down to 17 hold the enable switches of channels 1 to
            // 4, so channel 1 is bit 20 and channel 4 is bit 17.
            int num = 1;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            code = NewRegCode(21, 1, 1, code);
            for (int i = 1; i <= 4; i++)
            {
                int value;
                if (Switch[i].IsChecked == true) value = 1;
                else value = 0;
                code = NewRegCode(21 - i, 1, value, code);
            }

            RegsList[1].Text = RegCount(code);
        }
        //更新寄存器2
        private void Reg2_Count()
        {
            // Bit 8 follows the sampling-clock switch. Bit 7 is set when any channel uses a
            // digital output mode or AGC; the loop stops at the first match. Bits 3 to 6 take the
            // drive index.
            int num = 2;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            int value;
            if (Switch[0].IsChecked == true)
                value = 1;
            else value = 0;
            code = NewRegCode(8, 1, value, code);  //SamClockBuffEN

            bool DacEnabled = false;
            for (int i = 1; i <= 4; i++)
            {
                if (OutputMode[i].SelectedIndex >= 2) { DacEnabled = true; break; }
                if (AGC[i].IsChecked == true) { DacEnabled = true; break; }
            }
            if (DacEnabled == true) value = 1;
            else value = 0;
            code = NewRegCode(7, 1, value, code);  //SamClockLVPECLEN
            code = NewRegCode(3, 4, SamClockDrive.SelectedIndex, code);

            RegsList[2].Text = RegCount(code);
        }
        //更新寄存器3
        private void Reg3_Count()
        {
            // Channel i's output mode goes into two bits starting at 27 - 5i. That gives bits
            // 22-23 for channel 1, 17-18 for 2, 12-13 for 3 and 7-8 for 4.
            int num = 3;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            int value;

            for (int i = 1; i <= 4; i++)
            {
                value = OutputMode[i].SelectedIndex;
                code = NewRegCode(27 - i * 5, 2, value, code);
            }

            RegsList[3].Text = RegCount(code);
        }
        //更新寄存器4
        private void Reg4_Count()
        {
            // Packs channels 1 and 2. For i = 1 the fields are a center-frequency flag at bit 23,
            // index minus one at bits 20-22, BW_Index at 16-19 and ISEL at 12-15. For i = 2 the
            // same fields sit 12 bits lower.
            int num = 4;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            int value;
            int n = 1;
            for (int i = 1; i <= 2; i++)
            {
                if (CenterFreq[n].SelectedIndex == 0)
                {
                    value = 0;
                }
                else
                {
                    value = 1;
                }
                code = NewRegCode(35 - 12 * i, 1, value, code);

                // When the center index is 0, value is still 0 from the flag step, so the 3-bit
                // field is written as 0.
                if (CenterFreq[n].SelectedIndex >= 1)
                    value = CenterFreq[n].SelectedIndex - 1;
                code = NewRegCode(32 - 12 * i, 3, value, code);

                value = BW_Index[n];  //BW选择
                code = NewRegCode(28 - 12 * i, 4, value, code);

                value = ISEL[n];  //ISEL平均群时延电流选择
                code = NewRegCode(24 - 12 * i, 4, value, code);
                n += 1;
            }

            RegsList[4].Text = RegCount(code);
        }
        //更新寄存器5
        private void Reg5_Count()
        {
            // Same layout as Reg4_Count, but for channels 3 and 4.
            int num = 5;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            int value;
            int n = 3;
            for (int i = 1; i <= 2; i++)
            {
                if (CenterFreq[n].SelectedIndex == 0)
                {
                    value = 0;    //模拟LO
                }
                else
                {
                    value = 1;    //复数LO
                }
                code = NewRegCode(35 - 12 * i, 1, value, code);

                if (CenterFreq[n].SelectedIndex >= 1)
                    value = CenterFreq[n].SelectedIndex - 1;
                code = NewRegCode(32 - 12 * i, 3, value, code);

                value = BW_Index[n];  //BW选择
                code = NewRegCode(28 - 12 * i, 4, value, code);

                value = ISEL[n];  //ISEL平均群时延电流选择
                code = NewRegCode(24 - 12 * i, 4, value, code);
                n += 1;
            }

            RegsList[5].Text = RegCount(code);
        }
        //更新寄存器6~9
        private void Reg6to9_Count(int SerialNum)
        {
            // Registers 6 to 9 belong to channels 1 to 4 (SerialNum - 5). Fields are OBF gain at
            // bits 15-17, AGC at bits 10-11 (both bits set or both clear), RF gain at 7-9 and PGA
            // gain at 0-6. With AGC on, the RF and PGA combos hold one item, so 0 is written.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);

            int value;
            int n = SerialNum - 5;

            value = OBFGain[n].SelectedIndex;
            code = NewRegCode(15, 3, value, code);
            if (AGC[n].IsChecked == true) value = 3;
            else value = 0;
            code = NewRegCode(10, 2, value, code);

            value = RFGain[n].SelectedIndex;
            code = NewRegCode(7, 3, value, code);

            value = PGAGain[n].SelectedIndex;
            code = NewRegCode(0, 7, value, code);

            RegsList[SerialNum].Text = RegCount(code);
        }
        //更新寄存器15~22
        private void Regs15to22_Count(int SerialNum)
        {
            // SerialNum 15, 17, 19 and 21 map to channels 1 to 4 through (SerialNum - 13) / 2.
            // Non-numeric LO text returns before either register changes.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int n = (SerialNum - 13) / 2;
            double LOValue;
            if (!double.TryParse(LO[n].Text, out LOValue)) return;
            // The ratio 2 * LO / crystal is split: the integer part goes into bits 0-11 of this
            // register with bit 12 cleared. The fraction, scaled by 2^22 - 3 and rounded, fills
            // bits 0-21 of the next register. For example, LO 1268.75 with a 25 MHz crystal gives
            // 101.5, so the integer is 101 and the fraction field is 2097151.
            double NCO_VCO = LOValue * 2 / Crystal_Value[Crystal[n].SelectedIndex];
            int value = (int)NCO_VCO;
            int Divider = (int)((NCO_VCO - value) * (Math.Pow(2, 22) - 3) + 0.5);
            int specval = value;

            code = NewRegCode(0, 12, specval, code);    //NCO整数
            code = NewRegCode(12, 1, 0, code);    //NCO_VCO_Frac·B整数分频复位

            RegsList[SerialNum].Text = RegCount(code);

            code = MainWindow.HexToBin(RegsList[SerialNum + 1].Text, 4 * RegBytes);
            specval = Divider;
            code = NewRegCode(0, 22, specval, code); //NCO_VCO_A FracN_Divider

            RegsList[SerialNum + 1].Text = RegCount(code);
        }
        //更新寄存器23~24
        private void Reg23_24_Count(int DIV, double FDR)
        {
            // The output divider goes into bits 15-22 of Reg23, and the integer part of the
            // VCO-to-crystal ratio into bits 0-11 with bit 12 cleared. Reg24 bits 0-21 hold the
            // fraction, scaled by 2^22 - 3 as for the LO registers. With the defaults of 80 MHz
            // and 25 MHz, SamClock_Count passes 20 and 128, so the fraction is 0.
            int num = 23;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            int value = DIV;
            code = NewRegCode(15, 8, value, code);  //INT_CLK_DIV主输出
            int IntFDR = (int)FDR;                  //DAC时钟整数
            value = IntFDR;
            code = NewRegCode(0, 12, value, code);  //DAC时钟整数分频器
            code = NewRegCode(12, 1, 0, code);    //INT_VCO整数分频复位

            RegsList[23].Text = RegCount(code);

            num = 24;
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            value = (int)((FDR - IntFDR) * (Math.Pow(2, 22) - 3) + 0.5);  //DAC时钟小数
            code = NewRegCode(0, 22, value, code);  //DAC时钟小数分频器

            RegsList[24].Text = RegCount(code);
        }
        //更新寄存器26
        private void Reg26_Count()
        {
            // Bits 9 to 12 are always set to all ones, whatever was loaded.
            int num = 26;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            code = NewRegCode(9, 4, 15, code);

            RegsList[num].Text = RegCount(code);
        }
        //更新寄存器41~65
        private void Regs_QT_Count(int SerialNum)
        {
            // SerialNum 41, 49, 57 and 65 map to channels 1 to 4 through (SerialNum - 33) / 8. The
            // handlers call it with index * 8 + 33. QTune fills bits 5-9 and the LO mode fills bit
            // 0.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int n = (SerialNum - 33) / 8;
            int value = QTune[n];
            code = NewRegCode(5, 5, value, code);  //QTune低通滤波器截止频率调整

            value = LO_Mode[n].SelectedIndex;  //低本振、高本振
            code = NewRegCode(0, 1, value, code);

            RegsList[SerialNum].Text = RegCount(code);
        }
        //更新寄存器71
        private void Reg71_Count()
        {
            // Bits 16 to 19 are always set to all ones.
            int num = 71;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[num].Text, 4 * RegBytes);
            code = NewRegCode(16, 4, 15, code);

            RegsList[num].Text = RegCount(code);
        }
        /// <summary>
        /// Recomputes every derived register from the current controls. SamClock_Count is the step
        /// that fills Reg23 and Reg24.
        /// </summary>
        private void Regs_Count()
        {
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg6to9_Count(6);
            Reg6to9_Count(7);
            Reg6to9_Count(8);
            Reg6to9_Count(9);
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            Reg26_Count();
            SamClock_Count();
            Regs_QT_Count(41);
            Regs_QT_Count(49);
            Regs_QT_Count(57);
            Regs_QT_Count(65);
            Reg71_Count();
        }
        #endregion
        #endregion
        #region 文件序列处理
        //保存序列到本地
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {

            // Writes each register's six characters followed by a tab, with no line breaks. This
            // is the same 7-character record layout that Load_SPIList and RegsList_Load read.
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "文本文件|*.txt";
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;

            if (true == sfd.ShowDialog())
            {
                FileStream fs = File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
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
        /// <summary>
        /// Writes one line per register: its index and then its three byte pairs, each with a 0x
        /// prefix and a comma. Every cell must hold at least six characters for the Substring
        /// calls.
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "文本文件|*.txt";
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;

            if (true == sfd.ShowDialog())
            {
                FileStream fs = File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + (i).ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        /// <summary>
        /// Writes one "RegN", tab, value line per register, for reading rather than reloading.
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "文本文件|*.txt";
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;

            if (true == sfd.ShowDialog())
            {
                FileStream fs = File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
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
        //导入序列
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Reads the whole file and takes record i from offset i * 7. Its separator must match
            // cmp. On a mismatch, or if Substring runs past the end, all cells are reloaded from
            // the default file, because cells before the failure were already overwritten.
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "文本文件|*.txt";
            ofd.RestoreDirectory = true;
            ofd.CheckPathExists = true;

            if (true == ofd.ShowDialog())
            {
                FileStream fs = File.Open(ofd.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string str = sr.ReadToEnd();
                try
                {
                    string cmp = ("\t" + '\0'); //代表TAB
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = str.Substring(i * (RegBytes + 1), RegBytes * 1);
                        if ((string.Compare(str.Substring(i * (RegBytes + 1) + RegBytes, 1), cmp) != 0) && (i < NumOfRegs))
                        {
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }

                sr.Close();
                fs.Close();
            }
        }

        #endregion
        #region SPI通讯
        //打开/关闭端口
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Resets the port to the selected name before opening it. The LEDs show the resulting
            // state, not the attempted one.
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
        //读取芯片内部寄存器
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Runs on the UI thread, so the window does not respond until all 84 registers finish
            // or the retry limit stops the loop.
            Mouse.SetCursor(Cursors.Wait);

            int timeout = 0;
            bool ErrorBreak_bool = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen)
            {
                {
                    int Value = 1;
                    byte[] b = new byte[1];
                    byte[] c = new byte[1];
                    string data;        //调试气泡查看的数据
                    string STR = "FF";    //默认为发送操作芯片状态指示符 
                    // Each register gets a full 10-byte exchange. On any bad reply, i-- and break
                    // restart the same register at byte 0.
                    for (int i = 0; i < NumOfRegs; i++)   //重复发送命令序列
                    {
                        for (int j = 0; j < 10; j++)   //送入10个Byte
                        {
                            if (j < 7)   //改变设备地址指示符
                            {
                                // Only positions 3 and 5 are "XX" among the first seven, so the
                                // switch fills just those two.
                                if (DealRead[j] == "XX")
                                    switch (j)
                                    {
                                        case 3: STR = "07"; break;
                                        case 5: STR = i.ToString("X2"); break;
                                        default: break;
                                    }
                                else STR = DealRead[j];

                                b[0] = Convert.ToByte(STR, 16);
                                MainWindow.Port1.Write(b, 0, Value);
                                try
                                {
                                    MainWindow.Port1.Read(c, 0, Value);
                                }
                                catch
                                {
                                    // A failed read substitutes a fixed byte, and the comparison
                                    // below then decides whether to retry.
                                    c[0] = 224;
                                }
                                data = MainWindow.ToHexString(c);

                                if (data != DealBackR[j])
                                {
                                    timeout++;
                                    // timeout counts mismatches over the whole read, not per
                                    // register. Once it passes 200, the outer loop stops and the
                                    // result message reports an error.
                                    if (timeout > 200) ErrorBreak_bool = true;
                                    i--;
                                    break;
                                }
                            }
                            else
                            {
                                STR = DealRead[j];

                                b[0] = Convert.ToByte(STR, 16);
                                MainWindow.Port1.Write(b, 0, Value);
                                try
                                {
                                    MainWindow.Port1.Read(c, 0, Value);
                                }
                                catch
                                {
                                    timeout++;
                                    if (timeout > 200) ErrorBreak_bool = true;
                                    i--;
                                    break;
                                }
                                data = MainWindow.ToHexString(c);

                                // The reply to position 7 replaces the cell text, and the replies
                                // to 8 and 9 are appended, so the cell holds the three returned
                                // bytes in order.
                                if (j == 7)
                                    RegsList[i].Text = data;  //显示从机芯片内部寄存器
                                else
                                    RegsList[i].Text += data;
                            }
                        }

                        if (ErrorBreak_bool) break;
                    }

                    if (timeout <= 200)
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
        //向芯片内部寄存器写数据
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Same retry scheme as Read_Regs, except every one of the 10 replies is compared
            // against DealBackS.
            Mouse.SetCursor(Cursors.Wait);

            int timeout = 0;
            bool ErrorBreak_bool = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen)
            {
                {
                    int Value = 1;
                    byte[] b = new byte[1];
                    byte[] c = new byte[1];
                    string STR = "FF";    //默认为发送操作芯片状态指示符 
                    for (int i = 0; i < NumOfRegs; i++)   //重复发送命令序列
                    {
                        for (int j = 0; j < 10; j++)   //送入10个Byte
                        {
                            if (DealSend[j] == "XX")
                                switch (j)
                                {
                                    // Positions 5 to 8 carry the register index and the cell's
                                    // three hex pairs. Convert.ToByte parses each pair as hex, so
                                    // the cell must hold six hex digits.
                                    case 5: STR = i.ToString("X2"); break;
                                    case 6: STR = RegsList[i].Text.Substring(0, 2); break;
                                    case 7: STR = RegsList[i].Text.Substring(2, 2); break;
                                    case 8: STR = RegsList[i].Text.Substring(4, 2); break;
                                    default: break;
                                }
                            else STR = DealSend[j];

                            b[0] = Convert.ToByte(STR, 16);
                            MainWindow.Port1.Write(b, 0, Value);
                            try
                            {
                                MainWindow.Port1.Read(c, 0, Value);
                            }
                            catch
                            {
                                c[0] = 224;
                            }

                            if (MainWindow.ToHexString(c) != DealBackS[j])
                            {
                                timeout++;
                                if (timeout > 200) ErrorBreak_bool = true;
                                i--;
                                break;
                            }
                        }

                        if (ErrorBreak_bool) break;
                    }

                    if (timeout <= 200)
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
        #endregion
        #region 控件监听
        /// <summary>
        /// Reg2 is recomputed as well because a digital output mode sets its bit 7.
        /// </summary>
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            Reg2_Count();
            Reg3_Count();
        }
        /// <summary>
        /// The BandWidth handler is detached while FilterBW_Reset clears and refills the list, so
        /// the rebuild does not recompute mid-way. The handler is reattached after one explicit
        /// recompute. Both Reg4 and Reg5 are recomputed for any channel. For example, "CenterFreq2"
        /// gives index 2 and Reg49.
        /// </summary>
        private void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            int index = Convert.ToInt32(cob.Name.Substring(cob.Name.Length - 1, 1));

            BandWidth[index].SelectionChanged -= BandWidth_Changed;
            FilterBW_Reset(index);
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Regs_QT_Count(index * 8 + 33);
            BandWidth[index].SelectionChanged += BandWidth_Changed;
        }
        /// <summary>
        /// A new bandwidth changes ISEL, QTune and BW_Index, which feed Reg4/Reg5 and the channel's
        /// QT register.
        /// </summary>
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            int index = Convert.ToInt32(cob.Name.Substring(cob.Name.Length - 1, 1));

            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Regs_QT_Count(index * 8 + 33);
        }
        //根据模式选择合适的群时延电流和LPF截止频率
        private void ISEL_QT_Select(int i)
        {
            // The BandWidth_Value index is the combo index plus Num_Index. With center 0 (the real
            // path), each bandwidth sets its own ISEL, QTune and BW_Index; the default ±20 MHz
            // gives 3, 6 and 9. A value that matches no case leaves the previous settings.
            double BandwidthSelect;
            if (CenterFreq[i].SelectedIndex == 0)
            {
                BandwidthSelect = BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]];
                switch ((int)(BandwidthSelect * 10))
                {
                    case 2: ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 1; break;
                    case 20: ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 2; break;
                    case 40: ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 3; break;
                    case 50: ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 4; break;
                    case 80: ISEL[i] = 1; QTune[i] = 2; BW_Index[i] = 5; break;
                    case 100: ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 6; break;
                    case 120: ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 7; break;
                    case 160: ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 8; break;
                    case 200: ISEL[i] = 3; QTune[i] = 6; BW_Index[i] = 9; break;
                    case 250: ISEL[i] = 2; QTune[i] = 4; BW_Index[i] = 10; break;
                    case 300: ISEL[i] = 4; QTune[i] = 9; BW_Index[i] = 11; break;
                    case 400: ISEL[i] = 4; QTune[i] = 6; BW_Index[i] = 12; break;
                    default: break;
                }
            }
            else
            {
                // With a nonzero center frequency, ISEL and QTune are fixed at 9 and 20, and only
                // BW_Index follows the bandwidth.
                ISEL[i] = 9; QTune[i] = 20;
                BandwidthSelect = BandWidth_Value[BandWidth[i].SelectedIndex + Num_Index[i]];
                switch ((int)(BandwidthSelect * 10))
                {
                    case 2: BW_Index[i] = 1; break;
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
        /// At center 0 all twelve bandwidths are listed and ±20 MHz is preselected. Otherwise only
        /// bandwidths with center minus bandwidth between 2 and center / 2 are listed. For center
        /// 8, that leaves ±4 and ±5 with two skipped, so Num_Index is 2. j is the last list index:
        /// the third-from-last entry is chosen when j &gt; 1, otherwise the last. Center 18 lists
        /// ±10, ±12 and ±16 and selects ±10.
        /// </summary>
        private void FilterBW_Reset(int index)
        {
            BandWidth[index].Items.Clear();
            if (CenterFreq[index].SelectedIndex == 0)
            {
                Num_Index[index] = 0;
                for (int i = 0; i < 12; i++)
                {
                    BandWidth[index].Items.Add("±" + BandWidth_Value[i] + "MHz");
                }
                BandWidth[index].SelectedIndex = 8;
            }
            else
            {
                Num_Index[index] = 0;
                bool fg = true;
                int j = -1;
                for (int i = 0; i < 12; i++)
                {
                    if ((CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[i] >= 2)
                    && (CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[i] <= CenterFreq_Value[CenterFreq[index].SelectedIndex] / 2))
                    {
                        BandWidth[index].Items.Add("±" + BandWidth_Value[i] + "MHz");
                        j++;
                        fg = false;
                    }
                    else if (fg == true)
                    {
                        // Counts skips only before the first listed value, because fg stays false
                        // after that.
                        Num_Index[index]++;
                    }
                }
                if (j > 1)
                    BandWidth[index].SelectedIndex = j - 2;
                else
                    BandWidth[index].SelectedIndex = j;
            }
        }
        /// <summary>
        /// Used by all five switches, including the sampling clock. Reg1 holds the channel enables
        /// and Reg2 bit 8 holds the clock enable.
        /// </summary>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            Reg1_Count();
            Reg2_Count();
        }
        /// <summary>
        /// GainChanged is detached while the RF and PGA lists are rebuilt, so the clear and
        /// reselect do not recompute with transient indexes. With AGC off, the full lists come back
        /// at 42 dB and 0.0 dB. Reg2 is recomputed because AGC sets its bit 7.
        /// </summary>
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox ck = (CheckBox)sender;
            int index = Convert.ToInt32(ck.Name.Substring(ck.Name.Length - 1, 1));

            RFGain[index].SelectionChanged -= GainChanged;
            PGAGain[index].SelectionChanged -= GainChanged;
            if (AGC[index].IsChecked == true)
            {
                RFGain[index].Items.Clear();
                RFGain[index].Items.Add("自动调节");
                RFGain[index].SelectedIndex = 0;
                PGAGain[index].Items.Clear();
                PGAGain[index].Items.Add("自动调节");
                PGAGain[index].SelectedIndex = 0;
            }
            else
            {
                RFGain[index].Items.Clear();
                for (int i = 0; i < 6; i++)
                {
                    RFGain[index].Items.Add(i * 4 + 22 + "dB");
                }
                RFGain[index].SelectedIndex = 5;
                PGAGain[index].Items.Clear();
                for (int i = 0; i < 128; i++)
                {
                    PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[index].SelectedIndex = 0;
            }
            RFGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
            ChannelGain(index);
            Reg2_Count();
            Reg6to9_Count(index + 5);
        }
        /// <summary>
        /// The digital gain is RF index * 4 + 22 plus PGA index * 0.5, and the analog gain adds OBF
        /// index * 2. For example, RF 5, PGA 10 and OBF 2 give 47 dB and 51 dB.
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
                double level = RFGain[index].SelectedIndex * 4 + 22;
                level += PGAGain[index].SelectedIndex * 0.5;
                DigGain[index].Text = level + "dB";
                level += OBFGain[index].SelectedIndex * 2;
                AngGain[index].Text = level + "dB";
            }
        }
        /// <summary>
        /// Handles RF, PGA and OBF combos, which all map to channel register index + 5.
        /// </summary>
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            int index = Convert.ToInt32(cob.Name.Substring(cob.Name.Length - 1, 1));

            ChannelGain(index);
            Reg6to9_Count(index + 5);
        }
        /// <summary>
        /// The sampling clock and all four LO register pairs depend on the crystal. Because the
        /// channel combos are bound to Crystal[0], a single change can run this more than once.
        /// </summary>
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            SamClock_Count();
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
        }
        /// <summary>
        /// Cancels text input containing any character other than a digit or '.'. Repeated dots
        /// still get through, so the parse handlers catch that case.
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }
        /// <summary>
        /// Selects the whole LO text on mouse capture, so typing replaces it.
        /// </summary>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            int index = Convert.ToInt32(tbx.Name.Substring(tbx.Name.Length - 1, 1));
            LO[index].SelectAll();
        }
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        /// <summary>
        /// Empty text is ignored. Above 1650 the default LO is restored, and that text change runs
        /// this handler again and recomputes. Values below 1100 are kept without recomputing, so
        /// registers 15 to 22 keep their previous contents. For example, channel 1 writes Reg15 and
        /// Reg16.
        /// </summary>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            int index = Convert.ToInt32(tbx.Name.Substring(tbx.Name.Length - 1, 1));
            if (LO[index].Text != "")
            {
                try
                {
                    double CenterFreqValue = double.Parse(LO[index].Text);
                    if (CenterFreqValue > 1650)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[index].Text = DefaultLO[index - 1].ToString();    //默认本振
                    }
                    if ((CenterFreqValue >= 1100) && (CenterFreqValue <= 1650))
                    {
                        Regs15to22_Count(index * 2 + 13);
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();    //默认本振
                }
            }
        }
        /// <summary>
        /// Only bit 0 of the channel's QT register changes.
        /// </summary>
        private void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            int index = Convert.ToInt32(cob.Name.Substring(cob.Name.Length - 1, 1));
            Regs_QT_Count(index * 8 + 33);
        }
        /// <summary>
        /// Out-of-range input changes nothing. For a valid clock, divider i is searched from 175
        /// down to 8. The first i whose VCO (2 * clock * i) lies in 2200 to 3250 MHz and whose VCO
        /// / crystal is at most 8191 wins, so the largest fitting divider is used. For 80 MHz with
        /// 25 MHz: i = 20, VCO 3200 MHz, ratio 128.
        /// </summary>
        private void SamClock_Count()
        {
            if (SamClock.Text != "")
            {
                try
                {
                    double SamClockValue = double.Parse(SamClock.Text);
                    double SamCrystalValue = Crystal_Value[Crystal[0].SelectedIndex];
                    if ((SamClockValue >= 10) && (SamClockValue <= 190))
                    {
                        bool ok = false;
                        for (int i = 175; i >= 8; i--)
                        {
                            double vco2 = SamClockValue * i * 2;
                            if (vco2 >= 2200 && vco2 <= 3250)
                            {
                                double finttemp = vco2 / SamCrystalValue;
                                if (finttemp <= (Math.Pow(2, 13) - 1))
                                {
                                    ok = true;
                                    SamVCO.Text = vco2.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    Reg23_24_Count(i, finttemp);
                                    break;
                                }
                            }
                        }
                        if (!ok)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    // Resetting the text fires SamClock_TextChanged, which recomputes with 80 MHz.
                    SamClock.Text = "80";
                }
            }
        }
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            SamClock_Count();
        }
        /// <summary>
        /// The drive index occupies bits 3 to 6 of Reg2.
        /// </summary>
        private void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg2_Count();
        }
        #endregion
    }
}
