/*
 * Builds a configuration window for a chip whose 64 registers, each five hex digits wide, are
 * shown in a grid of read-only text boxes that act as the shared state for everything else. The
 * constructor lays out the grid, fills it from a text file beside the executable, then sets
 * default choices in the RX, TX and BD controls and computes every derived register. Later control
 * changes reach RegN_Count methods, which read a register's current hex text, overwrite only their
 * own bit fields through NewRegCode and write the text back through RegCount, so untouched bits
 * survive. Bindings copy selected registers into live display boxes. The serial handlers then send
 * or fetch each register as a ten-byte exchange over MainWindow.Port1, checking every reply byte
 * against a fixed table.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;

namespace norvatec
{
    public partial class RX6005_Function : Window
    {
        /// <summary>
        /// Sizes the label and text-box arrays and bounds every loop over registers, including file
        /// loading, saving and the serial transfers.
        /// </summary>
        private static int NumOfRegs = 64;
        /// <summary>
        /// Each register is five hex digits, so 4 * RegBytes = 20 bits is the bit-array length used
        /// by RegCount and NewRegCode; in list files every register takes RegBytes + 1 characters,
        /// the value plus one separator.
        /// </summary>
        private static int RegBytes = 5;
        /// <summary>
        /// Rows per grid column: with 64 registers and 13 rows the layout gets four full columns
        /// (52 registers) and a fifth holding the last 12.
        /// </summary>
        private static int ListRow = 13;
        /// <summary>
        /// Read by RegsList_Load at start-up and again whenever Load_SPIList_Click rejects a chosen
        /// file.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/" + "RX6005_RegsList.txt";

        /// <summary>
        /// Write-frame template sent one byte at a time per register; Send_Regs_Click fills the XX
        /// slots 5 to 8 with the register address and three slices of its hex text.
        /// </summary>
        private static string[] DealSend = {"AA", "02", "01", "06", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Reply byte expected after each of the ten write bytes, position by position; any
        /// mismatch makes Send_Regs_Click restart the same register.
        /// </summary>
        private static string[] DealBackS = {"01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };

        /// <summary>
        /// Read-frame template: slots 3 and 5 are filled with 06 and the register address, and the
        /// replies to bytes 7 to 9 carry the register value instead of being checked.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "01", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Expected replies for read positions 0 to 6 only; the XX entries at 7 to 9 are never
        /// compared, because those replies are taken as data.
        /// </summary>
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Static, so it must be set before the window is built: Default_Load reads it to offer six
        /// bandwidths and show the KGR and RX_EN/TX_EN controls when it is 0, or five bandwidths
        /// with those controls hidden otherwise.
        /// </summary>
        public static int ChipSerial { get; set; }
        /// <summary>
        /// Crystal frequencies in MHz, indexed by the crystal combo boxes' SelectedIndex; the
        /// divisor calculations divide by the selected entry, and index 3 (19.2) is the default.
        /// </summary>
        private static double[] Crystal_Value = {10, 16.32, 16.368, 19.2, 20, 25, 26 };
        /// <summary>
        /// Only the first five entries are offered unless ChipSerial is 0; RX index 5 also makes
        /// Reg3_4_Count drop its 0.24 offset.
        /// </summary>
        private static string[] BW_Value = { "21.6 kHz", "43.2 kHz", "108 kHz", "216 kHz", "324 kHz", "3.5 MHz" };

        /// <summary>
        /// True while this window holds the serial port open; it is passed to and replaced by the
        /// result of MainWindow.PortOpen and PortClose.
        /// </summary>
        private bool COM_Bool;
        /// <summary>
        /// Index equals register address; entries are created by RegsList_Layout and must exist
        /// before loading, binding or any register calculation.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];
        /// <summary>
        /// When false the owner window is left hidden on close; RX6005_Select_Click clears it
        /// before closing.
        /// </summary>
        private bool OwnerShow = true;

        /// <summary>
        /// Default local-oscillator frequencies in MHz, shown at start-up and written back when a
        /// typed value fails to parse.
        /// </summary>
        private double RX_Default_LO = 1518.0;
        private double TX_Default_LO = 1675.0;
        private double BD_Default_LO = 1571.328;
        /// <summary>
        /// Items for the BD_LO combo box; a selection change only triggers recomputation, since
        /// Reg62_63_Count takes its frequency from BD_LO_Text.
        /// </summary>
        private double[] BD_LO_Value = { 1557.006, 1571.328 };

        public RX6005_Function()
        {
            InitializeComponent();

            // Must run first: RegsList_Load, SetBinding and every RegN_Count index into RegsList
            // and need its text boxes to exist.
            RegsList_Layout(ListRow);

            // Loaded values are the starting point; Default_Load then recomputes most registers
            // over them, leaving the rest as read from the file.
            RegsList_Load(RegsList_Path);

            Default_Load();
        }

        /// <summary>
        /// Handler shape shared by the support_Click and RX6005_select_click events raised by this
        /// window.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public event myDelegate support_Click;
        /// <summary>
        /// Only when a subscriber is attached are MainWindow's static support address, phone and
        /// email fields filled, just before the event is forwarded to it.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if ( support_Click != null )
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }

        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            // Chip-select clicks share the same path as the explicit select handler: raise the
            // event, then close without re-showing the owner.
            RX6005_Select_Click(sender, e);
        }

        public event myDelegate RX6005_select_click;
        /// <summary>
        /// Raises RX6005_select_click if anyone subscribes, then clears OwnerShow so the owner
        /// stays hidden, then closes through Window_Closed.
        /// </summary>
        private void RX6005_Select_Click(object sender, RoutedEventArgs e)
        {
            if ( RX6005_select_click != null )
            {
                RX6005_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        

        /// <summary>
        /// Releases the port if this window opened it, reveals the owner unless OwnerShow was
        /// cleared, then closes; it is also called directly by RX6005_Select_Click.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if ( COM_Bool )
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            if (OwnerShow)
            {
                this.Owner.Visibility = Visibility.Visible;
            }
            this.Close();
        }

        private void Default_Load()
        {
            Digital.Content = "Digital<3:0>";
            TypeOfTrip.Content = "RX6005";
            // 通讯配置
            COM_ComboBox.Items.Clear();
            // Lists the serial port names present when the window is built; the list is not
            // refreshed afterwards.
            string[] _sysportnames = SerialPort.GetPortNames();
            for (int i = 0; i < _sysportnames.Length; i++)
            {
                COM_ComboBox.Items.Add(_sysportnames[i]);
            }
            // Selects the first port; if that assignment throws, a message box reports that no
            // serial device was found and start-up continues.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            // 配置开关和带宽
            RX_Switch.IsChecked = true;
            TX_Switch.IsChecked = true;
            BD_Switch.IsChecked = false;
            RX_BW.Items.Clear();
            TX_BW.Items.Clear();
            BD_BW.Items.Clear();
            // ChipSerial 0 offers all six bandwidths including the widest; any other value stops
            // at the fifth.
            int NumOfBW;
            if (ChipSerial == 0)
                NumOfBW = 6;
            else
                NumOfBW = 5;
            for (int i = 0; i < NumOfBW; i++)
            {
                RX_BW.Items.Add(BW_Value[i]);
                TX_BW.Items.Add(BW_Value[i]);
            }
            // The BD channel offers a single fixed bandwidth.
            BD_BW.Items.Add("4.092MHz");
            RX_BW.SelectedIndex = 0;
            TX_BW.SelectedIndex = 0;
            BD_BW.SelectedIndex = 0;
            
            // 配置本地振荡器
            RX_LO.Text = RX_Default_LO.ToString();
            TX_LO.Text = TX_Default_LO.ToString();
            BD_LO_Text.Text = BD_Default_LO.ToString();
            BD_LO.Items.Clear();
            BD_LO.Items.Add(BD_LO_Value[0].ToString());
            BD_LO.Items.Add(BD_LO_Value[1].ToString());
            BD_LO.SelectedIndex = 0;

            // 配置时钟源
            RX_Crystal.Items.Clear();
            TX_Crystal.Items.Clear();
            BD_Crystal.Items.Clear();
            // All three crystal lists get the same seven entries, so a SelectedIndex means the
            // same frequency in each.
            for (int i = 0; i < 7; i++)
            {
                RX_Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
                TX_Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
                BD_Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
            }
            // Index 3 selects 19.2 MHz; RX_Crystal is later bound to TX_Crystal, so only
            // BD_Crystal is chosen independently.
            RX_Crystal.SelectedIndex = 3;
            TX_Crystal.SelectedIndex = 3;
            BD_Crystal.SelectedIndex = 3;
            BD_Crystal.ToolTip = "BD通道使用独立时钟";
            
            // RX增益
            RX_LNA_Gain.Items.Clear();
            // Entries are 21, 27, 33, 39 and 45 dB; the index itself goes into Reg7 bits 17 to 19,
            // so default index 4 writes 4.
            for ( int i = 0; i < 5; i++ )
            {
                RX_LNA_Gain.Items.Add((i*6+21).ToString() + " dB");
            }
            RX_LNA_Gain.SelectedIndex = 4;
            RX_AGC.IsChecked = false;
            RX_PGA_Gain.Items.Clear();
            // Entries are 0 to 63 dB, so the index equals the gain in dB and fits Reg7's six-bit
            // field; default 45 dB.
            for ( int i = 0; i < 64; i++ )
            {
                RX_PGA_Gain.Items.Add(i.ToString() + " dB");
            }
            RX_PGA_Gain.SelectedIndex = 45;

            // TX增益
            TX_PPA_Gain.Items.Clear();
            // Entries run from -24 to 0 dB in 6 dB steps; default index 4 is 0 dB, and Reg8_Count
            // stores the index plus 3.
            for ( int i = 0; i < 5; i++ )
            {
                TX_PPA_Gain.Items.Add((-24+6*i).ToString() + " dB");
            }
            TX_PPA_Gain.SelectedIndex = 4;
            TX_PGA_Gain.Items.Clear();
            for ( int i = 0; i < 32; i++ )
            {
                // Gain is (i - 3) * 0.4 dB, so index 0 gives -1.2 dB and default index 24 gives
                // 8.4 dB.
                TX_PGA_Gain.Items.Add(((i-3) * 0.4).ToString() + " dB");
            }
            TX_PGA_Gain.SelectedIndex = 24;
            TX_Dig_I.Items.Clear();
            TX_Dig_Q.Items.Clear();
            // Both digital gains are (i - 63) * 0.1 dB, running from -6.3 dB at index 0 to 0 dB at
            // the default index 63.
            for ( int i = 0; i < 64; i++ )
            {
                TX_Dig_I.Items.Add(((i-63) * 0.1).ToString() + " dB");
                TX_Dig_Q.Items.Add(((i-63) * 0.1).ToString() + " dB");
            }
            TX_Dig_I.SelectedIndex = 63;
            TX_Dig_Q.SelectedIndex = 63;

            // BD增益
            BD_LNA_Gain.Items.Clear();
            // Entries are 0, 8, 12 and 16 dB; BD_Gain_Show repeats this mapping, so default index
            // 3 counts as 16 dB.
            BD_LNA_Gain.Items.Add("0 dB");
            for ( int i = 1; i < 4; i++ )
            {
                BD_LNA_Gain.Items.Add(((i+1) * 4).ToString() + " dB");
            }
            BD_LNA_Gain.SelectedIndex = 3;
            // AGC starts on, so the PGA list holds only the automatic entry, matching the checked
            // branch of BD_AGC_Mode.
            BD_AGC.IsChecked = true;
            BD_PGA_Gain.Items.Clear();
            BD_PGA_Gain.Items.Add("自动调节");
            BD_PGA_Gain.SelectedIndex = 0;

            // 数字输出方式
            RX_Ang.IsChecked = false;

            // For these output-mode lists the SelectedIndex is written straight into Reg1 bits,
            // except TX_GEDG, which Reg1_Count inverts.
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

            // Delay
            Delay_Start.Text = "0";
            Delay_End.Text = "0";

            // 版本选择
            if ( ChipSerial == 0 )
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

            // Handlers are attached only after all defaults are set, so the assignments above
            // trigger no register recomputation; RegsCount below does that once.
            EventsAdd();

            // Bindings come after the defaults so the enabled state and live boxes start from the
            // final switch and register values.
            SetBinding();

            RX_Gain_Show();
            TX_Gain_Show();
            BD_Gain_Show();
            
            // Overwrites the fixed registers and recomputes the derived ones on top of the values
            // loaded from the file.
            RegsCount();
            ToolTips();
        }

        private void ToolTips()
        {
            // Ranges given here match the bounds inside the matching text-change handlers.
            RX_LO.ToolTip = "支持本振范围1.45GHz~1.8GHz";
            TX_LO.ToolTip = "支持本振范围1.55GHz~1.9GHz";
            BD_LO.ToolTip = "支持本振范围1.35GHz~1.7GHz";
            Delay_Start.ToolTip = "支持范围0~2000us";
            Delay_End.ToolTip = "支持范围0~2000us";
        }
        
        /// <summary>
        /// Every user-facing change is routed here to the RegN_Count methods it affects; RX_Code
        /// gets two handlers, so one change there recomputes both register 1 and register 16.
        /// </summary>
        private void EventsAdd()
        {
            BD_Switch.Click += ChannelSwitch_Click;
            TX_Switch.Click += ChannelSwitch_Click;
            RX_Switch.Click += ChannelSwitch_Click;

            TX_BW.SelectionChanged += BW_Changed;
            RX_BW.SelectionChanged += BW_Changed;

            // GotMouseCapture selects the whole text on click, so typing replaces the old
            // frequency.
            RX_LO.GotMouseCapture += RX_LO_Click;
            TX_LO.GotMouseCapture += TX_LO_Click;
            BD_LO_Text.GotMouseCapture += BD_LO_Text_Click;

            RX_Crystal.SelectionChanged += Crystal_Changed;
            TX_Crystal.SelectionChanged += Crystal_Changed;
            // BD has its own crystal and affects only registers 62 and 63; an RX crystal change
            // arrives through the binding to TX_Crystal.
            BD_Crystal.SelectionChanged += BD_Crystal_Changed;

            RX_LO.TextChanged += RX_LO_Changed;

            RX_LNA_Gain.SelectionChanged += RX_Gain_Events;
            RX_PGA_Gain.SelectionChanged += RX_Gain_Events;
            RX_AGC.Click += RX_AGC_Mode;

            TX_LO.TextChanged += TX_LO_Changed;

            TX_PPA_Gain.SelectionChanged += TX_Gain_Events;
            TX_PGA_Gain.SelectionChanged += TX_Gain_Events;
            TX_Dig_I.SelectionChanged += TX_Gain_Events;
            TX_Dig_Q.SelectionChanged += TX_Gain_Events;

            BD_LO_Text.TextChanged += BD_LO_Text_Changed;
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

        // 参数的耦合绑定
        private void SetBinding()
        {
            // RX开关
            RX_BW.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            // Each control's IsEnabled follows its channel switch's IsChecked, so unchecking a
            // switch greys out that channel's settings with no handler; Label.IsEnabledProperty is
            // the shared UIElement property and works on any control.
            RX_Crystal.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_LO.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_LNA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_PGA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_AGC.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });
            RX_Ang.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = RX_Switch
            });

            // TX开关
            TX_BW.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_Crystal.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_LO.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_PPA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_PGA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_Dig_I.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_Dig_Q.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_Gain_I.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });
            TX_Gain_Q.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = TX_Switch
            });

            // BD开关
            BD_BW.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_LO.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_Crystal.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_LNA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_PGA_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_AGC.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_Gain.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });
            BD_LO_Text.SetBinding(Label.IsEnabledProperty, new Binding()
            {
                Path = new PropertyPath("IsChecked"),
                Source = BD_Switch
            });

            // 共用晶振
            RX_Crystal.SetBinding(ComboBox.SelectedIndexProperty, new Binding()
            {
                Path = new PropertyPath("SelectedIndex"),
                Source = TX_Crystal
            });

            // 实时值绑定
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[1]
            });
            // The binding just above ties RX_Crystal's SelectedIndex to TX_Crystal, and that
            // property binds two-way by default, so one crystal choice drives both channels and
            // can raise Crystal_Changed for each; the Text bindings here mirror registers into
            // live boxes, two of them each for registers 1, 2 and 37.
            Reg1_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[1]
            });
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[2]
            });
            Reg2_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[2]
            });
            Reg3_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[3]
            });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[4]
            });
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[5]
            });
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[6]
            });
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[7]
            });
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[8]
            });
            Reg12_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[12]
            });
            Reg16_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[16]
            });
            Reg17_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[17]
            });
            Reg18_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[18]
            });
            Reg29_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[29]
            });
            Reg37_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[37]
            });
            Reg37_Ex1_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[37]
            });
            Reg52_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[52]
            });
            Reg53_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[53]
            });
            Reg62_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[62]
            });
            Reg63_Live.SetBinding(TextBox.TextProperty, new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = RegsList[63]
            });
        }
        
        // 寄存器文本框布局
        private void RegsList_Layout(int row)
        {
            // Places item i in column x = i / row and row j = i % row; with row 13, Reg20 sits in
            // column 1, row 7, its label at left 155 and top 265 and its text box at left 203 and
            // top 267.
            int x = 0;
            for (int i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++ )
                {
                    if (i >= NumOfRegs) break;
                    RegsLabel[i] = new Label();
                    string Reg = "Reg" + i;
                    RegsLabel[i].Content = Reg;
                    RegsLabel[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], j * 35 + 20);
                    Canvas.SetLeft(RegsLabel[i], x * 135 + 20);
                    i++;
                }
                x++;
            }
            x = 0;
            for (int i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break;
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    // Users cannot edit register values here; only code writes them.
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder text showing the index, replaced by RegsList_Load immediately
                    // afterwards.
                    RegsList[i].Text = i.ToString("G");
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 35 + 22);
                    Canvas.SetLeft(RegsList[i], x * 135 + 68);
                    i++;
                }
                x++;
            }
        }

        // 寄存器列表载入
        private void RegsList_Load(string Path)
        {
            // OpenOrCreate means a missing list file is created instead of throwing; the buffer
            // holds 64 × 6 bytes, one value and one separator per register.
            FileStream RegsList_Stream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            Byte[] RegsList_Byte = new Byte[NumOfRegs * (RegBytes+1)];
            RegsList_Stream.Read(RegsList_Byte, 0, RegsList_Byte.Length);

            for (int i = 0; i < NumOfRegs; i++)
            {
                // Register i is the five bytes starting at i * 6, so register 2 is bytes 12 to 16;
                // the sixth byte of each slot, the separator written by Save_SPIList_Click, is
                // skipped.
                string Regs_Value = Encoding.UTF8.GetString(RegsList_Byte, i*(RegBytes+1), RegBytes);
                RegsList[i].Text = Regs_Value;
            }
            RegsList_Stream.Close();
            RegsList_Stream.Dispose();
        }

        // 功能函数
        // 配置开关变化
        private void ChannelSwitch_Click(object sender, RoutedEventArgs e)
        {
            // Only register 2 depends on which channels are switched on.
            Reg2_Count();
        }

        // 带宽配置
        private void BW_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Register 2 stores both bandwidth indices, and RX index 5 switches the divisor
            // formula in Reg3_4_Count.
            Reg2_Count();
            Reg3_4_Count();
        }

        // 晶振选择
        private void Crystal_Changed(object sender, SelectionChangedEventArgs e)
        {
            // The crystal divides into both the RX and TX synthesizer values and selects the
            // reference divider in register 37.
            Reg3_4_Count();
            Reg5_6_Count();
            Reg37_Count();
        }

        // BD晶振选择
        private void BD_Crystal_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg62_63_Count();
        }

        // 限制文本框只能输入数字和小数点
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of characters other than digits and '.', and Handled =
            // true blocks that input; "a" is refused and "1.5" passes, while a second dot still
            // gets through to the parse handlers.
            Regex Re = new Regex("[^0-9.]+");
            e.Handled = Re.IsMatch(e.Text);
        }

        // 全选文本
        private void RX_LO_Click(object sender, RoutedEventArgs e)
        {
            RX_LO.SelectAll();
        }
        private void TX_LO_Click(object sender, RoutedEventArgs e)
        {
            TX_LO.SelectAll();
        }
        private void BD_LO_Text_Click(object sender, RoutedEventArgs e)
        {
            BD_LO_Text.SelectAll();
        }
        
        // RX本振配置
        private void RX_LO_Changed(object sender, RoutedEventArgs e)
        {
            // Empty text is ignored so the box can be cleared while typing.
            if (RX_LO.Text != "")
            {
                try
                {
                    double LO = double.Parse(RX_LO.Text);
                    // Only 1450 to 1800 MHz recomputes registers 3 and 4; 1050 to under 1450 and
                    // above 1800 turn the box red. Values below 1050 stay white without
                    // recomputation, so typing 1600 passes through 1, 16 and 160 unflagged and
                    // only the final 1600 updates the registers.
                    if (LO > 1800)
                    {
                        RX_LO.Background = Brushes.Red;
                    }
                    else if (LO >= 1450 && LO <= 1800)
                    {
                        RX_LO.Background = Brushes.White;
                        Reg3_4_Count();
                    }
                    else if (LO >= 1050 && LO < 1450)
                    {
                        RX_LO.Background = Brushes.Red;
                    }
                    else
                    {
                        RX_LO.Background = Brushes.White;
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    RX_LO.Text = RX_Default_LO.ToString();
                    RX_LO.SelectAll();
                }
            }
        }

        // TX本振配置
        private void TX_LO_Changed(object sender, RoutedEventArgs e)
        {
            if (TX_LO.Text != "")
            {
                try
                {
                    double LO = double.Parse(TX_LO.Text);
                    // Same scheme as RX: 1550 to 1900 MHz recomputes registers 5 and 6, 1000 to
                    // under 1550 or above 1900 turns red, and smaller partial input stays white.
                    if (LO > 1900)
                    {
                        TX_LO.Background = Brushes.Red;
                    }
                    else if (LO >= 1550 && LO <= 1900)
                    {
                        TX_LO.Background = Brushes.White;
                        Reg5_6_Count();
                    }
                    else if (LO >= 1000 && LO < 1550)
                    {
                        TX_LO.Background = Brushes.Red;
                    }
                    else
                    {
                        TX_LO.Background = Brushes.White;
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

        // BD本振配置
        private void BD_LO_Text_Changed(object sender, RoutedEventArgs e)
        {
            if (BD_LO_Text.Text != "")
            {
                try
                {
                    double LO = double.Parse(BD_LO_Text.Text);
                    // Same scheme for BD: 1350 to 1700 MHz recomputes registers 62 and 63, 1000 to
                    // under 1350 or above 1700 turns red, and smaller partial input stays white.
                    if (LO > 1700)
                    {
                        BD_LO_Text.Background = Brushes.Red;
                    }
                    else if (LO >= 1350 && LO <= 1700)
                    {
                        BD_LO_Text.Background = Brushes.White;
                        Reg62_63_Count();
                    }
                    else if (LO >= 1000 && LO < 1350)
                    {
                        BD_LO_Text.Background = Brushes.Red;
                    }
                    else
                    {
                        BD_LO_Text.Background = Brushes.White;
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    BD_LO_Text.Text = BD_Default_LO.ToString();
                    BD_LO_Text.SelectAll();
                }
            }
        }

        // RX增益
        private void RX_Gain_Events(object sender, RoutedEventArgs e)
        {
            // Register 7 holds both the LNA and PGA indices, so either list change rewrites it
            // before the total is shown.
            Reg7_Count();
            RX_Gain_Show();
        }

        private void RX_AGC_Mode(object sender, RoutedEventArgs e)
        {
            // Clearing and refilling the list raises SelectionChanged, including a transient index
            // of -1, so the handler is detached during the rebuild and the register is computed
            // once afterwards.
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
                // Manual mode restores the 0 to 63 dB list with 45 dB selected; AGC mode leaves a
                // single automatic entry at index 0, which Reg7_Count then writes as PGA 0.
                RX_PGA_Gain.SelectedIndex = 45;
            }
            RX_PGA_Gain.SelectionChanged += RX_Gain_Events;
            Reg7_Count();
            RX_Gain_Show();
        }

        private void RX_Gain_Show()
        {
            if ( RX_AGC.IsChecked == true )
            {
                RX_Gain.Text = "自动调节";
            }
            else
            {
                // Total is LNA dB (index * 6 + 21) plus PGA dB (index), so the defaults give 4 * 6
                // + 21 + 45 = 90 dB.
                RX_Gain.Text = (RX_LNA_Gain.SelectedIndex * 6 + 21 + RX_PGA_Gain.SelectedIndex).ToString() + " dB";
            }
        }

        // TX增益
        private void TX_Gain_Events(object sender, SelectionChangedEventArgs e)
        {
            Reg8_Count();
            TX_Gain_Show();
        }

        private void TX_Gain_Show()
        {
            double TX_Gain = (TX_PPA_Gain.SelectedIndex - 4) * 6 + (TX_PGA_Gain.SelectedIndex - 3) * 0.4 + (TX_Dig_I.SelectedIndex - 63) * 0.1;
            // Rounding to one decimal removes the binary floating-point residue that the 0.4 and
            // 0.1 steps leave in the sum.
            TX_Gain = Math.Round(TX_Gain, 1);
            TX_Gain_I.Text = TX_Gain.ToString() + " dB";
            TX_Gain = (TX_PPA_Gain.SelectedIndex - 4) * 6 + (TX_PGA_Gain.SelectedIndex - 3) * 0.4 + (TX_Dig_Q.SelectedIndex - 63) * 0.1;
            TX_Gain = Math.Round(TX_Gain, 1);
            TX_Gain_Q.Text = TX_Gain.ToString() + " dB";
        }
        
        // BD本振
        private void BD_LO_Changed(object sender, RoutedEventArgs e)
        {
            // Calls the register-2 and BD synthesizer recomputations; the frequency used comes
            // from BD_LO_Text, not from this list.
            Reg2_Count();
            Reg62_63_Count();
        }

        // BD增益
        private void BD_AGC_Mode(object sender, RoutedEventArgs e)
        {
            // Detached while the list is rebuilt so Clear and the new selection do not run
            // BD_Gain_Events on transient indices.
            BD_PGA_Gain.SelectionChanged -= BD_Gain_Events;
            if ( BD_AGC.IsChecked == true )
            {
                BD_PGA_Gain.Items.Clear();
                BD_PGA_Gain.Items.Add("自动调节");
                BD_PGA_Gain.SelectedIndex = 0;
            }
            else
            {
                BD_PGA_Gain.Items.Clear();
                for ( int i = 0; i < 48; i++)
                {
                    BD_PGA_Gain.Items.Add(i.ToString() + " dB");
                }
                // Manual BD PGA offers 0 to 47 dB with 47 selected; after either branch registers
                // 52 and 53 and the display are refreshed once.
                BD_PGA_Gain.SelectedIndex = 47;
            }
            BD_PGA_Gain.SelectionChanged += BD_Gain_Events;
            Reg52_Count();
            Reg53_Count();
            BD_Gain_Show();
        }

        private void BD_Gain_Events(object sender, RoutedEventArgs e)
        {
            // AGC state is unchanged here, so only register 52 with the PGA and LNA fields needs
            // recomputing.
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
                // A non-zero LNA index adds (index + 1) * 4 dB, so index 3 with PGA 47 shows 63;
                // index 0 is the 0 dB entry and leaves only the PGA value. The text has no dB
                // suffix.
                if (BD_LNA_Gain.SelectedIndex != 0)
                {
                    BD_Gain.Text = ((BD_LNA_Gain.SelectedIndex + 1) * 4 + BD_PGA_Gain.SelectedIndex).ToString();
                }
                else
                {
                    BD_Gain.Text = BD_PGA_Gain.SelectedIndex.ToString();
                }
            }
        }

        // 寄存器具体计算操作
        private string RegCount(int[] code)
        {
            // code[0] is bit 19 and code[19] is bit 0, so each entry is weighted by 2^(19 -
            // position). NewRegCode leaves a whole field value in one entry, so the sum adds value
            // * 2^start: code[2] = 5 gives 5 * 2^17 = 0xA0000, the same as setting bits 17 and 19.
            double RegCount = 0;
            for (int j = 0; j < 4 * RegBytes; j++)
            {
                RegCount = RegCount + Math.Pow(2, j) * code[4 * RegBytes - 1 - j];
            }
            int Count = (int)RegCount;
            // Formatted as five upper-case hex digits, the width every register box and the serial
            // and export code expect.
            return Count.ToString("X5");
        }

        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears bits start to start + width - 1, then stores the whole value in the entry for
            // bit start; RegCount weights it by 2^start, so the field is correct only while value
            // < 2^width. The array is changed in place and returned.
            for (int j = strat; j < strat + width; j++)
            {
                code[4 * RegBytes - 1 - j] = 0; 
            }

            code[4 * RegBytes - 1 - strat] = value;

            return code;
        }

        private int Bool2Int(bool Boole)
        {
            if (Boole == true)
                return 1;
            else
                return 0;
        }

        private void RegsCount()
        {
            // 默认值寄存器配置
            Regs_Default_Changed();
            // 寄存器实时更新
            Reg1_Count();Reg2_Count();Reg3_4_Count();Reg5_6_Count();Reg7_Count();
            Reg8_Count();
            Reg12_Count();
            Reg16_Count();
            Reg29_Count();Reg36_Count();Reg37_Count();Reg52_Count();
            Reg53_Count();
            Reg62_63_Count();
        }

        // 固定寄存器默认值
        private void Regs_Default_Changed()
        {
            // These registers have no UI controls and are overwritten with fixed values, replacing
            // whatever the list file held.
            RegsList[9].Text = "C01E0";
            RegsList[20].Text = "FFEA0";
            RegsList[21].Text = "C2F0F";
            RegsList[24].Text = "FFFFC";
            RegsList[25].Text = "8203C";
            RegsList[26].Text = "9E440";
            RegsList[30].Text = "08600";

            RegsList[36].Text = "00000";
        }

        // 0x1寄存器配置
        private void Reg1_Count()
        {
            int i = 1;
            int[] RegCode = new int[4 * RegBytes];
            // Starts from the register's current text so bits not set below keep their values.
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // rx_iqiswap
            RegCode = NewRegCode(17, 1, RX_IQ_Mode.SelectedIndex, RegCode);
            // tx_iqiswap
            RegCode = NewRegCode(16, 1, TX_IQ_Mode.SelectedIndex, RegCode);
            // rx_gedg[0]
            RegCode = NewRegCode(15, 1, RX_GEDG.SelectedIndex, RegCode);
            // tx_gedg[0]
            RegCode = NewRegCode(14, 1, 1 - TX_GEDG.SelectedIndex, RegCode);
            // rx_en
            RegCode = NewRegCode(11, 1, RX_EN.SelectedIndex, RegCode);
            // tx_en
            RegCode = NewRegCode(10, 1, TX_EN.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x2寄存器配置
        private void Reg2_Count()
        {
            int i = 2;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // chan_sel[2:0]
            if ( BD_Switch.IsChecked == true )
            {
                RegCode = NewRegCode(17, 3, 5, RegCode);
            }
            else if ( RX_Switch.IsChecked == true && TX_Switch.IsChecked == true )
            {
                RegCode = NewRegCode(17, 3, 5, RegCode);
            }
            else if ( RX_Switch.IsChecked == true && TX_Switch.IsChecked == false )
            {
                RegCode = NewRegCode(17, 3, 3, RegCode);
            }
            else if ( RX_Switch.IsChecked == false && TX_Switch.IsChecked == true )
            {
                RegCode = NewRegCode(17, 3, 4, RegCode);
            }
            else if ( RX_Switch.IsChecked == false && TX_Switch.IsChecked == false )
            {
                RegCode = NewRegCode(17, 3, 1, RegCode);
            }
            // rx_lodiv2[1:0]
            RegCode = NewRegCode(15, 2, 3, RegCode);
            // rxlpf_rxbw[2:0]
            RegCode = NewRegCode(12, 3, RX_BW.SelectedIndex + 1, RegCode);
            // txlpf_txbw[2:0]
            RegCode = NewRegCode(9, 3, TX_BW.SelectedIndex + 1, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x3和0x4寄存器配置
        private void Reg3_4_Count()
        {
            int i = 3;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);

            double LO;
            // Unparsable LO text leaves registers 3 and 4 unchanged.
            if (!double.TryParse(RX_LO.Text, out LO)) return;
            double Divisor_N;
            // Every bandwidth except index 5 subtracts 0.24 MHz before the divisor is computed.
            // With the defaults, (1518 - 0.24) * 2 / 19.2 = 158.1.
            if ( RX_BW.SelectedIndex != 5 )
            {
                Divisor_N = (LO - 0.24) * 2 / Crystal_Value[RX_Crystal.SelectedIndex];
            }
            else
            {
                Divisor_N = LO * 2 / Crystal_Value[RX_Crystal.SelectedIndex];
            }

            // The tiny epsilon lets a divisor a hair under a whole number truncate up to it. With
            // 158.1, a0 = 158 and a1 = round(0.1 * (2^26 - 1)) = 6710886 = 0x666666.
            int a0 = (int)(Divisor_N + 0.0000000000001);
            int a1 = (int)((Divisor_N - a0) * (Math.Pow(2, 26) - 1) + 0.5);
            string S1 = a1.ToString("X7");
            // rx_frac_en[0]
            RegCode = NewRegCode(0, 6, (int)(a1 / Math.Pow(2, 20)), RegCode);
            // rx_divint[8:0]
            RegCode = NewRegCode(6, 9, a0, RegCode);

            RegsList[i].Text = RegCount(RegCode);
            // X7 gives seven hex digits; dropping the first two keeps the low 20 bits as register
            // 4, so 0666666 becomes 66666.
            RegsList[i + 1].Text = S1.Substring(2, 5);
        }        

        // 0x5和0x6寄存器配置
        private void Reg5_6_Count()
        {
            int i = 5;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);

            double LO;
            if (!double.TryParse(TX_LO.Text, out LO)) return;
            // TX uses no offset: 1675 * 2 / 19.2 = 174.479..., so 174 goes to bits 6 to 14 and the
            // fraction is split between register 5 and register 6 exactly as for RX.
            double Divisor_N = LO * 2 / Crystal_Value[TX_Crystal.SelectedIndex];

            int b0 = (int)(Divisor_N + 0.0000000000001);
            int b1 = (int)((Divisor_N - b0) * (Math.Pow(2, 26) - 1) + 0.5);
            string S1 = b1.ToString("X7");
            // tx_frac_en[0]
            RegCode = NewRegCode(0, 6, (int)(b1 / Math.Pow(2, 20)), RegCode);
            // tx_divint[8:0]
            RegCode = NewRegCode(6, 9, b0, RegCode);

            RegsList[i].Text = RegCount(RegCode);
            RegsList[i + 1].Text = S1.Substring(2, 5);
        }

        // 0x7寄存器配置
        private void Reg7_Count()
        {
            int i = 7;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // rx_lnaind[2:0]
            RegCode = NewRegCode(17, 3, RX_LNA_Gain.SelectedIndex, RegCode);
            // rx_pgaevgain_is_agc_state
            RegCode = NewRegCode(11, 1, Bool2Int(RX_AGC.IsChecked == false), RegCode);
            // rx_pgaevgain[5:0]
            RegCode = NewRegCode(3, 6, RX_PGA_Gain.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x8寄存器配置
        private void Reg8_Count()
        {
            int i = 8;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // tx_ppagain[2:0]
            RegCode = NewRegCode(17, 3, TX_PPA_Gain.SelectedIndex + 3, RegCode);
            // tx_pgagain[4:0]
            RegCode = NewRegCode(12, 5, TX_PGA_Gain.SelectedIndex, RegCode);
            // tx_digitalgain_i[5:0]
            RegCode = NewRegCode(6, 6, TX_Dig_I.SelectedIndex, RegCode);
            // tx_digitalgain_q[5:0]
            RegCode = NewRegCode(0, 6, TX_Dig_Q.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0xC寄存器配置
        private void Reg12_Count()
        {
        }

        // 0x10寄存器配置
        private void Reg16_Count()
        {
            int i = 16;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // segment_form      1---segment form, 0---complement code
            RegCode = NewRegCode(8, 1, RX_Code.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x11寄存器配置
        private void Reg17_Count()
        {
            int i = 17;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // Start_Delay/s*30.72MHz
            int StartCount = (int)(double.Parse(Delay_Start.Text) * 30.72 + 0.5);
            // Start_Delay
            RegCode = NewRegCode(0, 16, StartCount, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x12寄存器配置
        private void Reg18_Count()
        {
            int i = 18;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // End_Delay/s*30.72MHz
            int EndCount = (int)(double.Parse(Delay_End.Text) * 30.72 + 0.5);
            // End_Delay
            RegCode = NewRegCode(0, 16, EndCount, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x1D寄存器配置
        private void Reg29_Count()
        {
            int i = 29;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // pll_inloop_filter    0-external, 1-internal
            RegCode = NewRegCode(12, 1, LoopFilter.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x24寄存器配置
        private void Reg36_Count()
        {
            int i = 36;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // ref_clk_sel      0---inside, 1---outside
            RegCode = NewRegCode(19, 1, 0, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x25寄存器配置
        private void Reg37_Count()
        {
            int i = 37;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // ref_clk_div[7:0]
            int freq = 88;
            if ( Crystal_Value[RX_Crystal.SelectedIndex] == 19.2 )
            {
                freq = 88;
            }
            if ( Crystal_Value[RX_Crystal.SelectedIndex] == 26 )
            {
                freq = 119;
            }
            RegCode = NewRegCode(2, 8, freq, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x34寄存器配置
        private void Reg52_Count()
        {
            int i = 52;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // bd_pgagain[5:0]
            RegCode = NewRegCode(10, 6, BD_PGA_Gain.SelectedIndex, RegCode);
            // bd_lnaind[1:0]
            RegCode = NewRegCode(8, 2, BD_LNA_Gain.SelectedIndex, RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x35寄存器配置
        private void Reg53_Count()
        {
            int i = 53;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            // bd_agc_en
            RegCode = NewRegCode(10, 1, Bool2Int(BD_AGC.IsChecked == true), RegCode);

            RegsList[i].Text = RegCount(RegCode);
        }

        // 0x3E和0x3F寄存器配置
        private void Reg62_63_Count()
        {
            int i = 62;
            int[] RegCode = new int[4 * RegBytes];
            RegCode = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            
            double LO;
            if (!double.TryParse(BD_LO_Text.Text, out LO)) return;
            // Same divisor scheme as TX without an offset: the default 1571.328 * 2 / 19.2 =
            // 163.68 gives 163 in bits 6 to 14 and the fraction spread over registers 62 and 63.
            double Divisor_N = LO * 2 / Crystal_Value[BD_Crystal.SelectedIndex];

            int b0 = (int)Divisor_N;
            int b1 = (int)((Divisor_N - b0) * (Math.Pow(2, 26) - 1) + 0.5);
            string S1 = b1.ToString("X7");
            // bd_frac_en[0]
            RegCode = NewRegCode(0, 6, (int)(b1 / Math.Pow(2, 20)), RegCode);
            // bd_divint[8:0]
            RegCode = NewRegCode(6, 9, b0, RegCode);

            RegsList[i].Text = RegCount(RegCode);
            RegsList[i + 1].Text = S1.Substring(2, 5);
        }

        // 文件管理操作    
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Openfile = new SaveFileDialog();
            Openfile.Filter = "文本文件|*.txt";
            Openfile.RestoreDirectory = true;
            Openfile.CheckPathExists = true;

            if (Openfile.ShowDialog() == true)
            {
                FileStream SaveFile = System.IO.File.Open(Openfile.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SavwStream = new StreamWriter(SaveFile);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes five digits plus a tab per register with no line breaks, the
                    // 6-character slots that RegsList_Load and Load_SPIList_Click parse back.
                    SavwStream.Write(RegsList[i].Text + "\t");
                }
                SavwStream.Flush();
                SavwStream.Close();
                SaveFile.Close();
            }
        }

        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Openfile = new SaveFileDialog();
            Openfile.Filter = "文本文件|*.txt";
            Openfile.RestoreDirectory = true;
            Openfile.CheckPathExists = true;

            if (Openfile.ShowDialog() == true)
            {
                FileStream SaveFile = System.IO.File.Open(Openfile.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SavwStream = new StreamWriter(SaveFile);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    // One line per register: address, then the value split into 1, 2 and 2 digits,
                    // with the single digit zero-padded; B9200 at address 2 becomes
                    // 0x02,0x0B,0x92,0x00, and a value shorter than five characters makes
                    // Substring throw.
                    SavwStream.Write("0x" + i.ToString("X2") + ",");
                    SavwStream.Write("0x0" + RegsList[i].Text.Substring(0,1) + ",");
                    SavwStream.Write("0x" + RegsList[i].Text.Substring(1,2) + ",");
                    SavwStream.WriteLine("0x" + RegsList[i].Text.Substring(3,2) + ",");
                }
                SavwStream.Flush();
                SavwStream.Close();
                SaveFile.Close();
            }
        }

        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Openfile = new SaveFileDialog();
            Openfile.Filter = "文本文件|*.txt";
            Openfile.RestoreDirectory = true;
            Openfile.CheckPathExists = true;

            if (Openfile.ShowDialog() == true)
            {
                FileStream SaveFile = System.IO.File.Open(Openfile.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SavwStream = new StreamWriter(SaveFile);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Readable export, one "RegN", tab, value line per register; nothing in this
                    // window reads it back.
                    SavwStream.Write("Reg" + i + "\t");
                    SavwStream.WriteLine(RegsList[i].Text);
                }
                SavwStream.Flush();
                SavwStream.Close();
                SaveFile.Close();
            }
        }

        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Openfile = new OpenFileDialog();
            Openfile.Filter = "文本文件|*.txt";
            Openfile.RestoreDirectory = true;
            Openfile.CheckPathExists = true;

            if (Openfile.ShowDialog() == true)
            {
                FileStream OpenFile = System.IO.File.Open(Openfile.FileName, FileMode.Open, FileAccess.Read);
                StreamReader OpenRead = new StreamReader(OpenFile);
                string Open_Lines = OpenRead.ReadToEnd();
                try
                {
                    string dot = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Expects the Save_SPIList_Click layout: value i at character i * 6
                        // followed by one separator, which is compared with dot.
                        RegsList[i].Text = Open_Lines.Substring(i * (RegBytes + 1), RegBytes);
                        // On a separator mismatch the start-up list is reloaded over the values
                        // already copied and a message is shown; a file too short for 64 slots
                        // makes Substring throw and ends in the same reload.
                        if (String.Compare(Open_Lines.Substring(i * (RegBytes + 1) + RegBytes, 1), dot) != 0 && i < NumOfRegs)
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
                // Loaded values are only shown; controls and derived registers are not recomputed
                // from them.
                OpenRead.Close(); OpenFile.Close();
            }
        }

        // 串口配置
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the port: closing when open, otherwise pointing MainWindow's port at the
            // selected name with PortReset before opening. The LEDs then show the resulting state.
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

        // 读入板上所有寄存器
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int count = 0;
            bool flag = false;

            // Both this window's flag and the port's own IsOpen must agree before any bytes are
            // sent.
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {
                    Byte[] Bytes = new Byte[1];
                    Byte[] Bytesr = new Byte[1];
                    string resultr;
                    string Reg = "FF";
                    // Each register is one exchange of ten single bytes, each followed by a
                    // one-byte read, all on the UI thread, so the window blocks until every
                    // register is done or the retry limit is hit.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int n = 0; n < 10; n++)
                        {
                            // Bytes 0 to 6 form the request, with slot 3 set to 06 and slot 5 to
                            // the register address, and each reply must equal DealBackR[n].
                            if (n < 7)
                            {
                                if (DealRead[n] == "XX")
                                {
                                    switch (n)
                                    {
                                        case 3: Reg = "06"; break;
                                        case 5: Reg = i.ToString("X2"); break;
                                        default: break;
                                    }
                                }
                                else
                                {
                                    Reg = DealRead[n];
                                }
                                Bytes[0] = Convert.ToByte(Reg, 16);
                                MainWindow.Port1.Write(Bytes, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(Bytesr, 0, 1);
                                }
                                catch
                                {
                                    // A failed read is replaced with 0xE0, which equals none of
                                    // the checked DealBackR entries, so a timeout counts as a
                                    // mismatch.
                                    Bytesr[0] = 0xE0;
                                }
                                resultr = MainWindow.ToHexString(Bytesr);
                                if (resultr != DealBackR[n])
                                {
                                    // On a mismatch i-- and break restart the same register from
                                    // byte 0; count is cumulative over the whole read, and more
                                    // than 100 mismatches set flag to stop.
                                    count = count + 1;
                                    if (count > 100) flag = true;
                                    i--;
                                    break;
                                }
                            }
                            else
                            {
                                // Bytes 7 to 9 are sent as filler and their replies are the value:
                                // the first reply replaces the text, the second appends two digits
                                // and the third only its second hex digit. If ToHexString gives
                                // 12, 34 and 05, the text becomes 12345.
                                Reg = DealRead[n];
                                Bytes[0] = Convert.ToByte(Reg, 16);
                                MainWindow.Port1.Write(Bytes, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(Bytesr, 0, 1);
                                }
                                catch
                                {
                                    // Here a read failure itself restarts the register, since
                                    // there is no expected value to compare against.
                                    count = count + 1;
                                    if (count > 100) flag = true;
                                    i--;
                                    break;
                                }
                                resultr = MainWindow.ToHexString(Bytesr);
                                if (n == 7) RegsList[i].Text = resultr;
                                else
                                {
                                    if (n == 9) resultr = resultr.Substring(1, 1);
                                    RegsList[i].Text += resultr;
                                }
                            }
                        }
                        if (flag) break;
                    }
                    // Success is judged only by the total mismatch count, not by whether every
                    // register was read.
                    if (count <= 100)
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
        
        // 向板上写入所有寄存器
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int count = 0;
            bool flag = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {
                    Byte[] Bytes = new Byte[1];
                    Byte[] Bytesr = new Byte[1];
                    string Reg = "FF";
                    // Same retry scheme as reading: every reply, including for data bytes, must
                    // match DealBackS[n], and a mismatch restarts the current register.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int n = 0; n < 10; n++)
                        {
                            if (DealSend[n] == "XX")
                            {
                                switch (n)
                                {
                                    // Value B9200 is sent as B9, 20 and then the fifth digit
                                    // alone, which Convert.ToByte reads as 0x00.
                                    case 5: Reg = i.ToString("X2"); break;
                                    case 6: Reg = RegsList[i].Text.Substring(0, 2); break;
                                    case 7: Reg = RegsList[i].Text.Substring(2, 2); break;
                                    case 8: Reg = RegsList[i].Text.Substring(4, 1); break;
                                    default: break;
                                }
                            }
                            else
                            {
                                Reg = DealSend[n];
                            }
                            Bytes[0] = Convert.ToByte(Reg, 16);
                            MainWindow.Port1.Write(Bytes, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(Bytesr, 0, 1);
                            }
                            catch
                            {
                                // 0xE0 appears nowhere in DealBackS, so a timeout counts as a
                                // mismatch and triggers a retry.
                                Bytesr[0] = 0xE0;
                            }
                            if (MainWindow.ToHexString(Bytesr) != DealBackS[n])
                            {
                                count = count + 1;
                                if (count > 100) flag = true;
                                i--;
                                break;
                            }
                        }
                        if (flag) break;
                    }
                    if (count <= 100)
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

        private void RX_Ang_Click(object sender, RoutedEventArgs e)
        {
            // Register 12 is replaced whole: checked sets only bit 11 (00800), unchecked clears
            // it.
            if ( RX_Ang.IsChecked == true )
            {
                RegsList[12].Text = "00800";
            }
            else
            {
                RegsList[12].Text = "00000";
            }
        }

        private void OutputMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Any of the seven output-mode lists, RX_Code included, rewrites register 1 from all
            // of their current indices.
            Reg1_Count();
        }

        private void LoopFilter_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg29_Count();
        }

        private void RX_Code_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg16_Count();
        }
        
        private void Delay_Start_TextChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty text is skipped; 0 to 2000 updates register 17 and turns white, other
                // numbers turn red and leave the register unchanged.
                if (Delay_Start.Text != "")
                {
                double tmp = double.Parse(Delay_Start.Text);
                    if (tmp >=0 && tmp <=2000)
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
                RegsList[17].Text = "00000";
            }
        }

        private void Delay_End_TextChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same validation for the end delay, which drives register 18.
                if (Delay_End.Text != "")
                {
                    double tmp = double.Parse(Delay_End.Text);
                    if (tmp >= 0 && tmp <= 2000)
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
                // Same recovery as the start delay: text back to 0, then register 18 cleared to
                // 00000 as a whole.
                MessageBox.Show("请输入正确数值！");
                Delay_End.Text = "0";
                RegsList[18].Text = "00000";
            }
        }

        private void Delay_Start_Click(object sender, RoutedEventArgs e)
        {
            // Selecting all on mouse capture lets a new delay overwrite the old one in one go.
            Delay_Start.SelectAll();
        }

        private void Delay_End_Click(object sender, RoutedEventArgs e)
        {
            Delay_End.SelectAll();
        }
    }
}
