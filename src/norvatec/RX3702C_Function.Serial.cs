/*
 * Turns the hex register values held in RegsList into control settings, writes every register to
 * the device over the serial port with a per-byte reply check, and saves control states and raw
 * registers to an INI file. ReadDataAnalyze reads each register's text as a bit array in which
 * index i has weight 2^i. It picks out bit fields and sets checkboxes, combo boxes and computed
 * frequency text. UI change events stay detached for the whole pass, so setting controls does not
 * feed back into the registers. Send_Regs_Click walks RegsList in a fixed order, framing each
 * register through the DealSend template and checking each reply against DealBackS, while Save_INI
 * only reads controls and RegsList.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO.Ports; //访问串口
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3702C_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3702C_Function : Window
    {
        /// <summary>
        /// 读完数据进行解析
        /// </summary>
        private void ReadDataAnalyze() 
        {
            // Every control assignment below would otherwise fire its change handler; EventsAdd at
            // the end reattaches them, so the two calls must stay paired around all the parsing.
            EventsRemove();//解析时为避免触发改变事件解除改变事件
            //Reg1
            int[] RegValue_Bin = MainWindow.HexToBin_up(RegsList[1].Text, RegBytes * 4);
            for (int i = 1; i <= 4; i++)
            {
                // Channel i reads bit 21 - i, so channel 1 is bit 20 and channel 4 is bit 17.
                Switch[i].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[21 - i]));//通道打开开关
            }
            int SPI_SEL = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[15]);
            // Only the values 1 and 3 change the selection; 0 or 2 leave SPI_Select as it was.
            if (SPI_SEL == 1)
                SPI_Select.SelectedIndex = 1;//1-线模式
            else if (SPI_SEL == 3)
                SPI_Select.SelectedIndex = 0;//0-四线模式
            LOSHARE1.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[14]));//RX1本振共享4路
            LOSHARE2.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[13]));//RX4本振共享2路
            //Reg2
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[2].Text, RegBytes * 4);
            // Register 2's bit 21 drives the switch at index 0 of Switch, which is not one of the
            // four channels.
            Switch[0].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[21]));//打开SAM时钟
            SamClockMode1.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[22]));//Sam_clk_Out1_All;位置5
            SamClockMode2.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[20]));//Sam_clk_Out2_All;位置6
            SamClockMode3.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[19]));//Sam_clk_Out3_All;位置8
            // The four-bit drive fields are used directly as combo positions with no clamping,
            // unlike the capped fields further down.
            SamClockDrive.SelectedIndex = MainWindow.BinToDec(RegValue_Bin[10], RegValue_Bin[9], RegValue_Bin[8], RegValue_Bin[7]);//采样钟驱动
            ADC_OM.SelectedIndex = MainWindow.BinToDec(RegValue_Bin[6], RegValue_Bin[5]);//ADC码型
            ADC_EDGE.SelectedIndex = MainWindow.BinToDec(RegValue_Bin[4]);//ADC时钟沿
            ADC_Driver.SelectedIndex = MainWindow.BinToDec(RegValue_Bin[3], RegValue_Bin[2], RegValue_Bin[1], RegValue_Bin[0]);//ADC驱动能力
            //Reg3
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[3].Text, RegBytes * 4);
            for (int i = 1; i <= 4; i++)
            {
                // Each channel owns four bits of register 3: channel 1 uses bits 19-18 as the low
                // pair and 17-16 as the high pair, and channel 4 uses 7-6 and 5-4.
                int Mode_Low = MainWindow.BinToDec(RegValue_Bin[23 - i * 4], RegValue_Bin[22 - i * 4]);
                // A low pair of 0 is treated as 1, so low 0 and low 1 give the same index.
                if (Mode_Low == 0) Mode_Low = 1;
                int Mode_High = MainWindow.BinToDec(RegValue_Bin[21 - i * 4], RegValue_Bin[20 - i * 4]);
                // The index is high*3 + low - 1, capped at 8: high 1 and low 2 give 4, while high
                // 3 and low 3 give 11, which is shown as 8.
                OutputMode[i].SelectedIndex = Mode_High * 3 + Mode_Low - 1 > 8 ? 8 : Mode_High * 3 + Mode_Low - 1;
            }//输出模式
            //Reg4
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[4].Text, RegBytes * 4);
            // Register 4 holds the filters of channels 1 and 2: a four-bit centre-frequency field
            // (bits 23-20, then 12-9) capped at 9, and a three-bit bandwidth field (19-17, then
            // 8-6) capped at 6.
            int RX1CENFreq = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[22], RegValue_Bin[21], RegValue_Bin[20]);//滤波器中频
            CenterFreq[1].SelectedIndex = RX1CENFreq > 9 ? 9 : RX1CENFreq;
            // This runs after the centre frequency is chosen and before the search below, which
            // reads the BandWidth items it leaves.
            FilterBW_Reset(1);//恢复滤波器带宽
            int RX1BWFreq = MainWindow.BinToDec(RegValue_Bin[19], RegValue_Bin[18], RegValue_Bin[17]);//滤波器带宽
            // A field of 7 is shown as 6; 0 stays 0 and indexes the first table entry.
            if (RX1BWFreq != 0) RX1BWFreq = RX1BWFreq > 6 ? 6 : RX1BWFreq;
            // Steps the selection through items 0 to 6 and stops at the first item whose text is
            // empty or equals "±" + table value + "MHz". CenterFreq index 0 uses the LPF table and
            // any other index uses the BPF table. If nothing matches, item 6 stays selected.
            for (int i = 0; i < 7; i++)
            {
                BandWidth[1].SelectedIndex = i;//for循环中查找对应的滤波器带宽，可能具有歧义，默认选带内平坦最窄的带宽
                if (BandWidth[1].Text == "") break;
                else if (CenterFreq[1].SelectedIndex == 0)//低通滤波器
                {
                    if (BandWidth[1].Text == "±" + BandWidth_Value_LPF[RX1BWFreq] + "MHz") break;
                }
                else//带通滤波器
                {
                    if (BandWidth[1].Text == "±" + BandWidth_Value_BPF[RX1BWFreq] + "MHz") break;
                }
            }
            // Channel 2 uses the same decoding, taken from the lower fields of register 4.
            int RX2CENFreq = MainWindow.BinToDec(RegValue_Bin[12], RegValue_Bin[11], RegValue_Bin[10], RegValue_Bin[9]);//滤波器中频
            CenterFreq[2].SelectedIndex = RX2CENFreq > 9 ? 9 : RX2CENFreq;
            FilterBW_Reset(2);//恢复滤波器带宽
            int RX2BWFreq = MainWindow.BinToDec(RegValue_Bin[8], RegValue_Bin[7], RegValue_Bin[6]);//滤波器带宽
            if (RX2BWFreq != 0) RX2BWFreq = RX2BWFreq > 6 ? 6 : RX2BWFreq;
            for (int i = 0; i < 7; i++)//for循环中查找对应的滤波器带宽，可能具有歧义，默认选带内平坦最窄的带宽
            {
                BandWidth[2].SelectedIndex = i;
                if (BandWidth[2].Text == "") break;
                else if (CenterFreq[2].SelectedIndex == 0)//低通滤波器
                {
                    if (BandWidth[2].Text == "±" + BandWidth_Value_LPF[RX2BWFreq] + "MHz") break;
                }
                else//带通滤波器
                {
                    if (BandWidth[2].Text == "±" + BandWidth_Value_BPF[RX2BWFreq] + "MHz") break;
                }
            }
            //Reg5
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[5].Text, RegBytes * 4);
            // Register 5 repeats register 4's layout for channels 3 and 4.
            int RX3CENFreq = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[22], RegValue_Bin[21], RegValue_Bin[20]);//滤波器中频
            CenterFreq[3].SelectedIndex = RX3CENFreq > 9 ? 9 : RX3CENFreq;
            FilterBW_Reset(3);//恢复滤波器带宽
            int RX3BWFreq = MainWindow.BinToDec(RegValue_Bin[19], RegValue_Bin[18], RegValue_Bin[17]);//滤波器带宽
            if (RX3BWFreq != 0) RX3BWFreq = RX3BWFreq > 6 ? 6 : RX3BWFreq;
            for (int i = 0; i < 7; i++)//for循环中查找对应的滤波器带宽，可能具有歧义，默认选带内平坦最窄的带宽
            {
                BandWidth[3].SelectedIndex = i;
                if (BandWidth[3].Text == "") break;
                else if (CenterFreq[3].SelectedIndex == 0)//低通滤波器
                {
                    if (BandWidth[3].Text == "±" + BandWidth_Value_LPF[RX3BWFreq] + "MHz") break;
                }
                else//带通滤波器
                {
                    if (BandWidth[3].Text == "±" + BandWidth_Value_BPF[RX3BWFreq] + "MHz") break;
                }
            }
            int RX4CENFreq = MainWindow.BinToDec(RegValue_Bin[12], RegValue_Bin[11], RegValue_Bin[10], RegValue_Bin[9]);//滤波器中频
            CenterFreq[4].SelectedIndex = RX4CENFreq > 9 ? 9 : RX4CENFreq;
            FilterBW_Reset(4);//恢复滤波器带宽
            int RX4BWFreq = MainWindow.BinToDec(RegValue_Bin[8], RegValue_Bin[7], RegValue_Bin[6]);//滤波器带宽
            if (RX4BWFreq != 0) RX4BWFreq = RX4BWFreq > 6 ? 6 : RX4BWFreq;
            for (int i = 0; i < 7; i++)//for循环中查找对应的滤波器带宽，可能具有歧义，默认选带内平坦最窄的带宽
            {
                BandWidth[4].SelectedIndex = i;
                if (BandWidth[4].Text == "") break;
                else if (CenterFreq[4].SelectedIndex == 0)//低通滤波器
                {
                    if (BandWidth[4].Text == "±" + BandWidth_Value_LPF[RX4BWFreq] + "MHz") break;
                }
                else//带通滤波器
                {
                    if (BandWidth[4].Text == "±" + BandWidth_Value_BPF[RX4BWFreq] + "MHz") break;
                }
            }
            //Reg6-9
            for (int i = 6; i <= 9; i++)
            {
                // Registers 6 to 9 map to channels 1 to 4 through i - 5, with the AGC select field
                // in bits 14-13.
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);//为方便直接增加AGC启用
                int AGC_SELECT = MainWindow.BinToDec(RegValue_Bin[14], RegValue_Bin[13]);
                int AGCSwitchNum = i - 5;
                AGC[AGCSwitchNum].IsChecked = MainWindow.Int2Bool(AGC_SELECT);
                // AGC_Mode is one control shared by all four registers, so the last register with
                // a nonzero field decides it: 2 gives 0, and 3 or 1 give 1.
                if (AGC_SELECT >= 2)
                    AGC_Mode.SelectedIndex = AGC_SELECT - 2;
                else if (AGC_SELECT == 1)
                    AGC_Mode.SelectedIndex = 1;//固定增益
                // ADC gain (bits 23-21) and OBF gain (bits 17-15) are read for every channel,
                // whatever the AGC field holds.
                ADCGain[AGCSwitchNum].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[22], RegValue_Bin[21]);//ADC增益
                OBFGain[AGCSwitchNum].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[17], RegValue_Bin[16], RegValue_Bin[15]);//OBF增益
                // With the AGC field at 0, the LNA, IFA and PGA selections keep whatever they
                // showed before.
                if (AGC_SELECT != 0)
                {
                    // LNA and IFA are three-bit fields capped at 5, so 6 or 7 shows as 5; PGA uses
                    // the seven bits 6 down to 0, capped at 127.
                    int RFRange_Value = MainWindow.BinToDec(RegValue_Bin[12], RegValue_Bin[11], RegValue_Bin[10]);
                    RFRange_Value = RFRange_Value > 5 ? 5 : RFRange_Value;
                    RFGain[AGCSwitchNum].SelectedIndex = RFRange_Value;
                    int IFARange_Value = MainWindow.BinToDec(RegValue_Bin[9], RegValue_Bin[8], RegValue_Bin[7]);
                    IFARange_Value = IFARange_Value > 5 ? 5 : IFARange_Value;
                    IFAGain[AGCSwitchNum].SelectedIndex = IFARange_Value;
                    int PGARange_Value = MainWindow.BinToDec(RegValue_Bin[6], RegValue_Bin[5], RegValue_Bin[4], RegValue_Bin[3], RegValue_Bin[2], RegValue_Bin[1], RegValue_Bin[0]);
                    PGARange_Value = PGARange_Value > 127 ? 127 : PGARange_Value;
                    PGAGain[AGCSwitchNum].SelectedIndex = PGARange_Value;
                }
            }
            //Reg 15-21本振
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[25].Text, RegBytes * 4);
            int den = 0;
            for (int i = 21; i >= 0; i--)//反过来采集
            {
                den *= 2;
                den += MainWindow.BinToDec(RegValue_Bin[i]);//计算分母den
            }
            // Register pairs 15/16, 17/18, 19/20 and 21/22 give the LO of channels 1 to 4, with
            // num = (i - 13) / 2 mapping 15 to 1 and 21 to 4.
            for (int i = 15; i <= 21; i += 2)//15-21下来是4个偶数要+2
            {
                int num = (i - 13) / 2;
                int div16 = 1;
                double frac = 0;
                double difs = 0;
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                // Bits 23-22 pick the reference divisor 1, 2, 4 or 5; any other value keeps the
                // default 1.
                int Div16 = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[22]);//Div16
                switch (Div16)
                {
                    case 0: div16 = 1; break; //风云-4dB，小数最大值为 div16*1/den
                    case 1: div16 = 2; break; //风云-6dB，小数最大值为 div16*1/den
                    case 2: div16 = 4; break; //风云-10dB，小数最大值为 div16*1/den
                    case 3: div16 = 5; break; //风云-8dB，小数最大值为 div16*1/den
                }
                // The integer part is bits 11 to 0 of the first register, read top-down like den.
                for (int j = 11; j >= 0; j--)//反过来采集
                {
                    difs *= 2;
                    difs += MainWindow.BinToDec(RegValue_Bin[j]);//计算整数difs
                }
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i + 1].Text, RegBytes * 4);//置布尔，查询分子num，计算本振
                // A clear bit 23 in the second register means fractional mode, with the numerator
                // in bits 21 to 0.
                if (MainWindow.BinToDec(RegValue_Bin[23]) == 0)
                {
                    for (int j = 21; j >= 0; j--)//反过来采集
                    {
                        frac *= 2;
                        frac += MainWindow.BinToDec(RegValue_Bin[j]);//计算分子frac
                    }
                    LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                    try
                    {
                        // LO = reference / divisor * (integer + numerator/den rounded to three
                        // decimals) / 2; reference 100, divisor 1, integer 26 and a numerator half
                        // of den give 100 * 26.5 / 2 = 1325. An exception, for instance from
                        // Crystal_RX1 having no selection, is swallowed and the old text stays.
                        LO[num].Text = ((Crystal_Value[Crystal_RX1.SelectedIndex]) / div16 * (difs + Math.Round(frac / den, 3))) / 2.0 + "";
                    }
                    catch { }
                }
                else//整数模式
                {
                    LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                    try
                    {
                        // Integer mode leaves out the fraction: reference 100, divisor 2 and
                        // integer 30 give 100 / 2 * 30 / 2 = 750.
                        LO[num].Text = ((Crystal_Value[Crystal_RX1.SelectedIndex]) / div16 * difs) / 2.0 + "";
                    }
                    catch { }
                }
            }
            //Reg 22-25采样钟,位置与本振寄存器冲突分开算
            int RegNum22 = 23;
            // The sample clock uses registers 23 and 24 with the same divisor and fraction coding
            // as the LOs and reuses den from register 25, plus an output divider in bits 21 to 14
            // of register 23.
            int div16AD = 1;
            double fracAD = 0;
            double difsAD = 0;
            // The initial 8 is replaced by the register field below before any use.
            int div20 = 8;
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[RegNum22].Text, RegBytes * 4);
            int Div16AD = MainWindow.BinToDec(RegValue_Bin[23], RegValue_Bin[22]);//Div16
            switch (Div16AD)
            {
                case 0: div16AD = 1; break; //风云-4dB，小数最大值为 div16*1/den
                case 1: div16AD = 2; break; //风云-6dB，小数最大值为 div16*1/den
                case 2: div16AD = 4; break; //风云-10dB，小数最大值为 div16*1/den
                case 3: div16AD = 5; break; //风云-8dB，小数最大值为 div16*1/den
            }
            div20 = MainWindow.BinToDec(RegValue_Bin[21], RegValue_Bin[20], RegValue_Bin[19], RegValue_Bin[18], RegValue_Bin[17], RegValue_Bin[16], RegValue_Bin[15], RegValue_Bin[14]);
            SamOutDIV.Text = div20.ToString();//计算分频数div20
            // The integer part here is bits 13 to 2, twelve bits like the LO integer but two
            // places higher.
            for (int j = 13; j >= 2; j--)//out13-out2
            {
                difsAD *= 2;
                difsAD += MainWindow.BinToDec(RegValue_Bin[j]);//计算整数difs
            }
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[RegNum22 + 1].Text, RegBytes * 4);//置布尔，查询分子num，计算本振
            if (MainWindow.BinToDec(RegValue_Bin[23]) == 0)//小数模式
            {
                for (int j = 21; j >= 0; j--)//反过来采集
                {
                    fracAD *= 2;
                    fracAD += MainWindow.BinToDec(RegValue_Bin[j]);//计算分子frac
                }
                try
                {
                    // The LO formula is further divided by div20: reference 100, divisor 1,
                    // integer 32, a fraction rounding to 0.25 and div20 4 give 100 * 32.25 / 2 / 4
                    // = 403.125.
                    SamClock.Text = (Crystal_Value[Crystal_RX1.SelectedIndex]) / div16AD * (difsAD + Math.Round(fracAD / den, 3)) / 2.0 / div20 + "";
                }
                catch { }
            }
            else//整数模式
            {
                try
                {
                    SamClock.Text = (Crystal_Value[Crystal_RX1.SelectedIndex]) / div16AD * difsAD / 2.0 / div20 + "";
                }
                catch { }
            }
            // Multiplies back by 2 and div20, undoing the output division, so 400 with div20 4
            // gives 3200MHz. It parses whatever SamClock holds at this point, including text kept
            // from before if the assignment above was skipped.
            SamVCO.Text = double.Parse(SamClock.Text) * 2 * div20 + "MHz";
            //Reg 40 46 52 58本振模式
            for (int i = 40; i <= 58; i += 6)//隔着来
            {
                // Registers 40, 46, 52 and 58 give the LO mode of channels 1 to 4 through (i - 34)
                // / 6, and only the single bit 23 is read.
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                int num = (i - 34) / 6;
                LO_Mode[num].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[23]);
            }
            //Reg 65
            RegValue_Bin = MainWindow.HexToBin_up(RegsList[65].Text, RegBytes * 4);
            for (int i = 1; i <= 4; i++)
            {
                // Register 65 packs the four AGC targets in four-bit groups, with channel 1 at
                // bits 23-20 and channel 4 at bits 11-8.
                Target[i].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[27 - 4 * i], RegValue_Bin[26 - 4 * i], RegValue_Bin[25 - 4 * i], RegValue_Bin[24 - 4 * i]);
            }
            //Reg 75 77 79 81
            for (int i = 75; i <= 81; i += 2)//隔着来
            {
                // Register pairs 75/76 to 81/82 hold the calibration for channels 1 to 4, with num
                // = (i - 73) / 2.
                int num = (i - 73) / 2;
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                MixCal_Switch[num].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegValue_Bin[23]));
                MixCal[num].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[22]);
                int amp_I = MainWindow.BinToDec(RegValue_Bin[21], RegValue_Bin[20], RegValue_Bin[19], RegValue_Bin[18], RegValue_Bin[17], RegValue_Bin[16], RegValue_Bin[15], RegValue_Bin[14], RegValue_Bin[13]);
                MixCal_I_RX[num].SelectedIndex = (int)((double)amp_I / 15.0 + 0.5);
                int amp_Q = MainWindow.BinToDec(RegValue_Bin[12], RegValue_Bin[11], RegValue_Bin[10], RegValue_Bin[9], RegValue_Bin[8], RegValue_Bin[7], RegValue_Bin[6], RegValue_Bin[5], RegValue_Bin[4]);
                MixCal_Q_RX[num].SelectedIndex = (int)((double)amp_Q / 15.0 + 0.5);
                RegValue_Bin = MainWindow.HexToBin_up(RegsList[i + 1].Text, RegBytes * 4);
                PhaseCal_I_RX[num].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[15], RegValue_Bin[14], RegValue_Bin[13], RegValue_Bin[12]);
                PhaseCal_Q_RX[num].SelectedIndex = MainWindow.BinToDec(RegValue_Bin[11], RegValue_Bin[10], RegValue_Bin[9], RegValue_Bin[8]);
            }
            EventsAdd();//重新开启事件监听
        }

        /// <summary>
        /// Sends each register one byte at a time over MainWindow.Port1 and checks every reply byte
        /// before sending the next. It needs COM_Bool set and an open port; otherwise it only asks
        /// the user to open the port.
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor covers the blocking loop below and is reset at the end of the
            // method.
            Mouse.SetCursor(Cursors.Wait);
            // Fail_Count is never reset between registers, so it totals mismatches across the
            // whole write, and exceeding 200 stops it.
            int Fail_Count = 0; bool Fail_out = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                // The outer loop runs exactly once.
                for (int i = 1; i <= 1; i++)
                {
                    byte[] Send_Byte = new byte[1];
                    byte[] Receive_Byte = new byte[1];
                    string Send_Str = "FF";
                    // j = -1 sends register 0x1A first, 0 to NumOfRegs-1 go in order with 0x3C
                    // skipped, and j = NumOfRegs sends 0x3C last. When NumOfRegs exceeds 0x1A,
                    // that register also goes out again in its place in the order.
                    for (int j = -1; j < NumOfRegs + 1; j++)//先发送0x1A,再按顺序发送,0x3C放到最后发送
                    {
                        if (j == 0x3C) continue;//0x3C最后发送
                        int regNum = j == NumOfRegs ? 0x3C : (j == -1 ? 0x1A : j);
                        // Each register goes out as a ten-byte frame built from the DealSend
                        // template.
                        for (int k = 0; k < 10; k++)
                        {
                            // An "XX" entry is filled with the register number at position 5 and
                            // with the three byte pairs of the register's hex text at 6 to 8, so
                            // register 0x05 holding "123456" sends 05, 12, 34, 56 there. "XX"
                            // anywhere else repeats the previous byte, and the text needs at least
                            // six characters or Substring throws.
                            Send_Str = DealSend[k] == "XX" ? (k == 5 ? regNum.ToString("X2") : (k == 6 ? RegsList[regNum].Text.Substring(0, 2) : (k == 7 ? RegsList[regNum].Text.Substring(2, 2) : (k == 8 ? RegsList[regNum].Text.Substring(4, 2) : Send_Str)))) : DealSend[k];
                            Send_Byte[0] = Convert.ToByte(Send_Str, 16); MainWindow.Port1.Write(Send_Byte, 0, 1);
                            // A failed read, such as a timeout, stores 0xE0 as the reply, so it is
                            // still compared with the expected byte.
                            try { MainWindow.Port1.Read(Receive_Byte, 0, 1); } catch { Receive_Byte[0] = 0XE0;}
                            // On a mismatch, j is decremented before breaking, which cancels the
                            // loop's j++ so the same register's frame restarts from its first
                            // byte.
                            if (MainWindow.ToHexString(Receive_Byte) != DealBackS[k]) { Fail_Count++;if (Fail_Count > 200) Fail_out = true; j--;break; }
                        }
                        if (Fail_out) break;
                    }
                    // Only the total count decides the message, so a run with up to 200
                    // mismatches, in which every frame was finally echoed, still reports success.
                    if(Fail_Count<=200)
                        MessageBox.Show("写入完成");
                    else
                        MessageBox.Show("写入错误");
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
        /// <summary>
        /// 保存到INI文件
        /// </summary>
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            // Only paths whose folder exists are accepted, and nothing is written if the dialog is
            // cancelled.
            SaveFileDialog You = new SaveFileDialog(); You.Filter = "Ini文件|*.ini"; You.RestoreDirectory = true; You.CheckPathExists = true;
            if (You.ShowDialog() == true)
            {
                string inipath = You.FileName;//路径
                // The program version is stored under a section named by ChipName.
                INI.WriteIni(ChipName, "Version", MainWindow.Version, inipath);

                for (int i = 1; i <= 4; i++)
                {
                    // Per-channel settings go to one section per channel. Checkboxes are stored as
                    // 0/1 through bool2int, with a null state stored as 0, and combo boxes as
                    // selected indexes that only mean something against the same item order.
                    INI.WriteIni("接收通道CH" + i, "通道开关", bool2int(Switch[i].IsChecked == true)+"", inipath);
                    // The LO is stored as its displayed text rather than an index.
                    INI.WriteIni("接收通道CH" + i, "通道本振", LO[i].Text, inipath);
                    INI.WriteIni("接收通道CH" + i, "本振模式", LO_Mode[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "滤波器中频",CenterFreq[i].SelectedIndex + "",inipath);
                    INI.WriteIni("接收通道CH" + i, "滤波器带宽", BandWidth[i].SelectedIndex+"",inipath);
                    INI.WriteIni("接收通道CH" + i, "通道输出模式", OutputMode[i].SelectedIndex+"",inipath);
                    INI.WriteIni("接收通道CH" + i, "滤波器模式", FilterMode[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "AGC开关", bool2int(AGC[i].IsChecked == true) + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "AGC目标值", Target[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "LNA增益",RFGain[i].SelectedIndex + "",inipath);
                    INI.WriteIni("接收通道CH" + i, "PGA增益", PGAGain[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "IFA增益", IFAGain[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "OBF增益", OBFGain[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "ADC增益", ADCGain[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "幅度校准使能", bool2int(MixCal_Switch[i].IsChecked == true) + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "相位校准使能", bool2int(PhaseCal_Switch[i].IsChecked == true) + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "幅度校准模式", MixCal[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "幅度校准I路", MixCal_I_RX[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "幅度校准Q路", MixCal_Q_RX[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "相位校准I路", PhaseCal_I_RX[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "相位校准Q路", PhaseCal_Q_RX[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调", RCTUNE_Offset[i].SelectedIndex + "", inipath);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调许可", bool2int(RCTUNE_Offset_Allow[i].IsChecked == true) + "", inipath);
                }

                INI.WriteIni("采样钟", "采样钟开关", bool2int(SamClock_Switch.IsChecked == true) + "", inipath);
                INI.WriteIni("采样钟", "采样钟输出模式1", bool2int(SamClockMode1.IsChecked == true) + "", inipath);
                INI.WriteIni("采样钟", "采样钟输出模式2", bool2int(SamClockMode2.IsChecked == true) + "", inipath);
                INI.WriteIni("采样钟", "采样钟输出模式3", bool2int(SamClockMode3.IsChecked == true) + "", inipath);
                // The sample clock frequency is also saved as displayed text.
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, inipath);
                INI.WriteIni("采样钟", "手动控制使能", bool2int(SamClockAuto.IsChecked == true) + "", inipath);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDrive.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "参考时钟", Crystal_Sam0.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "参考钟预分频", bool2int(Crystal_Div_0.IsChecked == true) + "", inipath);
                INI.WriteIni("公共项", "PLL分频比分母调节使能", bool2int(Offset.IsChecked == true) + "", inipath);
                INI.WriteIni("公共项", "AGC模式", AGC_Mode.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "驱动能力", ADC_Driver.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "码型选择", ADC_OM.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "时钟沿", ADC_EDGE.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "SPI模式", SPI_Select.SelectedIndex + "", inipath);
                INI.WriteIni("公共项", "RX1本振共享给RX3", bool2int(LOSHARE1.IsChecked == true) + "", inipath);
                INI.WriteIni("公共项", "RX4本振共享给RX2", bool2int(LOSHARE2.IsChecked == true) + "", inipath);
                // Every raw register text, Reg0 to Reg(NumOfRegs-1), goes to the RegsList section,
                // so the file holds both the control view and the exact register contents.
                for (int i = 0;i<NumOfRegs;i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i, RegsList[i].Text, inipath);
                }
            }
        }
    }
}
