/*
 * Turns the settings of a three-channel receiver chip into 44 register words and moves them
 * between the window, files and a serial port. Each register is 20 bits, shown as five hex digits.
 * A control change runs a handler that calls one or more RegN_Count methods. Each of these parses
 * its register's current hex text into a bit array, overwrites its fields with NewRegCode, packs
 * the array back with RegCount and stores the text; CompareText then highlights registers that
 * differ from the defaults loaded at start. Read and send handlers exchange single bytes over
 * MainWindow.Port1 and retry a register whenever an echoed byte is unexpected.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Input;

namespace norvatec
{
    /// <summary>
    /// RX3902B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3902B_Function : Window
    {
        public RX3902B_Function()
        {
            InitializeComponent();
            // Must run before Default_Load, because ControlsBinding binds the Reg*_Live boxes to
            // RegsList entries and every RegN_Count reads RegsList text, so the boxes have to
            // exist first.
            RegsList_Layout(ListRow);
            Default_Load();
            // Loading the defaults file last replaces every register text that Default_Load
            // computed from the layout's initial index text. It also copies the same text into
            // DefaultList, so nothing starts highlighted even where the file disagrees with the
            // controls.
            RegsList_Load(RegsList_Path);
        }

        /// <summary>
        /// True while this window holds the shared port open; it is assigned from the return values
        /// of MainWindow.PortOpen and PortClose and checked before any read or send.
        /// </summary>
        private bool COM_Bool;
        private readonly static string ChipName = "RX3902B";
        private readonly static int NumOfRegs = 44;                                                                     //寄存器个数
        /// <summary>
        /// Counts hex characters, not bytes: five characters per register, so every bit array has 4
        /// * RegBytes = 20 elements. The defaults file and the tab-separated list use a stride of
        /// RegBytes + 1 characters per register.
        /// </summary>
        private readonly static int RegBytes = 5;                                                                       //每个寄存器字节为5位
        /// <summary>
        /// With 44 registers and 11 rows the layout yields exactly four columns.
        /// </summary>
        private readonly static int ListRow = 11;                                                                       //寄存器布局行数
        /// <summary>
        /// Default local-oscillator values in MHz for channels 1 to 3, indexed by channel minus
        /// one; LO_Changed also restores them when input is rejected.
        /// </summary>
        private readonly static double[] DefaultLO = new double[] { 1176, 1574.5, 1227 };                               //本振范围
        private readonly static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3902B_RegsList.txt"; //寄存器默认设置路径
        /// <summary>
        /// Ten-byte frame sent per register by Send_Regs_Click: entries marked XX are filled at
        /// send time (index 5 address, 6 to 8 the register's hex digits) and the rest go out as
        /// written. DealBackS holds, by position, the text expected back after each sent byte.
        /// </summary>
        private static string[] DealSend = new string[] { "AA", "02", "01", "06", "04", "XX", "XX", "XX", "XX", "55" };  //数据打包（发送）
        private static string[] DealBackS = new string[] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" }; //数据打包（发送回执）
        /// <summary>
        /// Frame for Read_Regs_Click: the first seven entries are sent, with index 3 replaced by 06
        /// and index 5 by the register address, and each echo must match DealBackR at the same
        /// position. The last three entries are also sent, but their replies are kept as the
        /// register value instead of being compared.
        /// </summary>
        private static string[] DealRead = new string[] { "AA", "01", "01", "XX", "01", "XX", "55", "08", "08", "08" };  //数据打包（接收）
        private static string[] DealBackR = new string[] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" }; //数据打包（接收回执）

        /// <summary>
        /// Eight reference clocks in MHz; the tables below are parallel to this one and are all
        /// indexed by Crystal.SelectedIndex, so a new clock needs one entry in each of them.
        /// Reg1_Count reads FeedDiv, RefADiv, RefBDiv and Electric, and the LO divide ratios use
        /// ForeDiv.
        /// </summary>
        private readonly static double[] Crystal_Value = { 10, 16.368, 19.2, 20, 25, 26, 30, 40 };       //参考时钟列表
        private readonly static int[] ForeDiv = { 1, 1, 2, 2, 2, 2, 2, 4 };                              //前置分频比
        private readonly static int[] RefADiv = { 1, 2, 1, 1, 2, 2, 1, 1 };                              //参考时钟预分频比例
        private readonly static int[] RefBDiv = { 1, 1, 1, 1, 1, 1, 3, 1 };                              //参考时钟分频比例
        private readonly static int[] FeedDiv = { 1, 1, 1, 1, 1, 1, 2, 1 };                              //反馈时钟分频比例
        private readonly static int[] Electric = { 4, 15, 4, 4, 29, 29, 4, 4 };                         //电荷泵电流比例
        /// <summary>
        /// Display values only; Reg39_Count stores the list index, not the number.
        /// </summary>
        private readonly static double[] SamClockDrive_Value = { 4.67, 3.48, 2.81, 2.33, 2.04, 1.77, 1.58, 1.41 };  //采样钟驱动能力


        /// <summary>
        /// The only store of register state: five-digit hex text per register number, read and
        /// rewritten by every RegN_Count and by the load, read and INI handlers.
        /// </summary>
        TextBox[] RegsList = new TextBox[NumOfRegs];                //寄存器数组
        /// <summary>
        /// Hidden boxes holding the text loaded from the defaults file; CompareText compares
        /// RegsList against them.
        /// </summary>
        TextBox[] DefaultList = new TextBox[NumOfRegs];             //默认值寄存器数组-用于数值比较
        Label[] RegsLabel = new Label[NumOfRegs];                   //寄存器标签
        /// <summary>
        /// Per-channel offset, slot 0 unused. It lowers the fractional denominator used in Reg3,
        /// Reg5 and Reg7, and Reg41 to Reg43 receive 1048575 minus it. It is fixed at 2 unless
        /// LO_Mode is checked.
        /// </summary>
        private static int[] DenominatorOffset = new int[4];        //分母偏移数组

        /// <summary>
        /// These per-channel arrays have four slots, but Default_Load fills only 1 to 3. The slot
        /// number equals the digit that ends each control's name, which handlers parse to pick the
        /// channel; slot 0 stays null.
        /// </summary>
        ComboBox[] LoopFilter = new ComboBox[4];                    //环路滤波器选择
        ComboBox[] BandWidth = new ComboBox[4];                     //可调通道带宽
        TextBox[] LO = new TextBox[4];                              //通道本振
        CheckBox[] CH_Switch = new CheckBox[4];                     //通道开关
        ComboBox[] LNA = new ComboBox[4];                           //LNA增益
        ComboBox[] IFA = new ComboBox[4];                           //IFA增益
        ComboBox[] PGA = new ComboBox[4];                           //PGA增益
        /// <summary>
        /// One saved PGA index shared by all three channels: PGA_Reset writes it when entering
        /// automatic mode and restores it to every channel when leaving.
        /// </summary>
        int PGA_Index = 35;                                         //PGA索引
        ComboBox[] OBUF = new ComboBox[4];                          //OBUF增益
        TextBox[] AngGain = new TextBox[4];                         //模拟增益
        TextBox[] DigGain = new TextBox[4];                         //数字增益

        /// <summary>
        /// When true, the close path shows the owner window again; RX3902B_Select_Click clears it
        /// so the owner stays hidden.
        /// </summary>
        bool OwnerShow = true;                                      //主界面是否一起呈现

        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public event myDelegate support_Click;
        /// <summary>
        /// 技术支持
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // The support details on MainWindow are set only when a handler is attached; the event
            // is then forwarded with the original sender and arguments.
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);                                    //事件对象唤起
            }
        }

        public event myDelegate RX3902B_select_click;
        /// <summary>
        /// RX3902B选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RX3902B_Select_Click(object sender, RoutedEventArgs e)
        {
            // The selection event is raised first; clearing OwnerShow then makes the close path
            // below leave the owner hidden.
            if (RX3902B_select_click != null)
            {
                RX3902B_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // The port is closed only if this window opened it, and PortClose's return value
            // becomes the new flag.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow)
            {
                this.Owner.Visibility = Visibility.Visible;
            }
            this.Close();
        }

        /// <summary>
        /// 初始界面默认设置
        /// </summary>
        private void Default_Load()
        {
            #region 串口初始化
            this.COM_ComboBox.Items.Clear();
            // Port names are added in the order GetPortNames returns them, and index 0 is
            // preselected.
            string[] existCOM = SerialPort.GetPortNames();
            for (int i = 0; i < existCOM.Length; i++)
            {
                this.COM_ComboBox.Items.Add(existCOM[i]);
            }

            // The message box is reached only when the index assignment throws.
            try
            {
                this.COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            #endregion

            #region 通用调节
            #region 输出模式
            // Start with analog output on and digital off. The three format lists stay disabled
            // until their own switch and OutputModeSwitch are both checked, as
            // AngOutputSwitch_Click and DigOutputSwitch_Click enforce.
            AngOutputSwitch.IsChecked = true;
            DigOutputSwitch.IsChecked = false;
            this.D2S_Output.IsEnabled = false;
            this.Bit_Output.IsEnabled = false;
            this.Code_Output.IsEnabled = false;

            this.D2S_Output.Items.Clear();
            this.D2S_Output.Items.Add("差分输出");
            this.D2S_Output.Items.Add("单端输出");
            this.D2S_Output.SelectedIndex = 0;

            this.Bit_Output.Items.Clear();
            this.Bit_Output.Items.Add("2-Bit");
            this.Bit_Output.Items.Add("4-Bit");
            // Index 1 is 4-bit, for which Code_Output offers three codes; in 2-bit mode
            // Bit_Output_SelectedChanged rebuilds Code_Output with two, and Reg8_Count shifts that
            // index by one.
            this.Bit_Output.SelectedIndex = 1;

            this.Code_Output.Items.Clear();
            this.Code_Output.Items.Add("补码");
            this.Code_Output.Items.Add("sign_mag码");
            this.Code_Output.Items.Add("原码");
            this.Code_Output.SelectedIndex = 0;
            #endregion

            #region 环路滤波器

            // Slot i holds the channel-i control, so a handler can use the final digit of a
            // control's name directly as an array index.
            LoopFilter[1] = LoopFilter1;
            LoopFilter[2] = LoopFilter2;
            LoopFilter[3] = LoopFilter3;
            for (int i = 1; i <= 3; i++)
            {
                this.LoopFilter[i].Items.Clear();
                this.LoopFilter[i].Items.Add("外部 环路滤波");
                this.LoopFilter[i].Items.Add("内部 环路滤波");
                // Index 0 is external; Reg21_29_36_Count writes this index as a one-bit field.
                this.LoopFilter[i].SelectedIndex = 0;
            }
            #endregion

            #region 参考时钟及通道带宽
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            BandWidth[3] = BandWidth3;

            for (int i = 1; i <= 3; i++)
            {
                this.BandWidth[i].Items.Clear();
                BandWidth[i].Items.Add("10 MHz");
                BandWidth[i].Items.Add("20 MHz");
                BandWidth[i].Items.Add("30 MHz");
                BandWidth[i].Items.Add("40 MHz");
                // The bandwidth index 0 to 3 is written unchanged into a 2-bit field of Reg1 for
                // each channel.
                this.BandWidth[i].SelectedIndex = 0;
            }
            #endregion

            #region 通道开关
            CH_Switch[1] = CH_Switch1;
            CH_Switch[2] = CH_Switch2;
            CH_Switch[3] = CH_Switch3;
            for (int i = 1; i <= 3; i++)
            {
                CH_Switch[i].IsChecked = true;
            }
            #endregion

            #region 通道本振
            LO[1] = LO1;
            LO[2] = LO2;
            LO[3] = LO3;
            for (int i = 1; i <= 3; i++)
            {
                // Channel i takes DefaultLO[i - 1]; for example, LO2 shows 1574.5.
                LO[i].Text = DefaultLO[i - 1].ToString();
            }
            #endregion
            #endregion

            #region 频率调节
            this.Crystal.Items.Clear();
            this.Crystal_Ex.Items.Clear();
            // Both clock lists show the same eight entries; index 4 is 25 MHz.
            for (int i = 0; i < 8; i++)
            {
                this.Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
                this.Crystal_Ex.Items.Add(Crystal_Value[i].ToString() + " MHz");
            }
            this.Crystal.SelectedIndex = 4;
            this.Crystal_Ex.SelectedIndex = 4;

            // Each divider list encodes its displayed value in the list position, and
            // SamClock_Call and Reg9_Count undo it. ReferenceA and ReferenceB show index + 1,
            // FeedbackA shows index + 2 (2 to 31), and FeedbackB and Output show 2 * (index + 1).
            this.DIV_ReferenceA.Items.Clear();
            for (int i = 1; i <= 2; i++)
            {
                this.DIV_ReferenceA.Items.Add(i.ToString());
            }
            this.DIV_ReferenceA.SelectedIndex = 0;

            this.DIV_ReferenceB.Items.Clear();
            for (int i = 1; i <= 7; i++)
            {
                this.DIV_ReferenceB.Items.Add(i.ToString());
            }
            this.DIV_ReferenceB.SelectedIndex = 4;

            this.DIV_FeedbackA.Items.Clear();
            for (int i = 2; i <= 31; i++)
            {
                this.DIV_FeedbackA.Items.Add(i.ToString());
            }
            this.DIV_FeedbackA.SelectedIndex = 8;

            this.DIV_FeedbackB.Items.Clear();
            for (int i = 1; i <= 2; i++)
            {
                this.DIV_FeedbackB.Items.Add((2 * i).ToString());
            }
            this.DIV_FeedbackB.SelectedIndex = 1;

            this.DIV_Output.Items.Clear();
            for (int i = 1; i <= 4; i++)
            {
                this.DIV_Output.Items.Add(((i * 2)).ToString());
            }
            // With these defaults the chain is 25 / 1 / 5 = 5 MHz phase frequency, 5 * 10 * 4 =
            // 200 MHz VCO and 200 / 8 = 25 MHz sample clock.
            this.DIV_Output.SelectedIndex = 3;

            this.SamClockMode.Items.Clear();
            this.SamClockMode.Items.Add("外部输入采样钟");
            this.SamClockMode.Items.Add("内部输出采样钟");
            this.SamClockMode.SelectedIndex = 1;

            this.SamClockDrive.Items.Clear();
            for (int i = 0; i < 8; i++)
            {
                this.SamClockDrive.Items.Add(SamClockDrive_Value[i].ToString() + " ns");
            }
            // Index 3 shows 2.33 ns.
            this.SamClockDrive.SelectedIndex = 3;
            #endregion

            #region 增益调节
            LNA[1] = LNA1;
            LNA[2] = LNA2;
            LNA[3] = LNA3;

            PGA[1] = PGA1;
            PGA[2] = PGA2;
            PGA[3] = PGA3;

            IFA[1] = IFA1;
            IFA[2] = IFA2;
            IFA[3] = IFA3;

            OBUF[1] = OBUF1;
            OBUF[2] = OBUF2;
            OBUF[3] = OBUF3;

            AngGain[1] = AngGain1;
            AngGain[2] = AngGain2;
            AngGain[3] = AngGain3;

            DigGain[1] = DigGain1;
            DigGain[2] = DigGain2;
            DigGain[3] = DigGain3;

            // PGA_Switch starts checked, so the ChannelGain_Count calls in the loop below show the
            // automatic text, and PGA_Reset afterwards saves index 35 before replacing each PGA
            // list.
            IFA_Switch.IsChecked = false;
            PGA_Switch.IsChecked = true;

            for (int i = 1; i <= 3; i++)
            {
                this.LNA[i].Items.Clear();
                for (int j = 0; j < 4; j++)
                {
                    // Entries are 22, 31, 40 and 49 dB, that is index * 9 + 22, the same formula
                    // ChannelGain_Count uses.
                    this.LNA[i].Items.Add((j * 9 + 22).ToString()+" dB");
                }
                this.LNA[i].SelectedIndex = 2;

                this.IFA[i].Items.Clear();
                for (int j = 0; j < 3; j++)
                {
                    // Entries are 0, 8 and 16 dB; ChannelGain_Count scales the index by 8.
                    this.IFA[i].Items.Add((j * 8).ToString() + " dB");
                }
                this.IFA[i].SelectedIndex = 2;

                this.OBUF[i].Items.Clear();
                this.PGA[i].Items.Clear();

                for (int j = 0; j < 48; j++)
                {
                    this.PGA[i].Items.Add(j.ToString() + " dB");
                }
                this.PGA[i].SelectedIndex = 35;

                for (int j = 0; j < 2; j++)
                {
                    // Entries are 0 and 3 dB; ChannelGain_Count adds index * 3 to the analog gain
                    // only.
                    this.OBUF[i].Items.Add((j * 3).ToString() + " dB");
                }
                this.OBUF[i].SelectedIndex = 1;

                ChannelGain_Count(i);
            }
            #endregion

            #region 其它
            this.LO_Mode.IsChecked = false;
            this.Dig_Drive.Items.Clear();
            this.Dig_Drive.Items.Add("驱动00");
            this.Dig_Drive.Items.Add("驱动01");
            this.Dig_Drive.Items.Add("驱动10");
            this.Dig_Drive.Items.Add("驱动11");
            // The drive index 0 to 3 goes straight into a 2-bit field of Reg8.
            this.Dig_Drive.SelectedIndex = 1;
            #endregion

            // These calls run before EventsAdd, so the selections made above raised none of the
            // handlers it attaches. SamClock_Call writes PhaseFreq.Text, which Reg38_Count parses,
            // so it has to run before RegsCount.
            PGA_Reset();
            SamClock_Call();
            ControlsBinding();
            EventsAdd();
            RegsCount();
            ToolTips();

        }

        /// <summary>
        /// PGA切换事件
        /// </summary>
        private void PGA_Reset()
        {
            // Automatic mode replaces each list with one entry at index 0, which Reg10_11_12_Count
            // then writes as the PGA gain. The loop overwrites PGA_Index for each channel, so the
            // value kept is channel 3's, and switching back restores that one index on all three.
            if (PGA_Switch.IsChecked == true)
            {
                for (int i = 1; i <= 3; i++)
                {
                    PGA_Index = PGA[i].SelectedIndex;
                    PGA[i].Items.Clear();
                    PGA[i].Items.Add("自动调节");
                    PGA[i].IsEnabled = false;
                    PGA[i].SelectedIndex = 0;
                }
            }
            else
            {
                for (int i = 1; i <= 3; i++)
                {
                    PGA[i].Items.Clear();
                    for (int j = 0; j < 48; j++)
                    {
                        PGA[i].Items.Add(j.ToString() + " dB");
                    }
                    PGA[i].IsEnabled = true;
                    PGA[i].SelectedIndex = PGA_Index;
                }

            }
        }

        /// <summary>
        /// 所有控件的事件添加
        /// </summary>
        private void EventsAdd()
        {
            // Handlers are attached only after every list is filled, so the defaults above do not
            // trigger register updates one by one.
            PGA_Switch.Click += new RoutedEventHandler(PGA_Switch_Click);
            OutputModeSwitch.Click += new RoutedEventHandler(OutputModeSwitch_Click);
            AngOutputSwitch.Click += new RoutedEventHandler(AngOutputSwitch_Click);
            DigOutputSwitch.Click += new RoutedEventHandler(DigOutputSwitch_Click);
            this.D2S_Output.SelectionChanged += new SelectionChangedEventHandler(D2S_Output_SelectedChanged);
            this.Bit_Output.SelectionChanged += new SelectionChangedEventHandler(Bit_Output_SelectedChanged);
            this.Code_Output.SelectionChanged += new SelectionChangedEventHandler(Code_Output_SelectedChanged);
            for (int i = 1; i <= 3; i++)
            {
                this.LoopFilter[i].SelectionChanged += new SelectionChangedEventHandler(LoopFilter_SelectedChanged);
                this.BandWidth[i].SelectionChanged += new SelectionChangedEventHandler(BandWidth_SelectedChanged);
                // TextInput filters typed characters, GotMouseCapture selects all text on click,
                // and TextChanged recomputes the channel's divide-ratio registers.
                this.LO[i].TextInput += new TextCompositionEventHandler(InputLimited);
                LO[i].GotMouseCapture += new System.Windows.Input.MouseEventHandler(LO_Click);
                this.LO[i].TextChanged += new TextChangedEventHandler(LO_Changed);
                this.CH_Switch[i].Click += new RoutedEventHandler(CH_Switch_Click);
                this.LNA[i].SelectionChanged += new SelectionChangedEventHandler(GainEvent);
                this.IFA[i].SelectionChanged += new SelectionChangedEventHandler(GainEvent);
                this.PGA[i].SelectionChanged += new SelectionChangedEventHandler(GainEvent);
                this.OBUF[i].SelectionChanged += new SelectionChangedEventHandler(GainEvent);

            }
            FreqSwitch.Click += new RoutedEventHandler(FreqSwitch_Click);
            FreqSwitch_Ex.Click += new RoutedEventHandler(FreqSwitch_Click);
            // Both clock lists share one handler.
            Crystal.SelectionChanged += new SelectionChangedEventHandler(Cyrstal_SelectedChanged);
            this.Crystal_Ex.SelectionChanged += new SelectionChangedEventHandler(Cyrstal_SelectedChanged);
            DIV_Output.SelectionChanged += new SelectionChangedEventHandler(SamClock_Count);
            DIV_ReferenceA.SelectionChanged += new SelectionChangedEventHandler(SamClock_Count);
            DIV_ReferenceB.SelectionChanged += new SelectionChangedEventHandler(SamClock_Count);
            DIV_FeedbackA.SelectionChanged += new SelectionChangedEventHandler(SamClock_Count);
            DIV_FeedbackB.SelectionChanged += new SelectionChangedEventHandler(SamClock_Count);
            SamClockMode.SelectionChanged += new SelectionChangedEventHandler(SamClockMode_SelectedChanged);
            SamClockDrive.SelectionChanged += new SelectionChangedEventHandler(SamClockDrive_SeletedChanged);
            IFA_Switch.Click += new RoutedEventHandler(IFA_Switch_Click);
            LO_Mode.Click += new RoutedEventHandler(LO_Mode_Click);
            List_SaveButton.Click += new RoutedEventHandler(Save_ListButton_Click);
            this.Dig_Drive.SelectionChanged += new SelectionChangedEventHandler(DigDrive_Changed);
        }

        /// <summary>
        /// 控件的绑定
        /// </summary>
        private void ControlsBinding()
        {
            #region 通用调节
            // Most bindings tie IsEnabled to a test-mode check box, so each group of controls can
            // be edited only while its box is checked; none of these bindings changes register
            // values.
            AngOutputSwitch.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = OutputModeSwitch });      //模拟输出开关绑定
            DigOutputSwitch.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = OutputModeSwitch });      //数字输出开关绑定
            Crystal.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                    //参考时钟绑定
            Crystal_Ex.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                 //参考时钟默认绑定
            this.LO_Mode.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });              //无频偏模式绑定
            // Crystal's SelectedIndex follows Crystal_Ex, so a pick on the secondary list changes
            // the list every RegN_Count reads.
            Crystal.SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal_Ex });            //参考时钟选择绑定
            DIV_ReferenceA.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });            //参考分频比1绑定
            DIV_ReferenceB.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });            //参考分频比2绑定
            DIV_FeedbackA.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });             //反馈分频比1绑定
            DIV_FeedbackB.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });             //反馈分频比2绑定
            DIV_Output.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                 //输出分频比绑定
            PhaseFreq.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                  //鉴相频绑定
            VCO.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                        //VCO绑定
            SamClock.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                  //采样钟绑定
            // FreqSwitch_Ex mirrors FreqSwitch's check state.
            FreqSwitch_Ex.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = FreqSwitch });             //频率调节默认绑定
            for (int i = 1; i <= 3; i++)
            {
                BandWidth[i].SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });          //频率调节绑定
                CH_Switch[i].SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });          //频率调节绑定
                LO[i].SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = FreqSwitch });                   //频率调节绑定
                LoopFilter[i].SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopFilterSwitch });    //频率调节绑定
                IFA[i].SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = IFA_Switch });                 //IFA绑定
            }
            #endregion

            #region 频率调节
            // The *_Show boxes echo the Text of the matching combo box.
            Crystal_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = Crystal });                             //参考时钟显示绑定
            DIV_FeedbackA_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = DIV_FeedbackA });                 //反馈分频比1显示绑定
            DIV_FeedbackB_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = DIV_FeedbackB });                 //反馈分频比2显示绑定
            DIV_ReferenceA_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = DIV_ReferenceA });               //参考分频比1显示绑定
            DIV_ReferenceB_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = DIV_ReferenceB });               //参考分频比2显示绑定
            DIV_Output_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = DIV_Output });                       //输出分频比显示绑定
            SamClock_Show.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = SamClock });                          //采样钟显示绑定
            #endregion

            #region 实时数据
            // These boxes mirror single RegsList entries, so RegsList_Layout must have created
            // those entries before this runs.
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });                           //Reg1本界面显示绑定
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });                           //Reg2本界面显示绑定
            Reg3_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });                           //Reg3本界面显示绑定
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });                           //Reg4本界面显示绑定
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });                           //Reg5本界面显示绑定
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });                           //Reg6本界面显示绑定
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });                           //Reg7本界面显示绑定
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });                           //Reg8本界面显示绑定
            Reg9_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });                           //Reg9本界面显示绑定
            Reg10_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });                         //Reg10本界面显示绑定
            Reg11_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[11] });                         //Reg11本界面显示绑定
            Reg12_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[12] });                         //Reg12本界面显示绑定
            Reg15_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[15] });                         //Reg15本界面显示绑定
            Reg21_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[21] });                         //Reg21本界面显示绑定
            Reg23_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });                         //Reg23本界面显示绑定
            Reg24_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[24] });                         //Reg24本界面显示绑定
            Reg29_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[29] });                         //Reg29本界面显示绑定
            Reg31_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[31] });                         //Reg31本界面显示绑定
            Reg36_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });                         //Reg36本界面显示绑定
            Reg38_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[38] });                         //Reg38本界面显示绑定
            Reg39_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[39] });                         //Reg39本界面显示绑定
            Reg40_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[40] });                         //Reg40本界面显示绑定
            Reg41_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[41] });                         //Reg41本界面显示绑定
            Reg42_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[42] });                         //Reg42本界面显示绑定      
            Reg43_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[43] });                         //Reg43本界面显示绑定      
            #endregion
        }
        /// <summary>
        /// 控件提示
        /// </summary>
        private void ToolTips()
        {
            // The limits quoted match the checks elsewhere: SamClock_Call paints PhaseFreq red
            // above 15 MHz and VCO red outside 80 to 300 MHz, and LO_Changed accepts 1100 to 1650
            // MHz.
            SamClockDrive.ToolTip = "时间越短驱动能力越强";
            PhaseFreq.ToolTip = "尽量接近10MHz,不能大于15MHz";
            VCO.ToolTip = "VCO可用范围 80MHz~300MHz";
            for (int i = 1; i <= 3; i++)
            {
                LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz";
                CH_Switch[i].ToolTip = "勾选表示通道打开";
            }
            LO_Mode.ToolTip = "勾选后，芯片在小数分频模式下将没有频偏，\n但会导致相噪产生不可预期的变化。";
        }

        /// <summary>
        /// 寄存器列表布局
        /// </summary>
        /// <param name="row">行数</param>
        private void RegsList_Layout(int row)
        {
            // Fills columns top to bottom: the inner loop places up to row labels in column k, and
            // the break stops at NumOfRegs. For example, Reg12 lands in column 1, row 1, with its
            // label at top 54 and left 200.
            int k = 0;
            int NUM = 0;
            for (; NUM < NumOfRegs; k++)
            {
                for (int i = 0; i < row; i++)
                {
                    if (NUM >= NumOfRegs) break;
                    RegsLabel[NUM] = new Label();
                    string Text = "Reg" + NUM;
                    RegsLabel[NUM].Content = Text;
                    RegsLabel[NUM].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[NUM]);
                    Canvas.SetTop(RegsLabel[NUM], i * 40 + 14);
                    Canvas.SetLeft(RegsLabel[NUM], k * 170 + 30);
                    NUM++;
                }

            }

            // The value boxes reuse the same grid, 48 pixels right of each label and 2 pixels
            // lower (Reg12's box at left 248, top 56), and start out showing their own index as
            // text.
            int m = 0;
            NUM = 0;
            for (; NUM < NumOfRegs; m++)
            {
                for (int i = 0; i < row; i++)
                {
                    if (NUM >= NumOfRegs) break;
                    RegsList[NUM] = new TextBox();
                    RegsList[NUM].Width = 64;
                    RegsList[NUM].Height = 21;
                    RegsList[NUM].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsList[NUM].IsReadOnly = true;
                    RegsList[NUM].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[NUM].HorizontalContentAlignment = HorizontalAlignment.Center;
                    RegsList[NUM].Text = NUM.ToString("G");
                    RegsList[NUM].Cursor = System.Windows.Input.Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[NUM]);
                    Canvas.SetTop(RegsList[NUM], i * 40 + 16);
                    Canvas.SetLeft(RegsList[NUM], m * 170 + 78);
                    NUM++;
                }
            }

            // The DefaultList boxes sit exactly under the value boxes but stay hidden; they only
            // hold default text for CompareText.
            int n = 0;
            NUM = 0;
            for (; NUM <NumOfRegs; n++)
            {
                for (int i = 0; i < row; i++)
                {
                    if (NUM >= NumOfRegs) break;
                    DefaultList[NUM] = new TextBox();
                    DefaultList[NUM].Width = 64;
                    DefaultList[NUM].Height = 21;
                    DefaultList[NUM].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    DefaultList[NUM].IsReadOnly = true;
                    DefaultList[NUM].VerticalContentAlignment = VerticalAlignment.Center;
                    DefaultList[NUM].HorizontalContentAlignment = HorizontalAlignment.Center;
                    DefaultList[NUM].Text = NUM.ToString("G");
                    DefaultList[NUM].Cursor = System.Windows.Input.Cursors.Arrow;
                    RegsCanvas.Children.Add(DefaultList[NUM]);
                    Canvas.SetTop(DefaultList[NUM], i * 40 + 16);
                    Canvas.SetLeft(DefaultList[NUM], n * 170 + 78);
                    DefaultList[NUM].Visibility = Visibility.Hidden;
                    NUM++;
                }
            }
        }

        /// <summary>
        ///寄存器列表载入
        /// </summary>
        /// <param name="Path"></param>
        private void RegsList_Load(string Path)
        {
            // OpenOrCreate makes a missing file get created empty instead of raising; the read
            // then delivers no bytes and the buffer stays zero-filled.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // Each register takes RegBytes characters plus one separator, so 44 * 6 = 264 bytes;
            // register i starts at byte i * 6 and its separator byte is skipped.
            byte[] ByteArray = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(ByteArray, 0, ByteArray.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                string str = Encoding.UTF8.GetString(ByteArray, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = str;
                // DefaultList gets the same text, which makes the file contents the reference for
                // highlighting.
                DefaultList[i].Text = RegsList[i].Text;
                CompareText();
            }
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// 输出模式开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputModeSwitch_Click(object sender, RoutedEventArgs e)
        {
            // Re-runs both sub-switch handlers so the dependent lists' enabled state and Reg8 and
            // Reg40 follow the master switch.
            AngOutputSwitch_Click(sender, e);
            DigOutputSwitch_Click(sender, e);
            CompareText();
        }

        /// <summary>
        /// 模拟输出开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AngOutputSwitch_Click(object sender, RoutedEventArgs e)
        {
            if (OutputModeSwitch.IsChecked == true && AngOutputSwitch.IsChecked == true)
            {
                D2S_Output.IsEnabled = true;

            }
            else
            {
                D2S_Output.IsEnabled = false;
            }
            // Reg40_Count reads D2S_Output.IsEnabled, so the enabled state has to be set before it
            // runs.
            Reg8_Count();
            Reg40_Count();
            CompareText();
        }

        /// <summary>
        /// 数字输出开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DigOutputSwitch_Click(object sender, RoutedEventArgs e)
        {
            if (OutputModeSwitch.IsChecked == true && DigOutputSwitch.IsChecked == true)
            {
                Bit_Output.IsEnabled = true;
                Code_Output.IsEnabled = true;
            }
            else
            {
                Bit_Output.IsEnabled = false;
                Code_Output.IsEnabled = false;
            }
            Reg8_Count();
            CompareText();
        }

        /// <summary>
        /// 模拟输出模式选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void D2S_Output_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            Reg8_Count();
            CompareText();
        }

        /// <summary>
        /// 数字输出bit选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bit_Output_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            // In 2-bit mode the first code is left out, so every index shifts down by one;
            // Reg8_Count adds 1 back so that the same code writes the same field value in both
            // modes. Rebuilding the list changes Code_Output's selection and so also runs its
            // handler.
            if (Bit_Output.SelectedIndex == 0)
            {
                this.Code_Output.Items.Clear();
                this.Code_Output.Items.Add("sign_mag码");
                this.Code_Output.Items.Add("原码");
                Code_Output.SelectedIndex = 0;
            }
            else
            {
                this.Code_Output.Items.Clear();
                this.Code_Output.Items.Add("补码");
                this.Code_Output.Items.Add("sign_mag码");
                this.Code_Output.Items.Add("原码");
                Code_Output.SelectedIndex = 0;
            }
            Reg8_Count();
            // Reg23 holds the bit mode separately for each channel.
            Reg23_Count();
            CompareText();
        }

        /// <summary>
        /// 数字输出码型选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Code_Output_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            Reg8_Count();
            CompareText();
        }

        /// <summary>
        /// 环路滤波器选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoopFilter_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Uses the last character of the control's name as the channel: 1 updates Reg21, 2
            // updates Reg29 and 3 updates Reg36; any other digit changes nothing.
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1:
                    Reg21_29_36_Count(21);
                    break;
                case 2:
                    Reg21_29_36_Count(29);
                    break;
                case 3:
                    Reg21_29_36_Count(36);
                    break;
                default:
                    break;
            }
            CompareText();
        }
        /// <summary>
        /// 频率调节开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FreqSwitch_Click(object sender, RoutedEventArgs e)
        {
            Reg40_Count();
            CompareText();
        }
        /// <summary>
        /// 参考时钟选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cyrstal_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            // A clock change affects every value derived from the reference: the Reg1 divider and
            // current fields, all three LO divide ratios and the sample-clock chain.
            Reg1_Count();
            Reg2_3_Count();
            Reg4_5_Count();
            Reg6_7_Count();
            SamClock_Call();
            CompareText();
        }

        /// <summary>
        /// 频率带宽选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BandWidth_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            Reg1_Count();
            CompareText();
        }
        /// <summary>
        /// 通道开关选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CH_Switch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Channels 1 to 3 map to Reg15, Reg24 and Reg31.
            int index = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            switch (index)
            {
                case 1:
                    Reg15_24_31_Count(index, 15);
                    break;
                case 2:
                    Reg15_24_31_Count(index, 24);
                    break;
                case 3:
                    Reg15_24_31_Count(index, 31);
                    break;
                default:
                    break;
            }
            CompareText();
        }

        /// <summary>
        /// 仅允许输入小数点或数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Text with several dots passes this filter; LO_Changed's parse catches that case.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// 本振输入框点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            /*全选文本框内容*/
            TextBox tb = (TextBox)sender;
            // Takes the channel from the name's last digit, the same scheme as the other channel
            // handlers.
            int index = Convert.ToInt32(tb.Name.Substring(tb.Name.Length - 1, 1));
            this.LO[index].SelectAll();
            CompareText();
        }

        /// <summary>
        /// 本振输入框文本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int index = Convert.ToInt32(tb.Name.Substring(tb.Name.Length - 1, 1));
            // An empty box is skipped so that clearing the field does not throw; the registers
            // keep their previous values.
            if (LO[index].Text != "")       //文本框文本内容不为空时防止异常发生
            {
                try
                {
                    double LoValue = double.Parse(LO[index].Text);

                    // Above 1650 the default is restored, which raises TextChanged again and
                    // recomputes with that value; LoValue still holds the rejected number, so the
                    // range test below does nothing. Values under 1100 stay in the box but update
                    // no register.
                    if (LoValue > 1650)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[index].Text = DefaultLO[index - 1].ToString();
                    }

                    if (LoValue >= 1100 && LoValue <= 1650)
                    {
                        switch (index)
                        {
                            case 1:
                                Reg2_3_Count();
                                break;
                            case 2:
                                Reg4_5_Count();
                                break;
                            case 3:
                                Reg6_7_Count();
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                    // A failed parse, for example "1.2.3", restores the default and selects it for
                    // retyping.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index - 1].ToString();
                    LO[index].SelectAll();
                }

            }
            CompareText();
        }
        /// <summary>
        /// Shared SelectionChanged handler for all five divider lists.
        /// </summary>
        private void SamClock_Count(object sender, SelectionChangedEventArgs e)
        {
            SamClock_Call();
        }
        private void SamClock_Call()
        {
            // Phase frequency is the clock divided by (ReferenceA index + 1) and by (ReferenceB
            // index + 1); the defaults give 25 / 1 / 5 = 5 MHz, and anything above 15 MHz turns
            // the box red.
            double PhaseFreq_Value = Crystal_Value[Crystal.SelectedIndex] / (DIV_ReferenceA.SelectedIndex + 1) / (DIV_ReferenceB.SelectedIndex + 1);
            PhaseFreq.Text = PhaseFreq_Value.ToString("") + "MHz";
            if (PhaseFreq_Value > 15)
            {
                PhaseFreq.Background = System.Windows.Media.Brushes.Red;
            }
            else
            {
                PhaseFreq.Background = System.Windows.Media.Brushes.White;
            }

            // VCO is phase * (FeedbackA index + 2) * 2 * (FeedbackB index + 1); the defaults give
            // 5 * 10 * 4 = 200 MHz, inside 80 to 300 MHz, so the box stays white.
            double VCO_Value = PhaseFreq_Value * (DIV_FeedbackA.SelectedIndex + 2) * (2 * (DIV_FeedbackB.SelectedIndex + 1));
            VCO.Text = VCO_Value.ToString("") + "MHz";
            if (VCO_Value >= 80 && VCO_Value <= 300)
            {
                VCO.Background = System.Windows.Media.Brushes.White;
            }
            else
            {
                VCO.Background = System.Windows.Media.Brushes.Red;
            }

            // The sample clock is VCO / (2 * (Output index + 1)), so the defaults give 200 / 8 =
            // 25 MHz. Reg38_Count below parses PhaseFreq.Text, so it depends on the text written
            // above.
            double SamClockValue = VCO_Value / ((DIV_Output.SelectedIndex + 1) * 2);
            SamClock.Text = SamClockValue.ToString("") + "MHz";
            Reg9_Count();
            Reg38_Count();
            CompareText();

        }

        private void SamClockMode_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reg38 holds the sample-clock mode as one bit.
            Reg38_Count();
            CompareText();
        }

        private void SamClockDrive_SeletedChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reg39 holds the drive index.
            Reg39_Count();

            CompareText();
        }

        /// <summary>
        /// PGA切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PGA_Switch_Click(object sender, RoutedEventArgs e)
        {
            // GainEvent is detached while PGA_Reset clears and refills the lists, because each of
            // those steps changes the selection and would otherwise run Reg10_11_12_Count on
            // half-built lists; the gains and registers are recomputed once afterwards.
            for (int i = 1; i <= 3; i++) PGA[i].SelectionChanged -= GainEvent;
            PGA_Reset();
            for (int i = 1; i <= 3; i++) PGA[i].SelectionChanged += GainEvent;
            for (int i = 1; i <= 3; i++)
            {
                ChannelGain_Count(i);
            }
            Reg10_11_12_Count(1, 10);
            Reg10_11_12_Count(2, 11);
            Reg10_11_12_Count(3, 12);
            CompareText();
        }

        private void IFA_Switch_Click(object sender, RoutedEventArgs e)
        {
            // The IFA automatic bit exists only in channel 1's register, so only Reg10 is
            // recomputed.
            Reg10_11_12_Count(1, 10);
            CompareText();
        }
        /// <summary>
        /// 通道增益统计
        /// </summary>
        /// <param name="index"></param>
        private void ChannelGain_Count(int index)
        {
            // In automatic PGA mode both boxes show text instead of a number. Otherwise analog
            // gain is LNA index * 9 + 22 + IFA index * 8 + PGA index + OBUF index * 3, and digital
            // gain leaves out OBUF; for example, indices 2, 2, 35 and 1 give 40 + 16 + 35 + 3 = 94
            // dB analog and 91 dB digital.
            if (PGA_Switch.IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
            }
            else
            {
                AngGain[index].Text = (LNA[index].SelectedIndex * 9 + 22 + IFA[index].SelectedIndex * 8 + PGA[index].SelectedIndex + OBUF[index].SelectedIndex * 3).ToString() + " dB";
                DigGain[index].Text = (LNA[index].SelectedIndex * 9 + 22 + IFA[index].SelectedIndex * 8 + PGA[index].SelectedIndex).ToString() + " dB";
            }
        }
        /// <summary>
        /// 各增益事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GainEvent(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The channel comes from the name's final digit; Reg10, Reg11 and Reg12 serve channels
            // 1 to 3, hence index + 9.
            int index = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            ChannelGain_Count(index);
            Reg10_11_12_Count(index, index + 9);
            CompareText();
        }
        /// <summary>
        /// 寄存器数组二进制转十六进制统计
        /// </summary>
        /// <param name="code">二进制数据</param>
        /// <returns>十六进制数据字符串</returns>
        private string RegCount(int[] code)
        {
            // Bit arrays are most-significant first, with element 19 - i holding bit i. The sum
            // rebuilds the 20-bit value, and X5 prints it as at least five upper-case hex digits.
            double RegCode = 0;
            int RegTemp;

            for (int i = 0; i < 4 * RegBytes; i++)
            {
                RegCode += Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            RegTemp = (int)RegCode;

            return RegTemp.ToString("X5");
        }

        /// <summary>
        /// 设置字段数值
        /// </summary>
        /// <param name="strat">开始位</param>
        /// <param name="width">位宽</param>
        /// <param name="value">字段设置值</param>
        /// <param name="code">寄存器数组</param>
        /// <returns>寄存器数组</returns>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears bits strat to strat + width - 1, then stores the whole value in the element
            // for bit strat. Because RegCount multiplies that element by 2^strat, the field is
            // added as value shifted left by strat. For example, (16, 3, 5) clears bits 16 to 18
            // and adds 5 * 65536, which is binary 101 there, as long as value fits in width bits.
            // The array is changed in place and also returned.
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }

        /// <summary>
        /// 寄存器配置统计
        /// </summary>
        private void RegsCount()
        {
            // Recomputes every register with a control-driven field; the three LO pairs also
            // rewrite Reg41 to Reg43. Registers not named here keep their loaded text.
            Reg1_Count();
            Reg2_3_Count();
            Reg4_5_Count();
            Reg6_7_Count();
            Reg8_Count();
            Reg9_Count();
            Reg10_11_12_Count(1, 10);
            Reg10_11_12_Count(2, 11);
            Reg10_11_12_Count(3, 12);
            Reg15_24_31_Count(1, 15);
            Reg15_24_31_Count(2, 24);
            Reg15_24_31_Count(3, 31);
            Reg21_29_36_Count(21);
            Reg21_29_36_Count(29);
            Reg21_29_36_Count(36);
            Reg23_Count();
            Reg38_Count();
            Reg39_Count();
            Reg40_Count();
        }

        /// <summary>
        /// Reg1配置统计
        /// </summary>
        private void Reg1_Count()
        {
            int i = 1;
            int[] Array = new int[4 * RegBytes];
            #region
            // Reg1 takes four clock-dependent fields from the tables indexed by the clock choice,
            // plus the three bandwidth indices at bits 18-19, 16-17 and 14-15.
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                        //获得当前寄存器数据的二进制数组
            Array = NewRegCode(13, 1, FeedDiv[Crystal.SelectedIndex] - 1, Array);               //FeedDiv_Reset_b
            Array = NewRegCode(12, 1, RefADiv[Crystal.SelectedIndex] - 1, Array);               //RefADiv_Reset_b
            // Only the 25 MHz entry (index 4) writes RefBDiv minus 1; the others write the table
            // value itself, so index 6 (30 MHz) writes 3 into bits 9 to 11.
            if (Crystal.SelectedIndex == 4)                                                     //RefBDiv_Reset_b
            {
                Array = NewRegCode(9, 3, RefBDiv[Crystal.SelectedIndex] - 1, Array);
            }
            else
            {
                Array = NewRegCode(9, 3, RefBDiv[Crystal.SelectedIndex], Array);
            }
            Array = NewRegCode(4, 5, Electric[Crystal.SelectedIndex], Array);                   //Electric_Reset_b
            Array = NewRegCode(18, 2, BandWidth[1].SelectedIndex, Array);                       //ChanBw1_Src_b
            Array = NewRegCode(16, 2, BandWidth[2].SelectedIndex, Array);                       //ChanBw2_Src_b
            Array = NewRegCode(14, 2, BandWidth[3].SelectedIndex, Array);                       //ChanBw3_Src_b
            #endregion
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }
        /// <summary>
        /// Reg2-3配置统计
        /// </summary>
        private void Reg2_3_Count()
        {
            int i = 2;
            int[] Array = new int[4 * RegBytes];

            #region
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                        //获得当前寄存器数据的二进制数组
            int ForeDiv_Reset = ForeDiv[Crystal.SelectedIndex];                                 //获得前置分频比设置    
            int Fore_Div;
            // Maps the pre-divider to its code: ratio 1 becomes 0, 2 becomes 2 and 4 becomes 1,
            // written into bits 15 and 16.
            switch (ForeDiv_Reset)                                                              //ForeDiv_Reset_b
            {
                case 1:
                    Fore_Div = 0;
                    break;
                case 2:
                    Fore_Div = 2;
                    break;
                case 4:
                    Fore_Div = 1;
                    break;
                default:
                    Fore_Div = 0;
                    break;

            }
            Array = NewRegCode(15, 2, Fore_Div, Array);

            // With LO1 empty the method returns before storing, so Reg2, Reg3 and Reg41 keep their
            // text, including the pre-divider field computed above.
            if (LO[1].Text == "") return;
            // Divide ratio is LO * 2 * pre-divider / clock. With LO1 at 1176 and 25 MHz
            // (pre-divider 2) it is 4704 / 25 = 188.16: 188 goes into bits 1 to 11 and 0.16 is the
            // fraction.
            double LODiv = double.Parse(LO[1].Text) * 2 * ForeDiv[Crystal.SelectedIndex] / Crystal_Value[Crystal.SelectedIndex];
            // The 1e-13 nudge keeps a quotient that falls a hair below a whole number from
            // truncating to one less.
            int LODiv_Temp = (int)(LODiv + 1e-13);
            Array = NewRegCode(1, 11, LODiv_Temp, Array);                                                      //LODiv_Reset_b

            double LODiv_DeciTemp = LODiv - LODiv_Temp;
            // Bit 12 is set only when the ratio is exactly whole.
            if (LODiv - LODiv_Temp == 0)                                                                        //Reg1_DivRatio_Int_Reset_b
            {
                Array = NewRegCode(12, 1, 1, Array);
            }
            else
            {
                Array = NewRegCode(12, 1, 0, Array);
            }
            #endregion
            RegsList[i].Text = RegCount(Array);                                                                 //将计算致的二进制数组化为十六进制字符串

            #region
            Array = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);                                    //获得当前寄存器数据的二进制数组
            // Without LO_Mode the offset is fixed at 2; with it, DenominatorOffset_Count searches
            // for one.
            if (LO_Mode.IsChecked == true)                                                                      //无频偏模式
            {
                DenominatorOffset[1] = DenominatorOffset_Count(1, LODiv, LODiv_Temp);
            }
            else
            {
                DenominatorOffset[1] = 2;
            }
            int LODiv_DeciTemp_Int;
            // The fraction is scaled by 2^20 - offset - 1 and rounded: with offset 2, 0.16 *
            // 1048573 + 0.5 = 167772.18, stored as 167772.
            LODiv_DeciTemp_Int = (int)(LODiv_DeciTemp * (Math.Pow(2, 20) - DenominatorOffset[1] - 1) + 0.5);
            Array = NewRegCode(0, 20, LODiv_DeciTemp_Int, Array);                                              //Reg1_DivRatio_DecimalInt_Reset_b

            #endregion
            RegsList[i + 1].Text = RegCount(Array);
            SetBackColor(i);
            SetBackColor(i + 1);
            // Reg41 is channel 1's companion register and depends on the offset just chosen, so it
            // is rewritten here every time Reg3 is.
            Reg41_42_43Count(41, DenominatorOffset[1]);
        }
        /// <summary>
        /// Reg4-5配置统计
        /// </summary>
        private void Reg4_5_Count()
        {
            int i = 4;
            int[] Array = new int[4 * RegBytes];

            #region
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                                        //获得当前寄存器数据的二进制数组
            // Same calculation as for LO1, but the integer part sits in bits 8 to 18 and the
            // whole-ratio flag in bit 19, and no pre-divider field is written. The default 1574.5
            // * 4 / 25 gives 251.92.
            if (LO[2].Text == "") return;
            double LO2Div = double.Parse(LO[2].Text) * 2 * ForeDiv[Crystal.SelectedIndex] / Crystal_Value[Crystal.SelectedIndex];
            int LODiv_Temp = (int)(LO2Div + 1e-13);
            Array = NewRegCode(8, 11, LODiv_Temp, Array);                                                       //LODiv_Reset_b
            double LODiv_DeciTemp = LO2Div - LODiv_Temp;
            if (LO2Div - LODiv_Temp == 0)                                                                       //Reg1_DivRatio_Int_Reset_b
            {
                Array = NewRegCode(19, 1, 1, Array);
            }
            else
            {
                Array = NewRegCode(19, 1, 0, Array);
            }
            #endregion
            RegsList[i].Text = RegCount(Array);                                                                 //将计算致的二进制数组化为十六进制字符串

            #region
            Array = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);                                    //获得当前寄存器数据的二进制数组
            if (LO_Mode.IsChecked == true)
            {
                DenominatorOffset[2] = DenominatorOffset_Count(2, LO2Div, LODiv_Temp);                          //无频偏模式
            }
            else
            {
                DenominatorOffset[2] = 2;
            }
            int LODiv_DeciTemp_Int;
            LODiv_DeciTemp_Int = (int)(LODiv_DeciTemp * (Math.Pow(2, 20) - DenominatorOffset[2] - 1) + 0.5);
            Array = NewRegCode(0, 20, LODiv_DeciTemp_Int, Array);                                               //Reg1_DivRatio_DecimalInt_Reset_b

            #endregion
            RegsList[i + 1].Text = RegCount(Array);                                                             //将计算致的二进制数组化为十六进制字符串
            SetBackColor(i);
            SetBackColor(i + 1);
            // Reg42 receives channel 2's offset.
            Reg41_42_43Count(42, DenominatorOffset[2]);
        }

        /// <summary>
        /// Reg6-7配置统计
        /// </summary>
        private void Reg6_7_Count()
        {
            int i = 6;
            int[] Array = new int[4 * RegBytes];

            #region
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                                        //获得当前寄存器数据的二进制数组
            // Uses the same layout as Reg4 and Reg5, for LO3; the default 1227 * 4 / 25 gives
            // 196.32.
            if (LO[3].Text == "") return;
            double LO3Div = double.Parse(LO[3].Text) * 2 * ForeDiv[Crystal.SelectedIndex] / Crystal_Value[Crystal.SelectedIndex];
            int LODiv_Temp = (int)(LO3Div + 1e-13);
            Array = NewRegCode(8, 11, LODiv_Temp, Array);                                                       //LODiv_Reset_b
            double LODiv_DeciTemp = LO3Div - LODiv_Temp;
            if (LO3Div - LODiv_Temp == 0)                                                                       //Reg1_DivRatio_Int_Reset_b
            {
                Array = NewRegCode(19, 1, 1, Array);
            }
            else
            {
                Array = NewRegCode(19, 1, 0, Array);
            }
            #endregion
            RegsList[i].Text = RegCount(Array);                                                                 //将计算致的二进制数组化为十六进制字符串

            #region
            Array = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);                                    //获得当前寄存器数据的二进制数组
            if (LO_Mode.IsChecked == true)
            {
                DenominatorOffset[3] = DenominatorOffset_Count(3, LO3Div, LODiv_Temp);                          //无频偏模式
            }
            else
            {
                DenominatorOffset[3] = 2;
            }
            int LODiv_DeciTemp_Int;
            LODiv_DeciTemp_Int = (int)(LODiv_DeciTemp * (Math.Pow(2, 20) - DenominatorOffset[3] - 1) + 0.5);
            Array = NewRegCode(0, 20, LODiv_DeciTemp_Int, Array);                                               //Reg1_DivRatio_DecimalInt_Reset_b

            #endregion
            RegsList[i + 1].Text = RegCount(Array);                                                             //将计算致的二进制数组化为十六进制字符串
            SetBackColor(i);
            SetBackColor(i + 1);
            // Reg43 receives channel 3's offset.
            Reg41_42_43Count(43, DenominatorOffset[3]);
        }

        /// <summary>
        /// Reg8配置统计
        /// </summary>
        private void Reg8_Count()
        {
            int i = 8;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                    //获得当前寄存器数据的二进制数组
            int temp;
            // The digital switch writes 3 or 0 into each channel's 2-bit mode field at bits 18, 13
            // and 8.
            if (DigOutputSwitch.IsChecked == true)
            {
                temp = 3;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(18, 2, temp, Array);                 //CH3_Mode_b
            Array = NewRegCode(13, 2, temp, Array);                 //CH2_Mode_b
            Array = NewRegCode(8, 2, temp, Array);                  //CH1_Mode_b
            // The analog switch likewise writes 3 or 0 at bits 16, 11 and 6, and the differential
            // or single-ended choice takes one bit per channel at 15, 10 and 5.
            if (AngOutputSwitch.IsChecked == true)                  //AngPortPower_b
            {
                temp = 3;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(16, 2, temp, Array);                 //CH3_Mode_Ctrl_Reset_bhuo
            Array = NewRegCode(11, 2, temp, Array);                 //CH2_Mode_Ctrl_Reset_bhuo
            Array = NewRegCode(6, 2, temp, Array);                  //CH1_Mode_Ctrl_Reset_bhuo            
            Array = NewRegCode(15, 1, D2S_Output.SelectedIndex, Array); //CH3_Type_b
            Array = NewRegCode(10, 1, D2S_Output.SelectedIndex, Array); //CH2_Type_b
            Array = NewRegCode(5, 1, D2S_Output.SelectedIndex, Array);  //CH1_Type_b
            // Bits 3 and 4: the 4-bit list gives 0, 1 or 2, and the 2-bit list, which lacks the
            // first entry, writes index 0 as 1 and index 1 as 2.
            if (Bit_Output.SelectedIndex == 0)                          //BitMode_b
            {
                Array = NewRegCode(3, 2, Code_Output.SelectedIndex + 1, Array);
            }
            else
            {
                Array = NewRegCode(3, 2, Code_Output.SelectedIndex, Array);
            }
            Array = NewRegCode(1, 2, Dig_Drive.SelectedIndex, Array);   //DigPortCurrent_Reset
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }

        /// <summary>
        /// Reg9配置统计
        /// </summary>
        private void Reg9_Count()
        {
            int i = 9;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                                       //获得当前寄存器数据的二进制数组
            // ReferenceA index goes to bit 19, ReferenceB as its shown value (1 to 7) into 3 bits,
            // FeedbackA as its shown value (2 to 31) into 5 bits, and FeedbackB and Output as raw
            // indices. The defaults write 0, 5, 10, 1 and 3.
            Array = NewRegCode(19, 1, DIV_ReferenceA.SelectedIndex, Array);                                    //RefADiv_b
            Array = NewRegCode(16, 3, DIV_ReferenceB.SelectedIndex + 1, Array);                                //RefBDiv_b
            Array = NewRegCode(11, 5, DIV_FeedbackA.SelectedIndex + 2, Array);                                 //FBADiv_b
            Array = NewRegCode(10, 1, DIV_FeedbackB.SelectedIndex, Array);                                     //FBBDiv_b
            Array = NewRegCode(8, 2, DIV_Output.SelectedIndex, Array);                                         //OutDiv_b
            RegsList[i].Text = RegCount(Array);                                                                //将计算致的二进制数组化为十六进制字符串
            SetBackColor(i);
        }

        /// <summary>
        /// Reg10-12配置统计
        /// </summary>
        /// <param name="index">通道ch1至ch3</param>
        /// <param name="SerialNum">对应Reg10至Reg12</param>
        private void Reg10_11_12_Count(int index, int SerialNum)
        {
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int temp;
            // Channel 1's register carries an extra IFA automatic bit at 17, so its automatic,
            // PGA, IFA and OBUF fields sit one bit lower than those of channels 2 and 3.
            if (index == 1)//CH1
            {
                Array = NewRegCode(18, 2, LNA[index].SelectedIndex, Array);                     //LNAGain_Src1_b                
                if (IFA_Switch.IsChecked == true)                                               //IFA_AGC_Src1_b
                {
                    temp = 1;
                }
                else
                {
                    temp = 0;
                }
                Array = NewRegCode(17, 1, temp, Array);
                if (PGA_Switch.IsChecked == true)                                               //ChanAGC_Src1_b
                {
                    temp = 1;
                }
                else
                {
                    temp = 0;
                }
                Array = NewRegCode(16, 1, temp, Array);
                // The PGA index is written at two 6-bit positions; in automatic mode the list
                // holds a single entry, so 0 is written.
                Array = NewRegCode(10, 6, PGA[index].SelectedIndex, Array);                     //PGA1_Gain_Src1_b
                Array = NewRegCode(4, 6, PGA[index].SelectedIndex, Array);                      //PGA1_Gain_Reset_b
                // IFA indices 0, 1 and 2 are written as 0, 1 and 3, so field value 2 is never
                // produced.
                if (IFA[index].SelectedIndex == 2)                                              //IFA1_Mode_Src_b
                {
                    Array = NewRegCode(2, 2, IFA[index].SelectedIndex + 1, Array);
                }
                else
                {
                    Array = NewRegCode(2, 2, IFA[index].SelectedIndex, Array);
                }
                Array = NewRegCode(1, 1, OBUF[index].SelectedIndex, Array);                     //Obuf1_Gain_Src_b
            }
            else
            {
                Array = NewRegCode(18, 2, LNA[index].SelectedIndex, Array);                     //LNAGain_Src1_b
                if (PGA_Switch.IsChecked == true)                                               //ChanAGC_Src1_b
                {
                    temp = 1;
                }
                else
                {
                    temp = 0;
                }
                Array = NewRegCode(17, 1, temp, Array);
                Array = NewRegCode(11, 6, PGA[index].SelectedIndex, Array);                     //PGA1_Gain_Src1_b
                Array = NewRegCode(5, 6, PGA[index].SelectedIndex, Array);                      //PGA1_Gain_Reset_b
                if (IFA[index].SelectedIndex == 2)                                              //IFA1_Mode_Src_b
                {
                    Array = NewRegCode(3, 2, IFA[index].SelectedIndex + 1, Array);
                }
                else
                {
                    Array = NewRegCode(3, 2, IFA[index].SelectedIndex, Array);
                }
                Array = NewRegCode(2, 1, OBUF[index].SelectedIndex, Array);                     //Obuf1_Gain_Src_b
            }
            RegsList[SerialNum].Text = RegCount(Array);
            SetBackColor(SerialNum);
        }

        /// <summary>
        /// Reg15-24-31配置统计
        /// </summary>
        /// <param name="index">通道ch1至ch3</param>
        /// <param name="SerialNum">对应Reg15、Reg24、Reg31</param>
        private void Reg15_24_31_Count(int index, int SerialNum)
        {
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            int temp;
            // A checked channel writes 1 into each of bits 18, 16, 15, 14 and 13; an unchecked one
            // writes 0.
            if (CH_Switch[index].IsChecked == true)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(18, 1, temp, Array);          //ClockDetect_Pwrdn_b
            Array = NewRegCode(16, 1, temp, Array);          //DetectPwrdn_b
            Array = NewRegCode(15, 1, temp, Array);          //CP_Pwrdn_b
            Array = NewRegCode(14, 1, temp, Array);          //VCO_Pwrdn_b
            Array = NewRegCode(13, 1, temp, Array);          //RefClock_Pwrdn_b
            RegsList[SerialNum].Text = RegCount(Array);
            SetBackColor(SerialNum);
        }
        /// <summary>
        /// Reg21-29-36配置统计
        /// </summary>
        /// <param name="SerialNum">对应通道，21-29-36</param>
        private void Reg21_29_36_Count(int SerialNum)
        {
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            // (SerialNum - 14) / 7 maps 21, 29 and 36 to channels 1, 2 and 3 by integer division
            // (7 / 7, 15 / 7, 22 / 7).
            Array = NewRegCode(6, 1, LoopFilter[(SerialNum - 14) / 7].SelectedIndex, Array);        //LoopFilter1Switch_b
            RegsList[SerialNum].Text = RegCount(Array);
            SetBackColor(SerialNum);
        }
        /// <summary>
        /// Reg23配置统计
        /// </summary>
        private void Reg23_Count()
        {
            int i = 23;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);                                     //获得当前寄存器数据的二进制数组
            // The Bit_Output index, 0 for 2-bit and 1 for 4-bit, goes to bits 12, 7 and 2.
            Array = NewRegCode(12, 1, Bit_Output.SelectedIndex, Array);                                 //Bit_Mode_CH1
            Array = NewRegCode(7, 1, Bit_Output.SelectedIndex, Array);                                 //Bit_Mode_CH2
            Array = NewRegCode(2, 1, Bit_Output.SelectedIndex, Array);                                  //Bit_Mode_CH3
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }

        /// <summary>
        /// Reg38配置统计
        /// </summary>
        private void Reg38_Count()
        {
            int i = 38;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            Array = NewRegCode(15, 1, SamClockMode.SelectedIndex, Array);                               //BundSelOut_b
            // The phase frequency is read back from its display text, so SamClock_Call must have
            // run first. At 3 MHz or less, bits 4-5 get 3 and bit 1 gets 0; otherwise both fields
            // get 1, which is what the 5 MHz default takes.
            if (double.Parse(PhaseFreq.Text.Replace("MHz", "")) <= 3)
            {
                Array = NewRegCode(4, 2, 3, Array);                                                     //BundSelOut_Reset_b
                Array = NewRegCode(1, 1, 0, Array);                                                     //MultiRate_Mode_b
            }
            else
            {
                Array = NewRegCode(4, 2, 1, Array);                                                     //BundSelOut_Reset_b
                Array = NewRegCode(1, 1, 1, Array);                                                     //MultiRate_Mode_b
            }
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }

        /// <summary>
        /// Reg39配置统计
        /// </summary>
        private void Reg39_Count()
        {
            int i = 39;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // The drive index 0 to 7 goes into bits 13 to 15.
            Array = NewRegCode(13, 3, SamClockDrive.SelectedIndex, Array);                              //BundDrive_Src_b
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }

        /// <summary>
        /// Reg40配置统计
        /// </summary>
        private void Reg40_Count()
        {
            int i = 40;
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            int temp;
            // Bit 16 follows D2S_Output.IsEnabled, which the analog switch handler sets; bit 15
            // follows the output-mode switch and bit 14 the frequency switch.
            if (D2S_Output.IsEnabled == true)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(16, 1, temp, Array);                 //AngDriveMode_Reset_bhuo
            if (OutputModeSwitch.IsChecked == true)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(15, 1, temp, Array);                 //OutModeConfigPin_Src_b
            if (FreqSwitch.IsChecked == true)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            Array = NewRegCode(14, 1, temp, Array);                 //PhaseFreqAllTestMode_b
            RegsList[i].Text = RegCount(Array);
            SetBackColor(i);
        }
        /// <summary>
        /// Reg41.42.43配置统计
        /// </summary>
        /// <param name="SerialNum"></param>
        /// <param name="Offset"></param>
        private void Reg41_42_43Count(int SerialNum, int Offset)
        {
            int[] Array = new int[4 * RegBytes];
            Array = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);
            // The 20-bit field gets 1048575 (2^20 - 1) minus the channel's offset: offset 2 gives
            // 1048573, printed FFFFD, and offset 0 gives FFFFF.
            Array = NewRegCode(0, 20, 1048575 - Offset, Array);                   //LODiv_DecimalInt_Ctrl_b             
            RegsList[SerialNum].Text = RegCount(Array);
            SetBackColor(SerialNum);
        }
        /// <summary>
        /// SPI列表数据保存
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
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                // Writes every register followed by a tab on one line, the same six-character
                // stride that RegsList_Load and Load_SPIList_Click read back.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    AStreamWriter.Write(RegsList[i].Text + "\t");
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        /// <summary>
        /// C改制数据保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // One line per register: the address as two hex digits, then the five digits
                    // split 1 + 2 + 2, with the single digit given a leading 0. Reg41 holding
                    // FFFFD becomes 0x29,0x0F,0xFF,0xFD,.
                    AStreamWriter.Write("0x" + i.ToString("X2") + ",");
                    AStreamWriter.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    AStreamWriter.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    AStreamWriter.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        /// <summary>
        /// 老芯片格式数据保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // One line per register: the name Reg plus its decimal number, a tab, then the
                    // hex text.
                    AStreamWriter.Write("Reg" + i + "\t");
                    AStreamWriter.WriteLine(RegsList[i].Text);
                }

                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        /// <summary>
        /// 数据保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the format chooser without blocking and routes its four confirm events to the
            // writers below; formats 1 and 2 write the same layouts as Save_SPIList_Click and
            // Save_CList_Click.
            RegsListSave_5Bytes RegsListSave = new RegsListSave_5Bytes();
            RegsListSave.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            RegsListSave.Show();
            RegsListSave.Topmost = true;
            RegsListSave.formatConfirm1 += new RegsListSave_5Bytes.listDelegate(Save_List_Format1);
            RegsListSave.formatConfirm2 += new RegsListSave_5Bytes.listDelegate(Save_List_Format2);
            RegsListSave.formatConfirm3 += new RegsListSave_5Bytes.listDelegate(Save_List_Format3);
            RegsListSave.formatConfirm4 += new RegsListSave_5Bytes.listDelegate(Save_List_Format4);
        }
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    AStreamWriter.Write(RegsList[i].Text + "\t");
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    AStreamWriter.Write("0x" + i.ToString("X2") + ",");
                    AStreamWriter.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    AStreamWriter.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    AStreamWriter.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes each register as 0x, five digits and a comma-space, with a newline
                    // after every tenth, so 44 registers take four full lines and a fifth of four
                    // entries.
                    AStreamWriter.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        AStreamWriter.Write("\n");
                    }
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "文本文件|*.txt";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter AStreamWriter = new StreamWriter(AFileStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Joins the two-digit address and the value in one literal, so Reg41 holding
                    // FFFFD becomes 0x29FFFFD.
                    AStreamWriter.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        AStreamWriter.Write("\n");
                    }
                }
                AStreamWriter.Flush();
                AStreamWriter.Close();
                AFileStream.Close();
            }
        }
        /// <summary>
        /// Config文件载入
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
                FileStream AFileStream = File.Open(dlg.FileName, FileMode.Open, FileAccess.Read);
                StreamReader AStreamReader = new StreamReader(AFileStream);
                // Reads the whole file and expects the same stride as the defaults file: five hex
                // digits followed by a separator.
                string str = AStreamReader.ReadToEnd();
                try
                {
                    string str0 = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = str.Substring(i * (RegBytes + 1), RegBytes);
                        // Each separator is compared with str0. On a mismatch, or on any exception
                        // such as a file too short for 44 entries, the defaults file is reloaded
                        // over the registers already taken from this file, and a message is shown.
                        // The controls are not updated from the loaded text.
                        if (string.Compare(str.Substring((i * (RegBytes + 1) + RegBytes), 1), str0) != 0)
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
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }
                AStreamReader.Close();
                AFileStream.Close();
            }
        }
        /// <summary>
        /// 保存Ini配置文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Ini文件|*.ini";
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                string Path = dlg.FileName;
                // The version key lets Load_INI reject files written by another version. The
                // check-box states are cast to bool, which throws if a state is null. LO_Mode is
                // stored under the key 通道开关4.
                INI.WriteIni(ChipName, "Version", MainWindow.Version, Path);
                INI.WriteIni("通用调节", "输出模式Testmode", bool2int((bool)OutputModeSwitch.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "模拟输出开关", bool2int((bool)AngOutputSwitch.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "数字输出开关", bool2int((bool)DigOutputSwitch.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "模拟输出模式", D2S_Output.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "数字输出bit", Bit_Output.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "数字输出码型", Code_Output.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "数字输出驱动", Dig_Drive.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "环路滤波Ttestmode", bool2int((bool)LoopFilterSwitch.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "环路滤波器选择1", LoopFilter1.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "环路滤波器选择2", LoopFilter2.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "环路滤波器选择3", LoopFilter3.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "频率调节Testmode", bool2int((bool)FreqSwitch.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "参考时钟选择", Crystal.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "通道带宽1", BandWidth1.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "通道带宽2", BandWidth2.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "通道带宽3", BandWidth3.SelectedIndex.ToString(), Path);
                INI.WriteIni("通用调节", "通道开关1", bool2int((bool)CH_Switch1.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "通道开关2", bool2int((bool)CH_Switch2.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "通道开关3", bool2int((bool)CH_Switch3.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "通道开关4", bool2int((bool)LO_Mode.IsChecked).ToString(), Path);
                INI.WriteIni("通用调节", "通道本振1", LO1.Text, Path);
                INI.WriteIni("通用调节", "通道本振2", LO2.Text, Path);
                INI.WriteIni("通用调节", "通道本振3", LO3.Text, Path);
                INI.WriteIni("采样钟", "参考分频比A", DIV_ReferenceA.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "参考分频比B", DIV_ReferenceB.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "反馈分频比A", DIV_FeedbackA.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "反馈分频比B", DIV_FeedbackB.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "输出分频比", DIV_Output.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "采样钟模式", SamClockMode.SelectedIndex.ToString(), Path);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDrive.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "IFA自动开关", bool2int((bool)IFA_Switch.IsChecked).ToString(), Path);
                INI.WriteIni("增益调节", "PGA自动开关", bool2int((bool)PGA_Switch.IsChecked).ToString(), Path);
                INI.WriteIni("增益调节", "LNA增益1", LNA1.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "LNA增益2", LNA2.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "LNA增益3", LNA3.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "IFA增益1", IFA1.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "IFA增益2", IFA2.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "IFA增益3", IFA3.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "PGA增益1", PGA1.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "PGA增益2", PGA2.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "PGA增益3", PGA3.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "OBUF增益1", OBUF1.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "OBUF增益2", OBUF2.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "OBUF增益3", OBUF3.SelectedIndex.ToString(), Path);
                INI.WriteIni("增益调节", "模拟增益1", AngGain1.Text, Path);
                INI.WriteIni("增益调节", "模拟增益2", AngGain2.Text, Path);
                INI.WriteIni("增益调节", "模拟增益3", AngGain3.Text, Path);
                INI.WriteIni("增益调节", "数字增益1", DigGain1.Text, Path);
                INI.WriteIni("增益调节", "数字增益2", DigGain2.Text, Path);
                INI.WriteIni("增益调节", "数字增益3", DigGain3.Text, Path);
                // Register texts are written last; Load_INI also applies them last, so they
                // override values recomputed by the handlers.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i, RegsList[i].Text, Path);
                }
            }
        }
        /// <summary>
        /// 载入Ini配置文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Load_INI(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Ini文件|*.ini";
            dlg.RestoreDirectory = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            if (dlg.ShowDialog() == true)
            {
                string Path = dlg.FileName;
                // A file is applied only if its version matches MainWindow.Version. Setting
                // IsChecked here raises no Click, but SelectedIndex and Text changes do run the
                // attached handlers, which recompute registers along the way.
                if (MainWindow.Version == INI.ReadIni(ChipName, "Version", Path))
                {
                    OutputModeSwitch.IsChecked = str2bool(INI.ReadIni("通用调节", "输出模式Testmode", Path));
                    AngOutputSwitch.IsChecked = str2bool(INI.ReadIni("通用调节", "模拟输出开关", Path));
                    DigOutputSwitch.IsChecked = str2bool(INI.ReadIni("通用调节", "数字输出开关", Path));
                    D2S_Output.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "模拟输出模式", Path));
                    Bit_Output.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "数字输出bit", Path));
                    Code_Output.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "数字输出码型", Path));
                    Dig_Drive.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "数字输出驱动", Path));
                    LoopFilterSwitch.IsChecked = str2bool(INI.ReadIni("通用调节", "环路滤波Ttestmode", Path));
                    LoopFilter1.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "环路滤波器选择1", Path));
                    LoopFilter2.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "环路滤波器选择2", Path));
                    LoopFilter3.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "环路滤波器选择3", Path));
                    FreqSwitch.IsChecked = str2bool(INI.ReadIni("通用调节", "频率调节Testmode", Path));
                    Crystal.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "参考时钟选择", Path));
                    BandWidth1.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "通道带宽1", Path));
                    BandWidth2.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "通道带宽2", Path));
                    BandWidth3.SelectedIndex = int.Parse(INI.ReadIni("通用调节", "通道带宽3", Path));
                    CH_Switch1.IsChecked = str2bool(INI.ReadIni("通用调节", "通道开关1", Path));
                    CH_Switch2.IsChecked = str2bool(INI.ReadIni("通用调节", "通道开关2", Path));
                    CH_Switch3.IsChecked = str2bool(INI.ReadIni("通用调节", "通道开关3", Path));
                    LO_Mode.IsChecked = str2bool(INI.ReadIni("通用调节", "通道开关4", Path));
                    LO1.Text = INI.ReadIni("通用调节", "通道本振1", Path);
                    LO2.Text = INI.ReadIni("通用调节", "通道本振2", Path);
                    LO3.Text = INI.ReadIni("通用调节", "通道本振3", Path);
                    DIV_ReferenceA.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "参考分频比A", Path));
                    DIV_ReferenceB.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "参考分频比B", Path));
                    DIV_FeedbackA.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "反馈分频比A", Path));
                    DIV_FeedbackB.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "反馈分频比B", Path));
                    DIV_Output.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "输出分频比", Path));
                    SamClockMode.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟模式", Path));
                    SamClockDrive.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", Path));
                    IFA_Switch.IsChecked = str2bool(INI.ReadIni("增益调节", "IFA自动开关", Path));
                    PGA_Switch.IsChecked = str2bool(INI.ReadIni("增益调节", "PGA自动开关", Path));
                    // In manual mode the PGA lists need 48 entries before indices up to 47 can be
                    // assigned, so they are rebuilt first.
                    if (PGA_Switch.IsChecked == false) PGA_Reset();
                    LNA1.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "LNA增益1", Path));
                    LNA2.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "LNA增益2", Path));
                    LNA3.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "LNA增益3", Path));
                    IFA1.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "IFA增益1", Path));
                    IFA2.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "IFA增益2", Path));
                    IFA3.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "IFA增益3", Path));
                    PGA1.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "PGA增益1", Path));
                    PGA2.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "PGA增益2", Path));
                    PGA3.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "PGA增益3", Path));
                    OBUF1.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "OBUF增益1", Path));
                    OBUF2.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "OBUF增益2", Path));
                    OBUF3.SelectedIndex = int.Parse(INI.ReadIni("增益调节", "OBUF增益3", Path));
                    AngGain1.Text = INI.ReadIni("增益调节", "模拟增益1", Path);
                    AngGain2.Text = INI.ReadIni("增益调节", "模拟增益2", Path);
                    AngGain3.Text = INI.ReadIni("增益调节", "模拟增益3", Path);
                    DigGain1.Text = INI.ReadIni("增益调节", "数字增益1", Path);
                    DigGain2.Text = INI.ReadIni("增益调节", "数字增益2", Path);
                    DigGain3.Text = INI.ReadIni("增益调节", "数字增益3", Path);
                    // The stored register texts replace whatever the handlers above computed, so
                    // the registers match the file exactly.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i, Path);
                    }
                    CompareText();
                }
                else
                {
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }
            }
        }

        //串口开关
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the shared port: PortReset takes the selected port name before opening, both
            // calls return the new open state, and that state drives the LED pair.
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
                this.LED_Green.Visibility = Visibility.Visible;
                this.LED_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                this.LED_Red.Visibility = Visibility.Visible;
                this.LED_Green.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// REG读取芯片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);

            byte[] WriteByte = new byte[1];
            byte[] ReadByte = new byte[1];
            int ErrCount = 0;
            bool fullErr = false;

            // Needs both this window's flag and an open Port1.
            if (this.COM_Bool && MainWindow.Port1.IsOpen)
            {
                // The outer loop runs exactly once.
                for (int m = 1; m <= 1; m++)
                {
                    string STemp;
                    string Actemp = "FF";
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        // For each register, bytes 0 to 6 are sent and each one-byte echo must
                        // equal DealBackR at the same position; bytes 7 to 9 are sent and their
                        // replies are assembled into the register text.
                        for (int i = 0; i < 10; i++)
                        {
                            if (i < 7)                                              //地址确定并送发
                            {
                                // Index 3 is sent as 06 and index 5 as the register number in hex,
                                // so register 41 goes out as 29.
                                if (DealRead[i] == "XX")
                                {
                                    switch (i)
                                    {
                                        case 3:
                                            Actemp = "06";
                                            break;
                                        case 5:
                                            Actemp = j.ToString("X2");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    Actemp = DealRead[i];
                                }
                                WriteByte[0] = Convert.ToByte(Actemp, 16);
                                MainWindow.Port1.Write(WriteByte, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(ReadByte, 0, 1);
                                }
                                catch
                                {
                                    // A failed read stores 0xE0, which matches no entry of
                                    // DealBackR, so it counts as an error.
                                    ReadByte[0] = 0xE0;
                                }
                                STemp = MainWindow.ToHexString(ReadByte);
                                if (STemp != DealBackR[i])
                                {
                                    // A mismatch counts an error, steps j back and leaves the byte
                                    // loop, so the same register restarts from byte 0 on the next
                                    // pass; once errors exceed 100, fullErr ends the register
                                    // loop.
                                    ErrCount++;                                  //错误计数器
                                    if (ErrCount > 100) fullErr = true;            //超过100次错误则停止通信
                                    j--;
                                    break;
                                }

                            }
                            else                                                   //读写操作
                            {
                                Actemp = DealRead[i];
                                WriteByte[0] = Convert.ToByte(Actemp, 16);
                                MainWindow.Port1.Write(WriteByte, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(ReadByte, 0, 1);
                                }
                                catch
                                {
                                    ErrCount++;                                  //错误计数器
                                    if (ErrCount > 100) fullErr = true;            //超过100次错误则停止通信
                                    j--;
                                    break;
                                }
                                STemp = MainWindow.ToHexString(ReadByte);
                                // Reply 7 starts the text, reply 8 is appended, and only the
                                // second character of reply 9 is kept, giving 2 + 2 + 1 = 5 hex
                                // digits.
                                if (i == 7)
                                {
                                    RegsList[j].Text = STemp;
                                }
                                else
                                {
                                    if (i == 9)
                                    {
                                        STemp = STemp.Substring(1, 1);
                                    }
                                    RegsList[j].Text += STemp;
                                }
                            }
                        }
                        if (fullErr)
                            break;
                    }
                    // The result message depends only on the error count, so a run with up to 100
                    // retried bytes still reports success.
                    if (ErrCount <= 100)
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
        /// REG发送芯片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            byte[] WriteByte = new byte[1];
            byte[] ReadByte = new byte[1];
            int ErrCount = 0;
            bool fullErr = false;
            if (this.COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int m = 1; m <= 1; m++)
                {
                    string Actemp = "FF";
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        // Each register goes out as ten bytes, each checked against the DealBackS
                        // entry at the same position; a mismatch or failed read resends the
                        // register from byte 0, with at most 100 errors in total.
                        for (int i = 0; i < 10; i++)
                        {
                            if (DealSend[i] == "XX")
                            {
                                switch (i)
                                {
                                    // XX slots take the address at 5, digits 1-2 at 6, digits 3-4
                                    // at 7 and the fifth digit alone at 8, which parses to a byte
                                    // from 0 to F. Reg41 holding FFFFD sends 29, FF, FF and 0D in
                                    // those slots.
                                    case 5: Actemp = j.ToString("X2"); break;
                                    case 6: Actemp = RegsList[j].Text.Substring(0, 2); break;
                                    case 7: Actemp = RegsList[j].Text.Substring(2, 2); break;
                                    case 8: Actemp = RegsList[j].Text.Substring(4, 1); break;
                                    default: break;
                                }
                            }
                            else
                            {
                                Actemp = DealSend[i];
                            }
                            WriteByte[0] = Convert.ToByte(Actemp, 16);
                            MainWindow.Port1.Write(WriteByte, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(ReadByte, 0, 1);
                            }
                            catch
                            {
                                ReadByte[0] = 0xE0;
                            }
                            if (MainWindow.ToHexString(ReadByte) != DealBackS[i])
                            {
                                ErrCount++;
                                if (ErrCount > 100) fullErr = true;
                                j--;
                                break;
                            }
                        }
                        if (fullErr)
                            break;
                    }
                    if (ErrCount <= 100)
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
        /// 设置背景
        /// </summary>
        /// <param name="SerialNum"></param>
        private void SetBackColor(int SerialNum)
        {
        }

        /// <summary>
        /// 比较寄存器列表和默认值列表文本背景颜色
        /// </summary>
        private void CompareText()
        {
            // Marks in blue each register whose text differs from the default loaded at start; a
            // register that is changed and then changed back turns white again.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                {
                    RegsList[i].Background = System.Windows.Media.Brushes.DodgerBlue;
                }
                else
                {
                    RegsList[i].Background = System.Windows.Media.Brushes.White;
                }
            }
        }

        /// <summary>
        /// 无频偏模式DenominatorOffset计算
        /// </summary>
        /// <param name="index">通道</param>
        /// <param name="FDR">FDR</param>
        /// <param name="FDR_int">FDR整数部分</param>
        private int DenominatorOffset_Count(int index, double FDR, int FDR_int)
        {
            // Finds the smallest offset, counting up from 0, for which fraction * (1048575 -
            // offset) rounds to a whole number at five decimals. The result is stored in
            // DenominatorOffset[index] and also returned.
            double FDR_Temp = 0;
            DenominatorOffset[index] = 0;
            while (true)
            {
                FDR_Temp = (FDR - FDR_int) * (1048575 - DenominatorOffset[index]) % 1;
                // Adding 1e-6 and rounding to five decimals absorbs floating error. A remainder
                // just under 1 becomes 1.00000 and prints as 1, which is why 1 is accepted besides
                // 0. For a fraction of 0.16, 0.16 * 1048575 is exactly 167772, so offset 0 is
                // returned even if the product lands just below that integer.
                FDR_Temp = double.Parse((FDR_Temp + 1e-6).ToString("0.00000"));
                if (FDR_Temp.ToString() == "0" || FDR_Temp.ToString() == "1")
                {
                    break;
                }
                DenominatorOffset[index]++;
            }
            return DenominatorOffset[index];
        }
        /// <summary>
        /// 是否启动无频偏模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Mode_Click(object sender, RoutedEventArgs e)
        {
            // All three LO register pairs, and their companion registers, depend on the mode, so
            // each is recomputed.
            Reg2_3_Count();
            Reg4_5_Count();
            Reg6_7_Count();
            CompareText();
        }

        private void DigDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg8_Count();
            CompareText();
        }

        //转换器
        private int bool2int(bool Bool)
        {
            if (Bool)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Only the exact text "1" counts as true; any other text is false.
        /// </summary>
        private bool str2bool(string str)
        {
            if (str == "1")
            {
                return true;
            }
            return false;
        }
    }
}
