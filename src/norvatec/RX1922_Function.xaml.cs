/*
 * Builds a register editor window for a four-channel receiver chip with a sample-clock
 * synthesizer. On construction it lays out 37 register boxes, loads default hex values from a text
 * file, fills and links the option controls, then computes every register from those settings.
 * Each control handler follows one pattern: LastStep snapshots the affected registers, a
 * RegN_Count method rewrites their bit fields through NewRegCode and RegCount, and TipColor_Reset
 * colours what changed. Register values can be saved or loaded as text and INI files, and are
 * written to or read from the device one byte at a time over MainWindow's serial port, with each
 * reply byte checked. SamClock_Changed sets constant_Sam_val and SamClock_FDR, and Reg7_8_Count
 * reads them afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO.Ports;
using System.Resources;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX1922_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX1922_Function : Window
    {
        /// <summary>
        /// Section name for the Version key in saved INI files, and the chip name printed in the
        /// headers of exported register lists.
        /// </summary>
        private static String ChipName = "RX1922";
        /// <summary>
        /// Registers Reg0 to Reg36. This count sizes every per-register array and bounds the
        /// layout, file and serial loops.
        /// </summary>
        private static int NumOfRegs = 37;
        /// <summary>
        /// Hex characters per register. Six characters are three bytes, or 24 bits, so 4 * RegBytes
        /// is the bit-array length used by the register math. RegBytes + 1 is the stride of one
        /// register in a list file: the value plus one separator character.
        /// </summary>
        private static int RegBytes = 6;
        /// <summary>
        /// Register boxes per canvas column. With 37 registers this gives four columns holding 10,
        /// 10, 10 and 7.
        /// </summary>
        private static int ListRow = 10;

        /// <summary>
        /// Default register list. It is read at startup and re-read whenever a loaded list is
        /// rejected.
        /// </summary>
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX1922_RegsList.txt";

        /// <summary>
        /// Ten bytes sent for each register write, as hex pairs. Send_Regs_Click fills the "XX"
        /// slots: slot 5 with the register address and slots 6 to 8 with the three data bytes taken
        /// from the register text.
        /// </summary>
        private static string[] DealSend = { "AA", "02", "03", "07", "04","XX","XX","XX","XX", "55" };
        /// <summary>
        /// The byte expected back for each DealSend byte at the same position. Any mismatch makes
        /// Send_Regs_Click restart that register.
        /// </summary>
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Slots 0 to 6 form the read request header. Read_Regs_Click replaces the "XX" at slot 3
        /// with "07" and the one at slot 5 with the register index. Slots 7 to 9 are sent one at a
        /// time, and each reply byte becomes part of the register value.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Expected replies for read header slots 0 to 6. The "XX" slots carry register data and
        /// are never compared.
        /// </summary>
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// LO value in MHz, per the LO tooltip. It is restored when an LO box is left empty or
        /// cannot be parsed, and it falls inside the 1000 to 1700 band.
        /// </summary>
        private static double LO_Default_Value = 1222;
        /// <summary>
        /// Entries of the LO_Select combo boxes. The default index 1 shows 1225.
        /// </summary>
        private static double[] LO_Default_value = { 1165, 1225, 1530, 2450 }; //本振对应默认值
        /// <summary>
        /// Sample clock in MHz. It is restored when the box is emptied, cannot be parsed, or no
        /// divider setting can produce it.
        /// </summary>
        private static double SamCLock_Default_Value = 62;
        /// <summary>
        /// Reference clock choices in MHz. A Crystal combo's SelectedIndex indexes this array
        /// directly in the divider math, so the combo items must stay in this order.
        /// </summary>
        private static double[] Crystal_Value = { 10, 20, 25, 26, 30, 40, 62 };
        /// <summary>
        /// Labels for LoopFilter_R1. The eight entries match the 3-bit R1 field that Reg25_Count
        /// writes from the selected index.
        /// </summary>
        private static double[] R1_Val = { 4.32, 8.64, 12.96, 17.28, 21.6, 25.92, 30.24, 34.56 };
        /// <summary>
        /// Labels for LoopFilter_C1. Eight entries match its 3-bit field in Reg25.
        /// </summary>
        private static double[] C1_Val = { 130.5, 261.0, 391.5, 522.0, 652.5, 783.0, 913.5, 1044.0 };
        /// <summary>
        /// Labels for LoopFilter_C2. Sixteen entries match its 4-bit field in Reg25.
        /// </summary>
        private static double[] C2_Val = { 4.2, 8.4, 12.6, 16.8, 21.0, 25.2, 29.4, 33.6, 37.8, 42.0, 46.2, 50.4, 54.6, 58.8, 63.0, 67.2 };
        private static double[] R1_Sam_Val = { };
        private static double[] C1_Sam_Val = { };
        private static double[] C2_Sam_Val = { };

        //本振支持的范围
        private static int VCO_Min1 = 1000;
        /// <summary>
        /// LO_Changed uses the two bands 1000–1700 and 2000–2700 MHz. PhaseVSEL_Reset uses the span
        /// from VCO_Min1 to VCO_Max2 to pick its phase formula.
        /// </summary>
        private static int VCO_Max1 = 1700;
        private static int VCO_Min2 = 2000;
        private static int VCO_Max2 = 2700;

        /// <summary>
        /// Port2 is configured only by PortReset. All transfers in this window go through
        /// MainWindow.Port1.
        /// </summary>
        private static SerialPort Port2;
        /// <summary>
        /// True while the serial port is open, as returned by MainWindow.PortOpen or PortClose. It
        /// gates register reads and writes, and it tells Window_Closed whether to close the port.
        /// </summary>
        private bool COM_Bool;

        /// <summary>
        /// Visible current register values, six hex characters each. Every RegN_Count reads and
        /// rewrites these, and saves and serial writes take their data from here.
        /// </summary>
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden copy holding each register's value from before the latest change, written by
        /// LastStep. TipColor_Reset compares it with RegsList and sets its Background, which the
        /// Reg*_Live boxes are bound to.
        /// </summary>
        private TextBox[] BackGround = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden copy of the values loaded from the list file. CompareText marks in blue every
        /// register whose RegsList text differs from it.
        /// </summary>
        private TextBox[] DefaultList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];

        //关闭按键是否显示主菜单
        private bool OwnerShow = true;

        /// <summary>
        /// Matches the routed-event handler signature, so button clicks can be forwarded unchanged
        /// to subscribers of the events below.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        public event myDelegate support_Click;

        /// <summary>
        /// Sets the shared support contact fields on MainWindow, then raises support_Click. Both
        /// steps happen only when a subscriber exists, so the subscriber reads the values just set.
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
        /// Chip selection button. It reuses the select path, which raises RX1922_select_click and
        /// closes this window without showing the owner.
        /// </summary>
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            RX1922_Select_Click(sender, e);
        }

        public event myDelegate RX1922_select_click;

        /// <summary>
        /// Notifies any subscriber first, then clears OwnerShow so Window_Closed leaves the owner
        /// window hidden while it closes this one.
        /// </summary>
        private void RX1922_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX1922_select_click != null)
            {
                RX1922_select_click(sender, e);
            }

            OwnerShow = false;

            Window_Closed(sender, e);
        }


        /// <summary>
        /// Shared closing routine. It closes an open port, restores the owner window unless a chip
        /// switch is in progress, then closes this window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool)
            {
                // Closes the port here so it is not left open after the window goes away. The
                // returned state is stored back in COM_Bool.
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }

            if (OwnerShow)
            {
                Owner.Visibility = Visibility.Visible;
            }

            Close();
        }

        ///数据
        //////收发通道TextBox值和Label信息
        ///收发通道开关
        private CheckBox[] Switch_RX = new CheckBox[5];
        ///时钟分频
        private CheckBox[] Crystal_Div = new CheckBox[5];
        /// <summary>
        /// Per-channel control arrays are sized 5 and used at indexes 1 to 4. Index 0 holds the
        /// sample-clock controls for Crystal and Crystal_Div; for the other arrays it stays null,
        /// which is why every channel loop runs from 1.
        /// </summary>
        private CheckBox[] AGC_Switch = new CheckBox[5];
        private ComboBox[] Crystal = new ComboBox[5];
        private ComboBox[] LO_Mode = new ComboBox[5];
        private ComboBox[] Target = new ComboBox[5];
        private ComboBox[] TIA = new ComboBox[5];
        private ComboBox[] LO_Select = new ComboBox[5];
        private ComboBox[] PhaseVSEL = new ComboBox[5];
        private ComboBox[] PhaseRange = new ComboBox[5];
        /// <summary>
        /// LO boxes 2 to 4 are bound to LO[1], so all channels share one LO value.
        /// </summary>
        private TextBox[] LO = new TextBox[5];
        /// <summary>
        /// Each Gain box mirrors the text of its TIA combo through a binding set in
        /// ControlsBinding.
        /// </summary>
        private TextBox[] Gain_RX = new TextBox[5];
        /// <summary>
        /// Output buffer selectors for each channel. Reg16_18_20_22_Count writes them into
        /// registers 16, 18, 20 and 22.
        /// </summary>
        private ComboBox[] OBUFF_IMAIN_SEL = new ComboBox[5];
        private ComboBox[] OBUFF_ICOMP_SEL = new ComboBox[5];
        private ComboBox[] OBUFF_PC_SEL = new ComboBox[5];
        ///采样钟
        private int constant_val = 1;
        /// <summary>
        /// Reference prescale (1, 2, 4 or 5) that SamClock_Changed picks. Reg7_8_Count maps it to a
        /// 2-bit code.
        /// </summary>
        private int constant_Sam_val = 1;
        /// <summary>
        /// Feedback ratio of the sample-clock synthesizer. 310 equals the ratio SamClock_Changed
        /// derives for the default 62 MHz with the 10 MHz reference: 62 * 25 * 2 = 3100, and 3100 /
        /// 10 = 310.
        /// </summary>
        private double SamClock_FDR = 62 * 5;

        //数组
        private int[] SVNum = new int[20];

        /// <summary>
        /// The order matters. The layout creates the register TextBoxes, the list load fills them,
        /// and Default_Load then needs both to compute registers and colours.
        /// </summary>
        public RX1922_Function()
        {
            InitializeComponent();

            // Must run before RegsList_Load, because the load writes into the TextBoxes this
            // creates.
            RegsList_Layout(ListRow);
            RegsList_Load(RegsList_Path);

            // Runs last: it fills controls, attaches handlers and computes every register from the
            // loaded defaults.
            Default_Load();
        }

        //数据改变事件-start
        #region

        //默认加载-start
        #region
        /// <summary>
        /// 默认加载
        /// </summary>
        private void Default_Load()
        {
            TypeOfTrip.Content = "RX1922";

            //COM 数据
            COM_ComboBox.Items.Clear();
            // Lists the serial ports present now. The list is not refreshed later, so a port
            // plugged in after the window opens will not appear.
            String[] PortName = SerialPort.GetPortNames();

            for (int i = 0; i < PortName.Length; i++)
            {
                COM_ComboBox.Items.Add(PortName[i]);
            }

            // Selecting the first port fails when no port was found, and the catch turns that into
            // a message instead of an exception.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            // Maps the XAML controls into the indexed arrays. This must happen before the loops
            // below and every handler that reads channels by index.
            Switch_RX[1] = Switch_RX1;
            Switch_RX[2] = Switch_RX2;
            Switch_RX[3] = Switch_RX3;
            Switch_RX[4] = Switch_RX4;
            #region RX1开始
            #endregion

            LO_Mode[1] = LO_Mode_RX1;
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode[3] = LO_Mode_RX3;
            LO_Mode[4] = LO_Mode_RX4;

            
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[3] = LO_RX3;
            LO[4] = LO_RX4;

            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            Crystal[3] = Crystal_RX3;
            Crystal[4] = Crystal_RX4;
            Crystal[0] = Crystal_Sam;

            Crystal_Div[1] = Crystal_Div_1;
            Crystal_Div[2] = Crystal_Div_2;
            Crystal_Div[3] = Crystal_Div_3;
            Crystal_Div[4] = Crystal_Div_4;
            Crystal_Div[0] = Crystal_Div_0;

            AGC_Switch[1] = AGC_RX1;
            AGC_Switch[2] = AGC_RX2;
            AGC_Switch[3] = AGC_RX3;
            AGC_Switch[4] = AGC_RX4;

            Target[1] = Target_RX1;
            Target[2] = Target_RX2;
            Target[3] = Target_RX3;
            Target[4] = Target_RX4;

            TIA[1] = TIA_RX1;
            TIA[2] = TIA_RX2;
            TIA[3] = TIA_RX3;
            TIA[4] = TIA_RX4;
            Gain_RX[1] = Gain_RX1;
            Gain_RX[2] = Gain_RX2;
            Gain_RX[3] = Gain_RX3;
            Gain_RX[4] = Gain_RX4;

            LO_Select[1] = LO_Select1;
            LO_Select[2] = LO_Select2;
            LO_Select[3] = LO_Select3;
            LO_Select[4] = LO_Select4;

            PhaseRange[1] = PhaseRange1;
            PhaseRange[2] = PhaseRange2;
            PhaseRange[3] = PhaseRange3;
            PhaseRange[4] = PhaseRange4;

            PhaseVSEL[1] = PhaseVSEL1;
            PhaseVSEL[2] = PhaseVSEL2;
            PhaseVSEL[3] = PhaseVSEL3;
            PhaseVSEL[4] = PhaseVSEL4;

            OBUFF_IMAIN_SEL[1] = OBUFF_IMAIN_SEL1;
            OBUFF_IMAIN_SEL[2] = OBUFF_IMAIN_SEL2;
            OBUFF_IMAIN_SEL[3] = OBUFF_IMAIN_SEL3;
            OBUFF_IMAIN_SEL[4] = OBUFF_IMAIN_SEL4;

            OBUFF_ICOMP_SEL[1] = OBUFF_ICOMP_SEL1;
            OBUFF_ICOMP_SEL[2] = OBUFF_ICOMP_SEL2;
            OBUFF_ICOMP_SEL[3] = OBUFF_ICOMP_SEL3;
            OBUFF_ICOMP_SEL[4] = OBUFF_ICOMP_SEL4;

            OBUFF_PC_SEL[1] = OBUFF_PC_SEL1;
            OBUFF_PC_SEL[2] = OBUFF_PC_SEL2;
            OBUFF_PC_SEL[3] = OBUFF_PC_SEL3;
            OBUFF_PC_SEL[4] = OBUFF_PC_SEL4;

            

            // Fills each channel's controls with defaults. Handlers are attached later in
            // EventsAdd, so these selections do not trigger register updates; Regs_Count computes
            // everything afterwards.
            for (int i = 1; i <= 4; i++)
            {
                Switch_RX[i].IsChecked = true;

                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("低本振");
                LO_Mode[i].Items.Add("高本振");
                LO_Mode[i].SelectedIndex = 0;

                // The default LO of 1222 lies in the lower band, so Reg4_5_Count doubles it in its
                // divider math.
                LO[i].Text = LO_Default_Value.ToString();

                Crystal[i].Items.Clear();
                for (int j = 0; j < Crystal_Value.Length; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;

                Crystal_Div[i].IsChecked = true;

                AGC_Switch[i].IsChecked = false; 

                Target[i].Items.Clear();
                for (int j = 0; j <= 7; j++)
                {
                    Target[i].Items.Add((4.5 + j * 0.5).ToString("0.0") + " dBm");
                }
                // Items run from 4.5 to 8.0 dBm in 0.5 steps, so index 5 is 7.0 dBm. The index
                // goes into two 3-bit fields of Reg10.
                Target[i].SelectedIndex = 5;

                TIA[i].Items.Clear();
                // Adds 59 entries, 5.0 to 34.0 dB, then one more label at index 59. Index 20 is
                // 15.0 dB. Reg3_Count writes the index into a 6-bit field, which can hold indexes
                // 0 to 63.
                for (int j = 0; j <= 58; j++)
                {
                    TIA[i].Items.Add((5 + j * 0.5).ToString("0.0") + " dB");
                }
                TIA[i].Items.Add("47.6 dB");
                TIA[i].SelectedIndex = 20;

                // Hidden from the user, but Reg23_Count still writes the channel-1 selection into
                // Reg23 bit 23.
                LO_Mode[i].Visibility = Visibility.Hidden;

                LO_Select[i].Items.Clear();
                for (int j = 0; j < 4; j++)
                {
                    LO_Select[i].Items.Add(LO_Default_value[j].ToString());
                }
                LO_Select[i].SelectedIndex = 1;

                PhaseRange[i].Items.Clear();
                PhaseRange[i].Items.Add("小范围");
                PhaseRange[i].Items.Add("大范围");
                PhaseRange[i].SelectedIndex = 0;
                // PhaseVSEL_Reset rebuilds 512 entries and keeps the previous index, which is -1
                // here. Index 256 is then chosen; it works out to 0.00°, because entry 256 equals
                // AMin + 256 × |2·AMin|/512 = 0.
                PhaseVSEL_Reset(i);
                PhaseVSEL[i].SelectedIndex = 256;

            }
            #region RX1结束
            #endregion


            #region 采样钟开始
            #endregion
            // Slot 0 of Crystal and Crystal_Div holds the sample-clock controls.
            int i_cs = 0;
            //采样钟
            Switch_Sam.IsChecked = true;
            SamClockOutput_Switch.IsChecked = true;
            Crystal_Div[i_cs].IsChecked = true;
            SamClock.Text = SamCLock_Default_Value.ToString();

            Crystal[i_cs].Items.Clear();
            for (int j = 0; j < Crystal_Value.Length; j++)
            {
                Crystal[i_cs].Items.Add(Crystal_Value[j] + "MHz");
            }
            Crystal[i_cs].SelectedIndex = 0;


            // These match what SamClock_Changed derives for 62 MHz with a 10 MHz reference: k = 25
            // gives 62 × 50 = 3100 MHz and an output divider of 50.
            SamOutDIV.Text = ("50");
            SamVCO.Text = ("3100MHz");

            //公共项
            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            // Index 1 is the four-wire mode. Reg2_Count writes 1 − index into Reg2 bit 7, and
            // Reg36_Count writes the index itself into Reg36 bit 7.
            SPI_Select.SelectedIndex = 1;

            SPI_Select_1.Items.Clear();
            SPI_Select_1.Items.Add("三线SPI");
            SPI_Select_1.Items.Add("四线SPI");
            SPI_Select_1.SelectedIndex = 1;

            ChipsMode.Items.Clear();
            ChipsMode.Items.Add("外部本振");
            ChipsMode.Items.Add("内部本振");
            // Index 0 is external LO and 1 is internal. The index becomes Reg2 bit 21.
            ChipsMode.SelectedIndex = 1;

            SamClockDriver.Items.Clear();
            for (int j = 0; j <16; j++)
            {
                // Sixteen drive steps of 4.4 mA starting at 0. The selected index fills the 4-bit
                // field at Reg36 bits 16 to 19.
                SamClockDriver.Items.Add((4.4 * j).ToString() + " mA");
            }
            SamClockDriver.SelectedIndex = 7;

            LODriver.Items.Clear();
            for (int j = 0; j <8; j++)
            {
                // 12 to 26 mA in 2 mA steps, so index 4 is 20 mA. The index fills Reg34 bits 10 to
                // 12.
                LODriver.Items.Add((2*j+12).ToString() + " mA");
            }
            LODriver.SelectedIndex =4;

            //环路滤波器选择
            LoopFilter.Items.Clear();
            LoopFilter.Items.Add("外部");
            LoopFilter.Items.Add("内部");
            // Index 1 selects the internal filter. LoopFilter_SelectChanged sets LoopInter from
            // it, and LoopInter enables the R1, C1 and C2 boxes.
            LoopFilter.SelectedIndex = 1;

            LoopFilter_C1.Items.Clear();
            LoopFilter_C2.Items.Clear();
            LoopFilter_R1.Items.Clear();

            for (int j = 0; j <8; j++)
            {
                LoopFilter_R1.Items.Add(R1_Val[j] + " kΩ");
            }
            // Index 7 is 34.56 kΩ.
            LoopFilter_R1.SelectedIndex = 7;

            for (int j = 0; j <8; j++)
            {
                LoopFilter_C1.Items.Add(C1_Val[j] + " pF");
            }
            // Index 6 is 913.5 pF.
            LoopFilter_C1.SelectedIndex = 6;

            for (int j = 0; j <16; j++)
            {
                LoopFilter_C2.Items.Add(C2_Val[j] + " pF");
            }
            // Index 1 is 8.4 pF.
            LoopFilter_C2.SelectedIndex = 1;
            #region Item
            #endregion
            LoopFilter_Sam.Items.Clear();
            LoopFilter_Sam.Items.Add("外部");
            LoopFilter_Sam.Items.Add("内部");
            // Index 1 selects the internal sample-clock filter, which enables its R1, C1 and C2
            // boxes through LoopInter_Sam.
            LoopFilter_Sam.SelectedIndex = 1;

            LoopFilter_Sam_C1.Items.Clear();
            LoopFilter_Sam_C2.Items.Clear();
            LoopFilter_Sam_R1.Items.Clear();

            CP.Items.Clear();
            for (int j = 0; j < 32; j++)
            {
                // 32 entries, 100 to 3200, match the 5-bit field at Reg24 bits 19 to 23. Index 8
                // shows 900.
                CP.Items.Add(((j + 1) * 100).ToString());
            }
            CP.SelectedIndex = 8;
            for (int j = 0; j < 16; j++)
            {
                // 7.5 to 22.5 kΩ in 1 kΩ steps. The 16 entries fit the 4-bit field at Reg30 bits
                // 16 to 19.
                LoopFilter_Sam_R1.Items.Add((7.5 + j * 1).ToString() + " kΩ");
            }
            LoopFilter_Sam_R1.SelectedIndex = 0;


            for (int j = 0; j < 16; j++)
            {
                // 97.5 to 397.5 pF in 20 pF steps. Index 10 is 297.5 pF, and the index fills Reg30
                // bits 12 to 15.
                LoopFilter_Sam_C1.Items.Add((97.5 + j * 20).ToString() + " pF");
            }
            LoopFilter_Sam_C1.SelectedIndex = 10;

            for (int j = 0; j < 8; j++)
            {
                // 14.5 to 49.5 pF in 5 pF steps. Index 3 is 29.5 pF, and the index fills Reg30
                // bits 8 to 10.
                LoopFilter_Sam_C2.Items.Add((14.5 + j * 5).ToString() + " pF");
            }
            LoopFilter_Sam_C2.SelectedIndex = 3;
            #region 采样钟结束
            #endregion

            for (int i = 1; i <= 4; i++)
            {
                OBUFF_IMAIN_SEL[i].Items.Clear();
                OBUFF_ICOMP_SEL[i].Items.Clear();
                OBUFF_PC_SEL[i].Items.Clear();

                for (int j = 0; j < 8; j++)
                {
                    // Each label is its own index as three binary digits (index 5 shows "101"), so
                    // the text shows exactly what Reg16_18_20_22_Count writes.
                    OBUFF_IMAIN_SEL[i].Items.Add(Convert.ToString(j, 2).PadLeft(3, '0'));
                    OBUFF_ICOMP_SEL[i].Items.Add(Convert.ToString(j, 2).PadLeft(3, '0'));
                }

                for (int j = 0; j < 5; j++)
                {
                    // Labels start at 011, because Reg16_18_20_22_Count writes index + 3. Index 3
                    // shows 110 and writes 6.
                    OBUFF_PC_SEL[i].Items.Add(Convert.ToString(j + 3, 2).PadLeft(3, '0'));
                }

                OBUFF_IMAIN_SEL[i].SelectedIndex = 0;
                OBUFF_ICOMP_SEL[i].SelectedIndex = 7;
                OBUFF_PC_SEL[i].SelectedIndex = 3;
            }

            // Enablement and bindings come first, then handlers, and only then the full register
            // computation. Colouring runs last because it compares the computed values with the
            // loaded defaults.
            ControlsEnable();
            ControlsBinding();
            EventsAdd();
            Tooltips();
            Regs_Count();
            CompareText();

            ReadOnly_Mark();
        }
        #endregion

        //加载事件-end

        ///控件的提示-start
        #region
        private void Tooltips()
        {
            // Sets explanatory tooltips for the channel controls, and in the block below for the
            // sample-clock and mode controls. Nothing here affects register values.
            for (int i = 1; i <= 4; i++)
            {
                LO[i].ToolTip = "支持本振范围:\n1.0GHz~1.7GHz\n2.0GHz~2.7GHz";
                Switch_RX[i].ToolTip = "勾选表示通道打开\n反之表示通道关闭";
                Crystal[i].ToolTip = "所有通道采用同一参考时钟";
                AGC_Switch[i].ToolTip = "勾选表示AGC工作\n反之表示AGC关闭";
                Crystal_Div[i].ToolTip = "勾选表示采样参考钟启用1~64分频 \r\n"+
                                                 "反之表示采样参考钟不启用分频 \r\n"+
                                                 "勾选时本通道优先使用整数分频 \r\n"+
                                                 "若无法整数分频则启用1分频";
                Target[i].ToolTip = "所有接收通道目标值一致";
                TIA[i].ToolTip = "各通道增益独立控制";
            }

            {
                int i = 0;

                SamClock.ToolTip = "支持采样钟范围:\n38MHz~150MHz";
                Switch_Sam.ToolTip = "勾选表示芯片产生采样钟\n"+
                                                "反之表示芯片不产生采样钟";
                SamClockOutput_Switch.ToolTip = "勾选表示芯片输出采样钟\n" +
                                                "反之表示芯片不输出采样钟";
                Crystal[i].ToolTip = "所有通道采用同一参考时钟";
                Crystal_Div[i].ToolTip = "勾选表示采样参考钟启用1\\2\\4\\5分频\n" +
                                                 "反之表示采样参考钟不启用分频\n" +
                                                 "勾选时本通道优先使用整数分频\n" +
                                                 "若无法整数分频则启用1分频";
                ChipsMode.ToolTip = "从机模式:芯片需要从外部输入LO\n" +
                                    "主机模式:芯片向外部输出LO";
            }
        }
        #endregion
        ///控件的提示-end

        ///添加事件-start
        #region
        private void EventsAdd()
        {
            #region RX1开始
            #endregion

            // Attaches the per-channel handlers. Because Default_Load already set every control,
            // later user changes are what trigger register recomputation.
            for (int i = 1; i <= 4; i++)
            {
                Switch_RX[i].Click += Switch_RX_Click;

                LO[i].GotMouseCapture += LO_GotMouseCapture;
                LO[i].LostFocus += LO_LostFocus;
                LO[i].TextChanged += LO_Changed;

                Crystal_Div[i].Click += Crystal_Div_Click;

                Crystal[i].SelectionChanged += Crystal_Changed;

                LO_Mode[i].SelectionChanged += LO_Mode_Changed;

                AGC_Switch[i].Click += AGC_Click;

                Target[i].SelectionChanged += Target_Changed;

                TIA[i].SelectionChanged += TIA_Changed;

                PhaseRange[i].SelectionChanged += PhaseRange_Changed;

                PhaseVSEL[i].SelectionChanged += PhaseVSEL_Changed;

                OBUFF_IMAIN_SEL[i].SelectionChanged += OBUFF_SEL_Changed;
                OBUFF_ICOMP_SEL[i].SelectionChanged += OBUFF_SEL_Changed;
                OBUFF_PC_SEL[i].SelectionChanged += OBUFF_SEL_Changed;
            }

            // Each PhaseVSEL box already got one subscription from PhaseVSEL_Reset in
            // Default_Load, and the loop above added a second. Removing one here leaves exactly
            // one, so a single change does not run the register update twice.
            PhaseVSEL1.SelectionChanged -= PhaseVSEL_Changed;
            PhaseVSEL2.SelectionChanged -= PhaseVSEL_Changed;
            PhaseVSEL3.SelectionChanged -= PhaseVSEL_Changed;
            PhaseVSEL4.SelectionChanged -= PhaseVSEL_Changed;
            #region RX1结束
            #endregion

            #region 采样钟开始
            #endregion
            SamClock.GotMouseCapture += SamClock_GotMouseCapture;
            SamClock.LostFocus += SamCLock_LostFocus;

            Switch_Sam.Click += Switch_Sam_Click;
            SamClockOutput_Switch.Click += SamClockOutput_Switch_Click;

            SamClock.TextChanged += SamClock_Changed;
            Crystal_Div_0.Click += SamClockDiv_Click;
            // The sample-clock reference combo shares the channel handler, which recomputes both
            // the LO registers and the sample-clock registers.
            Crystal_Sam.SelectionChanged += Crystal_Changed;

            SPI_Select.SelectionChanged += SPI_Select_Changed;

            LO_Select1.SelectionChanged += LO_Select_Changed;

            ChipsMode.SelectionChanged += ChipsMode_Changed;

            LODriver.SelectionChanged += LODriver_SelectChanged;

            SamClockDriver.SelectionChanged += SamClockDriver_SelectChanged;

            LoopFilter.SelectionChanged += LoopFilter_SelectChanged;
            LoopFilter_R1.SelectionChanged += LoopFilter_Prama_SelectChanged;
            LoopFilter_C1.SelectionChanged += LoopFilter_Prama_SelectChanged;
            LoopFilter_C2.SelectionChanged += LoopFilter_Prama_SelectChanged;

            LoopFilter_Sam.SelectionChanged += LoopFilter_Sam_SelectChanged;
            LoopFilter_Sam_R1.SelectionChanged += LoopFilter_Sam_Prama_SelectChanged;
            LoopFilter_Sam_C1.SelectionChanged += LoopFilter_Sam_Prama_SelectChanged;
            LoopFilter_Sam_C2.SelectionChanged += LoopFilter_Sam_Prama_SelectChanged;
            #region 采样钟结束
            #endregion

            //SPI与Config读取及写入事件处理函数
            List_SaveButton.Click += Save_ListButton_Click;
            // CP changes rewrite Reg24.
            CP.SelectionChanged += CP_SelectChanged;
        }
        #endregion
        ///添加事件-end

        ///通道共用控件的数据联动-start
        #region
        private void ControlsBinding()
        {
            #region RX1开始
            #endregion

            // Channels 2 to 4 share channel 1's LO, LO mode, reference, prescale flag, AGC target,
            // AGC switch, LO selection and phase range. That is why several Count methods read
            // only index 1.
            LO[2].SetBinding(TextBox.TextProperty, new Binding("Text") { Source = LO[1] });
            LO[3].SetBinding(TextBox.TextProperty, new Binding("Text") { Source = LO[1] });
            LO[4].SetBinding(TextBox.TextProperty, new Binding("Text") { Source = LO[1] });

            LO_Mode[2].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Mode[1] });
            LO_Mode[3].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Mode[1] });
            LO_Mode[4].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Mode[1] });

            Crystal[2].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[1] });
            Crystal[3].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[1] });
            Crystal[4].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[1] });
            // The sample-clock reference follows channel 1's choice. SamClock_Changed reads
            // Crystal[1] for its math.
            Crystal[0].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[1] });

            Crystal_Div[2].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = Crystal_Div[1] });
            Crystal_Div[3].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = Crystal_Div[1] });
            Crystal_Div[4].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = Crystal_Div[1] });

            Target[2].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });
            Target[3].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });
            Target[4].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });

            AGC_Switch[2].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = AGC_Switch[1] });
            AGC_Switch[3].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = AGC_Switch[1] });
            AGC_Switch[4].SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Source = AGC_Switch[1] });

            SPI_Select_1.SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = SPI_Select });

            LO_Select[2].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Select[1] });
            LO_Select[3].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Select[1] });
            LO_Select[4].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Select[1] });

            PhaseRange[2].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = PhaseRange[1] });
            PhaseRange[3].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = PhaseRange[1] });
            PhaseRange[4].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = PhaseRange[1] });


            for (int i = 1; i <= 4; i++)
            {
                // Turning off a channel disables its LO, mode, reference, prescale, AGC and gain
                // controls. Target and TIA enablement is handled separately in ControlsEnable.
                LO[i].SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });
                LO_Mode[i].SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });
                Crystal[i].SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });
                Crystal_Div[i].SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });
                AGC_Switch[i].SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });
                Gain_RX[i].SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_RX[i] });

            }
            #region RX1结束
            #endregion

            #region 采样钟开始
            #endregion
            Crystal_Sam.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_Sam });
            SamClock.SetBinding(TextBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_Sam });
            Crystal_Div_0.SetBinding(CheckBox.IsEnabledProperty, new Binding("IsChecked") { Source = Switch_Sam });
            // Each gain box displays the text of its channel's TIA selection.
            for (int i = 1; i <= 4; i++)
            {
                Gain_RX[i].SetBinding(TextBox.TextProperty, new Binding("Text") { Source = TIA[i] });
            }
            // The PLL loop filter values can be edited only while LoopInter is checked, that is,
            // while the internal filter is selected.
            LoopFilter_R1.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter });
            LoopFilter_C1.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter });
            LoopFilter_C2.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter });


            LoopFilter_Sam_R1.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter_Sam });
            LoopFilter_Sam_C1.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter_Sam });
            LoopFilter_Sam_C2.SetBinding(ComboBox.IsEnabledProperty, new Binding("IsChecked") { Source = LoopInter_Sam });

            {
                // The Reg*_Live boxes mirror register text, so a register shown beside its
                // controls updates whenever a Count method rewrites it.
                Reg2_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
                Reg2_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
                Reg2_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
                Reg2_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
                Reg2_Live5.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
                Reg2_Live6.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });

                Reg3_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
                Reg3_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
                Reg3_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
                Reg3_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });

                Reg4_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
                Reg4_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
                Reg4_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
                Reg4_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });

                Reg5_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
                Reg5_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
                Reg5_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
                Reg5_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });

                Reg6_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
                Reg6_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
                Reg6_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
                Reg6_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });

                Reg7_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
                Reg8_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });

                Reg9_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
                Reg9_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
                Reg9_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
                Reg9_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });

                Reg10_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });
                Reg10_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });
                Reg10_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });
                Reg10_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });

                Reg13_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[13] });

                Reg16_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
                Reg18_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[18] });
                Reg20_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[20] });
                Reg22_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[22] });

                Reg23_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
                Reg23_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
                Reg23_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
                Reg23_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });

                Reg24_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[24] });

                Reg25_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[25] });

                Reg30_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[30] });

                Reg34_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[34] });
                Reg34_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[34] });
                Reg34_Live3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[34] });
                Reg34_Live4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[34] });


                Reg36_Live1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
                Reg36_Live2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
            }

            {
                // The live boxes take their colour from the hidden BackGround snapshot, which
                // turns green-yellow when TipColor_Reset flags the register as changed.
                Reg2_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
                Reg2_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
                Reg2_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
                Reg2_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
                Reg2_Live5.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
                Reg2_Live6.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });

                Reg3_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
                Reg3_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
                Reg3_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
                Reg3_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });

                Reg4_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
                Reg4_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
                Reg4_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
                Reg4_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });

                Reg5_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });
                Reg5_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });
                Reg5_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });
                Reg5_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });

                Reg6_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });
                Reg6_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });
                Reg6_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });
                Reg6_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });

                Reg7_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[7] });
                Reg8_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[8] });

                Reg9_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[9] });
                Reg9_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[9] });
                Reg9_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[9] });
                Reg9_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[9] });

                Reg10_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[10] });
                Reg10_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[10] });
                Reg10_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[10] });
                Reg10_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[10] });


                Reg13_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[13] });

                Reg16_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
                Reg18_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[18] });
                Reg20_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[20] });
                Reg22_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[22] });

                Reg23_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[23] });
                Reg23_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[23] });
                Reg23_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[23] });
                Reg23_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[23] });

                Reg24_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[24] });

                Reg25_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[25] });

                Reg30_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[30] });

                Reg34_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[34] });
                Reg34_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[34] });
                Reg34_Live3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[34] });
                Reg34_Live4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[34] });

                Reg36_Live1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
                Reg36_Live2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            }
        }
        #endregion
        ///通道共用控件的数据联动-end

        ///Write或Read布局加载-start
        #region
        private void RegsList_Layout(int row)
        {
            // Places one label per register column by column. The inner loop fills up to row
            // slots, and the outer loop moves to the next column each time. Example: Reg13 falls
            // in column 1 at row 3, so its label sits at top 3 × 35 + 33 = 138 and left 150 + 48 =
            // 198.
            int columns = 0;
            for (int i = 0; i < NumOfRegs; columns++)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[i] = new Label();
                    string content = "Reg" + i;
                    RegsLabel[i].Content = content;
                    RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], j * 35 + 33);
                    Canvas.SetLeft(RegsLabel[i], columns * 150 + 48);
                    i++;
                }
            }

            int columns1 = 0;
            for (int i = 0; i < NumOfRegs; columns1++)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    // The snapshot layer sits at the same position as RegsList and stays hidden.
                    // Only its Text and Background are used, for comparison and bindings.
                    BackGround[i] = new TextBox();
                    BackGround[i].Width = 64;
                    BackGround[i].Height = 21;
                    BackGround[i].FontFamily = new FontFamily("Microsoft YaHei");
                    BackGround[i].IsReadOnly = true;
                    BackGround[i].VerticalContentAlignment = VerticalAlignment.Center;
                    BackGround[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    BackGround[i].Text = i.ToString("G");
                    BackGround[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(BackGround[i]);
                    Canvas.SetTop(BackGround[i], j * 35 + 35);
                    Canvas.SetLeft(BackGround[i], columns1 * 150 + 95);
                    BackGround[i].Visibility = Visibility.Hidden;
                    i++;
                }
            }

            int columns2 = 0;
            for (int i = 0; i < NumOfRegs; columns2++)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    // The default-value layer is likewise hidden under RegsList and serves only
                    // CompareText.
                    DefaultList[i] = new TextBox();
                    DefaultList[i].Width = 64;
                    DefaultList[i].Height = 21;
                    DefaultList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    DefaultList[i].IsReadOnly = true;
                    DefaultList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    DefaultList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    DefaultList[i].Text = i.ToString("G");
                    DefaultList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(DefaultList[i]);
                    Canvas.SetTop(DefaultList[i], j * 35 + 35);
                    Canvas.SetLeft(DefaultList[i], columns2 * 150 + 95);
                    DefaultList[i].Visibility = Visibility.Hidden;
                    i++;
                }
            }

            int columns3 = 0;
            for (int i = 0; i < NumOfRegs; columns3++)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    // Added last, so these visible boxes draw on top of the two hidden layers at
                    // the same coordinates.
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    RegsList[i].Text = i.ToString("G");
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 35 + 35);
                    Canvas.SetLeft(RegsList[i], columns3 * 150 + 95);
                    i++;
                }
            }
        }
        #endregion
        ///Write或Read布局加载-end

        ///加载列表-start
        #region
        private void RegsList_Load(string Path)
        {
            // OpenOrCreate creates an empty file when none exists, instead of failing.
            FileStream fs1 = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // 37 × 7 = 259 bytes: six hex characters plus one separator per register. Bytes past
            // the end of a shorter file stay zero, so those registers get text decoded from zero
            // bytes.
            byte[] data = new byte[NumOfRegs * (RegBytes + 1)];   //读取16进制字母数，即16位（4段）连起来的数据
            fs1.Read(data, 0, data.Length);

            for (int i = 0; i < NumOfRegs; i++)
            {
                // Register i starts at offset i × 7 and takes six bytes. The separator byte is
                // skipped without being checked.
                string text = System.Text.Encoding.UTF8.GetString(data, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = text;
                // All three layers start equal, so after loading nothing is coloured as changed or
                // as different from default.
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }

            fs1.Close();
            fs1.Dispose();
        }
        #endregion
        ///加载列表-end

        ///列表Write或Read保存-start
        #region
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes all 37 values separated by tabs, in the same 6 + 1 layout that RegsList_Load
            // and Load_SPIList_Click read back. StreamWriter defaults to UTF-8 without a
            // byte-order mark, so the offsets are not shifted.
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write(RegsList[i].Text + "\t");
                }
                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }

        /// <summary>
        /// Writes all values on one line as comma-separated C-style hex literals, such as 0x123456.
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }
                sw.Flush();
                sw.Close();
                fs2.Close();
            }

        }

        /// <summary>
        /// Writes one line per register: the address byte, then the three data bytes. Each
        /// Substring assumes the register text is exactly six hex characters.
        /// </summary>
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }

        /// <summary>
        /// Writes "RegN", a tab, then the value, one register per line.
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("Reg" + i + "\t");
                    sw.WriteLine(RegsList[i].Text);
                }
                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }

        /// <summary>
        /// Opens the format chooser window and routes each of its four confirmations to a matching
        /// writer. Every click creates a new chooser with its own subscriptions.
        /// </summary>
        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            RegsListSave RL = new RegsListSave();
            RL.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            RL.Show();
            RL.Topmost = true;
            RL.formatConfirm1 += Save_List_Format1;
            RL.formatConfirm2 += Save_List_Format2;
            RL.formatConfirm3 += Save_List_Format3;
            RL.formatConfirm4 += Save_List_Format4;

        }

        /// <summary>
        /// Format 1 is the tab-separated single-line list, the same as Save_SPIList_Click.
        /// </summary>
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write(RegsList[i].Text + "\t");
                }

                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }

        /// <summary>
        /// Format 2 writes address plus three data bytes per line, then a block comment describing
        /// the layout for whoever reads the file.
        /// </summary>
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;
            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容："+ ChipName + "芯片寄存器列表");
                // The count and index range come from NumOfRegs, so the header stays correct if
                // the register count changes.
                sw.WriteLine("文件包含寄存器数量："+ NumOfRegs + " (Reg0~Reg" + (NumOfRegs-1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t第二个0xXX：表示寄存器高8bits数据");
                sw.WriteLine("\t第三个0xXX：表示寄存器中8bits数据");
                sw.WriteLine("\t第四个0xXX：表示寄存器低8bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs2.Close();
            }

        }

        /// <summary>
        /// Format 3 writes 24-bit literals, ten per line: the line break is written after every
        /// tenth entry, that is, whenever (i + 1) is a multiple of 10.
        /// </summary>
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    if (((i + 1) % 10) == 0)
                    {
                        sw.Write("\n");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容："+ ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量："+ NumOfRegs + " (Reg0~Reg" + (NumOfRegs-1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t0xXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }

        /// <summary>
        /// Format 4 puts the address byte in front of the data in one 32-bit literal. Register 12
        /// holding "123456" becomes 0x0C123456.
        /// </summary>
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "文本文件|*.txt";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(SFD1.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs2);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if (((i + 1) % 10) == 0)
                    {
                        sw.Write("\n");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容："+ ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量："+ NumOfRegs + " (Reg0~Reg" + (NumOfRegs-1) +")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs2.Close();
            }
        }


        /// <summary>
        /// Loads a tab-separated list into RegsList only. BackGround and DefaultList keep their
        /// values, so CompareText afterwards shows the loaded registers that differ from defaults.
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog OFD1 = new OpenFileDialog();
            OFD1.Filter = "文本文件|*.txt";
            OFD1.RestoreDirectory = true;
            OFD1.CheckPathExists = true;

            if (OFD1.ShowDialog() == true)
            {
                FileStream fs2 = File.Open(OFD1.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs2);
                String sr_read = sr.ReadToEnd();

                try
                {
                    String test = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Takes six characters at offset i × 7, the layout written by the
                        // tab-separated save.
                        RegsList[i].Text = sr_read.Substring(i * (RegBytes + 1), RegBytes);
                        // The character after each value is checked against the test separator. A
                        // mismatch restores the whole default list and stops, discarding any
                        // registers already taken from the file.
                        if (String.Compare(sr_read.Substring(i * (RegBytes + 1) + RegBytes, 1), test) != 0 && i < NumOfRegs)
                        {
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    // A file too short for 37 registers makes Substring throw. It gets the same
                    // handling: the default list is restored and a message is shown.
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }

                sr.Close();
                fs2.Close();
            }
        }
        #endregion
        ///列表Write或Read保存-end

        ///配置文件Save或Load-start
        #region
        private void Save_Config(object sender, RoutedEventArgs e)
        {

            // Saves the control settings as combo indexes and 0/1 flags in per-channel and shared
            // INI sections, plus all register values. A version key allows a mismatched file to be
            // refused on load.
            SaveFileDialog SFD1 = new SaveFileDialog();
            SFD1.Filter = "Ini文件|*.ini";
            SFD1.RestoreDirectory = true;
            SFD1.CheckPathExists = true;

            if (SFD1.ShowDialog() == true)
            {
                String Path = SFD1.FileName;

                INI.WriteIni(ChipName, "Version", MainWindow.Version, Path);

                #region RX1开始
                #endregion
                for (int i = 1; i <= 4; i++)
                {
                    // Each channel gets its own section, named by appending the channel number.
                    INI.WriteIni("接收通道CH" + i.ToString(), "通道开关", bool2int(Switch_RX[i].IsChecked ?? false).ToString(), Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "通道本振", LO[i].Text, Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "AGC开关", bool2int(AGC_Switch[i].IsChecked??false).ToString(), Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "AGC目标值", Target[i].SelectedIndex.ToString(), Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "RF增益", TIA[i].SelectedIndex.ToString(), Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "移相器范围", PhaseRange[i].SelectedIndex.ToString(), Path);
                    INI.WriteIni("接收通道CH" + i.ToString(), "相位调节", PhaseVSEL[i].SelectedIndex.ToString(), Path);
                }
                #region RX1结束
                #endregion


                #region 采样钟开始
                #endregion
                INI.WriteIni("采样钟", "采样钟开关", bool2int(Switch_Sam.IsChecked ?? false).ToString(), Path);
                INI.WriteIni("采样钟", "采样钟输出使能", bool2int(SamClockOutput_Switch.IsChecked ?? false).ToString(), Path);
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, Path);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDriver.SelectedIndex.ToString(), Path);

                // The shared reference is saved from Crystal_Sam, which is bound to channel 1's
                // reference.
                INI.WriteIni("公共项", "参考时钟", Crystal_Sam.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "参考钟预分频", bool2int(Crystal_Div_0.IsChecked ?? false).ToString(), Path);
                INI.WriteIni("公共项", "SPI模式", SPI_Select.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "芯片工作模式", ChipsMode.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "LO驱动能力选择", LODriver.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "环路滤波器选择", LoopFilter.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "环路滤波器R1", LoopFilter_R1.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "环路滤波器C1", LoopFilter_C1.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "环路滤波器C2", LoopFilter_C2.SelectedIndex.ToString(), Path);
                INI.WriteIni("公共项", "CP电流", CP.SelectedIndex.ToString(), Path);
                #region 采样钟结束
                #endregion

                // Register text is saved as is, so values the user wrote through the controls and
                // values read from the chip are both kept.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i.ToString(), RegsList[i].Text, Path);
                }
            }
        }

        /// <summary>
        /// Loads a configuration only if its Version key equals MainWindow.Version. Otherwise
        /// nothing is changed and one message is shown.
        /// </summary>
        private void Load_Config(object sender, RoutedEventArgs e)
        {
            OpenFileDialog OFD1 = new OpenFileDialog();
            OFD1.Filter = "Ini文件|*.ini";
            OFD1.RestoreDirectory = true;
            OFD1.CheckFileExists = true;
            OFD1.CheckPathExists = true;

            if (OFD1.ShowDialog() == true)
            {
                String Path = OFD1.FileName;

                if (MainWindow.Version == INI.ReadIni(ChipName, "Version", Path))
                {
                    #region RX1开始
                    #endregion
                    for (int i = 1; i <= 4; i++)
                    {
                        // Setting each control fires its handler, which recomputes the matching
                        // registers. The register loop at the end then overwrites them with the
                        // saved values, so the file's register text wins.
                        Switch_RX[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "通道开关", Path));
                        LO[i].Text = INI.ReadIni("接收通道CH" + i.ToString(), "通道本振", Path);
                        AGC_Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "AGC开关", Path));
                        Target[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "AGC目标值", Path));
                        TIA[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "RF增益", Path));
                        PhaseRange[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "移相器范围", Path));
                        PhaseVSEL[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "相位调节", Path));

                    }
                    #region RX1结束
                    #endregion

                    #region 采样钟开始
                    #endregion
                    Switch_Sam.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", Path));
                    SamClockOutput_Switch.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出使能", Path));
                    SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", Path);
                    SamClockDriver.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", Path));

                    // Restored through Crystal_Sam, whose binding to Crystal[1] links it to the
                    // channel references.
                    Crystal_Sam.SelectedIndex = int.Parse(INI.ReadIni("公共项", "参考时钟", Path));
                    Crystal_Div_0.IsChecked = str2bool(INI.ReadIni("公共项", "参考钟预分频", Path));
                    SPI_Select.SelectedIndex = int.Parse(INI.ReadIni("公共项", "SPI模式", Path));
                    ChipsMode.SelectedIndex = int.Parse(INI.ReadIni("公共项", "芯片工作模式", Path));
                    LODriver.SelectedIndex = int.Parse(INI.ReadIni("公共项", "LO驱动能力选择", Path));
                    LoopFilter.SelectedIndex = int.Parse(INI.ReadIni("公共项", "环路滤波器选择", Path));
                    LoopFilter_R1.SelectedIndex = int.Parse(INI.ReadIni("公共项", "环路滤波器R1", Path));
                    LoopFilter_C1.SelectedIndex = int.Parse(INI.ReadIni("公共项", "环路滤波器C1", Path));
                    LoopFilter_C2.SelectedIndex = int.Parse(INI.ReadIni("公共项", "环路滤波器C2", Path));
                    CP.SelectedIndex = int.Parse(INI.ReadIni("公共项", "CP电流", Path));
                    #region 采样钟结束
                    #endregion

                    // Runs last, after all control handlers have fired.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i.ToString(), Path);
                    }
                }
                else
                {
                    MessageBox.Show("配置文件错误!\n" + "或\n" + "配置文件版本与当前版本不符!");
                }
            }
        }
        #endregion
        ///配置文件Save或Load-end

        ///COM通断-start
        #region
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the port through MainWindow's helpers. PortReset reconfigures the port for
            // the selected name before each open, and the LEDs show the resulting state.
            if (COM_Bool == true)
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
        #endregion
        ///COM通断-end

        ///Read或Write-start
        #region
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Reads all registers from the chip into RegsList. Each register needs seven header
            // bytes echoed exactly as DealBackR expects, then three reply bytes that form its six
            // hex characters.
            Mouse.SetCursor(Cursors.Wait);

            int t = 0;
            bool back = false;

            // The port must be both marked open here and actually open on MainWindow.Port1.
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {

                    #region Config
                    #endregion

                    byte[] ReadHex = new byte[1];
                    byte[] Receive = new byte[1];
                    string ReceiveHex;
                    string sendHex = "FF";
                    // t counts failed bytes across the whole read, not per register. After more
                    // than 200 failures the read stops and reports an error.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int s = 0; s < 10; s++)              //此处s为读顺序
                        {
                            // Header slots 0 to 6 are sent and checked in this branch. The
                            // continue skips the data handling below, so header replies never
                            // reach RegsList.
                            if (s < 7)
                            {
                                if (DealRead[s] == "XX")
                                {
                                    switch (s)
                                    {
                                        case 3:
                                            // Slot 3 carries a fixed value, and slot 5 carries the
                                            // register index in hex. Register 10 sends "0A".
                                            sendHex = "07";//此处对应SPI地址
                                            break;
                                        case 5:
                                            sendHex = i.ToString("X2");
                                            break;
                                        default:

                                            break;
                                    }
                                }
                                else
                                {
                                    sendHex = DealRead[s];
                                }

                                ReadHex[0] = (byte)Convert.ToByte(sendHex, 16);
                                MainWindow.Port1.Write(ReadHex, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(Receive, 0, 1);
                                }
                                catch
                                {
                                    // A timed-out or failed read becomes 0xE0. That value appears
                                    // nowhere in DealBackR, so it counts as a mismatch.
                                    Receive[0] = (byte)Convert.ToByte("E0", 16);
                                }
                                ReceiveHex = MainWindow.ToHexString(Receive);
                                if (ReceiveHex == DealBackR[s])
                                {
                                    continue;
                                }
                                else
                                {
                                    t++;
                                    if (t > 200)
                                    {
                                        back = true;
                                    }

                                    // Decrementing i before the break makes the for loop's
                                    // increment land on the same register, so the whole request is
                                    // resent from slot 0.
                                    i--;
                                    break;
                                }

                            }
                            else
                            {
                                sendHex = DealRead[s];
                            }

                            // Data slots 7 to 9: the filler byte from DealRead is sent, and the
                            // reply byte is kept as register data.
                            ReadHex[0] = (byte)Convert.ToByte(sendHex, 16);
                            MainWindow.Port1.Write(ReadHex, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(Receive, 0, 1);

                            }
                            catch
                            {
                                // A failed data read also retries the register from its first
                                // byte.
                                t++;
                                if (t > 200)
                                {
                                    back = true;
                                }

                                i--;
                                break;
                            }
                            ReceiveHex = MainWindow.ToHexString(Receive);


                            // Slot 7 replaces the old text and slots 8 and 9 append to it, so a
                            // retried register starts fresh instead of growing. If the read stops
                            // after too many failures, the register being read may be left
                            // partial.
                            if (s == 7)
                            {
                                RegsList[i].Text = ReceiveHex;
                            }
                            else
                            {
                                RegsList[i].Text += ReceiveHex;
                            }

                        }
                        if (back)
                        {
                            break;
                        }
                    }
                    // Success is judged only by the total failure count. Completing with up to 200
                    // retries still reports done.
                    if (t <= 200)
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
        /// Writes every register to the chip as ten bytes each, checking the reply to each byte
        /// against DealBackS and retrying a register from its first byte on any mismatch. Total
        /// failures above 200 stop the write.
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);

            int t = 0;
            bool back = false;

            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int j = 1; j <= 1; j++)
                {

                    #region Config
                    #endregion

                    byte[] ReadHex = new byte[1];
                    byte[] Receive = new byte[1];
                    string sendHex = "FF";
                    int q;

                    int[] LDENcode = MainWindow.HexToBin_up(RegsList[23].Text, 4 * RegBytes);
                    int LDENBin = MainWindow.BinToDec(new int[] { LDENcode[7] });

                    // The loop starts at -1 so that Reg23, with bit 15 forced to 1, is sent once
                    // before the normal pass over Reg0 to Reg36, which sends Reg23 again.
                    for (int i = -1; i < NumOfRegs; i++)
                    {
                        if (i == -1)
                        {
                            q = 23;
                            int sn = 23;
                            int[] code = new int[4 * RegBytes];
                            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
                            code = NewRegCode(15, 1, 1, code);
                            // This rewrites the on-screen Reg23 text, so the forced bit also shows
                            // in RegsList and goes into later saves.
                            RegsList[sn].Text = RegCount(code);
                        }
                        else
                        {
                            q = i;
                        }

                        for (int s = 0; s < 10; s++)          //此处s为读写顺序
                        {
                            if (DealSend[s] == "XX")
                            {
                                switch (s)
                                {
                                    // Slot 5 carries the address; slots 6 to 8 split the six hex
                                    // characters into the high, middle and low bytes.
                                    case 5:
                                        sendHex = q.ToString("X2");
                                        break;
                                    case 6:
                                        sendHex = RegsList[q].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        sendHex = RegsList[q].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        sendHex = RegsList[q].Text.Substring(4, 2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                sendHex = DealSend[s];
                            }

                            ReadHex[0] = (byte)Convert.ToByte(sendHex, 16);
                            MainWindow.Port1.Write(ReadHex, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(Receive, 0, 1);
                            }
                            catch
                            {
                                // A failed read is turned into 0xE0, which no DealBackS slot
                                // expects, so it is handled as a mismatch.
                                Receive[0] = (byte)Convert.ToByte("E0", 16);
                            }

                            if (ToHexString(Receive) != DealBackS[s])
                            {
                                t++;
                                if (t > 200)
                                {
                                    back = true;
                                }
                                // Retries the same register. When i is -1 this repeats the Reg23
                                // pre-step, which is harmless because it sets a bit that is
                                // already set.
                                i--;
                                break;
                            }
                        }

                        if (back)
                        {
                            break;
                        }
                    }
                    if (t <= 200)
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
        /// Tries to open MainWindow.Port1, swallows any exception, and returns the port's actual
        /// open state after telling the user. The Switch argument is ignored.
        /// </summary>
        private static Boolean PortOpen(Boolean Switch)
        {
            try
            {
                MainWindow.Port1.Open();
            }
            catch
            {

            }

            if (MainWindow.Port1.IsOpen)
            {
                MessageBox.Show("串口已打开");
                return true;
            }
            else
            {
                MessageBox.Show("串口被占用或无效");
                return false;
            }

        }

        /// <summary>
        /// Closes MainWindow.Port1 and returns true only when the port is still open afterwards.
        /// </summary>
        private static Boolean PortClose(Boolean Switch)
        {
            try
            {
                MainWindow.Port1.Close();
            }
            catch
            {

            }

            if (MainWindow.Port1.IsOpen == false)
            {
                MessageBox.Show("串口已关闭");
                return false;

            }
            else
            {
                MessageBox.Show("串口关闭失败");
                return true;
            }
        }

        /// <summary>
        /// Replaces Port2 with a port of the given name set to 9600 baud, 8 data bits, no parity,
        /// one stop bit.
        /// </summary>
        private static void PortReset(string PortName)
        {
            Port2 = new SerialPort(PortName);
            Port2.BaudRate = 9600;
            Port2.Parity = Parity.None;
            Port2.StopBits = StopBits.One;
            Port2.DataBits = 8;
            Port2.ReceivedBytesThreshold = 8;
        }

        /// <summary>
        /// Concatenates two uppercase hex digits per byte. A null array gives an empty string; {
        /// 0x0A, 0xFF } gives "0AFF".
        /// </summary>
        private static string ToHexString(byte[] bytes)
        {
            string hexString = string.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;

        }

        //寄存器值换算
        private string RegCount(int[] code)
        {
            // Turns a code array back into six hex characters. Slot 4·RegBytes−1−i has weight 2^i,
            // so slot 0 is bit 23. Slots may hold values above 1, which NewRegCode relies on, and
            // the sum is taken in double before conversion.
            double reg = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                reg = reg + Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int r = (int)reg;

            return r.ToString("X6");
        }

        /// <summary>
        /// Writes a field of width bits starting at bit strat. It zeroes the field's slots, then
        /// puts the whole value into the slot for bit strat, so RegCount adds value × 2^strat.
        /// Example: strat 13, width 6, value 4 adds 32768, the same as bits 13 to 18 holding 4. A
        /// value wider than the field adds into the bits above it.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            for (int i = strat; i < (strat + width); i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            code[4 * RegBytes - 1 - strat] = value;

            return code;
        }

        #endregion
        ///Read或Write-end

        #endregion
        //数据--end

        //控件功能更改-start
        #region

        /// <summary>
        /// 输入访问限制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Marks typed text as handled, which blocks it, when it contains anything but digits
            // and dots. Several dots still pass, which is why the change handlers catch parse
            // errors.
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        private int bool2int(bool Bool)
        {
            if (Bool == true)
            {
                return 1;//true和是1
            }
            else
            {
                return 0;//false则为0
            }
        }

        /// <summary>
        /// Only the exact string "1" maps to true. Anything else, including a missing INI value,
        /// gives false.
        /// </summary>
        private bool str2bool(string str)
        {
            if (str == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 在显示LastStep之后的寄存器颜色修改，不限制值
        /// Reset寄存器颜色函数
        /// </summary>
        /// <param SerialNum="SerialNum">所有要显示的寄存器地址</param>
        private void TipColor_Reset(params int[] SerialNum)
        {
            //Reset
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Clears every register's change colour first, so only registers touched by the
                // current change stay highlighted.
                BackGround[i].Background = Brushes.White;
            }

            for (int i = 0; i < SerialNum.Length; i++)
            {
                // Registers 4, 5, 7, 8 and 23 are flagged whenever they are listed, even when
                // their value did not change. Others are flagged only when the recomputed text
                // differs from the LastStep snapshot.
                if (SerialNum[i] == 4 || SerialNum[i] == 5 || SerialNum[i] == 7 || SerialNum[i] == 8 || SerialNum[i] == 23)
                {
                    BackGround[SerialNum[i]].Background = Brushes.GreenYellow;   //修改过的寄存器背景为绿黄色
                    continue;
                }
                if (BackGround[SerialNum[i]].Text != RegsList[SerialNum[i]].Text)
                {
                    BackGround[SerialNum[i]].Background = Brushes.GreenYellow;   //修改过的寄存器背景为绿黄色
                }
            }
            // Refreshes the default-difference colours and the read-only marks after the change
            // colours are set.
            CompareText();
        }

        /// <summary>
        /// 在显示LastStep，执行各函数之后的寄存器显示
        /// 各函数的寄存器显示结束并刷新寄存器理论值显示方式。
        /// 不刷新寄存器颜色
        /// </summary>
        /// <param SerialNum="SerialNum">所有要显示的寄存器地址</param>
        private void LastStep(params int[] SerialNum)
        {
            // Must run before the Count methods it accompanies. Otherwise the snapshot would
            // already hold the new value and TipColor_Reset would find no change.
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }

        /// <summary>
        /// 在显示LastStep，执行各函数且TipColor_Reset之后,
        /// 对比理论值与实际发送值是否相同，并处理
        /// </summary>
        private void CompareText()
        {
            // Colours on RegsList, the visible layer: blue when a value differs from the loaded
            // default, white otherwise. The read-only grey is applied afterwards so it overrides
            // both.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (this.RegsList[i].Text != this.DefaultList[i].Text)
                {
                    this.RegsList[i].Background = Brushes.DodgerBlue;
                }

                else
                {
                    this.RegsList[i].Background = Brushes.White;
                }
            }
            ReadOnly_Mark();
        }

        /// <summary>
        /// 只读寄存器灰色显示标注
        /// </summary>
        private void ReadOnly_Mark()
        {
            // Reg0 and Reg1 are always shown grey, whatever their value.
            int[] ReadOnly = { 0, 1 };
            for (int i = 0; i < ReadOnly.Length; i++)
            {
                this.RegsList[ReadOnly[i]].Background = Brushes.LightGray;
            }
        }

        /// <summary>
        /// 寄存器理论值计算，调用各函数
        /// </summary>
        private void Regs_Count()
        {
            // Regs_Default_Change must run first so its forced bits are in place before the other
            // Count methods read and rewrite those registers. Reg7_8_Count uses the startup values
            // of constant_Sam_val and SamClock_FDR, because SamClock_Changed has not run yet.
            Regs_Default_Change();
            Reg2_Count();
            Reg3_Count();
            Reg4_5_Count(1);
            Reg7_8_Count();
            Reg9_Count();
            Reg10_Count();
            Reg13_Count();
            Reg16_18_20_22_Count(16);
            Reg16_18_20_22_Count(18);
            Reg16_18_20_22_Count(20);
            Reg16_18_20_22_Count(22);
            Reg23_Count();
            Reg24_Count();
            Reg25_Count();
            Reg30_Count();
            Reg34_Count();
            Reg36_Count();
        }

        //默认值变更
        private void Regs_Default_Change()
        {
            // Forces fixed bits no control sets: Reg25 bits 12 and 9 to 0, Reg23 bit 15 to 1,
            // Reg29 bit 6 to 1. This runs only at startup. Send_Regs_Click sets Reg23 bit 15 again
            // before writing.
            int sn = 25;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            code = NewRegCode(12, 1, 0, code);
            code = NewRegCode(9, 1, 0, code);
            RegsList[sn].Text = RegCount(code);
            sn = 23;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            code = NewRegCode(15, 1, 1, code);
            RegsList[sn].Text = RegCount(code);

            sn = 29;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            code = NewRegCode(6, 1, 1, code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg2_Count()
        {
            int sn = 2;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // Bit 23 is always set. The channel switches go to bits 19 down to 16: channel 1 at
            // bit 19 and channel 4 at bit 16, since 20 − i.
            code = NewRegCode(23, 1, 1, code);
            for (int i = 1; i <= 4; i++)
            {
                code = NewRegCode(20 - i, 1, bool2int(Switch_RX[i].IsChecked ?? false), code);
            }
            code = NewRegCode(20, 1, bool2int(Switch_Sam.IsChecked ?? false), code);
            // Bit 20 holds the sample-clock switch, bit 21 the LO mode index (1 for internal), and
            // bit 9 the sample-clock output enable.
            code = NewRegCode(21, 1, ChipsMode.SelectedIndex, code);
            code = NewRegCode(9, 1, bool2int(SamClockOutput_Switch.IsChecked ?? false), code);


            // Inverted: the three-wire choice (index 0) writes 1 and four-wire writes 0, the
            // opposite of Reg36 bit 7.
            code = NewRegCode(7, 1, 1 - SPI_Select.SelectedIndex, code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg3_Count()
        {
            int sn = 3;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            for (int k = 1; k <= 4; k++)
            {
                // Channel k's TIA index fills six bits starting at 24 − 6k: channel 1 takes bits
                // 18 to 23 and channel 4 bits 0 to 5, so the four fields cover the whole register.
                // With every index at 20 (010100) the result is "514514".
                code = NewRegCode(24 - (k) * 6, 6, TIA[k].SelectedIndex, code);
            }
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg4_5_Count(int index)
        {
            // Computes the integer and fractional divider for one channel's LO from its reference
            // and prescale. Handlers pass channel 1, or the channel whose LO text changed.
            int sn = 4;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int kk;
            double LO_Value = double.Parse(LO[index].Text);
            code = NewRegCode(23, 1, 1, code);
            code = NewRegCode(20, 1, 1, code);
            // Bit 19 is 1 for the upper band (2000 MHz and up). In that band the LO is divided as
            // is; below it the LO is doubled first.
            if (LO_Value >= 2000)
            {
                kk = 1;
            }
            else
            {
                kk = 0;
            }
            code = NewRegCode(19, 1, kk, code);

            double Div_N;
            int Div_N_Int;
            int P1;
            // With prescale enabled, the smallest factor from 1 to 64 that makes the divider a
            // whole number is chosen. If none does, the factor falls back to 1. Example: 1222 MHz
            // with 10 MHz gives 244.4 × i, which first becomes whole at i = 5, giving 1222.
            if (Crystal_Div[index].IsChecked == true)
            {
                for (int i = 1; i <= 64; i++)
                {
                    if (LO_Value >= 2000)
                    {
                        Div_N = LO_Value * i / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    else
                    {
                        Div_N = LO_Value * 2 * i / Crystal_Value[Crystal[index].SelectedIndex];
                    }
                    if (Div_N == (Int32)Div_N)
                    {
                        constant_val = i;
                        break;
                    }
                    else
                    {
                        constant_val = 1;
                        continue;
                    }
                }
            }
            else
            {
                constant_val = 1;
            }
            // Stored minus one, so factors 1 to 64 fit the 6-bit field as 0 to 63.
            code = NewRegCode(13, 6, constant_val - 1, code);
            if (LO_Value >= 2000)
            {
                Div_N = LO_Value * constant_val / Crystal_Value[Crystal[index].SelectedIndex];
            }
            else
            {
                Div_N = LO_Value * 2 * constant_val / Crystal_Value[Crystal[index].SelectedIndex];
            }
            Div_N_Int = (int)Div_N;

            // Bit 12 is 1 when the divider is a whole number, which tells the chip to use integer
            // mode.
            if (Div_N_Int == Div_N)
            {
                P1 = 1;
            }
            else
            {
                P1 = 0;
            }
            code = NewRegCode(12, 1, P1, code);
            // The integer part fills bits 0 to 11. For 1222 this is 0x4C6.
            code = NewRegCode(0, 12, Div_N_Int, code);
            RegsList[sn].Text = RegCount(code);

            sn = 5;
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int Div_F_code;

            // The fraction is scaled by 2^22 − 3 and rounded to the 22-bit field in Reg5 bits 2 to
            // 23. Without prescale, 1222 MHz at 10 MHz gives 244.4, and 0.4 × 4194301 + 0.5
            // truncates to 1677720.
            Div_F_code = (int)((Div_N - Div_N_Int) * ((Math.Pow(2, 22) - 3)) + 0.5);

            code = NewRegCode(2, 22, Div_F_code, code);
            RegsList[sn].Text = RegCount(code);
        }

        ////存储为下次需要赋值的数组
        private void Reg7_8_Count()
        {
            int sn = 7;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            double Sam_Clock = double.Parse(SamClock.Text);
            int Div;
            // Prescale factors 1, 2, 4 and 5 are encoded as 0 to 3 in bits 22 and 23. Any other
            // factor is encoded as 0.
            switch (constant_Sam_val)
            {
                case 1:
                    Div = 0;
                    break;
                case 2:
                    Div = 1;
                    break;
                case 4:
                    Div = 2;
                    break;
                case 5:
                    Div = 3;
                    break;
                default:
                    Div = 0;
                    break;
            }
            code = NewRegCode(22, 2, Div, code);
            // The output divider shown by SamClock_Changed is always even (k × 2), so halving it
            // gives k, from 1 to 31, which fits the 5-bit field at bits 17 to 21.
            Div = (int)(double.Parse(SamOutDIV.Text) / 2);
            code = NewRegCode(17, 5, Div, code);

            int sFDR = (int)SamClock_FDR;
            // Bit 16 marks a whole-number feedback ratio. The integer part goes into bits 4 to 15.
            if (sFDR == SamClock_FDR)
            {
                code = NewRegCode(16, 1, 1, code);
            }
            else
            {
                code = NewRegCode(16, 1, 0, code);
            }
            code = NewRegCode(4, 12, sFDR, code);
            RegsList[sn].Text = RegCount(code);

            sn = 8;
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int Div_F_code;
            // The fractional part of the feedback ratio is scaled the same way as the LO fraction,
            // into Reg8 bits 2 to 23. For the default 310 it is 0.
            Div_F_code = (int)((SamClock_FDR - sFDR) * ((Math.Pow(2, 22) - 3)) + 0.5);
            code = NewRegCode(2, 22, Div_F_code, code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg9_Count()
        {
            int sn = 9;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int i = 1;
            // A single bit for all channels, read from channel 1, whose AGC checkbox the other
            // channels are bound to.
            code = NewRegCode(23, 1, bool2int(AGC_Switch[i].IsChecked ?? false), code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg10_Count()
        {
            int sn = 10;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int i = 1;
            // The shared target index is written twice, into bits 21 to 23 and 18 to 20.
            code = NewRegCode(21, 3, Target[i].SelectedIndex, code);
            code = NewRegCode(18, 3, Target[i].SelectedIndex, code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg13_Count()
        {
            int sn = 13;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // Channel 4's phase range lives in Reg13 bit 1. Channels 1 to 3 are in Reg34.
            code = NewRegCode(1, 1, PhaseRange[4].SelectedIndex, code);
            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg16_18_20_22_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[SerialNum].Text, 4 * RegBytes);

            // Maps registers 16, 18, 20 and 22 to channels 1 to 4 through (n − 14) / 2: Reg20
            // gives (20 − 14) / 2 = 3.
            code = NewRegCode(21, 3, OBUFF_IMAIN_SEL[(SerialNum - 14) / 2].SelectedIndex, code);
            code = NewRegCode(18, 3, OBUFF_ICOMP_SEL[(SerialNum - 14) / 2].SelectedIndex, code);
            code = NewRegCode(15, 3, OBUFF_PC_SEL[(SerialNum - 14) / 2].SelectedIndex + 3, code);
            // The phase field, bits 3 to 11, is written only when an entry is selected. A cleared
            // list gives -1, and the field keeps its old bits.
            if (PhaseVSEL[(SerialNum - 14) / 2].SelectedIndex >= 0)
            {
                code = NewRegCode(3, 9, PhaseVSEL[(SerialNum - 14) / 2].SelectedIndex, code);
            }
            RegsList[SerialNum].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg23_Count()
        {
            int sn = 23;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            int i = 1;
            code = NewRegCode(23, 1, LO_Mode[i].SelectedIndex, code);
            // Bit 7 is set only for an LO from 1250 to 1700 MHz. The default 1222 clears it.
            if (double.Parse(LO[i].Text) >= 1250 && double.Parse(LO[i].Text) <= 1700)
            {
                code = NewRegCode(7, 1, 1, code);
            }
            else
            {
                code = NewRegCode(7, 1, 0, code);
            }
            RegsList[sn].Text = RegCount(code);
        }
        //存储为下次需要赋值的数组
        private void Reg24_Count()
        {
            int sn = 24;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // The charge pump index, 0 to 31, fills bits 19 to 23.
            code = NewRegCode(19, 5, CP.SelectedIndex, code);
            RegsList[sn].Text = RegCount(code);
        }
        //存储为下次需要赋值的数组
        private void Reg25_Count()
        {
            int sn = 25;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // Bit 23 holds filter selection (1 for internal), then R1 at bits 20–22, C1 at 17–19
            // and C2 at 13–16, each as a list index.
            code = NewRegCode(23, 1, LoopFilter.SelectedIndex, code);
            code = NewRegCode(20, 3, LoopFilter_R1.SelectedIndex, code);
            code = NewRegCode(17, 3, LoopFilter_C1.SelectedIndex, code);
            code = NewRegCode(13, 4, LoopFilter_C2.SelectedIndex, code);

            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg30_Count()
        {
            int sn = 30;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // Sample-clock filter: selection at bit 20, R1 at bits 16–19, C1 at 12–15, C2 at 8–10.
            code = NewRegCode(20, 1, LoopFilter_Sam.SelectedIndex, code);
            code = NewRegCode(16, 4, LoopFilter_Sam_R1.SelectedIndex, code);
            code = NewRegCode(12, 4, LoopFilter_Sam_C1.SelectedIndex, code);
            code = NewRegCode(8, 3, LoopFilter_Sam_C2.SelectedIndex, code);

            RegsList[sn].Text = RegCount(code);
        }



        //存储为下次需要赋值的数组
        private void Reg34_Count()
        {
            int sn = 34;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // LO drive index goes into bits 10 to 12.
            code = NewRegCode(10, 3, LODriver.SelectedIndex, code);

            double LO_Value = double.Parse(LO[1].Text);
            int LOAMP;
            // LO amplitude code by channel 1's LO: up to 1300 gives 0, up to 1420 gives 1, up to
            // 1580 gives 2, up to 1800 gives 3, up to 2280 gives 6, and above that 7. The default
            // 1222 gives 0. The code fills bits 7 to 9.
            if (LO_Value <= 1300)
            {
                LOAMP = 0;
            }
            else if(LO_Value>1300&&LO_Value<=1420)
            {
                LOAMP = 1;
            }
            else if (LO_Value > 1420 && LO_Value <= 1580)
            {
                LOAMP = 2;
            }
            else if (LO_Value > 1580 && LO_Value <= 1800)
            {
                LOAMP = 3;
            }
            else if (LO_Value > 1800 && LO_Value <= 2280)
            {
                LOAMP = 6;
            }
            else
            {
                LOAMP = 7;
            }
            code = NewRegCode(7, 3, LOAMP, code);

            // Phase ranges for channels 3, 2 and 1 go to bits 5, 3 and 1.
            code = NewRegCode(5, 1, PhaseRange[3].SelectedIndex, code);
            code = NewRegCode(3, 1, PhaseRange[2].SelectedIndex, code);
            code = NewRegCode(1, 1, PhaseRange[1].SelectedIndex, code);

            RegsList[sn].Text = RegCount(code);
        }

        //存储为下次需要赋值的数组
        private void Reg36_Count()
        {
            int sn = 36;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[sn].Text, 4 * RegBytes);
            // Sample-clock drive index fills bits 16 to 19. Bit 7 carries the SPI index without
            // the inversion used in Reg2.
            code = NewRegCode(16, 4, SamClockDriver.SelectedIndex, code);

            code = NewRegCode(7, 1, SPI_Select.SelectedIndex, code);
            RegsList[sn].Text = RegCount(code);
        }

        //switch-1start
        #region
        //接收--通道开关
        private void Switch_RX_Click(object sender, RoutedEventArgs e)
        {
            // Channel switches live in Reg2. ControlsEnable then updates Target and TIA
            // availability for the new on/off state.
            LastStep(2);

            Reg2_Count();

            TipColor_Reset(2);

            ControlsEnable();
        }
        #endregion
        //switch-1end

        /// <summary>
        /// 各本振填写限制
        /// </summary>
        //LO-1start
        #region 

        /// <summary>
        /// 本振限制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_GotMouseCapture(object sender, MouseEventArgs e)
        {
            TextBox LOL = (TextBox)sender;
            // The channel number is the last character of the control's name, so LO_RX3 maps to
            // LO[3]. This relies on the naming staying that way.
            int SenderName = Convert.ToInt32(LOL.Name.Substring(LOL.Name.Length - 1, 1));
            LO[SenderName].SelectAll();
        }

        private void SamClock_GotMouseCapture(object sender, MouseEventArgs e)
        {
            SamClock.SelectAll();
        }


        /// <summary>
        /// 各本振离开焦点后，服从最后停留的值变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_LostFocus(object sender, RoutedEventArgs e)
        {
            //判断是哪个通道
            TextBox LOS = (TextBox)sender;
            int SenderName = Convert.ToInt32(LOS.Name.Substring(LOS.Name.Length - 1, 1));

            // An LO box left empty gets the default back, which fires LO_Changed and recomputes
            // the registers.
            if (LO[SenderName].Text == "")
            {
                LO[SenderName].Text = LO_Default_Value.ToString();
            }
        }

        private void SamCLock_LostFocus(object sender, RoutedEventArgs e)
        {
            if (SamClock.Text == "")
            {
                SamClock.Text = SamCLock_Default_Value.ToString();
            }
        }


        /// <summary>
        /// 本振数值发生变化，寄存器显示，采用了文本改变的Changed
        /// 范围：1.0G~1.7G; 2.0G~2.7G
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            //判断是哪个通道
            TextBox LOS = (TextBox)sender;
            // Empty text is ignored, so clearing the box while typing does not trigger a recompute
            // or an error.
            int SenderName = Convert.ToInt32(LOS.Name.Substring(LOS.Name.Length - 1, 1));

            if (LO[SenderName].Text != "")
            {
                try
                {
                    double LO_Value = double.Parse(LO[SenderName].Text);

                    // Above the upper band the box turns red and no register changes.
                    if (LO_Value > VCO_Max2)
                    {
                        LO[SenderName].Background = Brushes.Red;

                    }
                    else if (LO_Value > VCO_Max1 && LO_Value < VCO_Min2)
                    {
                        // In the gap between the bands the box turns red, but the registers are
                        // still recomputed from the value.
                        LO[SenderName].Background = Brushes.Red;
                        LastStep(4, 5, 23, 34);


                        Reg4_5_Count(SenderName);
                        Reg23_Count();
                        Reg34_Count();

                        TipColor_Reset(4, 5, 23, 34);

                        // All four phase lists are rebuilt because their degree labels depend on
                        // the LO. Each keeps its selected index.
                        PhaseVSEL_Reset(1);
                        PhaseVSEL_Reset(2);
                        PhaseVSEL_Reset(3);
                        PhaseVSEL_Reset(4);
                    }
                    else if ((LO_Value >= VCO_Min1 && LO_Value <= VCO_Max1) || (LO_Value >= VCO_Min2 && LO_Value <= VCO_Max2))
                    {
                        // Inside either band the box is white and Reg4, 5, 23 and 34 follow the
                        // new LO.
                        LO[SenderName].Background = Brushes.White;
                        LastStep(4, 5, 23, 34);


                        Reg4_5_Count(SenderName);
                        Reg23_Count();
                        Reg34_Count();

                        TipColor_Reset(4, 5, 23, 34);

                        PhaseVSEL_Reset(1);
                        PhaseVSEL_Reset(2);
                        PhaseVSEL_Reset(3);
                        PhaseVSEL_Reset(4);
                    }
                    else
                    {
                        // Below 1000 MHz the box stays white and no register changes.
                        LO[SenderName].Background = Brushes.White;
                    }
                }
                catch
                {
                    // Text that is not a valid number, such as two dots, is replaced with the
                    // default, which fires this handler again with a valid value.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[SenderName].Text = LO_Default_Value.ToString();
                }
            }
        }

        private void SamClock_Changed(object sender, RoutedEventArgs e)
        {
            // Searches for a sample-clock setting: an even output divider k × 2 (k from 31 down to
            // 1) whose VCO, clock × k × 2, falls between 2200 and 3400 MHz, and a reference
            // prescale from Constant. The feedback ratio VCO / reference × prescale must not
            // exceed 8191.
            int SamClockMaxValue = 150;
            int SamClockMinValue = 38;
            int VCOMaxValue = 3400;
            int VCOMinValue = 2200;

            int[] Constant = { 1, 2, 4, 5 };

            if (SamClock.Text != "")
            {
                try
                {
                    double SamClock_Value = double.Parse(SamClock.Text);
                    // Above 150 MHz, or below 38 MHz (handled in the last else), the box turns red
                    // and the registers are left unchanged.
                    if (SamClock_Value > SamClockMaxValue)
                    {
                        SamClock.Background = Brushes.Red;
                    }
                    else if (SamClock_Value >= SamClockMinValue && SamClock_Value <= SamClockMaxValue)
                    {
                        SamClock.Background = Brushes.White;
                        bool state = false;
                        // With prescale enabled, every prescale in {1, 2, 4, 5} is tried, each
                        // over all k from large to small, first requiring a whole-number ratio.
                        if (Crystal_Div_0.IsChecked == true)
                        {
                            for (int j = 0; j <= 3; j++)
                            {
                                for (int k = 31; k >= 1; k--)
                                {
                                    double SamVCO_Value = SamClock_Value * k * 2;
                                    if (SamVCO_Value >= VCOMinValue && SamVCO_Value <= VCOMaxValue)
                                    {
                                        // Example: 62 MHz with the 10 MHz reference and prescale
                                        // 1. k = 27 gives 3348/10 = 334.8, which is not whole. k =
                                        // 26 gives 322.4. k = 25 gives 3100/10 = 310, which is
                                        // accepted with VCO 3100 MHz and divider 50.
                                        SamClock_FDR = SamVCO_Value / Crystal_Value[Crystal[1].SelectedIndex] * Constant[j];
                                        if (SamClock_FDR <= Math.Pow(2, 13) - 1 && SamClock_FDR - (Int32)SamClock_FDR == 0)
                                        {
                                            state = true;
                                            constant_Sam_val = Constant[j];
                                            SamVCO.Text = SamVCO_Value.ToString() + "MHz";
                                            SamOutDIV.Text = (k * 2).ToString();

                                            // The snapshot is taken just before recomputing, so
                                            // TipColor_Reset can flag Reg7 and Reg8.
                                            LastStep(7, 8);
                                            Reg7_8_Count();

                                            TipColor_Reset(7, 8);

                                            break;
                                        }
                                    }
                                }
                                if (state == true)
                                {
                                    break;
                                }
                            }
                            // When no whole-number ratio exists, a second pass accepts the first
                            // setting whose ratio fits, and Reg8 then carries the fractional part.
                            if (state == false)
                            {
                                for (int j = 0; j <= 3; j++)
                                {
                                    for (int k = 31; k >= 1; k--)
                                    {
                                        double SamVCO_Value = SamClock_Value * k * 2;
                                        if (SamVCO_Value >= VCOMinValue && SamVCO_Value <= VCOMaxValue)
                                        {
                                            SamClock_FDR = SamVCO_Value / Crystal_Value[Crystal[1].SelectedIndex] * Constant[j];
                                            if (SamClock_FDR <= Math.Pow(2, 13) - 1)
                                            {
                                                state = true;
                                                constant_Sam_val = Constant[j];
                                                SamVCO.Text = SamVCO_Value.ToString() + "MHz";
                                                SamOutDIV.Text = (k * 2).ToString();

                                                LastStep(7, 8);
                                                Reg7_8_Count();

                                                TipColor_Reset(7, 8);

                                                break;
                                            }
                                        }
                                    }
                                    if (state == true)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without prescale only factor 1 is tried, with the same whole-number
                            // pass followed by the fractional fallback.
                            int j = 0;
                            for (int k = 31; k >= 1; k--)
                            {
                                double SamVCO_Value = SamClock_Value * k * 2;
                                if (SamVCO_Value >= VCOMinValue && SamVCO_Value <= VCOMaxValue)
                                {
                                    SamClock_FDR = SamVCO_Value / Crystal_Value[Crystal[1].SelectedIndex] * Constant[j];
                                    if (SamClock_FDR <= Math.Pow(2, 13) - 1 && SamClock_FDR - (Int32)SamClock_FDR == 0)
                                    {
                                        state = true;
                                        constant_Sam_val = Constant[j];
                                        SamVCO.Text = SamVCO_Value.ToString() + "MHz";
                                        SamOutDIV.Text = (k * 2).ToString();

                                        LastStep(7, 8);
                                        Reg7_8_Count();

                                        TipColor_Reset(7, 8);

                                        break;
                                    }
                                }
                            }
                            if (state == false)
                            {
                                for (int k = 31; k >= 1; k--)
                                {
                                    double SamVCO_Value = SamClock_Value * k * 2;
                                    if (SamVCO_Value >= VCOMinValue && SamVCO_Value <= VCOMaxValue)
                                    {
                                        SamClock_FDR = SamVCO_Value / Crystal_Value[Crystal[1].SelectedIndex] * Constant[j];
                                        if (SamClock_FDR <= Math.Pow(2, 13) - 1)
                                        {
                                            state = true;
                                            constant_Sam_val = Constant[j];
                                            SamVCO.Text = SamVCO_Value.ToString() + "MHz";
                                            SamOutDIV.Text = (k * 2).ToString();

                                            LastStep(7, 8);
                                            Reg7_8_Count();

                                            TipColor_Reset(7, 8);

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // If no k puts the VCO in range, the default clock is restored, which
                        // reruns this handler with 62 MHz.
                        if (state == false)
                        {
                            MessageBox.Show("无法输出该采样钟");
                            SamClock.Text = SamCLock_Default_Value.ToString();
                        }
                    }
                    else
                    {
                        SamClock.Background = Brushes.Red;
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = SamCLock_Default_Value.ToString();
                }
            }
        }

        //参考钟开关：分频
        private void Crystal_Div_Click(object sender, RoutedEventArgs e)
        {

            // Prescale for the channel LO affects only Reg4 and Reg5. Channel 1 is used because
            // all channels share the checkbox.
            LastStep(4, 5);


            Reg4_5_Count(1);


            TipColor_Reset(4, 5);

        }

        //参考钟类型变化
        private void Crystal_Changed(object sender, SelectionChangedEventArgs e)
        {

            // A new reference changes the LO divider and the sample-clock search, so all four
            // registers are snapshotted first.
            LastStep(4, 5, 7, 8);


            Reg4_5_Count(1); 
            // Reruns the sample-clock search against the new reference before Reg7_8_Count
            // rewrites Reg7 and Reg8 from the result.
            SamClock_Changed(sender, e);
            Reg7_8_Count();
            

            TipColor_Reset(4, 5, 7, 8);

        }

        //本振模式变化
        private void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {

            // LO mode is a single bit in Reg23.
            LastStep(23);


            Reg23_Count();


            TipColor_Reset(23);

        }

        #endregion
        //LO-1end


        //AGC-1start
        #region AGC能改变值
        //AGC开关
        private void AGC_Click(object sender, RoutedEventArgs e)
        {

            // The AGC switch is Reg9 bit 23. Enablement is refreshed because AGC decides whether
            // Target or TIA is editable.
            LastStep(9);


            Reg9_Count();


            TipColor_Reset(9);

            ControlsEnable();
        }

        /// <summary>
        /// Reset增益
        /// </summary>
        private void TIA_Reset()
        {

            // TIA_Changed is detached while the lists are rebuilt, so clearing and refilling them
            // does not rewrite Reg3 with transient indexes.
            for (int i = 1; i <= 4; i++)
            {
                TIA[i].SelectionChanged -= TIA_Changed;
            }

            int[] k = new int[5];
            for (int i = 1; i <= 4; i++)
            {
                k[i] = TIA[i].SelectedIndex;
                TIA[i].Items.Clear();
                // With AGC off, 60 gain steps of 0.5 dB are listed, starting at a base that
                // depends on the LO_Select1 index. For an index outside 0 to 3 nothing is added.
                if (AGC_Switch[i].IsChecked == false)
                {
                    for (int j = 0; j <= 59; j++)
                    {
                        switch (LO_Select1.SelectedIndex)
                        {
                            case 0:
                                TIA[i].Items.Add((5.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 1:
                                TIA[i].Items.Add((5.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 2:
                                TIA[i].Items.Add((4.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 3:
                                TIA[i].Items.Add((0 + j * 0.5).ToString("0.0") + " dB");
                                break;
                        }

                    }
                }
                else
                {
                    // With AGC on, only the entries below the previous index are rebuilt, and an
                    // auto-adjust label is appended at that index. Restoring the index then lands
                    // on the label.
                    for (int j = 0; j < k[i]; j++)
                    {
                        switch (LO_Select1.SelectedIndex)
                        {
                            case 0:
                                TIA[i].Items.Add((5.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 1:
                                TIA[i].Items.Add((5.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 2:
                                TIA[i].Items.Add((4.5 + j * 0.5).ToString("0.0") + " dB");
                                break;
                            case 3:
                                TIA[i].Items.Add((0 + j * 0.5).ToString("0.0") + " dB");
                                break;

                        }
                    }
                    TIA[i].Items.Add("自动调节");
                }

                TIA[i].SelectedIndex = k[i];
            }
            for (int i = 1; i <= 4; i++)
            {
                TIA[i].SelectionChanged += TIA_Changed;
            }
        }

        /// <summary>
        /// 滚轮和快捷键等不能动控件的使能控制
        /// </summary>
        private void ControlsEnable()
        {

            for (int i = 1; i <= 4; i++)
            {
                // Target is editable only for an enabled channel with AGC on. TIA is editable only
                // for an enabled channel with AGC off, so the two are never editable together.
                if (Switch_RX[i].IsChecked == true && AGC_Switch[i].IsChecked == true)
                {
                    Target[i].IsEnabled = true;
                }
                else
                {
                    Target[i].IsEnabled = false;
                }

                if (Switch_RX[i].IsChecked == true && AGC_Switch[i].IsChecked == false)
                {
                    TIA[i].IsEnabled = true;
                }
                else
                {
                    TIA[i].IsEnabled = false;
                }
            }
        }

        //AGC目标值
        private void Target_Changed(object sender, SelectionChangedEventArgs e)
        {

            // The AGC target occupies two fields of Reg10.
            LastStep(10);


            Reg10_Count();


            TipColor_Reset(10);


        }

        //增益
        private void TIA_Changed(object sender, SelectionChangedEventArgs e)
        {

            // All four gains share Reg3, so a change in any channel recomputes the whole register.
            LastStep(3);


            Reg3_Count();


            TipColor_Reset(3);

        }
        #endregion
        //AGC-1end

        ///总开关--start
        #region
        //采样钟开关
        private void Switch_Sam_Click(object sender, RoutedEventArgs e)
        {

            // The sample-clock enable is Reg2 bit 20.
            LastStep(2);


            Reg2_Count();


            TipColor_Reset(2);

        }
        #endregion
        ///总开关--start

        //采样钟-1start
        #region

        //采样钟输出
        private void SamClockOutput_Switch_Click(object sender, RoutedEventArgs e)
        {

            // The sample-clock output enable is Reg2 bit 9.
            LastStep(2);


            Reg2_Count();


            TipColor_Reset(2);

        }

        private void SamClockDiv_Click(object sender, RoutedEventArgs e)
        {


            // Toggling the sample-clock prescale changes which factors the search may use, so the
            // search runs again.
            SamClock_Changed(sender, e);


        }
        #endregion
        //采样钟-1end

        //公共--start
        #region
        //二三线SPI
        private void SPI_Select_Changed(object sender, SelectionChangedEventArgs e)
        {


            // The SPI mode is stored in both Reg2 (inverted) and Reg36.
            LastStep(2, 36);


            Reg2_Count();
            Reg36_Count();


            TipColor_Reset(2, 36);

        }

        /// <summary>
        /// [Unused]
        /// 配置文件导入导出选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Config_Select(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion
        //公共--end


        /// <summary>
        /// 直接列表变化
        /// </summary>
        #region

        private void LO_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// [Unused]   用于Reset增益的函数
        /// </summary>
        /// <param sn="增益Num">0:1922 1:1922L 2:1922H 3:2380</param>
        private void TIA_Reset(int num)
        {
            // Rebuilds all four gain lists with 60 steps of 0.5 dB from a base chosen by num, and
            // selects a default index. Every case lands on 10.0 dB: 5.5 + 9 × 0.5, 4.5 + 11 × 0.5
            // and 0 + 20 × 0.5.
            for (int i = 1; i <= 4; i++)
            {
                TIA[i].SelectionChanged -= TIA_Changed;
            }

            double Foo;
            int Int;
            switch (num)
            {
                case 0:
                    Foo = 5.5;
                    Int = 9;
                    break;
                case 1:
                    Foo = 5.5;
                    Int = 9;
                    break;
                case 2:
                    Foo = 4.5;
                    Int = 11;
                    break;
                case 3:
                    Foo = 0;
                    Int = 20;
                    break;
                default:
                    Foo = 5.5;
                    Int = 9;
                    break;
            }

            for (int i = 1; i <= 4; i++)
            {
                TIA[i].Items.Clear();

                for (int j = 0; j <= 59; j++)
                {
                    TIA[i].Items.Add((Foo + j * 0.5).ToString("0.0") + " dB");
                }
                TIA[i].SelectedIndex = Int;

            }
            for (int i = 1; i <= 4; i++)
            {
                TIA[i].SelectionChanged += TIA_Changed;
            }

        }

        /// <summary>
        /// 芯片选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChipsMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            // LO mode selection is Reg2 bit 21.
            LastStep(2);

            Reg2_Count();

            TipColor_Reset(2);
        }

        /// <summary>
        /// 移相范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhaseRange_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox PhaseB = (ComboBox)sender;
            // The channel comes from the last character of the combo's name. Its phase list is
            // rebuilt first, because the degree labels depend on the range.
            int SenderName = Convert.ToInt32(PhaseB.Name.Substring(PhaseB.Name.Length - 1, 1));

            //修改移相值
            PhaseVSEL_Reset(SenderName);

            // Channels 1 to 3 keep their range in Reg34 and channel 4 keeps it in Reg13. The
            // ranges are bound together, so each channel's handler fires in turn.
            if (SenderName <= 3)
            {
                //Reg34
                LastStep(34);

                Reg34_Count();

                TipColor_Reset(34);
            }
            else
            {
                //Reg13
                LastStep(13);

                Reg13_Count();

                TipColor_Reset(13);
            }

        }

        /// <summary>
        /// 移相
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhaseVSEL_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox PhaseVSEL = (ComboBox)sender;
            int SenderName = Convert.ToInt32(PhaseVSEL.Name.Substring(PhaseVSEL.Name.Length - 1, 1));

            // Channel n's phase lives in register 2n + 14, so channel 2 writes Reg18.
            LastStep(SenderName * 2 + 14);

            Reg16_18_20_22_Count(SenderName * 2 + 14);

            TipColor_Reset(SenderName * 2 + 14);

        }


        private void PhaseVSEL_Reset(int index)
        {
            // Detached during the rebuild so that clearing and reselecting do not rewrite
            // registers. It is reattached at the end whether or not it was attached before.
            PhaseVSEL[index].SelectionChanged -= PhaseVSEL_Changed;

            double AMin;
            double lo = double.Parse(LO[index].Text);

            // Within 1000 to 2700 MHz the lowest phase grows with the LO, more steeply for the
            // large range; outside that span it is fixed at -20. Example: small range at 1222
            // gives −222 × 0.017855 − 20 + 1.7855 ≈ −22.18.
            if (lo >= VCO_Min1 && lo <= VCO_Max2)
            {
                if (PhaseRange[index].SelectedIndex == 0)
                {
                    AMin = -(lo - VCO_Min1) * 0.017855 - 20 + 1.7855;
                }
                else
                {
                    AMin = -(lo - VCO_Min1) * 0.03393 - 44 + 3.393;
                }
            }
            else
            {
                AMin = -20;
            }

            // The 512 steps span AMin to just below |AMin|, so entry 256 is always 0.00° and the
            // index fits the 9-bit phase field.
            double AStep = Math.Abs(AMin * 2 / 512);
            int n = PhaseVSEL[index].SelectedIndex;
            PhaseVSEL[index].Items.Clear();
            for (int i = 0; i < 512; i++)
            {
                PhaseVSEL[index].Items.Add((AMin + i * AStep).ToString("0.00") + "°");
            }
            // The previous selection is restored by index, so the register value stays the same
            // while the degree label changes.
            PhaseVSEL[index].SelectedIndex = n;
            PhaseVSEL[index].SelectionChanged += PhaseVSEL_Changed;
        }

        /// <summary>
        /// LO驱动不同
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LODriver_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // LO drive is in Reg34, together with the LO amplitude code and phase ranges, which
            // are recomputed with it.
            LastStep(34);
            Reg34_Count();
            TipColor_Reset(34);
        }

        private void SamClockDriver_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sample-clock drive is in Reg36, together with the SPI bit.
            LastStep(36);
            Reg36_Count();
            TipColor_Reset(36);
        }

        private void LoopFilter_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps LoopInter in step with the selection. Through the bindings this enables the
            // R1, C1 and C2 boxes only for the internal filter.
            if (LoopFilter.SelectedIndex == 0)
            {
                LoopInter.IsChecked = false;
            }
            else
            {
                LoopInter.IsChecked = true;
            }

            LastStep(25);
            Reg25_Count();
            TipColor_Reset(25);
        }

        /// <summary>
        /// Any filter component change rewrites the whole of Reg25.
        /// </summary>
        private void LoopFilter_Prama_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(25);
            Reg25_Count();
            TipColor_Reset(25);
        }

        private void LoopFilter_Sam_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same linkage for the sample-clock filter, whose values live in Reg30.
            if (LoopFilter_Sam.SelectedIndex == 0)
            {
                LoopInter_Sam.IsChecked = false;
            }
            else
            {
                LoopInter_Sam.IsChecked = true;
            }

            LastStep(30);
            Reg30_Count();
            TipColor_Reset(30);
        }

        private void LoopFilter_Sam_Prama_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(30);
            Reg30_Count();
            TipColor_Reset(30);
        }



        private void OBUFF_SEL_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Every buffer selector of channel n maps to register 2n + 14, the same register as
            // that channel's phase.
            ComboBox OBUFF_SEL = (ComboBox)sender;
            int SenderName = Convert.ToInt32(OBUFF_SEL.Name.Substring(OBUFF_SEL.Name.Length - 1, 1));

            LastStep(SenderName * 2 + 14);

            Reg16_18_20_22_Count(SenderName * 2 + 14);

            TipColor_Reset(SenderName * 2 + 14);
        }

        private void CP_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // The charge pump selection is in Reg24.
            LastStep(24);
            Reg24_Count();
            TipColor_Reset(24);
        }

        #endregion
        ///直接列表变化--end
        #endregion
        //控件功能更改-end
    }
};
