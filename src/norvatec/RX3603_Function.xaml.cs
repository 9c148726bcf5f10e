/*
 * Edits twenty-six 20-bit device registers, each kept as a five-digit hex string in a generated
 * read-only text box, and exchanges them with the device over a serial port one byte at a time.
 * The constructor builds the register grid, fills it from a default file and then fills the combo
 * boxes, before handlers are attached. After that, every control handler goes through Reg_Count:
 * it parses one register's text into bits, patches a field and writes the hex back. Handlers find
 * their channel slot from the last character of the sender's name. Enable states come from data
 * bindings to the channel switches or the test-mode boxes, and the registers can be saved and
 * loaded in several text layouts.
 */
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
using Microsoft.Win32;

namespace norvatec
{
    public partial class RX3603_Function : Window
    {
        /// <summary>
        /// Signature shared by the two public events below; it matches a routed click handler, so
        /// the window's own click arguments can be passed on unchanged.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        // Constants
        static int NumOfRegs = 26;
        /// <summary>
        /// Each register is five hex characters, so RegBytes * 4 = 20 bits is the width used by
        /// every bit-array routine here; file slots are RegBytes + 1 = 6 bytes because a separator
        /// follows each value.
        /// </summary>
        static int RegBytes = 5;
        /// <summary>
        /// Rows per column in the generated register grid; with 26 registers this gives columns of
        /// 7, 7, 7 and 5.
        /// </summary>
        static int ListRow = 7;

        /// <summary>
        /// Start-up LO text for slots 1, 2 and 3, read as DefaultLO[i - 1]; LO_Changed and
        /// samLO_Changed also fall back to these when parsing fails.
        /// </summary>
        static double[] DefaultLO = { 2479.51, 1284.0, 1615.68 };
        /// <summary>
        /// Default register file, read at start-up and again whenever a loaded file is rejected.
        /// </summary>
        private string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3603_RegsList.txt";

        /// <summary>
        /// Ten-byte write frame sent once per register; Send_Regs_Click fills the XX positions with
        /// the register index (position 5) and with parts of its hex text (positions 6 to 8).
        /// </summary>
        static string[] DealSend = new string[] { "AA", "02", "01", "05", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Byte the device must send back after each position of the write frame; any other byte
        /// counts as a failed attempt and restarts that register.
        /// </summary>
        static string[] DealBackS = new string[] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };

        /// <summary>
        /// Read frame: positions 0 to 6 are checked against DealBackR like a write, while positions
        /// 7 to 9 are each sent to clock out one data byte, so the XX entries of DealBackR are
        /// never compared.
        /// </summary>
        static string[] DealRead = new string[] { "AA", "01", "01", "05", "01", "XX", "55", "08", "08", "08" };
        static string[] DealBackR = new string[] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Only one crystal frequency is offered, so every Crystal combo box has a single item and
        /// index 0 is the only index used into this table and the two below.
        /// </summary>
        static double[] Crystal_Value = new double[] { 10.0 };
        /// <summary>
        /// Field values picked by crystal index: this table feeds the 3-bit fields at bit 9 of
        /// registers 2 and 11, the next one the 8-bit field at bit 4 of register 25.
        /// </summary>
        static int[] Crystalsam_Value = new int[] { 3, 4, 5, 5, 6 };
        static int[] Crystaltx_Value = new int[] { 32, 42, 52, 61, 83 };

        static double[] CenterFreq_Value = new double[] { 0.0, 4.0, 6.0, 8.0, 10.0, 12.0, 14.0, 16.0, 18.0 };
        static double[] BandWidth_Value = new double[] { 0.2, 2.0, 4.0, 5.0, 8.0, 10.0, 12.0, 16.0, 20.0, 25.0, 30.0, 40.0 };
        /// <summary>
        /// Gain in dB for each RX1 RF gain index; the same table labels the combo box items and is
        /// summed in ChannelGain, so items and arithmetic stay in step.
        /// </summary>
        static double[] LNA1_Value = new double[] { 25.0, 27.5, 29.5, 30.5, 31.5, 32.0, 32.5, 33.0, 33.4 };
        /// <summary>
        /// Same role for RX2, with five entries.
        /// </summary>
        static double[] LNA2_Value = new double[] { 23.5, 23.8, 24.5, 24.7, 25.0 };

        // UI Elements
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        /// <summary>
        /// Register names and value boxes are created in code by RegsList_Layout; RegsList[i].Text
        /// is the working copy of register i that every handler edits and that Send_Regs_Click
        /// transmits.
        /// </summary>
        private Label[] RegsLabel = new Label[NumOfRegs];

        private int[] ISEL = new int[5];
        private int[] QTune = new int[5];
        private int[] BW_Index = new int[5];
        private int[] Num_Index = new int[5];

        /// <summary>
        /// Control arrays share one slot convention: 1 and 2 are the receive channels, 3 the
        /// transmit channel, and 0 and 4 the sampling-clock controls. The slot comes from the last
        /// character of the sender's Name, so renaming a control in the markup changes which slot
        /// it drives. Slots that Default_Load does not assign stay null.
        /// </summary>
        private TextBox[] LO = new TextBox[5];
        private CheckBox[] Switch = new CheckBox[5];
        private CheckBox[] Testmode = new CheckBox[5];
        private ComboBox[] Crystal = new ComboBox[5];
        private CheckBox[] AGC = new CheckBox[5];
        private ComboBox[] MixGain = new ComboBox[5];
        private ComboBox[] RFGain = new ComboBox[5];
        private ComboBox[] PGAGain = new ComboBox[5];
        private ComboBox[] IFAGain = new ComboBox[5];
        private ComboBox[] LPFGain = new ComboBox[5];
        private ComboBox[] PPAGain = new ComboBox[5];
        private TextBox[] AngGain = new TextBox[5];
        private ComboBox[] CenterFreq = new ComboBox[5];
        private ComboBox[] BandWidth = new ComboBox[5];
        private ComboBox[] OutputMode = new ComboBox[5];
        private ComboBox[] BZMode = new ComboBox[5];
        private ComboBox[] BitMode = new ComboBox[5];
        private ComboBox[] Sam = new ComboBox[5];
        /// <summary>
        /// True while the serial port is open, as returned by MainWindow.PortOpen or PortClose;
        /// Read_Regs_Click and Send_Regs_Click also require Port1.IsOpen.
        /// </summary>
        private bool COM_Bool = false;

        /*关闭父窗口*/
        private bool OwnerShow = true;

        /// <summary>
        /// Order matters: the boxes must exist before the file is loaded into them, and
        /// Default_Load patches fields into the loaded text, so start-up defaults are applied on
        /// top of the file contents.
        /// </summary>
        public RX3603_Function()
        {
            InitializeComponent();

            // 生成寄存器标签
            RegsList_Layout(ListRow);
            // 配置读取函数
            RegsList_Load(RegsList_Path);
            // 默认设置
            Default_Load();
        }

        public event myDelegate support_Click;
        /// <summary>
        /// Support details are published through MainWindow's static fields just before the event
        /// fires, and only when something has subscribed.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }

        public event myDelegate RX3603_select_click;
        /// <summary>
        /// Raises the selection event, then closes this window with OwnerShow cleared, so the owner
        /// is not made visible again.
        /// </summary>
        private void RX3603_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3603_select_click != null)
            {
                RX3603_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// Closes the serial port if it is open, shows the owner unless OwnerShow was cleared, then
        /// closes the window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool == true)
            {
                COM_Bool= MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow == true)
            {
                Owner.Visibility = Visibility.Visible;
            }
            this.Close();
        }

