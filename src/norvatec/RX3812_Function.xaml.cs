/*
 * Runs the configuration window for a three-channel receiver chip whose 88 registers each hold 24
 * bits. The constructor builds the register grid, loads the starting hex values from a text file,
 * fills the combo boxes, wires bindings and events, and then computes the registers once. Most
 * later control changes go to a handler that takes the channel number from the last character of
 * the sender's name. That handler recomputes one or a few registers through the HexToBin,
 * NewRegCode and RegCount round trip and highlights them through hidden boxes that the live panels
 * bind to. RegsList text is what the serial read and write routines and the save formats use. The
 * LO and sample-clock synthesizer math shares FDR, FDR_int and the static DenominatorOffset, so
 * the order of the LO recalculations and Reg16_Count matters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using Microsoft.Win32;//添加引用
using System.Text.RegularExpressions;

namespace norvatec
{
    public partial class RX3812_Function : Window
    {
        /// <summary>
        /// Signature of the public events this window raises to its owner. It matches a routed
        /// click handler, so a click can be forwarded unchanged with its original sender and args.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// Decides whether Window_Closed makes Owner visible again. RX3812_Select_Click clears it,
        /// so switching chips closes this window without reshowing the owner.
        /// </summary>
        private bool OwnerShow = true;

        private static string ChipName = "RX3812";
        /// <summary>
        /// Register count, Reg0 to Reg87. It sizes every per-register array, the record arithmetic
        /// for the register file and both serial loops.
        /// </summary>
        private static int NumOfRegs = 88;
        /// <summary>
        /// Hex characters per register value, so each register is 4 × 6 = 24 bits. The bit arrays
        /// used by the *_Count methods have 24 elements, and the register file stores each entry in
        /// RegBytes + 1 = 7 bytes.
        /// </summary>
        private static int RegBytes = 6;
        /// <summary>
        /// Rows per column in the register grid. With 88 registers and 15 rows the grid has six
        /// columns, and the last column holds 13 registers.
        /// </summary>
        private static int ListRow = 15;

        /// <summary>
        /// Per-chip register file next to the executable. It gives the startup values and is
        /// reloaded whenever loading a register list fails.
        /// </summary>
        private static string RegsList_Path = System.AppDomain.CurrentDomain.BaseDirectory + "/RegsList/" + ChipName + "_RegsList.txt";

        /// <summary>
        /// Ten-byte write frame that Send_Regs_Click sends one byte at a time. Entries marked XX
        /// are replaced when sending: index 5 with the register address and indices 6 to 8 with the
        /// three byte pairs of the value. Each reply byte must equal the entry at the same index in
        /// DealBackS.
        /// </summary>
        private static string[] DealSend = { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" };
        private static string[] DealBackS = { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        /// <summary>
        /// Read frame. The first seven entries are sent and each reply is compared with DealBackR
        /// at the same index; XX at index 3 is sent as 07 and XX at index 5 as the register
        /// address. Each of the last three sends returns one data byte, which is kept instead of
        /// compared.
        /// </summary>
        private static string[] DealRead = { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" };
        private static string[] DealBackR = { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        /// <summary>
        /// Starting LO text per channel. The channel loops and the parse-failure reset read indices
        /// 1 to 3 only, which are 1196, 1547 and 1248.
        /// </summary>
        private static double[] DefaultLO = { 1615.68, 1196, 1547, 1248, 1249};

        /// <summary>
        /// Reference-clock choices in MHz, in the same order as the Crystal combo items.
        /// Crystal_Value[SelectedIndex] is therefore the divisor in every FDR calculation; index 7
        /// is 26 MHz, the default.
        /// </summary>
        private static double[] Crystal_Value = { 10,16.32,16.368,19.2,20,20.0026,25,26,30,30.72,38.4,40 };

        private static int[] Crystal_RegValSEL = { 0,1,1,2,3,3,4,5,6,6,7,7 };
        public static int DVDD_IO_index { get; set; }
        public static int ChipSerial { get; set; }

        /// <summary>
        /// Ten intermediate-frequency choices in MHz listed in the CenterFreq boxes; the selected
        /// index is saved and loaded through the INI file.
        /// </summary>
        private static double[] CenterFreq_Value = { 0,8,10,12,14,15.48,16,18,20,22 };
        /// <summary>
        /// Five bandwidths shown as ±value MHz. Reg32, Reg53 and Reg74 store the selected index
        /// itself, not the MHz value.
        /// </summary>
        private static double[] BandWidth_Value_LPF = { 10,16,20,30,40 };
        private static double[] BandWidth_Value_BPF = { 0.4, 2,10, 18,20, 30,40 };
        /// <summary>
        /// Sixteen ADC drive currents shown in mA; the default index 2 shows 3mA.
        /// </summary>
        private static double[] ADC_Driver_Value = { 1,2,3,4,8.5,9.5,10.4,11.4,15.7,16.7,17.7,18.7,23,24,25,26 };

        /// <summary>
        /// True while this window holds the serial port open. It gates reading and writing and is
        /// handed to MainWindow.PortClose when the window closes.
        /// </summary>
        private bool COM_Bool = false;
        /// <summary>
        /// Amount subtracted from the fractional denominator 0x3ffffd (2^22 − 3). The three LO
        /// calculations, Reg5_6_Count and Reg16_Count all share it, so it holds whatever value the
        /// last LO or offset recalculation left.
        /// </summary>
        private static int DenominatorOffset;

        public static bool initialzed { get; set; }

        /// <summary>
        /// The order matters. The register boxes must exist before RegsList_Load fills them, and
        /// Default_Load both binds to those boxes and computes registers from the loaded values.
        /// </summary>
        public RX3812_Function()
        {
            InitializeComponent();
            RegsList_Layout(ListRow);//初始化添加控件
            RegsList_Load(RegsList_Path);
            Default_Load();
            CContents_Load();
        }

        private void CContents_Load()
        {
            // The language is fixed to CN here, so the label always comes from the CN section and
            // the EN tooltip branch does not run.
            string language = "CN";
            string config_file = System.AppDomain.CurrentDomain.BaseDirectory + "/config/RX3812/CContents.ini";
            Switch_RX1.Content = INI.ReadIni(language, "Switch_RX1", config_file);
            if (language == "EN")
            {
                Switch_RX1.ToolTip = INI.ReadIni(language, "Switch_RX1", config_file);
            }
        }

        //加载默认配置
        private void Default_Load()
        {
            TypeOfTrip.Content = ChipName;
            //COM_ComboBox默认配置
            COM_ComboBox.Items.Clear();
            // Port names are read once, when the window is created. A port attached later does not
            // appear until the window is reopened.
            string[] portname = SerialPort.GetPortNames();
            for (int i = 0; i < portname.Length; i++)
            {
                COM_ComboBox.Items.Add(portname[i]);    //添加读到的串口号
            }
            // If selecting the first port fails, this is reported as no serial device found and
            // setup carries on without a port.
            try
            {
                COM_ComboBox.SelectedIndex = 0;             //选中第1个
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            //SPI_Select默认配置
            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            // Index 1 selects the four-wire SPI entry. The choice is only saved and restored
            // through the INI file.
            SPI_Select.SelectedIndex = 1;

            //LO默认配置
            LO[1] = LO_RX1; LO[2] = LO_RX2; LO[3] = LO_RX3;
            // Fills channels 1 to 3 from DefaultLO[1..3]. Setting Text here does not trigger any
            // register math, because LO TextChanged is hooked only later in EventsAdd.
            for (int i = 1; i <= 3; i++)
            {
                LO[i].Text = DefaultLO[i].ToString();
            }

            //LO_Select默认配置
            LO_Cmbb[1] = LO_Select_RX1; LO_Cmbb[2] = LO_Select_RX2; LO_Cmbb[3] = LO_Select_RX3;
            for (int i = 1; i <= 3; i++)
            {
                LO_Cmbb[i].Items.Clear();
                LO_Cmbb[i].Items.Add("1196");
                LO_Cmbb[i].Items.Add("1248");
                LO_Cmbb[i].Items.Add("1547");
                LO_Cmbb[i].Items.Add("1586");
            }
            // Indices 0, 2 and 1 select 1196, 1547 and 1248, the same values as the channel LO
            // defaults. Reg28, Reg49 and Reg70 store SelectedIndex + 8 in bits 0 to 3.
            LO_Cmbb[1].SelectedIndex = 0;
            LO_Cmbb[2].SelectedIndex = 2;
            LO_Cmbb[3].SelectedIndex = 1;

            //LO_Mode默认配置
            LO_Mode[1] = LO_Mode_RX1; LO_Mode[2] = LO_Mode_RX2; LO_Mode[3] = LO_Mode_RX3;
            LO_Mode_Copy[1] = LO_Mode_Copy_RX1; LO_Mode_Copy[2] = LO_Mode_Copy_RX2; LO_Mode_Copy[3] = LO_Mode_Copy_RX3;
            for (int i = 1; i <= 3; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换");
                LO_Mode[i].Items.Add("IQ交换");
                LO_Mode[i].SelectedIndex = 0;
                LO_Mode_Copy[i].Items.Clear();
                LO_Mode_Copy[i].Items.Add("高本振");
                LO_Mode_Copy[i].Items.Add("低本振");
                // The hidden copy box has no handler of its own. Its SelectedIndex follows LO_Mode
                // through the binding set in ControlsBinding.
                LO_Mode_Copy[i].Visibility = Visibility.Hidden;
                LO_Mode_Copy[i].SelectedIndex = 0;
            }

            //Sam_Clock默认配置
            SamClock.Text = "104";

            //Switch默认配置
            Switch[0] = SamClock_Switch; Switch[1] = Switch_RX1; Switch[2] = Switch_RX2; Switch[3] = Switch_RX3;

            //Crystal默认配置
            Crystal[0]= Crystal_Sam0; Crystal[1] = Crystal_RX1; Crystal[2] = Crystal_RX2; Crystal[3] = Crystal_RX3;
            // Slot 0 is the sample-clock reference box. Slots 1 to 3 get the same list, but
            // ControlsBinding ties their SelectedIndex to slot 0, so all four always show one
            // shared reference.
            for (int i = 0; i < 4; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < Crystal_Value.Length; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 7;    //26MHz
            }

            //Target默认配置
            Target[1] = Target1; Target[2] = Target2; Target[3] = Target3;
            for (int i = 1; i <= 3; i++)
            {
                Target[i].Items.Clear();
                // Sixteen entries run from −15 dBm at index 0 to 0 dBm at index 15. The index
                // itself goes into a 4-bit field, so index 12 stores 12 for −3 dBm.
                for (int j = 0; j < 16; j++)
                {
                    Target[i].Items.Add((j - 15).ToString() + "dBm");
                }
                Target[i].SelectedIndex = 12;//Default:-3dBm
                // The AGC target stays disabled because it is not bound to the channel switch;
                // only code can change it, for example Load_INI.
                Target[i].IsEnabled = false;
            }

            //AngGain默认配置
            AngGain[1] = AngGain_RX1; AngGain[2] = AngGain_RX2; AngGain[3] = AngGain_RX3;

            //RFGain默认配置
            RFGain[1] = RFGain_RX1; RFGain[2] = RFGain_RX2; RFGain[3] = RFGain_RX3;
            RFGain_Auto[1] = RFGain_RX1_Auto; RFGain_Auto[2] = RFGain_RX2_Auto; RFGain_Auto[3] = RFGain_RX3_Auto;
            for (int i = 1; i <= 3; i++)
            {
                RFGain_Auto[i].Items.Clear();
                RFGain_Auto[i].Items.Add("Auto");
                RFGain_Auto[i].SelectedIndex = 0;
            }
            for (int i = 1; i <= 3; i++)
            {
                RFGain[i].Items.Clear();
                // Five LNA steps of 6 dB: index n shows 24 + 6n dB, so index 4 is 48 dB.
                // ChannelGain_Show uses the same formula and Reg30, Reg51 and Reg72 store n in
                // three bits.
                for (int j = 0; j < 5; j++)
                {
                    RFGain[i].Items.Add((j*6+24).ToString() + "dB");
                }
                RFGain[i].SelectedIndex = 4;//Default
            }

            //PGAGain
            PGAGain[1] = PGAGain_RX1; PGAGain[2] = PGAGain_RX2; PGAGain[3] = PGAGain_RX3;
            PGAGain_Auto[1] = PGAGain_RX1_Auto; PGAGain_Auto[2] = PGAGain_RX2_Auto; PGAGain_Auto[3] = PGAGain_RX3_Auto;
            for (int i = 1; i <= 3; i++)
            {
                PGAGain[i].Items.Clear();
                // 80 PGA steps of 0.5 dB, from 0.0 to 39.5 dB. The index goes into a 7-bit field,
                // which holds up to 127, so every entry fits.
                for (int j = 0; j < 80; j++)
                {
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
                PGAGain_Auto[i].Items.Clear();
                PGAGain_Auto[i].Items.Add("Auto");
                PGAGain_Auto[i].SelectedIndex = 0;
            }

            //OBFGain默认配置
            OBFGain[1] = OBFGain_RX1; OBFGain[2] = OBFGain_RX2; OBFGain[3] = OBFGain_RX3;
            for (int i = 1; i <= 3; i++)
            {
                OBFGain[i].Items.Clear();
                // Eight output-buffer steps of 1 dB. The index is written into a 3-bit field (0 to
                // 7) in Reg44, Reg65 and Reg86.
                for (int j = 0; j < 8; j++)
                {
                    OBFGain[i].Items.Add(j + "dB");
                }
                OBFGain[i].SelectedIndex = 0;
            }

            //CenterFreq`默认配置
            CenterFreq[1] = CenterFreq1; CenterFreq[2] = CenterFreq2; CenterFreq[3] = CenterFreq3;
            for (int i = 1; i <= 3; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < 10; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 0;
            }
            //BandWidth默认配置
            BandWidth[1] = BandWidth1; BandWidth[2] = BandWidth2; BandWidth[3] = BandWidth3;
            // Items are added without clearing first, so each box has five entries only while this
            // runs once. Index 3 shows ±30MHz.
            for (int j = 1; j <= 3; j++)
            {
                for (int i = 0; i < BandWidth_Value_LPF.Length; i++)
                {
                    BandWidth[j].Items.Add("±" + BandWidth_Value_LPF[i] + "MHz");
                }
            }
            BandWidth[1].SelectedIndex = 3;
            BandWidth[2].SelectedIndex = 3;
            BandWidth[3].SelectedIndex = 3;

            //FilterMode默认配置
            FilterMode[1] = FilterMode1; FilterMode[2] = FilterMode2; FilterMode[3] = FilterMode3;
            for (int i = 1; i <= 3; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("常规");
                FilterMode[i].SelectedIndex = 1;
            }
            
            //RCTUNE默认配置
            RCTUNE_Offset[1] = RCTUNE_Offset1; RCTUNE_Offset[2] = RCTUNE_Offset2; RCTUNE_Offset[3] = RCTUNE_Offset3;
            RCTUNE_Offset_Allow[1] = RCTUNE_Offset_Allow1; RCTUNE_Offset_Allow[2] = RCTUNE_Offset_Allow2; RCTUNE_Offset_Allow[3] = RCTUNE_Offset_Allow3;
            for (int i = 1; i <= 3; i++)
            {
                RCTUNE_Offset_Allow[i].IsChecked = false;
                RCTUNE_Offset[i].Items.Clear();
                // Entries run from +7 down to −7, so item i stands for 7 − i. Index 7 is therefore
                // 0 and index 12 is −5.
                for (int j = 7; j >= -7; j--)
                {
                    if (j > 0)
                    {
                        RCTUNE_Offset[i].Items.Add("+" + j.ToString());
                    }
                    else
                    {
                        RCTUNE_Offset[i].Items.Add(j.ToString());
                    }
                }
                RCTUNE_Offset[i].IsEnabled = false;
            }
            RCTUNE_Offset[1].SelectedIndex = 7;
            RCTUNE_Offset[2].SelectedIndex = 12;
            RCTUNE_Offset[3].SelectedIndex = 12;

            //ISEL和QT默认配置
            for (int i = 1; i <= 3; i++)
            {
                ISEL_QT_Select(i);
            }

            //OutputMode
            OutputMode[1] = OutputMode_RX1; OutputMode[2] = OutputMode_RX2; OutputMode[3] = OutputMode_RX3;
            for (int i = 1; i <= 3; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("模拟输出");
                OutputMode[i].Items.Add("数模同时输出");
                OutputMode[i].SelectedIndex = 0;
            }

            //Crystal_Div
            Crystal_Div[1] = Crystal_Div_1; Crystal_Div[2] = Crystal_Div_2; Crystal_Div[3] = Crystal_Div_3;
            for (int i = 1; i <= 3; i++)
            {
                Crystal_Div[i].IsChecked = false;
            }

            //ADC_Driver
            ADC_Driver.Items.Clear();
            // Sixteen drive entries. Index 2 is 3mA, and the index is saved through the INI file.
            for (int i = 0; i < 16; i++)
            {
                ADC_Driver.Items.Add(ADC_Driver_Value[i] + "mA");
            }
            ADC_Driver.SelectedIndex = 2;

            //ADC_OM
            ADC_OM.Items.Clear();
            ADC_OM.Items.Add("原码");
            ADC_OM.Items.Add("补码");
            ADC_OM.SelectedIndex = 0;

            //ADC_EDGE
            ADC_EDGE.Items.Clear();
            ADC_EDGE.Items.Add("下降沿");
            ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;

            //AGC_Mode
            AGC_Mode[1] = AGC_Mode1; AGC_Mode[2] = AGC_Mode2; AGC_Mode[3] = AGC_Mode3;
            for (int i = 1; i <= 3; i++)
            {
                AGC_Mode[i].Items.Clear();
                AGC_Mode[i].Items.Add("固定增益");
                AGC_Mode[i].Items.Add("PGA闭环");
                AGC_Mode[i].Items.Add("单环AGC");
                AGC_Mode[i].Items.Add("双环AGC");
                AGC_Mode[i].SelectedIndex = 0;
                AGC_Mode[i].IsEnabled = false;
            }
            
            //DCC_Mode
            DCC_Mode.Items.Clear();
            DCC_Mode.Items.Add("模拟DCC");
            DCC_Mode.Items.Add("数字DCC");
            DCC_Mode.SelectedIndex = 0;

            //Local_Share
            LOSHARE1.IsChecked = false;
            LOSHARE2.IsChecked = false;

            //SamClockDrive
            SamClockDrive.Items.Clear();
            // Each item is the 4-bit binary form of its own index ('0000' to '1111'). Reg3_Count
            // writes SelectedIndex into bits 14 to 17, so the label matches the field; index 6 is
            // '0110'.
            for (int i = 0; i < 16; i++)
            {
                SamClockDrive.Items.Add(Convert.ToString(i, 2).PadLeft(4, '0'));
            }
            SamClockDrive.SelectedIndex = 6;

            //MixCal
            MixCal_Switch[1] = MixCal_Switch1; MixCal_Switch[2] = MixCal_Switch2; MixCal_Switch[3] = MixCal_Switch3;
            PhaseCal_Switch[1] = PhaseCal_Switch1; PhaseCal_Switch[2] = PhaseCal_Switch2; PhaseCal_Switch[3] = PhaseCal_Switch3;
            MixCal[1] = MixCal1; MixCal[2] = MixCal2; MixCal[3] = MixCal3;
            MixCal_I_RX[1] = MixCal_I_RX1; MixCal_I_RX[2] = MixCal_I_RX2; MixCal_I_RX[3] = MixCal_I_RX3;
            MixCal_Q_RX[1] = MixCal_Q_RX1; MixCal_Q_RX[2] = MixCal_Q_RX2; MixCal_Q_RX[3] = MixCal_Q_RX3;
            PhaseCal_I_RX[1] = PhaseCal_I_RX1; PhaseCal_I_RX[2] = PhaseCal_I_RX2; PhaseCal_I_RX[3] = PhaseCal_I_RX3;
            PhaseCal_Q_RX[1] = PhaseCal_Q_RX1; PhaseCal_Q_RX[2] = PhaseCal_Q_RX2; PhaseCal_Q_RX[3] = PhaseCal_Q_RX3;
            for (int i = 1; i <= 3; i++)
            {
                MixCal_Switch[i].IsChecked = false;
                PhaseCal_Switch[i].IsChecked = false;
                MixCal[i].Items.Clear();
                MixCal[i].Items.Add("幅度校准");
                MixCal[i].Items.Add("IIP2校准");
                MixCal[i].SelectedIndex = 0;
                MixCal_I_RX[i].Items.Clear();
                MixCal_Q_RX[i].Items.Clear();
                PhaseCal_I_RX[i].Items.Clear();
                PhaseCal_Q_RX[i].Items.Clear();
                for (int j = 0; j < 35; j++)
                {
                    MixCal_I_RX[i].Items.Add(j.ToString());
                    MixCal_Q_RX[i].Items.Add(j.ToString());
                }
                for (int j = 0; j < 16; j++)
                {
                    PhaseCal_I_RX[i].Items.Add(j.ToString());
                    PhaseCal_Q_RX[i].Items.Add(j.ToString());
                }
                MixCal_I_RX[i].SelectedIndex = 0; MixCal_Q_RX[i].SelectedIndex = 0; PhaseCal_I_RX[i].SelectedIndex = 0; PhaseCal_Q_RX[i].SelectedIndex = 0;
            }

            //Channel_Gain_Label
            CH_Label_PW_I_RX[1] = CH_Label_PW_I_RX1; CH_Label_PW_I_RX[2] = CH_Label_PW_I_RX2; CH_Label_PW_I_RX[3] = CH_Label_PW_I_RX3;
            CH_Label_PW_Q_RX[1] = CH_Label_PW_Q_RX1; CH_Label_PW_Q_RX[2] = CH_Label_PW_Q_RX2; CH_Label_PW_Q_RX[3] = CH_Label_PW_Q_RX3;
            CH_Label_PH_I_RX[1] = CH_Label_PH_I_RX1; CH_Label_PH_I_RX[2] = CH_Label_PH_I_RX2; CH_Label_PH_I_RX[3] = CH_Label_PH_I_RX3;
            CH_Label_PH_Q_RX[1] = CH_Label_PH_Q_RX1; CH_Label_PH_Q_RX[2] = CH_Label_PH_Q_RX2; CH_Label_PH_Q_RX[3] = CH_Label_PH_Q_RX3;

            //DVDD_IO_SEL
            DVDD_IO_SEL.Items.Clear();
            DVDD_IO_SEL.Items.Add("1.8V");
            DVDD_IO_SEL.Items.Add("3.3V");
            // DVDD_IO_index is static and set from outside this window. It has to be 0 or 1 to
            // match the two voltage items.
            DVDD_IO_SEL.SelectedIndex = DVDD_IO_index;

            Offset.IsChecked = false;

            // The bindings need every control array above filled and the register boxes built by
            // RegsList_Layout, so this call comes after all the defaults.
            ControlsBinding();

            // These calibration boxes were bound to the channel switch in ControlsBinding. Setting
            // IsEnabled here gives them a local value in place of that binding, so they stay
            // disabled.
            for (int i = 1; i <= 3; i++)
            {
                MixCal[i].IsEnabled = false;
                MixCal_I_RX[i].IsEnabled = false;
                MixCal_Q_RX[i].IsEnabled = false;
                PhaseCal_I_RX[i].IsEnabled = false;
                PhaseCal_Q_RX[i].IsEnabled = false;
            }
            // The gain text is filled before events are hooked. From then on the RF, PGA, OBF and
            // AGC handlers keep it current.
            ChannelGain_Show(1); ChannelGain_Show(2); ChannelGain_Show(3);
            // Handlers are hooked only after every default is in place, so filling the combos
            // above triggered no register math. Regs_Count then computes the control-driven
            // registers once from the loaded file values.
            EventsAdd();
            Tooltips();
            Regs_Count();
            // Fills registers 3 to 6 from the default 104 MHz. CompareText then colours blue every
            // register that now differs from the file value, and ReadOnly_Mark puts the fixed gray
            // set on top.
            SamClock_Count();
            CompareText();
            ReadOnly_Mark();
        }

        private void Tooltips()
        {            
            // Tooltips go on channels 1 to 3 only. Slot 0 of Switch and Crystal belongs to the
            // sample clock.
            for (int i = 1; i <= 3; i++)
            {
                Switch[i].ToolTip = "勾选表示通道打开\n反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
            }
            LO[1].ToolTip = "支持本振范围1.1GHz~1.7GHz";
            LO[2].ToolTip = "支持本振范围1.1GHz~1.7GHz";
            LO[3].ToolTip = "支持本振范围1.1GHz~1.7GHz";
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";

            LOSHARE1.ToolTip = "勾选时RX3本振由RX1提供";
            LOSHARE2.ToolTip = "勾选时RX2本振由RX4提供";
            
        }

        private void EventsAdd()
        {
            // The per-channel handlers hooked here all take the channel from the last character of
            // the control's Name. These controls must keep names ending in 1, 2 or 3, or
            // Convert.ToInt32 throws or the handler reports an error.
            for (int i = 1; i <= 3; i++)
            {
                Switch[i].Click += Channal_Switch_Click;
                LO[i].TextChanged += LO_Value_Changed;
                LO_Cmbb[i].SelectionChanged += LO_SelectedChanged;
                BandWidth[i].SelectionChanged += BandWidth_SelectedChanged;
                Crystal_Div[i].Click += Crystal_Div_Click;
                OutputMode[i].SelectionChanged += OutputModeChanged;
                Target[i].SelectionChanged += AGC_Target_SelectedChanged;
                RFGain[i].SelectionChanged += RF_Gain_SelectedChanged;
                PGAGain[i].SelectionChanged += PGA_Gain_SelectedChanged;
                OBFGain[i].SelectionChanged += OBUF_Gain_SelectedChanged;
                AGC_Mode[i].SelectionChanged += AGCMode_SelectedChanged;
            }
            
            SamClockDrive.SelectionChanged += SamClockDrive_Changed;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClock_Switch.Click+= SamClock_Switch_Click;
            SamClockMode1.Click += SamClockMode_Changed;
            SamClockMode2.Click += SamClockMode_Changed;
            SamClockMode3.Click += SamClockMode_Changed;


            Offset.Click += Freq_Offset_Click;
            // Freq_Offset_Click takes RoutedEventArgs, which SelectionChangedEventArgs derives
            // from, so the same method also serves changes of the shared reference clock.
            Crystal[0].SelectionChanged += Freq_Offset_Click;      //参考钟改变，重算用到它的寄存器
            ADC_Driver.SelectionChanged += ADC_Driver_Changed;
            ADC_EDGE.SelectionChanged += ADC_Fuction_Changed;
            ADC_OM.SelectionChanged += ADC_Fuction_Changed;
            List_SaveButton.Click += Save_ListButton_Click;
        }

        private void EventsRemove()
        {
        }

        private void ControlsBinding()
        {
            // Each channel gets one Binding on its switch's IsChecked, applied to all of that
            // channel's settings. Unchecking the switch disables them together, and rechecking
            // re-enables them.
            for(int i = 1;i<=3;i++)
            {
                Binding ChannelSwitch_Binding = new Binding();
                ChannelSwitch_Binding.Source = Switch[i];
                ChannelSwitch_Binding.Path = new PropertyPath("IsChecked");

                LO[i].SetBinding(TextBox.IsEnabledProperty, ChannelSwitch_Binding);
                LO_Mode[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                Crystal[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);                              
                CenterFreq[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                BandWidth[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);                
                OutputMode[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                OBFGain[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                AngGain[i].SetBinding(TextBox.IsEnabledProperty, ChannelSwitch_Binding);
                RFGain[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                PGAGain[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                FilterMode[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                Crystal_Div[i].SetBinding(CheckBox.IsEnabledProperty, ChannelSwitch_Binding);
                MixCal_Switch[i].SetBinding(CheckBox.IsEnabledProperty, ChannelSwitch_Binding);
                PhaseCal_Switch[i].SetBinding(CheckBox.IsEnabledProperty, ChannelSwitch_Binding);
                MixCal[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                MixCal_I_RX[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                MixCal_Q_RX[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                PhaseCal_I_RX[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                PhaseCal_Q_RX[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);

                RCTUNE_Offset_Allow[i].SetBinding(CheckBox.IsEnabledProperty, ChannelSwitch_Binding);

                RFGain_Auto[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
                PGAGain_Auto[i].SetBinding(ComboBox.IsEnabledProperty, ChannelSwitch_Binding);
            }

            Binding SamClockSwitch_Binding = new Binding();
            SamClockSwitch_Binding.Source = SamClock_Switch;
            SamClockSwitch_Binding.Path = new PropertyPath("IsChecked");

            Binding SamClockDriveAuto_Binding = new Binding();
            SamClockDriveAuto_Binding.Source = SamClockAuto;
            SamClockDriveAuto_Binding.Path = new PropertyPath("IsChecked");

            // The sample-clock switch enables its reference, frequency, mode and SamClockAuto
            // controls. SamClockDrive is enabled only while SamClockAuto is checked, which is also
            // when SamClock_Count stops choosing the drive itself.
            Crystal_Sam0.SetBinding(ComboBox.IsEnabledProperty, SamClockSwitch_Binding);
            SamClock.SetBinding(TextBox.IsEnabledProperty, SamClockSwitch_Binding);
            SamClockMode.SetBinding(Canvas.IsEnabledProperty, SamClockSwitch_Binding);
            SamClockAuto.SetBinding(CheckBox.IsEnabledProperty, SamClockSwitch_Binding);
            SamClockDrive.SetBinding(ComboBox.IsEnabledProperty, SamClockDriveAuto_Binding);
            for (int i = 1; i <= 3; i++)
            {
                // Channel references follow Crystal[0], so changing the sample-clock reference
                // also changes the divisor that every LO calculation reads from Crystal[i].
                Crystal[i].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[0] });
                LO_Mode_Copy[i].SetBinding(ComboBox.SelectedIndexProperty, new Binding("SelectedIndex") { Source = LO_Mode[i] });
            }

            // The *_Live_ boxes mirror RegsList text through bindings, so they refresh whenever a
            // register is rewritten. Panels 01 to 03 show registers 1, 16 and 17 plus the
            // registers of channels 1, 2 and 3; panel 04 adds registers 2 to 8.
            Reg1_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[1]});
            Reg16_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[16]});
            Reg17_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[17]});
            Reg26_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[26]});
            Reg27_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[27]});
            Reg28_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[28]});
            Reg30_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[30]});
            Reg32_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[32]});
            Reg33_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[33]});
            Reg36_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[36]});
            Reg37_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[37]});
            Reg44_Live_01.SetBinding(TextBox.TextProperty,new Binding("Text"){Source=RegsList[44]});

            Reg1_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg16_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg47_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[47]});
            Reg48_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[48]});
            Reg49_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[49]});
            Reg51_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[51]});
            Reg53_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[53]});
            Reg54_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[54]});
            Reg57_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[57]});
            Reg58_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[58]});
            Reg65_Live_02.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[65]});

            Reg1_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg16_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg68_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[68]});
            Reg69_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[69]});
            Reg70_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[70]});
            Reg72_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[72]});
            Reg74_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[74]});
            Reg75_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[75]});
            Reg78_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[78]});
            Reg79_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[79]});
            Reg86_Live_03.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86]});

            Reg1_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg2_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg3_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg4_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg5_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg6_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg7_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
            Reg8_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });
            Reg16_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live_04.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });

            Reg1_Live_05.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg16_Live_05.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[16] });
            Reg17_Live_05.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });

            // Each live box takes its Background from the hidden BackGround box of the same
            // register. That is where the TipColor_* methods paint their highlights.
            Reg1_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg16_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
            Reg17_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
            Reg26_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[26] });
            Reg27_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[27] });
            Reg28_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[28] });
            Reg30_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[30] });
            Reg32_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[32] });
            Reg33_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[33] });
            Reg36_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            Reg37_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[37] });
            Reg44_Live_01.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[44] });

            Reg1_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg16_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
            Reg17_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
            Reg47_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[47]});
            Reg48_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[48]});
            Reg49_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[49]});
            Reg51_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[51]});
            Reg53_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[53]});
            Reg54_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[54]});
            Reg57_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[57]});
            Reg58_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[58]});
            Reg65_Live_02.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[65]});

            Reg1_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg16_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
            Reg17_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
            Reg68_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[68]});
            Reg69_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[69]});
            Reg70_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[70]});
            Reg72_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[72]});
            Reg74_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[74]});
            Reg75_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[75]});
            Reg78_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[78]});
            Reg79_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[79]});
            Reg86_Live_03.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[86]});

            Reg1_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg2_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg3_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg4_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
            Reg5_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });
            Reg6_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });
            Reg7_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[7] });
            Reg8_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[8] });
            Reg16_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
            Reg17_Live_04.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });

            Reg1_Live_05.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg16_Live_05.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[16] });
            Reg17_Live_05.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
        }

        //定义控件数组
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden per-register boxes. They keep a snapshot of earlier text for TipColor_Reset and
        /// LastStep, and their Background is the highlight colour shown on the live panels.
        /// </summary>
        private TextBox[] BackGround = new TextBox[NumOfRegs];
        /// <summary>
        /// Hidden copy of the values loaded from the register file; CompareText colours a register
        /// blue when its current text differs from this copy.
        /// </summary>
        private TextBox[] DefaultList = new TextBox[NumOfRegs];
        private Label[] RegsLabel = new Label[NumOfRegs];

        private void RegsList_Layout(int row)//控件布局
        {
            // Builds four parallel sets per register, each laid out column by column with row
            // entries per column, so register i sits at row i % row and column i / row. Example:
            // Reg20 with 15 rows is row 5, column 1, so its visible box is at top 5 × 33 + 30 =
            // 195, left 1 × 129 + 60 = 189.
            int i;
            int cloum = 0;
            for (i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    RegsLabel[i] = new Label();
                    string labelname = "Reg" + i;
                    RegsLabel[i].Content = labelname;
                    RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    if (i < 100)
                    {
                        Canvas.SetTop(RegsLabel[i], j * 33 + 28);
                        Canvas.SetLeft(RegsLabel[i], cloum * 129 + 12);
                    }
                    else
                    {
                        Canvas.SetTop(RegsLabel[i], j * 33 + 28);
                        Canvas.SetLeft(RegsLabel[i], cloum * 130 + 12);
                    }
                    i = i + 1;
                }
                cloum = cloum + 1;
            }

            int column = 0;
            for (i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    // Register text cannot be edited directly. It changes only through the
                    // calculations, serial reads and list or INI loads.
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // This index text is a placeholder; RegsList_Load replaces it right after the
                    // layout is built.
                    RegsList[i].Text = i.ToString("G");
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 33 + 30);
                    Canvas.SetLeft(RegsList[i], column * 129 + 60);
                    i = i + 1;
                }
                column = column + 1;
            }


            int col = 0;
            for (i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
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
                    Canvas.SetTop(BackGround[i], j * 32 + 8);
                    Canvas.SetLeft(BackGround[i], col * 120 + 48);
                    // Hidden: only its Text, as a snapshot, and its Background, as the highlight
                    // source, are used.
                    BackGround[i].Visibility = Visibility.Hidden;
                    i = i + 1;
                }
                col = col + 1;
            }


            int koulm = 0;
            for (i = 0; i < NumOfRegs; )
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                    {
                        break;
                    }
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
                    Canvas.SetTop(DefaultList[i], j * 30 + 8);
                    Canvas.SetLeft(DefaultList[i], koulm * 114 + 48);
                    // Hidden baseline copy. After RegsList_Load nothing in this code rewrites it,
                    // so it keeps the values from startup.
                    DefaultList[i].Visibility = Visibility.Hidden;
                    i = i + 1;
                }
                koulm = koulm + 1;
            }

            
        }

        private void RegsList_Load(string Path)
        {
            // Reads the file as fixed 7-byte records: bytes i × 7 to i × 7 + 5 are register i's
            // six hex characters and the seventh is a separator, so the file must use a one-byte
            // line break or delimiter. Example: Reg2 starts at byte 14. A missing file is created
            // by OpenOrCreate instead of raising an error.
            FileStream fs_sendconfig = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] str = new byte[NumOfRegs * (RegBytes + 1)]; //定义一个字符数组
            fs_sendconfig.Read(str, 0, str.Length);
            //进行行计数
            for (int i = 0; i < NumOfRegs; i++)
            {
                // The same text goes into all three arrays, so the loaded file becomes both the
                // change-tracking snapshot and the baseline for CompareText.
                string oneline = Encoding.UTF8.GetString(str, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = oneline;
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }
            fs_sendconfig.Close();
            fs_sendconfig.Dispose();
        }

        public event myDelegate support_Click;
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // Only when a subscriber is attached are the MainWindow support fields filled and the
            // event forwarded with the original sender and args.
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@company.example";
                support_Click(sender, e);
            }
        }

        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            // The menu item and the chip-select action share one path: raise the event, then close
            // without reshowing the owner.
            RX3812_Select_Click(sender, e);
        }

        public event myDelegate RX3812_select_click;
        private void RX3812_Select_Click(object sender, RoutedEventArgs e)
        {
            // The chip-select event is raised first. OwnerShow is cleared next, so Window_Closed
            // leaves Owner hidden, and then this window closes.
            if (RX3812_select_click != null)
            {
                RX3812_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }


        private void Window_Closed(object sender, EventArgs e)
        {
            // Closes the port only if this window opened it. The returned flag is kept so the LEDs
            // and later calls see the closed state.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            // Owner must be set whenever OwnerShow is still true, because its Visibility is read
            // directly here.
            if (OwnerShow)
            {
                Owner.Visibility = Visibility.Visible;
            }
            Close();
        }


        #region Menu的点击事件
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)//保存列表，SPI形式
        {
            // Tab-separated single line: every register's text followed by a tab, the same layout
            // that Load_SPIList_Click reads back (six characters plus one tab per register).
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                // FileMode.Create replaces an existing file of that name instead of adding to it.
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    SW.Write(RegsList[i].Text + "\t");
                }

                SW.Flush();
                SW.Close(); FS.Close();

            }
        }
        private void Save_CList_Click(object sender, RoutedEventArgs e)//保存列表，文本形式
        {
            // All registers on one line as 0x-prefixed values separated by ', ', starting with
            // Reg0, with no header or comment block.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    SW.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }


                SW.Flush();
                SW.Close(); FS.Close();

            }
        }
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)//保存列表，Keil形式
        {

            // One line per register: the address as two hex digits, then the six-character value
            // split into three bytes. Example: Reg26 holding 12AB34 becomes 0x1A,0x12,0xAB,0x34,.
            // Substring needs at least six characters in every register text.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream fs_savetext = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SWText = new StreamWriter(fs_savetext);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    SWText.Write("0x" + (i).ToString("X2") + ",");
                    SWText.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    SWText.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    SWText.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                SWText.Flush();
                SWText.Close(); fs_savetext.Close();
            }
        }

        private void Save_NoList_Click(object sender, RoutedEventArgs e)//保存列表，reg0=0x00形式
        {
            // One line per register: 'Reg', the decimal index, a tab, then the six hex characters.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    SW.Write("Reg" + i + "\t");
                    SW.WriteLine(RegsList[i].Text);
                }
                SW.Flush();
                SW.Close(); FS.Close();

            }
        }

        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the format picker without blocking and maps each of its four confirm events to
            // one Save_List_Format method. The handlers are attached right after Show, before the
            // user can pick a format.
            RegsListSave regsListSave = new RegsListSave();
            regsListSave.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            regsListSave.Show();
            regsListSave.Topmost = true;
            regsListSave.formatConfirm1 += Save_List_Format1;
            regsListSave.formatConfirm2 += Save_List_Format2;
            regsListSave.formatConfirm3 += Save_List_Format3;
            regsListSave.formatConfirm4 += Save_List_Format4;

        }

        private void Save_List_Format1(object sender, RoutedEventArgs e)//保存列表，SPI形式
        {
            // Same tab-separated single-line layout as Save_SPIList_Click, so the result can be
            // loaded back through Load_SPIList_Click.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    SW.Write(RegsList[i].Text + "\t");
                }

                SW.Flush();
                SW.Close(); FS.Close();

            }
        }
        private void Save_List_Format2(object sender, RoutedEventArgs e)//保存列表，Keil形式
        {

            // Same address-plus-three-bytes lines as Save_CList_Click_1. When DCC_Mode index 1 is
            // selected, Reg60 is skipped in the loop and appended at the end, matching
            // Send_Regs_Click, which always sends Reg60 last.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream fs_savetext = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SWText = new StreamWriter(fs_savetext);

                if (DCC_Mode.SelectedIndex == 1) //数字DCC模式Reg60最后写
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;//如果数字DCC模式，Reg60最后写

                        SWText.Write("0x" + (i).ToString("X2") + ",");
                        SWText.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                        SWText.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                        SWText.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                    }
                    int a = 60;
                    SWText.Write("0x" + a.ToString("X2") + ",");
                    SWText.Write("0x" + RegsList[a].Text.Substring(0, 2) + ",");
                    SWText.Write("0x" + RegsList[a].Text.Substring(2, 2) + ",");
                    SWText.WriteLine("0x" + RegsList[a].Text.Substring(4, 2) + ",");
                }
                else
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        SWText.Write("0x" + (i).ToString("X2") + ",");
                        SWText.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                        SWText.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                        SWText.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                    }
                }
                
                    
                // Two blank lines separate the register data from the comment block that describes
                // the order and the field layout.
                SWText.WriteLine("");
                SWText.WriteLine("");


                SWText.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    SWText.WriteLine("注意：");
                    SWText.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    SWText.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    SWText.WriteLine("");
                }
                SWText.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    // The register count and the final register number come from NumOfRegs, so
                    // this summary follows the array size.
                    SWText.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs - 1) + "，Reg60)");
                }
                else
                {
                    SWText.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
                    
                SWText.WriteLine("格式说明：");
                SWText.WriteLine("\t第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                SWText.WriteLine("\t第二个0xXX：表示寄存器高8bits数据");
                SWText.WriteLine("\t第三个0xXX：表示寄存器中8bits数据");
                SWText.WriteLine("\t第四个0xXX：表示寄存器低8bits数据");
                SWText.WriteLine("********************************************************************************************/");
                
                SWText.Flush();
                SWText.Close(); fs_savetext.Close();
            }
        }

        private void Save_List_Format3(object sender, RoutedEventArgs e)//保存列表，reg0=0x00形式
        {
            // Writes 0x and the full 24-bit value for each register, ten per line. The line-break
            // test uses the register index, so breaks fall after Reg9, Reg19 and so on, and after
            // Reg59 when Reg60 is moved to the end.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                if (DCC_Mode.SelectedIndex == 1) //数字DCC模式Reg60最后写
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;//如果数字DCC模式，Reg60最后写
                        SW.Write("0x" + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                        {
                            SW.Write("\n");
                        }
                    }
                    int a = 60;
                    SW.Write("0x" + RegsList[a].Text.ToString() + ", ");
                }
                else
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        SW.Write("0x" + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                        {
                            SW.Write("\n");
                        }
                    }
                }
                
                SW.WriteLine("");
                SW.WriteLine("");


                SW.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    SW.WriteLine("注意：");
                    SW.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    SW.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    SW.WriteLine("");
                }
                SW.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    SW.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs - 1) + "，Reg60)");
                }
                else
                {
                    SW.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
                SW.WriteLine("格式说明：");
                SW.WriteLine("\t0xXXXXXX：表示寄存器全部24bits数据");
                SW.WriteLine("********************************************************************************************/");

                SW.Flush();
                SW.Close(); FS.Close();

            }
        }

        private void Save_List_Format4(object sender, RoutedEventArgs e)//保存列表，reg0=0x00形式
        {
            // Like Format3, but each value is preceded by its two-digit hex address, forming one
            // 32-bit word. Example: Reg26 holding 12AB34 is written 0x1A12AB34.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 

            if (saveFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FS);

                if (DCC_Mode.SelectedIndex == 1) //数字DCC模式Reg60最后写
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;//如果数字DCC模式，Reg60最后写
                        SW.Write("0x" + (i).ToString("X2") + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                        {
                            SW.Write("\n");
                        }
                    }
                    int a = 60;
                    SW.Write("0x" + (a).ToString("X2") + RegsList[a].Text.ToString() + ", ");
                }
                else
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        SW.Write("0x" + (i).ToString("X2") + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                        {
                            SW.Write("\n");
                        }
                    }
                }
                SW.WriteLine("");
                SW.WriteLine("");


                SW.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    SW.WriteLine("注意：");
                    SW.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    SW.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    SW.WriteLine("");
                }
                SW.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    SW.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs - 1) + "，Reg60)");
                }
                else
                {
                    SW.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
                SW.WriteLine("格式说明：");
                SW.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                SW.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                SW.WriteLine("********************************************************************************************/");

                SW.Flush();
                SW.Close(); FS.Close();

            }
        }

        private void Load_SPIList_Click(object sender, RoutedEventArgs e)//读取列表，SPI形式
        {
            // Expects the tab-separated layout written by Save_SPIList_Click and
            // Save_List_Format1. For register i, six characters start at offset i × 7 and a tab
            // follows at offset i × 7 + 6.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "文本文件|*.txt";//设置文件类型
            openFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            openFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 
            if (openFileDialog.ShowDialog() == true)//调出储存文本对话框
            {
                FileStream FS = File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                StreamReader SR = new StreamReader(FS);
                String line = SR.ReadToEnd();
                try
                {
                    char d = '\t';
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Values are assigned as they are read, so registers before a bad record
                        // take the file's values until the reload below overwrites them all.
                        RegsList[i].Text = line.Substring(i * (RegBytes + 1), RegBytes);
                        // Reg0 occupies characters 0 to 5 with its tab at 6, and Reg1 starts at 7.
                        // A different character there reloads the default register file and stops
                        // reading.
                        if (String.Compare(line.Substring(i * (RegBytes + 1) + RegBytes, 1), d.ToString()) != 0 || i >= NumOfRegs)
                        {
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置"); break;
                        }
                    }
                }
                catch { RegsList_Load(RegsList_Path); MessageBox.Show("请调用正确配置"); }
                SR.Close(); FS.Close();
            }
        }

        #endregion

        #region 串口连接控件操作
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the port. When opening, PortReset first applies the port name shown in
            // COM_ComboBox.
            if (COM_Bool)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            // Green shows an open port and red a closed one. The LEDs follow the returned flag, so
            // a failed open stays red.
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
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Reads every register over the serial link, one byte written and one byte read per
            // step. For register k the seven header bytes of DealRead are sent and each reply must
            // equal DealBackR[j]; then three more sends each return one data byte, the first
            // replacing the register text and the next two appended.
            Mouse.SetCursor(Cursors.Wait);
            int ReadError = 0;bool Break = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                // Single pass: the body runs exactly once.
                for (int t = 1; t <= 1; t++)
                {
                    byte[] cmd = new byte[1];
                    byte[] ob = new byte[1];
                    string s;
                    string RD_Addr = "FF";
                    for (int k = 0; k < NumOfRegs; k++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            if (j < 7)
                            {
                                // XX at index 3 goes out as 07 and XX at index 5 as k in hex.
                                // Every other header entry is sent as written.
                                if (DealRead[j] == "XX")
                                {
                                    switch (j)
                                    {
                                        case 3: RD_Addr = "07"; break;
                                        case 5: RD_Addr = k.ToString("X2"); break;
                                        default: break;
                                    }
                                }
                                else RD_Addr = DealRead[j];
                                cmd[0] = Convert.ToByte(RD_Addr, 16);
                                MainWindow.Port1.Write(cmd, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(ob, 0, 1);
                                }
                                catch
                                {
                                    // A read timeout or error becomes 0xE0. That byte matches none
                                    // of DealBackR[0..6], so it counts as a mismatch.
                                    ob[0] = 0xe0;
                                }
                                s = MainWindow.ToHexString(ob);
                                if (s != DealBackR[j])
                                {
                                    ReadError = ReadError + 1;
                                    if (ReadError > 200)
                                    {
                                        Break = true;
                                    }
                                    // Setting k − 1 and then the loop's k++ restarts the same
                                    // register from its first header byte. ReadError counts
                                    // failures over the whole read, not per register, and past 200
                                    // the read stops.
                                    k = k - 1;
                                    break;
                                }
                                continue;
                            }
                            RD_Addr = DealRead[j];
                            cmd[0] = Convert.ToByte(RD_Addr, 16);
                            MainWindow.Port1.Write(cmd, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(ob, 0, 1);
                            }
                            catch
                            {
                                // A failed data-byte read retries the whole register the same way.
                                // Any partial text already written stays until the retry's first
                                // data byte replaces it.
                                ReadError = ReadError + 1;
                                if (ReadError > 200)
                                {
                                    Break = true;
                                }
                                k = k - 1;
                                break;
                            }
                            s = MainWindow.ToHexString(ob);
                            // The first data byte starts fresh text and the next two are appended.
                            // Example: bytes 12, AB and 34 leave the register as 12AB34.
                            if ((j) == 7)
                            {
                                RegsList[k].Text = s;
                            }
                            else
                            {
                                RegsList[k].Text = RegsList[k].Text + s;
                            }
                        }
                        if (Break)
                        {
                            break;
                        }
                    }
                    // More than 200 errors means the loop was abandoned. Registers read before
                    // that point keep their new values, but no analysis or message of success
                    // follows.
                    if (ReadError <= 200)
                    {
                        ReadDataAnalyze();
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
        private void ReadDataAnalyze()
        {
        }
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Writes every register: each goes out as the ten DealSend bytes, with index 5 the
            // address and indices 6 to 8 the value's byte pairs, and every reply byte must equal
            // DealBackS[j].
            Mouse.SetCursor(Cursors.Wait);
            int SendError = 0; bool Break = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int t = 1; t <= 1; t++)
                {


                    byte[] cmd = new byte[1];
                    byte[] ob = new byte[1];
                    string SD_Addr = "FF";
                    int SendPort;

                    // k runs from −1 to NumOfRegs. −1 sends Reg26 first, Reg60 is skipped in order
                    // and sent at k = 88 as the final write, so 89 frames go out with Reg26 sent
                    // twice.
                    for (int k = -1; k < (NumOfRegs + 1); k++)
                    {
                        if (k == 60)
                        {
                            continue;//Reg60最后写
                        }

                        if (k == NumOfRegs)
                        {
                            SendPort = 60;
                        }
                        else if (k == -1)
                        {
                            SendPort = 26;
                        }
                        else
                        {
                            SendPort = k;
                        }

                        for (int j = 0; j < 10; j++)
                        {
                            if (DealSend[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 5: SD_Addr = SendPort.ToString("X2"); break;
                                    // Each data byte is two hex characters cut from the register
                                    // text. Example: 12AB34 is sent as 12, AB and 34.
                                    case 6: SD_Addr = RegsList[SendPort].Text.Substring(0, 2); break;
                                    case 7: SD_Addr = RegsList[SendPort].Text.Substring(2, 2); break;
                                    case 8: SD_Addr = RegsList[SendPort].Text.Substring(4, 2); break;
                                    default: break;
                                }
                            }
                            else SD_Addr = DealSend[j];

                            cmd[0] = Convert.ToByte(SD_Addr, 16);
                            MainWindow.Port1.Write(cmd, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(ob, 0, 1);
                            }
                            catch
                            {
                                // A read failure becomes 0xE0, which matches no entry of
                                // DealBackS, so it counts as a mismatch.
                                ob[0] = 0xe0;
                            }
                            if (MainWindow.ToHexString(ob) != DealBackS[j])
                            {
                                SendError = SendError + 1;
                                if (SendError > 200)
                                {
                                    Break = true;
                                }
                                // Lowering k makes the loop resend the same frame from its first
                                // byte; for k = −1 it goes to −2 and back to −1, so Reg26 is
                                // retried. Past 200 total mismatches the write stops.
                                k = k - 1;
                                break;
                            }
                            
                        }
                        if (Break)
                        {
                            break;
                        }
                        
                    }

                    // After an abort, the registers already confirmed stay written on the chip;
                    // only the message tells the two cases apart.
                    if (SendError <= 200)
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

        #region 配置的保存加载
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            // Stores control states as selected indices and 0/1 flags in per-channel, sample-clock
            // and common sections, then every register's hex text under RegsList, so Load_INI can
            // restore both.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Ini文件|*.ini";//设置文件类型
            saveFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            saveFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的 
            if (saveFileDialog.ShowDialog() == true)
            {
                string ConfigINI = saveFileDialog.FileName;
                // The version is written under the chip-name section; Load_INI does not read it
                // back.
                INI.WriteIni(ChipName, "Version", MainWindow.Version, ConfigINI);

                for (int i = 1; i <= 3; i++)
                {
                    // (bool) casts assume IsChecked is true or false. A three-state null would
                    // throw here.
                    INI.WriteIni("接收通道CH" + i, "通道开关", bool2int((bool)Switch[i].IsChecked).ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "通道本振", LO[i].Text, ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "本振模式", LO_Mode[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "滤波器中频", CenterFreq[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "滤波器带宽", BandWidth[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "通道输出模式", OutputMode[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "滤波器模式", FilterMode[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "AGC目标值", Target[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "LNA增益", RFGain[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "PGA增益", PGAGain[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "OBF增益", OBFGain[i].SelectedIndex.ToString(), ConfigINI);
                    // ADCGain entries are written only when assigned; otherwise the key is left
                    // out, and Load_INI skips it the same way.
                    if (ADCGain[i] != null)
                    {
                        INI.WriteIni("接收通道CH" + i, "ADC增益", ADCGain[i].SelectedIndex.ToString(), ConfigINI);
                    }
                    INI.WriteIni("接收通道CH" + i, "幅度校准使能", bool2int((bool)MixCal_Switch[i].IsChecked).ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "相位校准使能", bool2int((bool)PhaseCal_Switch[i].IsChecked).ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "幅度校准模式", MixCal[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "幅度校准I路", MixCal_I_RX[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "幅度校准Q路", MixCal_Q_RX[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "相位校准I路", PhaseCal_I_RX[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "相位校准Q路", PhaseCal_Q_RX[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调", RCTUNE_Offset[i].SelectedIndex.ToString(), ConfigINI);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调许可", bool2int((bool)RCTUNE_Offset_Allow[i].IsChecked).ToString(), ConfigINI);
                }

                INI.WriteIni("采样钟", "采样钟开关", bool2int((bool)SamClock_Switch.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("采样钟", "采样钟输出模式1", bool2int((bool)SamClockMode1.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("采样钟", "采样钟输出模式2", bool2int((bool)SamClockMode2.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("采样钟", "采样钟输出模式3", bool2int((bool)SamClockMode3.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, ConfigINI);
                INI.WriteIni("采样钟", "手动控制使能", bool2int((bool)SamClockAuto.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDrive.SelectedIndex.ToString(), ConfigINI);

                INI.WriteIni("公共项", "参考时钟", Crystal_Sam0.SelectedIndex.ToString(), ConfigINI);
                INI.WriteIni("公共项", "PLL分频比分母调节使能", bool2int((bool)Offset.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("公共项", "驱动能力", ADC_Driver.SelectedIndex.ToString(), ConfigINI);
                INI.WriteIni("公共项", "码型选择", ADC_OM.SelectedIndex.ToString(), ConfigINI);
                INI.WriteIni("公共项", "时钟沿", ADC_EDGE.SelectedIndex.ToString(), ConfigINI);
                INI.WriteIni("公共项", "SPI模式", SPI_Select.SelectedIndex.ToString(), ConfigINI);
                INI.WriteIni("公共项", "RX1本振共享给RX3", bool2int((bool)LOSHARE1.IsChecked).ToString(), ConfigINI);
                INI.WriteIni("公共项", "RX4本振共享给RX2", bool2int((bool)LOSHARE2.IsChecked).ToString(), ConfigINI);

                // Register text is saved as well as the controls, so manual states such as values
                // read from the chip survive a save and load.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i.ToString(), RegsList[i].Text, ConfigINI);
                }
                
            }
            
        }

        private void Load_INI(object sender, RoutedEventArgs e)
        {
            // Assigning controls here fires the selection and text handlers hooked in EventsAdd,
            // so registers are recomputed as the values arrive. A value that int.Parse cannot read
            // throws, and the catch shows one error after whatever controls were already set.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Ini文件|*.ini";//设置文件类型
            openFileDialog.RestoreDirectory = true;//按下确定按钮之前.是否应该还原对话框选定的文件目录
            openFileDialog.CheckFileExists = true;//是否要检查确保文件是存在的 
            openFileDialog.CheckPathExists = true;//是否要检查确保文件是存在的  
            if (openFileDialog.ShowDialog() == true)
            {
                string ConfigINI = openFileDialog.FileName;
                // Shows the chosen path before loading.
                MessageBox.Show(ConfigINI);
                try
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        // Only "1" checks a box (see str2bool). Setting IsChecked in code does not
                        // raise Click, so the switch registers are not recomputed here; the saved
                        // register text applied below covers them.
                        Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "通道开关", ConfigINI));
                        LO[i].Text = INI.ReadIni("接收通道CH" + i, "通道本振", ConfigINI);
                        LO_Mode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "本振模式", ConfigINI));
                        CenterFreq[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器中频", ConfigINI));
                        BandWidth[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器带宽", ConfigINI));
                        OutputMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "通道输出模式", ConfigINI));
                        FilterMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器模式", ConfigINI));
                        Target[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "AGC目标值", ConfigINI));
                        RFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "LNA增益", ConfigINI));
                        PGAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "PGA增益", ConfigINI));
                        OBFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "OBF增益", ConfigINI));
                        if (ADCGain[i] != null)
                        {
                            ADCGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "ADC增益", ConfigINI));
                        }
                        MixCal_Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "幅度校准使能", ConfigINI));
                        PhaseCal_Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "相位校准使能", ConfigINI));
                        MixCal[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "幅度校准模式", ConfigINI));
                        MixCal_I_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "幅度校准I路", ConfigINI));
                        MixCal_Q_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "幅度校准Q路", ConfigINI));
                        PhaseCal_I_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "相位校准I路", ConfigINI));
                        PhaseCal_Q_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "相位校准Q路", ConfigINI));
                        RCTUNE_Offset[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器微调", ConfigINI));
                        RCTUNE_Offset_Allow[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "滤波器微调许可", ConfigINI));
                    }
                                        
                    SamClock_Switch.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", ConfigINI));
                    SamClockMode1.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式1", ConfigINI));
                    SamClockMode2.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式2", ConfigINI));
                    SamClockMode3.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式3", ConfigINI));
                    SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", ConfigINI);
                    SamClockAuto.IsChecked = str2bool(INI.ReadIni("采样钟", "手动控制使能", ConfigINI));
                    SamClockDrive.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", ConfigINI));

                    // Changing the shared reference fires Freq_Offset_Click through
                    // SelectionChanged, recomputing every LO register against it.
                    Crystal_Sam0.SelectedIndex = int.Parse(INI.ReadIni("公共项", "参考时钟", ConfigINI));
                    Offset.IsChecked = str2bool(INI.ReadIni("公共项", "PLL分频比分母调节使能", ConfigINI));
                    ADC_Driver.SelectedIndex = int.Parse(INI.ReadIni("公共项", "驱动能力", ConfigINI));
                    ADC_OM.SelectedIndex = int.Parse(INI.ReadIni("公共项", "码型选择", ConfigINI));
                    ADC_EDGE.SelectedIndex = int.Parse(INI.ReadIni("公共项", "时钟沿", ConfigINI));
                    SPI_Select.SelectedIndex = int.Parse(INI.ReadIni("公共项", "SPI模式", ConfigINI));
                    LOSHARE1.IsChecked =str2bool(INI.ReadIni("公共项", "RX1本振共享给RX3", ConfigINI));
                    LOSHARE2.IsChecked =str2bool(INI.ReadIni("公共项", "RX4本振共享给RX2", ConfigINI));

                    // Setting IsChecked does not raise Click in WPF, so the Offset and
                    // sample-clock mode handlers are invoked by raising Click by hand. Exactly one
                    // mode handler runs, and the third mode is the fallback.
                    RoutedEventArgs _e = new RoutedEventArgs(ButtonBase.ClickEvent);
                    Offset.RaiseEvent(_e);
                    if (SamClockMode1.IsChecked == true)
                    {
                        SamClockMode1.RaiseEvent(_e);
                    }
                    else if (SamClockMode2.IsChecked == true)
                    {
                        SamClockMode2.RaiseEvent(_e);
                    }
                    else
                    {
                        SamClockMode3.RaiseEvent(_e);
                    }

                    // Saved register text is applied last and overrides whatever the handlers
                    // above computed, so the registers match the file exactly.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i.ToString(), ConfigINI);
                    }
                    
                }
                catch
                {
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }

            }
        }
        #endregion

        private int bool2int(bool Bool)
        {
            // Maps a checked state to the 1 or 0 written to the INI file.
            if (Bool == true)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        private bool str2bool(string str)
        {
            // Only the exact string "1" counts as true; "0", other text and an empty result all
            // give false.
            if (str == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string RegCount(int[] code)
        {
            // Turns a 24-element bit array into six uppercase hex digits. Element 23 − i carries
            // weight 2^i, so element 0 is the most significant bit. Example: elements 18 and 21
            // set to 1 give 2^5 + 2^2 = 36, written 000024.
            double result = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                // The weighted sum multiplies each element by its weight, so an element holding a
                // value above 1, as NewRegCode leaves it, still adds value × 2^i.
                result = result + Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int data_int = (int)result;
            string data_hex = data_int.ToString("X6");

            return data_hex;
        }

        private string RegsList_Search(string Path, int num)
        {
            // Reads one register's text straight from the register file, using the same 7-byte
            // record stride as RegsList_Load.
            FileStream fs_sendconfig = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] str = new byte[NumOfRegs * (RegBytes + 1)]; //定义一个字符数组
            fs_sendconfig.Read(str, 0, str.Length);
            //进行行计数
            string oneline =Encoding.UTF8.GetString(str, num * (RegBytes + 1), RegBytes);//bin
            fs_sendconfig.Close();
            fs_sendconfig.Dispose();

            return oneline;
        }

        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears width bits starting at bit strat (bit n lives at element 23 − n), then stores
            // the whole value in the element of bit strat. RegCount weighs that element by
            // 2^strat, so the register gains value × 2^strat, the same as writing value into the
            // field when it fits in width bits.
            for (int i = 0; i < width; i++)
            {
                code[4 * RegBytes - 1 - strat - i] = 0;
            }
            int data = value;
            // Example: strat 4, width 4, value 12 clears bits 4 to 7 and adds 12 × 16 = 192
            // (0xC0). The array passed in is modified in place and also returned.
            code[4 * RegBytes - 1 - strat] = data;
            return (code);
        }

        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed text containing characters other than digits and '.'. A value with
            // several dots can still be typed, and the parse in the LO and sample-clock handlers
            // catches it.
            Regex regex = new Regex(@"[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        //配置显示功能：
        private void TipColor_Reset(params int[] SerialNum)
        {
            // Clears every highlight, then marks only those listed registers whose current text
            // differs from the BackGround snapshot, and finally re-runs CompareText.
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            for (int i = 0; i < SerialNum.Length; i++)
            {
                if (BackGround[SerialNum[i]].Text != RegsList[SerialNum[i]].Text)
                {
                    BackGround[SerialNum[i]].Background = Brushes.GreenYellow;
                }
            }
            CompareText();

        }

        private void LastStep(params int[] SerialNum)
        {
            // Clears every highlight and copies the listed registers' current text into their
            // BackGround snapshot, so later comparisons start from these values.
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }

        private void TipColor_Correlation(params int[] SerialNum)
        {
            // Marks the listed registers whether or not they changed, after clearing all others.
            // The live panels pick this up through their Background bindings, so only the last
            // handler's registers stay highlighted.
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Background = Brushes.GreenYellow;
            }
        }

        private void CompareText()
        {
            // Blue marks a register whose text differs from the startup file value in DefaultList.
            // ReadOnly_Mark then repaints its fixed set gray, which wins over blue.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                    RegsList[i].Background = Brushes.DodgerBlue;
                else
                    RegsList[i].Background = Brushes.White;
            }
            ReadOnly_Mark();
        }

        private void ReadOnly_Mark()
        {
            // These indices are painted gray whatever their values, after any blue from
            // CompareText.
            int[] num = new int[] { 0, 25, 31, 33, 34, 35, 46, 52, 54, 55, 56, 67, 73, 75, 76, 77 };
            for (int i = 0; i < num.Length; i++)
            {
                RegsList[num[i]].Background = Brushes.LightGray;
            }
        }

        //寄存器计算
        private void Regs_Count()
        {

            // Clears bit 4 of registers 28, 49 and 70 first, then runs each per-register
            // calculation once from the current controls. Registers 4, 5 and 6 are left to
            // SamClock_Count, which Default_Load calls next.
            DefualtRegsChanged();
            // Reg16_Count runs before the LO calculations and uses DenominatorOffset as it then
            // stands; each LO calculation may change the offset afterwards without rewriting
            // Reg16.
            Reg1_Count(); Reg2_Count(); Reg3_Count(); Reg16_Count(); Reg26_Count(); Reg27_Count(); Reg28_Count(); Reg30_Count();
            Reg32_Count(); Reg33_Count(); Reg36_37_Count(); Reg44_Count(); Reg47_Count(); Reg48_Count(); Reg49_Count(); Reg51_Count();
            Reg53_Count(); Reg54_Count(); Reg57_58_Count(); Reg65_Count(); Reg68_Count(); Reg69_Count(); Reg70_Count(); Reg72_Count();
            Reg74_Count(); Reg75_Count(); Reg78_79_Count(); Reg86_Count();

        }

        private void DefualtRegsChanged()
        {
            int reg; int[] Code = new int[4 * RegBytes];

            reg = 28;
            Code = new int[4 * RegBytes];
            // Every *_Count method reads, modifies and writes back the same way, so bits outside
            // the fields it touches keep their loaded values.
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Clears only bit 4 in each of these three registers; the other bits keep the file's
            // values.
            Code = NewRegCode(4, 1, 0, Code);
            RegsList[reg].Text = RegCount(Code);

            reg = 49;
            Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            Code = NewRegCode(4, 1, 0, Code);
            RegsList[reg].Text = RegCount(Code);

            reg = 70;
            Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            Code = NewRegCode(4, 1, 0, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg1_Count()
        {
            // Bit 10 takes the ADC clock-edge index and bit 9 the output-code index, each 0 or 1.
            int reg = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            Code = NewRegCode(10, 1, ADC_EDGE.SelectedIndex, Code);
            Code = NewRegCode(9, 1, ADC_OM.SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg2_Count()
        {
            int reg = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            int mode;
            // Mode code 0, 1 or 2 for sample-clock modes 1, 2 and 3, written into bits 12 to 14. A
            // switched-off sample clock also gives 0.
            if (SamClock_Switch.IsChecked == true && SamClockMode1.IsChecked == true)
            {
                mode = 0;
            }
            else if (SamClock_Switch.IsChecked == true && SamClockMode2.IsChecked == true)
            {
                mode = 1;
            }
            else if (SamClock_Switch.IsChecked == true && SamClockMode3.IsChecked == true)
            {
                mode = 2;
            }
            else
            {
                mode = 0;
            }
            Code = NewRegCode(12, 3, mode, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg3_Count()
        {
            int reg = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // The drive index (0 to 15) fills bits 14 to 17 exactly.
            int Drv = SamClockDrive.SelectedIndex;
            Code = NewRegCode(14, 4, Drv, Code);

            int mode;
            // Bits 0 to 1 get 3 for mode 1, 1 for modes 2 and 3, and 0 when the sample clock is
            // off.
            if (SamClock_Switch.IsChecked == true && SamClockMode1.IsChecked == true)
            {
                mode = 3;
            }
            else if (SamClock_Switch.IsChecked == true && SamClockMode2.IsChecked == true)
            {
                mode = 1;
            }
            else if (SamClock_Switch.IsChecked == true && SamClockMode3.IsChecked == true)
            {
                mode = 1;
            }
            else
            {
                mode = 0;
            }
            Code = NewRegCode(0, 2, mode, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg4_Count(double DIV)
        {
            int reg = 4; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Truncates the output divider and writes it into bits 6 to 13. SamClock_Count passes
            // 8 to 175, all of which fit in 8 bits.
            int Div = (int)DIV;
            Code = NewRegCode(6, 8, Div, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg5_6_Count(double FDR)
        {
            int reg = 5; int[] Code = new int[4 * RegBytes];
            string RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            // The integer part of the sample-clock ratio goes into bits 12 to 21 of Reg5 and is
            // kept in FDR_int[0]. Adding 1E-13 lifts a ratio such as 111.99999999999999 to 112
            // before truncation.
            FDR_int[0] = (int)(FDR + 1E-13);
            int N_div = FDR_int[0];
            Code = NewRegCode(12, 10, N_div, Code);
            RegsList[reg].Text = RegCount(Code);
            // Reg5 is marked when it changes; the caller's TipColor_Correlation then repaints the
            // highlight set.
            if (RegsList_Old != RegsList[reg].Text)
            {
                BackGround[reg].Background = Brushes.GreenYellow;
            }

            reg = 6;
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // The offset search looks only at channels 1 to 3. The sample-clock fraction is scaled
            // by whatever offset they need, or 0 when Offset is unchecked.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // The fraction is scaled by 2^22 − 3 − offset and rounded to nearest. Example: FDR 112
            // gives 0, and bit 23 of Reg6 is then set to mark integer mode.
            int ND_div = (int)(((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            if (ND_div == 0)
            {
                Code = NewRegCode(23, 0, 1, Code);
            }
            else
            {
                Code = NewRegCode(23, 0, 0, Code);
            }
            N_div = ND_div;
            Code = NewRegCode(0, 22, N_div, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg16_Count()
        {
            int reg = 16; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            int ND_div = 0x3ffffd;
            // Writes the shared denominator 0x3ffffd − DenominatorOffset into bits 0 to 21. With
            // no offset that is 4194301 (2^22 − 3), the constant the fraction formulas scale by.
            Code = NewRegCode(0, 22, ND_div - DenominatorOffset, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg26_Count()
        {
            int reg = 26; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 1 AGC target index (0 to 15) into bits 4 to 7.
            int t1 = Target[RecNum].SelectedIndex;
            Code = NewRegCode(4, 4, t1, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg27_Count()
        {
            int reg = 27; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Bit 23 follows the channel 1 switch, and bits 4 to 5 take the AGC mode index 0 to 3.
            Code = NewRegCode(23, 1, Convert.ToInt32((bool)Switch[RecNum].IsChecked), Code);
            Code = NewRegCode(4, 2, AGC_Mode[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg28_Count()
        {
            int reg = 28; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Adding 8 always sets bit 3, and bits 0 to 1 carry the LO choice. Example: index 2
            // (1547) gives 1010.
            Code = NewRegCode(0, 4, LO_Cmbb[RecNum].SelectedIndex + 8, Code);//00:1196,01:1248,10:1547,11:1586
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg30_Count()
        {
            int reg = 30; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 1 LNA index 0 to 4 in bits 21 to 23.
            Code = NewRegCode(21, 3, RFGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg32_Count()
        {
            int reg = 32; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 1 bandwidth index 0 to 4 in bits 20 to 22.
            Code = NewRegCode(20, 3, BandWidth[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg33_Count()
        {
            int reg = 33; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 1 PGA index 0 to 79 in bits 17 to 23.
            Code = NewRegCode(17, 7, PGAGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg36_37_Count()
        {
            int reg; int RecNum = 1; int[] Code = new int[4 * RegBytes]; string RegsList_Old;
            double loCheck; if (!double.TryParse(LO[RecNum].Text, out loCheck)) return;
            reg = 36;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            // With Crystal_Div checked, the first of 1, 2, 4 and 0.5 that makes LO × 2 × constant
            // / reference a whole number is used; otherwise 1. Example: LO 1202.5 on 10 MHz gives
            // 240.5 with 1 and 481 with 2, so the constant is 2.
            double[] Constant = { 1, 2, 4, 0.5 }; constant_val[RecNum] = 1;
            if ((bool)Crystal_Div[RecNum].IsChecked)
            {
                for (int i = 0; i < Constant.Length; i++)
                {
                    FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * Constant[i] / Crystal_Value[Crystal[RecNum].SelectedIndex];
                    if (FDR[RecNum] == (int)FDR[RecNum])
                    {
                        constant_val[RecNum] = Constant[i]; break;
                    }
                    else
                    {
                        constant_val[RecNum] = 1;
                    }
                }
            }
            else
            {
                constant_val[RecNum] = 1;
            }
            // Recomputes FDR with the chosen constant. Example: LO 1196 on 26 MHz gives 2392 / 26
            // = 92 exactly.
            FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * constant_val[RecNum] / Crystal_Value[Crystal[RecNum].SelectedIndex];
            FDR_int[RecNum] = (int)(FDR[RecNum] + 1E-13);
            int X0;
            // With Offset checked, the shared offset is searched again over all three channels'
            // FDR values. Channels not yet recomputed contribute their earlier values, or zero
            // before their first calculation, and zero counts as whole.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // Example: LO 1200 on 26 MHz gives FDR 92.3077 and integer part 92. The fraction 4/13
            // × 4194301 + 0.5 truncates to 1290554.
            int ND_div = (int)(((FDR[RecNum] - FDR_int[RecNum]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            // The constant is coded 1→0, 2→1, 4→2. (int)0.5 is 0, so 0.5 falls to the default and
            // is coded 3.
            switch ((int)constant_val[RecNum])
            {
                case 1: X0 = 0; break;
                case 2: X0 = 1; break;
                case 4: X0 = 2; break;
                default: X0 = 3; break;//0.5
            }

            // Bits 22 to 23 of Reg36 hold the constant code, and bits 12 to 21 the integer part.
            // The integer part must stay below 1024 to fit.
            Code = NewRegCode(22, 2, X0, Code);
            X0 = FDR_int[RecNum];
            Code = NewRegCode(12, 10, X0, Code);
            RegsList[reg].Text = RegCount(Code);
            if (RegsList_Old != RegsList[reg].Text)
            {
                BackGround[reg].Background = Brushes.GreenYellow;
            }

            reg = 37;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            // Bit 23 of Reg37 is set exactly when the rounded fraction is zero. The tooltip then
            // names integer mode; otherwise it names fractional mode.
            if (ND_div == 0)
            {
                Code = NewRegCode(23, 1, 1, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    default: ; break;
                }
            }
            else
            {
                Code = NewRegCode(23, 1, 0, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                }
            }
            X0 = ND_div;
            // The scaled fraction fills bits 0 to 21. Its maximum, just under 2^22 − 3, fits in 22
            // bits.
            Code = NewRegCode(0, 22, X0, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg44_Count()
        {
            int reg = 44; int RecNum = 1; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 1 output gain index in bits 20 to 22. Bits 11 to 13 store 2 in either
            // branch, so that field is 2 whichever output mode is chosen.
            Code = NewRegCode(20, 3, OBFGain[RecNum].SelectedIndex, Code);
            int OutM;
            if (OutputMode[RecNum].SelectedIndex == 0) OutM = 2; else OutM = 2;//模拟输出
            Code = NewRegCode(11, 3, OutM, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg47_Count()
        {
            int reg = 47; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 counterpart of Reg26_Count: AGC target index into bits 4 to 7.
            int t1 = Target[RecNum].SelectedIndex;
            Code = NewRegCode(4, 4, t1, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg48_Count()
        {
            int reg = 48; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 counterpart of Reg27_Count: enable in bit 23 and AGC mode in bits 4 to 5.
            Code = NewRegCode(23, 1, Convert.ToInt32((bool)Switch[RecNum].IsChecked), Code);
            Code = NewRegCode(4, 2, AGC_Mode[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg49_Count()
        {
            int reg = 49; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 LO choice + 8 into bits 0 to 3. Example: index 2 gives 1010.
            Code = NewRegCode(0, 4, LO_Cmbb[RecNum].SelectedIndex + 8, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg51_Count()
        {
            int reg = 51; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 LNA index in bits 21 to 23.
            Code = NewRegCode(21, 3, RFGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg53_Count()
        {
            int reg = 53; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 bandwidth index in bits 20 to 22.
            Code = NewRegCode(20, 3, BandWidth[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg54_Count()
        {
            int reg; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            reg = 54;
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 PGA index in bits 17 to 23.
            Code = NewRegCode(17, 7, PGAGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg57_58_Count()
        {
            int reg; int RecNum = 2; int[] Code = new int[4 * RegBytes]; string RegsList_Old;
            // Channel 2 copy of Reg36_37_Count, writing Reg57 (constant code and integer part) and
            // Reg58 (fraction and integer-mode bit). Unparsable text leaves both unchanged.
            double loCheck; if (!double.TryParse(LO[RecNum].Text, out loCheck)) return;
            reg = 57;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            double[] Constant = { 1, 2, 4, 0.5 }; constant_val[RecNum] = 1;
            if ((bool)Crystal_Div[RecNum].IsChecked)
            {
                for (int i = 0; i < Constant.Length; i++)
                {
                    FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * Constant[i] / Crystal_Value[Crystal[RecNum].SelectedIndex];
                    if (FDR[RecNum] == (int)FDR[RecNum])
                    {
                        constant_val[RecNum] = Constant[i]; break;
                    }
                    else
                    {
                        constant_val[RecNum] = 1;
                    }
                }
            }
            else
            {
                constant_val[RecNum] = 1;
            }
            // Example: the channel 2 default, LO 1547 on 26 MHz, gives 3094 / 26 = 119 exactly, so
            // Reg58 gets fraction 0 with bit 23 set.
            FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * constant_val[RecNum] / Crystal_Value[Crystal[RecNum].SelectedIndex];
            FDR_int[RecNum] = (int)(FDR[RecNum] + 1E-13);
            int X0;
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // Same rounding as channel 1, scaled by the shared denominator 2^22 − 3 −
            // DenominatorOffset.
            int ND_div = (int)(((FDR[RecNum] - FDR_int[RecNum]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            switch ((int)constant_val[RecNum])
            {
                case 1: X0 = 0; break;
                case 2: X0 = 1; break;
                case 4: X0 = 2; break;
                default: X0 = 3; break;//0.5
            }

            Code = NewRegCode(22, 2, X0, Code);
            X0 = FDR_int[RecNum];
            Code = NewRegCode(12, 10, X0, Code);
            RegsList[reg].Text = RegCount(Code);
            if (RegsList_Old != RegsList[reg].Text)
            {
                BackGround[reg].Background = Brushes.GreenYellow;
            }

            reg = 58;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            // Integer mode exactly when the rounded fraction is zero; the LO tooltip states the
            // current mode.
            if (ND_div == 0)
            {
                Code = NewRegCode(23, 1, 1, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    default: ; break;
                }
            }
            else
            {
                Code = NewRegCode(23, 1, 0, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                }
            }
            X0 = ND_div;
            Code = NewRegCode(0, 22, X0, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg65_Count()
        {
            int reg = 65; int RecNum = 2; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 2 output gain in bits 20 to 22, with 2 in bits 11 to 13 for either output
            // mode.
            Code = NewRegCode(20, 3, OBFGain[RecNum].SelectedIndex, Code);
            int OutM;
            if (OutputMode[RecNum].SelectedIndex == 0) OutM = 2; else OutM = 2;//模拟输出
            Code = NewRegCode(11, 3, OutM, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg68_Count()
        {
            int reg = 68; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 counterpart of Reg26_Count: AGC target index into bits 4 to 7.
            int t1 = Target[RecNum].SelectedIndex;
            Code = NewRegCode(4, 4, t1, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg69_Count()
        {
            int reg = 69; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 enable in bit 23 and AGC mode in bits 4 to 5.
            Code = NewRegCode(23, 1, Convert.ToInt32((bool)Switch[RecNum].IsChecked), Code);
            Code = NewRegCode(4, 2, AGC_Mode[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg70_Count()
        {
            int reg = 70; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 LO choice + 8 into bits 0 to 3. Example: the default index 1 (1248) gives
            // 1001.
            Code = NewRegCode(0, 4, LO_Cmbb[RecNum].SelectedIndex + 8, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg72_Count()
        {
            int reg = 72; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 LNA index in bits 21 to 23.
            Code = NewRegCode(21, 3, RFGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg74_Count()
        {
            int reg = 74; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 bandwidth index in bits 20 to 22.
            Code = NewRegCode(20, 3, BandWidth[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg75_Count()
        {
            int reg; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            reg = 75;
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 PGA index in bits 17 to 23.
            Code = NewRegCode(17, 7, PGAGain[RecNum].SelectedIndex, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg78_79_Count()
        {
            int reg; int RecNum = 3; int[] Code = new int[4 * RegBytes]; string RegsList_Old;
            // Channel 3 copy of Reg36_37_Count, writing Reg78 and Reg79. Unparsable text leaves
            // both unchanged.
            double loCheck; if (!double.TryParse(LO[RecNum].Text, out loCheck)) return;
            reg = 78;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            double[] Constant = { 1, 2, 4, 0.5 }; constant_val[RecNum] = 1;
            if ((bool)Crystal_Div[RecNum].IsChecked)
            {
                for (int i = 0; i < Constant.Length; i++)
                {
                    FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * Constant[i] / Crystal_Value[Crystal[RecNum].SelectedIndex];
                    if (FDR[RecNum] == (int)FDR[RecNum])
                    {
                        constant_val[RecNum] = Constant[i]; break;
                    }
                    else
                    {
                        constant_val[RecNum] = 1;
                    }
                }
            }
            else
            {
                constant_val[RecNum] = 1;
            }
            // Example: the channel 3 default, LO 1248 on 26 MHz, gives 2496 / 26 = 96 exactly, so
            // integer mode.
            FDR[RecNum] = Convert.ToDouble(LO[RecNum].Text) * 2 * constant_val[RecNum] / Crystal_Value[Crystal[RecNum].SelectedIndex];
            FDR_int[RecNum] = (int)(FDR[RecNum] + 1E-13);
            int X0;
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // Same rounding as the other channels, scaled by the shared denominator 2^22 − 3 −
            // DenominatorOffset.
            int ND_div = (int)(((FDR[RecNum] - FDR_int[RecNum]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            switch ((int)constant_val[RecNum])
            {
                case 1: X0 = 0; break;
                case 2: X0 = 1; break;
                case 4: X0 = 2; break;
                default: X0 = 3; break;//0.5
            }

            Code = NewRegCode(22, 2, X0, Code);
            X0 = FDR_int[RecNum];
            Code = NewRegCode(12, 10, X0, Code);
            RegsList[reg].Text = RegCount(Code);
            if (RegsList_Old != RegsList[reg].Text)
            {
                BackGround[reg].Background = Brushes.GreenYellow;
            }

            reg = 79;
            RegsList_Old = RegsList[reg].Text;
            Code = MainWindow.HexToBin(RegsList_Old, 4 * RegBytes);
            // Integer mode exactly when the rounded fraction is zero; the LO tooltip states the
            // current mode.
            if (ND_div == 0)
            {
                Code = NewRegCode(23, 1, 1, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为整数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为整数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为整数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为整数模式"; break;
                    default: ; break;
                }
            }
            else
            {
                Code = NewRegCode(23, 1, 0, Code);
                switch (RecNum)
                {
                    case 1: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为小数模式"; break;
                    case 2: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为小数模式"; break;
                    case 3: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为小数模式"; break;
                    case 4: LO[RecNum].ToolTip = "支持本振范围1.1GHz~1.7GHz\n当前为小数模式"; break;
                }
            }
            X0 = ND_div;
            Code = NewRegCode(0, 22, X0, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Reg86_Count()
        {
            int reg = 86; int RecNum = 3; int[] Code = new int[4 * RegBytes];
            Code = MainWindow.HexToBin(RegsList[reg].Text, 4 * RegBytes);
            // Channel 3 output gain in bits 20 to 22, with 2 in bits 11 to 13 for either output
            // mode.
            Code = NewRegCode(20, 3, OBFGain[RecNum].SelectedIndex, Code);
            int OutM;
            if (OutputMode[RecNum].SelectedIndex == 0) OutM = 2; else OutM = 2;//模拟输出
            Code = NewRegCode(11, 3, OutM, Code);
            RegsList[reg].Text = RegCount(Code);
        }
        private void Channal_Switch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // The channel number is the last character of the sender's Name, so Switch_RX2 gives
            // 2. Only the enable-bit register of that channel is recomputed and highlighted.
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg27_Count(); TipColor_Correlation(27); break;
                case 2: Reg48_Count(); TipColor_Correlation(48); break;
                case 3: Reg69_Count(); TipColor_Correlation(69); break;
                default: MessageBox.Show("Error 5034"); break;
            }
        }
        private void LO_Value_Changed(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // The channel number comes from the TextBox name, which indexes both LO and the
            // register choice below.
            int RecNum = Convert.ToInt32(tb.Name.Substring(tb.Name.Length - 1, 1));
            int minUsed = 1100, maxUsed = 1700;

            if (LO[RecNum].Text != "")
            {
                try
                {
                    double now = double.Parse(LO[RecNum].Text);
                    // From 1100 to 1700 MHz the channel's two LO registers are recomputed and
                    // highlighted along with Reg16. Above 1700, or from 1000 up to 1100, the box
                    // turns red and the registers keep their old values.
                    if (now > maxUsed)
                    {
                        LO[RecNum].Background = Brushes.Red;
                    }
                    else if (now >= minUsed && now <= maxUsed)
                    {
                        LO[RecNum].Background = Brushes.White;
                        switch (RecNum)
                        {
                            case 1: Reg36_37_Count(); TipColor_Correlation(16, 36, 37); break;
                            case 2: Reg57_58_Count(); TipColor_Correlation(16, 57, 58); break;
                            case 3: Reg78_79_Count(); TipColor_Correlation(16, 78, 79); break;
                            default: MessageBox.Show("Error 5032"); break;
                        }

                    }
                    else if(now < minUsed && now>=1000)
                    {
                        LO[RecNum].Background = Brushes.Red;
                    }
                    else
                    {
                        // Below 1000 the box stays white and nothing is recomputed. Example: "12"
                        // is neither flagged nor applied.
                        LO[RecNum].Background = Brushes.White;
                    }
                }
                catch
                {
                    // Resetting the text raises TextChanged again with the default LO, which
                    // recomputes that channel's registers from it.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[RecNum].Text = DefaultLO[RecNum].ToString();
                }

            }
        }
        private void LO_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Channel from the name's last digit. Only the LO-select register (28, 49 or 70)
            // changes.
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg28_Count(); TipColor_Correlation(28); break;
                case 2: Reg49_Count(); TipColor_Correlation(49); break;
                case 3: Reg70_Count(); TipColor_Correlation(70); break;
                default: MessageBox.Show("Error 5003"); break;
            }
        }
        private int[] ISEL = new int[5];
        private int[] QTune = new int[5];
        private int[] RCTune = new int[5];
        private int[] OBUF_I = new int[5];
        private int[] OBUF_ISEL = new int[5];
        private int[] BW_Index = new int[5];
        private int[] Num_Index = new int[5];
        private int[] ADCBUF_ISEL = new int[5];
        /// <summary>
        /// Index 0 holds the sample-clock ratio and indices 1 to 3 the channel LO ratios. FDR_int
        /// holds their truncated integer parts, and DenominatorOffset_Count reads entries 1 to 3 of
        /// both.
        /// </summary>
        private double[] FDR = new double[6];
        /// <summary>
        /// Multiplier chosen per channel by the Crystal_Div search: 1, 2, 4 or 0.5.
        /// </summary>
        private double[] constant_val = new double[6];
        private int[] FDR_int = new int[6];
        private int[] FilterSetVal = new int[] { 2, 2, 2, 4, 3, 1, 3 };
        private int[] FreqCenterLastStepValue = new int[5];

        /// <summary>
        /// The control arrays are indexed by channel number 1 to 3. Slot 0 stays empty except in
        /// Switch and Crystal, where it holds the sample-clock switch and reference box.
        /// </summary>
        private TextBox[] LO = new TextBox[4];
        private ComboBox[] LO_Cmbb = new ComboBox[4];
        private CheckBox[] Switch = new CheckBox[6]; private ComboBox[] Crystal = new ComboBox[6];
        private ComboBox[] AGC_Mode = new ComboBox[4];
        private ComboBox[] RFGain = new ComboBox[4]; private ComboBox[] PGAGain = new ComboBox[4]; private ComboBox[] RFGain_Auto = new ComboBox[4]; private ComboBox[] PGAGain_Auto = new ComboBox[4]; 
        private ComboBox[] OBFGain = new ComboBox[4]; private TextBox[] AngGain = new TextBox[4];
        private ComboBox[] CenterFreq = new ComboBox[4]; private ComboBox[] BandWidth = new ComboBox[4]; private ComboBox[] OutputMode = new ComboBox[4];
        private ComboBox[] LO_Mode = new ComboBox[4]; private ComboBox[] LO_Mode_Copy = new ComboBox[4];
        private ComboBox[] FilterMode = new ComboBox[4];
        private ComboBox[] Target = new ComboBox[4];
        private CheckBox[] Crystal_Div = new CheckBox[4]; private ComboBox[] ADCGain = new ComboBox[4];
        private CheckBox[] MixCal_Switch = new CheckBox[4]; private CheckBox[] PhaseCal_Switch = new CheckBox[4]; private ComboBox[] MixCal = new ComboBox[4];
        private ComboBox[] MixCal_I_RX = new ComboBox[4]; private ComboBox[] MixCal_Q_RX = new ComboBox[4]; private ComboBox[] PhaseCal_I_RX = new ComboBox[4]; private ComboBox[] PhaseCal_Q_RX = new ComboBox[4];
        private Label[] CH_Label_PW_I_RX = new Label[4];  private Label[] CH_Label_PW_Q_RX = new Label[4]; private Label[] CH_Label_PH_I_RX = new Label[4]; private Label[] CH_Label_PH_Q_RX = new Label[4];
        
        private ComboBox[] RCTUNE_Offset = new ComboBox[4]; private CheckBox[] RCTUNE_Offset_Allow = new CheckBox[4];

        private Label[] Shift = new Label[5];

        private int[] QTDSI = new int[] { 5, 10, 10, 10, 10, 13, 10 };
        private int[] QTST = new int[] { 10, 10, 10, 15, 15, 15, 20 };
        private int[] TIA_GAINATT = new int[5];

        //通道增益显示
        private void ChannelGain_Show(int index)
        {
            // Any AGC mode other than fixed gain shows Auto instead of a sum. The PGA Auto marker
            // shows for mode 1, and both markers show for modes 2 and 3.
            if (AGC_Mode[index].SelectedIndex != 0)
            {
                AngGain[index].Text = "Auto";
                if (AGC_Mode[index].SelectedIndex == 1)
                {
                    RFGain_Auto[index].Visibility = Visibility.Hidden;
                    PGAGain_Auto[index].Visibility = Visibility.Visible;
                }
                else
                {
                    RFGain_Auto[index].Visibility = Visibility.Visible;
                    PGAGain_Auto[index].Visibility = Visibility.Visible;
                }
                return;
            }
            // Fixed gain is LNA + PGA + OBF in dB. Example: indices 4, 10 and 3 give 48 + 5 + 3 =
            // 56 dB.
            double gain = RFGain[index].SelectedIndex * 6 + 24 + PGAGain[index].SelectedIndex * 0.5 + OBFGain[index].SelectedIndex;
            AngGain[index].Text = gain.ToString() + "dB";
            RFGain_Auto[index].Visibility = Visibility.Hidden;
            PGAGain_Auto[index].Visibility = Visibility.Hidden;
        }

        private void BandWidth_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Bandwidth writes only the channel's filter register (32, 53 or 74).
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg32_Count(); TipColor_Correlation(32); break;
                case 2: Reg53_Count(); TipColor_Correlation(53); break;
                case 3: Reg74_Count(); TipColor_Correlation(74); break;
                default: MessageBox.Show("Error 5033"); break;
            }
        }

        private void Crystal_Div_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Toggling the reference divide changes the constant search, so the channel's LO pair
            // is recomputed. Reg16 is highlighted because the offset search may have rewritten it.
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg36_37_Count(); TipColor_Correlation(16, 36, 37); break;
                case 2: Reg57_58_Count(); TipColor_Correlation(16, 57, 58); break;
                case 3: Reg78_79_Count(); TipColor_Correlation(16, 78, 79); break;
                default: MessageBox.Show("Error 5034"); break;
            }
        }

        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Output mode shares its register with the output gain (44, 65 or 86), which is
            // recomputed as a whole.
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg44_Count(); TipColor_Correlation(44); break;
                case 2: Reg65_Count(); TipColor_Correlation(65); break;
                case 3: Reg86_Count(); TipColor_Correlation(86); break;
                default: MessageBox.Show("Error 5035"); break;
            }
        }

        private void ISEL_QT_Select(int index)
        {
        }

        private void AGC_Target_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // AGC target writes the channel's target register (26, 47 or 68).
            switch (Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1)))
            {
                case 1: Reg26_Count(); TipColor_Correlation(26); break;
                case 2: Reg47_Count(); TipColor_Correlation(47); break;
                case 3: Reg68_Count(); TipColor_Correlation(68); break;
                default: MessageBox.Show("Error 5036"); break;
            }
        }

        private void RF_Gain_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // After the register update the displayed total gain is refreshed from the new LNA
            // index.
            int RecNum = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            switch (RecNum)
            {
                case 1: Reg30_Count(); TipColor_Correlation(30); break;
                case 2: Reg51_Count(); TipColor_Correlation(51); break;
                case 3: Reg72_Count(); TipColor_Correlation(72); break;
                default: MessageBox.Show("Error 5036"); break;
            }
            ChannelGain_Show(RecNum);
        }

        private void PGA_Gain_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // PGA changes write register 33, 54 or 75 and then refresh the gain display.
            int RecNum = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            switch (RecNum)
            {
                case 1: Reg33_Count(); TipColor_Correlation(33); break;
                case 2: Reg54_Count(); TipColor_Correlation(54); break;
                case 3: Reg75_Count(); TipColor_Correlation(75); break;
                default: MessageBox.Show("Error 5037"); break;
            }
            ChannelGain_Show(RecNum);
        }

        private void OBUF_Gain_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Output-gain changes rewrite register 44, 65 or 86, the same register
            // OutputModeChanged uses, then refresh the gain display.
            int RecNum = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            switch (RecNum)
            {
                case 1: Reg44_Count(); TipColor_Correlation(44); break;
                case 2: Reg65_Count(); TipColor_Correlation(65); break;
                case 3: Reg86_Count(); TipColor_Correlation(86); break;
                default: MessageBox.Show("Error 5038"); break;
            }
            ChannelGain_Show(RecNum);
        }

        private void SamClock_Switch_Click(object sender, RoutedEventArgs e)
        {
            // The switch affects both the mode field in Reg2 and the mode bits in Reg3, so both
            // are recomputed.
            Reg2_Count();
            Reg3_Count();
            TipColor_Correlation(2, 3);
        }

        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            // Every edit recomputes the sample clock; text outside 10 to 190 MHz is ignored there
            // without a message.
            SamClock_Count();
        }

        //采样钟计算：按频率选择驱动能力，再寻找可用的VCO频率和输出分频
        private void SamClock_Count()
        {
            // Picks a drive step from the frequency, then searches output dividers from 175 down
            // to 8 for a VCO = clock × div × 2 within 2590 to 3100 MHz. The VCO's ratio to the
            // reference must be at most 8191, and the first pass demands a whole ratio while the
            // second also accepts a fraction.
            if (SamClock.Text != "")
            {
                try
                {
                    double clock = double.Parse(SamClock.Text);
                    // The drive is the index of the first limit not below the clock, and above 136
                    // MHz it stays 15. Example: 104 MHz passes 103 and stops at 111, index 9.
                    double[] driveLimit = { 16, 24, 37, 62, 73, 84, 92, 96, 103, 111, 115, 126, 129, 133, 136 };
                    int drive = 15;
                    for (int i = 0; i < driveLimit.Length; i++)
                    {
                        if (clock <= driveLimit[i])
                        {
                            drive = i; break;
                        }
                    }
                    // Automatic drive applies only while SamClockAuto is unchecked and mode 2 is
                    // not selected; SamClockMode_Changed fixes mode 2 at drive 1.
                    if (SamClockAuto.IsChecked != true && SamClockMode2.IsChecked != true)
                    {
                        SamClockDrive.SelectedIndex = drive;
                    }
                    // Slot 0 is the shared reference, which the channel boxes also follow through
                    // their binding.
                    double crystal = Crystal_Value[Crystal[0].SelectedIndex];
                    if (clock >= 10 && clock <= 190)
                    {
                        bool found = false;
                        //先找整数分频比，找不到再接受小数分频比
                        for (int pass = 0; pass < 2 && !found; pass++)
                        {
                            // Larger dividers are tried first, so the lowest VCO in range for each
                            // pass wins. Example: at 104 MHz, 208 × div first fits at div 14 (VCO
                            // 2912).
                            for (int div = 175; div >= 8; div--)
                            {
                                double vco = clock * div * 2;
                                if (vco < 2590 || vco > 3100)
                                {
                                    continue;
                                }
                                FDR[0] = vco / crystal;
                                // An exact comparison, so the ratio counts as integer only when
                                // the division is exact in floating point. 2912 / 26 = 112
                                // qualifies on the first pass.
                                bool integerRatio = FDR[0] - (int)FDR[0] == 0;
                                if (FDR[0] <= Math.Pow(2, 13) - 1 && (pass == 1 || integerRatio))
                                {
                                    found = true;
                                    SamVCO.Text = vco.ToString() + "MHz";
                                    SamOutDIV.Text = div.ToString();
                                    Reg3_Count();
                                    // Registers 3 to 6 are written together only when a divider is
                                    // found, so a failed search leaves them unchanged.
                                    Reg4_Count(div);
                                    Reg5_6_Count(FDR[0]);
                                    TipColor_Correlation(3, 4, 5, 6);
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            // Shown only when neither pass finds a divider with a VCO in range and
                            // a ratio of at most 8191.
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    // Any exception inside, including a failed parse, resets the text to 104. That
                    // raises TextChanged and recomputes from that value.
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "104";
                }
            }
        }

        private void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            // A manual drive change rewrites Reg3's drive field and keeps its mode bits.
            Reg3_Count();
            TipColor_Correlation(3);
        }

        private void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Mode 2 forces drive index 1. The other modes recompute the drive step from the
            // current frequency with the same table as SamClock_Count, even when SamClockAuto is
            // checked.
            if (Convert.ToInt32(rb.Name.Substring(rb.Name.Length - 1, 1)) == 2)
            {
                SamClockDrive.SelectedIndex = 1;
            }
            else if (SamClock.Text != "")
            {
                try
                {
                    double clock = double.Parse(SamClock.Text);
                    double[] driveLimit = { 16, 24, 37, 62, 73, 84, 92, 96, 103, 111, 115, 126, 129, 133, 136 };
                    int drive = 15;
                    for (int i = 0; i < driveLimit.Length; i++)
                    {
                        if (clock <= driveLimit[i])
                        {
                            drive = i; break;
                        }
                    }
                    // A parse failure here is ignored, so the drive index stays as it was.
                    SamClockDrive.SelectedIndex = drive;
                }
                catch
                {
                }
            }
            // Reg2 and Reg3 are recomputed in every case, because both carry the mode code.
            Reg2_Count();
            Reg3_Count();
            TipColor_Correlation(2, 3);
        }

        private void AGCMode_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // AGC mode shares its register with the channel enable bit (27, 48 or 69). The gain
            // display switches between Auto and the fixed-gain sum.
            int RecNum = Convert.ToInt32(cb.Name.Substring(cb.Name.Length - 1, 1));
            switch (RecNum)
            {
                case 1: Reg27_Count(); TipColor_Correlation(27); break;
                case 2: Reg48_Count(); TipColor_Correlation(48); break;
                case 3: Reg69_Count(); TipColor_Correlation(69); break;
                default: MessageBox.Show("Error 5040"); break;
            }
            ChannelGain_Show(RecNum);
        }

        //寻找使三个通道小数部分都为整数的分母偏移
        private int DenominatorOffset_Count()
        {
            // Searches offsets from 0 upward for one at which every channel's fraction × (0x3ffffd
            // − offset) is within rounding of a whole number. Channels with a zero fraction always
            // pass, so with all three in integer mode the answer is 0 on the first pass. The
            // search can run about four million passes.
            double[] remainder = new double[6];
            bool allInteger = false;
            DenominatorOffset = 0;
            while (DenominatorOffset < 0x3ffffd)
            {
                for (int i = 1; i <= 3; i++)
                {
                    remainder[i] = (FDR[i] - FDR_int[i]) * (0x3ffffd - DenominatorOffset) % 1;
                    // The product mod 1 plus 1E-6 is rounded to five decimals. Example: 0.9999996
                    // prints as 1 and 0.0000004 prints as 0, so both pass.
                    remainder[i] = double.Parse((remainder[i] + 1E-6).ToString("0.00000"));
                }
                for (int i = 1; i <= 3; i++)
                {
                    // Each channel must pass. The first failing channel ends the check for this
                    // offset.
                    if (remainder[i].ToString() == "0" || remainder[i].ToString() == "1")
                    {
                        allInteger = true;
                    }
                    else
                    {
                        allInteger = false;
                        break;
                    }
                }
                if (allInteger)
                {
                    break;
                }
                DenominatorOffset++;
            }
            // If no offset below 0x3ffffd qualifies, no offset is applied.
            if (!allInteger) DenominatorOffset = 0;     //分母减到0前都找不到，则不偏移
            // Reg16 is rewritten before returning, so the denominator register matches the offset
            // just found.
            Reg16_Count();
            return DenominatorOffset;
        }

        private void Freq_Offset_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking clears the offset first. Each LO calculation then sets DenominatorOffset
            // again, by search or to 0, SamClock_Count rescales the sample-clock fraction with it,
            // and Reg16_Count writes the final denominator.
            if (Offset.IsChecked == false)
            {
                DenominatorOffset = 0;
            }
            Reg36_37_Count();
            Reg57_58_Count();
            Reg78_79_Count();
            SamClock_Count();
            Reg16_Count();
            // Highlights every register this recalculation may have touched, including registers 3
            // to 6 from the sample clock.
            TipColor_Correlation(3, 4, 5, 6, 16, 36, 37, 57, 58, 78, 79);
        }

        private void ADC_Driver_Changed(object sender, SelectionChangedEventArgs e)
        {
        }

        private void ADC_Fuction_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Clock edge and output-code choices both live in Reg1, so either change rewrites bits
            // 9 and 10 together.
            Reg1_Count();
            TipColor_Correlation(1);
        }
    }
}
