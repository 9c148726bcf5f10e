/*
 * Turns the settings of a two-channel receiver window into 24-bit register values, shown as six
 * hex digits in a 60-register grid, and moves that register image over the shared serial port or
 * to and from text and INI files. Each settings handler first calls LastStep to keep the old text
 * of the registers it affects. It then runs RegN_Count methods that read a register's hex text,
 * set bit fields with NewRegCode and write it back through RegCount. Last, TipColor_Reset
 * highlights what changed. Shared fields such as FDR, DenominatorOffset, ISEL, QTune and SamSwVal
 * pass results between methods, so the methods that set them must run first.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using System.IO;
using System.IO.Ports;

namespace norvatec
{
    /// <summary>
    /// RX3700_Function.xaml 的交互逻辑
    /// </summary>
    /// <summary>
    /// RX3700 功能
    /// </summary>
    public partial class RX3700_Function : Window
    {
        #region ChipSerial
        /// <summary>
        /// 输入一个Int类数据，用来传递芯片类型，在其他类函数中便可以使用
        /// </summary>
        public static int ChipSerial { get; set; }

        public static int DVDD_IO_index { get; set; }

        public static bool initialzed { get; set; }
        #endregion

        #region 通用数据
        #region 芯片型号
        /// <summary>
        /// 芯片型号
        /// </summary>
        static string ChipName = "RX3700";
        #endregion

        #region 寄存器数量
        /// <summary>
        /// 芯片的寄存器数量
        /// </summary>
        static int NumOfRegs = 60;
        /// <summary>
        /// Each register is RegBytes hex characters, so it holds 4 * RegBytes = 24 bits. Every
        /// NewRegCode, RegCount and HexToBin call sizes its bit array from this value. File slots
        /// are RegBytes + 1 = 7 bytes wide: six digits plus one separator.
        /// </summary>
        static int RegBytes = 6;
        #endregion

        #region RegsList模块行数
        /// <summary>
        /// 寄存器模块布局行数
        /// </summary>
        static int ListRow = 12;
        #endregion

        #region Regs列表路径
        /// <summary>
        /// 寄存器列表路径
        /// </summary>
        static String RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + @"/RegsList/RX3700_RegsList.txt";
        #endregion

        #region 固件常量
        /// <summary>
        /// 串口收发的默认数组
        /// </summary>
        static String[] DealSend = new String[] {
            "AA", "02", "03", "07", "04",
            "XX", "XX", "XX", "XX", "55"
        };

        /// <summary>
        /// Expected one-byte echo for each of the ten bytes of DealSend, compared position by
        /// position in Send_Regs_Click. The XX slots of DealSend (positions 5 to 8) are filled at
        /// run time with the register number and its three data byte pairs. Any mismatch makes that
        /// register be sent again from its first byte.
        /// </summary>
        static String[] DealBackS = new String[] {
            "01", "06", "02", "33", "03",
            "04", "04", "04", "04", "A2"
        };

        /// <summary>
        /// Read request: positions 0 to 6 are sent one at a time and each echo is checked against
        /// DealBackR. The XX at position 3 becomes a fixed byte and the XX at position 5 becomes
        /// the register number in hex. Positions 7 to 9 are sent afterwards, and the bytes they
        /// bring back are the register's three data bytes.
        /// </summary>
        static String[] DealRead = new String[] { 
            "AA", "01", "03", "XX", "01", 
            "XX", "55", "08", "08", "08" 
        };
        /// <summary>
        /// Only positions 0 to 6 are compared; the XX entries at 7 to 9 are never checked, because
        /// those replies carry the register data.
        /// </summary>
        static String[] DealBackR = new String[] {
            "01", "06", "02", "33", "03",
            "04", "A1", "XX", "XX", "XX"
        };
        #endregion

        #region LO参考
        /// <summary>
        /// 芯片LO可取的数组
        /// </summary>
        static double[] DefaultLO = new double[] {
            1615.68, 1580, 1250, 1584, 1249
        };
        #endregion

        #region 可取的晶体值
        /// <summary>
        /// 芯片可取到的参考钟值
        /// </summary>
        static double[] Crystal_Value = new double[] { 
            10, 16.32, 16.368, 19.2, 20, 
            20.0026, 25, 26, 30, 30.72, 
            38.4, 40
        };
        /// <summary>
        /// Parallel to Crystal_Value: the entry at a crystal's index is the 3-bit code that
        /// Reg1_Count writes to bits 3 to 5 of register 1. Several frequencies share a code; for
        /// example, index 1 (16.32) and index 2 (16.368) both give 1. The PLL ratios still use the
        /// exact Crystal_Value. Both arrays must stay as long as the 12 crystal items that
        /// Default_Load adds.
        /// </summary>
        static int[] Crystal_RegValSEL = new int[] {
            0, 1, 1, 2, 3,
            3, 4, 5, 6, 6,
            7, 7
        };
        #endregion

        #region DDS常量
        /// <summary>
        /// 芯片可取到的DDS频率值
        /// </summary>
        static double[] CenterFreq_Value = new double[] { 
            0, 12, 14, 16, 18, 20, 22
        };
        /// <summary>
        /// 芯片可取到的低通模块带宽值
        /// </summary>
        static double[] BandWidth_Value_LPF = new double[] { 
            10, 18, 20, 30, 40, 60
        };
        /// <summary>
        /// 芯片可取到的带通模块带宽值
        /// </summary>
        static double[] BandWidth_Value_BPF = new double[] { 
            10, 18, 20, 30, 40, 60
        };
        /// <summary>
        /// 滤波器设置值
        /// </summary>
        int[] FilterSetVal = new int[] { 2, 2, 2, 4, 3, 1, 3 };
        #endregion
        #endregion

        #region 各类控件的数组定义
        /// <summary>
        /// Visible, read-only boxes with each register as six hex digits. They are the working
        /// register image: every RegN_Count method reads and rewrites them, and every save and
        /// serial write reads from them.
        /// </summary>
        System.Windows.Controls.TextBox[] RegsList = new System.Windows.Controls.TextBox[NumOfRegs];
        /// <summary>
        /// Hidden boxes holding the text each register had before the current change, copied in by
        /// LastStep. TipColor_Reset compares them with RegsList. Their Background brush is bound to
        /// the live register displays in ControlsBinding, so that is where a change shows up.
        /// </summary>
        System.Windows.Controls.TextBox[] BackGround = new System.Windows.Controls.TextBox[NumOfRegs];
        /// <summary>
        /// Hidden copy of the register file as loaded at startup. CompareText paints a RegsList box
        /// blue whenever its text differs from the copy here.
        /// </summary>
        System.Windows.Controls.TextBox[] DefaultList = new System.Windows.Controls.TextBox[NumOfRegs];
        System.Windows.Controls.Label[] RegsLabel = new System.Windows.Controls.Label[NumOfRegs];
        /// <summary>
        /// Cleared by the chip-selection path so that Window_Closed does not make the owner window
        /// visible again.
        /// </summary>
        bool OwnerShow = true;
        #endregion

        #region System类
        /// <summary>
        /// Tracks whether the shared MainWindow port is open for this window. It takes the return
        /// values of PortOpen and PortClose, and the read and send handlers require it together
        /// with Port1.IsOpen.
        /// </summary>
        private bool COM_Bool = false;
        #endregion

        #region CS253和ETS1.0变量定义
        /// <summary>
        /// Per-channel filter settings loaded from the configuration tables by ISEL_QT_Select;
        /// slots 1 and 2 are the channels. Reg4_Count writes ISEL and BW_Index, Reg31/Reg38 write
        /// OBUF_I and ADCBUF_ISEL, and Reg32/Reg39 write QTune. So whenever the filter choice
        /// changes, the table lookup must run before those methods.
        /// </summary>
        int[] ISEL = new int[5];            // CHn 中间级模块电流控制
        int[] QTune = new int[5];           // CHn TIA
        int[] RCTune = new int[5];          // CHn RC
        int[] OBUF_I = new int[5];          // CHn 输出电流设置
        int[] OBUF_ISEL = new int[5];       // CHn 输出模块电流设置
        int[] BW_Index = new int[5];        // CHn 带宽索引
        /// <summary>
        /// Number of leading BandWidth_Value_BPF entries that FilterBW_Reset left out of the list.
        /// SelectedIndex + Num_Index therefore indexes the value table.
        /// </summary>
        int[] Num_Index = new int[5];       // CHn 带宽索引修正值
        int[] ADCBUF_ISEL = new int[5];     // CHn ADC输入BUF电流设置

        /// <summary>
        /// Divider ratio per PLL. Slot 0 is the sampling clock, set in SamClock_Count; slots 1 and
        /// 2 are the channel LOs, set in Reg8to11_Count; slots 3 and 4 stay 0.
        /// DenominatorOffset_Count reads slots 0 to 4 together.
        /// </summary>
        double[] FDR = new double[6];       // LOn、Samplingclock的
        int[] constant_val = new int[6];     // LOn、Samplingclock的除数值
        /// <summary>
        /// Integer parts of FDR, taken with a tiny upward nudge before truncation. The fraction
        /// used in each register is FDR minus this value.
        /// </summary>
        int[] FDR_int = new int[6];         // LOn、Samplingclock的整数部分
        #endregion

        #region 本振使用变量
        /// <summary>
        /// Center-frequency index each channel had at its previous CenterFreq_Changed call. A move
        /// from 0 (low-pass) to a band-pass value is the one case that resets the output mode to
        /// item 0.
        /// </summary>
        int[] FreqCenterLastStepValue = new int[5];
        /// <summary>
        /// Amount subtracted from the fraction denominator 2^22 - 3 = 4194301. Both fraction
        /// formulas use it and Reg15_Count writes 4194301 minus it to register 15, so all of them
        /// must see the same value. It is zero unless Offset is checked.
        /// </summary>
        static int DenominatorOffset;
        #endregion

        #region RX模块定义
        /// <summary>
        /// Control arrays filled in Default_Load from the named window controls. Slots 1 and 2 are
        /// the two channels, and slot 0 of Switch and Crystal is the sampling clock. The other
        /// slots stay null, so loops over these arrays must stay within the filled slots.
        /// </summary>
        System.Windows.Controls.TextBox[] LO = new System.Windows.Controls.TextBox[5];
        System.Windows.Controls.CheckBox[] Switch = new CheckBox[6];
        System.Windows.Controls.ComboBox[] Crystal = new ComboBox[6];
        System.Windows.Controls.CheckBox[] AGC = new CheckBox[5];
        System.Windows.Controls.ComboBox[] RFGain = new ComboBox[5];
        System.Windows.Controls.ComboBox[] IFAGain = new ComboBox[5];
        System.Windows.Controls.ComboBox[] PGAGain = new ComboBox[5];
        System.Windows.Controls.ComboBox[] OBFGain = new ComboBox[5];
        System.Windows.Controls.TextBox[] AngGain = new System.Windows.Controls.TextBox[5];
        System.Windows.Controls.TextBox[] DigGain = new System.Windows.Controls.TextBox[5];
        System.Windows.Controls.ComboBox[] CenterFreq = new ComboBox[5];
        System.Windows.Controls.ComboBox[] BandWidth = new ComboBox[5];
        System.Windows.Controls.ComboBox[] OutputMode = new ComboBox[5];
        System.Windows.Controls.ComboBox[] LO_Mode = new ComboBox[5];
        System.Windows.Controls.ComboBox[] LO_Mode_Copy = new ComboBox[5];
        System.Windows.Controls.ComboBox[] FilterMode = new ComboBox[5];
        System.Windows.Controls.ComboBox[] Target = new ComboBox[5];
        System.Windows.Controls.CheckBox[] Crystal_Div = new CheckBox[5];
        System.Windows.Controls.ComboBox[] ADCGain = new ComboBox[5];

        System.Windows.Controls.CheckBox[] MixCal_Switch = new CheckBox[5];
        System.Windows.Controls.CheckBox[] PhaseCal_Switch = new CheckBox[5];
        System.Windows.Controls.ComboBox[] MixCal_Choice = new ComboBox[5];
        System.Windows.Controls.ComboBox[] MixCal_I = new ComboBox[5];
        System.Windows.Controls.ComboBox[] MixCal_Q = new ComboBox[5];
        System.Windows.Controls.ComboBox[] PhaseCal_I = new ComboBox[5];
        System.Windows.Controls.ComboBox[] PhaseCal_Q = new ComboBox[5];
        System.Windows.Controls.Label[] CH_Label_PW_I = new System.Windows.Controls.Label[5];
        System.Windows.Controls.Label[] CH_Label_PW_Q = new System.Windows.Controls.Label[5];
        System.Windows.Controls.Label[] CH_Label_PH_I = new System.Windows.Controls.Label[5];
        System.Windows.Controls.Label[] CH_Label_PH_Q = new System.Windows.Controls.Label[5];

        System.Windows.Controls.CheckBox[] Filter_Bypass = new CheckBox[3];

        System.Windows.Controls.Label[] Shift = new System.Windows.Controls.Label[5];
        int[] QTDSI = new int[] { 5, 10, 10, 10, 10, 13, 10 };
        int[] QTST = new int[] { 10, 10, 10, 15, 15, 15, 20 };
        #endregion

        #region 采样钟
        /// <summary>
        /// Five sampling-clock switch bits chosen by SwitchClick and SamClockMode_Changed, each of
        /// which replaces the whole array. Entries 0 and 1 go to register 1 bits 1 and 0; entries 2
        /// to 4 go to register 2 bits 23 to 21.
        /// </summary>
        int[] SamSwVal = new int[5];
        #endregion

        #region 函数
        #region 通用函数
        System.Int32 bool2int(Boolean Bool)
        {
            if (Bool == true)
                return 1;
            return 0;
        }
        /// <summary>
        /// Reads back the 0/1 text that bool2int wrote to INI files. Only the exact text "1" is
        /// true, so any other text reads as unchecked.
        /// </summary>
        Boolean str2bool(string str)
        {
            if (str == "1")
                return true;
            return false;
        }

        #region 生成一个新的寄存器
        /// <summary>
        /// 生成一个新的寄存器
        /// </summary>
        /// <param name="strat"></param>
        /// <param name="width"></param>
        /// <param name="value"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // code holds one cell per bit, with code[0] as bit 23 and code[23] as bit 0
            // (RegCount's weighting), so bit b lives at code[23 - b]. The loop clears the cells
            // from bit strat up to strat + width - 1. The whole value is then stored in the single
            // cell of bit strat, and RegCount multiplies it by 2^strat, which places it in the
            // cleared field. Example: strat 3, width 3, value 5 clears bits 3 to 5, and RegCount
            // adds 5 * 8 = 40 = binary 101000. value must be below 2^width.
            for (int i = strat; i < strat + width; i++) code[4 * RegBytes - 1 - i] = 0;
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }
        #endregion

        #region 输入限制
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text containing anything other than digits and dots by marking the
            // event handled. Several dots still pass this filter; the later double.Parse calls
            // catch them.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }
        #endregion

        #region 寄存器变化提示颜色
        /// <summary>
        /// 寄存器变化提示颜色
        /// </summary>
        /// <param name="SerialNum">寄存器号</param>
        private void TipColor_Reset(params int[] SerialNum)
        {
            // All BackGround boxes go white first, so only registers of the current change can end
            // up highlighted. A listed register turns GreenYellow when its old text (BackGround)
            // differs from its new text, and the live displays show this through their bound
            // brush. Duplicate numbers in the list do no harm.
            for (int i = 0; i < NumOfRegs; i++)
                BackGround[i].Background = Brushes.White;
            for (int j = 0; j < SerialNum.Length; j++)
                if (BackGround[SerialNum[j]].Text != RegsList[SerialNum[j]].Text)
                    BackGround[SerialNum[j]].Background = Brushes.GreenYellow;

            // Repaints the visible grid against the startup defaults after the change highlight is
            // set.
            CompareText();
        }
        #endregion

        #region 寄存器值更新
        /// <summary>
        /// 寄存器更新
        /// </summary>
        /// <param name="SerialNum">寄存器号</param>
        private void LastStep(params int[] SerialNum)
        {
            // Must run before the register methods of a change. Otherwise TipColor_Reset would
            // compare the new text with itself and highlight nothing.
            for (int i = 0; i < SerialNum.Length; i++)
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
        }
        #endregion

        #region 寄存器比较
        /// <summary>
        /// 寄存器比较
        /// </summary>
        private void CompareText()
        {
            // Blue marks a register that now differs from the value loaded at startup; white marks
            // one that matches. ReadOnly_Mark runs last, so its grey overrides blue for the
            // registers it lists.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                    RegsList[i].Background = Brushes.DodgerBlue;
                else
                    RegsList[i].Background = Brushes.White;
            }
            ReadOnly_Mark();
        }
        #endregion

        #region 只读寄存器标记
        /// <summary>
        /// 只读寄存器标记
        /// </summary>
        private void ReadOnly_Mark()
        {
            // These twelve registers are painted grey on every comparison, whatever their
            // contents.
            int[] num = new int[] { 0, 19, 20, 41, 42, 43, 44, 51, 52, 53, 54, 55 };
            for (int i = 0; i < num.Length; i++)
                RegsList[num[i]].Background = Brushes.LightGray;
        }
        #endregion

        #region 计算寄存器值
        /// <summary>
        /// Full recomputation, used at startup. DefualtRegsChanged runs first so its fixed bits are
        /// in place. SamClock_Count writes registers 12 and 14 and may update DenominatorOffset, so
        /// it runs before Reg15_Count writes the denominator. Register 46 is not part of this pass.
        /// </summary>
        private void Regs_Count()
        {
            DefualtRegsChanged();
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg8to11_Count(1);
            Reg8to11_Count(2);
            SamClock_Count();
            Reg15_Count();
            Reg18_Count();
            Reg31_Count();
            Reg32_Count();
            Reg38_Count();
            Reg39_Count();
        }
        /// <summary>
        /// 这里计算某些固定值的寄存器值
        /// </summary>
        private void DefualtRegsChanged()
        {
            // 寄存器1
            int index = 1;
            // Register 1 gets no field changes here; the round trip only re-renders its text in
            // RegCount's six-digit upper-case form.
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            RegsList[index].Text = RegCount(code);

            // 寄存器17
            index = 17;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            // Bits 8 and 7 of register 17 are set to 1 on each full recomputation. No other
            // register method writes register 17.
            code = NewRegCode(8, 1, 1, code);               // 1 = 抑制寄存器配置完毕脉冲
            code = NewRegCode(7, 1, 1, code);               // 模拟差分输出电平不交换
            RegsList[index].Text = RegCount(code);
        }

        /// <summary>
        /// 寄存器1配置
        /// </summary>
        private void Reg1_Count()
        {
            // Starts from the register's current text, so fields not set here keep their bits. Bit
            // 21 is set to 1, and bits 20 and 19 (21 - i) take the switches of channels 1 and 2.
            int index1 = 1;
            int[] code1 = new int[4 * RegBytes];
            code1 = MainWindow.HexToBin(RegsList[index1].Text, 4 * RegBytes);
            int index2 = 21;
            int width = 1;
            int num = 1;
            code1 = NewRegCode(index2, width, num, code1);
            for (int i = 1; i <= 2; i++)
            {
                if (Switch[i].IsChecked == true)
                    num = 1;
                else
                    num = 0;
                code1 = NewRegCode(21 - i, 1, num, code1);   // 通道开关
            }



            // The SPI choice sets two complementary bits. Index 0 gives bit 23 = 1 and bit 17 = 0;
            // any other index gives bit 23 = 0 and bit 17 = 1.
            if (SPI_Select.SelectedIndex == 0)  // 0 = 三线SPI
                num = 1;
            else
                num = 0;
            code1 = NewRegCode(23, 1, num, code1);
            code1 = NewRegCode(17, 1, (1 - num), code1);

            code1 = NewRegCode(16, 1, (LO_ExInput.IsChecked == true) ? 1 : 0, code1);           // 外部本振
            code1 = NewRegCode(15, 1, (LO_Share.IsChecked == true) ? 1 : 0, code1);       // RX2本振共享给RX1

            // Only the sampling-clock crystal Crystal[0] is encoded; the channel crystals follow
            // it through a binding. Example: 26 MHz is index 7, so Crystal_RegValSEL gives 5 and
            // bits 5 to 3 become 101.
            num = Crystal_RegValSEL[Crystal[0].SelectedIndex];
            code1 = NewRegCode(3, 3, num, code1);       // 参考钟输入

            // SamSwVal must already hold the current sampling-clock pattern. SwitchClick and
            // SamClockMode_Changed set it before calling this.
            code1 = NewRegCode(1, 1, SamSwVal[0], code1);      // SAMPLING模块时钟
            code1 = NewRegCode(0, 1, SamSwVal[1], code1);      // SAMPLING模块时钟小信号

            RegsList[index1].Text = RegCount(code1);
        }
        /// <summary>
        /// 寄存器2配置
        /// </summary>
        private void Reg2_Count()
        {
            // Layout from the top: bits 23 to 21 take SamSwVal[2..4], and bits 12 to 9 take the
            // drive index (0 to 15). Bits 8 and 7 take the ADC code type, bit 6 the clock edge,
            // and bits 5 to 2 the ADC drive. Bits 1 and 0 take the output kind of channels 1 and
            // 2.
            int index = 2;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            code = NewRegCode(23, 1, SamSwVal[2], code);       // 0 = SAMPLING CLOCK小信号
            code = NewRegCode(22, 1, SamSwVal[3], code);       // 0 = SAMPLING CLOCK小信号非反相
            code = NewRegCode(21, 1, SamSwVal[4], code);       // SAMPLING CLOCK输出控制
            code = NewRegCode(9, 4, SamClockDrive.SelectedIndex, code); // SAMPLING CLOCK驱动能力

            code = NewRegCode(7, 2, ADC_OM.SelectedIndex, code);       // ADC码型
            code = NewRegCode(6, 1, ADC_EDGE.SelectedIndex, code);       // ADC时钟沿
            code = NewRegCode(2, 4, ADC_Driver.SelectedIndex, code);  // ADC驱动能力


            // Channel 1 goes to bit 1 and channel 2 to bit 0 (2 - i). The bit is 1 for a digital
            // output mode (items 3 to 5) and 0 for an analog one.
            for (int i = 1; i <= 2; i++)
            {
                int num;
                if (OutputMode[i].SelectedIndex <= 2)
                    num = 0;
                else
                    num = 1;
                code = NewRegCode(2 - i, 1, num, code);
            }

            RegsList[index].Text = RegCount(code);
        }

        /// <summary>
        /// 寄存器3配置
        /// </summary>
        private void Reg3_Count()
        {
            int index = 3;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            // The 2-bit field is the same for analog and digital modes: items 0/1/2 and items
            // 3/4/5 both map to 1/2/3 for I, Q and IQ. The analog or digital choice itself is
            // stored in register 2. Channel 1 uses bits 23-22 (26 - 4 = 22) and channel 2 uses
            // bits 19-18.
            for (int i = 1; i <= 2; i++)
            {
                int num;
                if (OutputMode[i].SelectedIndex <= 2)
                    num = OutputMode[i].SelectedIndex + 1;
                else
                    num = OutputMode[i].SelectedIndex - 2;

                code = NewRegCode(26 - i * 4, 2, num, code);
            }
            // The ADC fields at bits 15-13 and 12-10 both take channel 1's ADC gain, and those at
            // 6-4 and 3-1 both take channel 2's. OBF1 sits at bits 9-7, while OBF2 is in register
            // 4. Each index runs 0 to 7 and fills three bits.
            code = NewRegCode(13, 3, ADCGain[1].SelectedIndex, code);   // ADC1
            code = NewRegCode(10, 3, ADCGain[1].SelectedIndex, code);   // ADC2
            code = NewRegCode(7, 3, OBFGain[1].SelectedIndex, code);    // OBF1
            code = NewRegCode(4, 3, ADCGain[2].SelectedIndex, code);    // ADC3
            code = NewRegCode(1, 3, ADCGain[2].SelectedIndex, code);    // ADC4
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器4配置
        /// </summary>
        private void Reg4_Count()
        {
            int index = 4;
            int[] code = new int[4 * RegBytes];
            int numb = 0;
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);

            code = NewRegCode(21, 3, OBFGain[2].SelectedIndex, code);   // OBF2
            // Per channel, three fields are placed 10 bits apart. Channel 1 has the center
            // frequency at bits 20-18, the bandwidth code at 17-15 and ISEL at 14-11; channel 2
            // uses 10-8, 7-5 and 4-1. BW_Index and ISEL come from the last ISEL_QT_Select lookup,
            // not from the combo boxes.
            for (int i = 1; i <= 2; i++)
            {
                code = NewRegCode(28 - i * 10, 3, CenterFreq[i].SelectedIndex, code);

                numb = BW_Index[i];
                code = NewRegCode(25 - i * 10, 3, numb, code);
                numb = ISEL[i];
                code = NewRegCode(21 - i * 10, 4, numb, code);  // ISEL含IFA
            }
            RegsList[index].Text = RegCount(code);
        }

        /// <summary>
        /// 寄存器5配置
        /// </summary>
        private void Reg5_Count()
        {
            int index = 5;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            // The 2-bit AGC mode field is at bits 23-22 for channel 1 and 11-10 for channel 2. It
            // is 2 for AGC in single-loop mode, 1 for AGC with manual LNA, and 0 for manual gain.
            // The LNA field (bits 21-19 or 9-7) is written only while the LNA is manual. The 7-bit
            // PGA field (bits 18-12 or 6-0) is written only with AGC off. In the other cases those
            // bits keep their old value, so the automatic item's index 0 is not written.
            for (int i = 1; i <= 2; i++)
            {
                int num;
                if (AGC[i].IsChecked == true)
                {
                    if (AGC_Mode.SelectedIndex == 0)
                        num = 2;
                    else
                    {
                        num = 1;
                        code = NewRegCode(19 - (i - 1) * 12, 3, RFGain[i].SelectedIndex, code);
                    }
                }
                else
                {
                    num = 0;
                    code = NewRegCode(19 - (i - 1) * 12, 3, RFGain[i].SelectedIndex, code);
                    code = NewRegCode(12 - (i - 1) * 12, 7, PGAGain[i].SelectedIndex, code);
                }
                code = NewRegCode(22 - (i - 1) * 12, 2, num, code);
            }

            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器8、9、10、11配置
        /// </summary>
        /// <param name="index">下标1表示CH1，以此类推</param>
        private void Reg8to11_Count(int index)
        {
            // Channel 1 uses registers 8 and 9, and channel 2 uses registers 10 and 11 (index * 2
            // + 6 and the next one). The first register gets the reference divider code and the
            // integer ratio; the second gets the integer-mode flag and the fraction.
            int i = index * 2 + 6;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[i].Text, 4 * RegBytes);
            int num;
            int[] Div = { 1, 2, 4, 5 };
            // An empty LO box leaves both registers and FDR unchanged, for example while the user
            // has cleared the text to type a new value.
            if (LO[index].Text == "") return;
            constant_val[index] = 1;
            // With reference division on, the loop tries only Div[0] = 1 and Div[1] = 2. It keeps
            // the first one that makes 2 * LO * div / crystal a whole number; otherwise the
            // divider stays 1. Example: LO 1615 with a 20 MHz crystal gives 161.5 for 1 and 323
            // for 2, so 2 is chosen.
            if (Crystal_Div[index].IsChecked == true)
            {
                for (int j = 0; j < 2; j++)
                {
                    FDR[index] = (double.Parse(LO[index].Text) * 2 * Div[j]) / (Crystal_Value[Crystal[index].SelectedIndex]);
                    if (FDR[index] == (int)FDR[index])
                    {
                        constant_val[index] = Div[j];
                        break;
                    }
                    constant_val[index] = 1;
                }
            }
            else
                constant_val[index] = 1;

            // Ratio = 2 * LO * divider / crystal. Example: the default LO 1580 with the default 10
            // MHz crystal gives 316, a whole number; LO 1615.68 gives 323.136, integer part 323.
            // The 1e-13 added before truncation keeps a ratio that lands a hair below a whole
            // number from dropping to one less.
            FDR[index] = (double.Parse(LO[index].Text) * 2 * constant_val[index]) / (Crystal_Value[Crystal[index].SelectedIndex]);
            FDR_int[index] = (int)(FDR[index] + 0.0000000000001);
            // When Offset is checked, the offset search runs here with this channel's new FDR
            // already stored. The search also rewrites register 15 and its highlight.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
                DenominatorOffset = 0;
            // Fraction numerator = fractional part * (4194301 - offset), rounded to the nearest
            // integer. Continuing the example with offset 0: 0.136 * 4194301 = 570424.9, so 570425
            // is written. A fraction that rounds to 0 puts the channel in integer mode below.
            double DenominatorValue = (FDR[index] - FDR_int[index]) * (Math.Pow(2, 22) - 3 - DenominatorOffset);
            int FDR_Fra = (int)(DenominatorValue + 0.5);
            // Divider code for bits 23-22: 1 gives 0, 2 gives 1, 4 gives 2, and anything else
            // gives 3.
            switch (constant_val[index])
            {
                case 1:
                    num = 0;
                    break;
                case 2:
                    num = 1;
                    break;
                case 4:
                    num = 2;
                    break;
                default:
                    num = 3;
                    break;
            }

            code = NewRegCode(22, 2, num, code);
            num = (int)(FDR_int[index]);
            // Bits 11-0 take the integer ratio. For LO values up to 1650 MHz, a crystal of at
            // least 10 MHz and a divider of at most 2, the ratio stays at or below 660, well
            // inside twelve bits.
            code = NewRegCode(0, 12, num, code);
            RegsList[i].Text = RegCount(code);

            // The second register is read fresh from its own text before its fields are set.
            code = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);
            // Bit 23 = 1 marks integer mode (fraction 0). The tooltip of channel 1 or 2 is updated
            // to state the current mode.
            if (FDR_Fra == 0)
            {
                code = NewRegCode(23, 1, 1, code);
                switch (index)
                {
                    case 1:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    case 2:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);
                switch (index)
                {
                    case 1:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    case 2:
                        LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    default:
                        break;
                }
            }
            num = (int)FDR_Fra;
            // Bits 21-0 hold the fraction. It never exceeds 4194301, so it fits in 22 bits.
            code = NewRegCode(0, 22, num, code);
            RegsList[i + 1].Text = RegCount(code);
        }
        private void Reg12to14_Count(int DIV, double FDR)
        {
            // Sampling-clock PLL, called from SamClock_Count with the chosen output divider and
            // ratio. Register 12 takes DIV at bits 11-4 and the integer ratio at bits 23-12.
            // Example: an 80 MHz sampling clock with a 10 MHz crystal gives DIV 18 and ratio 288.
            // Register 14 takes the integer flag and the fraction, using the same denominator rule
            // as the channel PLLs.
            int index = 12;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            int num = DIV;
            code = NewRegCode(4, 8, num, code);

            // FDR_int[0] is stored so that the offset search can treat the sampling-clock fraction
            // together with the channel ones.
            FDR_int[0] = (int)(FDR + 0.0000000000001);
            num = (int)FDR_int[0];
            code = NewRegCode(12, 12, num, code);
            RegsList[index].Text = RegCount(code);

            code = MainWindow.HexToBin(RegsList[index + 2].Text, 4 * RegBytes);

            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
                DenominatorOffset = 0;
            int FDR_Fra = (int)(((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            // Width 0 clears no cells, but the cell of bit 23 is still overwritten with the flag.
            // It ends as 1 when the fraction rounds to 0 and 0 otherwise.
            if (FDR_Fra == 0)
                code = NewRegCode(23, 0, 1, code);
            else
                code = NewRegCode(23, 0, 0, code);
            num = (int)FDR_Fra;
            code = NewRegCode(0, 22, num, code);
            RegsList[index + 2].Text = RegCount(code);
        }

        /// <summary>
        /// 寄存器15配置
        /// </summary>
        private void Reg15_Count()
        {
            // Bits 21-0 of register 15 hold the denominator 4194301 - DenominatorOffset, the same
            // 2^22 - 3 - offset the fraction formulas use. It must be written after the last
            // offset update. Example: offset 0 writes 4194301.
            int index = 15;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            code = NewRegCode(0, 22, (int)(4194301 - DenominatorOffset), code);
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器18配置
        /// </summary>
        private void Reg18_Count()
        {
            int index = 18;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            // RCTune of channel 1 goes to bits 15-12 and channel 2 to bits 11-8 (16 - 4i).
            for (int i = 1; i <= 2; i++)
                code = NewRegCode(16 - i * 4, 4, RCTune[i], code);
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器31配置
        /// </summary>
        private void Reg31_Count()
        {
            int index = 31;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);
            // Channel 1 only. The ADC input buffer current goes to bits 11-10, the output current
            // to bits 9-7, the IQ swap choice to bit 2 and the filter bypass to bit 0.
            for (int i = 1; i <= 1; i++)
            {
                int num;
                code = NewRegCode(10, 2, ADCBUF_ISEL[i], code);
                code = NewRegCode(7, 3, OBUF_I[i], code);
                code = NewRegCode(2, 1, LO_Mode[i].SelectedIndex, code);
                num = (Filter_Bypass[i].IsChecked == true) ? 1 : 0;
                code = NewRegCode(0, 1, num, code);
            }
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器32配置
        /// </summary>
        private void Reg32_Count()
        {
            int index = 32;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);

            for (int i = 1; i <= 1; i++)
            {
                int num;
                code = NewRegCode(19, 5, QTune[i], code);
                if (AGC[i].IsChecked == true)
                {
                    if (OutputMode[i].SelectedIndex == 0)
                        num = 2;
                    else if (OutputMode[i].SelectedIndex == 1)
                        num = 1;
                    else if (OutputMode[i].SelectedIndex == 2)
                        num = 3;
                    else
                        num = 0;
                }
                else
                {
                    num = 0;
                }
                code = NewRegCode(13, 2, num, code);
            }
            RegsList[index].Text = RegCount(code);
        }

        /// <summary>
        /// 寄存器38配置
        /// </summary>
        private void Reg38_Count()
        {
            // Channel 2 counterpart of Reg31_Count, with the same bit layout in register 38.
            int index = 38;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);

            for (int i = 2; i <= 2; i++)
            {
                int num;
                code = NewRegCode(10, 2, ADCBUF_ISEL[i], code);
                code = NewRegCode(7, 3, OBUF_I[i], code);
                code = NewRegCode(2, 1, LO_Mode[i].SelectedIndex, code);
                num = (Filter_Bypass[i].IsChecked == true) ? 1 : 0;
                code = NewRegCode(0, 1, num, code);
            }
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// 寄存器39配置
        /// </summary>
        private void Reg39_Count()
        {
            int index = 39;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);

            for (int i = 2; i <= 2; i++)
            {
                int num;
                code = NewRegCode(19, 5, QTune[i], code);
                if (AGC[i].IsChecked == true)
                {
                    if (OutputMode[i].SelectedIndex == 0)
                        num = 2;
                    else if (OutputMode[i].SelectedIndex == 1)
                        num = 1;
                    else if (OutputMode[i].SelectedIndex == 2)
                        num = 3;
                    else
                        num = 0;
                }
                else
                {
                    num = 0;
                }
                code = NewRegCode(13, 2, num, code);
            }
            RegsList[index].Text = RegCount(code);
        }
        /// <summary>
        /// AGC target offsets: channel 1 at bits 15-12 and channel 2 at bits 11-8; the 16 target
        /// items (index 0 to 15) fill four bits. Only TargetChanged calls this, so register 46
        /// keeps its loaded value until a target changes.
        /// </summary>
        private void Reg46_Count()
        {
            int index = 46;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[index].Text, 4 * RegBytes);

            code = NewRegCode(12, 4, Target[1].SelectedIndex, code);
            code = NewRegCode(8, 4, Target[2].SelectedIndex, code);
            RegsList[index].Text = RegCount(code);
        }
        #endregion

        #region 通道功能
        #region 通道增益显示
        /// <summary>
        /// With AGC on, both displays show the automatic text. Otherwise the digital-path gain is
        /// 22 + 4 * LNA index + 0.5 * PGA index + 0.5 * ADC index. The analog-path gain drops the
        /// ADC term and adds the OBF index in whole dB. Example: LNA 5, PGA 10, ADC 2 and OBF 3
        /// give 22 + 20 + 5 + 1 = 48 dB digital and 50 dB analog. Only the selected indexes are
        /// read, never the item text.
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
                double stage;
                stage = RFGain[index].SelectedIndex * 4 + 20 + 2;
                stage += PGAGain[index].SelectedIndex * 0.5;
                stage += ADCGain[index].SelectedIndex * 0.5;
                DigGain[index].Text = stage.ToString() + "dB";

                stage -= ADCGain[index].SelectedIndex * 0.5;
                stage += OBFGain[index].SelectedIndex;
                AngGain[index].Text = stage.ToString() + "dB";
            }
        }
        #endregion

        #region 带宽可取值设置
        /// <summary>
        /// Rebuilds a channel's bandwidth list for its current center frequency. Low-pass (center
        /// index 0) offers all six values and selects ±30 MHz. Band-pass offers only those of the
        /// first three values for which center minus bandwidth is at least 2 MHz.
        /// </summary>
        private void FilterBW_Reset(int index)
        {
            BandWidth[index].Items.Clear();
            if (CenterFreq[index].SelectedIndex == 0)
            {
                Num_Index[index] = 0;
                for (int i = 0; i < 6; i++)
                {
                    BandWidth[index].Items.Add("±" + BandWidth_Value_LPF[i].ToString() + "MHz");
                }
                BandWidth[index].SelectedIndex = 3;
            }
            else
            {
                Num_Index[index] = 0;
                bool tmp = true;
                int count = -1;
                // Example: center 20 MHz passes 10 (difference 10) and 18 (exactly 2) but not 20,
                // so count ends at 1. Center 12 passes only 10, so count is 0. Num_Index grows
                // only for rejections before the first accepted value.
                for (int i = 0; i <= 2; i++)
                {
                    if ((CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value_BPF[i]) >= 2)
                    {
                        BandWidth[index].Items.Add("±" + BandWidth_Value_BPF[i].ToString() + "MHz");
                        count++;
                        tmp = false;
                    }
                    else if (tmp == true)
                    {
                        Num_Index[index]++;
                    }
                }
                // With three offered values (count 2), the second-to-last one is selected; with
                // one or two, the last one. So center 20 selects ±18 MHz and center 12 selects ±10
                // MHz.
                if (count > 1)
                    BandWidth[index].SelectedIndex = count - 1;
                else
                    BandWidth[index].SelectedIndex = count;
            }
        }
        #endregion

        #region 滤波器ISEl、QT选择
        /// <summary>
        /// Looks up filter settings in a tab-separated table under the program folder, picked by
        /// filter mode and channel. The low-pass file is matched on the bandwidth in column 0; the
        /// band-pass file on center frequency (column 0) and bandwidth (column 1). Bandwidths are
        /// compared as integer tenths of a MHz, e.g. ±18 MHz as 180. The next four columns give
        /// ISEL, OBUF_I, OBUF_ISEL and QTune. When no line matches, the previous values stay in
        /// place.
        /// </summary>
        private void ISEL_QT_Select(int index)
        {
            string filepath = @"/config/RX3700/";
            if (FilterMode[index].SelectedIndex == 0) filepath = filepath + @"低功耗";
            else if (FilterMode[index].SelectedIndex == 1) filepath = filepath + @"常规";
            else filepath = filepath + @"高线性";
            filepath = filepath + @"/CH" + index.ToString() + @"/";
            if (CenterFreq[index].SelectedIndex == 0)
            {
                filepath = filepath + @"低通模式.txt";
                FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + filepath,
                    FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                String line;
                int targetBandWidth = (int)(BandWidth_Value_LPF[BandWidth[index].SelectedIndex + Num_Index[index]] * 10);
                int count = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] strArr = line.Split('\t');
                    if (targetBandWidth == ((double.Parse(strArr[0])) * 10))
                    {
                        ISEL[index] = int.Parse(strArr[1]);
                        OBUF_I[index] = int.Parse(strArr[2]);
                        OBUF_ISEL[index] = int.Parse(strArr[3]);
                        QTune[index] = int.Parse(strArr[4]);
                        // In low-pass mode, the bandwidth code is the matched line's 0-based
                        // position in the file, so the file's line order defines the code.
                        BW_Index[index] = count;
                        break;
                    }
                    count++;
                }
                fs.Close();
                fs.Dispose();
            }
            else
            {
                filepath = filepath + @"带通模式.txt";
                FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + filepath,
                    FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                String line;
                int targetBandWidth = (int)(BandWidth_Value_BPF[BandWidth[index].SelectedIndex + Num_Index[index]] * 10);
                double targetFreq = CenterFreq_Value[CenterFreq[index].SelectedIndex];
                while ((line = sr.ReadLine()) != null)
                {
                    string[] strArr = line.Split('\t');
                    if (targetFreq == (double.Parse(strArr[0])) && targetBandWidth == ((double.Parse(strArr[1])) * 10))
                    {
                        ISEL[index] = int.Parse(strArr[2]);
                        OBUF_I[index] = int.Parse(strArr[3]);
                        OBUF_ISEL[index] = int.Parse(strArr[4]);
                        QTune[index] = int.Parse(strArr[5]);
                        // In band-pass mode, the code is the bandwidth's position in
                        // BandWidth_Value_BPF instead; for example, 18 MHz gives 1.
                        BW_Index[index] = Array.IndexOf(BandWidth_Value_BPF, (double)int.Parse(strArr[1]));
                        break;
                    }
                }
                fs.Close();
                fs.Dispose();
            }
        }
        #endregion

        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            // The channel number is the last character of the sender's name, which must be 1 or 2.
            // Analog modes (items 0 to 2) show the analog gain box and hide the digital one;
            // digital modes do the reverse. Registers 2, 3, 32 and 39 all depend on the output
            // mode.
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            if (OutputMode[index].SelectedIndex <= 2)
            {
                AngGain[index].Visibility = Visibility.Visible;
                DigGain[index].Visibility = Visibility.Hidden;
            }
            else
            {
                AngGain[index].Visibility = Visibility.Hidden;
                DigGain[index].Visibility = Visibility.Visible;
            }

            ChannelGain(index);
            LastStep(2, 3, 32, 39);
            Reg2_Count();
            Reg3_Count();
            Reg32_Count();
            Reg39_Count();
            TipColor_Reset(2, 3, 32, 39);
        }

        private void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            if (CenterFreq[index].SelectedIndex == 0)
            {
                LO_Mode_Copy[index].Visibility = Visibility.Hidden;
                OutputMode[index].SelectedIndex = 2;
            }
            else
            {
                LO_Mode_Copy[index].Visibility = Visibility.Visible;
                if (FreqCenterLastStepValue[index] == 0)
                {
                    OutputMode[index].SelectedIndex = 0;
                }
            }
            // The bandwidth handler is detached while the list is rebuilt. Otherwise clearing and
            // reselecting items would run BandWidth_Changed on a half-built list. It is reattached
            // after the registers are recomputed.
            BandWidth[index].SelectionChanged -= BandWidth_Changed;
            FilterBW_Reset(index);

            // Stored after the check above, so the next change compares against this one.
            FreqCenterLastStepValue[index] = CenterFreq[index].SelectedIndex;

            LastStep(4, 18, 31, 32, 38, 39);
            // The table lookup must precede the register methods, since they write the ISEL,
            // BW_Index, OBUF_I and QTune values it sets.
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg18_Count();
            Reg32_Count();
            Reg39_Count();
            Reg31_Count();
            Reg38_Count();
            BandWidth[index].SelectionChanged += BandWidth_Changed;
            TipColor_Reset(4, 18, 31, 32, 38, 39);
        }
        /// <summary>
        /// Same recomputation as the center-frequency path, without rebuilding the list.
        /// </summary>
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            LastStep(4, 18, 31, 32, 38, 39);
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg18_Count();
            Reg32_Count();
            Reg39_Count();
            Reg31_Count();
            Reg38_Count();
            TipColor_Reset(4, 18, 31, 32, 38, 39);

        }
        /// <summary>
        /// Handler of the sampling-clock switch, Switch[0]. When the switch is off, SamSwVal
        /// becomes {0,1,0,0,1} if any channel has AGC on or a digital output mode, and all zeros
        /// otherwise. When it is on, the checked mode button picks one of three fixed patterns, and
        /// the third pattern also covers the case where no button is checked.
        /// </summary>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            bool AGCChecked = false;
            for (int i = 1; i <= 2; i++)
            {
                if (AGC[i].IsChecked == true)
                {
                    AGCChecked = true;
                    break;
                }
            }
            bool DigitalChecked = false;
            for (int i = 1; i <= 2; i++)
                if (OutputMode[i].SelectedIndex >= 3)
                {
                    DigitalChecked = true;
                    break;
                }

            if (Switch[0].IsChecked == false)
            {
                if (AGCChecked | DigitalChecked)
                {
                    SamSwVal = new int[] { 0, 1, 0, 0, 1 };
                }
                else
                {
                    SamSwVal = new int[5];
                }
            }
            else
            {
                if (SamClockMode1.IsChecked == true)
                    SamSwVal = new int[] { 1, 0, 0, 1, 1 };
                else if (SamClockMode2.IsChecked == true)
                    SamSwVal = new int[] { 0, 1, 0, 1, 1 };
                else
                    SamSwVal = new int[] { 0, 0, 1, 0, 0 };
            }
            LastStep(1, 2);
            Reg1_Count();
            Reg2_Count();
            TipColor_Reset(1, 2);
        }

        private void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            // Unlike SwitchClick, the off case here is always all zeros, without looking at AGC or
            // output modes.
            if (Switch[0].IsChecked == false)
                SamSwVal = new int[] { 0, 0, 0, 0, 0 };
            else
            {
                if (SamClockMode1.IsChecked == true)
                    SamSwVal = new int[] { 1, 0, 0, 1, 1 };
                else if (SamClockMode2.IsChecked == true)
                    SamSwVal = new int[] { 0, 1, 0, 1, 1 };
                else
                    SamSwVal = new int[] { 0, 0, 1, 0, 0 };
            }

            RadioButton c = (RadioButton)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // Mode button 2 sets drive index 1. The other buttons derive the drive from the
            // frequency with the same thresholds as SamClock_Count, ignoring SamClockAuto; for
            // example, 80 MHz falls in the ≤ 84 band, giving 5 and drive index 6. Text that fails
            // to parse leaves the drive unchanged. A new drive index also runs
            // SamClockDrive_Changed.
            if (index == 2)
            {
                SamClockDrive.SelectedIndex = 1;
            }
            else
            {
                if (SamClock.Text != "")
                {
                    try
                    {
                        double tmp = double.Parse(SamClock.Text);
                        int val = 15;
                        if (tmp <= 16) val = 0;
                        else if (tmp <= 24) val = 1;
                        else if (tmp <= 37) val = 2;
                        else if (tmp <= 62) val = 3;
                        else if (tmp <= 73) val = 4;
                        else if (tmp <= 84) val = 5;
                        else if (tmp <= 92) val = 6;
                        else if (tmp <= 96) val = 7;
                        else if (tmp <= 103) val = 8;
                        else if (tmp <= 111) val = 9;
                        else if (tmp <= 115) val = 10;
                        else if (tmp <= 126) val = 11;
                        else if (tmp <= 129) val = 12;
                        else if (tmp <= 133) val = 13;
                        else if (tmp <= 136) val = 14;
                        else val = 14;

                        SamClockDrive.SelectedIndex = val + 1;
                    }
                    catch
                    { }
                }
            }
            LastStep(1, 2);
            Reg1_Count();
            Reg2_Count();
            TipColor_Reset(1, 2);
        }

        /// <summary>
        /// Channel switches affect only register 1, bits 20 and 19. Enabling the calibration
        /// controls is handled by the second Click handler on the same box.
        /// </summary>
        private void SwitchClick_RX(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }

        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // GainChanged is detached while the gain lists are cleared and refilled. This keeps
            // the empty list and the new default selection from each triggering a recomputation of
            // registers 3 to 5. It is reattached below.
            RFGain[index].SelectionChanged -= GainChanged;
            PGAGain[index].SelectionChanged -= GainChanged;
            // In single-loop mode (any mode other than 1) with AGC on, both the LNA and PGA lists
            // become one automatic item. In mode 1 with AGC on, the LNA list stays manual at index
            // 4 (38 dB) and only the PGA becomes automatic. With AGC off, both lists are manual,
            // and the LNA default is index 5 (42 dB) outside mode 1 and index 4 in mode 1.
            if (AGC_Mode.SelectedIndex != 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;

                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    for (int i = 0; i < 6; i++)
                        RFGain[index].Items.Add((i * 4 + 20 + 2) + "dB");
                    RFGain[index].SelectedIndex = 5;
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                        PGAGain[index].Items.Add(((double)i / 2).ToString("0.0") + "dB");
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;

                    RFGain[index].Items.Clear();
                    for (int i = 0; i < 6; i++)
                        RFGain[index].Items.Add((i * 4 + 20 + 2) + "dB");
                    RFGain[index].SelectedIndex = 4;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    for (int i = 0; i < 6; i++)
                        RFGain[index].Items.Add((i * 4 + 20 + 2) + "dB");
                    RFGain[index].SelectedIndex = 4;
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                        PGAGain[index].Items.Add(((double)i / 2).ToString("0.0") + "dB");
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            RFGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
            // Only register 5 is recomputed; the gain display updates from the new selections.
            LastStep(5);
            ChannelGain(index);
            Reg5_Count();
            TipColor_Reset(5);
        }

        /// <summary>
        /// Shared by the LNA, PGA and OBF boxes. It recomputes registers 3, 4 and 5 because OBF1
        /// lives in register 3, OBF2 in register 4, and LNA/PGA in register 5.
        /// </summary>
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            LastStep(3, 4, 5);
            ChannelGain(index);
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            TipColor_Reset(3, 4, 5);
        }

        int[] TIA_GAINATT = new int[5];
        /// <summary>
        /// Per-channel value: 2 with AGC on (3 for slot 4), 0 with AGC off.
        /// </summary>
        void TIA_Change(int index)
        {
            if (AGC[index].IsChecked == true)
            {
                if (index != 4) TIA_GAINATT[index] = 2;
                else TIA_GAINATT[index] = 3;
            }
            else TIA_GAINATT[index] = 0;
        }

        /// <summary>
        /// Crystal[1] and Crystal[2] follow Crystal[0] through bindings, and all three carry this
        /// handler, so one selection can run it several times. SamClock_Count goes first so FDR[0]
        /// holds the new sampling ratio before the channel PLLs run the offset search. Register 15
        /// follows both channels so it gets the final offset. Register 1 comes last and takes the
        /// new crystal code.
        /// </summary>
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(1, 2, 3, 8, 9, 10, 10, 12, 13, 14, 15);
            SamClock_Count();
            Reg8to11_Count(1);
            Reg8to11_Count(2);
            Reg15_Count();
            Reg1_Count();
            TipColor_Reset(1, 2, 3, 8, 9, 10, 10, 12, 13, 14, 15);
        }

        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox c = (TextBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            LO[index].SelectAll();
        }
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox c = (TextBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // The accepted range is 1100 to 1650 MHz, and only then are this channel's two
            // registers recomputed. Values above 1650, or from 1000 up to 1100, turn the box red
            // and leave the registers alone. Values below 1000 stay white without a recomputation,
            // so partial input such as "16" is not flagged while typing.
            int LO_Low = 1100;
            int LO_Up = 1650;
            if (LO[index].Text != "")
            {
                try
                {
                    double LO_Val = double.Parse(LO[index].Text);
                    if (LO_Val > LO_Up)
                    {
                        LO[index].Background = Brushes.Red;
                    }
                    else if ((LO_Val >= LO_Low) && (LO_Val <= LO_Up))
                    {
                        LO[index].Background = Brushes.White;
                        LastStep(index * 2 + 6, index * 2 + 7);
                        Reg8to11_Count(index);
                        TipColor_Reset(index * 2 + 6, index * 2 + 7);
                    }
                    else if ((LO_Val < LO_Low) && (LO_Val >= 1000))
                    {
                        LO[index].Background = Brushes.Red;
                    }
                    else
                    {
                        LO[index].Background = Brushes.White;
                    }
                }
                catch
                {
                    // Any parse failure restores the channel's default from DefaultLO (1580 for
                    // channel 1, 1250 for channel 2). That assignment runs this handler again with
                    // an accepted value, which recomputes the registers.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index].ToString();
                }
            }
        }

        private void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // Either channel's choice relabels the I/Q columns of both channels. Registers 31 and
            // 38 hold the swap bit.
            if (LO_Mode[index].SelectedIndex == 0)
            {
                for (int i = 1; i < 3; i++)
                {
                    CH_Label_PW_I[i].Content = "I路";
                    CH_Label_PW_Q[i].Content = "Q路";
                    CH_Label_PH_I[i].Content = "I路";
                    CH_Label_PH_Q[i].Content = "Q路";
                }
            }
            else
            {
                for (int i = 1; i < 3; i++)
                {
                    CH_Label_PW_I[i].Content = "Q路";
                    CH_Label_PW_Q[i].Content = "I路";
                    CH_Label_PH_I[i].Content = "Q路";
                    CH_Label_PH_Q[i].Content = "I路";
                }
            }

            LastStep(31, 38);
            Reg31_Count();
            Reg38_Count();
            TipColor_Reset(31, 38);
        }

        private void SamClock_Count()
        {
            if (SamClock.Text != "")
            {
                try
                {
                    double sam = double.Parse(SamClock.Text);
                    // Frequency-to-drive thresholds in MHz: 80 falls in the ≤ 84 band, giving val
                    // 5 and drive index 6, and anything above 133 gives 14. The combo index is val
                    // + 1. It is written only while SamClockAuto is unchecked and mode 2 is not
                    // selected.
                    int val = 15;
                    if (sam <= 16) val = 0;
                    else if (sam <= 24) val = 1;
                    else if (sam <= 37) val = 2;
                    else if (sam <= 62) val = 3;
                    else if (sam <= 73) val = 4;
                    else if (sam <= 84) val = 5;
                    else if (sam <= 92) val = 6;
                    else if (sam <= 96) val = 7;
                    else if (sam <= 103) val = 8;
                    else if (sam <= 111) val = 9;
                    else if (sam <= 115) val = 10;
                    else if (sam <= 126) val = 11;
                    else if (sam <= 129) val = 12;
                    else if (sam <= 133) val = 13;
                    else if (sam <= 136) val = 14;
                    else val = 14;

                    if (SamClockAuto.IsChecked != true)
                        if (SamClockMode2.IsChecked != true)
                            SamClockDrive.SelectedIndex = val + 1;

                    double tmp = Crystal_Value[Crystal[0].SelectedIndex];
                    // Only 10 to 190 MHz is synthesized. The search tries output dividers 9 to 155
                    // and needs VCO = 2 * sam * divider between 2800 and 3100 MHz. The first pass
                    // also needs VCO / crystal to be a whole number up to 8191; the second pass
                    // accepts any ratio up to 8191. Example: 80 MHz with a 10 MHz crystal gives
                    // 2720 for divider 17, which is too low, and 2880 with ratio 288 for divider
                    // 18.
                    if ((sam >= 10) && (sam <= 190))
                    {
                        bool _DIV = false;
                        for (int i = 9; i <= 155; i++)
                        {
                            double VCO = sam * i * 2;
                            if ((VCO >= 2800) && (VCO <= 3100))
                            {
                                FDR[0] = VCO / tmp;
                                if ((FDR[0] <= (Math.Pow(2, 13) - 1)) && ((FDR[0] % 1) == 0))
                                {
                                    _DIV = true;
                                    SamVCO.Text = VCO.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    // FDR[0] must be set before this call, since Reg12to14_Count
                                    // and the offset search both read it.
                                    Reg12to14_Count(i, FDR[0]);
                                    break;
                                }
                            }
                        }
                        if (_DIV == false)
                        {
                            for (int i = 9; i <= 155; i++)
                            {
                                double VCO = sam * i * 2;
                                if ((VCO >= 2800) && (VCO <= 3100))
                                {
                                    FDR[0] = VCO / tmp;
                                    if ((FDR[0] <= (Math.Pow(2, 13) - 1)))
                                    {
                                        _DIV = true;
                                        SamVCO.Text = VCO.ToString() + "MHz";
                                        SamOutDIV.Text = i.ToString();
                                        Reg12to14_Count(i, FDR[0]);
                                        break;
                                    }
                                }
                            }
                        }
                        // If neither pass finds a divider, registers 12 and 14 keep their old
                        // values.
                        if (_DIV == false)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }

                }
                catch
                {
                    // Any exception in parsing or computing resets the text to 80. That raises
                    // TextChanged and reruns this calculation through SamClock_TextChanged.
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "80";
                }
            }
        }
        /// <summary>
        /// Register 2 is recomputed before SamClock_Count. SamClock_Count may then change the drive
        /// index, which runs SamClockDrive_Changed for register 2 again.
        /// </summary>
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            LastStep(2, 12, 13, 14);
            Reg2_Count();
            SamClock_Count();
            TipColor_Reset(2, 12, 13, 14);
        }
        private void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        private void SamCLockOutput_Changed(object sender, RoutedEventArgs e)
        {
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        private void FilterMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            if (FilterMode[index].SelectedIndex == 0)
            {
                FilterSetVal = new int[] { 1, 1, 1, 2, 1, 1, 1 };
            }
            else if (FilterMode[index].SelectedIndex == 1)
            {
                FilterSetVal = new int[] { 2, 2, 4, 4, 3, 3, 3 };
            }
            else
            {
                FilterSetVal = new int[] { 2, 2, 4, 4, 3, 3, 3 };
            }

            LastStep(4, 18, 32, 39, 31, 38);
            // The filter mode picks the folder ISEL_QT_Select reads, so the lookup must run before
            // the register methods that write its results.
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg18_Count();
            Reg31_Count();
            Reg32_Count();
            Reg38_Count();
            Reg39_Count();
            TipColor_Reset(4, 18, 32, 39, 31, 38);
        }
        private void TargetChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(46);
            Reg46_Count();
            TipColor_Reset(46);
        }
        private void SPI_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        private void Crystal_Div_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // Registers 6 + 2n and 7 + 2n are channel n's LO pair, the same pair that
            // Reg8to11_Count writes.
            LastStep(6 + index * 2, 6 + index * 2 + 1);
            Reg8to11_Count(index);
            TipColor_Reset(6 + index * 2, 6 + index * 2 + 1);
        }
        private int DenominatorOffset_Count()
        {
            // Finds the smallest offset from 0 upward for which every PLL's fractional part times
            // (4194301 - offset) lands on a whole number, making all fractions exact at once.
            // Slots 3 and 4 of FDR stay 0 and always pass. Example: with one fraction of 0.5,
            // offset 0 gives 2097150.5 and fails, while offset 1 gives 2097150 and succeeds. The
            // loop can run up to 4194301 times.
            double[] tmp = new double[6];
            bool flag = false;
            DenominatorOffset = 0;
            while (DenominatorOffset < 4194301)
            {
                for (int i = 0; i <= 4; i++)
                {
                    // Each product's fractional part is nudged up by 1e-6 and rounded to five
                    // places. It is accepted only if the text comes out as "0" or "1", which
                    // allows about 5e-6 of error on either side.
                    tmp[i] = ((FDR[i] - FDR_int[i]) * (4194301 - DenominatorOffset)) % 1;
                    tmp[i] = double.Parse((tmp[i] + 0.000001).ToString("0.00000"));
                }
                for (int j = 0; j <= 4; j++)
                {
                    if ((tmp[j].ToString() == "0") || (tmp[j].ToString() == "1"))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag == true)
                    break;
                DenominatorOffset += 1;
            }
            if (flag == false) DenominatorOffset = 0;     //分母减到0前都找不到，则不偏移

            // Register 15 is rewritten here as well, so the denominator and its highlight follow
            // the search even when it is called from inside another register method.
            LastStep(15);
            Reg15_Count();
            TipColor_Reset(15);
            return DenominatorOffset;
        }
        private void Freq_Offset_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking resets the offset at once. Checking leaves it to the register methods
            // below, each of which reruns the search.
            if (Offset.IsChecked == false)
            {
                DenominatorOffset = 0;
            }

            LastStep(8, 9, 10, 11, 12, 13, 14, 15);
            Reg8to11_Count(1);
            Reg8to11_Count(2);
            SamClock_Count();
            Reg15_Count();
            TipColor_Reset(8, 9, 10, 11, 12, 13, 14, 15);
        }
        private void ADC_Driver_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        private void ADC_Fuction_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }
        private void AGCReset(int index)
        {
            // Rebuilds the gain lists like AGCMode, but without recomputing registers;
            // AGC_Mode_Changed calls it for both channels and then recomputes register 5 once.
            // Here the manual LNA items read 20 to 40 dB, or five items from 24 dB for slot 4. The
            // registers and ChannelGain use only the selected index.
            RFGain[index].SelectionChanged -= GainChanged;
            PGAGain[index].SelectionChanged -= GainChanged;
            if (AGC_Mode.SelectedIndex != 1)
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                            RFGain[index].Items.Add((i * 4 + 20) + "dB");
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                            RFGain[index].Items.Add((i * 4 + 24) + "dB");
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                        PGAGain[index].Items.Add(((double)i / 2).ToString("0.0") + "dB");
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            else
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;

                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                            RFGain[index].Items.Add((i * 4 + 20) + "dB");
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                            RFGain[index].Items.Add((i * 4 + 24) + "dB");
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                            RFGain[index].Items.Add((i * 4 + 20) + "dB");
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                            RFGain[index].Items.Add((i * 4 + 24) + "dB");
                        RFGain[index].SelectedIndex = 4;
                    }
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                        PGAGain[index].Items.Add(((double)i / 2).ToString("0.0") + "dB");
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            RFGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
        }
        private void ADCGain_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            ChannelGain(index);
            // ADC gains live only in register 3, so it is the only register recomputed.
            LastStep(3);
            Reg3_Count();
            TipColor_Reset(3);
        }
        private void AGC_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Both channels' lists are rebuilt before the single register-5 update. ChannelGain is
            // not called here.
            AGCReset(1);
            AGCReset(2);
            LastStep(5);
            Reg5_Count();
            TipColor_Reset(5);
        }
        private void LOSHARE_Click(object sender, RoutedEventArgs e)
        {
            // Sharing and external LO input are kept exclusive: checking one clears the other.
            // Setting IsChecked in code raises no Click, so register 1 is computed only once,
            // here.
            if (LO_Share.IsChecked == true) LO_ExInput.IsChecked = false;
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        private void LOExInput_Click(object sender, RoutedEventArgs e)
        {
            if (LO_ExInput.IsChecked == true) LO_Share.IsChecked = false;
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        private void MixPhaseCal_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
        }
        private void MixSwitch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // The amplitude-calibration controls of the channel follow its switch.
            if (MixCal_Switch[index].IsChecked == true)
            {
                MixCal_Choice[index].IsEnabled = true;
                MixCal_I[index].IsEnabled = true;
                MixCal_Q[index].IsEnabled = true;
            }
            else
            {
                MixCal_Choice[index].IsEnabled = false;
                MixCal_I[index].IsEnabled = false;
                MixCal_Q[index].IsEnabled = false;
            }
        }
        private void PhaseCalSwitch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            if (PhaseCal_Switch[index].IsChecked == true)
            {
                PhaseCal_I[index].IsEnabled = true;
                PhaseCal_Q[index].IsEnabled = true;
            }
            else
            {
                PhaseCal_I[index].IsEnabled = false;
                PhaseCal_Q[index].IsEnabled = false;
            }
        }
        private void SwitchClick_Enable_Binding(object sender, RoutedEventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
            // A closed channel disables all of its calibration controls. An open one enables each
            // group according to that group's own switch.
            if (Switch[index].IsChecked == true)
            {
                if (MixCal_Switch[index].IsChecked == true)
                {
                    MixCal_Choice[index].IsEnabled = true;
                    MixCal_I[index].IsEnabled = true;
                    MixCal_Q[index].IsEnabled = true;
                }
                else
                {
                    MixCal_Choice[index].IsEnabled = false;
                    MixCal_I[index].IsEnabled = false;
                    MixCal_Q[index].IsEnabled = false;
                }
                if (PhaseCal_Switch[index].IsChecked == true)
                {
                    PhaseCal_I[index].IsEnabled = true;
                    PhaseCal_Q[index].IsEnabled = true;
                }
                else
                {
                    PhaseCal_I[index].IsEnabled = false;
                    PhaseCal_Q[index].IsEnabled = false;
                }
            }
            else
            {
                MixCal_Choice[index].IsEnabled = false;
                MixCal_I[index].IsEnabled = false;
                MixCal_Q[index].IsEnabled = false;
                PhaseCal_I[index].IsEnabled = false;
                PhaseCal_Q[index].IsEnabled = false;
            }
        }
        private void MixCal_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int index = Convert.ToInt32(c.Name.Substring(c.Name.Length - 1, 1));
        }
        private void initEventTrig(object sender, RoutedEventArgs e)
        {
        }
        private void DVDD_IO_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void Filter_Bypass_Click(object sender, RoutedEventArgs e)
        {
            LastStep(31, 38);
            Reg31_Count();
            Reg38_Count();
            TipColor_Reset(31, 38);
        }
        #endregion

        #region 按钮功能
        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public event myDelegate support_Click;
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // MainWindow's support contact fields are filled and the event is raised only when a
            // subscriber exists.
            if (support_Click != null)
            {

                MainWindow.Support_Address = "示例省示例市示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);
            }
        }
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            RX3700_Select_Click(sender, e);
        }
        public event myDelegate RX3700_select_click;
        private void RX3700_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3700_select_click != null)
            {
                RX3700_select_click(sender, e);
            }
            // Cleared before closing so that Window_Closed does not make the owner visible. The
            // subscriber is run before that.
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        /// <summary>
        /// 关闭子窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // An open port is closed through MainWindow, and COM_Bool takes PortClose's result.
            // The owner is shown again unless OwnerShow was cleared.
            if (COM_Bool == true) COM_Bool = MainWindow.PortClose(COM_Bool);
            if (OwnerShow == true) Owner.Visibility = Visibility.Visible;
            this.Close();
        }
        private void Default_Load()
        {
            // Runs once from the constructor, after the register grid exists and the defaults are
            // loaded. It fills the controls, copies the named controls into the index arrays, sets
            // bindings and attaches handlers. Then it triggers the AGC and sampling-clock handlers
            // and computes all registers.
            TypeOfTrip.Content = ChipName;
            COM_ComboBox.Items.Clear();
            string[] portList = SerialPort.GetPortNames();
            for (int i = 0; i < portList.Length; i++) COM_ComboBox.Items.Add(portList[i]);
            // If no port exists, the message box appears only when selecting index 0 throws.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            SPI_Select.SelectedIndex = 1;

            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            // The defaults are DefaultLO[1] = 1580 MHz and DefaultLO[2] = 1250 MHz; with the 10
            // MHz default crystal both give whole ratios (316 and 250).
            for (int i = 1; i <= 2; i++)
                LO[i].Text = DefaultLO[i].ToString();

            LO_Mode[1] = LO_Mode_RX1;
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode_Copy[1] = LO_Mode_Copy_RX1;
            LO_Mode_Copy[2] = LO_Mode_Copy_RX2;
            for (int i = 1; i <= 2; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换");
                LO_Mode[i].Items.Add("IQ交换");
                LO_Mode[i].SelectedIndex = 0;

                LO_Mode_Copy[i].Items.Clear();
                LO_Mode_Copy[i].Items.Add("高本振");
                LO_Mode_Copy[i].Items.Add("低本振");
                LO_Mode_Copy[i].Visibility = Visibility.Hidden;
                LO_Mode_Copy[i].SelectedIndex = 0;
            }

            // 80 MHz fits the drive index 6 chosen below: 80 is in the ≤ 84 band, val 5, and the
            // index is val + 1.
            SamClock.Text = "80";
            Switch[0] = SamClock_Switch;
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            for (int i = 0; i < 3; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 12; j++)
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                Crystal[i].SelectedIndex = 0;
            }
            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;
            Target[1] = Target1;
            Target[2] = Target2;
            for (int i = 1; i <= 2; i++)
            {
                Target[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                for (int j = 0; j < 16; j++)
                    Target[i].Items.Add((-4.5 + 0.5 * j).ToString("0.0") + "dBm");
                Target[i].SelectedIndex = 0;
            }
            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            DigGain[1] = DigGain_RX1;
            DigGain[2] = DigGain_RX2;
            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            OBFGain[1] = OBFGain_RX1;
            OBFGain[2] = OBFGain_RX2;
            ADCGain[1] = ADCGain_RX1;
            ADCGain[2] = ADCGain_RX2;
            for (int i = 1; i <= 2; i++)
            {
                RFGain[i].Items.Clear();
                // LNA items run from 22 to 42 dB in 4 dB steps, with index 5 (42 dB) as the
                // default. The PGA has 128 half-dB steps (0 to 63.5 dB), OBF runs 0 to 7 dB and
                // ADC runs 0 to 3.5 dB.
                for (int j = 0; j < 6; j++)
                    RFGain[i].Items.Add((j * 4 + 20 + 2) + "dB");
                RFGain[i].SelectedIndex = 5;
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                    PGAGain[i].Items.Add(((double)j / 2).ToString("0.0") + "dB");
                PGAGain[i].SelectedIndex = 0;
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 8; j++)
                    OBFGain[i].Items.Add(j + "dB");
                OBFGain[i].SelectedIndex = 0;
                ADCGain[i].Items.Clear();
                for (int j = 0; j <= 7; j++)
                    ADCGain[i].Items.Add(((double)j / 2).ToString("0.0") + "dB");
                ADCGain[i].SelectedIndex = 0;
                ChannelGain(i);
            }

            CenterFreq[1] = CenterFreq1;
            CenterFreq[2] = CenterFreq2;
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            for (int i = 1; i <= 2; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < 7; j++)
                    CenterFreq[i].Items.Add(CenterFreq_Value[j] + "MHz");
                CenterFreq[i].SelectedIndex = 0;

                // FilterBW_Reset selects ±30 MHz for low-pass. The lines after it then set channel
                // 1 to index 3 (±30) and channel 2 to index 4 (±40).
                FilterBW_Reset(i);
            }
            BandWidth[1].SelectedIndex = 3;
            BandWidth[2].SelectedIndex = 4;

            FilterMode[1] = FilterMode1;
            FilterMode[2] = FilterMode2;
            for (int i = 1; i <= 2; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("常规");
                FilterMode[i].Items.Add("高线性");
                FilterMode[i].SelectedIndex = 1;
                // The table lookup uses the normal filter mode and runs after the bandwidths are
                // set, so ISEL, QTune and the rest match the starting filter.
                ISEL_QT_Select(i);
            }
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            for (int i = 1; i <= 2; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].Items.Add("Q 路模拟输出");
                OutputMode[i].Items.Add("IQ 路模拟输出");
                OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出");
                OutputMode[i].Items.Add("IQ 路4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }
            Crystal_Div[1] = Crystal_Div_1;
            Crystal_Div[2] = Crystal_Div_2;
            for (int i = 1; i <= 2; i++)
                Crystal_Div[i].IsChecked = false;

            ADC_Driver.Items.Clear();
            // Drive items are the 4-bit binary texts 0000 to 1111, so an item's index equals the
            // code written to register 2.
            for (int j = 0; j < 16; j++)
            {
                string binText;
                int n = Convert.ToInt32(j);
                binText = Convert.ToString(n, 2);//转化为二进制形式的字符串

                ADC_Driver.Items.Add(binText.PadLeft(4, '0'));
            }
            ADC_Driver.SelectedIndex = 2;
            ADC_OM.Items.Clear();
            ADC_OM.Items.Add("偏移码");
            ADC_OM.Items.Add("补码");
            ADC_OM.Items.Add("sign mag");
            ADC_OM.SelectedIndex = 0;

            ADC_EDGE.Items.Clear();
            ADC_EDGE.Items.Add("下降沿");
            ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;

            AGC_Mode.Items.Clear();
            AGC_Mode.Items.Add("单环模式");
            AGC_Mode.Items.Add("LNA手动控制,PGA自动控制");
            AGC_Mode.SelectedIndex = 0;
            LO_Share.IsChecked = false;
            LO_ExInput.IsChecked = false;

            SamClockDrive.Items.Clear();
            for (int j = 0; j < 16; j++)
            {
                string binText;
                int n = Convert.ToInt32(j);
                binText = Convert.ToString(n, 2);//转化为二进制形式的字符串

                SamClockDrive.Items.Add(binText.PadLeft(4, '0'));
            }
            SamClockDrive.SelectedIndex = 6;

            MixCal_Switch[1] = MixCal_Switch1;
            MixCal_Switch[2] = MixCal_Switch2;
            PhaseCal_Switch[1] = PhaseCal_Switch1;
            PhaseCal_Switch[2] = PhaseCal_Switch2;
            MixCal_Choice[1] = MixCal1;
            MixCal_Choice[2] = MixCal2;
            MixCal_I[1] = MixCal_I_RX1;
            MixCal_I[2] = MixCal_I_RX2;
            MixCal_Q[1] = MixCal_Q_RX1;
            MixCal_Q[2] = MixCal_Q_RX2;
            PhaseCal_I[1] = PhaseCal_I_RX1;
            PhaseCal_I[2] = PhaseCal_I_RX2;
            PhaseCal_Q[1] = PhaseCal_Q_RX1;
            PhaseCal_Q[2] = PhaseCal_Q_RX2;
            for (int i = 1; i <= 2; i++)
            {
                MixCal_Switch[i].IsChecked = false;
                PhaseCal_Switch[i].IsChecked = false;

                MixCal_Choice[i].Items.Clear();
                MixCal_Choice[i].Items.Add("幅度校准");
                MixCal_Choice[i].Items.Add("IIP2校准");
                MixCal_Choice[i].SelectedIndex = 0;
                MixCal_I[i].Items.Clear();
                MixCal_Q[i].Items.Clear();
                PhaseCal_I[i].Items.Clear();
                PhaseCal_Q[i].Items.Clear();
                for (int j = 0; j < 35; j++)
                {
                    MixCal_I[i].Items.Add(j.ToString());
                    MixCal_Q[i].Items.Add(j.ToString());
                }
                for (int j = 0; j < 16; j++)
                {
                    PhaseCal_I[i].Items.Add(j.ToString());
                    PhaseCal_Q[i].Items.Add(j.ToString());
                }
                MixCal_I[i].SelectedIndex = 0;
                MixCal_Q[i].SelectedIndex = 0;
                PhaseCal_I[i].SelectedIndex = 0;
                PhaseCal_Q[i].SelectedIndex = 0;
            }
            CH_Label_PW_I[1] = CH_Label_PW_I_RX1;
            CH_Label_PW_I[2] = CH_Label_PW_I_RX2;
            CH_Label_PW_Q[1] = CH_Label_PW_Q_RX1;
            CH_Label_PW_Q[2] = CH_Label_PW_Q_RX2;
            CH_Label_PH_I[1] = CH_Label_PH_I_RX1;
            CH_Label_PH_I[2] = CH_Label_PH_I_RX2;
            CH_Label_PH_Q[1] = CH_Label_PH_Q_RX1;
            CH_Label_PH_Q[2] = CH_Label_PH_Q_RX2;

            Filter_Bypass[1] = Filter_Bypass1;
            Filter_Bypass[2] = Filter_Bypass2;
            for (int i = 1; i <= 2; i++)
            {
                Filter_Bypass[i].IsChecked = false;
            }


            // The bindings need the filled arrays. They also copy each register's text and
            // highlight into its live display boxes.
            ControlsBinding();
            for (int i = 1; i <= 2; i++)
            {
                MixCal_Choice[i].IsEnabled = false;
                MixCal_I[i].IsEnabled = false;
                MixCal_Q[i].IsEnabled = false;
                PhaseCal_I[i].IsEnabled = false;
                PhaseCal_Q[i].IsEnabled = false;
            }
            // The handlers in EventsAdd are attached only here, so the selections above ran
            // without recomputing registers.
            EventsAdd();
            for (int i = 1; i <= 2; i++)
            {
                // Both channels start with AGC on. RaiseEvent runs the Click handler AGCMode
                // without toggling the box, so the gain lists and register 5 follow the checked
                // state.
                AGC[i].IsChecked = true;
                AGC[i].RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            Tooltips();
            // Runs SwitchClick to compute SamSwVal and registers 1 and 2 before the full pass
            // below reads SamSwVal.
            SamClock_Switch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            // Full pass over the computed registers, followed by the blue and grey marking against
            // the defaults.
            Regs_Count();
            CompareText();
        }
        private void Tooltips()
        {
            // The LO range text matches the 1100 to 1650 MHz bounds in LO_Changed, and the
            // sampling range matches the 10 to 190 MHz window in SamClock_Count.
            for (int i = 1; i <= 2; i++)
            {
                Switch[i].ToolTip = "勾选表示通道打开\n反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";

                CenterFreq[i].ToolTip = "滤波器可以分为低通模式和带通模式\n滤波器中心频点为0MHz时为低通模式\n其他状态为带通模式";
                OutputMode[i].ToolTip = "“I路模拟输出”指通道为I路单独输出，输出信号为模拟差分信号\r\n“Q路模拟输出”指通道为Q路单独输出，输出信号为模拟差分信号\r\n“IQ路模拟输出”指通道为IQ两路同时输出，输出信号为模拟差分信号\r\n“I路4Bit数字输出”指通道为I路单独输出，输出信号为4Bit数字信号\r\n“Q路4Bit数字输出”指通道为Q路单独输出，输出信号为4Bit数字信号\r\n“IQ路4Bit数字输出”指通道为IQ两路同时输出，输出信号为4Bit数字信号";
                FilterMode[i].ToolTip = "“低功耗”模式时\r\n芯片通道线性较差\r\n芯片功耗较低;\r\n“常规”模式时\r\n芯片通道线性一般\r\n芯片功耗一般;\r\n“高线性”模式时\r\n芯片通道线性较好\r\n芯片功耗较高;\r\n各模式下除线性和功耗，\r\n其他性能基本无差异";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
            }
            LO[1].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[2].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
            AGC_Mode.ToolTip = "单环模式：LNA、PGA共为一个环路控制";
        }
        private void EventsAdd()
        {
            for (int i = 1; i <= 2; i++)
            {
                CenterFreq[i].SelectionChanged += CenterFreq_Changed;
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BandWidth[i].SelectionChanged += BandWidth_Changed;
                // Each channel switch carries two Click handlers: one for register 1 and one for
                // the calibration controls.
                Switch[i].Click += SwitchClick_RX;
                Switch[i].Click += SwitchClick_Enable_Binding;
                AGC[i].Click += AGCMode;
                RFGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                OBFGain[i].SelectionChanged += GainChanged;
                Crystal[i].SelectionChanged += CrystalChanged;
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                LO_Mode[i].SelectionChanged += LO_Mode_Changed;
                FilterMode[i].SelectionChanged += FilterMode_Changed;
                Target[i].SelectionChanged += TargetChanged;
                ADCGain[i].SelectionChanged += ADCGain_Changed;
                Filter_Bypass[i].Click += Filter_Bypass_Click;
            }
            // Slot 0 is the sampling-clock switch; its crystal box shares CrystalChanged with the
            // channel crystals.
            int _index = 0;
            Switch[_index].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClockDrive.SelectionChanged += SamClockDrive_Changed;
            SamClockMode1.Click += SamClockMode_Changed;
            SamClockMode2.Click += SamClockMode_Changed;
            SamClockMode3.Click += SamClockMode_Changed;

            SPI_Select.SelectionChanged += SPI_Select_Changed;
            for (int i = 1; i <= 2; i++)
                Crystal_Div[i].Click += Crystal_Div_Click;
            Offset.Click += Freq_Offset_Click;
            ADC_Driver.SelectionChanged += ADC_Driver_Changed;
            ADC_EDGE.SelectionChanged += ADC_Fuction_Changed;
            ADC_OM.SelectionChanged += ADC_Fuction_Changed;
            AGC_Mode.SelectionChanged += AGC_Mode_Changed;
            LO_Share.Click += LOSHARE_Click;
            LO_ExInput.Click += LOExInput_Click;
            List_SaveButton.Click += Save_ListButton_Click;
        }

        private void EventsRemove()
        {

        }

        private void ControlsBinding()
        {
            for (int i = 1; i <= 2; i++)
            {
                // One binding per channel ties the enabled state of that channel's controls to its
                // switch, so a closed channel cannot be edited.
                Binding myBinding = new Binding();
                myBinding.Source = Switch[i];
                myBinding.Path = new PropertyPath("IsChecked");
                LO[i].SetBinding(TextBox.IsEnabledProperty, myBinding);
                LO_Mode[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                Crystal[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                CenterFreq[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                BandWidth[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                OutputMode[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                OBFGain[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                AGC[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                Target[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                AngGain[i].SetBinding(TextBox.IsEnabledProperty, myBinding);
                DigGain[i].SetBinding(TextBox.IsEnabledProperty, myBinding);
                RFGain[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                PGAGain[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                FilterMode[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                Crystal_Div[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                ADCGain[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
                Filter_Bypass[i].SetBinding(ComboBox.IsEnabledProperty, myBinding);
            }
            // The sampling-clock controls follow SamClock_Switch, and the drive box is editable
            // only while SamClockAuto is checked.
            Binding SamOnOff = new Binding();
            SamOnOff.Source = SamClock_Switch;
            SamOnOff.Path = new PropertyPath("IsChecked");
            Crystal_Sam0.SetBinding(ComboBox.IsEnabledProperty, SamOnOff);
            SamClock.SetBinding(TextBox.IsEnabledProperty, SamOnOff);
            SamClockMode.SetBinding(Canvas.IsEnabledProperty, SamOnOff);
            SamClockAuto.SetBinding(ComboBox.IsEnabledProperty, SamOnOff);
            Binding SamAutoOn = new Binding();
            SamAutoOn.Source = SamClockAuto;
            SamAutoOn.Path = new PropertyPath("IsChecked");
            SamClockDrive.SetBinding(ComboBox.IsEnabledProperty, SamAutoOn);

            // The channel crystals follow the sampling-clock crystal's selected index, and each
            // LO_Mode_Copy follows its LO_Mode.
            for (int i = 1; i <= 2; i++)
            {
                Binding Crys_Relation = new Binding();
                Crys_Relation.Source = Crystal[0];
                Crys_Relation.Path = new PropertyPath("SelectedIndex");
                Crystal[i].SetBinding(ComboBox.SelectedIndexProperty, Crys_Relation);
                Binding LOMode_Relation = new Binding();
                LOMode_Relation.Source = LO_Mode[i];
                LOMode_Relation.Path = new PropertyPath("SelectedIndex");
                LO_Mode_Copy[i].SetBinding(ComboBox.SelectedIndexProperty, LOMode_Relation);
            }
            // Each RegN_Live box shows register N's text, so the register value appears next to
            // the settings that produce it.
            Binding Reg1 = new Binding();
            Reg1.Source = RegsList[1];
            Reg1.Path = new PropertyPath("Text");
            Reg1_Live_01.SetBinding(TextBox.TextProperty, Reg1);
            Reg1_Live_02.SetBinding(TextBox.TextProperty, Reg1);
            Reg1_Live_03.SetBinding(TextBox.TextProperty, Reg1);
            Reg1_Live_04.SetBinding(TextBox.TextProperty, Reg1);

            Binding Reg2 = new Binding();
            Reg2.Source = RegsList[2];
            Reg2.Path = new PropertyPath("Text");
            Reg2_Live_01.SetBinding(TextBox.TextProperty, Reg2);
            Reg2_Live_02.SetBinding(TextBox.TextProperty, Reg2);
            Reg2_Live_03.SetBinding(TextBox.TextProperty, Reg2);
            Reg2_Live_04.SetBinding(TextBox.TextProperty, Reg2);

            Binding Reg3 = new Binding();
            Reg3.Source = RegsList[3];
            Reg3.Path = new PropertyPath("Text");
            Reg3_Live_01.SetBinding(TextBox.TextProperty, Reg3);
            Reg3_Live_02.SetBinding(TextBox.TextProperty, Reg3);
            Reg3_Live_03.SetBinding(TextBox.TextProperty, Reg3);
            Reg3_Live_04.SetBinding(TextBox.TextProperty, Reg3);

            Binding Reg4 = new Binding();
            Reg4.Source = RegsList[4];
            Reg4.Path = new PropertyPath("Text");
            Reg4_Live_01.SetBinding(TextBox.TextProperty, Reg4);
            Reg4_Live_02.SetBinding(TextBox.TextProperty, Reg4);
            Reg4_Live_04.SetBinding(TextBox.TextProperty, Reg4);

            Binding Reg5 = new Binding();
            Reg5.Source = RegsList[5];
            Reg5.Path = new PropertyPath("Text");
            Reg5_Live_01.SetBinding(TextBox.TextProperty, Reg5);
            Reg5_Live_02.SetBinding(TextBox.TextProperty, Reg5);
            Reg5_Live_04.SetBinding(TextBox.TextProperty, Reg5);

            Binding Reg8 = new Binding();
            Reg8.Source = RegsList[8];
            Reg8.Path = new PropertyPath("Text");
            Reg8_Live_01.SetBinding(TextBox.TextProperty, Reg8);
            Reg8_Live_02.SetBinding(TextBox.TextProperty, Reg8);

            Binding Reg9 = new Binding();
            Reg9.Source = RegsList[9];
            Reg9.Path = new PropertyPath("Text");
            Reg9_Live_01.SetBinding(TextBox.TextProperty, Reg9);
            Reg9_Live_02.SetBinding(TextBox.TextProperty, Reg9);

            Binding Reg10 = new Binding();
            Reg10.Source = RegsList[10];
            Reg10.Path = new PropertyPath("Text");
            Reg10_Live_01.SetBinding(TextBox.TextProperty, Reg10);
            Reg10_Live_02.SetBinding(TextBox.TextProperty, Reg10);

            Binding Reg11 = new Binding();
            Reg11.Source = RegsList[11];
            Reg11.Path = new PropertyPath("Text");
            Reg11_Live_01.SetBinding(TextBox.TextProperty, Reg11);
            Reg11_Live_02.SetBinding(TextBox.TextProperty, Reg11);

            Binding Reg12 = new Binding();
            Reg12.Source = RegsList[12];
            Reg12.Path = new PropertyPath("Text");
            Reg12_Live_01.SetBinding(TextBox.TextProperty, Reg12);
            Reg12_Live_02.SetBinding(TextBox.TextProperty, Reg12);
            Reg12_Live_03.SetBinding(TextBox.TextProperty, Reg12);

            Binding Reg14 = new Binding();
            Reg14.Source = RegsList[14];
            Reg14.Path = new PropertyPath("Text");
            Reg14_Live_01.SetBinding(TextBox.TextProperty, Reg14);
            Reg14_Live_02.SetBinding(TextBox.TextProperty, Reg14);
            Reg14_Live_03.SetBinding(TextBox.TextProperty, Reg14);

            Binding Reg15 = new Binding();
            Reg15.Source = RegsList[15];
            Reg15.Path = new PropertyPath("Text");
            Reg15_Live_01.SetBinding(TextBox.TextProperty, Reg15);
            Reg15_Live_02.SetBinding(TextBox.TextProperty, Reg15);

            Binding Reg18 = new Binding();
            Reg18.Source = RegsList[18];
            Reg18.Path = new PropertyPath("Text");
            Reg18_Live_01.SetBinding(TextBox.TextProperty, Reg18);
            Reg18_Live_02.SetBinding(TextBox.TextProperty, Reg18);
            Reg18_Live_04.SetBinding(TextBox.TextProperty, Reg18);

            Binding Reg31 = new Binding();
            Reg31.Source = RegsList[31];
            Reg31.Path = new PropertyPath("Text");
            Reg31_Live_01.SetBinding(TextBox.TextProperty, Reg31);
            Reg31_Live_04.SetBinding(TextBox.TextProperty, Reg31);

            Binding Reg32 = new Binding();
            Reg32.Source = RegsList[32];
            Reg32.Path = new PropertyPath("Text");
            Reg32_Live_01.SetBinding(TextBox.TextProperty, Reg32);
            Reg32_Live_02.SetBinding(TextBox.TextProperty, Reg32);
            Reg32_Live_04.SetBinding(TextBox.TextProperty, Reg32);

            Binding Reg38 = new Binding();
            Reg38.Source = RegsList[38];
            Reg38.Path = new PropertyPath("Text");
            Reg38_Live_02.SetBinding(TextBox.TextProperty, Reg38);

            Binding Reg39 = new Binding();
            Reg39.Source = RegsList[39];
            Reg39.Path = new PropertyPath("Text");
            Reg39_Live_01.SetBinding(TextBox.TextProperty, Reg39);
            Reg39_Live_02.SetBinding(TextBox.TextProperty, Reg39);
            Reg39_Live_04.SetBinding(TextBox.TextProperty, Reg39);

            Binding Reg46 = new Binding();
            Reg46.Source = RegsList[46];
            Reg46.Path = new PropertyPath("Text");
            Reg46_Live_01.SetBinding(TextBox.TextProperty, Reg46);
            Reg46_Live_02.SetBinding(TextBox.TextProperty, Reg46);

            // The live boxes also take BackGround[N]'s brush, so they turn GreenYellow when the
            // last change altered register N.
            Binding Reg1BackGround = new Binding();
            Reg1BackGround.Source = BackGround[1];
            Reg1BackGround.Path = new PropertyPath("Background");
            Reg1_Live_01.SetBinding(TextBox.BackgroundProperty, Reg1BackGround);
            Reg1_Live_02.SetBinding(TextBox.BackgroundProperty, Reg1BackGround);
            Reg1_Live_03.SetBinding(TextBox.BackgroundProperty, Reg1BackGround);
            Reg1_Live_04.SetBinding(TextBox.BackgroundProperty, Reg1BackGround);

            Binding Reg2BackGround = new Binding();
            Reg2BackGround.Source = BackGround[2];
            Reg2BackGround.Path = new PropertyPath("Background");
            Reg2_Live_01.SetBinding(TextBox.BackgroundProperty, Reg2BackGround);
            Reg2_Live_02.SetBinding(TextBox.BackgroundProperty, Reg2BackGround);
            Reg2_Live_03.SetBinding(TextBox.BackgroundProperty, Reg2BackGround);
            Reg2_Live_04.SetBinding(TextBox.BackgroundProperty, Reg2BackGround);

            Binding Reg3BackGround = new Binding();
            Reg3BackGround.Source = BackGround[3];
            Reg3BackGround.Path = new PropertyPath("Background");
            Reg3_Live_01.SetBinding(TextBox.BackgroundProperty, Reg3BackGround);
            Reg3_Live_02.SetBinding(TextBox.BackgroundProperty, Reg3BackGround);
            Reg3_Live_03.SetBinding(TextBox.BackgroundProperty, Reg3BackGround);
            Reg3_Live_04.SetBinding(TextBox.BackgroundProperty, Reg3BackGround);

            Binding Reg4BackGround = new Binding();
            Reg4BackGround.Source = BackGround[4];
            Reg4BackGround.Path = new PropertyPath("Background");
            Reg4_Live_01.SetBinding(TextBox.BackgroundProperty, Reg4BackGround);
            Reg4_Live_02.SetBinding(TextBox.BackgroundProperty, Reg4BackGround);
            Reg4_Live_04.SetBinding(TextBox.BackgroundProperty, Reg4BackGround);

            Binding Reg5BackGround = new Binding();
            Reg5BackGround.Source = BackGround[5];
            Reg5BackGround.Path = new PropertyPath("Background");
            Reg5_Live_01.SetBinding(TextBox.BackgroundProperty, Reg5BackGround);
            Reg5_Live_02.SetBinding(TextBox.BackgroundProperty, Reg5BackGround);
            Reg5_Live_04.SetBinding(TextBox.BackgroundProperty, Reg5BackGround);

            Binding Reg8BackGround = new Binding();
            Reg8BackGround.Source = BackGround[8];
            Reg8BackGround.Path = new PropertyPath("Background");
            Reg8_Live_01.SetBinding(TextBox.BackgroundProperty, Reg8BackGround);
            Reg8_Live_02.SetBinding(TextBox.BackgroundProperty, Reg8BackGround);

            Binding Reg9BackGround = new Binding();
            Reg9BackGround.Source = BackGround[9];
            Reg9BackGround.Path = new PropertyPath("Background");
            Reg9_Live_01.SetBinding(TextBox.BackgroundProperty, Reg9BackGround);
            Reg9_Live_02.SetBinding(TextBox.BackgroundProperty, Reg9BackGround);

            Binding Reg10BackGround = new Binding();
            Reg10BackGround.Source = BackGround[10];
            Reg10BackGround.Path = new PropertyPath("Background");
            Reg10_Live_01.SetBinding(TextBox.BackgroundProperty, Reg10BackGround);
            Reg10_Live_02.SetBinding(TextBox.BackgroundProperty, Reg10BackGround);

            Binding Reg11BackGround = new Binding();
            Reg11BackGround.Source = BackGround[11];
            Reg11BackGround.Path = new PropertyPath("Background");
            Reg11_Live_01.SetBinding(TextBox.BackgroundProperty, Reg11BackGround);
            Reg11_Live_02.SetBinding(TextBox.BackgroundProperty, Reg11BackGround);

            Binding Reg12BackGround = new Binding();
            Reg12BackGround.Source = BackGround[12];
            Reg12BackGround.Path = new PropertyPath("Background");
            Reg12_Live_01.SetBinding(TextBox.BackgroundProperty, Reg12BackGround);
            Reg12_Live_02.SetBinding(TextBox.BackgroundProperty, Reg12BackGround);
            Reg12_Live_03.SetBinding(TextBox.BackgroundProperty, Reg12BackGround);

            Binding Reg14BackGround = new Binding();
            Reg14BackGround.Source = BackGround[14];
            Reg14BackGround.Path = new PropertyPath("Background");
            Reg14_Live_01.SetBinding(TextBox.BackgroundProperty, Reg14BackGround);
            Reg14_Live_02.SetBinding(TextBox.BackgroundProperty, Reg14BackGround);
            Reg14_Live_03.SetBinding(TextBox.BackgroundProperty, Reg14BackGround);

            Binding Reg15BackGround = new Binding();
            Reg15BackGround.Source = BackGround[15];
            Reg15BackGround.Path = new PropertyPath("Background");
            Reg15_Live_01.SetBinding(TextBox.BackgroundProperty, Reg15BackGround);
            Reg15_Live_02.SetBinding(TextBox.BackgroundProperty, Reg15BackGround);

            Binding Reg18BackGround = new Binding();
            Reg18BackGround.Source = BackGround[18];
            Reg18BackGround.Path = new PropertyPath("Background");
            Reg18_Live_01.SetBinding(TextBox.BackgroundProperty, Reg18BackGround);
            Reg18_Live_02.SetBinding(TextBox.BackgroundProperty, Reg18BackGround);
            Reg18_Live_04.SetBinding(TextBox.BackgroundProperty, Reg18BackGround);

            Binding Reg31BackGround = new Binding();
            Reg31BackGround.Source = BackGround[31];
            Reg31BackGround.Path = new PropertyPath("Background");
            Reg31_Live_01.SetBinding(TextBox.BackgroundProperty, Reg31BackGround);
            Reg31_Live_04.SetBinding(TextBox.BackgroundProperty, Reg31BackGround);

            Binding Reg32BackGround = new Binding();
            Reg32BackGround.Source = BackGround[32];
            Reg32BackGround.Path = new PropertyPath("Background");
            Reg32_Live_01.SetBinding(TextBox.BackgroundProperty, Reg32BackGround);
            Reg32_Live_02.SetBinding(TextBox.BackgroundProperty, Reg32BackGround);
            Reg32_Live_04.SetBinding(TextBox.BackgroundProperty, Reg32BackGround);

            Binding Reg38BackGround = new Binding();
            Reg38BackGround.Source = BackGround[38];
            Reg38BackGround.Path = new PropertyPath("Background");
            Reg38_Live_02.SetBinding(TextBox.BackgroundProperty, Reg38BackGround);

            Binding Reg39BackGround = new Binding();
            Reg39BackGround.Source = BackGround[39];
            Reg39BackGround.Path = new PropertyPath("Background");
            Reg39_Live_01.SetBinding(TextBox.BackgroundProperty, Reg39BackGround);
            Reg39_Live_02.SetBinding(TextBox.BackgroundProperty, Reg39BackGround);
            Reg39_Live_04.SetBinding(TextBox.BackgroundProperty, Reg39BackGround);

            Binding Reg46BackGround = new Binding();
            Reg46BackGround.Source = BackGround[46];
            Reg46BackGround.Path = new PropertyPath("Background");
            Reg46_Live_01.SetBinding(TextBox.BackgroundProperty, Reg46BackGround);
            Reg46_Live_02.SetBinding(TextBox.BackgroundProperty, Reg46BackGround);
        }

        private void RegsList_Layout(int row)
        {
            // Lays the 60 entries out in columns of row entries; with 12 rows that makes five
            // columns 145 px apart. Labels sit at x = 145c + 42 and boxes at x = 145c + 90, with
            // row j at y = 35j + 20 or 22. Example: register 13 is in column 1, row 1.
            int a = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                        break;
                    RegsLabel[i] = new Label();
                    string txt = "Reg" + i;
                    RegsLabel[i].Content = txt;
                    RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], j * 35 + 20);
                    Canvas.SetLeft(RegsLabel[i], a * 145 + 42);
                    i++;
                }
                a = a + 1;
            }

            int c = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                        break;
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // The initial text is the register number, until RegsList_Load replaces it.
                    RegsList[i].Text = i.ToString("G"); ;
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 35 + 22);
                    Canvas.SetLeft(RegsList[i], c * 145 + 90);
                    i++;
                }
                c = c + 1;
            }

            // The BackGround and DefaultList boxes are built the same way but hidden; they only
            // hold state for comparisons and bindings.
            int f = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                        break;
                    BackGround[i] = new TextBox();
                    BackGround[i].Width = 64;
                    BackGround[i].Height = 21;
                    BackGround[i].FontFamily = new FontFamily("Microsoft YaHei");
                    BackGround[i].IsReadOnly = true;
                    BackGround[i].VerticalContentAlignment = VerticalAlignment.Center;
                    BackGround[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    BackGround[i].Text = i.ToString("G"); ;
                    BackGround[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(BackGround[i]);
                    Canvas.SetTop(BackGround[i], j * (38) + 52);
                    Canvas.SetLeft(BackGround[i], f * 145 + 90);
                    BackGround[i].Visibility = Visibility.Hidden;
                    i++;
                }
                f = f + 1;
            }

            int d = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs)
                        break;
                    DefaultList[i] = new TextBox();
                    DefaultList[i].Width = 64;
                    DefaultList[i].Height = 21;
                    DefaultList[i].FontFamily = new FontFamily("Microsoft YaHei");
                    DefaultList[i].IsReadOnly = true;
                    DefaultList[i].VerticalContentAlignment = VerticalAlignment.Center;
                    DefaultList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                    DefaultList[i].Text = i.ToString("G"); ;
                    DefaultList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(DefaultList[i]);
                    Canvas.SetTop(DefaultList[i], j * (38) + 52);
                    Canvas.SetLeft(DefaultList[i], d * 145 + 90);
                    DefaultList[i].Visibility = Visibility.Hidden;
                    i++;
                }
                d = d + 1;
            }
        }

        private void RegsList_Load(string Path)
        {
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // File layout: register i occupies bytes 7i to 7i + 5 as six characters, followed by
            // one separator byte, 420 bytes for all 60. All three text arrays get the same value,
            // so nothing is highlighted right after loading.
            Byte[] bytes = new Byte[NumOfRegs * (RegBytes + 1)];
            
            fs.Read(bytes, 0, bytes.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                String str = System.Text.Encoding.UTF8.GetString(bytes, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = str;
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }
            fs.Close();
            fs.Dispose();
        }
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Writes each register followed by a tab on one line, the same layout
                // Load_SPIList_Click reads back.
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
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Writes one line of 0x-prefixed six-digit values, separated by ", ".
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Writes one line per register: the address in two hex digits, then the value's
                // three byte pairs from the high byte down. Example: register 5 with text 1234AB
                // gives 0x05,0x12,0x34,0xAB, on its line. Each text must hold at least six
                // characters.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes one line per register: Reg<n>, a tab, then the value.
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

            // Each click opens a new non-modal chooser and subscribes the four format writers to
            // its events; the chooser decides which writer runs.
            RegsListSave regsListSave = new RegsListSave();
            regsListSave.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            regsListSave.Show();
            regsListSave.Topmost = true;
            regsListSave.formatConfirm1 += Save_List_Format1;
            regsListSave.formatConfirm2 += Save_List_Format2;
            regsListSave.formatConfirm3 += Save_List_Format3;
            regsListSave.formatConfirm4 += Save_List_Format4;
        }

        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Same tab-separated layout as Save_SPIList_Click, so the result can be loaded
                // back.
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
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Same per-register lines as Save_CList_Click_1, followed by a description block
                // that uses ChipName and NumOfRegs.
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
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t第二个0xXX：表示寄存器高8bits数据");
                sw.WriteLine("\t第三个0xXX：表示寄存器中8bits数据");
                sw.WriteLine("\t第四个0xXX：表示寄存器低8bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // 0x-prefixed six-digit values, with a line break after every tenth register
                // (after Reg9, Reg19 and so on).
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0) sw.Write("\n");
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t0xXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "文本文件|*.txt";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveDlg.FileName,
                    FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                // Each entry joins the two-digit address and the six-digit value; for example,
                // register 5 with 1234AB becomes 0x051234AB.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0) sw.Write("\n");
                }

                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openDlg = new Microsoft.Win32.OpenFileDialog();
            openDlg.Filter = "文本文件|*.txt";
            openDlg.RestoreDirectory = true;
            openDlg.CheckPathExists = true;
            if (openDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(openDlg.FileName,
                    FileMode.Open, FileAccess.Read);

                StreamReader sr = new StreamReader(fs);
                String Line = sr.ReadToEnd();
                try
                {
                    String tTab = "\t";
                    // Register i must be the six characters at offset 7i, followed by a tab at 7i
                    // + 6. The first missing tab reloads the whole default file, overwriting
                    // registers already taken, and stops the loop. A file that is too short makes
                    // Substring throw, and the catch handles it the same way.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = Line.Substring(i * (RegBytes + 1), RegBytes);
                        if (String.Compare(Line.Substring(i * (RegBytes + 1) + RegBytes, 1), tTab) != 0)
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
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the shared port; opening first points MainWindow at the selected port name.
            // The LED pair then shows the resulting state.
            if (COM_Bool == true) COM_Bool = MainWindow.PortClose(COM_Bool);
            else
            {
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            if (COM_Bool == true) { LED_Green.Visibility = Visibility.Visible; LED_Red.Visibility = Visibility.Hidden; }
            else { LED_Red.Visibility = Visibility.Visible; LED_Green.Visibility = Visibility.Hidden; }
        }
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int BAD = 0;
            bool BAD2 = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                // This outer loop runs exactly once.
                for (int ERRTIMES = 1; ERRTIMES <= 1; ERRTIMES++)
                {
                    byte[] bit = new byte[1];
                    byte[] code = new byte[1];
                    String code_back;
                    String test = "FF";
                    // For each register, bytes 0 to 6 of DealRead are sent one at a time, and each
                    // single-byte echo must equal DealBackR at the same position. Bytes 7 to 9 are
                    // sent next, and their replies are joined into the register's text.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            if (j < 7)
                            {
                                if (DealRead[j] == "XX")
                                {
                                    switch (j)
                                    {
                                        case 3:
                                            test = "07";
                                            break;
                                        case 5:
                                            test = i.ToString("X2");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                    test = DealRead[j];
                                bit[0] = System.Convert.ToByte(test, 16);
                                MainWindow.Port1.Write(bit, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(code, 0, 1);                        //读寄存器

                                }
                                catch
                                {
                                    // A read exception leaves 0xE0 as the echo, which is then
                                    // compared like a received byte.
                                    code[0] = 0xE0;
                                }
                                code_back = MainWindow.ToHexString(code);                   //回读数据转换
                                if (code_back == DealBackR[j])              //判断回读是否正确参见<寄存器通信设计>
                                    continue;
                                else
                                {
                                    // On a failure the counter grows and i steps back, so the for
                                    // loop retries the same register from byte 0. BAD counts
                                    // failures across all registers: three failures on register 4
                                    // and one on register 30 leave it at 4 and still report
                                    // success. More than 200 stop the whole read with an error.
                                    BAD++;
                                    if (BAD > 200)
                                        BAD2 = true;
                                    i = i - 1;                                              //循环重做
                                    break;
                                }
                            }
                            else
                            {
                                test = DealRead[j];
                                bit[0] = System.Convert.ToByte(test, 16);
                                MainWindow.Port1.Write(bit, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(code, 0, 1);                        //读寄存器

                                }
                                catch
                                {
                                    BAD++;
                                    if (BAD > 200)
                                        BAD2 = true;
                                    i = i - 1;                                              //循环重做
                                    break;
                                }
                                code_back = MainWindow.ToHexString(code);
                                // Byte 7 replaces the old text, and bytes 8 and 9 are appended to
                                // it.
                                if (j == 7)
                                    RegsList[i].Text = code_back;
                                else
                                    RegsList[i].Text += code_back;
                            }
                        }
                        if (BAD2)
                            break;
                    }
                    if (BAD <= 200)
                        MessageBox.Show("读取完成");
                    else
                        MessageBox.Show("读取错误");
                }
            }
            else
                MessageBox.Show("请打开串口");
            Mouse.SetCursor(Cursors.Arrow);
        }
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int BAD = 0;
            bool BAD2 = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                for (int ERRTIMES = 1; ERRTIMES <= 1; ERRTIMES++)
                {
                    byte[] bit = new byte[1];
                    byte[] code = new byte[1];
                    String test = "FF";
                    int NoN;
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == -1)
                        {
                            NoN = 26;
                        }
                        else
                        {
                            NoN = i;
                        }

                        // Each register goes out as the ten bytes of DealSend. Position 5 is
                        // replaced by the register number, and positions 6 to 8 by the high,
                        // middle and low byte pairs of its text. Each echo must equal DealBackS at
                        // that position, or the register is resent from byte 0 under the same
                        // 200-failure limit as reading. The register text must hold six hex
                        // digits, because the substring and byte conversion are outside the try.
                        for (int j = 0; j < 10; j++)
                        {
                            if (DealSend[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 5:
                                        test = NoN.ToString("X2");
                                        break;
                                    case 6:
                                        test = RegsList[NoN].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        test = RegsList[NoN].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        test = RegsList[NoN].Text.Substring(4, 2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                                test = DealSend[j];
                            bit[0] = System.Convert.ToByte(test, 16);
                            MainWindow.Port1.Write(bit, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(code, 0, 1);                        //读寄存器

                            }
                            catch
                            {
                                code[0] = 0xE0;
                            }
                            if (MainWindow.ToHexString(code) != DealBackS[j]) //判断回读是否正确参见<寄存器通信设计>
                            {
                                BAD++;
                                if (BAD > 200)
                                    BAD2 = true;
                                i = i - 1;                                              //循环重做
                                break;
                            }
                        }
                        if (BAD2)
                            break;
                    }
                    if (BAD <= 200)
                        MessageBox.Show("写入完成");
                    else
                        MessageBox.Show("写入错误");
                }
            }
            else
                MessageBox.Show("请打开串口");
            Mouse.SetCursor(Cursors.Arrow);
        }
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
            saveDlg.Filter = "Ini文件|*.ini";
            saveDlg.RestoreDirectory = true;
            saveDlg.CheckPathExists = true;
            if (saveDlg.ShowDialog() == true)
            {
                String Address = saveDlg.FileName;
                INI.WriteIni(ChipName, "Version", MainWindow.Version, Address);
                // Stores each channel's settings as item indexes or 0/1 check states under a
                // per-channel section. The sampling-clock and common settings follow, then every
                // register's text, so a load can restore the exact saved register image.
                for (int i = 1; i <= 2; i++)
                {
                    INI.WriteIni("接收通道CH" + i, "通道开关", bool2int((Boolean)Switch[i].IsChecked).ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "通道本振", LO[i].Text, Address);
                    INI.WriteIni("接收通道CH" + i, "本振模式", LO_Mode[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "滤波器中频", CenterFreq[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "滤波器带宽", BandWidth[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "通道输出模式", OutputMode[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "滤波器模式", FilterMode[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "AGC开关", bool2int((Boolean)AGC[i].IsChecked).ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "AGC目标值", Target[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "LNA增益", RFGain[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "PGA增益", PGAGain[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "OBF增益", OBFGain[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "ADC增益", ADCGain[i].SelectedIndex.ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "滤波器Bypass使能", bool2int((Boolean)Filter_Bypass[i].IsChecked).ToString(), Address);
                    INI.WriteIni("接收通道CH" + i, "参考钟分频", bool2int((Boolean)Crystal_Div[i].IsChecked).ToString(), Address);
                }
                INI.WriteIni("采样钟", "采样钟开关", bool2int((Boolean)SamClock_Switch.IsChecked).ToString(), Address);
                INI.WriteIni("采样钟", "采样钟输出模式1", bool2int((Boolean)SamClockMode1.IsChecked).ToString(), Address);
                INI.WriteIni("采样钟", "采样钟输出模式2", bool2int((Boolean)SamClockMode2.IsChecked).ToString(), Address);
                INI.WriteIni("采样钟", "采样钟输出模式3", bool2int((Boolean)SamClockMode3.IsChecked).ToString(), Address);
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, Address);
                INI.WriteIni("采样钟", "手动控制使能", bool2int((Boolean)SamClockAuto.IsChecked).ToString(), Address);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDrive.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "参考时钟", Crystal_Sam0.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "PLL分频比分母调节使能", bool2int((Boolean)Offset.IsChecked).ToString(), Address);
                INI.WriteIni("公共项", "AGC模式", AGC_Mode.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "驱动能力", ADC_Driver.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "码型选择", ADC_OM.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "时钟沿", ADC_EDGE.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "SPI模式", SPI_Select.SelectedIndex.ToString(), Address);
                INI.WriteIni("公共项", "RX2本振共享给RX1", bool2int((Boolean)LO_Share.IsChecked).ToString(), Address);
                INI.WriteIni("公共项", "外部本振", bool2int((Boolean)LO_ExInput.IsChecked).ToString(), Address);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i, RegsList[i].Text, Address);
                }
            }
        }
        void Load_INI(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openDlg = new Microsoft.Win32.OpenFileDialog();
            openDlg.Filter = "Ini文件|*.ini";
            openDlg.RestoreDirectory = true;
            openDlg.CheckFileExists = true;
            openDlg.CheckPathExists = true;
            if (openDlg.ShowDialog() == true)
            {
                String Address = openDlg.FileName;
                try
                {
                    // Each assignment runs the attached selection and text handlers, so registers
                    // are recomputed while settings are restored. CenterFreq is set before
                    // BandWidth because its handler rebuilds the bandwidth list. Check boxes set
                    // in code raise no Click, so their effects come from the explicit events below
                    // and from the stored registers.
                    for (int i = 1; i <= 2; i++)
                    {
                        Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "通道开关", Address));
                        LO[i].Text = INI.ReadIni("接收通道CH" + i, "通道本振", Address);
                        LO_Mode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "本振模式", Address));
                        CenterFreq[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器中频", Address));
                        BandWidth[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器带宽", Address));
                        OutputMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "通道输出模式", Address));
                        FilterMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器模式", Address));
                        AGC[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "AGC开关", Address));
                        Target[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "AGC目标值", Address));
                        RFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "LNA增益", Address));
                        PGAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "PGA增益", Address));
                        OBFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "OBF增益", Address));
                        ADCGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "ADC增益", Address));
                        Filter_Bypass[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "滤波器Bypass使能", Address));
                        Crystal_Div[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "参考钟分频", Address));
                    }
                    SamClock_Switch.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", Address));
                    SamClockMode1.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式1", Address));
                    SamClockMode2.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式2", Address));
                    SamClockMode3.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式3", Address));
                    SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", Address);
                    SamClockAuto.IsChecked = str2bool(INI.ReadIni("采样钟", "手动控制使能", Address));
                    SamClockDrive.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", Address));
                    Crystal_Sam0.SelectedIndex = int.Parse(INI.ReadIni("公共项", "参考时钟", Address));
                    Offset.IsChecked = str2bool(INI.ReadIni("公共项", "PLL分频比分母调节使能", Address));
                    AGC_Mode.SelectedIndex = int.Parse(INI.ReadIni("公共项", "AGC模式", Address));
                    ADC_Driver.SelectedIndex = int.Parse(INI.ReadIni("公共项", "驱动能力", Address));
                    ADC_OM.SelectedIndex = int.Parse(INI.ReadIni("公共项", "码型选择", Address));
                    ADC_EDGE.SelectedIndex = int.Parse(INI.ReadIni("公共项", "时钟沿", Address));
                    SPI_Select.SelectedIndex = int.Parse(INI.ReadIni("公共项", "SPI模式", Address));
                    LO_Share.IsChecked = str2bool(INI.ReadIni("公共项", "RX2本振共享给RX1", Address));
                    LO_ExInput.IsChecked = str2bool(INI.ReadIni("公共项", "外部本振", Address));
                    // Offset's handler recomputes the PLL registers. The checked sampling-mode
                    // button's handler recomputes SamSwVal and registers 1 and 2.
                    RoutedEventArgs e2 = new RoutedEventArgs(Button.ClickEvent);
                    Offset.RaiseEvent(e2);
                    if (SamClockMode1.IsChecked == true)
                        SamClockMode1.RaiseEvent(e2);
                    else if (SamClockMode2.IsChecked == true)
                        SamClockMode2.RaiseEvent(e2);
                    else
                        SamClockMode3.RaiseEvent(e2);
                    // Register texts from the file are written last and override everything
                    // computed above.
                    for (int i = 0; i < NumOfRegs; i++)
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i, Address);
                }
                catch
                {
                    // A missing or unparsable entry stops the load at that point, and the settings
                    // applied before it remain.
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }
            }
        }
        #endregion

        #region 计算函数
        private string RegCount(int[] code)
        {
            // Sums code[23 - i] * 2^i over the 24 bit positions, so cells holding whole field
            // values from NewRegCode add in correctly. The total is cast to int and formatted as
            // six upper-case hex digits. Example: bit 21 set plus the cell of bit 3 holding 5
            // gives 2097152 + 40 = 0x200028.
            double Val = 0;
            for (int i = 0; i < (RegBytes * 4); i++)
                Val += Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            int temp = (int)Val;
            return temp.ToString("X6");
        }
        private String RegsList_Search(string Path, int num)
        {
            // Reads one register's six characters from slot num of a file in the RegsList_Load
            // layout, at offset 7 * num.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            Byte[] bytes = new Byte[NumOfRegs * (RegBytes + 1)];
            
            fs.Read(bytes, 0, bytes.Length);
            String str = System.Text.Encoding.UTF8.GetString(bytes, (num * (RegBytes + 1)), RegBytes);
            fs.Close();
            fs.Dispose();
            return str;
        }
        #endregion
        #endregion
        #endregion
        #region 初始化
        public RX3700_Function()
        {
            // Order matters here. The grid must exist before the default file fills it, and
            // Default_Load needs both the boxes and their loaded texts for the bindings, the
            // comparisons and the first full computation.
            InitializeComponent();
            RegsList_Layout(ListRow);                       //生成寄存器UI
            RegsList_Load(RegsList_Path);                   //读取寄存器文件并赋值
            Default_Load();                       //读取基础数据
        }
        #endregion
    }
}
