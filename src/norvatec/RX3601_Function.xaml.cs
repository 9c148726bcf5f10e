/*
 * Drives a window that edits a table of 26 chip registers of 20 bits each, shown as five hex
 * digits in read-only text boxes, and moves that table to and from text files or a serial port.
 * Setup runs in a fixed order: the register boxes are created, then filled from a default file in
 * the application folder, and then Default_Load fills the combo boxes, writes the fields that
 * depend on the UI, attaches handlers and sets up bindings. Each control handler turns its choice
 * into Reg_Count calls, which read a box's hex text, replace one bit field and write the hex back.
 * Those boxes are the shared state that the mirror boxes, the save routines and the serial
 * transfers all read. Enable states come from WPF bindings to the module switch and test-mode
 * check boxes, and serial transfers exchange fixed 10-byte frames one byte at a time through
 * MainWindow's port, checking every reply byte.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Text.RegularExpressions;

namespace norvatec
{
    /// <summary>
    /// RX3601_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3601_Function : Window
    {
        /// <summary>
        /// Order matters: RegsList_Layout creates the text boxes that RegsList_Load writes into,
        /// and Default_Load then edits that loaded text and binds to the same boxes, so running
        /// these calls in another order would reach null entries in RegsList.
        /// </summary>
        public RX3601_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }
        /// <summary>
        /// Register count used by the layout, the fixed-width file format, the save routines and
        /// both serial transfer loops.
        /// </summary>
        private static int NumOfRegs = 26; // 寄存器数量
        /// <summary>
        /// Hex characters per register: 5 digits give the 4 * 5 = 20 bit slots handled by RegCount
        /// and NewRegCode, and in the default file each register takes these 5 bytes plus one
        /// separator byte.
        /// </summary>
        private static int RegBytes = 5; // 寄存器大小
        /// <summary>
        /// With 26 registers and 7 per column, the layout gets four columns holding 7, 7, 7 and 5
        /// boxes.
        /// </summary>
        private static int ListRow = 7;  // 寄存器列表每列数量      
        /// <summary>
        /// Fallback LO texts for channels 1, 2 and 3, read at channel number minus one; the LO
        /// handlers put these back after a parse failure.
        /// </summary>
        private static double[] DefaultLO = { 2479.51, 1284, 1615.68 };//默认本振频率
        /// <summary>
        /// Register boxes created in RegsList_Layout; their Text is the working copy of every
        /// register value.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        /// <summary>
        /// True while this window holds the serial port open; Window_Closed, COM_Switch_Click and
        /// both transfer handlers check it.
        /// </summary>
        private bool COM_Bool;
        /// <summary>
        /// Read at startup and again whenever a loaded configuration file fails its format check.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3601_RegsList.txt";//寄存器配置路径

        /// <summary>
        /// Ten-byte write frame sent for each register; its "XX" slots are filled in
        /// Send_Regs_Click with the register index (slot 5) and the register's hex text (slots 6 to
        /// 8).
        /// </summary>
        private static string[] DealSend = { "AA", "02", "01", "05", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Reply byte expected after each DealSend position; any other reply makes Send_Regs_Click
        /// restart that register from slot 0.
        /// </summary>
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Read frame: slots 0 to 6 are answered with bytes checked against DealBackR, slot 5
        /// carries the register index, and the replies to slots 7 to 9 are the register contents.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "01", "05", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Only positions 0 to 6 are compared; the "XX" entries at 7 to 9 are never read because
        /// those replies are data.
        /// </summary>
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Only one reference frequency is listed, so each Crystal combo box holds a single item
        /// and its SelectedIndex is 0 whenever something is selected.
        /// </summary>
        private static double[] Crystal_Value = { 10 }; //晶振频率
        /// <summary>
        /// This table and the next are indexed by the Crystal selection, so with the single entry
        /// in Crystal_Value only element 0 of each is reached.
        /// </summary>
        private static int[] Crystalsam_Value = { 3, 4, 5, 5, 6 };  //采样电路LO配置
        private static int[] Crystaltx_Value = { 32, 42, 52, 61, 83 }; //DAC时钟配置，参考频率为10M

        private static double[] CenterFreq_Value = { 0.0, 4.0, 6.0, 8.0, 10.0, 12.0, 14.0, 16.0, 18.0 };//中心频率滤波器
        private static double[] BandWidth_Value = { 0.2, 2.0, 4.0, 5.0, 8.0, 10.0, 12.0, 16.0, 20.0, 25.0, 30.0, 40.0 };//带宽滤波器

        private static double[] LNA1_Value = { 25, 27.5, 29.5, 30.5, 31.5, 32.0, 32.5, 33.0, 33.4 };//LNA增益
        private static double[] LNA2_Value = { 23.5, 23.8, 24.5, 24.7, 25.0 };//LNA增益

        private int[] ISEL = new int[5];//中心频率滤波器配置
        private int[] QTune = new int[5];//带宽滤波器配置
        private int[] BW_Index = new int[5];//带宽滤波器索引
        private int[] Num_Index = new int[5]; // 模块索引号
        /// <summary>
        /// Control arrays from here on are indexed by the digit that ends each control's name, the
        /// same digit the handlers parse from their sender; which slots get filled differs per
        /// array and is set in Default_Load.
        /// </summary>
        private TextBox[] LO = new TextBox[5];//本振频率
        private CheckBox[] Switch = new CheckBox[5];//模块启用
        private CheckBox[] Testmode = new CheckBox[5];//测试模式
        private ComboBox[] Crystal = new ComboBox[5];//参考频率

        private CheckBox[] AGC = new CheckBox[5];//自动增益调节
        private ComboBox[] MixGain = new ComboBox[5];//混频器增益
        private ComboBox[] RFGain = new ComboBox[5];  //射频增益 
        private ComboBox[] PGAGain = new ComboBox[5];//PGA增益
        private ComboBox[] IFAGain = new ComboBox[5];//IFA增益
        private ComboBox[] LPFGain = new ComboBox[5];//LPF增益
        private ComboBox[] PPAGain = new ComboBox[5];//PPA增益
        private TextBox[] AngGain = new TextBox[5];//模块总增益

        private ComboBox[] CenterFreq = new ComboBox[5];//中心频率滤波器
        private ComboBox[] BandWidth = new ComboBox[5];//带宽滤波器

        private ComboBox[] OutputMode = new ComboBox[5];//输出模式选择
        private ComboBox[] BZMode = new ComboBox[5];//本振模式选择
        private ComboBox[] BitMode = new ComboBox[5];//补码原码输出

        private ComboBox[] Sam = new ComboBox[5];/// 采样电路

        public delegate void myDelegate(object sender, RoutedEventArgs e);

        public event myDelegate support_Click;
        /// <summary>
        /// Nothing happens without a subscriber; otherwise the support contact fields on MainWindow
        /// are set first, so the subscriber reads this window's values when the event is raised.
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

        /// <summary>
        /// Cleared by RX3601_Select_Click so that closing this window through it does not show the
        /// owner window again.
        /// </summary>
        private bool OwnerShow = true;
        public event myDelegate RX3601_select_click;
        /// <summary>
        /// Raises the selection event first, then closes through Window_Closed with OwnerShow
        /// already false, so the owner stays hidden.
        /// </summary>
        private void RX3601_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3601_select_click != null)
            {
                RX3601_select_click(sender, e);
            }

            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// Closes the serial port if COM_Bool says it is open, shows the owner again unless
        /// OwnerShow was cleared, then closes the window.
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

        /// <summary>
        /// 默认下载
        /// </summary>
        private void Default_Load()
        {
            //串口初始化           
            COM_ComboBox.Items.Clear();
            // Port names are read only here, so ports that appear later are listed only when the
            // window is opened again.
            string[] find = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < find.Length; i++)
            {
                COM_ComboBox.Items.Add(find[i]);
            }
            // The error message is shown only if selecting entry 0 throws.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }


            //中心频率初始化
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_TX3;
            // Runs for channels 1 to 3 and reads DefaultLO at xuhao - 1; EventsAdd has not run
            // yet, so the handlers it attaches do not react to these texts.
            for (int xuhao = 1; xuhao <= 3; xuhao++) { LO[xuhao].Text = DefaultLO[xuhao - 1].ToString(); }

            // Matches the 62 that SamClock_Count derives from the default dividers (10 / 5 * 31);
            // SamClock_Count later replaces both texts with a MHz suffix.
            SamClockdata.Text = SamClock.Text = "62";//初始化

            //默认模块开启初始化
            Switch[0] = SamClock_Switch0;
            // Indices 0 and 4 are both sampling-clock switches; SwitchClick maps 0 to register 9
            // bit 10 and 4 to register 0 bit 10.
            Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_TX3; Switch[4] = SamClock_Switch4;

            //默认测试模式初始化
            Testmode[1] = Testmode1; Testmode[2] = Testmode2; Testmode[3] = Testmode3; Testmode[4] = Testmode4;

            //默认晶振初始化
            Crystal[0] = Crystal_Sam0; Crystal[1] = Crystal_Sam1; Crystal[2] = Crystal_Sam2; Crystal[3] = Crystal_Sam3;
            // Fills Crystal 0 to 3 with one item each; the inner bound of 1 matches the length of
            // Crystal_Value.
            for (int xuhao = 0; xuhao <= 3; xuhao++)
            {
                Crystal[xuhao].Items.Clear();

                for (int i = 0; i < 1; i++)
                {
                    Crystal[xuhao].Items.Add(Crystal_Value[i].ToString() + "MHz");
                }
                Crystal[xuhao].SelectedIndex = 0;
            }

            //AGC增益初始化
            AGC[1] = AGCSwitch_RX1; AGC[2] = AGCSwitch_RX2;
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2; AngGain[3] = AngGain_TX;

            //混频器增益初始化
            MixGain[1] = MixGain_RX1; MixGain[2] = MixGain_RX2;
            MixGain[1].Items.Clear();
            // Channel 1 mixer steps are 0, 2, 4 and 6 dB, so ChannelGain recovers the gain as
            // SelectedIndex * 2; default index 3 is 6 dB.
            for (int i = 0; i < 4; i++)
            {
                MixGain[1].Items.Add((i * 2).ToString() + "dB");
            }
            MixGain[1].SelectedIndex = 3;
            MixGain[2].Items.Clear();
            for (int i = 0; i < 4; i++)
            {
                // Channel 2 steps are 0, 5.5, 11 and 16.5 dB, matching the SelectedIndex * 5.5 in
                // ChannelGain.
                MixGain[2].Items.Add((i * 5.5).ToString() + "dB");
            }
            MixGain[2].SelectedIndex = 3;

            //射频增益初始化
            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2;
            RFGain[1].Items.Clear();
            // The RF lists follow LNA1_Value and LNA2_Value entry for entry, because ChannelGain
            // looks the gain up by SelectedIndex; defaults are 33.4 dB for channel 1 and 24.5 dB
            // for channel 2.
            for (int i = 0; i < 9; i++)
            {
                RFGain[1].Items.Add(LNA1_Value[i] + "dB");
            }
            RFGain[1].SelectedIndex = 8;
            RFGain[2].Items.Clear();
            for (int i = 0; i < 5; i++)
            {
                RFGain[2].Items.Add(LNA2_Value[i] + "dB");
            }
            RFGain[2].SelectedIndex = 2;

            //PGA增益初始化
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                // PGA steps of 1 dB from 0 to 47 dB; these lists are replaced by a single auto
                // entry further down.
                for (int count = 0; count < 48; count++) { PGAGain[i].Items.Add((count * 1).ToString() + "dB"); }
                PGAGain[i].SelectedIndex = 0;
            }

            //IFA增益初始化
            IFAGain[1] = IFAGain_RX1;
            IFAGain[2] = IFAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("0dB");
                // IFA list is 0, 8, 12 and 16 dB; ChannelGain recomputes a non-zero index k as (k
                // + 1) * 4, so index 2 gives 12 dB.
                for (int count = 2; count < 5; count++) { IFAGain[i].Items.Add((count * 4).ToString() + "dB"); }
                IFAGain[i].SelectedIndex = 0;
            }

            LPFGain[1] = LPFGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                LPFGain[i].Items.Clear();
                // LPF steps of 1 dB from 0 to 14 dB, default index 10.
                for (int count = 0; count < 15; count++) { LPFGain[i].Items.Add((count * 1).ToString() + "dB"); }
                LPFGain[i].SelectedIndex = 10;
            }

            PPAGain[1] = PPAGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                PPAGain[i].Items.Clear();
                PPAGain[i].Items.Add("0dB");
                // PPA list is 0, 6, 11 and 16 dB (count * 5 + 6); default index 3 is 16 dB,
                // matching (index - 1) * 5 + 6 in ChannelGainTX.
                for (int count = 0; count < 3; count++) { PPAGain[i].Items.Add((count * 5 + 6).ToString() + "dB"); }
                PPAGain[i].SelectedIndex = 3;
            }

            // Sam[2] and Sam[3] are the two divider lists in the sampling-clock formula; Sam[0]
            // and Sam[1] stay null.
            Sam[2] = Samyfp;
            Sam[3] = SamOutDIV;

            SamVCO2.Text = "5";//初始化
            Samyfp1.Text = "5";
            for (int i = 2; i <= 2; i++)
            {
                Sam[i].Items.Clear();
                // Items label 1 to 15; the clock code uses 1 + SelectedIndex as the divider, so
                // default index 4 divides by 5.
                for (int j = 1; j < 16; j++)
                {
                    Sam[i].Items.Add(j * 1 + "dB");
                }
                Sam[i].SelectedIndex = 4;
            }

            for (int i = 3; i <= 3; i++)
            {
                Sam[i].Items.Clear();

                // Items label 19 to 34; the multiplier is 19 + SelectedIndex, so default index 12
                // gives 31.
                for (int j = 19; j < 35; j++)
                {
                    Sam[i].Items.Add(j * 1 + "dB");
                }
                Sam[i].SelectedIndex = 12;
            }

            //输出模式
            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2;

            // The two output lists differ: channel 1 has four modes, channel 2 inserts a 2-bit
            // digital mode at index 3, and OutputModeChanged maps the indices separately per
            // channel; both start at index 2, analog single-ended.
            OutputMode[1].Items.Clear();
            OutputMode[1].Items.Add("关断输出(高阻)");
            OutputMode[1].Items.Add("模拟差分");
            OutputMode[1].Items.Add("模拟单端");
            OutputMode[1].Items.Add("4Bit数字输出");
            OutputMode[1].SelectedIndex = 2;

            OutputMode[2].Items.Clear();
            OutputMode[2].Items.Add("关断输出(高阻)");
            OutputMode[2].Items.Add("模拟差分");
            OutputMode[2].Items.Add("模拟单端");
            OutputMode[2].Items.Add("2Bit数字输出");
            OutputMode[2].Items.Add("4Bit数字输出");
            OutputMode[2].SelectedIndex = 2;

            //补码输出
            BitMode[1] = BitMode_RX1; BitMode[2] = BitMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                BitMode[i].Items.Clear();
                BitMode[i].Items.Add("补码输出");
                BitMode[i].Items.Add("原码输出");
                BitMode[i].SelectedIndex = 0;
            }

            //本振模式
            BZMode[1] = BZMode_RX1; BZMode[2] = BZMode_RX2;
            // Channel 1 starts on low LO (index 0) and channel 2 on high LO (index 1); these
            // selections come before EventsAdd, so BZModeChanged does not rewrite the LO texts
            // here.
            for (int i = 1; i <= 2; i++)
            {
                BZMode[i].Items.Clear();
                BZMode[i].Items.Add("低本振");
                BZMode[i].Items.Add("高本振");
            }
            BZMode[1].SelectedIndex = 0;
            BZMode[2].SelectedIndex = 1;

            // PGA and IFA lists end with only the auto entry, the same state AGCMode produces when
            // AGC is checked, and Regs_Count matches it by writing 2 into register 1 bits 10 to 11
            // as AGCMode does.
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                PGAGain[i].Items.Add("自动调节");
                PGAGain[i].SelectedIndex = 0;
                IFAGain[i].Items.Clear();
                IFAGain[i].Items.Add("自动调节");
                IFAGain[i].SelectedIndex = 0;
            }

            // Handlers are attached only after every list above has its initial selection, so none
            // of those assignments ran register updates; Regs_Count then writes the fields that
            // depend on these defaults.
            EventsAdd();

            Regs_Count();
            // Fills the gain boxes of both receive channels and of transmit from the defaults; a
            // channel with AGC checked gets an empty box instead.
            for (int i = 1; i <= 2; i++)
            {
                ChannelGain(i);
            }
            ChannelGainTX(1);
            // ControlsBinding runs before testmode_ControlsBindings, and SetBinding on the same
            // property replaces the earlier binding, so at startup the test-mode check boxes
            // decide what is enabled.
            ControlsBinding();
            testmode_ControlsBindings();
            Tooltips();
        }

        /// <summary>
        /// 添加功能函数
        /// </summary>
        private void Tooltips() //Tool提示
        {
            LO[1].ToolTip = "仅支持高低本振设置";
            LO[2].ToolTip = "支持本振范围1.2GHz~1.6GHz";

        }

        /// <summary>
        /// Channels 1 and 2 get their handlers in the loop; transmit (index 3) and the sampling
        /// clock (indices 0 and 4) get only the ones they use. Each handler that reads an index
        /// from its sender's name relies on the names ending in these digits.
        /// </summary>
        private void EventsAdd()
        {
            int xuhao;
            for (int i = 1; i <= 2; i++)
            {
                //事件添加
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BZMode[i].SelectionChanged += BZModeChanged;
                BitMode[i].SelectionChanged += BitModeChanged;
                // Each Crystal box raises both CrystalChanged for the sampling clock and
                // samLO_Changed for the PLL ratio, in the order they are added here.
                Crystal[i].SelectionChanged += CrystalChanged;
                Crystal[i].SelectionChanged += samLO_Changed;
                AGC[i].Click += AGCMode;
                MixGain[i].SelectionChanged += GainChanged;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                // Capturing the mouse runs LO_Click, so a click selects the whole LO text for
                // retyping.
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                Switch[i].Click += SwitchClick;
                Testmode[i].Click += Testmode_Click;


            }
            LPFGain[1].SelectionChanged += GainChangedTX;
            PPAGain[1].SelectionChanged += GainChangedTX;
            Switch[3].Click += SwitchClick;
            Switch[4].Click += SwitchClick;
            Testmode[3].Click += Testmode_Click;
            Testmode[4].Click += Testmode_Click;

            LO[3].GotMouseCapture += LO_Click;
            LO[3].TextChanged += LO_Changed;

            xuhao = 0;
            Switch[xuhao].Click += SwitchClick;
            //事件添加
            Crystal[0].SelectionChanged += CrystalChanged;
            Crystal[3].SelectionChanged += CrystalChanged;
            Crystal[0].SelectionChanged += samLO_Changed;
            Crystal[3].SelectionChanged += samLO_Changed;

            // The divider lists have their own handlers, which recompute the clock display and
            // write register 13.
            SamOutDIV.SelectionChanged += SamOutDIVChanged;
            Samyfp.SelectionChanged += SamyfpChanged;

        }

        /// <summary>
        /// Used when test mode is turned on: it binds only the module switches to their test-mode
        /// boxes, and Testmode_Click calls ControlsBinding right after so the remaining controls
        /// follow the switches. Testmode[4] drives both sampling-clock switches 0 and 4.
        /// </summary>
        private void testmode_ControlsBinding()
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding myBinding = new Binding();
                myBinding.Source = Testmode[i];
                myBinding.Path = new PropertyPath("IsChecked");
                // Image.IsEnabledProperty is the IsEnabled property declared on UIElement, reached
                // through a derived class, so it applies to any control.
                Switch[i].SetBinding(Image.IsEnabledProperty, myBinding);
            }

            Binding myBinding3 = new Binding();
            myBinding3.Source = Testmode[3];
            myBinding3.Path = new PropertyPath("IsChecked");
            Switch[3].SetBinding(Image.IsEnabledProperty, myBinding3);

            Binding myBinding4 = new Binding();
            myBinding4.Source = Testmode[4];
            myBinding4.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(Image.IsEnabledProperty, myBinding4);
            Switch[4].SetBinding(Image.IsEnabledProperty, myBinding4);
        }
        /// <summary>
        /// Used at startup and when test mode is turned off: switches and all channel controls are
        /// bound to the test-mode boxes, replacing any binding to the switches, so with test mode
        /// off everything listed here is disabled.
        /// </summary>
        private void testmode_ControlsBindings()
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding myBinding = new Binding();
                myBinding.Source = Testmode[i];
                myBinding.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(Image.IsEnabledProperty, myBinding);
                LO[i].SetBinding(Image.IsEnabledProperty, myBinding);
                Crystal[i].SetBinding(Image.IsEnabledProperty, myBinding);
                OutputMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                BZMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                BitMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                IFAGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                AGC[i].SetBinding(Image.IsEnabledProperty, myBinding);
                AngGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                MixGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                RFGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                PGAGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
            }


            Binding myBinding3 = new Binding();
            myBinding3.Source = Testmode[3];
            myBinding3.Path = new PropertyPath("IsChecked");
            Switch[3].SetBinding(Image.IsEnabledProperty, myBinding3);
            LO[3].SetBinding(Image.IsEnabledProperty, myBinding3);
            LPFGain[1].SetBinding(Image.IsEnabledProperty, myBinding3);
            PPAGain[1].SetBinding(Image.IsEnabledProperty, myBinding3);
            AngGain[3].SetBinding(Image.IsEnabledProperty, myBinding3);
            Crystal[3].SetBinding(Image.IsEnabledProperty, myBinding3);

            Binding myBinding4 = new Binding();
            myBinding4.Source = Testmode[4];
            myBinding4.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(Image.IsEnabledProperty, myBinding4);
            Switch[4].SetBinding(Image.IsEnabledProperty, myBinding4);
            Samyfp1.SetBinding(Image.IsEnabledProperty, myBinding4);
            Samyfp.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamVCO2.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamOutDIV.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamClock.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamClockdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            Crystal_Sam0data.SetBinding(Image.IsEnabledProperty, myBinding4);
            Samyfpdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamOutDIVdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            Crystal[0].SetBinding(Image.IsEnabledProperty, myBinding4);
        }
        /// <summary>
        /// Binds each channel's controls to its module switch, so clearing a switch disables them,
        /// and binds the RegN_Live boxes to the Text of the matching register box so they show
        /// every Reg_Count update. SwitchClick and Testmode_Click call it again to move control
        /// back from the test-mode bindings.
        /// </summary>
        private void ControlsBinding()//绑定关系
        {
            for (int i = 1; i <= 2; i++)
            {
                Binding myBinding = new Binding();
                myBinding.Source = Switch[i];
                myBinding.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(Image.IsEnabledProperty, myBinding);
                Crystal[i].SetBinding(Image.IsEnabledProperty, myBinding);
                OutputMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                BZMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                BitMode[i].SetBinding(Image.IsEnabledProperty, myBinding);
                IFAGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                AGC[i].SetBinding(Image.IsEnabledProperty, myBinding);
                AngGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                MixGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                RFGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
                PGAGain[i].SetBinding(Image.IsEnabledProperty, myBinding);
            }


            Binding myBinding3 = new Binding();
            myBinding3.Source = Switch[3];
            myBinding3.Path = new PropertyPath("IsChecked");
            LO[3].SetBinding(Image.IsEnabledProperty, myBinding3);
            LPFGain[1].SetBinding(Image.IsEnabledProperty, myBinding3);
            PPAGain[1].SetBinding(Image.IsEnabledProperty, myBinding3);
            AngGain[3].SetBinding(Image.IsEnabledProperty, myBinding3);
            Crystal[3].SetBinding(Image.IsEnabledProperty, myBinding3);

            Binding myBinding4 = new Binding();
            myBinding4.Source = Switch[0];
            myBinding4.Path = new PropertyPath("IsChecked");
            Samyfp1.SetBinding(Image.IsEnabledProperty, myBinding4);
            Samyfp.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamVCO2.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamOutDIV.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamClock.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamClockdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            Crystal_Sam0data.SetBinding(Image.IsEnabledProperty, myBinding4);
            Samyfpdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            SamOutDIVdata.SetBinding(Image.IsEnabledProperty, myBinding4);
            Crystal[0].SetBinding(Image.IsEnabledProperty, myBinding4);

            // One Binding object can serve several targets, so mirrors of the same register share
            // one, and a new one is made for each source register; registers 4, 8, 14, 18 and 24
            // get no mirror here.
            Binding myBinding5;

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[0];
            Reg0_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg0_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[1];
            Reg1_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[2];
            Reg2_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg2_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[3];
            Reg3_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[5];
            Reg5_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[6];
            Reg6_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[7];
            Reg7_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[9];
            Reg9_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg9_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[10];
            Reg10_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[11];
            Reg11_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg11_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[12];
            Reg12_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[13];
            Reg13_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[15];
            Reg15_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg15_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[16];
            Reg16_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[17];
            Reg17_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg17_Live_2.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[19];
            Reg19_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[20];
            Reg20_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[21];
            Reg21_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[22];
            Reg22_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[23];
            Reg23_Live.SetBinding(TextBox.TextProperty, myBinding5);

            myBinding5 = new Binding("Text");
            myBinding5.Source = RegsList[25];
            Reg25_Live.SetBinding(TextBox.TextProperty, myBinding5);
            Reg25_Live_2.SetBinding(TextBox.TextProperty, myBinding5);
            Reg25_Live_3.SetBinding(TextBox.TextProperty, myBinding5);
            Reg25_Live_4.SetBinding(TextBox.TextProperty, myBinding5);
        }


        /// <summary>
        /// 寄存器列表
        /// </summary>
        /// <param name="row"></param>
        private void RegsList_Layout(int row)
        {

            // Two passes place labels and then text boxes column by column: j counts rows up to
            // row, num counts columns, and i advances only inside the inner loop. Example: Reg 9
            // is column 1, row 2, so its label sits at top 160, left 225 and its box at top 162,
            // left 275.
            int i, j, num;
            //寄存器Label
            num = 0;
            for (i = 0; i < NumOfRegs;)
            {
                for (j = 0; j < row; j++)
                {
                    // The last column is only partly filled; with 26 registers and 7 rows it holds
                    // Reg 21 to Reg 25.
                    if (i >= NumOfRegs) break; //防止越界

                    RegsLabel[i] = new Label();
                    string labelInfo = "Reg" + i;
                    RegsLabel[i].Content = labelInfo;
                    RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], j * 45 + 70);
                    Canvas.SetLeft(RegsLabel[i], num * 140 + 85);

                    i++;
                }

                num++;
            }

            //寄存器数值
            num = 0;
            for (i = 0; i < NumOfRegs;)
            {
                for (j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break; //防止越界
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    // Read-only, so register text changes only through code: Reg_Count, file loads
                    // and serial reads.
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder index text, replaced by RegsList_Load in the constructor.
                    RegsList[i].Text = i.ToString("G");
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 45 + 72);
                    Canvas.SetLeft(RegsList[i], num * 140 + 135);

                    i++;
                }
                num++;
            }
        }

        /// <summary>
        /// 文件加载
        /// </summary>
        private void RegsList_Load(string Path)
        {
            // Reads the default file as fixed-width records: register i takes bytes i * 6 to i * 6
            // + 4, and the sixth byte is a separator that is skipped. The file is opened with
            // OpenOrCreate, and any bytes the single Read does not fill stay zero, so registers
            // past the end of the data get text made of NUL characters.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] buf = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(buf, 0, buf.Length);

            for (int i = 0; i < NumOfRegs; i++)
            {
                String s = System.Text.Encoding.UTF8.GetString(buf, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = s;
            }

            fs.Close();
            fs.Dispose();
        }


        /// <summary>
        /// 数值计算
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string RegCount(int[] code)
        {
            // Treats code as 20 slots with the most significant first and sums each slot times 2
            // to the power of its distance from the end. Example: code[19] = 1 and code[0] = 1
            // give 1 + 524288 = 524289, formatted as 80001. A slot holding more than 1 adds value
            // * 2^position, which is what lets NewRegCode store a whole field in one slot.
            double sum = 0;
            int summ;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                sum += (Math.Pow(2, i) * code[4 * RegBytes - 1 - i]);
            }
            // X5 pads the hex to five digits, so 4 becomes 00004, which the save and send routines
            // rely on when slicing the text.
            summ = (int)sum;
            return summ.ToString("X5");
        }

        /// <summary>
        /// 文件查询
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string RegsList_Search(string Path, int num)
        {
            // Reads register num's five characters from the same fixed-width layout that
            // RegsList_Load uses, without touching the text boxes.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] buf = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(buf, 0, buf.Length);

            String s = System.Text.Encoding.UTF8.GetString(buf, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();
            return s;
        }

        /// <summary>
        /// Clears bit positions strat to strat + width - 1, counted from the least significant end
        /// (hence the 4 * RegBytes - 1 - i index), then stores value whole in the slot for bit
        /// strat. RegCount weights that slot by 2^strat, so the field becomes value shifted left by
        /// strat: strat 11, value 4 adds 4 * 2048 = 8192 (02000). Value must fit in width bits,
        /// strat + width must not exceed 20, and the passed array is changed in place and returned.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            //清零            
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            //赋值
            code[4 * RegBytes - 1 - strat] = value;

            return code;
        }

        /// <summary>
        /// 向寄存器赋值
        /// </summary>
        /// <param name="SerialNum">寄存器序号</param>
        /// <param name="strat">起始位</param>
        /// <param name="width">区域宽度</param>
        /// <param name="Value">数值</param>
        private void Reg_Count(int SerialNum, int strat, int width, int Value)
        {
            // SelectedIndex is -1 while a combo box has no selection, for example while its items
            // are being cleared, and that case leaves the register unchanged.
            if (Value == -1) return;
            // The new array is replaced by the one HexToBin returns; that array is edited by
            // NewRegCode and formatted back into the same box, where the mirrors, the save
            // routines and Send_Regs_Click pick it up.
            int[] regCounts = new int[4 * RegBytes];
            regCounts = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            regCounts = NewRegCode(strat, width, Value, regCounts);
            RegsList[SerialNum].Text = RegCount(regCounts);
        }

        //定义与UI界面相关的寄存器
        private void Regs_Count()
        {
            // Writes the fields whose defaults follow the initial selections: channel 1's
            // switch-on value in register 0 bits 11 to 19, AGC mode 2 in register 1 bits 10 to 11,
            // single-ended output in register 3 bit 10, then the clock fields through
            // SamClock_Count.
            Reg_Count(0, 11, 9, 509);
            Reg_Count(1, 10, 2, 2);
            Reg_Count(3, 10, 1, 1);
            SamClock_Count();
        }

        /// <summary>
        /// 输出模式改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputModeChanged(object sender, RoutedEventArgs e)
        {
            // The channel number is the sender name's last character, so OutputMode_RX2 gives 2.
            ComboBox radio = (ComboBox)sender;
            int index = Convert.ToInt32((radio.Name.Substring(radio.Name.Length - 1, 1)));
            // Channel 1 uses registers 0 and 3, channel 2 registers 9 and 12, at the same bit
            // positions, except for digital output: channel 1 mode 3 sets register 3 bit 4, while
            // channel 2 mode 3 clears register 12 bit 4 and mode 4 sets it.
            if (index == 1)
            {
                switch (OutputMode[index].SelectedIndex)
                {
                    // Output off clears the module switch and writes the same value as
                    // SwitchClick's off branch; setting IsChecked in code raises no Click, so
                    // SwitchClick itself does not run.
                    case 0:
                        Switch[index].IsChecked = false;
                        Reg_Count(0, 11, 9, 4);
                        break;
                    // Bits 12 and 13 of register 0 are written as 0 and 1 for the analog modes and
                    // as 1 and 0 for digital output, and register 3 bit 10 is 0 for differential
                    // and 1 for single-ended.
                    case 1:
                        Reg_Count(3, 10, 1, 0);
                        Reg_Count(0, 12, 1, 0);
                        Reg_Count(0, 13, 1, 1);
                        break;
                    case 2:
                        Reg_Count(3, 10, 1, 1);
                        Reg_Count(0, 12, 1, 0);
                        Reg_Count(0, 13, 1, 1);
                        break;
                    case 3:
                        Reg_Count(3, 4, 1, 1);
                        Reg_Count(0, 12, 1, 1);
                        Reg_Count(0, 13, 1, 0);
                        break;
                    default: break;
                }
            }
            else
            {
                switch (OutputMode[index].SelectedIndex)
                {
                    case 0:
                        Switch[index].IsChecked = false;
                        Reg_Count(9, 11, 9, 132);
                        break;
                    case 1:
                        Reg_Count(12, 10, 1, 0);
                        Reg_Count(9, 12, 1, 0);
                        Reg_Count(9, 13, 1, 1);
                        break;
                    case 2:
                        Reg_Count(12, 10, 1, 1);
                        Reg_Count(9, 12, 1, 0);
                        Reg_Count(9, 13, 1, 1);
                        break;
                    case 3:
                        Reg_Count(12, 4, 1, 0);
                        Reg_Count(9, 12, 1, 1);
                        Reg_Count(9, 13, 1, 0);
                        break;
                    case 4:
                        Reg_Count(12, 4, 1, 1);
                        Reg_Count(9, 12, 1, 1);
                        Reg_Count(9, 13, 1, 0);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// 补码原码输出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BitModeChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 (two's complement output) clears and index 1 (sign-magnitude output) sets
            // bit 3 of register 3 for channel 1 or of register 12 for channel 2.
            ComboBox radio = (ComboBox)sender;
            int index = Convert.ToInt32((radio.Name.Substring(radio.Name.Length - 1, 1)));
            if (index == 1)
            {
                switch (BitMode[index].SelectedIndex)
                {
                    case 0:
                        Reg_Count(3, 3, 1, 0);
                        break;
                    case 1:
                        Reg_Count(3, 3, 1, 1);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (BitMode[index].SelectedIndex)
                {
                    case 0:
                        Reg_Count(12, 3, 1, 0);
                        break;
                    case 1:
                        Reg_Count(12, 3, 1, 1);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 本振模式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BZModeChanged(object sender, RoutedEventArgs e)
        {
            // Writes the LO side bit first (register 0 bit 0 for channel 1, register 9 bit 2 for
            // channel 2), then replaces the channel's LO text, which raises LO_Changed and
            // rewrites that channel's PLL ratio registers.
            ComboBox radio = (ComboBox)sender;
            int index = Convert.ToInt32((radio.Name.Substring(radio.Name.Length - 1, 1)));
            if (index == 1)
            {
                switch (BZMode[index].SelectedIndex)
                {
                    case 0:
                        Reg_Count(0, 0, 1, 0);
                        LO[index].Text = "2479.51";
                        break;
                    case 1:
                        Reg_Count(0, 0, 1, 1);
                        LO[index].Text = "2503.99";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (BZMode[index].SelectedIndex)
                {
                    case 0: //低本振
                        Reg_Count(9, 2, 1, 0);
                        LO[index].Text = "1253.04";
                        break;
                    case 1:// 高本振
                        Reg_Count(9, 2, 1, 1);
                        LO[index].Text = "1284";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 模块开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            // The index comes from the switch name: 0 and 4 are the sampling-clock switches, 1 and
            // 2 the receive channels, 3 transmit.
            CheckBox Check = (CheckBox)sender;
            int index = Convert.ToInt32((Check.Name.Substring(Check.Name.Length - 1, 1)));
            switch (index)
            {
                case 0:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(9, 10, 1, 1);
                    }
                    else
                    {
                        Reg_Count(9, 10, 1, 0);
                    }
                    break;
                case 1:
                    if (Switch[index].IsChecked == true)
                    {
                        // Bits 11 to 19 include the output-mode bits 12 and 13, so the output mode
                        // is set back to index 2 after this write; when that changes the
                        // selection, OutputModeChanged writes those bits and register 3 bit 10
                        // again.
                        Reg_Count(0, 11, 9, 509);
                        OutputMode[index].SelectedIndex = 2;
                    }
                    else
                    {
                        Reg_Count(0, 11, 9, 4);
                    }
                    break;
                case 2:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(9, 11, 9, 509);
                        OutputMode[index].SelectedIndex = 2;
                    }
                    else
                    {
                        Reg_Count(9, 11, 9, 132);
                    }
                    break;
                case 3:
                    if (Switch[index].IsChecked == true)
                    {
                        // 2^5 - 1 = 31 sets all five bits 15 to 19 of register 19; switching off
                        // clears them.
                        Reg_Count(19, 15, 5, 2 * 2 * 2 * 2 * 2 - 1);
                    }
                    else
                    {
                        Reg_Count(19, 15, 5, 0);
                    }
                    break;
                case 4:
                    if (Switch[index].IsChecked == true)
                    {
                        Reg_Count(0, 10, 1, 1);
                    }
                    else
                    {
                        Reg_Count(0, 10, 1, 0);
                    }
                    break;
            }
            // Rebinding makes the channel controls follow the switches again, replacing any
            // test-mode binding on them.
            ControlsBinding();
        }

        /// <summary>
        /// AGC模式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            // Turning AGC on replaces the PGA and IFA lists with one auto entry and writes 2 into
            // bits 10 to 11 of register 1 (channel 1) or 10 (channel 2); turning it off restores
            // the dB lists and writes 1. Clearing a list that had a selection raises GainChanged
            // with SelectedIndex -1, which Reg_Count ignores, and the later selection of index 0
            // raises it again.
            CheckBox Check = (CheckBox)sender;
            int index = Convert.ToInt32((Check.Name.Substring(Check.Name.Length - 1, 1)));

            if (AGC[index].IsChecked == true)
            {
                AngGain[index].IsEnabled = false;

                PGAGain[index].Items.Clear();
                PGAGain[index].Items.Add("自动调节");
                PGAGain[index].SelectedIndex = 0;

                IFAGain[index].Items.Clear();
                IFAGain[index].Items.Add("自动调节");
                IFAGain[index].SelectedIndex = 0;
                if (index == 1)
                {
                    Reg_Count(1, 10, 2, 2);
                }
                else
                {
                    Reg_Count(10, 10, 2, 2);
                }
            }
            else
            {
                AngGain[index].IsEnabled = true;

                PGAGain[index].Items.Clear();
                for (int count = 0; count < 48; count++) { PGAGain[index].Items.Add((count * 1).ToString() + "dB"); }
                PGAGain[index].SelectedIndex = 0;

                IFAGain[index].Items.Clear();
                IFAGain[index].Items.Add("0dB");
                for (int count = 2; count < 5; count++) { IFAGain[index].Items.Add((count * 4).ToString() + "dB"); }
                IFAGain[index].SelectedIndex = 0;

                if (index == 1)
                {
                    Reg_Count(1, 10, 2, 1);
                }
                else
                {
                    Reg_Count(10, 10, 2, 1);
                }

            }

            // The gain text is refreshed last, after the lists and the AGC field are settled.
            ChannelGain(index);
        }

        /// <summary>
        /// 通道增益计算
        /// </summary>
        /// <param name="index"></param>
        private void ChannelGain(int index)
        {
            // Adds the component gains in dB from each list's SelectedIndex rather than from item
            // text, so these formulas must match how Default_Load and AGCMode build the lists.
            // Channel 1 defaults: mixer index 3 gives 6, RF index 8 gives 33.4, PGA 0 and IFA 0
            // add nothing, so 39.4dB; channel 2 defaults give 16.5 + 24.5 = 41dB. With AGC on the
            // box is emptied instead.
            if (index == 1)
            {
                double AGainRX;
                if (AGC[index].IsChecked == true)
                {
                    AngGain[index].Text = "";
                }
                else
                {
                    AGainRX = MixGain[index].SelectedIndex * 2;
                    AGainRX += LNA1_Value[RFGain[index].SelectedIndex];
                    AGainRX += PGAGain[index].SelectedIndex * 1;
                    // IFA index 0 is 0 dB; indices 1 to 3 map to 8, 12 and 16 dB through (index +
                    // 1) * 4.
                    if (IFAGain[index].SelectedIndex != 0)
                    {
                        AGainRX += (IFAGain[index].SelectedIndex + 1) * 4;
                    }
                    AngGain[index].Text = AGainRX.ToString() + "dB";

                }
            }
            else
            {
                double AGainRX;
                if (AGC[index].IsChecked == true)
                {
                    AngGain[index].Text = "";
                }
                else
                {
                    AGainRX = MixGain[index].SelectedIndex * 5.5;
                    AGainRX += LNA2_Value[RFGain[index].SelectedIndex];
                    AGainRX += PGAGain[index].SelectedIndex * 1;
                    if (IFAGain[index].SelectedIndex != 0)
                    {
                        AGainRX += (IFAGain[index].SelectedIndex + 1) * 4;
                    }
                    AngGain[index].Text = AGainRX.ToString() + "dB";
                }
            }
        }

        /// <summary>
        /// TX增益计算
        /// </summary>
        /// <param name="index"></param>
        private void ChannelGainTX(int index)
        {
            // LPF index counts 1 dB per step; PPA index 0 adds nothing and index k above 0 adds (k
            // - 1) * 5 + 6; the sum is shown minus 26. Defaults: LPF 10 plus PPA index 3 (16)
            // gives 26, shown as 0dB.
            double ATo = LPFGain[index].SelectedIndex * 1;
            if (PPAGain[index].SelectedIndex != 0)
            {
                ATo += ((PPAGain[index].SelectedIndex - 1) * 5 + 6);
            }
            AngGain[3].Text = (ATo - 26).ToString() + "dB";
        }

        /// <summary>
        /// Shared by the mixer, RF, PGA and IFA lists of both receive channels; the gain text is
        /// updated first, then the fields. With AGC on only the mixer and LNA fields are written,
        /// since the PGA and IFA lists then hold only the auto entry.
        /// </summary>
        private void GainChanged(object sender, RoutedEventArgs e)
        {
            ComboBox radio = (ComboBox)sender;
            int index = Convert.ToInt32((radio.Name.Substring(radio.Name.Length - 1, 1)));

            ChannelGain(index);
            if (index == 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    // Channel 1: mixer in register 0 bits 1 to 2 and LNA in bits 5 to 8 for its
                    // nine RF steps; channel 2 uses register 9 with a 3-bit LNA field at 5 to 7
                    // for its five steps.
                    Reg_Count(0, 1, 2, MixGain[index].SelectedIndex);//mfMix
                    Reg_Count(0, 5, 4, RFGain[index].SelectedIndex);//mfLNA
                }
                else
                {
                    Reg_Count(0, 1, 2, MixGain[index].SelectedIndex);//mfMix
                    Reg_Count(0, 5, 4, RFGain[index].SelectedIndex);//mfLNA
                    // PGA indices 0 to 47 fit the 6-bit field at register 1 bits 12 to 17, and IFA
                    // indices 0 to 3 fit the 2-bit field at 18 to 19.
                    Reg_Count(1, 12, 6, PGAGain[index].SelectedIndex);//mfPGA
                    Reg_Count(1, 18, 2, IFAGain[index].SelectedIndex);//mfIFA
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Reg_Count(9, 3, 2, MixGain[index].SelectedIndex);//raMix 模
                    Reg_Count(9, 5, 3, RFGain[index].SelectedIndex);//raLNA 模
                }
                else
                {
                    Reg_Count(9, 3, 2, MixGain[index].SelectedIndex);//raMix 模
                    Reg_Count(9, 5, 3, RFGain[index].SelectedIndex);//raLNA 模
                    Reg_Count(10, 12, 6, PGAGain[index].SelectedIndex);//raPGA 模
                    Reg_Count(10, 18, 2, IFAGain[index].SelectedIndex);//raIFA 模
                }
            }
        }

        /// <summary>
        /// Treats the sender as transmit index 1 whatever it is; LPF index 0 to 14 goes to register
        /// 19 bits 4 to 7 and PPA index 0 to 3 to register 20 bits 18 to 19.
        /// </summary>
        private void GainChangedTX(object sender, RoutedEventArgs e)
        {
            ComboBox radio = (ComboBox)sender;
            int index = 1;
            ChannelGainTX(index);
            Reg_Count(19, 4, 4, LPFGain[index].SelectedIndex);
            Reg_Count(20, 18, 2, PPAGain[index].SelectedIndex);
        }

        /// <summary>
        /// 晶振设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CrystalChanged(object sender, RoutedEventArgs e)
        {
            // Only the clock path runs here; the PLL ratios are handled by samLO_Changed on the
            // same event.
            SamClock_Count();
        }

        private void Samyfp_Click(object sender, RoutedEventArgs e)
        {
            // A name ending in 1 selects all text in Samyfp1, any other ending in SamVCO2.
            TextBox Text = (TextBox)sender;
            int index = Convert.ToInt32((Text.Name.Substring(Text.Name.Length - 1, 1)));
            if (index == 1)
            {
                Samyfp1.SelectAll();
            }
            else
            {
                SamVCO2.SelectAll();
            }
        }
        private void SamOutDIVChanged(object sender, RoutedEventArgs e)
        {
            // Same formula as SamClock_Count: reference / (1 + Sam[2] index) * (19 + Sam[3]
            // index). Defaults give 10 / 5 * 31 = 62, so SamVCO2 shows 124MHz and SamClock 62MHz;
            // the division is done in double, so 10 / 3 * 19 shows as a fraction.
            double SamVCOdata = Crystal_Value[Crystal[0].SelectedIndex] / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            // This local has the same name as the SamClockdata text box, which is why the box is
            // reached through this below.
            double SamClockdata = SamVCOdata * 2;
            SamVCO2.Text = SamClockdata.ToString() + "MHz";
            SamOutDIVdata.Text = (19 + Sam[3].SelectedIndex).ToString();
            SamClockdata = SamVCOdata;
            this.SamClockdata.Text = this.SamClock.Text = SamClockdata.ToString() + "MHz";
            // Only the multiplier field, register 13 bits 4 to 9 holding 19 to 34, is written
            // here; the divider field belongs to SamyfpChanged.
            Reg_Count(13, 4, 6, 19 + Sam[3].SelectedIndex);
        }

        private void SamyfpChanged(object sender, RoutedEventArgs e)
        {

            double SamVCOdata = Crystal_Value[Crystal[0].SelectedIndex] / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            double SamClockdata = SamVCOdata * 2;
            SamVCO2.Text = SamClockdata.ToString() + "MHz";
            Samyfpdata.Text = (1 + Sam[2].SelectedIndex).ToString();
            SamClockdata = SamVCOdata;
            this.SamClockdata.Text = this.SamClock.Text = SamClockdata.ToString() + "MHz";
            // Divider 1 to 15 goes to register 13 bits 14 to 17.
            Reg_Count(13, 14, 4, 1 + Sam[2].SelectedIndex);
        }

        private void SamVCOChanged(object sender, RoutedEventArgs e)
        {

        }

        //禁止文本框输入非法字符
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Marks typed text handled, and so blocks it, when it contains anything but digits and
            // dots; repeated dots still pass this check.
            Regex re1 = new Regex("[^0-9.]+");
            e.Handled = re1.IsMatch((e.Text));
        }


        /// <summary>
        /// 本振输入框全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox Text = (TextBox)sender;
            int index = Convert.ToInt32((Text.Name.Substring(Text.Name.Length - 1, 1)));
            LO[index].SelectAll();
        }
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        /// <summary>
        /// 本振改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            // Recomputes the PLL division ratio on every text change: channel 1 divides the LO by
            // the reference, channels 2 and 3 divide twice the LO. The integer part goes to an
            // 11-bit field and the fraction, scaled by 2^20 - 3 and truncated, to a 20-bit field.
            // Channel 2 at 1284: 1284 * 2 / 10 = 256.8, so 256 into register 15 and 0.8 * 1048573,
            // about 838858, into register 17.
            TextBox Text = (TextBox)sender;
            int index = Convert.ToInt32((Text.Name.Substring(Text.Name.Length - 1, 1)));
            // An empty box is skipped, so clearing the text to type a new value writes nothing.
            if (LO[index].Text != "")
            {
                try
                {
                    // Parsing once up front makes a bad entry throw before any register is
                    // written.
                    double.Parse(LO[index].Text);
                    double DlData;
                    //分频比
                    if (index == 1)
                    {
                        DlData = double.Parse(LO[index].Text) / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    else
                    {
                        DlData = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    //分解分频比1
                    //10位整数部分
                    int DlData1 = (int)(DlData);
                    //20位小数部分，扩大2^20-1倍后，取整
                    int DlData2 = (int)((DlData - DlData1) * (Math.Pow(2, 20) - 3)); //PLL小数模式由于存在小数的寄生杂散，所以解调分频比小数位减去3
                    // Register pairs: 5 and 7 for channel 1, 15 and 17 for channel 2, 21 and 23
                    // for transmit, each with the integer field at bit 0 and the fraction filling
                    // all 20 bits of its register.
                    switch (index)
                    {
                        case 1:
                            Reg_Count(5, 0, 11, DlData1);
                            Reg_Count(7, 0, 20, DlData2);
                            break;
                        case 2:
                            Reg_Count(15, 0, 11, DlData1);
                            Reg_Count(17, 0, 20, DlData2);
                            break;

                        case 3:
                            Reg_Count(21, 0, 11, DlData1);
                            Reg_Count(23, 0, 20, DlData2);
                            break;

                        default:
                            break;
                    }
                }
                catch
                {
                    // Restoring DefaultLO sets the text again, which re-enters this handler with a
                    // value that parses and writes the ratio.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();
                }
            }
        }
        //采样时钟与射频LO参考频率相同
        private void samLO_Changed(object sender, RoutedEventArgs e)
        {
            // Runs on reference changes: Crystal_Sam0 maps to channel 1 and copies its selection
            // to Crystal[1], the others use their own digit. The ratio is computed as in
            // LO_Changed but rounded with + 0.5 instead of truncated, and the reference table
            // value is written too: Crystalsam_Value into register 2 or 11 bits 9 to 11, or
            // Crystaltx_Value into register 25 bits 4 to 11 for transmit.
            ComboBox radio = (ComboBox)sender;
            int index = Convert.ToInt32((radio.Name.Substring(radio.Name.Length - 1, 1)));
            if (index == 0)
            {
                index = 1;
                // Changing Crystal[1] here raises its own handlers when the selection differs.
                Crystal[1].SelectedIndex = Crystal[0].SelectedIndex;
            }
            if (index == 4)
            {
                index = 2;
                Crystal[2].SelectedIndex = Crystal[0].SelectedIndex;
            }
            if (LO[index].Text != "")
            {
                try
                {
                    double.Parse(LO[index].Text);
                    double DlData;
                    //分频比
                    if (index == 1)
                    {
                        DlData = double.Parse(LO[index].Text) / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    else
                    {
                        DlData = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    //分解分频比1
                    //10位整数部分
                    int DlData1 = (int)(DlData);
                    //20位小数部分，扩大2^20-1倍后，取整
                    int DlData2 = (int)((DlData - DlData1) * (Math.Pow(2, 20) - 3) + 0.5);
                    switch (index)
                    {
                        case 1:
                            Reg_Count(5, 0, 11, DlData1);
                            Reg_Count(7, 0, 20, DlData2);
                            Reg_Count(2, 9, 3, Crystalsam_Value[Crystal[index].SelectedIndex]);
                            break;
                        case 2:
                            Reg_Count(15, 0, 11, DlData1);
                            Reg_Count(17, 0, 20, DlData2);
                            Reg_Count(11, 9, 3, Crystalsam_Value[Crystal[index].SelectedIndex]);
                            break;

                        case 3:
                            Reg_Count(21, 0, 11, DlData1);
                            Reg_Count(23, 0, 20, DlData2);
                            Reg_Count(25, 4, 8, Crystaltx_Value[Crystal[index].SelectedIndex]);
                            break;

                        default:
                            break;
                    }

                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();
                }
            }
        }

        /// <summary>
        /// Clock update run from Regs_Count at startup, CrystalChanged and SamClock_TextChanged: it
        /// shows the reference and both divider values, puts twice the derived value in SamVCO2 and
        /// the value itself in SamClock, then writes the reference tables. With the single
        /// reference entry that is 3 into bits 9 to 11 of registers 2 and 11 and 32 into bits 4 to
        /// 11 of register 25.
        /// </summary>
        private void SamClock_Count()
        {
            double CrystalData = Crystal_Value[Crystal[0].SelectedIndex]; //晶振数值
            double SamVCOdata = CrystalData / (1 + Sam[2].SelectedIndex) * (19 + Sam[3].SelectedIndex);
            double SamClockdata = SamVCOdata * 2;
            SamVCO2.Text = SamClockdata.ToString() + "MHz";//计算采样时钟YFP  VCO2直观显示

            Crystal_Sam0data.Text = CrystalData.ToString();
            Samyfpdata.Text = (1 + Sam[2].SelectedIndex).ToString();
            SamOutDIVdata.Text = (19 + Sam[3].SelectedIndex).ToString();

            SamClockdata = SamVCOdata;
            this.SamClockdata.Text = this.SamClock.Text = SamClockdata.ToString() + "MHz";

            Reg_Count(2, 9, 3, Crystalsam_Value[Crystal[0].SelectedIndex]);//解调链路SamI+配置
            Reg_Count(11, 9, 3, Crystalsam_Value[Crystal[0].SelectedIndex]);//解调链路SamQ+配置
            Reg_Count(25, 4, 8, Crystaltx_Value[Crystal[0].SelectedIndex]); //DA转换时钟配置
        }


        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            SamClock_Count();
        }



        /// <summary>
        /// 测试模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Testmode_Click(object sender, RoutedEventArgs e)
        {
            // Any one test-mode box toggles all four and bit 0 of register 25; setting IsChecked
            // in code raises no Click, so this handler does not re-enter. On, the switches follow
            // test mode and the rest follow the switches; off, everything follows test mode and is
            // disabled.
            CheckBox Check = (CheckBox)sender;
            int xuhao = Convert.ToInt32((Check.Name.Substring(Check.Name.Length - 1, 1)));
            if (Testmode[xuhao].IsChecked == true)
            {
                Reg_Count(25, 0, 1, 1);
                for (int i = 1; i <= 4; i++)
                {
                    Testmode[i].IsChecked = true;
                }
                testmode_ControlsBinding();
                ControlsBinding();
            }
            else
            {
                Reg_Count(25, 0, 1, 0);
                for (int i = 1; i <= 4; i++)
                {
                    Testmode[i].IsChecked = false;
                }
                testmode_ControlsBindings();
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream fs = File.Open(dlg.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter wt = new StreamWriter(fs);
                // Each value is followed by a tab with no line breaks, the 5-plus-1 layout that
                // Load_SPIList and RegsList_Load read back.
                for (int j = 0; j < NumOfRegs; j++)
                {
                    wt.Write(RegsList[j].Text + "\t");

                }
                wt.Flush();
                wt.Close();
                fs.Close();
            }
        }
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream fs = File.Open(dlg.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter wt = new StreamWriter(fs);
                // One line per register with four hex literals: the index, then the five digits
                // split 1 + 2 + 2 with the first padded by a zero. Register 0 holding 1FFFD gives
                // 0x00,0x01,0xFF,0xFD, and text shorter than five characters makes Substring
                // throw.
                for (int j = 0; j < NumOfRegs; j++)
                {
                    wt.Write("0x" + j.ToString("X2") + ",");
                    wt.Write("0x0" + RegsList[j].Text.Substring(0, 1) + ",");
                    wt.Write("0x" + RegsList[j].Text.Substring(1, 2) + ",");
                    wt.WriteLine("0x" + RegsList[j].Text.Substring(3, 2) + ",");
                }
                wt.Flush();
                wt.Close();
                fs.Close();
            }
        }
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream fs = File.Open(dlg.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter wt = new StreamWriter(fs);
                // Readable form: Reg and the index, a tab, then the hex text, one register per
                // line.
                for (int j = 0; j < NumOfRegs; j++)
                {
                    wt.Write("Reg" + j + "\t");
                    wt.WriteLine(RegsList[j].Text);
                }
                wt.Flush();
                wt.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;

            if (dlg.ShowDialog() == true)
            {
                // Reads the whole file and slices it at the 6-character stride of the saved
                // format, checking the character after each 5-digit value against the separator.
                // On the first mismatch, or when a short file makes Substring throw, every box is
                // reset from the default file and an error is shown, so registers already taken
                // from the bad file do not remain.
                FileStream fs = File.Open(dlg.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader wt = new StreamReader(fs);
                String str = wt.ReadToEnd();//读整个数据
                try
                {
                    String temp = "\t\0";
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        RegsList[j].Text = str.Substring(j * (RegBytes + 1), RegBytes);
                        if ((string.Compare(str.Substring((j * (RegBytes + 1) + RegBytes), 1), temp) != 0) && j < NumOfRegs)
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

                wt.Close();
                fs.Close();
            }
        }


        /// <summary>
        /// 打开端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through PortClose; opening first points the port at the selected name
            // with PortReset and then stores PortOpen's result in COM_Bool, and the LEDs show
            // green only when COM_Bool is true.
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

        /// <summary>
        /// 全部寄存器读取函数
        /// 读取 NumOfRegs 个寄存器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // For slots 0 to 6 one DealRead byte is written, with the register index in slot 5,
            // and the single reply byte must equal DealBackR; a mismatch or a failed read,
            // replaced by 0xE0 which is absent from DealBackR, counts an error and restarts the
            // register. For slots 7 to 9 the reply is data: slot 7 starts the register text, slots
            // 8 and 9 append, slot 9 through ToHexString1.
            int EventCount = 0;
            Boolean OutTime_BOOL = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                // Runs exactly once, for a single module.
                for (int n = 1; n <= 1; n++)// 模块数量
                {
                    byte[] bytes_W1 = new byte[1];
                    byte[] bytes_R1 = new byte[1];

                    String regs;
                    String byteData = "FF";

                    for (int regIndex = 0; regIndex < NumOfRegs; regIndex++) // 寄存器数量
                    {
                        for (int i = 0; i < 10; i++)  // 帧数量
                        {
                            if (i < 7)
                            {
                                if (DealRead[i] == "XX")
                                {
                                    switch (i)
                                    {
                                        case 3:
                                            byteData = "05";
                                            break;
                                        case 5:
                                            byteData = regIndex.ToString("X2"); // string of hex
                                            break;
                                        default:
                                            break;
                                    }

                                }
                                else
                                {
                                    byteData = DealRead[i];
                                }

                                bytes_W1[0] = Convert.ToByte(byteData, 16);
                                MainWindow.Port1.Write(bytes_W1, 0, 1);

                                try
                                {
                                    MainWindow.Port1.Read(bytes_R1, 0, 1);
                                }
                                catch
                                {
                                    bytes_R1[0] = 0xE0;
                                }

                                regs = MainWindow.ToHexString(bytes_R1);

                                // A matching reply skips the data code below, so that code runs
                                // only for slots 7 to 9.
                                if (regs == DealBackR[i]) continue;
                                EventCount++;
                                if (EventCount > 100) OutTime_BOOL = true;
                                // Decrementing before break makes the for loop's increment land on
                                // the same register, so it is read again from slot 0.
                                regIndex--;
                                break;
                            }
                            // No reply check here; a failed read counts an error and restarts the
                            // register, and its text stays partly rebuilt until the retry
                            // overwrites it at slot 7.
                            byteData = DealRead[i];
                            bytes_W1[0] = Convert.ToByte(byteData, 16);
                            MainWindow.Port1.Write(bytes_W1, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(bytes_R1, 0, 1);
                            }
                            catch
                            {
                                EventCount++;
                                if (EventCount > 100) OutTime_BOOL = true;
                                regIndex--;
                                break;
                            }

                            regs = MainWindow.ToHexString(bytes_R1);
                            if (i == 7)
                            {
                                RegsList[regIndex].Text = regs;
                            }
                            else if (i == 9)
                            {
                                regs = MainWindow.ToHexString1(bytes_R1);
                                RegsList[regIndex].Text += regs;
                            }
                            else
                            {
                                RegsList[regIndex].Text += regs;
                            }
                        }
                        // The error count is over all registers, not per register; above 100 the
                        // loop stops and the error message is shown instead of the done message.
                        if (OutTime_BOOL) break;
                    }
                    if (EventCount <= 100)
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

        /// <summary>
        /// 全部寄存器发送函数
        /// 序号为0-NumOfRegs
        /// </summary>
        /// 
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Uses the DealSend frame: slot 5 carries the register index and slots 6 to 8 the hex
            // text split 2 + 2 + 1, so 1FFFD is sent as 1F, FF and 0D. Each written byte must be
            // answered by the DealBackS byte for its slot, or the error count rises and the
            // register is sent again from slot 0; above 100 errors in total sending stops and the
            // write error message is shown.
            int EventCount = 0;
            Boolean OutTime_BOOL = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int n = 1; n <= 1; n++)
                {
                    byte[] bytes_W1 = new byte[1];
                    byte[] bytes_R1 = new byte[1];

                    String byteData = "FF";
                    for (int regIndex = 0; regIndex < NumOfRegs; regIndex++)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            if (DealSend[i] == "XX")
                            {
                                switch (i)
                                {
                                    case 5:
                                        byteData = regIndex.ToString("X2"); // string of hex
                                        break;
                                    case 6:
                                        // The register text must have at least five characters for
                                        // these slices, which Reg_Count's X5 format gives.
                                        byteData = RegsList[regIndex].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        byteData = RegsList[regIndex].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        byteData = RegsList[regIndex].Text.Substring(4, 1);
                                        break;
                                    default:
                                        break;
                                }

                            }
                            else
                            {
                                byteData = DealSend[i];
                            }
                            bytes_W1[0] = Convert.ToByte(byteData, 16);
                            MainWindow.Port1.Write(bytes_W1, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(bytes_R1, 0, 1);
                            }
                            catch
                            {
                                // 0xE0 does not occur in DealBackS, so a failed read always counts
                                // as a mismatch and retries the register.
                                bytes_R1[0] = 0xE0;
                            }

                            if (MainWindow.ToHexString(bytes_R1) != DealBackS[i])
                            {
                                EventCount++;
                                if (EventCount > 100) OutTime_BOOL = true;
                                regIndex--;
                                break;
                            }
                        }

                        if (OutTime_BOOL) break;
                    }
                    if (EventCount <= 100)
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
    }
}
