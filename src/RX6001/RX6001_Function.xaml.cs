/*
 * Drives a WPF window that turns receive, transmit and BD channel settings for an RX6001B or
 * RX6003 chip, picked by the static ChipSerial, into 64 registers of 20 bits each, and exchanges
 * those registers with the chip over a serial port. The registers are shown as five-digit hex text
 * boxes, and those boxes are the shared state. The constructor builds the register grid and fills
 * it from a fixed-width text file. It then fills the controls with defaults, attaches handlers and
 * recomputes every derived register once. After that, each control change calls one or more
 * RegN_Count methods; each one reads its register's current hex text, rewrites only the bit fields
 * it owns and writes the hex back. Read_Regs_Click and Send_Regs_Click walk all registers one byte
 * at a time against fixed framing tables, and the save and load handlers move the same text to and
 * from files.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace norvatec
{
    /// <summary>
    /// RX6001_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX6001_Function : Window
    {
        /// <summary>
        /// The Definition and value Of Variable 
        /// </summary>

        //Common
        private static int NumOfRegs = 64;
        /// <summary>
        /// Each register is shown as RegBytes hex digits, so RegBytes * 4 = 20 is the length of
        /// every bit array built below, and file records are RegBytes + 1 characters: five digits
        /// plus one separator.
        /// </summary>
        private static int RegBytes = 5;
        /// <summary>
        /// True while this window holds the shared serial port open; Window_Closed and
        /// COM_Switch_Click read it to decide whether to close the port.
        /// </summary>
        private bool COM_Bool;
        /// <summary>
        /// Indexed by register number. The boxes are created in RegsList_Layout and hold the hex
        /// text that every Reg*_Count method reads and rewrites, so nothing here may be touched
        /// before the layout runs.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        /// <summary>
        /// Registers stacked per column in the grid; 64 registers at 13 per column give five
        /// columns, the last holding 12.
        /// </summary>
        private static int ListRow = 13;
        /// <summary>
        /// Default register file, read at start-up and again whenever Load_SPIList_Click rejects a
        /// chosen file.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX6001_RegsList.txt";
        /// <summary>
        /// Cleared by the chip-select handlers so that Window_Closed leaves the owner window
        /// hidden.
        /// </summary>
        private bool OwnerShow = true;
            
        //For COM
        private static string[] DealSend = new string[] { "AA", "02", "01", "06", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Byte each of the ten DealSend steps must get back, compared as two-character hex text;
        /// "XX" entries in DealSend mark steps whose byte is filled in per register by
        /// Send_Regs_Click.
        /// </summary>
        private static string[] DealBackS = new string[] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Read framing: steps 3 and 5 are filled in by Read_Regs_Click, and steps 7 to 9 are the
        /// ones whose replies carry register data.
        /// </summary>
        private static string[] DealRead = new string[] { "AA", "01", "01", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Only entries 0 to 6 are compared; the "XX" entries line up with the data steps, whose
        /// replies are stored rather than checked.
        /// </summary>
        private static string[] DealBackR = new string[] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        //For Calculations
        private static double[] Crystal_Value = new double[] { 10, 16.32, 16.368, 19.2, 20, 25,26};
        /// <summary>
        /// Default LO values in MHz, matching the 2200 and 2010 limits in the LO handlers; they are
        /// also restored when an entry is too large or cannot be parsed.
        /// </summary>
        private double RX_Default_LO = 2185.0012;
        private double TX_Default_LO = 1995.0012;
        /// <summary>
        /// Bandwidth labels. Reg2 stores the selected index + 1, and only the first five are
        /// offered when ChipSerial is not 0.
        /// </summary>
        private static string[] BW_Value = new string[] { "21.6 kHz", "43.2 kHz", "108 kHz", "216 kHz", "324 kHz", "3.5 MHz" };
        /// <summary>
        /// The two BD LO choices; Reg2 records which one is selected and Reg62_63_Count derives its
        /// divider words from the chosen value.
        /// </summary>
        private double[] BD_LO_Value = new double[] { 1557.006, 1571.328 };

     //Initializition
        public static int ChipSerial { get; set; }

        /// <summary>
        /// Order matters: RegsList_Layout creates the boxes that RegsList_Load fills, and
        /// Default_Load reads and rewrites those values, so none of the three calls can move ahead
        /// of the one before it.
        /// </summary>
        public RX6001_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);
            Default_Load();
        }

        //接口事件捕获
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// Raised with the click arguments only when something has subscribed.
        /// </summary>
        public event myDelegate support_Click;
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)
            {
                // MainWindow's static support contact fields are filled just before the event is
                // raised so the subscriber can read them.
                MainWindow.Support_Address = "示例省示例市示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@chipvendor.example";
                support_Click(sender, e);
            }
        }

        /// <summary>
        /// Dispatches on ChipSerial: 0 goes to RX6001B_Select_Click and any other value to
        /// RX6003_Select_Click. Both raise their event and then close this window without showing
        /// the owner.
        /// </summary>
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX6001_Function.ChipSerial == 0)
            {
                RX6001B_Select_Click(sender, e);
            }
            else
            {
                RX6003_Select_Click(sender, e);
            }
        }

        public event myDelegate RX6001B_select_click;
        private void RX6001B_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX6001B_select_click != null)
            {
                RX6001B_select_click(sender, e);
            }
            // Cleared before closing so Window_Closed does not make the owner window visible
            // again.
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        public event myDelegate RX6003_select_click;
        private void RX6003_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX6003_select_click != null)
            {
                RX6003_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        /// <summary>
        /// Closes the serial port only if this window opened it. It then shows the owner again
        /// unless a chip-select handler cleared OwnerShow, and closes the window.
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

        //Others Operation

        //窗体显示默认设定
        private void Default_Load()
        {
            // Every control gets its choices and default selection here, before EventsAdd attaches
            // the handlers, so the many SelectedIndex assignments do not each trigger a register
            // recalculation; RegsCount derives all registers once at the end.
            Digital.Content = "Digital<3:0>";
            if (ChipSerial == 0)
            {
                TypeOfTrip.Content = "RX6001B";
            }
            else
            {
                TypeOfTrip.Content = "RX6003";
            }
            

            COM_ComboBox.Items.Clear();
            string[] ArrayPortName = SerialPort.GetPortNames();
            for (int i = 0; i < ArrayPortName.Length; i++)
            {
                COM_ComboBox.Items.Add(ArrayPortName[i]);
            }
            // The first port is selected inside a try, so a failure ends in the "no serial device
            // detected" message instead of an exception.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            RX_Switch.IsChecked = true;
            TX_Switch.IsChecked = true;
            BD_Switch.IsChecked = false;
            RX_BW.Items.Clear();
            TX_BW.Items.Clear();
            BD_BW.Items.Clear();
            int count;
            // ChipSerial 0 offers all six bandwidths, including the index 5 choice that changes
            // the RX LO formula in Reg3_4_Count; any other value offers five.
            if(ChipSerial==0)
            {
                count = 6;
            }
            else
            {
                count = 5;
            }
            
            for (int i = 0; i < count; i++)
            {
                RX_BW.Items.Add(BW_Value[i]);
                TX_BW.Items.Add(BW_Value[i]);
            }
           BD_BW.Items.Add("4.092MHz");
            RX_BW.SelectedIndex = 0;
            TX_BW.SelectedIndex = 0;
            BD_BW.SelectedIndex = 0;
            RX_LO.Text = RX_Default_LO.ToString();
            TX_LO.Text = TX_Default_LO.ToString();
            BD_LO.Items.Clear();
            BD_LO.Items.Add(BD_LO_Value[0].ToString());
            BD_LO.Items.Add(BD_LO_Value[1].ToString());
            BD_LO.SelectedIndex = 0;
            RX_Crystal.Items.Clear();
            TX_Crystal.Items.Clear();
            // Seven crystal choices for both channels; index 3 is 19.2 MHz, the default used in
            // the worked examples below.
            for (int i = 0; i < 7; i++)
            {
                RX_Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
                TX_Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
            }
            RX_Crystal.SelectedIndex = 3;
            TX_Crystal.SelectedIndex = 3;
            BD_Crystal.Items.Clear();
            BD_Crystal.Items.Add("16.368MHz");
            BD_Crystal.SelectedIndex = 0;
            RX_LNA_Gain.Items.Clear();
            // LNA choices run from 21 to 45 dB in 6 dB steps (i * 6 + 21). The default index 4 is
            // 45 dB, and Reg7 stores the index, not the dB value.
            for (int i = 0; i < 5; i++)
            {
                RX_LNA_Gain.Items.Add((i * 6 + 21).ToString() + " dB");
            }
            RX_LNA_Gain.SelectedIndex = 4;
            RX_AGC.IsChecked = false;
            RX_PGA_Gain.Items.Clear();
            // PGA choices run from 0 to 63 dB in 1 dB steps, so the index equals the dB value and
            // fits Reg7's six-bit field.
            for (int i = 0; i < 64; i++)
            {
                RX_PGA_Gain.Items.Add(i.ToString() + " dB");
            }
            RX_PGA_Gain.SelectedIndex = 45;
            TX_PPA_Gain.Items.Clear();
            // PPA choices run from -24 to 0 dB in 6 dB steps; the default index 4 is 0 dB, and
            // Reg8 stores index + 3.
            for (int i = 0; i < 5; i++)
            {
                TX_PPA_Gain.Items.Add((-24 + 6 * i).ToString() + " dB");
            }
            TX_PPA_Gain.SelectedIndex = 4;
            TX_PGA_Gain.Items.Clear();
            // TX PGA labels are (i - 3) * 0.4, covering -1.2 to 11.2 dB over 32 entries; the
            // default index 24 is 8.4 dB.
            for (int i = 0; i < 32; i++)
            {
                TX_PGA_Gain.Items.Add(((i - 3) * 0.4).ToString() + " dB");
            }
            TX_PGA_Gain.SelectedIndex = 24;
            TX_Dig_I.Items.Clear();
            TX_Dig_Q.Items.Clear();
            // Digital gain labels are (i - 63) * 0.1, covering -6.3 to 0 dB; index 63 is 0 dB and
            // is the largest value Reg8's six-bit fields hold.
            for (int i = 0; i < 64; i++)
            {
                TX_Dig_I.Items.Add(((i - 63) * 0.1).ToString() + " dB");
                TX_Dig_Q.Items.Add(((i - 63) * 0.1).ToString() + " dB");
            }
            TX_Dig_I.SelectedIndex = 63;
            TX_Dig_Q.SelectedIndex = 63;
            BD_LNA_Gain.Items.Clear();
            // Index 0 is 0 dB and indexes 1 to 3 are (i + 1) * 4 = 8, 12 and 16 dB, the same rule
            // BD_Gain_Show applies.
            BD_LNA_Gain.Items.Add("0 dB");
            for (int i = 1; i < 4; i++)
            {
                BD_LNA_Gain.Items.Add(((i + 1) * 4).ToString() + " dB");
            }
            BD_LNA_Gain.SelectedIndex = 3;
            BD_AGC.IsChecked = true;
            BD_PGA_Gain.Items.Clear();
            // BD AGC starts on, so the PGA list holds a single automatic entry until BD_AGC_Mode
            // rebuilds it.
            BD_PGA_Gain.Items.Add("自动调节");
            BD_PGA_Gain.SelectedIndex = 0;
            RX_Ang.IsChecked = false;
            RX_IQ_Mode.Items.Clear();
            RX_IQ_Mode.Items.Add("IQ不交换");
            RX_IQ_Mode.Items.Add("IQ交换");
            RX_IQ_Mode.SelectedIndex = 0;
            RX_GEDG.Items.Clear();
            RX_GEDG.Items.Add("上升沿");
            RX_GEDG.Items.Add("下降沿");
            RX_GEDG.SelectedIndex = 0;
            RX_Code.Items.Clear();
            RX_Code.Items.Add("补码");
            RX_Code.Items.Add("偏移码");
            RX_Code.SelectedIndex = 0;
            TX_IQ_Mode.Items.Clear();
            TX_IQ_Mode.Items.Add("IQ不交换");
            TX_IQ_Mode.Items.Add("IQ交换");
            TX_IQ_Mode.SelectedIndex = 0;
            TX_GEDG.Items.Clear();
            TX_GEDG.Items.Add("上升沿");
            TX_GEDG.Items.Add("下降沿");
            // TX_GEDG defaults to index 1; Reg1_Count stores 1 - index, so this default writes 0
            // into bit 14.
            TX_GEDG.SelectedIndex = 1;
            LoopFilter.Items.Clear();
            LoopFilter.Items.Add("外部");
            LoopFilter.Items.Add("内部");
            LoopFilter.SelectedIndex = 1;
            RX_EN.Items.Clear();
            RX_EN.Items.Add("高电平模式");
            RX_EN.Items.Add("脉冲模式");
            RX_EN.SelectedIndex = 0;
            TX_EN.Items.Clear();
            TX_EN.Items.Add("高电平模式");
            TX_EN.Items.Add("脉冲模式");
            TX_EN.SelectedIndex = 1;
            Delay_Start.Text = "0";
            Delay_End.Text = "0";
            // The KGR elements and the RX/TX enable-mode boxes are visible only for ChipSerial 0;
            // for other chips they stay hidden, but Reg1_Count still writes their indexes.
            if (ChipSerial == 0)
            {
                KGR1.Visibility = Visibility.Visible;
                KGR2.Visibility = Visibility.Visible;
                KGR3.Visibility = Visibility.Visible;
                KGR4.Visibility = Visibility.Visible;
                KGR5.Visibility = Visibility.Visible;
                KGR6.Visibility = Visibility.Visible;
                RX_EN.Visibility = Visibility.Visible;
                TX_EN.Visibility = Visibility.Visible;
            }
            else
            {
                KGR1.Visibility = Visibility.Hidden;
                KGR2.Visibility = Visibility.Hidden;
                KGR3.Visibility = Visibility.Hidden;
                KGR4.Visibility = Visibility.Hidden;
                KGR5.Visibility = Visibility.Hidden;
                KGR6.Visibility = Visibility.Hidden;
                RX_EN.Visibility = Visibility.Hidden;
                TX_EN.Visibility = Visibility.Hidden;
            }
            // Handlers, bindings and gain displays come after all lists are filled. With the
            // defaults, RX_Gain shows 4 * 6 + 21 + 45 = 90 dB and both TX gain boxes show 0 + 8.4
            // + 0 = 8.4 dB.
            EventsAdd();

             SetBinding();

             RX_Gain_Show();
             TX_Gain_Show();
             BD_Gain_Show();

           // Runs after every control holds its default, so each derived register is written once
           // from a complete set of settings.
           RegsCount();

           ToolTips();
        }
         
        private void ToolTips()
        {
            // These are only hints: the LO handlers check just the upper limits, and the delay
            // handlers enforce 0 to 2000.
            RX_LO.ToolTip = "支持本振范围2.17GHz~2.2GHz";
            TX_LO.ToolTip = "支持本振范围1.98GHz~2.01GHz";
            Delay_Start.ToolTip = "支持范围0~2000us";
            Delay_End.ToolTip = "支持范围0~2000us";
        }

        //添加各操作事件项
        private void EventsAdd()
        {
            // Several controls share one handler. RX_Code is attached to both OutputMode_Changed
            // (Reg1) and RX_Code_Changed (Reg16), so one selection change rewrites two registers.
            // The GotMouseCapture handlers select all the text so that a click replaces the whole
            // value.
            BD_Switch.Click += ChannelSwitch_Click;
            TX_Switch.Click += ChannelSwitch_Click;
            RX_Switch.Click += ChannelSwitch_Click;
            TX_BW.SelectionChanged += BW_Changed;
            RX_BW.SelectionChanged += BW_Changed;
           RX_LO.GotMouseCapture += RX_LO_Click;
            TX_LO.GotMouseCapture += TX_LO_Click;
           RX_Crystal.SelectionChanged += Crystal_Changed;
          TX_Crystal.SelectionChanged += Crystal_Changed;
            RX_LO.TextChanged += RX_LO_Changed;
            RX_LNA_Gain.SelectionChanged += RX_Gain_Events;
            RX_PGA_Gain.SelectionChanged += RX_Gain_Events;
            RX_AGC.Click += RX_AGC_Mode;
            TX_LO.TextChanged += TX_LO_Changed;
            TX_PPA_Gain.SelectionChanged += TX_Gain_Events;
            TX_PGA_Gain.SelectionChanged += TX_Gain_Events;
            TX_Dig_I.SelectionChanged += TX_Gain_Events;
            TX_Dig_Q.SelectionChanged += TX_Gain_Events;
            BD_LO.SelectionChanged += BD_LO_Changed;
            BD_AGC.Click += BD_AGC_Mode;
            BD_LNA_Gain.SelectionChanged += BD_Gain_Events;
            BD_PGA_Gain.SelectionChanged += BD_Gain_Events;
            RX_Ang.Click += RX_Ang_Click;
            RX_Code.SelectionChanged += OutputMode_Changed;
            RX_EN.SelectionChanged += OutputMode_Changed;
            RX_GEDG.SelectionChanged += OutputMode_Changed;
            RX_IQ_Mode.SelectionChanged += OutputMode_Changed;
            TX_EN.SelectionChanged += OutputMode_Changed;
            TX_GEDG.SelectionChanged += OutputMode_Changed;
            TX_IQ_Mode.SelectionChanged += OutputMode_Changed;
            LoopFilter.SelectionChanged += LoopFilter_Changed;
            RX_Code.SelectionChanged += RX_Code_Changed;
            Delay_Start.TextChanged += Delay_Start_TextChanged;
            Delay_End.TextChanged += Delay_End_TextChanged;
            Delay_Start.GotMouseCapture += Delay_Start_Click;
            Delay_End.GotMouseCapture += Delay_End_Click;
        }

        //添加和操作相关的绑定
        private void SetBinding()
        {
            // Each channel's controls take IsEnabled from that channel's switch check box, so
            // unchecking RX_Switch disables every RX setting without any code in
            // ChannelSwitch_Click.
            RX_BW.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_Crystal.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_LO.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_LNA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_PGA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_AGC.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_Gain.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });
            RX_Ang.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = RX_Switch });

            TX_BW.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_Crystal.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_LO.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_PPA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_PGA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_Dig_I.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_Dig_Q.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_Gain_I.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });
            TX_Gain_Q.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = TX_Switch });

            BD_BW.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_LO.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_Crystal.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_LNA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_PGA_Gain.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_AGC.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });
            BD_Gain.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = BD_Switch });

            // RX_Crystal's selection is bound to TX_Crystal's, keeping one crystal choice for both
            // channels; both boxes also fire Crystal_Changed.
            RX_Crystal.SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = TX_Crystal });

            // The Live boxes mirror chosen register boxes next to the controls that set them. They
            // update through the binding whenever a Reg*_Count method or a loader rewrites the
            // source text.
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg3_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });
            Reg12_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[12] });
            Reg16_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg18_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[18] });
            Reg29_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[29] });
            Reg37_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[37] });
            Reg37_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[37] });
            Reg52_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[52] });
            Reg53_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[53] });

            Reg62_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[62] });
            Reg63_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[63] });
        }

        //对寄存器部分进行布局
        private void RegsList_Layout(int row)
        {
            //Regs名
            int WRow = 0;
            // Labels and text boxes are placed in two passes with the same column wrapping: k
            // counts registers, i is the row within the current column and WRow the column.
            // Register 14 lands in column 1, row 1, so its label sits at top 1 * 35 + 20 = 55,
            // left 1 * 135 + 20 = 155, and its box below sits at top 57, left 203.
            int k = 0;
            while (k < NumOfRegs)
            {
                for (int i = 0; i < row; i++)
                {
                    if (k >= NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[k] = new Label();
                    string content = "Reg" + k;
                    RegsLabel[k].Content = content;
                    RegsLabel[k].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[k]);
                    Canvas.SetTop(RegsLabel[k], i * 35 + 20);
                    Canvas.SetLeft(RegsLabel[k], WRow * 135 + 20);
                    k++;
                }
                WRow++;
            }

            //Regs
            int Row = 0;
            int j = 0;
            while (j < NumOfRegs)
            {
                for (int i = 0; i < row; i++)
                {
                    if (j >= NumOfRegs)
                    {
                        break;
                    }
                    RegsList[j] = new TextBox();
                    RegsList[j].Width = 64;
                    RegsList[j].Height = 21;
                    RegsList[j].FontFamily = new FontFamily("Microsoft YaHei");
                    // Read-only, so register values change only through the controls, the loaders
                    // or a serial read.
                    RegsList[j].IsReadOnly = true;
                    RegsList[j].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[j].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder text that RegsList_Load replaces straight away.
                    RegsList[j].Text = j.ToString("G");
                    RegsList[j].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[j]);
                    Canvas.SetTop(RegsList[j], i * 35 + 22);
                    Canvas.SetLeft(RegsList[j], Row * 135 + 68);
                    j++;
                }
                Row++;
            }
        }

        //读取从文本中读取默认的寄存器默认值
        private void RegsList_Load(string Path)
        {
            // The file is read as fixed six-byte records, five hex characters plus one separator,
            // which is the layout Save_SPIList_Click writes. A single Read fills a 384-byte
            // buffer; record i starts at i * 6, and its separator byte is not checked.
            // OpenOrCreate creates an empty file when none exists, and any bytes not read stay
            // zero in the buffer.
            FileStream ListStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] Bytes = new byte[NumOfRegs * (RegBytes + 1)];
            ListStream.Read(Bytes, 0, Bytes.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                String Values = Encoding.UTF8.GetString(Bytes, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = Values;
            }
            ListStream.Close();
            ListStream.Dispose();
        }

        //计算被影响到的寄存器
        private void ChannelSwitch_Click(object sender, RoutedEventArgs e)
        {
            // The channel switches feed only Reg2's mode and BD fields.
            Reg2_Count();
        }

        private void BW_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Reg2 holds both bandwidth fields. Reg3_4_Count reads only RX_BW, because its index 5
            // drops the 0.24 offset from the RX LO formula.
            Reg2_Count();
            Reg3_4_Count();
        }

        private void Crystal_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Every register derived from the crystal frequency is recomputed: the RX and TX
            // dividers and Reg37's crystal-dependent field.
            Reg3_4_Count();
            Reg5_6_Count();
            Reg37_Count();
        }

        /// <summary>
        /// Marks the input as handled, which keeps it out of the text box, when the typed text
        /// contains any character other than a digit or '.'. A second '.' is not rejected here.
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        private void RX_LO_Click(object sender, RoutedEventArgs e)
        {
            RX_LO.SelectAll();
        }

        private void TX_LO_Click(object sender, RoutedEventArgs e)
        {
            TX_LO.SelectAll();
        }

        private void RX_LO_Changed(object sender, RoutedEventArgs e)
        {
            // An empty box is skipped so that clearing the text while typing does not reset it.
            if (RX_LO.Text != "")
            {
                try
                {
                    // Only the upper limit is checked. Assigning the default text inside this
                    // handler raises TextChanged again, and that nested call passes the check and
                    // recomputes Reg3 and Reg4.
                    if (double.Parse(RX_LO.Text) > 2200)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        RX_LO.Text = RX_Default_LO.ToString();
                    }
                    else
                    {
                        Reg3_4_Count();
                    }
                }
                catch
                {
                    // Reached when double.Parse throws, for example on "2185.0.1"; the default is
                    // restored through the same nested TextChanged call.
                    MessageBox.Show("请勿输入多个小数点");
                    RX_LO.Text = RX_Default_LO.ToString();
                    RX_LO.SelectAll();
                }
            }
        }

        private void TX_LO_Changed(object sender, RoutedEventArgs e)
        {
            if (TX_LO.Text != "")
            {
                try
                {
                   double D = double.Parse(TX_LO.Text);
                    if (D > 2010)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        TX_LO.Text = TX_Default_LO.ToString();
                    }
                   // Values below 1000 are ignored, so the partial entries 1, 19 and 199 typed on
                   // the way to 1995 leave Reg5 and Reg6 alone. After a reset the nested call has
                   // already recomputed, and the outer D, still above 2010, fails this test.
                   if( D >= 1000 && D <= 2010)
                   {
                       Reg5_6_Count();
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    TX_LO.Text = TX_Default_LO.ToString();
                    TX_LO.SelectAll();
                }
            }
        }

        /// <summary>
        /// Reg7 stores the LNA and PGA indexes, and the summed gain text is refreshed from the same
        /// selections.
        /// </summary>
        private void RX_Gain_Events(object sender, RoutedEventArgs e)
        {
            Reg7_Count();
            RX_Gain_Show();
        }

        private void RX_AGC_Mode(object sender, RoutedEventArgs e)
        {
            // Unhooked while the PGA list is rebuilt, because clearing and refilling the items
            // changes the selection and would otherwise run RX_Gain_Events midway; Reg7 is
            // recomputed once afterwards.
            RX_PGA_Gain.SelectionChanged -= RX_Gain_Events;
            if (RX_AGC.IsChecked == true)
            {
                RX_PGA_Gain.Items.Clear();
                RX_PGA_Gain.Items.Add("自动调节");
                RX_PGA_Gain.SelectedIndex = 0;
            }
            else
            {
                RX_PGA_Gain.Items.Clear();
                for (int i = 0; i < 64; i++)
                {
                    RX_PGA_Gain.Items.Add(i.ToString() + " dB");
                }
                RX_PGA_Gain.SelectedIndex = 45;
            }

            RX_PGA_Gain.SelectionChanged += RX_Gain_Events;
            Reg7_Count();
            RX_Gain_Show();
        }

        /// <summary>
        /// The gain adds the LNA dB value to the PGA index. For example, LNA index 2 and PGA index
        /// 30 give 2 * 6 + 21 + 30 = 63 dB.
        /// </summary>
        private void RX_Gain_Show()
        {
            if (RX_AGC.IsChecked == true)
            {
                RX_Gain.Text = "自动调节";
            }
            else
            {
                RX_Gain.Text = (RX_LNA_Gain.SelectedIndex * 6 + 21 + RX_PGA_Gain.SelectedIndex).ToString() + " dB";
            }
        }

        private void TX_Gain_Events(object sender, SelectionChangedEventArgs e)
        {
            Reg8_Count();
            TX_Gain_Show();
        }

        private void TX_Gain_Show()
        {
            double Gain = (TX_PPA_Gain.SelectedIndex - 4) * 6 + (TX_PGA_Gain.SelectedIndex - 3) * 0.4 + (TX_Dig_I.SelectedIndex - 63) * 0.1;
            Gain = Math.Round(Gain, 1);
            TX_Gain_I.Text = Gain.ToString() + " dB";
            Gain = (TX_PPA_Gain.SelectedIndex - 4) * 6 + (TX_PGA_Gain.SelectedIndex - 3) * 0.4 + (TX_Dig_Q.SelectedIndex - 63) * 0.1;
            Gain = Math.Round(Gain, 1);
            TX_Gain_Q.Text = Gain.ToString() + " dB";
        }

        /// <summary>
        /// The BD LO choice sets Reg2's BD field and the Reg62/Reg63 divider words.
        /// </summary>
        private void BD_LO_Changed(object sender, RoutedEventArgs e)
        {
            Reg2_Count();
            Reg62_63_Count();
        }

        private void BD_AGC_Mode(object sender, RoutedEventArgs e)
        {
            // Unhooked while the list is rebuilt, as in RX_AGC_Mode, so the intermediate
            // selections do not trigger BD_Gain_Events.
            BD_PGA_Gain.SelectionChanged -= BD_Gain_Events;
            if (BD_AGC.IsChecked == true)
            {
                BD_PGA_Gain.Items.Clear();
                BD_PGA_Gain.Items.Add("自动调节");
                BD_PGA_Gain.SelectedIndex = 0;
            }
            else
            {
                BD_PGA_Gain.Items.Clear();
                // Manual BD PGA offers 0 to 47 dB, which fits Reg52's six-bit field; it defaults
                // to the top value.
                for (int i = 0; i < 48; i++)
                {
                    BD_PGA_Gain.Items.Add(i.ToString() + " dB");
                }
                BD_PGA_Gain.SelectedIndex = 47;
            }
            BD_PGA_Gain.SelectionChanged += BD_Gain_Events;
            // Reg53 holds the AGC enable bit and Reg52 the PGA index, which becomes 0 while AGC is
            // on because the list then has one entry.
            Reg52_Count();
            Reg53_Count();
            BD_Gain_Show();
        }

        private void BD_Gain_Events(object sender, RoutedEventArgs e)
        {
            // The LNA and PGA selections live only in Reg52; Reg53 changes only through
            // BD_AGC_Mode.
            BD_Gain_Show();
            Reg52_Count();
        }

        private void BD_Gain_Show()
        {
            if (BD_AGC.IsChecked == true)
            {
                BD_Gain.Text = "自动调节";
            }
            else
            {
                // LNA index 0 adds nothing. Otherwise the LNA adds (index + 1) * 4 dB, so index 2
                // with PGA index 47 shows 12 + 47 = 59.
                if (BD_LNA_Gain.SelectedIndex != 0)
                {
                    BD_Gain.Text = ((BD_LNA_Gain.SelectedIndex + 1) * 4 + BD_PGA_Gain.SelectedIndex).ToString();
                }
                else
                {
                    BD_Gain.Text = (BD_PGA_Gain.SelectedIndex).ToString();
                }
            }
        }

        /// <summary>
        /// Packs the 20-element array back into five hex digits. Element code[19 - i] is weighted
        /// by 2^i, so code[0] is the most significant bit. Elements are summed rather than OR-ed,
        /// which lets NewRegCode store a whole field value in one element. For example, 5 stored at
        /// bit 17 adds 5 * 131072 = 655360, which gives "A0000".
        /// </summary>
        private string RegCount(int[] code)
        {
            double Code = 0;
            for (int i = 0; i < RegBytes * 4; i++)
            {
                Code += Math.Pow(2, i) * code[RegBytes * 4 - 1 - i];
            }
            int regcount = (int)Code;
            return regcount.ToString("X5");
        }

        /// <summary>
        /// Writes value into the field of width bits that starts at bit strat, where bit b is
        /// stored at code[19 - b]. It zeroes every element of the field and then puts the whole
        /// value into the field's lowest element, so RegCount's weighted sum yields value &lt;&lt;
        /// strat. The value must fit in width bits; anything larger adds into the bits above the
        /// field. The array is changed in place and also returned.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            for (int i = strat; i < strat + width; i++)
            {
                code[RegBytes * 4 - 1 - i] = 0;
            }
            code[RegBytes * 4 - 1 - strat] = value;
            return code;
        }

        private int Bool2Int(bool Boole)
        {
            if (Boole == true)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Recomputes every derived register from the current controls, starting with
        /// Regs_Default_Changed so its fixed values are in place first. Reg17 and Reg18 are not in
        /// this list; they change only when a delay box is edited, and until then they keep the
        /// values the register file held.
        /// </summary>
        private void RegsCount()
        {
            Regs_Default_Changed();
            Reg1_Count();
            Reg2_Count();
            Reg3_4_Count();
            Reg5_6_Count();
            Reg7_Count();
            Reg8_Count();
            Reg12_Count();
            Reg16_Count();
            Reg29_Count();
            Reg36_Count();
            Reg37_Count();
            Reg52_Count();
            Reg53_Count();
            Reg62_63_Count();
        }

        private void Regs_Default_Changed()
        {
            // These eight registers take fixed values, replacing what the register file held, each
            // time RegsCount runs.
            RegsList[9].Text = "C01E0";
            RegsList[20].Text = "FFEA0";
            RegsList[21].Text = "C2F0F";
            RegsList[24].Text = "FFFFC";
            RegsList[25].Text = "8203C";
            RegsList[26].Text = "9E440";
            RegsList[30].Text = "08600";
            RegsList[36].Text = "00000";
        }

        /// <summary>
        /// Sets Reg1's single-bit output options from combo-box indexes; TX_GEDG is stored
        /// inverted. Bits outside these six fields keep their current value from the text box.
        /// </summary>
        private void Reg1_Count()
        {
            int k = 1;
            int[] code = new int[RegBytes * 4];
            // The array allocated on the line above is replaced by HexToBin's result. Every Count
            // method below treats that result as 20 elements with index 0 the highest bit.
            code = MainWindow.HexToBin(RegsList[k].Text, RegBytes * 4);
            code = NewRegCode(17, 1, RX_IQ_Mode.SelectedIndex, code);
            code = NewRegCode(16, 1, TX_IQ_Mode.SelectedIndex, code);
            code = NewRegCode(15, 1, RX_GEDG.SelectedIndex, code);
            code = NewRegCode(14, 1, 1 - TX_GEDG.SelectedIndex, code);
            code = NewRegCode(11, 1, RX_EN.SelectedIndex, code);
            code = NewRegCode(10, 1, TX_EN.SelectedIndex, code);
            RegsList[k].Text = RegCount(code);
        }

        /// <summary>
        /// Bits 17 to 19 encode which of RX and TX are on: both give 5, RX only 3, TX only 4,
        /// neither 1. Bits 15 and 16 are 0 when BD is off, and otherwise 1 or 2 for the first or
        /// second BD LO. Bits 12 to 14 and 9 to 11 hold RX_BW and TX_BW index + 1. With both
        /// channels on, BD off and both bandwidth indexes 0, the fields make 0xA0000 + 0x1000 +
        /// 0x200 = "A1200".
        /// </summary>
        private void Reg2_Count()
        {
            int k = 2;
            int[] code = new int[RegBytes * 4];
            code = MainWindow.HexToBin(RegsList[k].Text, RegBytes * 4);
            // IsChecked is a nullable bool, so each test compares with true or false explicitly; a
            // null state matches none of the four and leaves bits 17 to 19 as they were.
            if (RX_Switch.IsChecked == true && TX_Switch.IsChecked == true)
            {
                code = NewRegCode(17, 3, 5, code);
            }
            if (RX_Switch.IsChecked == true && TX_Switch.IsChecked == false)
            {
                code = NewRegCode(17, 3, 3, code);
            }
            if (RX_Switch.IsChecked == false && TX_Switch.IsChecked == true)
            {
                code = NewRegCode(17, 3, 4, code);
            }
            if (RX_Switch.IsChecked == false && TX_Switch.IsChecked == false)
            {
                code = NewRegCode(17, 3, 1, code);
            }
            if (BD_Switch.IsChecked == true)
            {
                if (BD_LO.SelectedIndex == 0)
                {
                    code = NewRegCode(15, 2, 1, code);
                }
                else
                {
                    code = NewRegCode(15, 2, 2, code);
                }
            }
            else
            {
                code = NewRegCode(15, 2, 0, code);
            }
            code = NewRegCode(12, 3, RX_BW.SelectedIndex + 1, code);
            code = NewRegCode(9, 3, TX_BW.SelectedIndex + 1, code);
            RegsList[k].Text = RegCount(code);
        }

        /// <summary>
        /// Derives Reg3 and Reg4 from the RX LO: the LO is doubled and divided by the crystal
        /// frequency, after subtracting 0.24 unless RX_BW index 5 is chosen. The integer part goes
        /// into Reg3 bits 6 to 14. The fraction is scaled to a 26-bit word whose top 6 bits go into
        /// Reg3 bits 0 to 5 and whose low 20 bits become Reg4.
        /// </summary>
        private void Reg3_4_Count()
        {
            int j = 3;
            int[] codes = new int[RegBytes * 4];
            double temp_d;
            int temp_i, temp_j;
            string temp_s;

            // The current text is converted before the empty check, so the early return leaves
            // both registers exactly as they were.
            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            if (RX_LO.Text == "")
            {
                return;
            }
            temp_d = double.Parse(RX_LO.Text);
            if (RX_BW.SelectedIndex != 5)
            {
                // With the default 2185.0012, a 19.2 MHz crystal and bandwidth index 0, this gives
                // (2185.0012 - 0.24) * 2 / 19.2 ≈ 227.579, so the integer field becomes 227.
                temp_d = (double)((temp_d - 0.24) * 2 / Crystal_Value[RX_Crystal.SelectedIndex]);
            }
            else
            {
                temp_d = (double)(temp_d * 2 / Crystal_Value[RX_Crystal.SelectedIndex]);
            }

            // The tiny offset makes a quotient that lands just below a whole number in floating
            // point truncate to that whole number rather than to the one below.
            temp_i = (int)(temp_d + 0.0000000000001);
            // The fraction is scaled by 2^26 - 1 and rounded to the nearest integer, giving a word
            // from 0 to 67108863.
            temp_j = (int)((temp_d - temp_i) * (Math.Pow(2, 26) - 1) + 0.5);
            // X7 gives seven hex digits, 28 bits. temp_j / 2^20, truncated, is the top 6 of the 26
            // bits (0 to 63), and Substring(2, 5) keeps the last five digits, the low 20 bits, for
            // the next register.
            temp_s = temp_j.ToString("X7");
            codes = NewRegCode(0, 6, (int)(temp_j / Math.Pow(2, 20)), codes);
            codes = NewRegCode(6, 9, temp_i, codes);
            RegsList[j].Text = RegCount(codes);
            RegsList[j + 1].Text = temp_s.Substring(2, 5);
        }

        /// <summary>
        /// Same split as Reg3_4_Count, but for the TX LO and without an offset. The default
        /// 1995.0012 with 19.2 MHz gives 3990.0024 / 19.2 ≈ 207.81, so 207 goes into Reg5 bits 6 to
        /// 14.
        /// </summary>
        private void Reg5_6_Count()
        {
           int j = 5;
            int[] codes = new int[RegBytes * 4];
            double temp_d;
            int temp_i, temp_j;
            string temp_s;

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            if (TX_LO.Text == "")
            {
                return;
            }
            temp_d = double.Parse(TX_LO.Text);
            temp_d = (double)(temp_d * 2 / Crystal_Value[TX_Crystal.SelectedIndex]);

            temp_i = (int)(temp_d + 0.0000000000001);
            temp_j = (int)((temp_d - temp_i) * (Math.Pow(2, 26) - 1) + 0.5);
            temp_s = temp_j.ToString("X7");
            codes = NewRegCode(0, 6, (int)(temp_j / Math.Pow(2, 20)), codes);
            codes = NewRegCode(6, 9, temp_i, codes);
            RegsList[j].Text = RegCount(codes);
            RegsList[j + 1].Text = temp_s.Substring(2, 5);
        }

        /// <summary>
        /// Reg7 layout: the LNA index in bits 17 to 19, bit 11 set when AGC is off, and the PGA
        /// index in bits 3 to 8. The defaults contribute 4 &lt;&lt; 17 + 1 &lt;&lt; 11 + 45
        /// &lt;&lt; 3 = 0x80000 + 0x800 + 0x168.
        /// </summary>
        private void Reg7_Count()
        {
            int j = 7;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(17, 3, RX_LNA_Gain.SelectedIndex, codes);
            codes = NewRegCode(11, 1, Bool2Int(RX_AGC.IsChecked == false), codes);
            codes = NewRegCode(3, 6, RX_PGA_Gain.SelectedIndex, codes);

            RegsList[j].Text = RegCount(codes);
        }

        private void Reg8_Count()
        {
            int j = 8;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(17, 3, TX_PPA_Gain.SelectedIndex + 3, codes);
            codes = NewRegCode(12, 5, TX_PGA_Gain.SelectedIndex, codes);
            codes = NewRegCode(6, 6, TX_Dig_I.SelectedIndex, codes);
            codes = NewRegCode(0, 6, TX_Dig_Q.SelectedIndex, codes);

            RegsList[j].Text = RegCount(codes);
        }

        private void Reg12_Count()
        {
        }

        /// <summary>
        /// Only bit 8, taken from the RX_Code index, changes here; the rest of Reg16 is kept.
        /// </summary>
        private void Reg16_Count()
        {
            int j = 16;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(8, 1, RX_Code.SelectedIndex, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Turns the start delay into a count by multiplying by 30.72 and rounding, then stores it
        /// in bits 0 to 15. The largest accepted delay, 2000, gives 61440 (0xF000), which fits in
        /// 16 bits. This runs only from Delay_Start_TextChanged, after its range check.
        /// </summary>
        private void Reg17_Count()
        {
            int j = 17;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            int temp = (int)(double.Parse(Delay_Start.Text) * 30.72 + 0.5);

            codes = NewRegCode(0, 16, temp, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Same conversion for the end delay into Reg18 bits 0 to 15; 1000 gives 30720.5, which
        /// truncates to 30720 (0x7800).
        /// </summary>
        private void Reg18_Count()
        {
            int j = 18;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            int temp = (int)(double.Parse(Delay_End.Text) * 30.72 + 0.5);

            codes = NewRegCode(0, 16, temp, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Bit 12 takes the loop-filter index: 0 for the first entry, 1 for the second.
        /// </summary>
        private void Reg29_Count()
        {
            int j = 29;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(12, 1, LoopFilter.SelectedIndex, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Clears bit 19 and keeps the rest; inside RegsCount the register has just been set to
        /// 00000, so this matters only if Reg36 is changed elsewhere.
        /// </summary>
        private void Reg36_Count()
        {
            int j = 36;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(19, 1, 0, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Writes an 8-bit field at bits 2 to 9: 119 for the 26 MHz crystal and 88 for every other
        /// crystal. 88 at bit 2 adds 88 * 4 = 0x160, and 119 adds 0x1DC. The exact double
        /// comparison holds because both sides come from the same Crystal_Value entries.
        /// </summary>
        private void Reg37_Count()
        {
            int j = 37;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            int Temp = 88;
            if (Crystal_Value[RX_Crystal.SelectedIndex] == 19.2)
            {
                Temp = 88;
            }

            if (Crystal_Value[RX_Crystal.SelectedIndex] == 26)
            {
                Temp = 119;
            }

            codes = NewRegCode(2, 8, Temp, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Reg52 layout: the BD PGA index in bits 10 to 15 and the BD LNA index in bits 8 and 9;
        /// the LNA index goes in as is, not as its dB value.
        /// </summary>
        private void Reg52_Count()
        {
            int j = 52;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(10, 6, BD_PGA_Gain.SelectedIndex, codes);
            codes = NewRegCode(8, 2, BD_LNA_Gain.SelectedIndex, codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Bit 10 is set exactly when BD AGC is checked; an unchecked or null state writes 0.
        /// </summary>
        private void Reg53_Count()
        {
            int j = 53;
            int[] codes = new int[RegBytes * 4];

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            codes = NewRegCode(10, 1, Bool2Int(BD_AGC.IsChecked == true), codes);

            RegsList[j].Text = RegCount(codes);
        }

        /// <summary>
        /// Same split as Reg3_4_Count, using the chosen BD LO and a fixed 16.368 divisor and no
        /// offset. For 1557.006: 1557.006 * 2 / 16.368 ≈ 190.25, so Reg62 bits 6 to 14 get 190. The
        /// fraction 0.25 gives 0.25 * 67108863 + 0.5, which truncates to 16777216 = 0x1000000, so
        /// bits 0 to 5 get 16 and Reg63 becomes "00000".
        /// </summary>
        private void Reg62_63_Count()
        {
            int j = 62;
            int[] codes = new int[RegBytes * 4];
            double temp_d;
            int temp_i, temp_j;
            string temp_s;

            codes = MainWindow.HexToBin(RegsList[j].Text, RegBytes * 4);

            temp_d = BD_LO_Value[BD_LO.SelectedIndex];
            temp_d = (double)(temp_d * 2 / 16.368);

            temp_i = (int)(temp_d);
            temp_j = (int)((temp_d - temp_i) * (Math.Pow(2, 26) - 1) + 0.5);
            temp_s = temp_j.ToString("X7");
            codes = NewRegCode(0, 6, (int)(temp_j / Math.Pow(2, 20)), codes);
            codes = NewRegCode(6, 9, temp_i, codes);
            RegsList[j].Text = RegCount(codes);
            RegsList[j + 1].Text = temp_s.Substring(2, 5);
        }

        /// <summary>
        /// Save the value which displayed in TexBox to TEXT separated by tabs
        /// </summary>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
#pragma warning disable 436
            // Writes all 64 register texts, each followed by a tab and with no line breaks. This
            // is the six-character record layout that RegsList_Load and Load_SPIList_Click read
            // back.
            SaveFileDialog Dlg = new SaveFileDialog();
            Dlg.Filter = "文本文件|*.txt";
            Dlg.RestoreDirectory = true;
            Dlg.CheckPathExists = true;
            if (Dlg.ShowDialog() == true)
            {
                FileStream SaveStream = File.Open(Dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SaveWriter = new StreamWriter(SaveStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    SaveWriter.Write(RegsList[i].Text + "\t");
                }
                SaveWriter.Flush();
                SaveWriter.Close();
                SaveStream.Close();
            }
        }
#pragma warning restore 436

        /// <summary>
        /// Save the value which displayed in TexBox to C Code
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
#pragma warning disable 436
            // Writes one line per register of four C-style byte literals: the register number,
            // then the five hex digits split 1 + 2 + 2, with the first digit padded as 0x0N.
            // Register 2 holding "A1200" becomes "0x02,0x0A,0x12,0x00,". Each text must have five
            // characters, or Substring throws.
            SaveFileDialog Dlg = new SaveFileDialog();
            Dlg.Filter = "文本文件|*.txt";
            Dlg.RestoreDirectory = true;
            Dlg.CheckPathExists = true;
            if (Dlg.ShowDialog() == true)
            {
                FileStream SaveStream = File.Open(Dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SaveWriter = new StreamWriter(SaveStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    SaveWriter.Write("0x" + i.ToString("X2") + ",");
                    SaveWriter.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    SaveWriter.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    SaveWriter.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                SaveWriter.Flush();
                SaveWriter.Close();
                SaveStream.Close();
            }
        }
#pragma warning restore 436

        /// <summary>
        /// Save the value which displayed in TexBox to TEXT
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
#pragma warning disable 436
            // Writes one readable line per register, "Reg" plus the number, a tab and the hex
            // text; this is not the fixed record layout the loaders here expect.
            SaveFileDialog Dlg = new SaveFileDialog();
            Dlg.Filter = "文本文件|*.txt";
            Dlg.RestoreDirectory = true;
            Dlg.CheckPathExists = true;
            if (Dlg.ShowDialog() == true)
            {
                FileStream SaveStream = File.Open(Dlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SaveWriter = new StreamWriter(SaveStream);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    SaveWriter.Write("Reg" + i + "\t");
                    SaveWriter.WriteLine(RegsList[i].Text);
                }
                SaveWriter.Flush();
                SaveWriter.Close();
                SaveStream.Close();
            }
        }
#pragma warning restore 436

        /// <summary>
        /// Load the value from TEXT separated by tabs
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
#pragma warning disable 436
            // Reads the whole file and takes record i as the five characters at i * 6, then
            // compares the character after it with DealCheck. A nonzero comparison, or a Substring
            // that runs past the end of a short file, reloads the default register file and shows
            // a message. Loaded text fills only the register boxes, not the controls, so the next
            // control change rewrites its fields from the control's value.
            OpenFileDialog Dlg = new OpenFileDialog();
            Dlg.Filter = "文本文件|*.txt";
            Dlg.RestoreDirectory = true;
            Dlg.CheckPathExists = true;
            if (Dlg.ShowDialog() == true)
            {
                FileStream LoadStream = File.Open(Dlg.FileName, FileMode.Open, FileAccess.Read);
                StreamReader LoadReader = new StreamReader(LoadStream);
                string temp = LoadReader.ReadToEnd();
                try
                {
                    string DealCheck = "\t" + "\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = temp.Substring(i * (RegBytes + 1), RegBytes);
                        if (string.Compare(temp.Substring(i * (RegBytes + 1) + RegBytes, 1), DealCheck) != 0)
                        {
                            if (i < NumOfRegs)
                            {
                                // Reloading the defaults overwrites the registers already taken
                                // from the chosen file, and the loop stops at the first bad
                                // record.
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
                LoadReader.Close();
                LoadStream.Close();
            }
#pragma warning restore 436
        }

        /// <summary>
        /// Open or close the COM
        /// </summary> 
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the shared port. When this window holds it, the port is closed; otherwise
            // MainWindow is pointed at the selected port name and opened. COM_Bool takes the state
            // the MainWindow call returns, and the green or red indicator shows it.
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
        /// Read the Regs value from SOC
        /// </summary>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Reads every register through one-byte exchanges: for each register the ten DealRead
            // bytes are sent in turn, each followed by a one-byte read. Steps 0 to 6 must get back
            // the matching DealBackR byte; a mismatch or a failed read counts an error and
            // restarts the same register. Steps 7 to 9 return two full bytes and the low digit of
            // a third, which make the five hex digits. More than 100 errors in total, across all
            // registers, stops the loop and reports failure.
            Mouse.SetCursor(Cursors.Wait); 
            int ErrorCount = 0;
            bool BreakBool = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                // This loop runs exactly once.
                for(int p = 1;p<=1;p++)
                { 
                byte[] SendBytes = new byte[1];
                byte[] RecvBytes = new byte[1];
                string ReadBytes;

                string temp = "FF";

                for (int i = 0; i < NumOfRegs; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        if (j < 7)
                        {
                            // Step 3 is filled with a fixed "06" and step 5 with the register
                            // number in two hex digits, so register 10 sends 0A.
                            if (DealRead[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 3:
                                        temp = "06"; break;
                                    case 5:
                                        temp = i.ToString("X2"); break;
                                }
                            }
                            else
                            {
                                temp = DealRead[j];
                            }

                            SendBytes[0] = Convert.ToByte(temp, 16);
                            MainWindow.Port1.Write(SendBytes, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(RecvBytes, 0, 1);
                            }
                            catch
                            {
                                // A failed read becomes 0xE0, which matches no DealBackR entry, so
                                // it is counted as a mismatch.
                                RecvBytes[0] = 0xE0;
                            }

                            ReadBytes = MainWindow.ToHexString(RecvBytes);

                            if (ReadBytes == DealBackR[j])
                            {
                                continue;
                            }
                            else
                            {
                                ErrorCount++;
                                if (ErrorCount > 100)
                                {
                                    BreakBool = true;
                                }
                                // i-- cancels the loop's i++, so the same register restarts from
                                // step 0. ErrorCount is not reset between registers.
                                i--;
                                break;
                            }
                        }

                        else
                        {
                            temp = DealRead[j];

                            SendBytes[0] = Convert.ToByte(temp, 16);
                            MainWindow.Port1.Write(SendBytes, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(RecvBytes, 0, 1);
                            }
                            catch
                            {
                                ErrorCount++;
                                if (ErrorCount > 100)
                                {
                                    BreakBool = true;
                                }
                                i--;
                                break;
                            }

                            ReadBytes = MainWindow.ToHexString(RecvBytes);

                            if (j == 7)
                            {
                                // The first data byte replaces the text and later ones append, so
                                // a restarted register does not keep digits from a failed attempt.
                                RegsList[i].Text = ReadBytes;
                            }
                            else
                            {
                                if (j == 9)
                                {
                                    // Only the second character of the last byte's hex text is
                                    // kept, giving 2 + 2 + 1 = 5 digits.
                                    ReadBytes = ReadBytes.Substring(1,1);
                                }
                                RegsList[i].Text += ReadBytes;
                            }
                        }
                    }
                    if (BreakBool == true)
                    {
                        break;
                    }
                }
                
                // ErrorCount can exceed 100 only through the break above, so the success message
                // means every register completed all ten steps.
                if (ErrorCount <= 100)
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
        /// Send the Regs value to SOC
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Writes each register through the ten DealSend steps, checking every reply byte
            // against DealBackS. Steps 5 to 8 carry the register number and its five hex digits
            // split 2 + 2 + 1. Error handling matches Read_Regs_Click: a mismatch or failed read
            // restarts the same register, and more than 100 errors in all ends the loop with a
            // failure message.
            Mouse.SetCursor(Cursors.Wait);
            int ErrorCount = 0;
            bool BreakBool = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int p = 1; p <= 1; p++)
                {
                    byte[] SendBytes = new byte[1];
                    byte[] RecvBytes = new byte[1];
                    string ReadBytes;

                    string temp = "FF";

                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            if (DealSend[j] == "XX")
                            {

                                switch (j)
                                {
                                    case 5:
                                        temp = i.ToString("X2"); ; break;
                                    case 6:
                                        temp = RegsList[i].Text.Substring(0, 2); break;
                                    case 7:
                                        temp = RegsList[i].Text.Substring(2, 2); break;
                                    case 8:
                                        // The fifth digit is sent alone as one byte, so "A1200"
                                        // goes out as A1, 20 and then 00.
                                        temp = RegsList[i].Text.Substring(4, 1); break;
                                }
                            }
                            else
                            {
                                temp = DealSend[j];
                            }

                            SendBytes[0] = Convert.ToByte(temp, 16);
                            MainWindow.Port1.Write(SendBytes, 0, 1);

                            try
                            {
                                MainWindow.Port1.Read(RecvBytes, 0, 1);
                            }
                            catch
                            {
                                // 0xE0 appears nowhere in DealBackS, so a failed read always
                                // counts as a mismatch.
                                RecvBytes[0] = 0xE0;
                            }

                            ReadBytes = MainWindow.ToHexString(RecvBytes);
                            if (ReadBytes == DealBackS[j])
                            {
                                continue;
                            }
                            else
                            {
                                ErrorCount++;
                                if (ErrorCount > 100)
                                {
                                    BreakBool = true;
                                }
                                i--;
                                break;
                            }
                        }
                        if (BreakBool == true)
                        {
                            break;
                        }
                    }

                    if (ErrorCount <= 100)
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
        /// Writes Reg12 as a whole rather than one field: checked sets only bit 11 ("00800"),
        /// unchecked clears the register to "00000".
        /// </summary>
        private void RX_Ang_Click(object sender, RoutedEventArgs e)
        {
            if (RX_Ang.IsChecked==true)
            {
                RegsList[12].Text = "00800";
            }
            else
            {
                RegsList[12].Text = "00000";
            }
        }

        /// <summary>
        /// All seven output-mode boxes are fields of Reg1, so Reg1 is recomputed whichever one
        /// changed.
        /// </summary>
        private void OutputMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg1_Count();
        }

        /// <summary>
        /// The loop-filter choice lives only in Reg29 bit 12.
        /// </summary>
        private void LoopFilter_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg29_Count();
        }

        /// <summary>
        /// The RX_Code choice lives in Reg16 bit 8; the same box also triggers OutputMode_Changed.
        /// </summary>
        private void RX_Code_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg16_Count();
        }

        /// <summary>
        /// Values outside 0 to 2000 only turn the box red and leave Reg17 unchanged; a valid value
        /// recomputes Reg17 and clears the red. On a parse failure the text is reset to "0", which
        /// re-enters this handler and recomputes Reg17 with 0. After that the whole register,
        /// including bits 16 to 19, is set to 00000.
        /// </summary>
        private void Delay_Start_TextChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Delay_Start.Text != "")
                {
                    double x = double.Parse(Delay_Start.Text);
                    if (x >= 0 && x <= 2000)
                    {
                        Reg17_Count();
                        Delay_Start.Background = Brushes.White;
                    }
                    else
                    {
                        Delay_Start.Background = Brushes.Red;
                    }
                }
            }
            catch
            {
                MessageBox.Show("请输入正确数值！");
                Delay_Start.Text = "0";
                
                RegsList[17].Text="00000";
            }
        }

        /// <summary>
        /// Same rules as Delay_Start_TextChanged, applied to Reg18; the parse-failure path also
        /// clears all of Reg18, not only bits 0 to 15.
        /// </summary>
        private void Delay_End_TextChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Delay_End.Text != "")
                {
                    double x = double.Parse(Delay_End.Text);
                    if (x >= 0 && x <= 2000)
                    {
                        Reg18_Count();
                        Delay_End.Background = Brushes.White;
                    }
                    else
                    {
                        Delay_End.Background = Brushes.Red;
                    }
                }
            }
            catch
            {
                MessageBox.Show("请输入正确数值！");
                Delay_End.Text = "0";

                RegsList[18].Text = "00000";
            }
        }

        /// <summary>
        /// Selecting all on mouse capture lets a click replace the whole delay value.
        /// </summary>
        private void Delay_Start_Click(object sender, RoutedEventArgs e)
        {
            Delay_Start.SelectAll();
        }

        private void Delay_End_Click(object sender, RoutedEventArgs e)
        {
            Delay_End.SelectAll();
        }
    }
}