        /// <summary>
        /// 默认设置
        /// </summary>
        private void Default_Load()
        {
            //获取现有端口
            COM_ComboBox.Items.Clear();
            // Combo boxes get their items and start selections here, before EventsAdd attaches
            // handlers, so none of these selections writes a register; Regs_Count writes the
            // register defaults afterwards.
            string[] Ports = SerialPort.GetPortNames();
            for (int i = 0; i < Ports.Length; i++)
            {
                COM_ComboBox.Items.Add(Ports[i]);
            }
            // An exception from selecting the first entry is reported as no serial port having
            // been found.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            // LO text comes from DefaultLO before LO_Changed is attached, so at start-up the LO
            // registers keep their values from the file.
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_TX3;
            for (int i = 1; i <= 3; i++) { LO[i].Text = DefaultLO[i - 1].ToString(); }

            // 62 matches the clock divider defaults set below: 10 MHz / 5 * 31 = 62 MHz (see
            // SamOutDIVChanged).
            SamClockdata.Text = SamClock.Text = "62";

            // Switch[0] starts unchecked; SwitchClick maps slot 0 to bit 10 of register 9.
            Switch[0] = SamClock_Switch0; Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_TX3; Switch[4] = SamClock_Switch4;
            Switch[0].IsChecked = false;
            Testmode[1] = Testmode1; Testmode[2] = Testmode2; Testmode[3] = Testmode3; Testmode[4] = Testmode4;

            // Crystal_Sam0 drives the shared sampling clock, since SamClock_Count reads
            // Crystal[0]; slots 1 to 3 also hold the single crystal entry.
            Crystal[0] = Crystal_Sam0; Crystal[1] = Crystal_Sam1; Crystal[2] = Crystal_Sam2; Crystal[3] = Crystal_Sam3;
            for (int i = 0; i <= 3; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 1; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }

            AGC[1] = AGCSwitch_RX1; AGC[2] = AGCSwitch_RX2;
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2;

            AngGain[3] = AngGain_TX;

            MixGain[1] = MixGain_RX1; MixGain[2] = MixGain_RX2;
            MixGain[1].Items.Clear();
            // RX1 mixer items are 0, 2, 4, 6 dB and RX2 items are 0, 5.5, 11, 16.5 dB; ChannelGain
            // multiplies the index by the same step, so index 3 adds 6 or 16.5 dB.
            for (int i = 0; i < 4; i++) { MixGain[1].Items.Add(i * 2 + "dB"); }
            MixGain[1].SelectedIndex = 3;
            MixGain[2].Items.Clear();
            for (int i = 0; i < 4; i++) { MixGain[2].Items.Add(i * 5.5 + "dB"); }
            MixGain[2].SelectedIndex = 3;

            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2;
            RFGain[1].Items.Clear();
            for (int i = 0; i < 9; i++) { RFGain[1].Items.Add(LNA1_Value[i] + "dB"); }
            RFGain[1].SelectedIndex = 8;
            RFGain[2].Items.Clear();
            for (int i = 0; i < 5; i++) { RFGain[2].Items.Add(LNA2_Value[i] + "dB"); }
            RFGain[2].SelectedIndex = 2;

            PGAGain[1] = PGAGain_RX1; PGAGain[2] = PGAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 48; j++) { PGAGain[i].Items.Add(j * 1 + "dB"); }
                PGAGain[i].SelectedIndex = 0;
            }

            IFAGain[1] = IFAGain_RX1; IFAGain[2] = IFAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("0dB");
                // IFA items are 0, 8, 12, 16 dB; ChannelGain rebuilds any index other than 0 as
                // (index + 1) * 4.
                for (int j = 2; j < 5; j++) { IFAGain[i].Items.Add(j * 4 + "dB"); }
                IFAGain[i].SelectedIndex = 0;
            }

            LPFGain[1] = LPFGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                LPFGain[i].Items.Clear();
                // TX LPF items run from 0 to 14 dB in 1 dB steps, starting at index 10.
                for (int j = 0; j < 15; j++) { LPFGain[i].Items.Add(j * 1 + "dB"); }
                LPFGain[i].SelectedIndex = 10;
            }
            PPAGain[1] = PPAGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                PPAGain[i].Items.Clear();
                PPAGain[i].Items.Add("0dB");
                // PPA items are 0, 6, 11, 16 dB; ChannelGainTX rebuilds index n > 0 as (n - 1) * 5
                // + 6.
                for (int j = 0; j < 3; j++) { PPAGain[i].Items.Add(j * 5 + 6 + "dB"); }
                PPAGain[i].SelectedIndex = 3;
            }

            Sam[2] = Samyfp; Sam[3] = SamOutDIV;
            // Samyfp offers dividers 1 to 15 (index 4 selects 5) and SamOutDIV offers multipliers
            // 19 to 34 (index 12 selects 31). The dB suffix is only label text, because the
            // handlers use 1 + index and 19 + index.
            SamVCO2.Text = "5"; Samyfp1.Text = "5";
            for (int i = 2; i <= 2; i++)
            {
                Sam[i].Items.Clear();
                for (int j = 1; j < 16; j++) { Sam[i].Items.Add(j * 1 + "dB"); }
                Sam[i].SelectedIndex = 4;
            }
            for (int i = 3; i <= 3; i++)
            {
                Sam[i].Items.Clear();
                for (int j = 19; j < 35; j++) { Sam[i].Items.Add(j * 1 + "dB"); }
                Sam[i].SelectedIndex = 12;
            }

            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                OutputMode[i].Items.Clear();
                // Index order matters: OutputModeChanged maps indices 0 to 3 to register fields,
                // and SwitchClick selects index 2 when a receive channel is switched on.
                OutputMode[i].Items.Add("关断输出(高阻)");
                OutputMode[i].Items.Add("模拟差分");
                OutputMode[i].Items.Add("模拟单端");
                OutputMode[i].Items.Add("4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }

            BitMode[1] = BitMode_RX1; BitMode[2] = BitMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                BitMode[i].Items.Clear();
                // BitModeChanged writes the selected index straight into bit 3 of register 3 or
                // 12.
                BitMode[i].Items.Add("补码输出");
                BitMode[i].Items.Add("原码输出");
                BitMode[i].SelectedIndex = 0;
            }

            BZMode[1] = BZMode_RX1; BZMode[2] = BZMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                BZMode[i].Items.Clear();
                // BZModeChanged maps index 0 and 1 to a register bit and to a fixed LO text for
                // each channel.
                BZMode[i].Items.Add("低本振");
                BZMode[i].Items.Add("高本振");
            }
            BZMode[1].SelectedIndex = 0; BZMode[2].SelectedIndex = 1;

            // These lists replace the dB lists filled above, so both channels start with the
            // single automatic entry that AGCMode uses when AGC is checked.
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("自动调节");
                PGAGain[i].SelectedIndex = 0;

                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("自动调节");
                IFAGain[i].SelectedIndex = 0;
            }

            // 事件绑定
            EventsAdd();

            //寄存器计算
            Regs_Count();

            // Shows the summed channel gains once, because the selections above were made before
            // GainChanged was attached.
            for (int i = 1; i <= 2; i++) ChannelGain(i);
            ChannelGainTX(1);

            //控件绑定
            ControlsBinding();

            //控件禁用绑定
            testmode_ControlsBindings();

            //提示信息
            Tooltips();
        }

        private void Tooltips()
        {
            LO[1].ToolTip = "仅支持高低本振设置";
            LO[2].ToolTip = "支持本振范围1.2GHz~1.6GHz";
        }

        // 事件 绑定
        private void EventsAdd()
        {
            //事件绑定
            for(int i=1;i<=2;i++)
            {
                // Both receive channels get the same handlers; each handler tells RX1 from RX2 by
                // the trailing digit of the sender's name.
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BZMode[i].SelectionChanged += BZModeChanged;
                BitMode[i].SelectionChanged += BitModeChanged;

                // A crystal change first refreshes the sampling clock (CrystalChanged) and then
                // recomputes that path's LO registers (samLO_Changed), in the order the handlers
                // are attached.
                Crystal[i].SelectionChanged += CrystalChanged;
                Crystal[i].SelectionChanged += samLO_Changed;
                AGC[i].Click += AGCMode;

                MixGain[i].SelectionChanged += GainChanged;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                // Selecting all on mouse capture lets a click replace the whole LO value; every
                // text change recomputes the LO registers.
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;

                Switch[i].Click += SwitchClick;
                Testmode[i].Click += Testmode_Click;
            }
            // TX gain combo boxes feed GainChangedTX, which always works on slot 1 of LPFGain and
            // PPAGain.
            LPFGain[1].SelectionChanged += GainChangedTX;
            PPAGain[1].SelectionChanged += GainChangedTX;

            Switch[3].Click += SwitchClick;
            Switch[4].Click += SwitchClick;
            Testmode[3].Click += Testmode_Click;
            Testmode[4].Click += Testmode_Click;

            LO[3].GotMouseCapture += LO_Click;
            LO[3].TextChanged += LO_Changed;

            // Slot 0 gets only a switch handler and the crystal handlers; there is no Testmode[0].
            int first = 0;
            Switch[first].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            Crystal[3].SelectionChanged += CrystalChanged;
            Crystal[0].SelectionChanged += samLO_Changed;
            Crystal[3].SelectionChanged += samLO_Changed;
            SamOutDIV.SelectionChanged += SamOutDIVChanged;
            Samyfp.SelectionChanged += SamyfpChanged;
        }

        /// <summary>
        /// Used when test mode is turned on: it ties only each switch's IsEnabled to its test-mode
        /// box, and ControlsBinding then rebinds the other controls to the switches.
        /// </summary>
        private void testmode_ControlsBinding()
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding testmode_Bingding = new Binding();
                testmode_Bingding.Source = Testmode[i];
                testmode_Bingding.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(IsEnabledProperty, testmode_Bingding);
            }

            Binding testmode_Bingding3 = new Binding();
            testmode_Bingding3.Source = Testmode[3];
            testmode_Bingding3.Path = new PropertyPath("IsChecked");
            Switch[3].SetBinding(IsEnabledProperty, testmode_Bingding3);

            Binding testmode_Bingding4 = new Binding();
            testmode_Bingding4.Source = Testmode[4];
            testmode_Bingding4.Path = new PropertyPath("IsChecked");
            Switch[4].SetBinding(IsEnabledProperty, testmode_Bingding4);
        }
        /// <summary>
        /// Used at start-up and when test mode is turned off: it binds every channel control, not
        /// just the switch, to its test-mode box. SetBinding replaces an earlier binding on the
        /// same property, so this overrides ControlsBinding, and with test mode off all these
        /// controls are disabled.
        /// </summary>
        private void testmode_ControlsBindings()
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding testmode_Bingding = new Binding();
                testmode_Bingding.Source = Testmode[i];
                testmode_Bingding.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                // One Binding object serves every target of a channel; each SetBinding call
                // creates its own binding expression from it.
                LO[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                Crystal[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                OutputMode[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                BZMode[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                BitMode[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                IFAGain[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                AGC[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                AngGain[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                MixGain[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                RFGain[i].SetBinding(IsEnabledProperty, testmode_Bingding);
                PGAGain[i].SetBinding(IsEnabledProperty, testmode_Bingding);
            }

            Binding testmode_Bingding3 = new Binding();
            testmode_Bingding3.Source = Testmode[3];
            testmode_Bingding3.Path = new PropertyPath("IsChecked");
            Switch[3].SetBinding(IsEnabledProperty, testmode_Bingding3);
            LO[3].SetBinding(IsEnabledProperty, testmode_Bingding3);
            LPFGain[1].SetBinding(IsEnabledProperty, testmode_Bingding3);
            PPAGain[1].SetBinding(IsEnabledProperty, testmode_Bingding3);
            AngGain[3].SetBinding(IsEnabledProperty, testmode_Bingding3);
            Crystal[3].SetBinding(IsEnabledProperty, testmode_Bingding3);


            Binding testmode_Bingding4 = new Binding();
            testmode_Bingding4.Source = Testmode[4];
            testmode_Bingding4.Path = new PropertyPath("IsChecked");
            Switch[4].SetBinding(IsEnabledProperty, testmode_Bingding4);
            Samyfp1.SetBinding(IsEnabledProperty, testmode_Bingding4);
            Samyfp.SetBinding(IsEnabledProperty, testmode_Bingding4);
            SamVCO2.SetBinding(IsEnabledProperty, testmode_Bingding4);
            SamOutDIV.SetBinding(IsEnabledProperty, testmode_Bingding4);
            SamClock.SetBinding(IsEnabledProperty, testmode_Bingding4);
            SamClockdata.SetBinding(IsEnabledProperty, testmode_Bingding4);
            Crystal_Sam0data.SetBinding(IsEnabledProperty, testmode_Bingding4);
            Samyfpdata.SetBinding(IsEnabledProperty, testmode_Bingding4);
            SamOutDIVdata.SetBinding(IsEnabledProperty, testmode_Bingding4);
            Crystal[0].SetBinding(IsEnabledProperty, testmode_Bingding4);
        }
        /// <summary>
        /// Binds each channel control's IsEnabled to that channel's switch, so unchecking a switch
        /// disables its settings. It runs again on every switch click and after test mode is turned
        /// on, which puts these bindings back over the test-mode ones.
        /// </summary>
        private void ControlsBinding()
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding Switch_Bingding = new Binding();
                Switch_Bingding.Source = Switch[i];
                Switch_Bingding.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                Crystal[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                OutputMode[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                BZMode[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                BitMode[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                IFAGain[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                AGC[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                AngGain[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                MixGain[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                RFGain[i].SetBinding(IsEnabledProperty, Switch_Bingding);
                PGAGain[i].SetBinding(IsEnabledProperty, Switch_Bingding);
            }

            Binding Switch_Bingding3 = new Binding();
            Switch_Bingding3.Source = Switch[3];
            Switch_Bingding3.Path = new PropertyPath("IsChecked");
            LO[3].SetBinding(IsEnabledProperty, Switch_Bingding3);
            LPFGain[1].SetBinding(IsEnabledProperty, Switch_Bingding3);
            PPAGain[1].SetBinding(IsEnabledProperty, Switch_Bingding3);
            AngGain[3].SetBinding(IsEnabledProperty, Switch_Bingding3);
            Crystal[3].SetBinding(IsEnabledProperty, Switch_Bingding3);


            // The sampling-clock controls follow Switch[0].
            Binding Switch_Bingding0 = new Binding();
            Switch_Bingding0.Source = Switch[0];
            Switch_Bingding0.Path = new PropertyPath("IsChecked");
            Samyfp1.SetBinding(IsEnabledProperty, Switch_Bingding0);
            Samyfp.SetBinding(IsEnabledProperty, Switch_Bingding0);
            SamVCO2.SetBinding(IsEnabledProperty, Switch_Bingding0);
            SamOutDIV.SetBinding(IsEnabledProperty, Switch_Bingding0);
            SamClock.SetBinding(IsEnabledProperty, Switch_Bingding0);
            SamClockdata.SetBinding(IsEnabledProperty, Switch_Bingding0);
            Crystal_Sam0data.SetBinding(IsEnabledProperty, Switch_Bingding0);
            Samyfpdata.SetBinding(IsEnabledProperty, Switch_Bingding0);
            SamOutDIVdata.SetBinding(IsEnabledProperty, Switch_Bingding0);
            Crystal[0].SetBinding(IsEnabledProperty, Switch_Bingding0);

            //寄存器
            Reg0_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[0] });
            // Mirror boxes elsewhere in the window show the live text of selected registers, some
            // in several places (register 25 in four). TextBox.Text binds two-way by default, so
            // an editable mirror would write back into the register box.
            Reg0_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[0] });
            Reg1_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[1] });
            Reg2_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[2] });
            Reg3_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[3] });
            Reg5_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[5] });
            Reg6_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[6] });
            Reg7_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[7] });
            Reg9_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[9] });
            Reg9_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[9] });
            Reg10_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[10] });
            Reg11_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[11] });
            Reg11_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[11] });
            Reg12_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[12] });
            Reg13_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[13] });
            Reg15_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[15] });
            Reg15_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[15] });
            Reg16_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[16] });
            Reg17_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[17] });
            Reg17_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[17] });
            Reg19_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[19] });
            Reg20_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[20] });
            Reg21_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[21] });
            Reg22_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[22] });
            Reg23_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[23] });
            Reg25_Live.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[25] });
            Reg25_Live_2.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[25] });
            Reg25_Live_3.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[25] });
            Reg25_Live_4.SetBinding(TextBox.TextProperty,
                new Binding("Text") { Source = RegsList[25] });

        }

        // 寄存器生成
        private void RegsList_Layout(int row)
        {
            // Labels and value boxes are placed in two passes over the same grid: index i goes to
            // column i / row and row i % row. Example: Reg8 is column 1, row 1, so its label sits
            // at left 225, top 115 and its box at left 275, top 117.
            int layout_Col = 0;
            int i = 0;

            //0...col，寄存器名
            while (i < NumOfRegs)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[i] = new Label();
                    string RegLabel = "Reg" + i;
                    RegsLabel[i].Content = RegLabel;
                    RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");

                    this.RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], j * 45 + 70);
                    Canvas.SetLeft(RegsLabel[i], layout_Col * 140 + 85);
                    ++i;
                }
                ++layout_Col;
            }

            //col+1，寄存器里值
            int row_Layout = 0;
            int j1 = 0;
            while (j1 < NumOfRegs)
            {
                for (int j = 0; j < row; j++)
                {
                    if (j1 >= NumOfRegs)
                    {
                        break;
                    }
                    RegsList[j1] = new TextBox();
                    RegsList[j1].Width = 64;
                    RegsList[j1].Height = 21;
                    RegsList[j1].FontFamily = new FontFamily("Microsoft YaHei");
                    // The boxes are read-only, so their text changes only through code, file
                    // loading or a device read.
                    RegsList[j1].IsReadOnly = true;
                    RegsList[j1].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[j1].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder text; RegsList_Load overwrites it from the file right after
                    // layout.
                    RegsList[j1].Text = j1.ToString("G");
                    this.RegsCanvas.Children.Add(RegsList[j1]);

                    Canvas.SetTop(RegsList[j1], j * 45 + 72);
                    Canvas.SetLeft(RegsList[j1], row_Layout * 140 + 135);
                    ++j1;
                }
                ++row_Layout;
            }
        }
        private void RegsList_Load(string Path)
        {
            // The file uses fixed slots: 26 slots of 6 bytes, each holding 5 hex characters and
            // one separator that is skipped, so register 3 is bytes 18 to 22. A missing file is
            // created empty. Bytes past the end of a shorter file stay zero in the buffer and are
            // decoded like the rest.
            FileStream ReadRegsList_Stream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] RegsList_Byte = new byte[NumOfRegs * (RegBytes + 1)];
            ReadRegsList_Stream.Read(RegsList_Byte, 0, RegsList_Byte.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                string Regpara = Encoding.UTF8.GetString(RegsList_Byte, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = Regpara;
            }
            ReadRegsList_Stream.Close();
            ReadRegsList_Stream.Dispose();
        }
        /// <summary>
        /// Converts a 20-entry bit array, most significant bit first (code[19] is bit 0), into five
        /// uppercase hex digits by summing 2^j * code[19 - j]. Entries are weighted, not limited to
        /// 0 or 1, so a larger value that NewRegCode stores in one entry is added shifted by its
        /// bit position. Example: code[0] = 1 and code[19] = 1 give 80001.
        /// </summary>
        private string RegCount(int[] code)
        {
            double i = 0.0;
            for (int j = 0; j < RegBytes * 4; j++)
            {
                i += Math.Pow(2, j) * code[RegBytes * 4 - 1 - j];
            }
            int r = (int)i;
            return r.ToString("X5");
        }
        private string RegsList_Search(string Path, int num)
        {
            FileStream ReadRegsList_Stream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] RegsList_Byte = new byte[NumOfRegs * (RegBytes + 1)];
            ReadRegsList_Stream.Read(RegsList_Byte, 0, RegsList_Byte.Length);

            string Regpara = Encoding.UTF8.GetString(RegsList_Byte, num * (RegBytes + 1), RegBytes);

            ReadRegsList_Stream.Close();
            ReadRegsList_Stream.Dispose();

            return Regpara;
        }
        /// <summary>
        /// Zeroes bits strat to strat + width - 1, then stores value in the single entry for bit
        /// strat, which RegCount weights by 2^strat, so the value ends up shifted left by strat
        /// into the cleared field. Example: strat 11, width 9, value 0x1fd clears bits 11 to 19 and
        /// adds 0x1fd &lt;&lt; 11 = 0xFE800. The array passed in is modified and returned.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            for (int i = strat; i < strat + width; i++) code[RegBytes * 4 - 1 - i] = 0;
            code[RegBytes * 4 - 1 - strat] = value;
            return code;
        }
        /// <summary>
        /// Read-modify-write of one register field: it parses the box text into 20 bits, patches
        /// the field and writes the hex back, leaving other bits unchanged. A value of -1 is
        /// ignored, which is what a combo box reports while its items are cleared and nothing is
        /// selected.
        /// </summary>
        private void Reg_Count(int SerialNum, int strat, int width, int Value)
        {
            if (Value == -1) return;
            int[] Reg_Binary = new int[RegBytes * 4];
            Reg_Binary = MainWindow.HexToBin(RegsList[SerialNum].Text, RegBytes * 4);
            Reg_Binary = NewRegCode(strat, width, Value, Reg_Binary);
            RegsList[SerialNum].Text = RegCount(Reg_Binary);
        }
        /// <summary>
        /// Start-up field defaults written over the loaded file: register 0 bits 11 to 19, register
        /// 1 bits 10 to 11 and register 3 bit 10, followed by the sampling-clock fields of
        /// registers 2, 11 and 25.
        /// </summary>
        private void Regs_Count()
        {
            //0
            Reg_Count(0, 11, 9, 0x1fd);
            //1
            Reg_Count(1, 10, 2, 0x2);
            //3
            Reg_Count(3, 10, 1, 0x1);
            //2,11,25
            SamClock_Count();
        }

        //存储读取文本
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes the 26 values on one line, each followed by a tab, which is the same
            // 6-character slot layout that Load_SPIList_Click and RegsList_Load parse.
            SaveFileDialog Save = new SaveFileDialog();
            Save.Filter = "文本文件|*.txt";
            Save.RestoreDirectory = true;
            Save.CheckPathExists = true;
            if (Save.ShowDialog() == true)
            {
                FileStream Save_Stream = File.Open(Save.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(Save_Stream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    writer.Write(RegsList[i].Text + "\t");
                }
                writer.Flush(); writer.Close();
                Save_Stream.Close();
            }
        }
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            // Writes one line per register: the index, the first hex digit padded to a byte, then
            // two byte pairs. Example: register 3 holding 1A2B3 becomes 0x03,0x01,0xA2,0xB3,
            SaveFileDialog Save = new SaveFileDialog();
            Save.Filter = "文本文件|*.txt";
            Save.RestoreDirectory = true;
            Save.CheckPathExists = true;
            if (Save.ShowDialog() == true)
            {
                FileStream Save_Stream = File.Open(Save.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(Save_Stream);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    writer.Write("0x" + i.ToString("X2") + ",");
                    writer.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    writer.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    writer.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                writer.Flush(); writer.Close();

                Save_Stream.Close();
            }
        }
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            // Human-readable listing with one "RegN, tab, value" line per register; it is not the
            // fixed-slot layout that Load_SPIList_Click reads.
            SaveFileDialog Save = new SaveFileDialog();
            Save.Filter = "文本文件|*.txt";
            Save.RestoreDirectory = true;
            Save.CheckPathExists = true;
            if (Save.ShowDialog() == true)
            {
                FileStream Save_Stream = File.Open(Save.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(Save_Stream);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    writer.Write("Reg" + i + "\t");
                    writer.WriteLine(RegsList[i].Text);
                }
                writer.Flush(); writer.Close();

                Save_Stream.Close();
            }
        }

        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Load = new OpenFileDialog();
            Load.Filter = "文本文件|*.txt";
            Load.RestoreDirectory = true;
            Load.CheckPathExists = true;
            if (Load.ShowDialog() == true)
            {
                FileStream Load_Stream = File.Open(Load.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader Reader = new StreamReader(Load_Stream);

                string Regs;
                Regs = Reader.ReadToEnd();
                // Each value must be followed by this separator. A mismatch, or a file too short
                // for Substring, reloads the default register file into every box and shows a
                // message, so a rejected file leaves no partial values behind.
                string tap = "\t\0";
                try
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = Regs.Substring(i * (RegBytes + 1), RegBytes);
                        if (String.Compare(Regs.Substring(i * (RegBytes + 1) + RegBytes, 1), tap) != 0 && i < NumOfRegs)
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
                Reader.Close();
                Load_Stream.Close();
            }
        }

        //将指令发送到COM
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the port: it closes the port if open, otherwise points MainWindow's port at
            // the selected name and opens it. The LEDs then show whichever state PortOpen or
            // PortClose returned.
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
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // ReadTimeOut counts failed attempts across the whole read, not per register; past 100
            // the read stops and reports an error.
            int ReadTimeOut = 0;
            bool ReadError = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {
                    byte[] send = new byte[1];
                    byte[] read = new byte[1];
                    string read_Code;
                    string send_Code = "FF";
                    // For each register a 10-byte exchange runs one byte at a time: send a byte,
                    // then read one back. On a failed attempt, num-- followed by break restarts
                    // the same register from byte 0, because the loop increment brings num back.
                    for (int num = 0; num < NumOfRegs; num++)
                    {
                        for (int k = 0; k < 10; k++)
                        {
                            // Positions 7 to 9 return register data instead of an echo: the first
                            // byte replaces the box text and the next two are appended, the last
                            // one through ToHexString1.
                            if (k >= 7)
                            {
                                send_Code = DealRead[k];
                                send[0] = Convert.ToByte(send_Code, 16);
                                MainWindow.Port1.Write(send, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(read, 0, 1);
                                }
                                catch
                                {
                                    // A read that throws here counts as a failure and restarts the
                                    // register; the text built so far is replaced when position 7
                                    // is reached again.
                                    ReadTimeOut++;
                                    if (ReadTimeOut > 100)
                                    { ReadError = true; break; }
                                    num--;
                                    break;
                                }
                                read_Code = MainWindow.ToHexString(read);

                                if (k == 7)
                                {
                                    RegsList[num].Text = read_Code;
                                }
                                else if (k == 9)
                                {
                                    read_Code = MainWindow.ToHexString1(read);
                                    RegsList[num].Text += read_Code;
                                }
                                else
                                    RegsList[num].Text += read_Code;
                            }
                            else
                            {
                                #region 读取数据构成
                                if (DealRead[k] == "XX")
                                {
                                    switch (k)
                                    {
                                        case 3: send_Code = "05"; break;
                                        // Position 5 carries the register index as a byte, so
                                        // register 12 is sent as 0x0C.
                                        case 5: send_Code = num.ToString("X2"); break;
                                        default: break;
                                    }
                                }
                                else send_Code = DealRead[k];
                                #endregion
                                send[0] = Convert.ToByte(send_Code, 16);
                                MainWindow.Port1.Write(send, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(read, 0, 1);
                                }
                                catch
                                {
                                    // A read that throws becomes 0xE0, which appears nowhere in
                                    // DealBackR, so it fails the comparison below like any wrong
                                    // byte.
                                    read[0] = 0xE0;
                                }
                                read_Code = MainWindow.ToHexString(read);

                                if (read_Code != DealBackR[k])
                                {
                                    ReadTimeOut++;
                                    if (ReadTimeOut > 100)
                                    { ReadError = true; break; }
                                    num--;
                                    break;
                                }
                            }
                        }
                        if (ReadError == true)
                        {
                            break;
                        }
                    }
                    if (ReadError == false) MessageBox.Show("读取完成");
                    else MessageBox.Show("读取错误");
                }

            }
            else MessageBox.Show("请打开串口");
        }
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same retry scheme as Read_Regs_Click: failures are counted across all
            // registers, more than 100 aborts, and a mismatch restarts the current register from
            // byte 0.
            int SendTimeOut = 0;
            bool SendError = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {
                    byte[] send = new byte[1];
                    byte[] read = new byte[1];
                    string send_Code = "FF";
                    for (int num = 0; num < NumOfRegs; num++)
                    {
                        for (int k = 0; k < 10; k++)
                        {
                            #region 发送数据构成
                            if (DealSend[k] == "XX")
                            {
                                switch (k)
                                {
                                    case 5: send_Code = num.ToString("X2"); break;
                                    // Register text is split into 2, 2 and 1 characters to make
                                    // three bytes, so text 1A2B3 is sent as 0x1A, 0x2B and 0x03.
                                    case 6: send_Code = RegsList[num].Text.Substring(0, 2); break;
                                    case 7: send_Code = RegsList[num].Text.Substring(2, 2); break;
                                    case 8: send_Code = RegsList[num].Text.Substring(4, 1); break;
                                    default: break;
                                }
                            }
                            else send_Code = DealSend[k];
                            #endregion
                            send[0] = Convert.ToByte(send_Code, 16);

                            MainWindow.Port1.Write(send, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(read, 0, 1);
                            }
                            catch
                            {
                                // 0xE0 appears nowhere in DealBackS, so a read exception always
                                // counts as a mismatch.
                                read[0] = 0xE0;
                            }

                            string read_Code = MainWindow.ToHexString(read);
                            if (read_Code != DealBackS[k])
                            {
                                SendTimeOut++;
                                if (SendTimeOut > 100)
                                { SendError = true; break; }
                                num--;
                                break;
                            }
                        }
                        if (SendError == true)
                        {
                            break;
                        }
                    }
                    if (SendError == false) MessageBox.Show("写入完成");
                    else MessageBox.Show("写入错误");

                }
            }
            else MessageBox.Show("请打开串口");
        }

        //模式修改
        /// <summary>
        /// 输出模式修改OutputMode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox OutputMode1 = (ComboBox)sender;
            // Slot 1 writes registers 0 and 3; slot 2 writes the matching fields of registers 9
            // and 12. Index 0 unchecks the switch and writes the 9-bit field that SwitchClick
            // writes on switch-off (4 or 132), because setting IsChecked from code raises no
            // Click. Indices 1 and 2 clear or set bit 10 of register 3 or 12, index 3 sets bit 4,
            // and all three set bits 12 and 13 of register 0 or 9.
            int i = Convert.ToInt32(OutputMode1.Name.Substring(OutputMode1.Name.Length - 1, 1));
            if (i == 1)
            {
                switch (OutputMode[i].SelectedIndex)
                {
                    
                    case 0:Switch[i].IsChecked = false; Reg_Count(0, 11, 9, 4); break;
                    case 1: Reg_Count(3, 10, 1, 0); Reg_Count(0, 12, 1, 0); Reg_Count(0, 13, 1, 1); break;
                    case 2: Reg_Count(3, 10, 1, 1); Reg_Count(0, 12, 1, 0); Reg_Count(0, 13, 1, 1); break;
                    case 3: Reg_Count(3, 4, 1, 1); Reg_Count(0, 12, 1, 1); Reg_Count(0, 13, 1, 0); break;
                    default: break;
                }
            }
            else
            {
                switch (OutputMode[i].SelectedIndex)
                {
                    case 0:Switch[i].IsChecked = false; Reg_Count(9, 11, 9, 132); break;
                    case 1: Reg_Count(12, 10, 1, 0); Reg_Count(9, 12, 1, 0); Reg_Count(9, 13, 1, 1); break;
                    case 2: Reg_Count(12, 10, 1, 1); Reg_Count(9, 12, 1, 0); Reg_Count(9, 13, 1, 1); break;
                    case 3: Reg_Count(12, 4, 1, 1); Reg_Count(9, 12, 1, 1); Reg_Count(9, 13, 1, 0); break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// 输出码型修改BitMode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BitModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox BitMode1 = (ComboBox)sender;
            // Writes the selected index as bit 3 of register 3 for RX1 or register 12 for RX2.
            int i = Convert.ToInt32(BitMode1.Name.Substring(BitMode1.Name.Length - 1, 1));
            if (i == 1)
            {
                switch (BitMode[i].SelectedIndex)
                {
                    case 0: Reg_Count(3, 3, 1, 0); break;
                    case 1: Reg_Count(3, 3, 1, 1); break;
                    default: break;
                }
            }
            else
            {
                switch (BitMode[i].SelectedIndex)
                {
                    case 0: Reg_Count(12, 3, 1, 0); break;
                    case 1: Reg_Count(12, 3, 1, 1); break;
                    default: break;
                }
            }

        }
        /// <summary>
        /// 本振模式修改BZMode  ，
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BZModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox BZMode1 = (ComboBox)sender;
            // Sets the channel's mode bit (register 0 bit 0 for RX1, register 9 bit 2 for RX2) and
            // replaces the LO text with a fixed frequency for that mode. The text change fires
            // LO_Changed, which rewrites the LO registers; for example, RX1 high mode gives
            // 2503.99 / 10 = 250.399, so register 5 gets 250.
            int i = Convert.ToInt32(BZMode1.Name.Substring(BZMode1.Name.Length - 1, 1));
            if (i == 1)
            {
                switch (BZMode[i].SelectedIndex)
                {
                    case 0: Reg_Count(0, 0, 1, 0); LO[i].Text = "2479.51"; break;
                    case 1: Reg_Count(0, 0, 1, 1); LO[i].Text = "2503.99"; break;
                    default: break;
                }
            }
            else
            {
                switch (BZMode[i].SelectedIndex)
                {
                    case 0: Reg_Count(9, 2, 1, 0); LO[i].Text = "1253.04"; break;
                    case 1: Reg_Count(9, 2, 1, 1); LO[i].Text = "1284"; break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// 开关打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            CheckBox Switch0 = (CheckBox)sender;
            // Slots 0 and 4 toggle single bits (register 9 bit 10 and register 0 bit 10). Slots 1
            // and 2 write the 9-bit field at bit 11 of register 0 or 9, and slot 3 writes the
            // 5-bit field at bit 15 of register 19 as all ones or zero. Switching a receive
            // channel on also selects output mode index 2, which fires OutputModeChanged and
            // writes its fields too.
            int i = Convert.ToInt32(Switch0.Name.Substring(Switch0.Name.Length - 1, 1));
            switch (i)
            {
                case 0:
                    if (Switch[i].IsChecked == true) Reg_Count(9, 10, 1, 1);
                    else Reg_Count(9, 10, 1, 0);
                    break;
                case 1:
                    if (Switch[i].IsChecked == true) { Reg_Count(0, 11, 9, 0x1fd); OutputMode[i].SelectedIndex = 2; }
                    else Reg_Count(0, 11, 9, 4);
                    break;
                case 2:
                    if (Switch[i].IsChecked == true) { Reg_Count(9, 11, 9, 0x1fd); OutputMode[i].SelectedIndex = 2; }
                    else Reg_Count(9, 11, 9, 132);
                    break;
                case 3:
                    if (Switch[i].IsChecked == true) Reg_Count(19, 15, 5, 31);
                    else Reg_Count(19, 15, 5, 0);
                    break;
                case 4:
                    if (Switch[i].IsChecked == true) Reg_Count(0, 10, 1, 1);
                    else Reg_Count(0, 10, 1, 0);
                    break;
                default: break;
            }
            // Rebinding after each click restores the switch-driven enable state, overriding any
            // test-mode bindings set earlier.
            ControlsBinding();
        }
        /// <summary>
        /// AGC模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox gainSwitch = (CheckBox)sender;
            // When checked, the PGA and IFA lists shrink to the single automatic entry and the
            // 2-bit field at bit 10 of register 1 or 10 becomes 2. When unchecked, the dB lists
            // come back at index 0 and the field becomes 1. Clearing the lists fires GainChanged
            // with index -1, which Reg_Count ignores, and the ChannelGain call at the end
            // recomputes the shown total.
            int i = Convert.ToInt32(gainSwitch.Name.Substring(gainSwitch.Name.Length - 1, 1));
            if (AGC[i].IsChecked == true)
            {
                AngGain[i].IsEnabled = false;
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("自动调节");
                PGAGain[i].SelectedIndex = 0;
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("自动调节");
                IFAGain[i].SelectedIndex = 0;
                if (i == 1)
                {
                    Reg_Count(1, 10, 2, 0x2);
                }
                else
                {
                    Reg_Count(10, 10, 2, 0x2);
                }
            }
            else
            {
                AngGain[i].IsEnabled = true;
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 48; j++) { PGAGain[i].Items.Add(j * 1 + "dB"); }
                PGAGain[i].SelectedIndex = 0;
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("0dB");
                for (int j = 2; j < 5; j++) { IFAGain[i].Items.Add(j * 4 + "dB"); }
                IFAGain[i].SelectedIndex = 0;
                if (i == 1)
                {
                    Reg_Count(1, 10, 2, 0x1);
                }
                else
                {
                    Reg_Count(10, 10, 2, 0x1);
                }
            }
            ChannelGain(i);
        }

        /// <summary>
        /// 增益计算
        /// </summary>
        /// <param name="index"></param>
        private void ChannelGain(int index)
        {
            // The shown total is the sum of the selected stage values; with AGC on, the box is
            // left empty. Example for RX1: mixer index 3 (6), RF index 8 (33.4), PGA index 0 and
            // IFA index 0 give 39.4dB, and IFA index 2 would add 12.
            if (index == 1)
            {
                if (AGC[index].IsChecked == true) { AngGain[index].Text = ""; return; }
                double all = MixGain[index].SelectedIndex * 2;
                all += LNA1_Value[RFGain[index].SelectedIndex];
                all += PGAGain[index].SelectedIndex * 1;
                if (IFAGain[index].SelectedIndex != 0) all += (IFAGain[index].SelectedIndex + 1) * 4;
                AngGain[index].Text = all.ToString() + "dB";
            }
            else
            {
                if (AGC[index].IsChecked == true) { AngGain[index].Text = ""; return; }
                // RX2 uses 5.5 dB mixer steps and the LNA2 table: mixer index 3 and RF index 2
                // give 16.5 + 24.5 = 41dB.
                double all = MixGain[index].SelectedIndex * 5.5;
                all += LNA2_Value[RFGain[index].SelectedIndex];
                all += PGAGain[index].SelectedIndex * 1;
                if (IFAGain[index].SelectedIndex != 0) all += (IFAGain[index].SelectedIndex + 1) * 4;
                AngGain[index].Text = all.ToString() + "dB";
            }

        }
        /// <summary>
        /// TX gain is the LPF dB plus the PPA dB minus 26. The defaults, LPF index 10 and PPA index
        /// 3, give 10 + 16 - 26 = 0dB; PPA index 0 adds nothing.
        /// </summary>
        private void ChannelGainTX(int index)
        {
            double all;
            all = LPFGain[index].SelectedIndex * 1;
            if (PPAGain[index].SelectedIndex != 0) all += (PPAGain[index].SelectedIndex - 1) * 5 + 6;
            AngGain[3].Text = (all - 26) + "dB";
        }

        /// <summary>
        /// 增益修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox gainMode = (ComboBox)sender;
            int i = Convert.ToInt32(gainMode.Name.Substring(gainMode.Name.Length - 1, 1));

            ChannelGain(i);

            // With AGC on, only the mixer and RF fields are written; with it off, the PGA index (6
            // bits at bit 12) and the IFA index (2 bits at bit 18) of register 1 or 10 are written
            // too. RX1 puts the mixer in bits 1 to 2 and RF in bits 5 to 8 of register 0; RX2 uses
            // bits 3 to 4 and 5 to 7 of register 9.
            if (i == 1)
            {
                if (AGC[i].IsChecked == true) { Reg_Count(0, 1, 2, MixGain[i].SelectedIndex); Reg_Count(0, 5, 4, RFGain[i].SelectedIndex); }
                else
                {
                    Reg_Count(0, 1, 2, MixGain[i].SelectedIndex); Reg_Count(0, 5, 4, RFGain[i].SelectedIndex);
                    Reg_Count(1, 12, 6, PGAGain[i].SelectedIndex); Reg_Count(1, 18, 2, IFAGain[i].SelectedIndex);
                }
            }
            else
            {
                if (AGC[i].IsChecked == true) { Reg_Count(9, 3, 2, MixGain[i].SelectedIndex); Reg_Count(9, 5, 3, RFGain[i].SelectedIndex); }
                else
                {
                    Reg_Count(9, 3, 2, MixGain[i].SelectedIndex); Reg_Count(9, 5, 3, RFGain[i].SelectedIndex);
                    Reg_Count(10, 12, 6, PGAGain[i].SelectedIndex); Reg_Count(10, 18, 2, IFAGain[i].SelectedIndex);
                }
            }
        }
        private void GainChangedTX(object sender, SelectionChangedEventArgs e)
        {
            ComboBox gainMode = (ComboBox)sender;
            // There is only one TX channel, so slot 1 is used whatever the sender; the LPF index
            // goes to register 19 bits 4 to 7 and the PPA index to register 20 bits 18 to 19.
            int i = 1;
            ChannelGainTX(i);
            Reg_Count(19, 4, 4, LPFGain[i].SelectedIndex);
            Reg_Count(20, 18, 2, PPAGain[i].SelectedIndex);
        }

        /// <summary>
        /// 采样时钟更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any crystal change recomputes the sampling clock from Crystal[0], whichever box
            // changed.
            SamClock_Count();
        }

        private void Samyfp_Click(object sender, RoutedEventArgs e)
        {
            TextBox ComboBox = (TextBox)sender;
            // Selects all text in Samyfp1 when the sender's name ends in 1, otherwise in SamVCO2.
            int i = Convert.ToInt32(ComboBox.Name.Substring(ComboBox.Name.Length - 1, 1));
            if (i == 1)
            {

                Samyfp1.SelectAll();
            }
            else
            {
                SamVCO2.SelectAll();
            }
        }
        private void SamOutDIVChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clock = crystal / divider * multiplier, where the divider is 1 + the Samyfp index
            // and the multiplier is 19 + the SamOutDIV index; the VCO box shows twice the clock.
            // Example: 10 / 5 * 31 = 62 MHz, VCO 124 MHz. The multiplier goes into the 6-bit field
            // at bit 4 of register 13.
            double SamVCO = Crystal_Value[Crystal[0].SelectedIndex] / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            double SamOut = SamVCO * 2;

            SamVCO2.Text = SamOut + "MHz";
            SamOutDIVdata.Text = (19 + Sam[3].SelectedIndex).ToString();
            SamClockdata.Text = SamClock.Text = SamVCO + "MHz";

            Reg_Count(13, 4, 6, 19 + Sam[3].SelectedIndex);
        }
        private void SamyfpChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same clock formula; here the divider goes into the 4-bit field at bit 14 of
            // register 13, so index 4 writes 5.
            double SamVCO = Crystal_Value[Crystal[0].SelectedIndex] / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            double SamOut = SamVCO * 2;

            SamVCO2.Text = SamOut + "MHz";
            Samyfpdata.Text = (1 + Sam[2].SelectedIndex).ToString();
            SamClockdata.Text = SamClock.Text = SamVCO + "MHz";

            Reg_Count(13, 14, 4, 1 + Sam[2].SelectedIndex);

        }
        private void SamVCOChanged(object sender, RoutedEventArgs e)
        {

        }
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text that contains any character other than a digit or a dot; several
            // dots can still pass, and LO_Changed catches that when parsing.
            Regex re = new Regex(@"[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// 本振频点修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox ComboBox = (TextBox)sender;
            // Selects the whole LO text so the next keystroke replaces it; the slot comes from the
            // last digit of the name.
            int i = Convert.ToInt32(ComboBox.Name.Substring(ComboBox.Name.Length - 1, 1));
            LO[i].SelectAll();

        }
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox ComboBox = (TextBox)sender;
            int i = Convert.ToInt32(ComboBox.Name.Substring(ComboBox.Name.Length - 1, 1));
            // Converts the LO frequency into an integer part and a 20-bit fraction: RX1 divides by
            // the crystal, while RX2 and TX double the value first. Example: RX2 at 1284 gives
            // 1284 * 2 / 10 = 256.8, so register 15 gets 256 and register 17 gets 0.8 * (2^20 - 3)
            // truncated, 838858. An empty box writes nothing.
            if (LO[i].Text != "")
            {
                try
                {
                    // This first parse makes bad text throw before any register is touched.
                    double.Parse(LO[i].Text);
                    double LO_data;
                    if (i == 1)
                        LO_data = double.Parse(LO[i].Text) / Crystal_Value[Crystal[i].SelectedIndex];
                    else
                        LO_data = double.Parse(LO[i].Text) * 2 / Crystal_Value[Crystal[i].SelectedIndex];
                    int Reg5 = (int)(LO_data);
                    // The fraction is scaled by 2^20 - 3 and truncated here, while samLO_Changed
                    // adds 0.5 first, so the two can differ by one. Example: TX at 1615.68 gives
                    // 323.136, which yields 142605 here and 142606 there.
                    int Reg6 = (int)((LO_data - Reg5) * (Math.Pow(2, 20) - 3));
                    switch (i)
                    {
                        case 1:
                            Reg_Count(5, 0, 11, Reg5); Reg_Count(7, 0, 20, Reg6);
                            break;
                        case 2:
                            Reg_Count(15, 0, 11, Reg5);
                            Reg_Count(17, 0, 20, Reg6);
                            break;
                        case 3:
                            Reg_Count(21, 0, 11, Reg5);
                            Reg_Count(23, 0, 20, Reg6);
                            break;
                        default: break;
                    }
                }
                catch
                {
                    // Any parse failure restores the default LO for the slot; that assignment
                    // fires this handler again with valid text.
                    MessageBox.Show("请勿输入多个小数点"); LO[i].Text = DefaultLO[i - 1].ToString();
                }
            }
        }
        private void samLO_Changed(object sender, RoutedEventArgs e)
        {
            ComboBox ComboBox = (ComboBox)sender;
            // Recomputes the LO registers after a crystal change for the path behind the sender.
            // Crystal_Sam0 maps to RX1 and first copies its selection into Crystal[1]; the other
            // boxes map to their own slot. The crystal-dependent field of that path is written as
            // well: register 2 or 11 bits 9 to 11, or register 25 bits 4 to 11.
            int i1 = Convert.ToInt32(ComboBox.Name.Substring(ComboBox.Name.Length - 1, 1));
            int i;
            if (i1 == 0) { i = 1; Crystal[1].SelectedIndex = Crystal[0].SelectedIndex; }
            else if (i1 == 4) { i = 2; Crystal[2].SelectedIndex = Crystal[0].SelectedIndex; }
            else { i = i1; }
            if (LO[i].Text != "")
            {
                try
                {
                    double.Parse(LO[i].Text);
                    double LO_data;
                    if (i == 1)
                        LO_data = double.Parse(LO[i].Text) / Crystal_Value[Crystal[i].SelectedIndex];
                    else
                        LO_data = double.Parse(LO[i].Text) * 2 / Crystal_Value[Crystal[i].SelectedIndex];
                    int Reg5 = (int)(LO_data);
                    // Rounds to the nearest integer, unlike LO_Changed.
                    int Reg6 = (int)((LO_data - Reg5) * (Math.Pow(2, 20) - 3) + 0.5);
                    switch (i)
                    {
                        case 1:
                            Reg_Count(5, 0, 11, Reg5); Reg_Count(7, 0, 20, Reg6);
                            Reg_Count(2, 9, 3, Crystalsam_Value[Crystal[i].SelectedIndex]);
                            break;
                        case 2:
                            Reg_Count(15, 0, 11, Reg5);
                            Reg_Count(17, 0, 20, Reg6);
                            Reg_Count(11, 9, 3, Crystalsam_Value[Crystal[i].SelectedIndex]);
                            break;
                        case 3:
                            Reg_Count(21, 0, 11, Reg5);
                            Reg_Count(23, 0, 20, Reg6);
                            Reg_Count(25, 4, 8, Crystaltx_Value[Crystal[i].SelectedIndex]);
                            break;
                        default: break;
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点"); LO[i].Text = DefaultLO[i - 1].ToString();
                }
            }
        }

        private void SamClock_Count()
        {
            // Central clock refresh: it shows the crystal, divider, multiplier, clock and doubled
            // VCO values, then writes the crystal-indexed fields of registers 2, 11 and 25, which
            // get 3, 3 and 32 for crystal index 0.
            double samClockTXorRX1 = Crystal_Value[Crystal[0].SelectedIndex];
            double SamVCO = samClockTXorRX1 / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            double SamOut = SamVCO * 2;

            SamVCO2.Text = SamOut + "MHz";
            Crystal_Sam0data.Text = samClockTXorRX1.ToString();
            Samyfpdata.Text = (1 + Sam[2].SelectedIndex).ToString();
            SamOutDIVdata.Text = (19 + Sam[3].SelectedIndex).ToString();
            SamClockdata.Text = SamClock.Text = SamVCO + "MHz";

            Reg_Count(2, 9, 3, Crystalsam_Value[Crystal[0].SelectedIndex]);
            Reg_Count(11, 9, 3, Crystalsam_Value[Crystal[0].SelectedIndex]);
            Reg_Count(25, 4, 8, Crystaltx_Value[Crystal[0].SelectedIndex]);
        }

        /// <summary>
        /// 将文本框中采样时钟值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            // Recomputes from the crystal, divider and multiplier selections; the box's own text
            // is never read.
            SamClock_Count();
        }

        private void Testmode_Click(object sender, RoutedEventArgs e)
        {
            CheckBox Testmode1 = (CheckBox)sender;
            int i = Convert.ToInt32(Testmode1.Name.Substring(Testmode1.Name.Length - 1, 1));
            // Test mode is all-or-nothing across the four boxes. Checking any one checks all, sets
            // bit 0 of register 25, ties the switches to test mode and the other controls to their
            // switches. Unchecking any one clears all four and the bit, then binds every control
            // to its unchecked test-mode box, which disables it. Setting IsChecked from code
            // raises no Click, so this handler is not re-entered.
            if (Testmode[i].IsChecked == true)
            {
                Reg_Count(25, 0, 1, 1);
                //同时开启，一关全关

                for (int j = 1; j <= 4; j++)
                {
                    Testmode[j].IsChecked = true;
                }
                //打开控件不可使能绑定
                testmode_ControlsBinding();
                ControlsBinding();
            }
            else//一关全关
            {
                Reg_Count(25, 0, 1, 0);
                for (int j = 1; j <= 4; j++)
                {
                    Testmode[j].IsChecked = false;
                }
                //使能绑定
                testmode_ControlsBindings();
            }
        }
    }
}
