/*
 * Drives a configuration window for a chip whose sixteen 20-bit registers are kept as 5-digit hex
 * strings in the RegsList text boxes, which serve as the one shared state. Construction builds the
 * register grid, fills it from a fixed-layout text file, populates the option controls, attaches
 * their handlers and binds enable states. Each option handler edits a bit field through Reg_Count,
 * which round-trips a register's hex text through a bit array, so the boxes always hold what
 * Send_Regs_Click will push. Send_Regs_Click and Read_Regs_Click exchange registers one byte at a
 * time over MainWindow.Port1, checking reply bytes against templates and retrying a register on
 * mismatch. The port must first be opened through COM_Switch_Click.
 */
using Microsoft.Win32;
using System;
using System.Data;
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
    /// RX3605D_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3605D_Function : Window
    {
        //存放三通OfDM的配置寄存器数量
        private static int NumOfRegs = 16;

        //存放三通OfDM的寄存器地址的长度
        private static int RegBytes = 5;

        //行数
        private static int ListRow = 4;

        //存放三通OfDM的默认本振
        private static Double[] DefaultLO = { 1284, 1577, 1615.68 };

        /// <summary>
        /// Default register file beside the executable; RegsList_Load reads it at startup and again
        /// whenever a loaded configuration is rejected. Its layout is five hex characters plus one
        /// separator byte per register, 96 bytes for the sixteen registers.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3605D_RegsList.txt";

        /// <summary>
        /// Ten-byte write frame, sent one byte per exchange; Send_Regs_Click fills the XX slots at
        /// positions 5 to 8 with the register index and the register's hex digits split 2+2+1.
        /// </summary>
        private static string[] DealSend = { "AA", "02", "01", "04", "04", "XX", "XX", "XX", "XX", "55" };

        /// <summary>
        /// Reply the device must give to each DealSend byte, compared position by position as hex
        /// text; any mismatch restarts the whole frame for that register.
        /// </summary>
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };

        /// <summary>
        /// Read frame: positions 0 to 6 form the request, with position 5 replaced by the register
        /// index, and positions 7 to 9 are filler bytes whose replies carry the register contents.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "01", "04", "01", "XX", "55", "08", "08", "08" };

        /// <summary>
        /// Expected reply to each of the first seven DealRead bytes; the XX entries line up with
        /// the three data replies, which are never compared.
        /// </summary>
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Reference values offered by every Crystal box, indexed by its SelectedIndex; the LO and
        /// sampling-clock formulas divide or multiply by the selected entry.
        /// </summary>
        private static Double[] Crystal_Value = {10,20}; //选择25M仍然是20M外部时钟

        private static int[] Crystalsam_Value = {3,4,5,5,6};

        private static int[] Crystaltx_Value = {32,42,61,52,83};

        private static Double[] CenterFreq_Value = {0,4,6,8,10,12,14,16,18};

        private static Double[] BandWidth_Value = {0.2,2,4,5,8,10,12,16,20,25,30,40};

        /// <summary>
        /// Divider choices for SamClock_FreDiv; entry n is n+1, so code using SelectedIndex + 1
        /// gets the same divisor as code indexing this table.
        /// </summary>
        private static Double[] fpb_Value = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

        /// <summary>
        /// Signature shared by the two events this window raises; it matches a routed click handler
        /// so a click can be forwarded unchanged.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// Register boxes created in code by RegsList_Layout; each holds one register as five hex
        /// digits and is the state every handler edits and the transfers and save functions read.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];

        /// <summary>
        /// Caption labels placed beside each register box by RegsList_Layout.
        /// </summary>
        private Label[] RegsLabel = new Label[NumOfRegs];

        private int[] ISEL = new int[5];

        private int[] QTune = new int[5];

        private int[] BW_Index = new int[5];

        private int[] Num_Index = new int[5];

        /// <summary>
        /// The per-channel arrays share one numbering: slots 1 and 2 are the receive channels, 3
        /// the transmit path and 0 the sampling clock, and a slot a channel lacks stays null.
        /// Handlers take the slot from the last character of the sender's name, so control names
        /// must end in that digit.
        /// </summary>
        private TextBox[] LO = new TextBox[5];

        /// <summary>
        /// Enable boxes; ControlsBinding ties each channel's other controls' IsEnabled to these,
        /// slot 0 covering the sampling-clock controls.
        /// </summary>
        private CheckBox[] Switch = new CheckBox[5];

        /// <summary>
        /// Test-mode boxes in slots 1 to 4; Testmode_Click keeps all four checked or unchecked
        /// together.
        /// </summary>
        private CheckBox[] Testmode = new CheckBox[5];

        /// <summary>
        /// Reference selectors for slots 0 to 3; a change in slot 0 is copied to slots 1 and 2 by
        /// samLO_Changed.
        /// </summary>
        private ComboBox[] Crystal = new ComboBox[5];

        /// <summary>
        /// AGC boxes exist only for the two receive slots.
        /// </summary>
        private CheckBox[] AGC = new CheckBox[5];

        /// <summary>
        /// RF gain index n stands for 22+6n dB and is written to the register as the one-hot value
        /// 2^n.
        /// </summary>
        private ComboBox[] RFGain = new ComboBox[5];

        /// <summary>
        /// In manual mode the PGA index equals the gain in dB; while AGC is on the list holds only
        /// one automatic entry.
        /// </summary>
        private ComboBox[] PGAGain = new ComboBox[5];

        /// <summary>
        /// IFA index 0 is 0 dB and index n above 0 is 4(n+1) dB; like PGA it shows one automatic
        /// entry under AGC.
        /// </summary>
        private ComboBox[] IFAGain = new ComboBox[5];

        /// <summary>
        /// Transmit LPF gain, slot 1 only; the index equals the gain in dB.
        /// </summary>
        private ComboBox[] LPFGain = new ComboBox[5];

        /// <summary>
        /// Transmit PPA gain, slot 1 only, with the same 0/8/12/16 dB mapping as IFA.
        /// </summary>
        private ComboBox[] PPAGain = new ComboBox[5];

        /// <summary>
        /// Total-gain displays: ChannelGain fills slots 1 and 2 and ChannelGainTX fills slot 3.
        /// </summary>
        private TextBox[] AngGain = new TextBox[5];

        private ComboBox[] CenterFreq = new ComboBox[5];

        private ComboBox[] BandWidth = new ComboBox[5];

        /// <summary>
        /// Output interface choice per receive channel, mapped to bits by OutputModeChanged.
        /// </summary>
        private ComboBox[] OutputMode = new ComboBox[5];

        /// <summary>
        /// Low or high LO side per receive channel, mapped to bit 9 by BZModeChanged.
        /// </summary>
        private ComboBox[] BZMode = new ComboBox[5];

        /// <summary>
        /// Output number format per receive channel, mapped to reg 0 bit 1 by BitModeChanged.
        /// </summary>
        private ComboBox[] BitMode = new ComboBox[5];

        /// <summary>
        /// Fractional or integer division per receive channel; LO_Changed also sets it when the
        /// computed fraction is zero.
        /// </summary>
        private ComboBox[] IntMode = new ComboBox[5];

        /// <summary>
        /// Only slot 3 is used, holding the SamOutDIV output divider list.
        /// </summary>
        private ComboBox[] Sam = new ComboBox[5];

        /// <summary>
        /// Whether this window has the port open; both transfers also require
        /// MainWindow.Port1.IsOpen, and Window_Closed closes the port only while this is true.
        /// </summary>
        private bool COM_Bool;//COM开关状态;

        /// <summary>
        /// Raised by Support_Click once MainWindow's support contact fields are filled.
        /// </summary>
        public event myDelegate support_Click;

        /// <summary>
        /// Raised by RX3605D_Select_Click just before this window closes without reshowing its
        /// owner.
        /// </summary>
        public event myDelegate RX3605D_select_click;

        /// <summary>
        /// Only when someone subscribes, fills MainWindow's static support contact fields with this
        /// chip's fixed values and then forwards the click, so the subscriber reads the updated
        /// fields.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例省示例市示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@chip-vendor.example";
                support_Click(sender, e);
            }
        }

        /// <summary>
        /// Decides whether Window_Closed makes the owner visible again; RX3605D_Select_Click clears
        /// it so the owner stays hidden.
        /// </summary>
        private bool OwnerShow = true;

        /// <summary>
        /// Order matters: RegsList_Layout must create the register boxes before RegsList_Load fills
        /// them, and Default_Load both edits their bits and binds other boxes to them.
        /// </summary>
        public RX3605D_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }


        /// <summary>
        /// Forwards the click to subscribers, then closes through Window_Closed with OwnerShow
        /// cleared, so the port is still released but the owner is not reshown.
        /// </summary>
        private void RX3605D_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3605D_select_click != null)
            {
                RX3605D_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// Cleanup path for leaving the window: releases the port if this window opened it,
        /// restores the owner's visibility unless OwnerShow was cleared, then closes.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)//退出窗口
        {
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);//串口号关闭
            }
            if (OwnerShow == true)
            {
                Owner.Visibility = Visibility.Visible;
            }
            Close();
        }

        //控件的默认状态加载
        private void Default_Load()
        {
            // Lists the serial ports present at load time; nothing in this window refills the list
            // afterwards.
            COM_ComboBox.Items.Clear();
            string[] San = SerialPort.GetPortNames();
            for (int i = 0; i < San.Length; i++)
            {
                COM_ComboBox.Items.Add(San[i]);
            }
            // If selecting the first port throws, a no-serial-device message is shown and loading
            // continues.
            try
            {
            COM_ComboBox.SelectedIndex = 0;
            }
             catch
            {
             MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            // LO text boxes take slots 1 to 3, and DefaultLO is indexed by slot minus 1.
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[3] = LO_TX3;
            for (int i = 1; i <= 3; i++)
            {
                // Set before EventsAdd attaches LO_Changed, so these defaults compute no register
                // bits.
                LO[i].Text = DefaultLO[i - 1].ToString();
            }

            // Agrees with what SamClock_Count gives for the defaults set below: (19 + 12) * 10 / 5
            // = 62.
            SamClock.Text = "62";

            Switch[0] = SamClock_Switch0;
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            Switch[3] = Switch_TX3;

            Testmode[1] = Testmode1;
            Testmode[2] = Testmode2;
            Testmode[3] = Testmode3;
            Testmode[4] = Testmode4;

            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_Sam1;
            Crystal[2] = Crystal_Sam2;
            Crystal[3] = Crystal_Sam3;
            // Each of the four reference selectors gets both Crystal_Value entries and starts on
            // the first.
            for (int i = 0; i <= 3; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 2; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }

            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;

            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            AngGain[3] = AngGain_TX;


            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            // RF lists read 22, 28, 34 and 40 dB; index 3 selects 40 dB.
            for (int k = 1; k <= 2; k++)
            {
                RFGain[k].Items.Clear();
                for (int i = 0; i < 4; i++)
                {
                    RFGain[k].Items.Add((i * 6 + 22) + "dB");
                }
                RFGain[k].SelectedIndex = 3;
            }

            IFAGain[1] = IFAGain_RX1;
            IFAGain[2] = IFAGain_RX2;
            // IFA lists read 0, 8, 12 and 16 dB, so index n above 0 is 4(n+1) dB.
            for (int i = 1; i <= 2; i++)
            {
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("0dB");
                for (int j = 2; j < 5; j++)
                {
                    IFAGain[i].Items.Add((j * 4) + "dB");
                }
                IFAGain[i].SelectedIndex = 0;
            }

            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            // Manual PGA lists run from 0 to 47 dB, with the index equal to the gain.
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("0dB");
                for (int j = 1; j < 48; j++)
                {
                    PGAGain[i].Items.Add((j * 1) + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }

            LPFGain[1] = LPFGain_TX;
            // LPF list runs from 0 to 14 dB; the default index 10 is 10 dB.
            for (int i = 1; i <= 1; i++)
            {
                LPFGain[i].Items.Clear();
                for (int j = 0; j < 15; j++)
                {
                    LPFGain[i].Items.Add((j * 1) + "dB");
                }
                LPFGain[i].SelectedIndex = 10;
            }

            PPAGain[1] = PPAGain_TX;
            // PPA list reads 0, 8, 12 and 16 dB; the default index 3 is 16 dB.
            for (int i = 1; i <= 1; i++)
            {
                PPAGain[i].Items.Clear();
                PPAGain[i].Items.Add("0dB");
                for (int j = 2; j < 5; j++)
                {
                    PPAGain[i].Items.Add((j * 4) + "dB");
                }
                PPAGain[i].SelectedIndex = 3;
            }

            Sam[3] = SamOutDIV;
            // Items run from 19 to 34, so the item value is SelectedIndex + 19; default index 12
            // is 31.
            for (int i = 3; i <= 3; i++)
            {
                Sam[i].Items.Clear();
                for (int j = 19; j < 35; j++)
                {
                    Sam[i].Items.Add(j * 1);
                }
                Sam[i].SelectedIndex = 12;
            }

            SamClock_FreDiv_Allow.IsChecked = true;

            SamClock_FreDiv.Items.Clear();
            // Divider list 1 to 15; default index 4 selects 5.
            for (int i = 1; i <= 15; i++)
            {
                SamClock_FreDiv.Items.Add(i.ToString());
            }
            SamClock_FreDiv.SelectedIndex = 4;

            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            // Both receive channels start on the second output entry, the analog single-ended one.
            for (int i = 1; i <= 2; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("模拟差分");
                OutputMode[i].Items.Add("模拟单端");
                OutputMode[i].Items.Add("2Bit数字输出");
                OutputMode[i].Items.Add("4Bit数字输出");
                OutputMode[i].SelectedIndex = 1;
            }

            BitMode[1] = BitMode_RX1;
            BitMode[2] = BitMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                BitMode[i].Items.Clear();
                BitMode[i].Items.Add("补码输出");
                BitMode[i].Items.Add("原码输出");
                BitMode[i].SelectedIndex = 0;
            }

            BZMode[1] = BZMode_RX1;
            BZMode[2] = BZMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                BZMode[i].Items.Clear();
                BZMode[i].Items.Add("低本振");
                BZMode[i].Items.Add("高本振");
                BZMode[i].SelectedIndex = 1;
            }

            IntMode[1] = IntMode_RX1;
            IntMode[2] = IntMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                IntMode[i].Items.Clear();
                IntMode[i].Items.Add("小数分频");
                IntMode[i].Items.Add("整数分频");
                IntMode[i].SelectedIndex = 0;
            }
            // Replaces the manual PGA and IFA lists just built with a single automatic entry, the
            // same state AGCMode sets when AGC is checked.
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("自动调节");
                PGAGain[i].SelectedIndex = 0;
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("自动调节");
                IFAGain[i].SelectedIndex = 0;
            }

            // The handlers in EventsAdd are attached only after every list and default selection
            // is in place, so the setup above writes no bits through them; Regs_Count then applies
            // the enabled-channel defaults directly.
            EventsAdd();
            Regs_Count();
            // Fill the gain displays once, since the GainChanged handlers have not yet run.
            for (int i = 1; i <= 2; i++)
            {
                ChannelGain(i);
            }
            ChannelGainTX(1);
            // ControlsBinding runs before testmode_ControlsBindings, and a later SetBinding on the
            // same property replaces an earlier one, so controls covered by both start out
            // following the Testmode boxes.
            ControlsBinding();
            testmode_ControlsBindings();
            Tooltips();
        }

        //添加鼠标指针悬停提示
        private void Tooltips()
        {
            // Tooltips give the LO range each receive channel supports.
            LO[1].ToolTip = "支持本振范围1.2GHz~1.6GHz";
            LO[2].ToolTip = "支持本振范围1.5GHz~1.6GHz";
        }

        // Scc事件添加函数
        private void EventsAdd()
        {
            // The loop wires slots 1 and 2; slot 3 and slot 0 handlers are added separately below
            // because those slots lack most controls.
            for (int i = 1; i <= 2; i++)
            {
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BZMode[i].SelectionChanged += BZModeChanged;
                BitMode[i].SelectionChanged += BitModeChanged;
                IntMode[i].SelectionChanged += IntModeChanged;
                // Each reference selector gets two handlers: CrystalChanged recomputes the
                // sampling rate and samLO_Changed recomputes the LO fields for the new reference.
                Crystal[i].SelectionChanged += CrystalChanged;
                Crystal[i].SelectionChanged += samLO_Changed;
                AGC[i].Click += AGCMode;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                // Mouse capture selects all LO text, so typing replaces the value.
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                Switch[i].Click += SwitchClick;
                Testmode[i].Click += Testmode_Click;
            }

            // Testmode 3 and 4 sit outside the loop's range, so they are wired here.
            Testmode[3].Click += Testmode_Click;
            Testmode[4].Click += Testmode_Click;
            LO[3].GotMouseCapture += LO_Click;
            LO[3].TextChanged += LO_Changed;

            int i1 = 0;
            Switch[i1].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            Crystal[3].SelectionChanged += CrystalChanged;
            Crystal[0].SelectionChanged += samLO_Changed;
            Crystal[3].SelectionChanged += samLO_Changed;
            
            // Sampling-clock controls are single controls, not slot arrays, and are wired by name.
            SamOutDIV.SelectionChanged += SamOutDIVChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock_FreDiv_Allow.Click += SamClock_FreaDiv_Allow_Click;
            SamClock_FreDiv.SelectionChanged += SamClock_FreDiv_Changed;
        }

        //选择模式时进行绑定(RX和Tx)时钟提供者
        private void testmode_ControlsBinding()
        {
            // Binds only the receive switches to their Testmode boxes and the sampling-clock
            // switch to Testmode4; used when test mode turns on, after which ControlsBinding
            // rebinds the rest to the switches.
            Binding bind;
            for (int i = 1; i <= 2; i++)
            {
                bind = new Binding();
                bind.Source = Testmode[i];
                bind.Path = new PropertyPath("IsChecked");
                // IsEnabledProperty is UIElement's, so the CheckBox qualifier works for text boxes
                // and combo boxes alike.
                Switch[i].SetBinding(CheckBox.IsEnabledProperty, bind);
            }
            bind = new Binding();
            bind.Source = Testmode[4];
            bind.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(CheckBox.IsEnabledProperty, bind);
        }

        private void testmode_ControlsBindings()
        {
            // Makes every receive-channel control follow its Testmode box's IsChecked and the
            // sampling-clock controls follow Testmode4; one Binding object is reused for all
            // targets of a channel.
            Binding bind;
            for (int i = 1; i <= 2; i++)
            {
                bind = new Binding();
                bind.Source = Testmode[i];
                bind.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                LO[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                Crystal[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                OutputMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                BZMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                BitMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                IntMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                IFAGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                AGC[i].SetBinding(CheckBox.IsEnabledProperty, bind);

                AngGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                RFGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                PGAGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
            }
            bind = new Binding();
            bind.Source = Testmode[4];
            bind.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(CheckBox.IsEnabledProperty, bind);
            SamOutDIV.SetBinding(CheckBox.IsEnabledProperty, bind);
            SamClock.SetBinding(CheckBox.IsEnabledProperty, bind);
            Crystal[0].SetBinding(CheckBox.IsEnabledProperty, bind);

            SamClock_FreDiv_Allow.SetBinding(CheckBox.IsEnabledProperty, bind);
            SamClock_FreDiv.SetBinding(CheckBox.IsEnabledProperty, bind);
        }

        //选择模式时进行绑定使能
        private void ControlsBinding()
        {
            // Makes each channel's controls follow its enable switch: slots 1 and 2 for receive,
            // slot 3 for transmit, slot 0 for the sampling clock. SwitchClick and Testmode_Click
            // rerun it to restore these bindings after test-mode bindings replaced them.
            Binding bind;
            for (int i = 1; i <= 2; i++)
            {
                bind = new Binding();
                bind.Source = Switch[i];
                bind.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                Crystal[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                OutputMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                BZMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                BitMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                IntMode[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                IFAGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                AGC[i].SetBinding(CheckBox.IsEnabledProperty, bind);

                AngGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                RFGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);
                PGAGain[i].SetBinding(CheckBox.IsEnabledProperty, bind);

            }
            // Transmit controls follow Switch[3]; LPF and PPA live in slot 1 of their arrays while
            // LO, AngGain and Crystal use slot 3.
            int i1 = 3;
            {   
                bind = new Binding();
                bind.Source = Switch[i1];
                bind.Path = new PropertyPath("IsChecked");
                LO[i1].SetBinding(CheckBox.IsEnabledProperty, bind);
                LPFGain[1].SetBinding(CheckBox.IsEnabledProperty, bind);
                PPAGain[1].SetBinding(CheckBox.IsEnabledProperty, bind);
                AngGain[3].SetBinding(CheckBox.IsEnabledProperty, bind); 
                Crystal[3].SetBinding(CheckBox.IsEnabledProperty, bind);
            }
            int i0 = 0;
            {
            // Sampling-clock controls follow Switch[0].
            bind = new Binding();
            bind.Source = Switch[i0];
            bind.Path = new PropertyPath("IsChecked");
            SamOutDIV.SetBinding(CheckBox.IsEnabledProperty, bind);
            SamClock.SetBinding(CheckBox.IsEnabledProperty, bind);
            Crystal[0].SetBinding(CheckBox.IsEnabledProperty, bind);

            // Mirrors register texts into the *_Live boxes elsewhere in the window, so those boxes
            // show the current value whenever Reg_Count rewrites a register; some registers feed
            // more than one mirror.
            Binding Reg0, Reg1, Reg2, Reg3, Reg4, Reg5, Reg6, Reg7,
                     Reg9, Reg10, Reg11, Reg12, Reg13, Reg14, Reg15;
            Reg0 = new Binding("Text") { Source = RegsList[0] };
            Reg1 = new Binding("Text") { Source = RegsList[1] };
            Reg2 = new Binding("Text") { Source = RegsList[2] };
            Reg3 = new Binding("Text") { Source = RegsList[3] };
            Reg4 = new Binding("Text") { Source = RegsList[4] };
            Reg5 = new Binding("Text") { Source = RegsList[5] };
            Reg6 = new Binding("Text") { Source = RegsList[6] };
            Reg7 = new Binding("Text") { Source = RegsList[7] };

            Reg9 = new Binding("Text") { Source = RegsList[9] };
            Reg10 = new Binding("Text") { Source = RegsList[10] };
            Reg11 = new Binding("Text") { Source = RegsList[11] };
            Reg12 = new Binding("Text") { Source = RegsList[12] };
            Reg13 = new Binding("Text") { Source = RegsList[13] };
            Reg14 = new Binding("Text") { Source = RegsList[14] };
            Reg15 = new Binding("Text") { Source = RegsList[15] };

            Reg0_Live.SetBinding(TextBox.TextProperty, Reg0);
            Reg0_Live_2.SetBinding(TextBox.TextProperty, Reg0);
            Reg1_Live.SetBinding(TextBox.TextProperty, Reg1);
            Reg2_Live.SetBinding(TextBox.TextProperty, Reg2);
            Reg3_Live.SetBinding(TextBox.TextProperty, Reg3);
            Reg3_Live_2.SetBinding(TextBox.TextProperty, Reg3);
            Reg4_Live.SetBinding(TextBox.TextProperty, Reg4);
            Reg5_Live.SetBinding(TextBox.TextProperty, Reg5);
            Reg6_Live.SetBinding(TextBox.TextProperty, Reg6);
            Reg7_Live.SetBinding(TextBox.TextProperty, Reg7);

            Reg9_Live.SetBinding(TextBox.TextProperty, Reg9);
            Reg10_Live.SetBinding(TextBox.TextProperty, Reg10);
            Reg11_Live.SetBinding(TextBox.TextProperty, Reg11);
            Reg12_Live.SetBinding(TextBox.TextProperty, Reg12);
            Reg13_Live.SetBinding(TextBox.TextProperty, Reg13);
            Reg13_Live_2.SetBinding(TextBox.TextProperty, Reg13);
            Reg14_Live.SetBinding(TextBox.TextProperty, Reg14);
            Reg15_Live.SetBinding(TextBox.TextProperty, Reg15);
            Reg15_Live_2.SetBinding(TextBox.TextProperty, Reg15);
            Reg15_Live_3.SetBinding(TextBox.TextProperty, Reg15);
            }
        }

        //设置默认寄存器
        private void RegsList_Layout(int row)
        {
            // Places entries column by column: register k lands in row k % row and column k / row,
            // rows 45 px apart and columns 140 px apart. With row 4, Reg5 sits in column 1, row 1,
            // its label at top 165 and left 225.
            int Row1 = 0;
            int k = 0;
            for (int i = 0; i < NumOfRegs; i++)
            {
                for (int j = 0; j < row; j++)
                {
                    // Once all registers are placed the inner loop exits at once, and the outer
                    // loop only advances the unused column counter.
                    if (k >= NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[k] = new Label();
                    string Regn;
                    Regn = "Reg" + k;
                    RegsLabel[k].Content = Regn;
                    RegsLabel[k].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[k]);
                    Canvas.SetTop(RegsLabel[k], (Double)(j * 45 + 120));
                    Canvas.SetLeft(RegsLabel[k], (Double)(Row1 * 140 + 85));
                    k += 1;
                    continue;
                }
                Row1 += 1;
            }
            int Row2 = 0;
            int p = 0;
            // Same walk for the text boxes, shifted 50 px right and 2 px down so each box sits
            // beside its label.
            for (int i = 0; i < NumOfRegs; i++)
            {
                for (int j = 0; j < row; j++)
                {
                    if (p >= NumOfRegs)
                    {
                        break;
                    }
                    RegsList[p] = new TextBox();
                    RegsList[p].Width = 64;
                    RegsList[p].Height = 21;
                    RegsList[p].FontFamily = new FontFamily("Microsoft YaHei");
                    // Users cannot type here; only code changes register values.
                    RegsList[p].IsReadOnly = true;
                    RegsList[p].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[p].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder text, overwritten by RegsList_Load right after layout.
                    RegsList[p].Text = p.ToString("G");
                    RegsCanvas.Children.Add(RegsList[p]);
                    Canvas.SetTop(RegsList[p], (Double)(j * 45 + 122));
                    Canvas.SetLeft(RegsList[p], (Double)(Row2 * 140 + 135));
                    p += 1;
                    continue;
                }
                Row2 += 1;
            }
        }

        //寄存器初始配置
        private void RegsList_Load(string Path)
        {
            // Reads the file in one pass: register i is the five bytes at offset i*6, and the
            // sixth byte of each record is a separator that is skipped. A shorter file leaves the
            // rest of the buffer zero, so later registers decode from zero bytes.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] c = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(c, 0, c.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                string a = System.Text.Encoding.UTF8.GetString(c, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = a;
            }
            fs.Close();
            fs.Dispose();
        }


        // 通过Regs计算16进制
        private string RegCount(int[] code)
        {
            // Treats code[0] as the most significant of 20 bits, sums them into an integer and
            // formats it as five upper-case hex digits. A code whose last five entries are
            // 1,0,0,0,0 with the rest zero gives 16, returned as 00010. Entries above 1 still
            // count at their weight, which NewRegCode relies on.
            double a = 0;
            int Num;
            for (int i = 0; i < (4 * RegBytes); i++)
            {
                a = a + Math.Pow(2, i) * code[(4 * RegBytes - 1) - i];
            }
            Num = (int)a;
            return Num.ToString("X5");
        }

        private string RegsList_Search(string Path, int num)
        {
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] c = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(c, 0, c.Length);
            string a = System.Text.Encoding.UTF8.GetString(c, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();
            return a;
        }

        /// <summary>
        /// Clears bits strat to strat+width-1, bit 0 being least significant, then stores the whole
        /// value in the slot for bit strat, so RegCount weighs it by 2^strat and it fills the field
        /// from bit strat upward. With strat 5, width 4 and value 15, bits 5 to 8 are cleared and
        /// 15*32 = 480 is added, setting exactly those four bits. The array passed in is changed
        /// and returned.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            for (int i = strat; i < strat + width; i++)
            {
                code[(4 * RegBytes - 1) - i] = 0;
            }
            code[(4 * RegBytes - 1) - strat] = value;
            return code;
        }

        /// <summary>
        /// Read-modify-write of one bit field in register SerialNum: expands its hex text to 20
        /// entries with MainWindow.HexToBin, replaces the field through NewRegCode and writes the
        /// hex back, which also updates any bound mirror box.
        /// </summary>
        private void Reg_Count(int SerialNum, int strat, int width, int Value)
        {
            // -1 is what a ComboBox reports with nothing selected, for example while its items are
            // being cleared and refilled, so such events leave the register unchanged.
            if (Value == -1)
            {
                return;
            }
            int[] Reg_new = new int[4 * RegBytes];
            Reg_new = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            Reg_new = NewRegCode(strat, width, Value, Reg_new);
            RegsList[SerialNum].Text = RegCount(Reg_new);
        }

        //通道和采样时钟的默认寄存器设置
        private void Regs_Count()
        {
            // Applies the bits the checked branches of SwitchClick set, so the startup registers
            // match all channels and the sampling clock being on: reg 0 and reg 9 get bits 5 to 8
            // and bit 19, reg 4 and reg 11 bit 19, reg 3 bit 6 and reg 4 bit 3.
            Reg_Count(0, 5, 4, 15);
            Reg_Count(0, 19, 1, 1);
            Reg_Count(4, 19, 1, 1);
            Reg_Count(9, 5, 4, 15);
            Reg_Count(9, 19, 1, 1);
            Reg_Count(11, 19, 1, 1);
            Reg_Count(3, 6, 1, 1);
            Reg_Count(4, 3, 1, 1);
        }

        //保存配置
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes each register followed by a tab with no line breaks, the six-character record
            // layout that Load_SPIList_Click and RegsList_Load expect.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文本文件|*.txt";
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)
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

        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文本文件|*.txt";
            sfd.RestoreDirectory = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)
            {
                FileStream fs = File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                // One line per register of four comma-terminated hex bytes: the index, then the
                // five digits split 1+2+2 with the lone digit padded by a leading 0. Register 2
                // holding 1A2B3 gives 0x02,0x01,0xA2,0xB3, and every register text must have at
                // least five characters for the Substring calls.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            //创建用来保存的窗口
            SaveFileDialog sfd = new SaveFileDialog();
            //设置文件类型
            sfd.Filter = "文本文件|*.txt";
            //保存对话框是否记忆上次打开的目录
            sfd.RestoreDirectory = true;
            //设置可以使用长目录
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == true)
            {
                FileStream fs = File.Open(sfd.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                // Readable form: Reg, the index, a tab and the hex text, one register per line.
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

        /// <summary>
        /// Loads a file written by Save_SPIList_Click into the register boxes, falling back to the
        /// default file if its layout does not match.
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)//载入SPIList配置文件
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "文本文件|*.txt";
            ofd.RestoreDirectory = true;
            ofd.CheckPathExists = true ;
            if (ofd.ShowDialog() == true)
            {
                FileStream fs = File.Open(ofd.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                // The file is read as text, so records are counted in characters rather than
                // bytes.
                string text = sr.ReadToEnd();
                try
                {
                    string judgement = "\t" + '\0';//通过数组取出最后一个最后两位，判断文本文件中的每个字符串段长度是否对应初始配置。若不符，则返回配置文件中的值作为SPI配置
                    // Each record is five characters followed by a separator compared against
                    // judgement; the first bad separator, or any exception such as Substring
                    // running past a short file, reloads all defaults from RegsList_Path so no mix
                    // of loaded and default values remains.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = text.Substring(i * (RegBytes + 1), RegBytes);
                        if (string.Compare(text.Substring(i * (RegBytes + 1) + RegBytes, 1), judgement) != 0)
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

        //COM口的开关
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the shared port: closes it if open, otherwise points MainWindow's port at
            // the selected name and opens it. The returned flag then drives the LED pair, green
            // when open and red otherwise.
            if (COM_Bool == true)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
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

        //读取串口值
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // n counts failed exchanges across all registers, not per register; once it passes 100
            // the transfer stops and the error message replaces the completion message.
            int n = 0;
            bool bn = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                // Runs exactly once.
                for (int i = 1; i <= 1; i++)
                {
                    Byte[] s = new Byte[1];
                    Byte[] r = new Byte[1];
                    string h, a;
                    a = "FF";
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        // Ten exchanges per register: seven request bytes whose replies are
                        // checked against DealBackR, then three filler bytes whose replies are the
                        // data.
                        for (int i1 = 0; i1 < (7 + 3); i1++)
                        {
                            if (i1 < 7)
                            {
                                // Only position 5 of DealRead is XX, so it becomes the register
                                // index; every other request byte comes straight from the table.
                                if (DealRead[i1] == "XX")
                                {
                                    switch (i1)
                                    {
                                        case 3:
                                            a = "05";
                                            break;
                                        case 5:
                                            a = j.ToString("X2");  //获取RegIndex
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    a = DealRead[i1];
                                }
                                s[0] = Convert.ToByte(a, 16);
                                MainWindow.Port1.Write(s, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(r, 0, 1);
                                }
                                catch
                                {
                                    r[0] = 0xE0;
                                }

                                h = MainWindow.ToHexString(r);
                                if (h != DealBackR[i1])
                                {
                                    n = n + 1;
                                    if (n > 100)
                                        bn = true;
                                    // Decrementing j before breaking makes the loop's increment
                                    // land on the same register, restarting its whole frame.
                                    j = j - 1;
                                    break;
                                }
                            }
                            else
                            {
                                a = DealRead[i1];
                                s[0] = Convert.ToByte(a, 16);
                                MainWindow.Port1.Write(s, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(r, 0, 1);
                                }
                                catch
                                {
                                    // During the data bytes a failed read counts as a failure and
                                    // restarts the register directly, since there is no template
                                    // to compare with.
                                    n = n + 1;
                                    if (n > 100)
                                        bn = true;
                                    j = j - 1;
                                    break;
                                }
                                h = MainWindow.ToHexString(r);
                                // The first data reply replaces the box text and the next two are
                                // appended, so a register is rebuilt from three replies; the last
                                // is formatted with MainWindow.ToHexString1 instead of
                                // ToHexString.
                                if (i1 == (7 + 0))
                                {
                                    RegsList[j].Text = h;
                                }
                                else
                                {
                                    if (i1 == (7 + 2))
                                    {
                                        h = MainWindow.ToHexString1(r);
                                        RegsList[j].Text = RegsList[j].Text + h;
                                    }
                                    else
                                    {
                                        RegsList[j].Text = RegsList[j].Text + h;
                                    }

                                }
                            }
                        }
                        if (bn == true)
                        {
                            break;
                        }
                    }
                    if (n <= 100)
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

        }

        //发送串口值
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Writes every register as a ten-byte frame, one byte per exchange, checking each
            // reply against DealBackS, with the same whole-register retry and the same limit of
            // 100 failures as Read_Regs_Click.
            int n = 0;
            bool bn = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                for (int i = 1; i <= 1; i++)
                {
                    Byte[] s = new Byte[1];
                    Byte[] r = new Byte[1];
                    string h, a;
                    a = "FF";
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        for (int i1 = 0; i1 < (9 + 1); i1++)
                        {
                            // Fills the XX slots from the register text: index, then digits 0-1,
                            // 2-3 and the lone digit 4 sent as a byte of its own. Register 2
                            // holding 1A2B3 goes out as AA 02 01 04 04 02 1A 2B 03 55.
                            if (DealSend[i1] == "XX")
                            {
                                switch (i1)
                                {
                                    case 5:
                                        a = j.ToString("X2");
                                        break;
                                    case 6:
                                        a = RegsList[j].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        a = RegsList[j].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        a = RegsList[j].Text.Substring(4, 1);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                a = DealSend[i1];
                            }
                            s[0] = Convert.ToByte(a, 16);
                            MainWindow.Port1.Write(s, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(r, 0, 1);
                            }
                            catch
                            {
                                // A failed read is compared as 0xE0, which counts as a failure
                                // unless that is the expected reply.
                                r[0] = 0xE0;
                            }

                            h = MainWindow.ToHexString(r);
                            if (h != DealBackS[i1])
                            {
                                n = n + 1;
                                if (n > 100)
                                    bn = true;
                                // Restart the same register's frame from its first byte.
                                j = j - 1;
                                break;
                            }
                        }
                        if (bn == true)
                            break;
                    }
                    if (n <= 100)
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

        }

        //选择输出接口控制命令改变时的寄存器改变(1为RX1，2为RX2)
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // The channel number is the last character of the control's name, so OutputMode_RX1
            // gives 1 and any other value takes the RX2 branch.
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));

            if (index == 1)
            {
                // The two analog entries clear reg 0 bit 3 and set bit 5, with reg 1 bit 11
                // choosing between them; the two digital entries set bit 3, clear bit 5 and use
                // reg 0 bit 2 to choose. Reg 1 bit 11 and reg 0 bit 2 are written for either
                // channel, while RX2 uses reg 9 for bits 3 and 5.
                switch (OutputMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(1, 11, 1, 0); Reg_Count(0, 3, 1, 0); Reg_Count(0, 5, 1, 1); break;
                    case 1: Reg_Count(1, 11, 1, 1); Reg_Count(0, 3, 1, 0); Reg_Count(0, 5, 1, 1); break;
                    case 2: Reg_Count(0, 2, 1, 0); Reg_Count(0, 3, 1, 1); Reg_Count(0, 5, 1, 0); break;
                    case 3: Reg_Count(0, 2, 1, 1); Reg_Count(0, 3, 1, 1); Reg_Count(0, 5, 1, 0); break;
                    default: break;
                }
            }
            else
            {
                switch (OutputMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(1, 11, 1, 0); Reg_Count(9, 3, 1, 0); Reg_Count(9, 5, 1, 1); break;
                    case 1: Reg_Count(1, 11, 1, 1); Reg_Count(9, 3, 1, 0); Reg_Count(9, 5, 1, 1); break;
                    case 2: Reg_Count(0, 2, 1, 0); Reg_Count(9, 3, 1, 1); Reg_Count(9, 5, 1, 0); break;
                    case 3: Reg_Count(0, 2, 1, 1); Reg_Count(9, 3, 1, 1); Reg_Count(9, 5, 1, 0); break;
                    default: break;
                }
            }
        }

        //选择字节模式命令改变时的寄存器改变
        private void BitModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));

            // Both channels map to reg 0 bit 1: 0 for the first entry, 1 for the second.
            switch (BitMode[index].SelectedIndex)
            {
                case 0: Reg_Count(0, 1, 1, 0); break;
                case 1: Reg_Count(0, 1, 1, 1); break;
                default: break;
            }
        }

        //选择本振高低命令改变时的寄存器改变(1为RX1，2为RX2)
        private void BZModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));

            // Low LO side writes 0 and high writes 1, into reg 0 bit 9 for RX1 and reg 9 bit 9 for
            // RX2.
            if (index == 1)
            {
                switch (BZMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(0, 9, 1, 0); break;
                    case 1: Reg_Count(0, 9, 1, 1); break;
                    default: break;
                }
            }
            else
            {
                switch (BZMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(9, 9, 1, 0); break;
                    case 1: Reg_Count(9, 9, 1, 1); break;
                    default: break;
                }
            }
        }

        //选择分频倍数命令改变时的寄存器改变(1为RX1，2为RX2)
        private void IntModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));

            // Integer division writes 1 into reg 5 bit 6 for RX1 or reg 12 bit 6 for RX2;
            // LO_Changed also sets this selection, which runs this handler and writes the same bit
            // again.
            if (index == 1)
            {
                switch (IntMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(5, 6, 1, 0); break;
                    case 1: Reg_Count(5, 6, 1, 1); break;
                    default: break;
                }
            }
            else
            {
                switch (IntMode[index].SelectedIndex)
                {
                    case 0: Reg_Count(12, 6, 1, 0); break;
                    case 1: Reg_Count(12, 6, 1, 1); break;
                    default: break;
                }
            }
        }

        //选择通道命令改变时的寄存器改变
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // SamClock_Switch0 yields slot 0, Switch_RX1 and Switch_RX2 slots 1 and 2.
            int index = Convert.ToInt32(checkBox.Name.Substring(checkBox.Name.Length - 1, 1));
            switch (index)
            {
                // Reg 4 bit 3 is set in both branches; only reg 3 bit 6 follows the sampling-clock
                // checkbox.
                case 0:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(4, 3, 1, 1);
                        Reg_Count(3, 6, 1, 1);
                        break;
                    }
                    else
                    {
                        Reg_Count(4, 3, 1, 1);
                        Reg_Count(3, 6, 1, 0);
                        break;
                    }
                // Turning RX1 on sets reg 0 bit 19, reg 0 bits 5 to 8 and reg 4 bit 19, and resets
                // OutputMode to entry 1, whose handler rewrites the output bits; turning it off
                // clears the same bits and leaves the output selection alone.
                case 1:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(0, 19, 1, 1);
                        Reg_Count(0, 5, 4, 15);
                        Reg_Count(4, 19, 1, 1);
                        OutputMode[index].SelectedIndex = 1;
                        break;
                    }
                    else
                    {
                        Reg_Count(0, 19, 1, 0);
                        Reg_Count(0, 5, 4, 0);
                        Reg_Count(4, 19, 1, 0);
                        break;
                    }
                // Same as RX1 but with reg 9 in place of reg 0 and reg 11 in place of reg 4.
                case 2:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(9, 19, 1, 1);
                        Reg_Count(9, 5, 4, 15);
                        Reg_Count(11, 19, 1, 1);
                        OutputMode[index].SelectedIndex = 1;
                        break;
                    }
                    else
                    {
                        Reg_Count(9, 19, 1, 0);
                        Reg_Count(9, 5, 4, 0);
                        Reg_Count(11, 19, 1, 0);
                        break;
                    }
                default: break;
            }
            // Reapplies the switch-based IsEnabled bindings, replacing any test-mode bindings on
            // the same controls.
            ControlsBinding();
        }

        //选择通道AGC模式命令改变时的寄存器改变(1为RX1，2为RX2)
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            int index = Convert.ToInt32(checkBox.Name.Substring(checkBox.Name.Length - 1, 1));
            // AGC on swaps the PGA and IFA lists for one automatic entry and sets bit 4 of reg 0
            // (RX1) or reg 9 (RX2); off restores the manual lists and clears that bit. Clearing
            // the lists raises SelectionChanged with -1, which Reg_Count ignores.
            if (AGC[index].IsChecked == true)
            {
                PGAGain[index].Items.Clear();
                PGAGain[index].Items.Add("自动调节");
                PGAGain[index].SelectedIndex = 0;
                IFAGain[index].Items.Clear();
                IFAGain[index].Items.Add("自动调节");
                IFAGain[index].SelectedIndex = 0;
                if (index == 1)
                {
                    Reg_Count(0, 4, 1, 1);
                }
                else
                {
                    Reg_Count(9, 4, 1, 1);
                }
                // Reg 2 bit 3 is shared by both channels: cleared while AGC is on, set when off,
                // so the last AGC click on either channel decides it.
                Reg_Count(2, 3, 1, 0);
            }
            else
            {
                PGAGain[index].Items.Clear();
                // Manual PGA list from 0 to 47 dB, index equal to gain.
                for (int i = 0; i < 48; i++)
                {
                    PGAGain[index].Items.Add((i * 1) + "dB");
                }
                PGAGain[index].SelectedIndex = 0;
                IFAGain[index].Items.Clear();
                IFAGain[index].Items.Add("0dB");
                for (int i = 2; i < 5; i++)
                {
                    IFAGain[index].Items.Add((i * 4) + "dB");
                }
                IFAGain[index].SelectedIndex = 0;
                if (index == 1)
                {
                    Reg_Count(0, 4, 1, 0);
                }
                else
                {
                    Reg_Count(9, 4, 1, 0);
                }
                Reg_Count(2, 3, 1, 1);
            }
            // Refresh the total, since the gain lists were just rebuilt.
            ChannelGain(index);
        }

        //计算通道总增益
        private void ChannelGain(int index)
        {
            // Under AGC only the RF stage counts: RF index 3 shows 3*6+22 = 40dB.
            if (AGC[index].IsChecked == true)
            {
                Double RXsum;
                RXsum = RFGain[index].SelectedIndex * 6 + 22;
                AngGain[index].Text = RXsum.ToString()+"dB";
            }
            else
            {
                // Manual mode adds PGA index dB and, for IFA index n above 0, 4(n+1) dB: RF 3, PGA
                // 10 and IFA 2 give 40+10+12 = 62dB.
                Double RXsum = RFGain[index].SelectedIndex * 6 + 22;
                if (PGAGain[index].SelectedIndex != 0)
                {
                    RXsum = RXsum + PGAGain[index].SelectedIndex * 1;
                }
                if (IFAGain[index].SelectedIndex != 0)
                {
                    RXsum = RXsum + (IFAGain[index].SelectedIndex + 1) * 4;
                }
                AngGain[index].Text = RXsum.ToString()+"dB";
            }
        }

        /// <summary>
        /// LPF index dB plus 4(n+1) dB for PPA index n above 0; the defaults LPF 10 and PPA 3 give
        /// 10+16 = 26dB, always shown in AngGain slot 3.
        /// </summary>
        private void ChannelGainTX(int index)
        {
            Double TXsum = LPFGain[index].SelectedIndex * 1;
            if (PPAGain[index].SelectedIndex != 0)
            {
                TXsum = TXsum + (PPAGain[index].SelectedIndex + 1) * 4;
            }
            AngGain[3].Text = TXsum.ToString()+"dB";
        }

        //三通OfDM的通道增益关系(手动增益时寄存器的数据)
        private void Reg_PGA_IFA(int index)
        {
            // Writes the IFA index into bits 12-13 and the PGA index into bits 14-19 of reg 3 for
            // RX1 or reg 10 for RX2; the six-bit PGA field holds the manual range 0 to 47.
            if (index == 1)
            {
                Reg_Count(3, 12, 2, IFAGain[index].SelectedIndex);
                Reg_Count(3, 14, 6, PGAGain[index].SelectedIndex);
            }
            else
            {
                Reg_Count(10, 14, 6, PGAGain[index].SelectedIndex);
                Reg_Count(10, 12, 2, IFAGain[index].SelectedIndex);
            }
        }

        //选择增益设定命令改变时的寄存器改变(1为RX1，2为RX2)
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));
            // Updates the displayed total first, then the register fields. RF index n is stored
            // one-hot as 2^n in bits 11-14 of reg 0 (RX1) or reg 9 (RX2): index 3 writes 8,
            // setting bit 14. Under AGC only this RF field is written; in manual mode the PGA and
            // IFA fields are written too.
            ChannelGain(index);
            if (index == 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    Reg_Count(0, 11, 4, Convert.ToInt32(Math.Pow(2, RFGain[index].SelectedIndex)));
                }
                else
                {
                    Reg_Count(0, 11, 4, Convert.ToInt32(Math.Pow(2, RFGain[index].SelectedIndex)));
                    Reg_Count(3, 14, 6, PGAGain[index].SelectedIndex);
                    Reg_Count(3, 12, 2, IFAGain[index].SelectedIndex);
                    Reg_PGA_IFA(1);
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Reg_Count(9, 11, 4, Convert.ToInt32(Math.Pow(2, RFGain[index].SelectedIndex)));
                }
                else
                {
                    Reg_Count(9, 11, 4, Convert.ToInt32(Math.Pow(2, RFGain[index].SelectedIndex)));
                    Reg_Count(10, 14, 6, PGAGain[index].SelectedIndex);
                    Reg_Count(10, 12, 2, IFAGain[index].SelectedIndex);
                    Reg_PGA_IFA(2);
                }
            }
        }

        //时钟提供者选择时钟源时更改采样率
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any reference change recomputes the displayed sampling rate from Crystal_Sam0,
            // whichever selector changed.
            SamClock_Count();
        }

        /// <summary>
        /// Computes the rate like SamClock_Count but always divides by the selected divider,
        /// ignoring SamClock_FreDiv_Allow; no register bit is written.
        /// </summary>
        private void SamVCOChanged(object sender, RoutedEventArgs e)
        {
            {
                Double Crystal;
                Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
                Double CrystalSam;
                CrystalSam = (19 + SamOutDIV.SelectedIndex) * Crystal / fpb_Value[SamClock_FreDiv.SelectedIndex];
                SamClock.Text = CrystalSam.ToString();
                
            }
        }

        //接受键盘输入，但限制类型,并显示在箱子中
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Marks typed text as handled, so it is not inserted, whenever it contains a character
            // other than a digit or '.'; several dots still pass and are caught when LO_Changed
            // parses.
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        //点击时全选本振文本框
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            // The slot comes from the name's last digit, so LO_RX1, LO_RX2 and LO_TX3 select slots
            // 1, 2 and 3.
            int index = Convert.ToInt32(textbox.Name.Substring(textbox.Name.Length - 1, 1));
            LO[index].SelectAll();
        }

        //点击时全选采样时钟文本框输入的值
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }


        //文本框中本振的大小变化时的计算过程
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int index = Convert.ToInt32(textbox.Name.Substring(textbox.Name.Length - 1, 1));
            // Empty text is skipped, so clearing the box while editing raises no message.
            if (LO[index].Text != "")
            {
                try
                {
                    double i = double.Parse(LO[index].Text);
                    int intfreq;
                    int df;
                    // Above 1601 the text is reset to the slot's default, which raises TextChanged
                    // again and runs this handler on the default; this call then goes on with the
                    // rejected value, which falls outside the 1200 to 1600 window and writes
                    // nothing. Values below 1200 or between 1600 and 1601 also write nothing.
                    if (i > 1601)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[index].Text = DefaultLO[index - 1].ToString();
                    }
                    if (i >= 1200 && i <= 1600)
                    {
                        // num is twice the LO over the selected reference, split into an 11-bit
                        // integer part and a fraction scaled by 2^20-3 and rounded. LO 1284 with
                        // Crystal_Value 10 gives num 256.8, intfreq 256, and df = 0.8*1048573+0.5
                        // truncated to 838858.
                        double num = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                        intfreq = (int)num;
                        df = (int)((num - intfreq) * (Math.Pow(2, 20) - 3) + 0.5);
                        switch (index)
                        {
                            case 1:
                                Reg_Count(5, 9, 11, intfreq);
                                // An exact multiple switches to integer mode by setting reg 5 bit
                                // 6 and leaves the fractional register untouched; LO 1580 with
                                // Crystal_Value 20 gives num 158 and df 0.
                                if (df == 0)
                                {
                                    Reg_Count(5, 6, 1, 1);
                                    IntMode[index].SelectedIndex = 1;
                                }
                                else
                                {
                                    Reg_Count(5, 6, 1, 0);
                                    Reg_Count(7, 0, 20, df);
                                    IntMode[index].SelectedIndex = 0;
                                }
                                break;
                            case 2:
                                Reg_Count(12, 9, 11, intfreq);
                                if (df == 0)
                                {
                                    Reg_Count(12, 6, 1, 1);
                                    IntMode[index].SelectedIndex = 1;
                                }
                                else
                                {
                                    Reg_Count(12, 6, 1, 0);
                                    Reg_Count(14, 0, 20, df);
                                    IntMode[index].SelectedIndex = 0;
                                }
                                break;
                            default: break;
                        }
                    }
                }
                catch
                {
                    // A parse failure is reported as extra decimal points, since InputLimited lets
                    // only digits and dots through, and the default is restored.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();
                }
            }
        }

        //时钟提供者与本振结合时的计算以及文本框中本振的大小变化时的计算过程
        private void samLO_Changed(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // A Crystal_Sam0 change copies its choice to both receive selectors, which raises
            // their SelectionChanged and reruns this handler for each, then recomputes slots 1 and
            // 2 itself; a change in slot 1, 2 or 3 recomputes only that slot.
            int index = Convert.ToInt32(comboBox.Name.Substring(comboBox.Name.Length - 1, 1));
            int j = 1;
            if (index == 0)
            {
                index = 1;
                Crystal[2].SelectedIndex = Crystal[1].SelectedIndex = Crystal[0].SelectedIndex;
                j = 2;
            }
            for (int i = 1; i <= j; i++)
            {
                if (LO[index].Text != "")
                {
                    try
                    {
                        double a = double.Parse(LO[index].Text);
                        int intfreq;
                        int df;
                        if (a > 1601)
                        {
                            MessageBox.Show("超出通道支持的本振范围");
                            LO[index].Text = DefaultLO[index - 1].ToString();
                        }
                        if (a >= 1200 && a <= 1600)
                        {
                            // Same integer and fraction split as LO_Changed, using the slot's own
                            // reference selector.
                            double num = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                            intfreq = (int)num;
                            df = (int)((num - intfreq) * (Math.Pow(2, 20) - 3) + 0.5);
                            switch (index)
                            {
                                case 0:
                                    Double Crystal;
                                    Crystal = Double.Parse(SamClock.Text);
                                    Double CrystalSam0;
                                    CrystalSam0 = Crystal_Value[Crystal_Sam0.SelectedIndex];
                                    Double CrystalSam;
                                    CrystalSam = (30 + SamOutDIV.SelectedIndex) * CrystalSam0 / Crystal;
                                    Reg_Count(5, 0, 4, Convert.ToInt32(CrystalSam));
                                    break;
                                case 1:
                                    Reg_Count(5, 9, 11, intfreq);
                                    if (df == 0)
                                    {
                                        Reg_Count(5, 6, 1, 1);
                                        IntMode[index].SelectedIndex = 1;
                                    }
                                    else
                                    {
                                        Reg_Count(5, 6, 1, 0);
                                        Reg_Count(7, 0, 20, df);
                                        IntMode[index].SelectedIndex = 0;
                                    }
                                    break;
                                case 2:
                                    Reg_Count(12, 9, 11, intfreq);
                                    if (df == 0)
                                    {
                                        Reg_Count(12, 6, 1, 1);
                                        IntMode[index].SelectedIndex = 1;
                                    }
                                    else
                                    {
                                        Reg_Count(12, 6, 1, 0);
                                        Reg_Count(14, 0, 20, df);
                                        IntMode[index].SelectedIndex = 0;
                                    }
                                    break;
                                default: break;
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("请勿输入多个小数点");
                        LO[index].Text = DefaultLO[index - 1].ToString();
                    }
                }
                // Move to the next slot for the second pass when both receive channels are being
                // recomputed.
                index = index + 1;
            }
        }

        //时钟提供者选择
        private void SamClock_Count()
        {
            Double Crystal;
            Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
            Double CrystalSam;
            // The rate is (19 + SamOutDIV index), which is the selected divider value, times the
            // reference, divided by the frequency divider when SamClock_FreDiv_Allow is checked.
            // The defaults give 31*10/5 = 62, and 310 with the divider off. No register is written
            // and the warning colour is not refreshed.
            CrystalSam = (19+SamOutDIV.SelectedIndex) * Crystal / (SamClock_FreDiv_Allow.IsChecked == true ? fpb_Value[SamClock_FreDiv.SelectedIndex] : 1);
            SamClock.Text = CrystalSam.ToString();
        }

        /// <summary>
        /// Any Testmode box acts for all four, and setting IsChecked in code raises no Click, so
        /// this runs once per user click. Turning on sets reg 15 bit 0 and ends with
        /// ControlsBinding, so controls follow their enable switches; turning off clears the bit
        /// and binds controls to the now unchecked Testmode boxes, which disables them.
        /// </summary>
        private void Testmode_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            int index = Convert.ToInt32(checkBox.Name.Substring(checkBox.Name.Length - 1, 1));
            if (Testmode[index].IsChecked == true)
            {
                Reg_Count(15, 0, 1, 1);
                for (int i = 1; i <= 4; i++)
                {
                    Testmode[i].IsChecked = true;
                }
                testmode_ControlsBinding();
                ControlsBinding();
            }
            else
            {
                Reg_Count(15, 0, 1, 0);
                for (int i = 1; i <= 4; i++)
                {
                    Testmode[i].IsChecked = false;
                }
                testmode_ControlsBindings();
            }
        }

        /// <summary>
        /// Shows or hides the divider selector and recomputes the rate with or without it;
        /// SelectedIndex + 1 equals the fpb_Value entry. No register bit is written here.
        /// </summary>
        private void SamClock_FreaDiv_Allow_Click(object sender, RoutedEventArgs e)
        {
            if (SamClock_FreDiv_Allow.IsChecked == true)
            {
                SamClock_FreDiv.Visibility = Visibility.Visible;
                Double CrystalSam;
                {
                    Double Crystal;
                    Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                    / (SamClock_FreDiv.SelectedIndex + 1);
                }
                SamClock.Text = CrystalSam.ToString("");
                SamClock_Tips();
            }
            else
            {
                SamClock_FreDiv.Visibility = Visibility.Hidden;
                Double CrystalSam;
                {
                    Double Crystal;
                    Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                    / 1;
                }
                SamClock.Text = CrystalSam.ToString("");
                SamClock_Tips();
            }
        }

        /// <summary>
        /// Writes the divider value, 19 to 34, into the six-bit field at reg 3 bits 0-5, so the
        /// default 31 writes 31, then refreshes the rate and its warning colour.
        /// </summary>
        private void SamOutDIVChanged(object sender, SelectionChangedEventArgs e)
        {
            Double CrystalSam;
            {
                Double Crystal;
                Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
                if (SamClock_FreDiv_Allow.IsChecked == true)
                {
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                     / (SamClock_FreDiv.SelectedIndex + 1);
                }
                else
                {
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                  / 1;
                }

            }
            Reg_Count(3, 0, 6, SamOutDIV.SelectedIndex + 19);
            SamClock.Text = CrystalSam.ToString("");
            SamClock_Tips();
        }

        /// <summary>
        /// Writes the divider, 1 to 15, into reg 5 bits 0-3 even when the divider is disabled; reg
        /// 5 bit 6 and bits 9-19, used by RX1's LO, are left alone.
        /// </summary>
        private void SamClock_FreDiv_Changed(object sender, SelectionChangedEventArgs e)
        {
            Double CrystalSam;
            {
                Double Crystal;
                Crystal = Crystal_Value[Crystal_Sam0.SelectedIndex];
                if (SamClock_FreDiv_Allow.IsChecked == true)
                {
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                     / (SamClock_FreDiv.SelectedIndex + 1);
                }
                else
                {
                    CrystalSam = (SamOutDIV.SelectedIndex + 19) * Crystal
                  / 1;
                }
            }
            Reg_Count(5, 0, 4, SamClock_FreDiv.SelectedIndex + 1);
            SamClock.Text = CrystalSam.ToString("");
            SamClock_Tips();
        }

        /// <summary>
        /// Highlights rates of 25 or less and 70 or more: the default 62 stays white, while 34*20 =
        /// 680 with the divider off turns orange-red. The text must parse as a number.
        /// </summary>
        private void SamClock_Tips()
        {
            Double CrystalSam;
            CrystalSam = Double.Parse(SamClock.Text);
            if (CrystalSam <= 25 || CrystalSam >= 70)
            {
                SamClock.Background = Brushes.OrangeRed;
            }
            else
            {
                SamClock.Background = Brushes.White;
            }
        }
    }
}
