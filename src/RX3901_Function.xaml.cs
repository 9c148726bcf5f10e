/*
 * Edits the sixteen 20-bit register values of a receiver chip and sends them over a serial link.
 * Each value is kept as a five-hex-digit string in a read-only TextBox, and several Live boxes
 * mirror those strings through bindings. Each control handler (channel switches, output and
 * oscillator modes, gains, local-oscillator frequency, sample-clock multiplier and divider) calls
 * Reg_Count to rewrite one bit field, and recomputes the derived total-gain and sample-clock
 * displays. Register sets are loaded from a fixed defaults file, saved in several text layouts or
 * as INI, and written to or read back from the device byte by byte through MainWindow's shared
 * port, with every reply byte checked. The constructor must build and fill the register boxes
 * before Default_Load wires up the controls, handlers and bindings that refer to them.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3901_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3901_Function : Window
    {
        //名称格式：RX3900  ----  RX3900
        private static string ChipName = "RX3901";
        //寄存器数目：16个可读可写寄存器   ----  16个
        private static int NumOfRegs = 16;
        //工作寄存器位长：每个寄存器40个bit  ----  5Byte
        private static int RegBytes = 5;
        //寄存器列表行数
        private static int ListRow = 4;
        
        /// <summary>
        /// True while this window holds the shared port open; it is passed to MainWindow.PortOpen
        /// and PortClose, which return the new state, and gates reads, writes and the close-time
        /// port release.
        /// </summary>
        private bool COM_Bool;

        //本振频率
        private static double[] DefaultLO = { 1257.52, 1550.098, 1615.68 };

        //寄存器存储表存储地址
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3901_RegsList.txt";

        //配置发送格式
        private static string[] DealSend = { "AA", "02", "01", "04", "04","XX","XX","XX","XX", "55" };        //"XX"的位置分别是：寄存器SPI号、Hi3bit、Mid8bit、Low8bit
        /// <summary>
        /// Expected reply for each of the ten bytes that Send_Regs_Click sends, compared as the hex
        /// text MainWindow.ToHexString produces; any mismatch restarts that register's frame.
        /// </summary>
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Read frame: the first seven bytes are sent and their replies checked, with the XX slot
        /// carrying the register number; the last three are sent as filler, and their replies
        /// become the register's digits.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "01", "04", "01", "XX", "55", "08", "08", "08" };        //"XX"的位置分别是：寄存器SPI号
        /// <summary>
        /// Replies expected for the first seven read bytes; the XX slots at positions 7 to 9 are
        /// never compared, because those reply bytes carry the register value instead.
        /// </summary>
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };
        
        /// <summary>
        /// Indexed by a reference combo's SelectedIndex (0 or 1). Both entries are 10, so the
        /// sample-clock handlers double the value themselves when index 1 (20MHz) is chosen.
        /// </summary>
        private static double[] Crystal_Value = { 10, 10 };              //OCXO
        private static int[] Crystalsam_Value = { 3, 4, 5, 5, 6 };      //采样钟OCXO
        private static int[] Crystaltx_Value = { 32, 42, 61, 52, 83 };  //通道OCXO
        private static double[] CenterFreq_Value = { 0, 4d, 6, 8, 10, 12, 14, 16, 18 };
        private static double[] BandWidth_Value = { 0.2d, 2d, 4d, 5d, 8d, 10d, 12d, 16d, 20d, 25d, 30d, 40d };
        private static double[] fpb_Value = { 1, 1, 1 };

        //列表控件
        private TextBox[] RegsList = new TextBox[NumOfRegs];

        //列表列标控件（0~15）
        private Label[] RegsLabel = new Label[NumOfRegs];

        //存储控制变量ISEL
        int[] ISEL = new int[5];

        //存储控制变量QTune
        int[] QTune = new int[5];

        //存储控制变量BW_Index
        int[] BW_Index = new int[5];

        //存储控制变量Num_Index
        int[] Num_Index = new int[5];

        //本振设定控件
        TextBox[] LO = new TextBox[5];

        //通道开关
        CheckBox[] Switch = new CheckBox[5];

        //Testmode开关
        CheckBox[] Testmode = new CheckBox[5];

        //参考时钟
        ComboBox[] Crystal = new ComboBox[5];
        
        //AGC开关
        CheckBox[] AGC = new CheckBox[5];

        //LNA增益调整
        ComboBox[] RFGain = new ComboBox[5];
        /// <summary>
        /// Like the other five-slot control arrays, this is indexed by the digit that ends a
        /// control's name, which the handlers parse from the sender: 1 and 2 are the receive
        /// channels, 3 is the transmit path and 0 is the sample clock. The PGA combo's
        /// SelectedIndex equals its gain in dB, 0 to 47, and is written as a 6-bit field.
        /// </summary>
        ComboBox[] PGAGain = new ComboBox[5];

        //IFA增益调整
        ComboBox[] IFAGain = new ComboBox[5];

        //应答LPF增益调整
        ComboBox[] LPFGain = new ComboBox[5];

        //应答推动PPA增益调整
        ComboBox[] PPAGain = new ComboBox[5];

        //通道总增益
        TextBox[] AngGain = new TextBox[5];

        //中心频率调整
        ComboBox[] CenterFreq = new ComboBox[5];

        //噪声带宽
        ComboBox[] BandWidth = new ComboBox[5];

        //通道输出模式
        ComboBox[] OutputMode = new ComboBox[5];

        //本振模式
        ComboBox[] BZMode = new ComboBox[5];

        //码型输出
        ComboBox[] BitMode = new ComboBox[5];

        //频综分频分数
        ComboBox[] IntMode = new ComboBox[5];

        //采样钟系数调整
        ComboBox[] Sam = new ComboBox[5];
        
        /// <summary>
        /// Decides whether closing this window makes the owner visible again; RX3901_Select_Click
        /// clears it so the owner stays hidden while the next window is shown.
        /// </summary>
        private bool OwnerShow = true;

        //主程序初始界面
        public RX3901_Function()
        {
            // Creates the XAML controls that the steps below place into arrays and bind.
            InitializeComponent();
            // Creates the sixteen register labels and TextBoxes on RegsCanvas; RegsList_Load and
            // every later Reg_Count depend on them existing.
            RegsList_Layout(ListRow);
            // Fills the register boxes from the defaults file before Default_Load applies fixed
            // bits and control defaults on top of those values.
            RegsList_Load(RegsList_Path);
            // Runs last, because it subscribes handlers and creates bindings that refer to both
            // the XAML controls and the register boxes.
            Default_Load();
        }

        /// <summary>
        /// Raised by Support_Click so the owner can show support information.
        /// </summary>
        public event myDelegate support_Click;
        /// <summary>
        /// Same signature as a routed click handler, so the button's sender and arguments pass
        /// straight through.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        /// <summary>
        /// Does nothing unless someone has subscribed; otherwise it fills MainWindow's static
        /// support fields before raising the event, so the subscriber reads the values set here.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (this.support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }

        //选中时下一级界面

        public event myDelegate RX3901_select_click;
        /// <summary>
        /// Lets a subscriber open the next window, then closes this one while leaving the owner
        /// hidden.
        /// </summary>
        private void RX3901_Select_Click(object sender, RoutedEventArgs e)
        {
            if (this.RX3901_select_click != null)
            {
                this.RX3901_select_click(sender, e);
            }
            // Must be cleared before Window_Closed runs, because that method reads it to decide
            // whether to show the owner.
            OwnerShow = false;
            // Releases the port and closes this window through the same path the Closed event
            // uses.
            this.Window_Closed(sender, e);
        }

        //主程序关闭函数
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closes the port only if this window opened it, so a port left closed is not touched.
            if (this.COM_Bool == true)
                COM_Bool = MainWindow.PortClose(COM_Bool);
            // Makes the owner visible again unless the user moved on to another window; this
            // requires Owner to have been set by whoever created this window.
            if (this.OwnerShow == true)
                this.Owner.Visibility = System.Windows.Visibility.Visible;
            // Ends this window; when called from RX3901_Select_Click, this is the step that
            // actually closes it.
            this.Close();
        }


        //主程序初始化函数
        private void Default_Load()
        {
            //串口检测与选择按钮
            COM_ComboBox.Items.Clear();
            // Port names are listed as the system reports them at start-up; ports attached later
            // appear only after the window is reopened.
            string[] ports = SerialPort.GetPortNames();              //获取可用的串口
            for (int i = 0; i < ports.Length; i++)
                COM_ComboBox.Items.Add(ports[i]);                    //添加到串口下拉框
            // Preselects the first port so COM_Switch_Click has a name to pass to
            // MainWindow.PortReset.
            try
            {
                COM_ComboBox.SelectedIndex = 0;                      //默认显示第一个值
            }
            catch
            {
                // Shown when selecting the first entry throws, the case meant for a machine with
                // no serial ports found.
                MessageBox.Show("未能检测到串口设备！","错误提示");
            }

            //本振初始化
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[3] = LO_TX3;
            for (int i = 1; i<=3;i++) 
            {
                // DefaultLO is zero-based, so slot i takes DefaultLO[i-1]; for example, slot 1
                // shows 1257.52.
                LO[i].Text = DefaultLO[i-1].ToString();
            }
            //采样钟初始化
            SamClock.Text = "50";

            // Slot 0 is the sample-clock switch and slot 3 the transmit switch; SwitchClick picks
            // its case from the last character of the sender's name.
            Switch[0] = SamClock_Switch0;
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            Switch[3] = Switch_TX3;

            // Slots 1 to 4 hold the four test-mode boxes; slot 0 is never filled, and
            // Testmode_Click loops only over 1 to 4.
            Testmode[1] = Testmode1;
            Testmode[2] = Testmode2;
            Testmode[3] = Testmode3;
            Testmode[4] = Testmode4;

            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_Sam1;
            Crystal[2] = Crystal_Sam2;
            Crystal[3] = Crystal_Sam3;
            // All four reference combos get the same two entries, and index 0 is the 10MHz choice
            // that the sample-clock handlers use undoubled.
            for (int i = 0; i <= 3; i++)
            {
                Crystal[i].Items.Clear();
                Crystal[i].Items.Add("10MHz");
                Crystal[i].Items.Add("20MHz");
                Crystal[i].SelectedIndex = 0;
            }

            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;
            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            AngGain[3] = AngGain_TX;

            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                RFGain[i].Items.Clear();
                for (int j = 0; j < 4; j++)
                {
                    // Produces 22, 28, 34 and 40dB, so ChannelGain can rebuild the gain as
                    // index*6+22; the default index 3 is 40dB.
                    RFGain[i].Items.Add((j * 6 + 22).ToString() + "dB");
                }
                // Set before the handlers are attached, so it changes only the display;
                // GainChanged writes this value to the register on the next change.
                RFGain[i].SelectedIndex = 3;
            }
           
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 48; j++)
                {
                    // The item at index j reads j dB, from 0 to 47dB, so the index is both the
                    // displayed gain and the PGA register field value.
                    PGAGain[i].Items.Add((j * 1).ToString() + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }          

            IFAGain[1] = IFAGain_RX1;
            IFAGain[2] = IFAGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                IFAGain[i].Items.Clear();
                // Items are 0, 8, 12 and 16dB; ChannelGain maps any index k above 0 to (k+1)*4 dB,
                // so the list and that formula must change together.
                IFAGain[i].Items.Add("0dB");
                for (int j = 2; j < 5; j++)
                {
                    IFAGain[i].Items.Add((j * 4).ToString() + "dB");
                }
                IFAGain[i].SelectedIndex = 0;
            }

            LPFGain[1] = LPFGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                LPFGain[i].Items.Clear();
                for (int j = 0; j < 15; j++)
                {
                    // Transmit LPF gain from 0 to 14dB in 1dB steps; the default index 10 is 10dB.
                    LPFGain[i].Items.Add((j * 1).ToString() + "dB");
                }
                LPFGain[i].SelectedIndex = 10;
            }

            PPAGain[1] = PPAGain_TX;
            for (int i = 1; i <= 1; i++)
            {
                PPAGain[i].Items.Clear();
                PPAGain[i].Items.Add("0dB");
                for (int j = 2; j < 5; j++)
                {
                    // Same 0, 8, 12 and 16dB list as the IFA combos; the default index 3 is 16dB.
                    PPAGain[i].Items.Add((j * 4).ToString() + "dB");
                }
                PPAGain[i].SelectedIndex = 3;
            }

            //采样钟系数默认值
            Sam[3] = SamOutDIV;
            for (int i = 3; i <= 3; i++)
            {
                Sam[i].Items.Clear();
                for (int j = 1; j < 64; j++)
                {
                    // Multipliers 1 to 63 are stored at index 0 to 62, so the multiplier is always
                    // SelectedIndex+1; the default index 24 is 25.
                    Sam[i].Items.Add(j * 1);
                }
                Sam[i].SelectedIndex = 24;
            }

            // Items and defaults are set before EventsAdd runs, so these initial selections do not
            // yet rewrite register bits.
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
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
                BZMode[i].SelectedIndex = 0;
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

            // The AGC display combos hold a single "automatic" entry; AGCMode swaps them with the
            // manual PGA and IFA combos.
            PGAGain_show_RX1.Items.Clear();
            PGAGain_show_RX1.Items.Add("自动调节");
            PGAGain_show_RX1.SelectedIndex = 0;
            PGAGain_show_RX2.Items.Clear();
            PGAGain_show_RX2.Items.Add("自动调节");
            PGAGain_show_RX2.SelectedIndex = 0;

            IFAGain_show_RX1.Items.Clear();
            IFAGain_show_RX1.Items.Add("自动调节");
            IFAGain_show_RX1.SelectedIndex = 0;
            IFAGain_show_RX2.Items.Clear();
            IFAGain_show_RX2.Items.Add("自动调节");
            IFAGain_show_RX2.SelectedIndex = 0;

            //分频相关
            SamClock_FreDiv_Allow.IsChecked = true;

            // Divider values 1 to 15 at index 0 to 14; the default index 4 divides by 5, and the
            // register field gets SelectedIndex+1.
            SamClock_FreDiv.Items.Clear();
            for (int i = 1; i <= 15; i++)
                SamClock_FreDiv.Items.Add(i.ToString());
            SamClock_FreDiv.SelectedIndex = 4;

            ToolControls1.Items.Clear();
            ToolControls1.Items.Add("0");
            ToolControls1.Items.Add("1");
            ToolControls1.SelectedIndex = 0;
            // ToolControls1 and ToolControls2 end in 1 and 2, so JustTrikEvent's handlers treat a
            // change in them as a change on channel 1 or 2; Load_INI toggles them to force that
            // refresh.
            ToolControls1.SelectionChanged += JustTrikEvent;
            ToolControls2.Items.Clear();
            ToolControls2.Items.Add("0");
            ToolControls2.Items.Add("1");
            ToolControls2.SelectedIndex = 0;
            ToolControls2.SelectionChanged += JustTrikEvent;

            // Must come after all control arrays are filled, since EventsAdd indexes them
            // directly.
            EventsAdd();
            // Stepping away from 24 and back raises SelectionChanged, so SamOutDIVChanged writes
            // multiplier 25 into register 3 and recomputes the sample-clock text as 50.
            SamOutDIV.SelectedIndex = 25;
            SamOutDIV.SelectedIndex = 24;
            // Applies the fixed start-up bits on top of the values from the defaults file.
            Regs_Count();
            for (int i = 1;i <= 2; i++)
            {
                // Shows the initial total gain for both receive channels, for example 40dB with
                // the default selections.
                ChannelGain(i);
            }
            
            // Both calls bind IsEnabled on many of the same controls, and a later SetBinding on a
            // property replaces the earlier one. So after start-up, each receive channel's
            // controls, the receive switches and the sample-clock controls follow the test-mode
            // boxes, while the transmit controls still follow Switch_TX3.
            ControlsBinding();
            testmode_ControlsBindings();
            Tooltips();
        }

        //提示框动态设置
        private void Tooltips()
        {
            // These hints describe the ranges that LO_Changed and SamClock_Tips check.
            LO[1].ToolTip = "支持本振范围1.2GHz~1.3GHz";
            LO[2].ToolTip = "支持本振范围1.5GHz~1.6GHz";
            SamClock.ToolTip = "支持采样钟范围25MHz~70MHz";

        }

        //事件函数设置
        private void EventsAdd()
        {
            // Subscribes the per-channel handlers for receive channels 1 and 2. Each reference
            // combo gets CrystalChanged before samLO_Changed, and they run in that order.
            for (int i = 1; i <= 2;i++)
            {
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BZMode[i].SelectionChanged += BZModeChanged;
                BitMode[i].SelectionChanged += BitModeChanged;
                IntMode[i].SelectionChanged += IntModeChanged;
                Crystal[i].SelectionChanged += CrystalChanged;
                Crystal[i].SelectionChanged += samLO_Changed;
                AGC[i].Click += AGCMode;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                Switch[i].Click += SwitchClick;
                Testmode[i].Click += Testmode_Click;
            }

            // Controls that exist once or only for the transmit path are wired outside the loop;
            // Crystal_Sam2's combo is covered by the loop as channel 2.
            Testmode[3].Click += Testmode_Click;
            Testmode[4].Click += Testmode_Click;
            LO[3].GotMouseCapture += LO_Click;
            LO[3].TextChanged += LO_Changed;
            Switch[0].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            Crystal[3].SelectionChanged += CrystalChanged;
            Crystal[0].SelectionChanged += samLO_Changed;
            Crystal[3].SelectionChanged += samLO_Changed;
            SamOutDIV.SelectionChanged += SamOutDIVChanged;
            SamClock.GotMouseCapture += SamClock_Click;

            SamClock_FreDiv_Allow.Click += SamClock_FreaDiv_Allow_Click;
            SamClock_FreDiv.SelectionChanged += SamClock_FreDiv_Changed;

            this.List_SaveButton.Click += Save_ListButton_Click;
        }

        //关闭事件函数
        private void RemoveEvents()
        {
            for (int i = 1; i <= 2; i++)
            {
                OutputMode[i].SelectionChanged -= OutputModeChanged;
                BZMode[i].SelectionChanged -= BZModeChanged;
                BitMode[i].SelectionChanged -= BitModeChanged;
                IntMode[i].SelectionChanged -= IntModeChanged;
                Crystal[i].SelectionChanged -= CrystalChanged;
                Crystal[i].SelectionChanged -= samLO_Changed;
                AGC[i].Click -= AGCMode;
                RFGain[i].SelectionChanged -= GainChanged;
                PGAGain[i].SelectionChanged -= GainChanged;
                IFAGain[i].SelectionChanged -= GainChanged;
                LO[i].GotMouseCapture -= LO_Click;
                LO[i].TextChanged -= LO_Changed;
                Switch[i].Click -= SwitchClick;
                Testmode[i].Click -= Testmode_Click;

            }
            Testmode[3].Click -= Testmode_Click;
            Testmode[4].Click -= Testmode_Click;
            LO[3].GotMouseCapture -= LO_Click;
            LO[3].TextChanged -= LO_Changed;
            Switch[0].Click -= SwitchClick;
            Crystal[0].SelectionChanged -= CrystalChanged;
            Crystal[3].SelectionChanged -= CrystalChanged;
            Crystal[0].SelectionChanged -= samLO_Changed;
            Crystal[3].SelectionChanged -= samLO_Changed;
            SamOutDIV.SelectionChanged -= SamOutDIVChanged;
            SamClock.GotMouseCapture -= SamClock_Click;

            SamClock_FreDiv_Allow.Click -= SamClock_FreaDiv_Allow_Click;
            SamClock_FreDiv.SelectionChanged -= SamClock_FreDiv_Changed;

            this.List_SaveButton.Click -= Save_ListButton_Click;
        }

        //Testmode状态绑定函数（先清空前面的所有Binding）
        private void testmode_ControlsBinding()
        {
            // Rebinds only the switches, so each channel switch and the sample-clock switch are
            // enabled only while their test-mode box is checked. Testmode_Click follows this with
            // ControlsBinding, so the remaining controls are again gated by the switches.
            for (int i = 1; i <= 2; i++)
            {
                Binding indBinding = new Binding();
                indBinding.Source = Testmode[i];
                indBinding.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(Control.IsEnabledProperty, indBinding);
            }

            // The sample-clock switch follows Testmode[4], not a channel test-mode box.
            Binding indBinding1 = new Binding();
            indBinding1.Source = Testmode[4];
            indBinding1.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(Control.IsEnabledProperty, indBinding1);
        }

        //Testmode状态绑定函数（未清空前面的Binding）
        private void testmode_ControlsBindings()
        {
            // Binds every control of each receive channel directly to its test-mode box, replacing
            // any binding to the channel switch, so unchecking test mode disables the whole
            // channel whatever its switch shows.
            for (int i = 1; i <= 2; i++)
            {
                Binding indBinding = new Binding();
                indBinding.Source = Testmode[i];
                indBinding.Path = new PropertyPath("IsChecked");
                Switch[i].SetBinding(Control.IsEnabledProperty, indBinding);
                LO[i].SetBinding(Control.IsEnabledProperty, indBinding);
                Crystal[i].SetBinding(Control.IsEnabledProperty, indBinding);
                OutputMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                BZMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                BitMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                IntMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                IFAGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                AGC[i].SetBinding(Control.IsEnabledProperty, indBinding);
                AngGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                RFGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                PGAGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                // Only one pair of AGC display combos exists per channel, so the channel number
                // selects which pair gets the binding.
                if (i == 1)
                {
                    PGAGain_show_RX1.SetBinding(Control.IsEnabledProperty, indBinding);
                    IFAGain_show_RX1.SetBinding(Control.IsEnabledProperty, indBinding);
                }
                if (i == 2)
                {
                    PGAGain_show_RX2.SetBinding(Control.IsEnabledProperty, indBinding);
                    IFAGain_show_RX2.SetBinding(Control.IsEnabledProperty, indBinding);
                }

            }

            // The sample-clock group, including the divider and its enable box, follows
            // Testmode[4].
            Binding indBinding1 = new Binding();
            indBinding1.Source = Testmode[4];
            indBinding1.Path = new PropertyPath("IsChecked");
            Switch[0].SetBinding(Control.IsEnabledProperty, indBinding1);
            SamOutDIV.SetBinding(Control.IsEnabledProperty, indBinding1);
            SamClock.SetBinding(Control.IsEnabledProperty, indBinding1);
            Crystal[0].SetBinding(Control.IsEnabledProperty, indBinding1);
            SamClock_FreDiv_Allow.SetBinding(Control.IsEnabledProperty, indBinding1);
            SamClock_FreDiv.SetBinding(Control.IsEnabledProperty, indBinding1);
        }

        //图层绑定函数
        private void ControlsBinding()
        {
            // Makes each receive channel's controls enabled only while its switch is checked.
            // SwitchClick and Testmode_Click call this again, which replaces whatever bindings
            // were set before.
            for (int i = 1; i <= 2; i++)
            {
                Binding indBinding = new Binding();
                indBinding.Source = Switch[i];
                indBinding.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(Control.IsEnabledProperty, indBinding);
                Crystal[i].SetBinding(Control.IsEnabledProperty, indBinding);
                OutputMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                BZMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                BitMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                IntMode[i].SetBinding(Control.IsEnabledProperty, indBinding);
                IFAGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                AGC[i].SetBinding(Control.IsEnabledProperty, indBinding);
                AngGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                RFGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                PGAGain[i].SetBinding(Control.IsEnabledProperty, indBinding);
                if (i == 1)
                {
                    PGAGain_show_RX1.SetBinding(Control.IsEnabledProperty, indBinding);
                    IFAGain_show_RX1.SetBinding(Control.IsEnabledProperty, indBinding);
                }
                if (i == 2)
                {
                    PGAGain_show_RX2.SetBinding(Control.IsEnabledProperty, indBinding);
                    IFAGain_show_RX2.SetBinding(Control.IsEnabledProperty, indBinding);
                }
            }

            // The transmit controls follow Switch_TX3, and only this method binds them.
            Binding indBinding3 = new Binding();                                //发射通道开关绑定
            indBinding3.Source = Switch[3];
            indBinding3.Path = new PropertyPath("IsChecked");
            LO[3].SetBinding(Control.IsEnabledProperty, indBinding3);
            LPFGain[1].SetBinding(Control.IsEnabledProperty, indBinding3);
            PPAGain[1].SetBinding(Control.IsEnabledProperty, indBinding3);
            AngGain[3].SetBinding(Control.IsEnabledProperty, indBinding3);
            Crystal[3].SetBinding(Control.IsEnabledProperty, indBinding3);


            // The sample-clock controls follow SamClock_Switch0. The divider and its enable box
            // are bound only by testmode_ControlsBindings.
            Binding indBinding2 = new Binding();                                //采样钟开关绑定
            indBinding2.Source = Switch[0];
            indBinding2.Path = new PropertyPath("IsChecked");
            SamOutDIV.SetBinding(Control.IsEnabledProperty, indBinding2);
            SamClock.SetBinding(Control.IsEnabledProperty, indBinding2);
            Crystal[0].SetBinding(Control.IsEnabledProperty, indBinding2);
            

            // Crystal_Sam0 and Crystal_Sam2 follow Crystal_Sam1's selection, so choosing a
            // reference on channel 1 also changes the sample clock and channel 2, which raises
            // their SelectionChanged handlers.
            Binding indBinding10 = new Binding();
            indBinding10.Source = Crystal[1];
            indBinding10.Path = new PropertyPath("SelectedIndex");
            Crystal_Sam2.SetBinding(Selector.SelectedIndexProperty,indBinding10);
            Crystal_Sam0.SetBinding(Selector.SelectedIndexProperty, indBinding10);

            // Each Live box shows the text of one register box, so a value written by Reg_Count
            // appears at once on the tab where that register's controls are. Some registers have
            // up to three mirrors.
            Binding indBinding11 = new Binding();
            indBinding11.Source = RegsList[0];
            indBinding11.Path = new PropertyPath("Text");
            Reg0_Live.SetBinding(TextBox.TextProperty, indBinding11);
            Reg0_Live_1.SetBinding(TextBox.TextProperty, indBinding11);
            Reg0_Live_2.SetBinding(TextBox.TextProperty, indBinding11);

            Binding indBinding12 = new Binding();
            indBinding12.Source = RegsList[1];
            indBinding12.Path = new PropertyPath("Text");
            Reg1_Live.SetBinding(TextBox.TextProperty, indBinding12);

            Binding indBinding13 = new Binding();
            indBinding13.Source = RegsList[2];
            indBinding13.Path = new PropertyPath("Text");
            Reg2_Live.SetBinding(TextBox.TextProperty, indBinding13);

            Binding indBinding14 = new Binding();
            indBinding14.Source = RegsList[3];
            indBinding14.Path = new PropertyPath("Text");
            Reg3_Live.SetBinding(TextBox.TextProperty, indBinding14);
            Reg3_Live_2.SetBinding(TextBox.TextProperty, indBinding14);


            Binding indBinding15 = new Binding();
            indBinding15.Source = RegsList[4];
            indBinding15.Path = new PropertyPath("Text");
            Reg4_Live.SetBinding(TextBox.TextProperty, indBinding15);

            Binding indBinding16 = new Binding();
            indBinding16.Source = RegsList[5];
            indBinding16.Path = new PropertyPath("Text");
            Reg5_Live.SetBinding(TextBox.TextProperty, indBinding16);
            Reg5_Live_2.SetBinding(TextBox.TextProperty, indBinding16);


            Binding indBinding17 = new Binding();
            indBinding17.Source = RegsList[6];
            indBinding17.Path = new PropertyPath("Text");
            Reg6_Live.SetBinding(TextBox.TextProperty, indBinding17);

            Binding indBinding18 = new Binding();
            indBinding18.Source = RegsList[7];
            indBinding18.Path = new PropertyPath("Text");
            Reg7_Live.SetBinding(TextBox.TextProperty, indBinding18);

            Binding indBinding19 = new Binding();
            indBinding19.Source = RegsList[9];
            indBinding19.Path = new PropertyPath("Text");
            Reg9_Live.SetBinding(TextBox.TextProperty, indBinding19);

            Binding indBinding20 = new Binding();
            indBinding20.Source = RegsList[10];
            indBinding20.Path = new PropertyPath("Text");
            Reg10_Live.SetBinding(TextBox.TextProperty, indBinding20);

            Binding indBinding21 = new Binding();
            indBinding21.Source = RegsList[11];
            indBinding21.Path = new PropertyPath("Text");
            Reg11_Live.SetBinding(TextBox.TextProperty, indBinding21);

            Binding indBinding22 = new Binding();
            indBinding22.Source = RegsList[12];
            indBinding22.Path = new PropertyPath("Text");
            Reg12_Live.SetBinding(TextBox.TextProperty, indBinding22);

            Binding indBinding23 = new Binding();
            indBinding23.Source = RegsList[13];
            indBinding23.Path = new PropertyPath("Text");
            Reg13_Live.SetBinding(TextBox.TextProperty, indBinding23);
            Reg13_Live_2.SetBinding(TextBox.TextProperty, indBinding23);

            Binding indBinding24 = new Binding();
            indBinding24.Source = RegsList[14];
            indBinding24.Path = new PropertyPath("Text");
            Reg14_Live.SetBinding(TextBox.TextProperty, indBinding24);

            Binding indBinding25 = new Binding();
            indBinding25.Source = RegsList[15];
            indBinding25.Path = new PropertyPath("Text");
            Reg15_Live.SetBinding(TextBox.TextProperty, indBinding25);
            Reg15_Live_2.SetBinding(TextBox.TextProperty, indBinding25);
            Reg15_Live_3.SetBinding(TextBox.TextProperty, indBinding25);

        }

        //寄存器列表布局函数
        private void RegsList_Layout(int row)
        {
            // Places labels column by column, filling row cells downward before moving right. With
            // row 4, Reg5 is column 1, row 1, at top 1*45+120=165 and left 1*140+85=225.
            int j = 0;
            for (int i = 0; i < NumOfRegs; )
            {
                for (int k = 0; k < row; k++)
                {
                    // Stops when the last register is placed, even mid-column, when NumOfRegs is
                    // not a multiple of row.
                    if (i >= NumOfRegs) break;
                    RegsLabel[i] = new Label();
                    string label = "Reg" + i;
                    RegsLabel[i].Content = label;
                    RegsLabel[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], k * 45 + 120);
                    Canvas.SetLeft(RegsLabel[i], j * 140 + 85);
                    i++;
                }
                j++;
            }


            // The text boxes use the same grid as the labels, 50 pixels to the right and 2 pixels
            // lower, so each box lines up beside its label.
            int s = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int k = 0; k < row; k++)
                {
                    if (i >= NumOfRegs) break;
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    // Read-only, because values change only through Reg_Count, the file loaders
                    // and the serial read.
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // A placeholder index, overwritten at once by RegsList_Load.
                    RegsList[i].Text = i.ToString("G");
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], k * 45 + 122);
                    Canvas.SetLeft(RegsList[i], s * 140 + 135);
                    i++;
                }
                s++;
            }

        }

        //默认寄存器值读入
        private void RegsList_Load(string Path)
        {
            // The defaults file stores each register as five hex characters plus one separator,
            // six bytes per register and 96 bytes in all. A file shorter than that leaves the rest
            // of the buffer as zero bytes, which are then decoded into the register text.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] buffer = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(buffer, 0, buffer.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Takes the five characters at offset i*6 and skips the separator; for example,
                // register 2 is read from bytes 12 to 16.
                string reg = Encoding.UTF8.GetString(buffer, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = reg;
            }
            fs.Close();
            fs.Dispose();
        }

        //单个寄存器值计算
        private string RegCount(int[] code)
        {
            // Treats the 20-entry array as bits with code[0] the most significant, so code[19] has
            // weight 1 and code[0] has weight 2^19. The sum is formatted as five uppercase hex
            // digits.
            int num = 0;
            double numDec = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                // An entry larger than 1 is multiplied by its bit weight, which is how
                // NewRegCode's multi-bit fields end up shifted into place. For example, 15 stored
                // at bit 7 adds 15*128=1920, or 0x780.
                numDec = numDec + Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            num = (int)numDec;

            // A value wider than 20 bits would print more than five digits, breaking the
            // fixed-width layouts that the loaders and Send_Regs_Click expect.
            return num.ToString("X5");
        }

        //寄存器值查找函数
        private string RegsList_Search(string Path, int num)
        {
            // Reads the defaults file again and returns register num's five characters from offset
            // num*6, the same layout RegsList_Load uses.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] buffer = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(buffer, 0, buffer.Length);
            string reg = Encoding.UTF8.GetString(buffer, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();
            return reg;
        }

        //寄存器值改变函数
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // strat counts from the least significant bit. Field bits strat to strat+width-1 live
            // at array positions 19-strat down to 19-(strat+width-1), and all are cleared first.
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            // Stores the whole value in the field's lowest bit entry, and RegCount weights it by
            // 2^strat. A value too wide for the field therefore adds into the bits above it
            // instead of being cut off.
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }

        //单个寄存器计算刷新函数
        private void Reg_Count(int SerialNum, int strat, int width, int Value)
        {
            // An unselected combo reports -1, and that call leaves the register unchanged.
            if (Value == -1) return;
            int[] regCode = new int[4 * RegBytes];
            // Splits the register's current hex text into 20 bit entries through
            // MainWindow.HexToBin, so the edit starts from whatever the box shows now.
            regCode = MainWindow.HexToBin(this.RegsList[SerialNum].Text, 4 * RegBytes);

            regCode = NewRegCode(strat, width, Value, regCode);
            // Writing the new text also updates the Live boxes bound to this register.
            RegsList[SerialNum].Text = RegCount(regCode);
        }
        
        //寄存器计算刷新函数
        private void Regs_Count()
        {
            // Fixed bits applied at start-up and again after an INI load. For example,
            // Reg_Count(0, 7, 4, 15) sets bits 7 to 10 of register 0, adding 0x780 once those bits
            // are cleared.
            Reg_Count(9, 0, 1, 1);
            Reg_Count(0, 7, 4, 15);
            Reg_Count(0, 19, 1, 1);
            Reg_Count(4, 19, 1, 1);
            Reg_Count(9, 7, 4, 15);
            Reg_Count(9, 19, 1, 1);
            Reg_Count(11, 19, 1, 1);
            Reg_Count(3, 6, 1, 1);
            Reg_Count(4, 3, 1, 1);
        }
      
        //寄存器列表A格式存储函数(SPI文件，文本，逗号)
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes the sixteen values each followed by a tab, producing the
            // six-characters-per-register layout that Load_SPIList_Click and RegsList_Load parse.
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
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

        //寄存器列表B格式存储函数(C文件，16进制，逗号，换行) 0x00, 0x99, 0x9F, 0xBB,
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes one line per register: its index, the first two digits, the next two,
                    // and the final single digit. For example, register 3 holding 12345 becomes
                    // 0x03,0x12,0x34,0x5, on one line.
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 1) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        
        //寄存器列表C格式存储函数(普通文件，16进制，空格)
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes a line such as Reg3 followed by a tab and 12345.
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
            // Opens the format chooser without blocking and saves in whichever format the user
            // confirms; each confirmation event leads to a separate save dialog.
            RegsListSave_RX3901 list_Save = new RegsListSave_RX3901();
            list_Save.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            list_Save.Show();
            list_Save.Topmost = true;
            list_Save.formatConfirm1 += Save_List_Format1;
            list_Save.formatConfirm2 += Save_List_Format2;
            list_Save.formatConfirm3 += Save_List_Format3;
            list_Save.formatConfirm4 += Save_List_Format4;
        }

        /// <summary>
        /// Same tab-separated layout as Save_SPIList_Click.
        /// </summary>
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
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

        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Merges the register index as one hex digit with the value's first digit into
                    // a 24-bit word split into three bytes. For example, register 3 holding 12345
                    // becomes 0x31,0x23,0x45, on one line.
                    sw.Write("0x" + i.ToString("X1") + RegsList[i].Text.Substring(0, 1) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes each value as a single 0x literal followed by a comma and space; with
                    // sixteen registers, a newline follows only the tenth.
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        sw.Write("\n");
                    }
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_Reg = new SaveFileDialog();
            Save_Reg.Filter = "文本文件|*.txt";
            Save_Reg.RestoreDirectory = true;
            Save_Reg.CheckPathExists = true;
            if (Save_Reg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(Save_Reg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Prefixes the index digit to the five-digit value, so register 3 holding
                    // 12345 becomes 0x312345, with the same line break after every tenth entry.
                    sw.Write("0x" + i.ToString("X1") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        sw.Write("\n");
                    }
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        //寄存器列表A格式读取函数
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Load_Reg = new OpenFileDialog();
            Load_Reg.Filter = "文本文件|*.txt";
            Load_Reg.RestoreDirectory = true;
            Load_Reg.CheckPathExists = true;
            if (Load_Reg.ShowDialog() == true)
            {
                // Parses the tab-separated layout that the save methods write: register i is the
                // five characters at offset i*6, and the following character must pass the
                // separator check.
                FileStream fs = System.IO.File.Open(Load_Reg.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                String line = sr.ReadToEnd();
                try
                {
                    String s = "\t" + '\0';
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Each value is assigned before its separator is checked, so registers
                        // before a bad entry keep the file's values until the reload below
                        // replaces them all.
                        this.RegsList[i].Text = line.Substring(i * (RegBytes + 1), RegBytes);
                        if ((String.Compare(line.Substring(i * (RegBytes + 1) + RegBytes, 1), s) == 0) || (i >= NumOfRegs))
                            continue;
                        else
                        {
                            // On a bad separator, the defaults file is reloaded and the user is
                            // asked to load a proper configuration.
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    // A file too short for sixteen entries makes Substring throw, and it is
                    // handled the same way as a bad separator.
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }
                sr.Close();
                fs.Close();
            }
        }

        //INI格式存储
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Load_Reg = new SaveFileDialog();
            Load_Reg.Filter = "Ini文件|*.ini";
            Load_Reg.RestoreDirectory = true;
            Load_Reg.CheckPathExists = true;
            if (Load_Reg.ShowDialog() == true)
            {
                string iniPath = Load_Reg.FileName;
                // The version key lets Load_INI refuse files written by another program version.
                INI.WriteIni(ChipName, "Version", MainWindow.Version, iniPath);
                // Only Testmode1 is stored, because Testmode_Click sets all four test-mode boxes
                // from whichever one is clicked.
                INI.WriteIni("Testmode开关", "Value", bool2int(Testmode1.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("接收通道1", "通道开关", bool2int(Switch_RX1.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("接收通道1", "通道本振", LO_RX1.Text, iniPath);
                // Combos are saved by SelectedIndex, so a file is only meaningful with the same
                // item lists that Default_Load builds.
                INI.WriteIni("接收通道1", "本振模式", BZMode_RX1.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道1", "通道输出模式", OutputMode_RX1.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道1", "选择码型输出", BitMode_RX1.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道1", "AGC开关", bool2int(AGCSwitch_RX1.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("接收通道1", "LNA增益", RFGain_RX1.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道1", "PGA增益", PGAGain_RX1.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道1", "IFA增益", IFAGain_RX1.SelectedIndex.ToString(), iniPath);

                INI.WriteIni("接收通道2", "通道开关", bool2int(Switch_RX2.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("接收通道2", "通道本振", LO_RX2.Text, iniPath);
                INI.WriteIni("接收通道2", "本振模式", BZMode_RX2.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道2", "通道输出模式", OutputMode_RX2.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道2", "选择码型输出", BitMode_RX2.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道2", "AGC开关", bool2int(AGCSwitch_RX2.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("接收通道2", "LNA增益", RFGain_RX2.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道2", "PGA增益", PGAGain_RX2.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("接收通道2", "IFA增益", IFAGain_RX2.SelectedIndex.ToString(), iniPath);

                INI.WriteIni("采样钟", "采样钟开关", bool2int(SamClock_Switch0.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, iniPath);
                INI.WriteIni("采样钟", "参考钟预分频许可", bool2int(SamClock_FreDiv_Allow.IsChecked == true).ToString(), iniPath);
                INI.WriteIni("采样钟", "参考钟预分频比", SamClock_FreDiv.SelectedIndex.ToString(), iniPath);
                INI.WriteIni("采样钟", "输出倍频", SamOutDIV.SelectedIndex.ToString(), iniPath);
                // Crystal_Sam1 alone is saved, since the sample-clock and channel-2 reference
                // combos are bound to follow it.
                INI.WriteIni("采样钟", "参考时钟", Crystal_Sam1.SelectedIndex.ToString(), iniPath);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // The raw register texts are saved too, and Load_INI restores them last.
                    INI.WriteIni("RegsList", "Reg" + i.ToString(), RegsList[i].Text, iniPath);
                }
            }
        }

        //INI格式读取
        private void Load_INI(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Load_Reg = new OpenFileDialog();
            Load_Reg.Filter = "Ini文件|*.ini";
            Load_Reg.RestoreDirectory = true;
            Load_Reg.CheckFileExists = true;
            Load_Reg.CheckPathExists = true;
            if (Load_Reg.ShowDialog() == true)
            {
                string iniPath = Load_Reg.FileName;
                //读系统状态量
                if (MainWindow.Version == INI.ReadIni(ChipName, "Version", iniPath))
                {
                    Testmode1.IsChecked = str2bool(INI.ReadIni("Testmode开关", "Value", iniPath));
                    Switch_RX1.IsChecked = str2bool(INI.ReadIni("接收通道1", "通道开关", iniPath));
                    LO_RX1.Text = INI.ReadIni("接收通道1", "通道本振", iniPath);
                    // Setting SelectedIndex raises SelectionChanged, so each of these assignments
                    // also rewrites register bits through its handler. int.Parse throws if a key
                    // holds no number, and this section has no handler for that.
                    BZMode_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "本振模式", iniPath));
                    BitMode_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "选择码型输出", iniPath));
                    AGCSwitch_RX1.IsChecked = str2bool(INI.ReadIni("接收通道1", "AGC开关", iniPath));
                    RFGain_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "LNA增益", iniPath));
                    PGAGain_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "PGA增益", iniPath));
                    IFAGain_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "IFA增益", iniPath));

                    Switch_RX2.IsChecked = str2bool(INI.ReadIni("接收通道2", "通道开关", iniPath));
                    LO_RX2.Text = INI.ReadIni("接收通道2", "通道本振", iniPath);
                    BZMode_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "本振模式", iniPath));
                    BitMode_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "选择码型输出", iniPath));
                    AGCSwitch_RX2.IsChecked = str2bool(INI.ReadIni("接收通道2", "AGC开关", iniPath));
                    RFGain_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "LNA增益", iniPath));
                    PGAGain_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "PGA增益", iniPath));
                    IFAGain_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "IFA增益", iniPath));

                    // Setting IsChecked does not raise Click, so the bits tied to these boxes are
                    // applied by the RaiseEvent calls further down.
                    SamClock_Switch0.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", iniPath));
                    SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", iniPath);
                    SamClock_FreDiv_Allow.IsChecked = str2bool(INI.ReadIni("采样钟", "参考钟预分频许可", iniPath));
                    SamClock_FreDiv.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "参考钟预分频比", iniPath));
                    SamOutDIV.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "输出倍频", iniPath));
                    Crystal_Sam1.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "参考时钟", iniPath));

                    // Set here and again after the switch events below, because SwitchClick forces
                    // OutputMode back to index 1 when a channel is on.
                    OutputMode_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "通道输出模式", iniPath));
                    OutputMode_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "通道输出模式", iniPath));


                    //主要寄存器参数刷新
                    Reg_Count(9, 0, 1, 1);
                    Reg_Count(0, 7, 4, 15);
                    Reg_Count(0, 19, 1, 1);
                    Reg_Count(4, 19, 1, 1);
                    Reg_Count(9, 7, 4, 15);
                    Reg_Count(9, 19, 1, 1);
                    Reg_Count(11, 19, 1, 1);
                    Reg_Count(3, 6, 1, 1);
                    Reg_Count(4, 3, 1, 1);

                    try
                    {
                        // Raises the click event on each checkbox with its restored IsChecked
                        // state, running SwitchClick, AGCMode, SamClock_FreaDiv_Allow_Click and
                        // Testmode_Click. Testmode1 goes last, so its rebinding wins; any
                        // exception is ignored.
                        RoutedEventArgs ev = new RoutedEventArgs(Button.ClickEvent);
                        Switch_RX1.RaiseEvent(ev);//强制引发多选框事件
                        Switch_RX2.RaiseEvent(ev);//强制引发多选框事件
                        SamClock_Switch0.RaiseEvent(ev);//强制引发多选框事件
                        AGCSwitch_RX1.RaiseEvent(ev);//强制引发多选框事件
                        AGCSwitch_RX2.RaiseEvent(ev);//强制引发多选框事件
                        SamClock_FreDiv_Allow.RaiseEvent(ev);//强制引发多选框事件
                        Testmode1.RaiseEvent(ev);//强制引发多选框事件
                    }
                    catch
                    {

                    }
                    try
                    {
                        // Flipping both tool combos always produces a change, so JustTrikEvent
                        // reruns OutputModeChanged and GainChanged for channels 1 and 2.
                        if (ToolControls1.SelectedIndex == 0)
                        {
                            ToolControls1.SelectedIndex = 1;
                            ToolControls2.SelectedIndex = 1;
                        }
                        else
                        {
                            ToolControls1.SelectedIndex = 0;
                            ToolControls2.SelectedIndex = 0;
                        }
                        ChannelGain(1);
                        ChannelGain(2);
                    }
                    catch
                    {

                    }
                    // Restores the saved output modes after SwitchClick has reset them.
                    OutputMode_RX1.SelectedIndex = int.Parse(INI.ReadIni("接收通道1", "通道输出模式", iniPath));
                    OutputMode_RX2.SelectedIndex = int.Parse(INI.ReadIni("接收通道2", "通道输出模式", iniPath));

                    // The saved register texts overwrite everything computed above, so the
                    // registers end up exactly as saved, and the control states serve only for
                    // display and later edits.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i.ToString(), iniPath);
                    }
                }
                else
                {
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }
            }
        }
        //联动事件处理函数
        private void JustTrikEvent(object sender, SelectionChangedEventArgs e)
        {
            // The sender is a ToolControls combo whose name ends in 1 or 2, so both handlers act
            // on that channel's OutputMode and gain combos rather than the sender's own selection.
            this.OutputModeChanged(sender, e);
            this.GainChanged(sender, e);
            
        }

        //串口开关
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            //开关串口
            if (this.COM_Bool)
                COM_Bool = MainWindow.PortClose(COM_Bool);
            else
            {
                // Applies the port name chosen in the combo to MainWindow's shared port before
                // opening it; PortOpen returns whether opening worked.
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }

            //指示灯判定
            if (this.COM_Bool)
            {
                // Green shows the port open and red shows it closed, based on the state returned
                // above.
                LED_Green.Visibility = Visibility.Visible;
                LED_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                LED_Red.Visibility = Visibility.Visible;
                LED_Green.Visibility = Visibility.Hidden;
            }
        }

        //单个寄存器读
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Counts failed bytes across all registers. Beyond 100, the read stops and reports an
            // error.
            int nErrCount = 0; //错误次数计数
            Boolean ProgramCtrlValue = false; 
            

            //判断串口开启情况
            if (this.COM_Bool && MainWindow.Port1.IsOpen)
            {
                // This loop runs once.
                for (int channel = 1; channel <= 1; channel++)
                {
                    byte[] send = new byte[1];
                    byte[] back = new byte[1];
                    string Hexback;
                    string Deal_Write_Value = "FF";

                    // Reads the sixteen registers in order. Each failure steps i back, so the same
                    // register's frame restarts from the first byte.
                    for (int i = 0; i < NumOfRegs; i++)                                                 //第i个寄存器--16
                    {
                        for (int j = 0; j < 10; j++)                                                    //第j位--6
                        {

                            // The first seven bytes are command bytes, and each reply must match
                            // DealBackR at the same position.
                            if (j < 7)                                                                  //与得能及监控有关
                            {
                                if (DealRead[j] == "XX")                                                //配置XX类型
                                {
                                    switch (j)
                                    {
                                        case 3:
                                            Deal_Write_Value = "05";
                                            break;                                                      //读
                                        case 5:
                                            // The register number goes out as two hex digits, 00
                                            // to 0F.
                                            Deal_Write_Value = i.ToString("X2");
                                            break; //寄存器SPI码，16进制,00--0F
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    
                                    Deal_Write_Value = DealRead[j];
                                    
                                }
                                //十六进制数转换为八位二进制（8bit）
                                send[0] = Convert.ToByte(Deal_Write_Value, 16);
                                //发送处理指令
                                MainWindow.Port1.Write(send, 0, 1);
                                //接收数据
                                try
                                {
                                    // A read that throws is treated as the reply byte 224, which
                                    // matches none of the expected replies, so it counts as a
                                    // mismatch.
                                    MainWindow.Port1.Read(back, 0, 1);
                                }
                                catch
                                {
                                    back[0] = 224;
                                }
                                Hexback = MainWindow.ToHexString(back);

                                if (Hexback != DealBackR[j])
                                {
                                    nErrCount++;
                                    if (nErrCount > 100)
                                        ProgramCtrlValue = true;
                                    // Undoes the loop's increment so the outer for restarts this
                                    // register; if i was 0, it becomes -1 and then 0 again.
                                    i--;
                                    break;
                                }

                            }
                            else                                                                        //为配置的寄存器值
                            {
                                // Filler bytes; the device's replies to them carry the register
                                // value.
                                Deal_Write_Value = DealRead[j];
                                //十六进制数转换为八位二进制（8bit）
                                send[0] = Convert.ToByte(Deal_Write_Value, 16);
                                //发送处理指令
                                MainWindow.Port1.Write(send, 0, 1);
                                //接收数据
                                try
                                {
                                    MainWindow.Port1.Read(back, 0, 1);
                                }
                                catch
                                {
                                    // A failed value byte also restarts the register, leaving any
                                    // partial text in the box until the retry overwrites it at
                                    // byte 7.
                                    nErrCount++;
                                    if (nErrCount > 100)
                                        ProgramCtrlValue = true;
                                    i--;
                                    break;
                                }
                                Hexback = MainWindow.ToHexString(back);
                                // The reply to byte 7 replaces the box text, and replies 8 and 9
                                // are appended. The last is formatted by MainWindow.ToHexString1
                                // so the text ends with the register's final digit.
                                if (j == 7)
                                    this.RegsList[i].Text = Hexback;
                                else if (j == 9)
                                {
                                    Hexback = MainWindow.ToHexString1(back);
                                    this.RegsList[i].Text += Hexback;
                                }
                                else
                                {
                                    this.RegsList[i].Text += Hexback;
                                }
                            }
                        }
                        if (ProgramCtrlValue == true)
                            break;

                    }

                    // Reports success when the error count stayed at 100 or below, which includes
                    // reads that needed retries.
                    if (nErrCount <= 100)
                        MessageBox.Show("读取完成");
                    else
                        MessageBox.Show("读取错误");
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }

        }

        //单个寄存器值写
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {

            // Same retry scheme as Read_Regs_Click: at most 100 byte failures in all before the
            // write stops.
            int nErrCount = 0; //错误次数计数
            Boolean ProgramCtrlValue = false; // 软件停机控制位 

            //判断串口开启情况
            if (this.COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int channel = 1; channel <= 1; channel++)
                {
                    byte[] send = new byte[1];
                    byte[] back = new byte[1];
                    string Deal_Write_Value = "FF";

                    // Sends one ten-byte frame per register. For example, register 3 holding 12345
                    // goes out as AA 02 01 04 04 03 12 34 05 55.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            if (DealSend[j] == "XX")                                                    //配置XX类型
                            {
                                switch (j)
                                {                                                                       //通过寄存器仓位确定
                                    case 5:
                                        Deal_Write_Value = i.ToString("X2");
                                        break;                                                          //寄存器
                                    case 6:
                                        // The register text must be five hex digits. Digits 0-1
                                        // and 2-3 form two bytes, and digit 4 alone is sent as a
                                        // byte from 0 to 15.
                                        Deal_Write_Value = this.RegsList[i].Text.Substring(0, 2);
                                        break;                                                          //Hi3
                                    case 7:
                                        Deal_Write_Value = this.RegsList[i].Text.Substring(2, 2);
                                        break;                                                          //Mid8
                                    case 8:
                                        Deal_Write_Value = this.RegsList[i].Text.Substring(4, 1);
                                        break;                                                          //Low8
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                Deal_Write_Value = DealSend[j];
                            }
                            //十六进制数转换为八位二进制（8bit）
                            send[0] = Convert.ToByte(Deal_Write_Value, 16);
                            //发送处理指令
                            MainWindow.Port1.Write(send, 0, 1);
                            //接收数据
                            try
                            {
                                MainWindow.Port1.Read(back, 0, 1);
                            }
                            catch
                            {
                                // A read that throws is given the byte 224, so the comparison
                                // below counts it as a wrong echo.
                                back[0] = 224;
                            }

                            // Every byte of the frame must echo the matching DealBackS entry; on a
                            // mismatch the register is resent from its first byte.
                            if (MainWindow.ToHexString(back) != DealBackS[j])
                            {

                                nErrCount++;
                                if (nErrCount > 100)
                                    ProgramCtrlValue = true;
                                i--;
                                break;
                            }
                        }
                        if (ProgramCtrlValue == true)
                            break;
                    }

                    if (nErrCount <= 100)
                        MessageBox.Show("写入完成");
                    else
                        MessageBox.Show("写入错误");
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }
        }

        //通道输出模式切换
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {

            ComboBox combobox = (ComboBox)sender;
            // The channel is the last character of the sender's name: OutputMode_RX1 and
            // ToolControls1 give 1, and those ending in 2 give 2.
            int inex = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));    //通道号1，2，3

            if (inex == 1)
            {
                // Modes 0 and 1 (analog) set register 1 bit 11 to 0 or 1 and select analog in bits
                // 5 and 7. Modes 2 and 3 (2- and 4-bit digital) set register 0 bit 2 instead and
                // flip bits 5 and 7. Channel 1 uses register 0.
                switch (OutputMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(1, 11, 1, 0);
                        Reg_Count(0, 5, 1, 0);
                        Reg_Count(0, 7, 1, 1);
                        break;
                    case 1:
                        Reg_Count(1, 11, 1, 1);
                        Reg_Count(0, 5, 1, 0);
                        Reg_Count(0, 7, 1, 1);
                        break;
                    case 2:
                        Reg_Count(0, 2, 1, 0);
                        Reg_Count(0, 5, 1, 1);
                        Reg_Count(0, 7, 1, 0);
                        break;
                    case 3:
                        Reg_Count(0, 2, 1, 1);
                        Reg_Count(0, 5, 1, 1);
                        Reg_Count(0, 7, 1, 0);
                        break;
                    default:
                        break;
                }
            }

            else
            {
                // Channel 2 uses register 9 for bits 5 and 7 but shares register 1 bit 11 and
                // register 0 bit 2 with channel 1, so the last change to either channel sets those
                // shared bits.
                switch (OutputMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(1, 11, 1, 0);
                        Reg_Count(9, 5, 1, 0);
                        Reg_Count(9, 7, 1, 1);
                        break;
                    case 1:
                        Reg_Count(1, 11, 1, 1);
                        Reg_Count(9, 5, 1, 0);
                        Reg_Count(9, 7, 1, 1);

                        break;
                    case 2:
                        Reg_Count(0, 2, 1, 0);
                        Reg_Count(9, 5, 1, 1);
                        Reg_Count(9, 7, 1, 0);
                        break;
                    case 3:
                        Reg_Count(0, 2, 1, 1);
                        Reg_Count(9, 5, 1, 1);
                        Reg_Count(9, 7, 1, 0);
                        break;
                    default:
                        break;
                }
            }
        }

        //区分码型输出方式
        private void BitModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            int inex = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));    //通道号1，2，3
            // Both channels write register 0 bit 1, so the most recent choice on either channel
            // sets the output code for both.
            switch (BitMode[inex].SelectedIndex)
            {
                case 0:
                    Reg_Count(0, 1, 1, 0);
                    break;
                case 1:
                    Reg_Count(0, 1, 1, 1);
                    break;
                default:
                    break;
            }
        }


        //区分本振模式
        private void BZModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            int inex = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));    //通道号1，2，3

            if (inex == 1)
            {
                // Low or high oscillator mode sets bit 11 of register 0 for channel 1 and of
                // register 9 for channel 2.
                switch (BZMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(0, 11, 1, 0);
                        break;
                    case 1:
                        Reg_Count(0, 11, 1, 1);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (BZMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(9, 11, 1, 0);
                        break;
                    case 1:
                        Reg_Count(9, 11, 1, 1);
                        break;
                    default:
                        break;
                }
            }

        }

        //区分频综分频
        private void IntModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            int inex = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));    //通道号1，2，3

            if (inex == 1)
            {
                // Fractional or integer division sets bit 6 of register 5 for channel 1 and of
                // register 12 for channel 2. LO_Changed also sets these combos, which brings the
                // code back here.
                switch (IntMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(5, 6, 1, 0);
                        break;
                    case 1:
                        Reg_Count(5, 6, 1, 1);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (IntMode[inex].SelectedIndex)
                {
                    case 0:
                        Reg_Count(12, 6, 1, 0);
                        break;
                    case 1:
                        Reg_Count(12, 6, 1, 1);
                        break;
                    default:
                        break;
                }
            }

        }

        //通道/采样钟开关     
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            // The digit at the end of the checkbox name picks the case: 0 for the sample clock, 1
            // and 2 for the receive channels; the transmit switch has no handler attached.
            int inex = Convert.ToInt32(checkbox.Name.Substring(checkbox.Name.Length - 1, 1));
            switch (inex)
            {
                case 0:
                    if (Switch[inex].IsChecked == true)                                 //采样钟开启
                    {
                        // Register 4 bit 3 is set to 1 whether the clock is turned on or off; only
                        // register 3 bit 6 follows the switch.
                        Reg_Count(4, 3, 1, 1);
                        Reg_Count(3, 6, 1, 1);
                    }
                    else
                    {
                        Reg_Count(4, 3, 1, 1);
                        Reg_Count(3, 6, 1, 0);
                    }
                    break;
                case 1:
                    if (Switch[inex].IsChecked == true)                                 //通道1开启
                    {
                        // Turning a channel on sets its enable bits, including the four-bit field
                        // at bit 7 set to 15, and turning it off clears them.
                        Reg_Count(0, 19, 1, 1);
                        Reg_Count(0, 7, 4, 15);
                        Reg_Count(4, 19, 1, 1);
                        // Switching a channel on always resets it to analog single-ended output,
                        // which also raises OutputModeChanged.
                        OutputMode[inex].SelectedIndex = 1;

                    }
                    else
                    {
                        Reg_Count(0, 19, 1, 0);
                        Reg_Count(0, 7, 4, 0);
                        Reg_Count(4, 19, 1, 0);
                    }
                    break;
                case 2:
                    if (Switch[inex].IsChecked == true)                                 //通道2开启
                    {
                        Reg_Count(9, 19, 1, 1);
                        Reg_Count(9, 7, 4, 15);                                         //同TR1
                        Reg_Count(11, 19, 1, 1);
                        OutputMode[inex].SelectedIndex = 1;

                    }
                    else
                    {
                        Reg_Count(9, 19, 1, 0);
                        Reg_Count(9, 7, 4, 0);
                        Reg_Count(11, 19, 1, 0);
                    }
                    break;
                default:
                    break;
            }
            // Rebinds the channel controls to their switches, replacing any test-mode bindings, so
            // the enabled state matches the new switch position.
            this.ControlsBinding();

        }


        //AGC开关
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            int inex = Convert.ToInt32(checkbox.Name.Substring(checkbox.Name.Length - 1, 1));
            // With AGC on, the single-entry automatic combos replace the manual PGA and IFA
            // combos; turning it off swaps them back.
            if (AGC[inex].IsChecked == true)
            {
                if (inex == 1)
                {
                    PGAGain_show_RX1.Visibility = Visibility.Visible;
                    IFAGain_show_RX1.Visibility = Visibility.Visible;
                    PGAGain_RX1.Visibility = Visibility.Hidden;
                    IFAGain_RX1.Visibility = Visibility.Hidden;

                }
                else
                {
                    PGAGain_show_RX2.Visibility = Visibility.Visible;
                    IFAGain_show_RX2.Visibility = Visibility.Visible;
                    PGAGain_RX2.Visibility = Visibility.Hidden;
                    IFAGain_RX2.Visibility = Visibility.Hidden;
                }
                if (inex == 1)
                {
                    // Each channel's AGC enable bit is bit 6 of register 0 or 9. Register 2 bit 3
                    // is shared and is written as the inverse of the last channel's AGC state.
                    Reg_Count(0, 6, 1, 1);
                }
                else
                {
                    Reg_Count(9, 6, 1, 1);
                }
                Reg_Count(2, 3, 1, 0);
            }
            else
            {
                if(inex == 1)
                {
                    PGAGain_show_RX1.Visibility = Visibility.Hidden;
                    IFAGain_show_RX1.Visibility = Visibility.Hidden;
                    PGAGain_RX1.Visibility = Visibility.Visible;
                    IFAGain_RX1.Visibility = Visibility.Visible;
                }
                else
                {
                    PGAGain_show_RX2.Visibility = Visibility.Hidden;
                    IFAGain_show_RX2.Visibility = Visibility.Hidden;
                    PGAGain_RX2.Visibility = Visibility.Visible;
                    IFAGain_RX2.Visibility = Visibility.Visible;
                }
                if (inex == 1)
                {
                    Reg_Count(0, 6, 1, 0);
                }
                else
                {
                    Reg_Count(9, 6, 1, 0);
                }
                Reg_Count(2, 3, 1, 1);
            }

            // Refreshes the total-gain box, which shows an automatic label while AGC is on.
            ChannelGain(inex);
        }

        //接收通道震荡条增益运算
        private void ChannelGain(int index)
        {
            // With AGC on, no sum is computed, because the chip sets the gain itself.
            if(AGC[index].IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                return;
            }
            double doubleGain = 0;
            // Rebuilds the gain from the combo indexes with the same formulas Default_Load used
            // for the labels. For example, RF index 3, PGA index 5 and IFA index 2 give
            // 40+5+12=57dB.
            doubleGain = RFGain[index].SelectedIndex * 6 + 22;
            doubleGain += PGAGain[index].SelectedIndex * 1;
            if (IFAGain[index].SelectedIndex != 0)
            {
                // IFA index 0 adds nothing, and any other index k adds (k+1)*4, so index 1 adds
                // 8dB.
                doubleGain += (IFAGain[index].SelectedIndex + 1) * 4;
            }
            AngGain[index].Text = doubleGain.ToString() +"dB";
        }

        //发射通道震荡条增益运算
        private void ChannelGainTX(int index)
        {
            double doubleGain = 0;
            // Transmit gain is the LPF index in dB plus the PPA step. For example, LPF 10 and PPA
            // index 3 give 10+16=26dB, shown in the transmit total box.
            doubleGain = LPFGain[index].SelectedIndex * 1;
            if (PPAGain[index].SelectedIndex != 0)
            {
                doubleGain += (PPAGain[index].SelectedIndex + 1) * 4;
            }
            AngGain[3].Text = doubleGain.ToString() + "dB";
        }
 
        //通道总增益改变
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            // The channel comes from the sender's name, so RFGain_RX2, PGAGain_RX2, IFAGain_RX2
            // and ToolControls2 all update channel 2.
            int index = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));
            ChannelGain(index);
            if (index == 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    // Under AGC only the LNA field is written, and the PGA and IFA fields keep
                    // their last manual values.
                    Reg_Count(0, 13, 2, RFGain[index].SelectedIndex);
                }
                else
                {
                    // Channel 1 writes the LNA index to register 0 bits 13-14, PGA to register 3
                    // bits 14-19 and IFA to register 3 bits 12-13; channel 2 uses registers 9 and
                    // 10 at the same positions.
                    Reg_Count(0, 13, 2, RFGain[index].SelectedIndex);
                    Reg_Count(3, 14, 6, PGAGain[index].SelectedIndex);
                    Reg_Count(3, 12, 2, IFAGain[index].SelectedIndex);
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Reg_Count(9, 13, 2, RFGain[index].SelectedIndex);
                }
                else
                {
                    Reg_Count(9, 13, 2, RFGain[index].SelectedIndex);
                    Reg_Count(10, 14, 6, PGAGain[index].SelectedIndex);
                    Reg_Count(10, 12, 2, IFAGain[index].SelectedIndex);
                }
            }

        }

        //采样钟切换
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {

            // Writes the reference choice of Crystal_Sam1 as 1 or 2 into register 2 bits 0-1,
            // whichever reference combo raised the event.
            Reg_Count(2, 0, 2, Crystal[1].SelectedIndex + 1);
            // Its text is replaced by the SamClock_FreaDiv_Allow_Click call at the end of this
            // method.
            SamClock_Count();
            // Register 4 bit 16 marks whether the sample clock uses the 20MHz reference.
            if(Crystal[0].SelectedIndex == 1)
            {
                Reg_Count(4, 16, 1, 1);
            }
            else
            {
                Reg_Count(4, 16, 1, 0);
            }
            // Recomputes the sample-clock text with the doubled reference for 20MHz, after the
            // register writes above.
            SamClock_FreaDiv_Allow_Click(sender, e);

        }

        //采样钟分频许可
        private void SamClock_FreaDiv_Allow_Click(object sender, RoutedEventArgs e)
        {
            // When the divider is enabled, the clock is multiplier times reference divided by the
            // divider. With the defaults that is 25*10/5=50; choosing 20MHz gives 25*20/5=100,
            // which SamClock_Tips flags.
            if (SamClock_FreDiv_Allow.IsChecked == true)
            {
                SamClock_FreDiv.Visibility = Visibility.Visible;
                double crystal;
                if (Crystal[0].SelectedIndex == 0)
                {
                    crystal = Crystal_Value[Crystal[0].SelectedIndex];
                }
                else
                {
                    crystal = Crystal_Value[Crystal[0].SelectedIndex] * 2;
                }
                double SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / (SamClock_FreDiv.SelectedIndex + 1);
                SamClock.Text = SaCloVlu.ToString("");
                SamClock_Tips();

            }
            else
            {
                // With the divider disabled, it is hidden and the divider is treated as 1, so the
                // defaults give 25*10=250.
                SamClock_FreDiv.Visibility = Visibility.Hidden;
                double crystal;
                if (Crystal[0].SelectedIndex == 0)
                {
                    crystal = Crystal_Value[Crystal[0].SelectedIndex];
                }
                else
                {
                    crystal = Crystal_Value[Crystal[0].SelectedIndex] * 2;
                }
                double SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / 1;
                SamClock.Text = SaCloVlu.ToString("");
                SamClock_Tips();
            }
        }

        //采样钟输出倍频切换
        private void SamOutDIVChanged(object sender, SelectionChangedEventArgs e)
        {
            // 20MHz is Crystal_Value's 10 doubled, since both table entries hold 10.
            double crystal;
            if (Crystal[0].SelectedIndex == 0)
            {
                crystal = Crystal_Value[Crystal[0].SelectedIndex];
            }
            else
            {
                crystal = Crystal_Value[Crystal[0].SelectedIndex] * 2;
            }   
            double SaCloVlu;
            if (SamClock_FreDiv_Allow.IsChecked == true)
            {
                SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / (SamClock_FreDiv.SelectedIndex + 1);
            }
            else
            {
                SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / 1;
            }
            // Register 3 bits 0-5 get the multiplier 1 to 63, which fits the six-bit field.
            Reg_Count(3, 0, 6, SamOutDIV.SelectedIndex + 1);
            SamClock.Text = SaCloVlu.ToString("");
            SamClock_Tips();
        }

        //采样钟分频比切换
        private void SamClock_FreDiv_Changed(object sender, SelectionChangedEventArgs e)
        {
            double crystal;
            if (Crystal[0].SelectedIndex == 0)
            {
                crystal = Crystal_Value[Crystal[0].SelectedIndex];
            }
            else
            {
                crystal = Crystal_Value[Crystal[0].SelectedIndex] * 2;
            }
            double SaCloVlu;
            if (SamClock_FreDiv_Allow.IsChecked == true)
            {
                SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / (SamClock_FreDiv.SelectedIndex + 1);
            }
            else
            {
                SaCloVlu = (SamOutDIV.SelectedIndex + 1) * crystal / 1;
            }
            // Register 5 bits 0-3 get the divider 1 to 15, which fits the four-bit field; the
            // value is written even when the divider is disabled.
            Reg_Count(5, 0, 4, SamClock_FreDiv.SelectedIndex + 1);
            SamClock.Text = SaCloVlu.ToString("");
            SamClock_Tips();
        }

        //采样钟范围提示
        private void SamClock_Tips()
        {
            // Reads the clock back from the text set just before; a non-numeric text makes
            // double.Parse throw.
            double Vlue = double.Parse(SamClock.Text);
            // Both ends are flagged: 25 and 70 themselves turn the box orange-red, so only values
            // strictly between them show white.
            if (Vlue <= 25 || Vlue >= 70)
            {
                SamClock.Background = System.Windows.Media.Brushes.OrangeRed;
            }
            else
            {
                SamClock.Background = System.Windows.Media.Brushes.White;
            }
        }

        //采样钟频率计算
        private void SamVCOChanged(object sender, RoutedEventArgs e)
        {
            // Uses the table value without doubling and always divides by the divider, whether or
            // not it is enabled.
            double crystal = Crystal_Value[Crystal[0].SelectedIndex];
            double SaCloVlu = (1 + Sam[3].SelectedIndex) * crystal / (SamClock_FreDiv.SelectedIndex + 1);
            SamClock.Text = SaCloVlu.ToString();
        }

        //本振输入过程限制
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed text containing a character other than a digit or a dot, so
            // letters never reach LO_Changed; several dots can still be typed and are caught
            // there.
            Regex regex = new Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        //点击本振输入文本框
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            // The digit ending the box name, 1 to 3, selects the LO slot, so a mouse click selects
            // all of that box's text.
            int index = Convert.ToInt32(textbox.Name.Substring(textbox.Name.Length - 1, 1));
            LO[index].SelectAll();
        }

        //点击采样钟输入文本框
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            // Selects the whole sample-clock value on mouse capture so typing replaces it.
            SamClock.SelectAll();
        }

        //本振输入文本框改变
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            // Runs on every keystroke, so partial entries such as 12 fall below the 1200 range and
            // change nothing until the number is complete.
            int index = Convert.ToInt32(textbox.Name.Substring(textbox.Name.Length - 1, 1));
            if (LO[index].Text != "")
            {
                try
                {
                    double LO_Test = double.Parse(LO[index].Text);
                    // Receive values above 1601 are refused and reset to the default. Setting the
                    // text re-enters this handler with the default, and the outer call then writes
                    // nothing because its own value is out of range.
                    if (index != 3 && LO_Test > 1601)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[index].Text = DefaultLO[index-1].ToString();
                    }
                    // Only 1200 to 1600 are written. Values just above 1600 up to 1601, below
                    // 1200, and any transmit value change no register.
                    if ((LO_Test >= 1200) && (LO_Test <= 1600))
                    {
                        // Twice the frequency over the reference gives the divider. Both table
                        // entries are 10, so the divisor is 10 for either selection. For the
                        // default 1257.52, LO1 is 251.504.
                        double LO1 = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                        int byte_LO = (int)LO1;
                        // The fractional part is scaled by 2^20-3 and rounded: 0.504*1048573+0.5
                        // gives 528481, while the integer part 251 goes to the 11-bit field.
                        int bin_LO = (int)(((LO1 - byte_LO) * (Math.Pow(2, 20) - 3)) + 0.5);
                        switch (index)
                        {
                            case 1:
                                // Channel 1 writes the integer to register 5 bits 9-19 and the
                                // fraction to register 7 bits 0-19; channel 2 uses registers 12
                                // and 14.
                                Reg_Count(5, 9, 11, byte_LO);
                                if(bin_LO == 0)
                                {
                                    // A zero fraction selects integer mode, and the IntMode combo
                                    // is set to match, which rewrites the same bit through
                                    // IntModeChanged.
                                    Reg_Count(5, 6, 1, 1);
                                    IntMode[index].SelectedIndex = 1;
                                }
                                else
                                {
                                    Reg_Count(5, 6, 1, 0);
                                    Reg_Count(7, 0, 20, bin_LO);
                                    IntMode[index].SelectedIndex = 0;
                                }
                                break;
                            case 2:
                                Reg_Count(12, 9, 11, byte_LO);
                                if (bin_LO == 0)
                                {
                                    Reg_Count(12, 6, 1, 1);
                                    IntMode[index].SelectedIndex = 1;
                                }
                                else
                                {
                                    Reg_Count(12, 6, 1, 0);
                                    Reg_Count(14, 0, 20, bin_LO);
                                    IntMode[index].SelectedIndex = 0;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                    // double.Parse throws on text such as two dots, and the box is then reset to
                    // its default.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();
                }
            }
        }

        //系数表达式改变,包含采样钟配置
        private void samLO_Changed(object sender, RoutedEventArgs e)
        {
            ComboBox combobox1 = (ComboBox)sender;
            // The sender is a reference combo, and its name digit picks the first LO to recompute.
            int index = Convert.ToInt32(combobox1.Name.Substring(combobox1.Name.Length - 1, 1));
            int num = 1;
            // A change on the sample-clock reference copies its choice to channels 1 and 2 and
            // then recomputes both LOs, so num becomes 2 and index starts at 1.
            if(index == 0)
            {
                index = 1;
                // These assignments raise the channel combos' own SelectionChanged handlers, so
                // CrystalChanged and this method run again inside this call.
                Crystal[2].SelectedIndex = Crystal[1].SelectedIndex = Crystal[0].SelectedIndex;
                num = 2;
            }
            for(int i = 1;i <= num;i++)
            {
                if (LO[index].Text != "")
                {
                    try
                    {
                        double LO_Test = double.Parse(LO[index].Text);
                        // The same range rules as LO_Changed apply: above 1601 resets the receive
                        // box, and only 1200 to 1600 writes registers.
                        if (index != 3 && LO_Test > 1601)
                        {
                            MessageBox.Show("超出通道支持的本振范围");
                            LO[index].Text = DefaultLO[index - 1].ToString();
                        }
                        if ((LO_Test >= 1200) && (LO_Test <= 1600))
                        {
                            // The same divider calculation as LO_Changed, with the reference taken
                            // from the channel's own combo.
                            double LO1 = double.Parse(LO[index].Text) * 2 / Crystal_Value[Crystal[index].SelectedIndex];
                            int byte_LO = (int)LO1;
                            int bin_LO = (int)(((LO1 - byte_LO) * (Math.Pow(2, 20) - 3)) + 0.5);
                            switch (index)
                            {
                                case 0:
                                    // Would set register 5 bits 0-3 from the multiplier, reference
                                    // and current clock text.
                                    double SamClockValue = double.Parse(SamClock.Text);
                                    double Sam_Crytal = Crystal_Value[Crystal[0].SelectedIndex];
                                    double SamVCO2Value = (1 + Sam[3].SelectedIndex) * Sam_Crytal / SamClockValue;
                                    Reg_Count(5, 0, 4, Convert.ToInt32(SamVCO2Value));
                                    break;
                                case 1:
                                    Reg_Count(5, 9, 11, byte_LO);
                                    if (bin_LO == 0)
                                    {
                                        Reg_Count(5, 6, 1, 1);
                                        IntMode[index].SelectedIndex = 1;
                                    }
                                    else
                                    {
                                        Reg_Count(5, 6, 1, 0);
                                        Reg_Count(7, 0, 20, bin_LO);
                                        IntMode[index].SelectedIndex = 0;
                                    }
                                    break;
                                case 2:
                                    Reg_Count(12, 9, 11, byte_LO);
                                    if (bin_LO == 0)
                                    {
                                        Reg_Count(12, 6, 1, 1);
                                        IntMode[index].SelectedIndex = 1;
                                    }
                                    else
                                    {
                                        Reg_Count(12, 6, 1, 0);
                                        Reg_Count(14, 0, 20, bin_LO);
                                        IntMode[index].SelectedIndex = 0;
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("请勿输入多个小数点");
                        LO[index].Text = DefaultLO[index - 1].ToString();
                    }
                }
                // Moves to the next channel for the second pass when the sample-clock reference
                // started the call.
                ++index;
            }
        }

        //采样钟计算
        private void SamClock_Count()
        {

            // Uses the undoubled table value and always divides by the divider; CrystalChanged
            // replaces this text right after calling it.
            double crystal = Crystal_Value[Crystal[0].SelectedIndex];
            double SaCloVlu = (1 + Sam[3].SelectedIndex) * crystal / (SamClock_FreDiv.SelectedIndex + 1);
            SamClock.Text = SaCloVlu.ToString();
        }

        //忽略开关
        private void Testmode_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            // Any of the four test-mode boxes drives the whole group: its state goes to register
            // 15 bit 0, and all four boxes are set to match.
            int index = Convert.ToInt32(checkbox.Name.Substring(checkbox.Name.Length - 1, 1));
            if (Testmode[index].IsChecked == true)
            {
                Reg_Count(15, 0, 1, 1);
                for (int i = 1; i <= 4; i++)
                {
                    // Setting IsChecked does not raise Click, so this loop does not re-enter the
                    // handler.
                    Testmode[i].IsChecked = true;
                }
                // Entering test mode makes the switches follow test mode and then rebinds the
                // channel controls to the switches.
                this.testmode_ControlsBinding();
                this.ControlsBinding();
            }
            else
            {
                Reg_Count(15, 0, 1, 0);
                for (int i = 1; i <= 4; i++)
                {
                    Testmode[i].IsChecked = false;
                }
                // Leaving test mode binds every channel and sample-clock control straight to the
                // now-unchecked boxes, which disables them.
                this.testmode_ControlsBindings();
            }
           
        }
         

        //bool值转换为int值
        private int bool2int(Boolean Bool)
        {
            // Gives the 1 or 0 that Save_INI stores for checkboxes.
            if (Bool == true)
                return 1;
            else
                return 0;
        }

        //string值转换为bool值
        private Boolean str2bool(string str)
        {
            // Only the exact text 1 gives true, so 0, an empty value or a missing key all leave
            // the box unchecked.
            if (str == "1")
                return true;
            else
                return false;
        }

       
    }
}
