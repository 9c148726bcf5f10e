/*
 * Register calculations and event handlers for the RX3702C configuration window. They cover the
 * sample-clock PLL registers 23–25, loop-filter and filter-bank settings, per-channel buffer and
 * synthesizer registers, AGC, DC-correction and I/Q calibration registers. Each Reg…_Count method
 * expands a register's current text into bits with MainWindow.HexToBin and overwrites chosen
 * fields through NewRegCode. It re-encodes the result with RegCount and paints the register's
 * BackGround box GreenYellow when the text changed. Per-channel values (ISEL, OBUF_I, OBUF_ISEL,
 * QTune, RCTune) are loaded from tab-separated config files by ISEL_QT_Select and read by the
 * register methods, so handlers call ISEL_QT_Select before them. Handlers wrap the recomputes in
 * LastStep and TipColor_Reset.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace norvatec
{
    /// <summary>
    /// RX3702C_Function.xaml 的交互逻辑
    /// </summary>

    public partial class RX3702C_Function : Window
    {
        //计算归一化频点
        //==>RegsList[23:24]
        private void Reg23_24_Count(int DIV, double FDR)
        {
            int SerialNum;
            int[] RegBin;
            string RegStrCode;
            int temp;
            //频点反算
            SerialNum = 23;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            // The bit array starts from the register's current text, so fields not passed to
            // NewRegCode keep their prior contents.
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            temp = DIV;
            // DIV, the output divider chosen by SamClock_Count, is written with arguments (14, 8).
            RegBin = NewRegCode(14, 8, temp, RegBin);
            // The 1e-13 added before truncation keeps a ratio computed as 80.99999999999999 from
            // truncating to 80. FDR_int[0] must be stored before DenominatorOffset_Count runs
            // below, because that search subtracts it from FDR[0].
            FDR_int[0] = (int)(FDR + 0.0000000000001);//截取整数部分
            temp = FDR_int[0];
            RegBin = NewRegCode(2, 12, temp, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
            //频点低位整数部分，并统计分数分母偏移
            SerialNum = 24;
            string RegStrCode1 = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode1, 4 * RegBytes);
            // With Offset checked, the denominator offset is searched again here. That search runs
            // its own LastStep, Reg25_Count and TipColor_Reset for register 25, between the writes
            // of registers 23 and 24.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            // The fractional part is scaled by the denominator 2^22 − 3 − offset and rounded half
            // up. Example: FDR 81.5 with offset 0 gives 0.5 × 4194301 + 0.5 = 2097151. With offset
            // 1 it gives exactly 2097150, with no rounding.
            int FDRTrue = (int)(((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
            // A zero numerator, meaning the ratio is whole, sets the one-bit field at 23. Any
            // nonzero numerator clears it.
            if (FDRTrue == 0)
            {
                RegBin = NewRegCode(23, 0, 1, RegBin);
            }
            else
            {
                RegBin = NewRegCode(23, 0, 0, RegBin);
            }
            temp = FDRTrue;
            RegBin = NewRegCode(0, 22, temp, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode1 != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //==>RegsList[25]
        private void Reg25_Count()
        {
            int SerialNum = 25;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            // Writes the denominator 4194301 − DenominatorOffset, the same value Reg23_24_Count
            // scales the fraction by. The two registers agree only when both are computed with the
            // same offset. 4194301 is 2^22 − 3.
            RegBin = NewRegCode(0, 22, 4194301 - DenominatorOffset, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //==>RegsList[27]
        private void Reg27_Count()
        {
            int SerialNum = 27;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            // Channels 1–4 place their 4-bit RCTune values at 12, 8, 4 and 0, with channel 1
            // highest.
            for (int channel = 1; channel <= 4; channel++)
            {
                RegBin = NewRegCode(16 - channel * 4, 4, RCTune[channel], RegBin);
            }
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算各参考源下的系统环路滤波器寄存器配置
        //==>RegsList[29:59]
        private void Regs_LoopFilter_Count(int SerialNum,bool nodec,int div)
        {
            // The reference crystal value picks one of three tables: below 25, 25 up to 40, or 40
            // and above. num = (SerialNum − 29) / 6 turns 35, 41, 47 and 53 into channels 1–4.
            // SerialNum and the register after it are overwritten whole with fixed strings rather
            // than bit fields. A SerialNum that gives num outside 1–4 makes the table lookup throw
            // IndexOutOfRangeException.
            if (Crystal_Value[Crystal[0].SelectedIndex] < 25)
            {
                int num;
                int div_index = 0;
                string[] RegCode = new string[4] { "F00600", "F00600", "F00600", "F00600" };
                string[] RegCode1 = new string[4] { "31FFF0", "31FFF0", "31FFF0", "31FFF0" };
                string DecoyCode = "F00000";
                string[,] RegCode1_nodec = new string[4, 4] { { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" } };
                num = (SerialNum - 29) / 6;
                // With nodec set, the first register gets a fixed code and the second comes from
                // the column chosen by div. div values 1, 2, 4 and 5 map to columns 0–3, and any
                // other div falls back to column 0.
                if (nodec == true)
                {
                    RegsList[SerialNum].Text = DecoyCode;
                    switch (div)
                    {
                        case 1: div_index = 0; break;
                        case 2: div_index = 1; break;
                        case 4: div_index = 2; break;
                        case 5: div_index = 3; break;
                        default: break;
                    }
                    RegsList[SerialNum + 1].Text = RegCode1_nodec[num - 1, div_index];
                }
                else
                {
                    RegsList[SerialNum].Text = RegCode[num - 1];
                    RegsList[SerialNum + 1].Text = RegCode1[num - 1];
                }
            }
            else if(Crystal_Value[Crystal[0].SelectedIndex] >= 25 && Crystal_Value[Crystal[0].SelectedIndex] < 40)
            {
                int num;
                int div_index = 0;
                string[] RegCode = new string[4] { "F00F00", "F00F00", "F00F00", "F00F00", };
                string[] RegCode1 = new string[4] { "31FF90", "31FF90", "31FF90", "31FF90" };
                string DecoyCode = "F00000";
                string[,] RegCode1_nodec = new string[4, 4] { { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" } };
                num = (SerialNum - 29) / 6;
                if (nodec == true)
                {
                    RegsList[SerialNum].Text = DecoyCode;
                    switch (div)
                    {
                        case 1: div_index = 0; break;
                        case 2: div_index = 1; break;
                        case 4: div_index = 2; break;
                        case 5: div_index = 3; break;
                        default: break;
                    }
                    RegsList[SerialNum + 1].Text = RegCode1_nodec[num - 1, div_index];
                }
                else
                {
                    RegsList[SerialNum].Text = RegCode[num - 1];
                    RegsList[SerialNum + 1].Text = RegCode1[num - 1];
                }
            }
            else
            {
                int num;
                int div_index = 0;
                string[] RegCode = new string[4] { "F01500", "F01500", "F01500", "F01500" };
                string[] RegCode1 = new string[4] { "31FF90", "31FF90", "31FF90", "31FF90" };
                string DecoyCode = "F00000";
                string[,] RegCode1_nodec = new string[4, 4] { { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" }, { "71FF90", "737790", "973390", "773390" } };
                num = (SerialNum - 29) / 6;
                if (nodec == true)
                {
                    RegsList[SerialNum].Text = DecoyCode;
                    switch (div)
                    {
                        case 1: div_index = 0; break;
                        case 2: div_index = 1; break;
                        case 4: div_index = 2; break;
                        case 5: div_index = 3; break;
                        default: break;
                    }
                    RegsList[SerialNum + 1].Text = RegCode1_nodec[num - 1, div_index];
                }
                else
                {
                    RegsList[SerialNum].Text = RegCode[num - 1];
                    RegsList[SerialNum + 1].Text = RegCode1[num - 1];
                }
            }
            
        }
        //计算滤波器组寄存器配置
        //==>RegsList[32:38:56]
        private void Regs_TCA_Count(int SerialNum)
        {
            int[] RegBin;
            string RegStrCode;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            // The three 3-bit fields at 17, 14 and 11 take FilterSetVal entries 6, 0 and 1. The
            // field at 2 takes entry 2, and the 2-bit field at 0 is always 3. FilterSetVal is the
            // shared array that FilterMode_Changed replaces, and callers pass 38, 44, 50 or 56.
            int Value = 3;
            //zeta
            RegBin = NewRegCode(17, 3, FilterSetVal[6], RegBin);
            //bf3
            RegBin = NewRegCode(14, 3, FilterSetVal[0], RegBin);
            //bf2
            RegBin = NewRegCode(11, 3, FilterSetVal[1], RegBin);
            //bf1
            RegBin = NewRegCode(2, 3, FilterSetVal[2], RegBin);
            //Mode
            Value = 3;
            RegBin = NewRegCode(0, 2, Value, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算插值滤波器、ADC缓冲控制寄存器配置
        //==>RegsList[33:39:57]
        private void Regs_Obuf_Count(int SerialNum)
        {
            int[] RegBin;
            string RegStrCode;
            int temp;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            // num = (SerialNum − 33) / 6 maps 39, 45, 51 and 57 to channels 1–4.
            int num = (SerialNum - 33) / 6;
            //ADCIN
            if (IFAGain[num].SelectedIndex == 0 && AGC[num].IsChecked != true)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            // Bits 22 and 23 are complementary. Bit 22 is set and bit 23 clear only when IFA is at
            // its first entry (0 dB) with AGC off; any other IFA step, or AGC on, gives the
            // reverse.
            RegBin = NewRegCode(22, 1, temp, RegBin);
            RegBin = NewRegCode(23, 1, 1 - temp, RegBin);
            //Bypass
            if (DCC_Mode.SelectedIndex == 0)
            {
                // In DCC_Mode 0, bit 21 follows bit 23 (1 − temp); every other DCC mode forces it
                // to 0.
                RegBin = NewRegCode(21, 1, 1 - temp, RegBin);
            }
            else
            {
                RegBin = NewRegCode(21, 1, 0, RegBin);
            }
            //MIXIN
            if (PGAGain[num].SelectedIndex == 0 && AGC[num].IsChecked != true)
            {
                temp = 3;
            }
            else
            {
                temp = 0;
            }
            if (DCC_Mode.SelectedIndex == 0)
            {
                // temp is 3 only when PGA is at its first entry with AGC off. So in DCC_Mode 0
                // this 2-bit field is 0 in that case and 3 otherwise, while other DCC modes write
                // 0.
                RegBin = NewRegCode(19, 2, 3-temp, RegBin);
            }
            else
            {
                RegBin = NewRegCode(19, 2, 0, RegBin);
            }
            //Hold
            if (OutputMode[num].SelectedIndex <= 2)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            // Output modes 0–2 set the hold bit and later modes clear it. The four low 3-bit
            // fields then take FilterSetVal[3] and [4], this channel's ADCBUF_ISEL, and the OBUF_I
            // loaded by ISEL_QT_Select.
            RegBin = NewRegCode(18, 1, temp, RegBin);
            RegBin = NewRegCode(9, 3, FilterSetVal[3], RegBin);
            RegBin = NewRegCode(6, 3, FilterSetVal[4], RegBin);
            RegBin = NewRegCode(3, 3, ADCBUF_ISEL[num], RegBin);
            RegBin = NewRegCode(0, 3, OBUF_I[num], RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算频率综合器、Mixer分频器寄存器配置
        //==>RegsList[40:46:52:58]
        private void Regs_40_46_52_58_Count(int SerialNum)
        {
            int[] RegBin;
            string RegStrCode;
            int temp;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            // num = (SerialNum − 34) / 6 maps 40, 46, 52 and 58 to channels 1–4. The channel's
            // QTune from the config file goes to the 5-bit field at 16, and its LO_Mode index goes
            // to bit 23.
            int num = (SerialNum - 34) / 6;
            temp = QTune[num];
            RegBin = NewRegCode(16, 5, temp, RegBin);
            RegBin = NewRegCode(23, 1, LO_Mode[num].SelectedIndex, RegBin);
            if (PGAGain[num].SelectedIndex == 0 && AGC[num].IsChecked != true)
            {
                temp = 3;
            }
            else
            {
                temp = 0;
            }
            RegBin = NewRegCode(14, 2, temp, RegBin);
            // Under AGC, the output mode sets the 2-bit field at 9: mode 0 gives 2, 1 gives 1, 2
            // gives 3, and later modes give 0. Without AGC the field is always 0.
            if (AGC[num].IsChecked == true)
            {
                if (OutputMode[num].SelectedIndex == 0)
                {
                    temp = 2;
                }
                else if(OutputMode[num].SelectedIndex == 1)
                {
                    temp = 1;
                } else if(OutputMode[num].SelectedIndex == 2)
                {
                    temp = 3;
                } else
                {
                    temp = 0;
                }
            }
            else
            {
                temp = 0;
            }
            RegBin = NewRegCode(9, 2, temp, RegBin);
            // A channel that is on writes 0 at bit 13 and 3 into the field at 7; a channel that is
            // off writes 1 and 0. The 4-bit field at 0 is cleared either way.
            if (Switch[num].IsChecked == true)
            {
                RegBin = NewRegCode(13, 1, 0, RegBin);
                RegBin = NewRegCode(7, 2, 3, RegBin);
                RegBin = NewRegCode(0, 4, 0, RegBin);
            }
            else
            {
                RegBin = NewRegCode(13, 1, 1, RegBin);
                RegBin = NewRegCode(7, 2, 0, RegBin);
                RegBin = NewRegCode(0, 4, 0, RegBin);
            }
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算直流恢复模式寄存器
        //==>RegsList[60]
        private void Reg60_Count()
        {
            int SerialNum = 60;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            // DCC_Mode 0 writes 2, 1, 1 and 1 into the four 4-bit fields at 17, 13, 9 and 5. Every
            // other mode writes 10 into all four.
            if (DCC_Mode.SelectedIndex == 0)
            {
                RegBin = NewRegCode(17, 4, 2, RegBin);
                RegBin = NewRegCode(13, 4, 1, RegBin);
                RegBin = NewRegCode(9, 4, 1, RegBin);
                RegBin = NewRegCode(5, 4, 1, RegBin);
            } else
            {
                RegBin = NewRegCode(17, 4, 10, RegBin);
                RegBin = NewRegCode(13, 4, 10, RegBin);
                RegBin = NewRegCode(9, 4, 10, RegBin);
                RegBin = NewRegCode(5, 4, 10, RegBin);
            }              
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算滤波器增益微调寄存器
        //==>RegsList[63]
        private void Reg63_Count()
        {
            int SerialNum = 63;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            for (int channel = 1; channel <= 4; channel++)
            {
                // Each channel's 2-bit OBUF_ISEL goes to 22, 18, 14 and 10 for channels 1–4.
                RegBin = NewRegCode(26 - channel * 4, 2, OBUF_ISEL[channel], RegBin);
            }
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算自动增益控制模式寄存器
        //==>RegsList[64]
        private void Reg64_Count()
        {
            int SerialNum = 64;
            int[] RegBin;
            string old;
            int index,kernel;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            //第二路、三路、四路最小增益容限
            //索引dB对应表值
            //7/7.5  8
            //7.5/8  9
            //8/8.5  10
            //8.5/9  11
            //9/9.5  12
            //9.5/10 13
            //10/10.5   14
            //10.5/11   15
            index = 15;
            // index ends as the smallest Target selection across channels 1–4, capped at 15 by its
            // starting value. kernel = max(0, index − 9). Example: targets 12, 10, 14 and 11 give
            // index 10 and kernel 1. If any target is at 9 or below, kernel is 0, and the cap
            // limits kernel to 6.
            for (int channel = 1; channel <= 4; channel++)
            {
                index = index > Target[channel].SelectedIndex ? Target[channel].SelectedIndex : index;
            }
            if (index <= 9)
            {
                kernel = 0;
            } else
            {
                kernel = index - 9;
            }
            RegBin = NewRegCode(15, 3, kernel, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算自动增益控制目标寄存器
        //==>RegsList[65]
        private void Reg65_Count()
        {
            int SerialNum = 65;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            // Each channel's 4-bit target goes to 20, 16, 12 and 8. In AGC_Mode 0 the selection is
            // written as is. In any other mode, selections below 9 are raised to 9, so target 5
            // becomes 9 while 12 stays 12.
            for (int channel = 1; channel <= 4; channel++)
            {
                if(AGC_Mode.SelectedIndex == 0)
                {
                    RegBin = NewRegCode(24 - channel * 4, 4, Target[channel].SelectedIndex, RegBin);
                } else if (Target[channel].SelectedIndex <= 9)
                {
                    RegBin = NewRegCode(24 - channel * 4, 4, 9, RegBin);
                } else
                {
                    RegBin = NewRegCode(24 - channel * 4, 4, Target[channel].SelectedIndex, RegBin);
                }
                
            }
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        //计算TIA档位寄存器
        //==>RegsList[69]
        private void Reg69_Count()
        {
            int SerialNum = 69;
            int[] RegBin;
            string old;
            RegBin = new int[4 * RegBytes];
            old = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(old, 4 * RegBytes);
            // TIA_GAINATT values for channels 1–4 go into 2-bit fields at 18, 12, 6 and 0.
            for (int channel = 1; channel <= 4; channel++)
            {
                RegBin = NewRegCode(24 - channel * 6, 2, TIA_GAINATT[channel], RegBin);
            }
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (old != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算镜像抑制、直流偏置控制-2寄存器配置
        //==>RegsList[75、77]
        private void Reg75step2_Count(int SerialNum)
        {
            int[] RegBin;
            string RegStrCode;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            int chs = (SerialNum - 73) / 2;
            //IMR_PCD
            RegBin = NewRegCode(23, 1, bool2int(MixCal_Switch[chs].IsChecked == true), RegBin);
            //IMR_MODE
            RegBin = NewRegCode(22, 1, MixCal[chs].SelectedIndex, RegBin);
            //IMR_I Value
            RegBin = NewRegCode(13, 9, MixCal_I_RX[chs].SelectedIndex * 15, RegBin);
            //IMR_Q Value
            RegBin = NewRegCode(4, 9, MixCal_Q_RX[chs].SelectedIndex * 15, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //计算镜像抑制、直流偏置控制-3寄存器配置
        //==>RegsList[76、78]
        private void Reg76step2_Count(int SerialNum)
        {
            int[] RegBin;
            string RegStrCode;
            RegBin = new int[4 * RegBytes];
            RegStrCode = RegsList[SerialNum].Text;
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            int chs = (SerialNum - 74) / 2;
            // PHASE_I 
            RegBin = NewRegCode(12, 4, PhaseCal_I_RX[chs].SelectedIndex, RegBin);
            // PHASE_Q
            RegBin = NewRegCode(8, 4, PhaseCal_Q_RX[chs].SelectedIndex, RegBin);
            RegsList[SerialNum].Text = RegCount(RegBin);
            if (RegStrCode != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        //频点与带宽显示操作
        private void FilterBW_Reset(int index)
        {
            // Rebuilds a channel's bandwidth list and sets Num_Index. Num_Index is added to a list
            // position to get the index into the bandwidth table that ISEL_QT_Select reads. In
            // low-pass mode (centre index 0), all seven LPF widths are listed, the offset is 0,
            // and entry 5 is selected.
            BandWidth[index].Items.Clear();
            if (CenterFreq[index].SelectedIndex == 0)
            {
                Num_Index[index] = 0;
                for (int j = 0; j < 7; j++)
                {
                    BandWidth[index].Items.Add("±" + BandWidth_Value_LPF[j] + "MHz");
                }
                BandWidth[index].SelectedIndex = 5;
            }
            else
            {
                Num_Index[index] = 1;
                bool in_band = true;
                int COUNT = -1;
                // Only BPF entries 1–3 whose width leaves the centre frequency at least 2 above it
                // are listed. Each entry rejected before the first listed one raises Num_Index
                // from its start of 1. Example: if entry 1 is rejected and entries 2 and 3 are
                // listed, Num_Index is 2, so list position 0 means BPF entry 2.
                for (int j = 1; j <= 3; j++)
                {
                    //带边界
                    if (CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value_BPF[j] >= 2)
                    {
                        BandWidth[index].Items.Add("±" + BandWidth_Value_BPF[j] + "MHz");
                        COUNT++;
                        in_band = false;
                    }
                    else if (in_band)
                    {
                        Num_Index[index]++;
                    }
                }
                // COUNT is the last list position. With three listed widths, the middle one (COUNT
                // − 1) is chosen; with one or two, the last one. With none, COUNT stays −1 and
                // nothing is selected.
                if (COUNT > 1)
                {
                    BandWidth[index].SelectedIndex = COUNT - 1;
                }
                else
                {
                    BandWidth[index].SelectedIndex = COUNT;
                }

            }
        }
        //索引通道增益
        private void ChannelGain(int index)
        {
            // Both labels show the automatic text whenever AGC is on, even in AGC mode 2, where RF
            // and IFA stay manual. Otherwise the digital gain is RF index × 4 + 20, plus IFA index
            // × 4, plus the PGA and ADC indices × 0.5 each. The analog gain swaps the ADC term for
            // the OBF index in whole dB. Example: RF 5, IFA 1, PGA 10, ADC 2 and OBF 3 give 50 dB
            // digital and 52 dB analog.
            if (AGC[index].IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
            }
            else
            {
                double n = RFGain[index].SelectedIndex * 4 + 20;
                n = n + IFAGain[index].SelectedIndex * 4;
                n = n + PGAGain[index].SelectedIndex * 0.5;
                n = n + ADCGain[index].SelectedIndex * 0.5;
                DigGain[index].Text = n.ToString() + "dB";
                n = n - ADCGain[index].SelectedIndex*0.5;
                n = n + OBFGain[index].SelectedIndex;
                AngGain[index].Text = n.ToString() + "dB";
            }
        }
        //输出方式切换
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox OutputMode_list = (ComboBox)sender;
            int index = Convert.ToInt32(OutputMode_list.Name.Substring(OutputMode_list.Name.Length - 1, 1));
            // Output modes 0–2 show the analog gain and later modes the digital gain, matching the
            // hold bit Regs_Obuf_Count sets for modes 0–2. Channel n touches buffer register 6n +
            // 33 and synthesizer register 6n + 34.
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
            //检测并更新数据
            LastStep(new int[4] { 2, 3, index * 6 + 33, index * 6 + 34 });
            Reg2_Count();
            Reg3_Count();
            Regs_Obuf_Count(index * 6 + 33);
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[4] { 2, 3, index * 6 + 33, index * 6 + 34 });
        }
        //通道频点切换
        private void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox CenterFreq_list = (ComboBox)sender;
            //寻址通道
            int index = Convert.ToInt32(CenterFreq_list.Name.Substring(CenterFreq_list.Name.Length - 1, 1));
            //输出方式判断
            if (CenterFreq[index].SelectedIndex == 0)
            {
                // A low-pass centre hides the LO mode copy and forces output mode 2. Moving to a
                // band-pass centre forces output mode 0 only when the previous centre was
                // low-pass. A change from one band-pass centre to another keeps the chosen output
                // mode.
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
            // BandWidth_Changed is detached while FilterBW_Reset clears and refills the list,
            // because those edits raise SelectionChanged. It is reattached after the registers are
            // computed.
            BandWidth[index].SelectionChanged -= new SelectionChangedEventHandler(BandWidth_Changed);
            // The previous centre is overwritten only after the output-mode check above has read
            // it.
            FreqCenterLastStepValue[index] = CenterFreq[index].SelectedIndex;
            // Phase calibration returns to index 0 for all four channels, and registers 76, 78, 80
            // and 82 are recomputed, whichever channel changed.
            PhaseCal_Default_Reset();
            //检测并更新数据
            LastStep(new int[8] { 4, 5, 12, 13, 27, 63, index * 6 + 34, index * 6 + 33 });
            // FilterBW_Reset must come before ISEL_QT_Select, which reads the new bandwidth
            // selection and Num_Index to find its config line. The recomputes that follow read the
            // values it loaded.
            FilterBW_Reset(index);
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Reg12_Count();
            Reg13_Count();
            Reg27_Count();
            Reg63_Count();
            Regs_40_46_52_58_Count(index * 6 + 34);
            Regs_Obuf_Count(index * 6 + 33);
            BandWidth[index].SelectionChanged += new SelectionChangedEventHandler(BandWidth_Changed);
            TipColor_Reset(new int[8] { 4, 5, 12, 13, 27, 63, index * 6 + 34, index * 6 + 33 });
        }
        //通道带宽切换
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Recomputes the same register set as a centre change, without rebuilding the list or
            // resetting phase calibration.
            ComboBox BandWidth_list = (ComboBox)sender;
            //寻址通道
            int index = Convert.ToInt32(BandWidth_list.Name.Substring(BandWidth_list.Name.Length - 1, 1));
            //检测并更新数据
            LastStep(new int[8] { 4, 5, 12, 13, 27, 63, index * 6 + 34, index * 6 + 33 });
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Reg12_Count();
            Reg13_Count();
            Reg27_Count();
            Reg63_Count();
            Regs_40_46_52_58_Count(index * 6 + 34);
            Regs_Obuf_Count(index * 6 + 33);
            TipColor_Reset(new int[8] { 4, 5, 12, 13, 27, 63, index * 6 + 34, index * 6 + 33 });
        }
        //滤波器ISEL、QT、RCTUNE选择
        private void ISEL_QT_Select(int index)
        {
            // Builds a path under the application base directory from ChipName, the filter mode
            // (index 0, 1, or anything else as the third mode) and the channel digit. It then
            // reads a tab-separated low-pass or band-pass table. The first line whose key columns
            // equal the current selection sets this channel's ISEL, OBUF_I, OBUF_ISEL, QTune and
            // RCTune and records BW_Index. If no line matches, those values keep what they held.
            // Keys are compared as parsed doubles, so a file value must parse to exactly the table
            // value.
            string ModeName = "/config/" + ChipName + "/";
            if (FilterMode[index].SelectedIndex == 0)
                ModeName += "低功耗";
            else if (FilterMode[index].SelectedIndex == 1)
                ModeName += "常规";
            else
                ModeName += "高线性";
            string[] contentTxt;
            ModeName += "/CH" + index + "/";
            if (CenterFreq[index].SelectedIndex == 0)
            {
                ModeName += "低通模式.txt";
                FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                // The list position plus Num_Index gives the index into BandWidth_Value_LPF.
                int bandIndex = BandWidth[index].SelectedIndex + Num_Index[index];
                double value = BandWidth_Value_LPF[bandIndex];
                string temp;
                while ((temp = sr.ReadLine()) != null)
                {
                    contentTxt = temp.Split('\t');
                    if (value == double.Parse(contentTxt[0]))
                    {
                        ISEL[index] = Int32.Parse(contentTxt[1]);
                        OBUF_I[index] = Int32.Parse(contentTxt[2]);
                        OBUF_ISEL[index] = Int32.Parse(contentTxt[3]);
                        QTune[index] = Int32.Parse(contentTxt[4]);
                        RCTune[index] = Int32.Parse(contentTxt[5]);
                        BW_Index[index] = bandIndex;
                        break;
                    }
                }
                fs.Close();
                fs.Dispose();
            }
            else
            {
                ModeName += "带通模式.txt";
                FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                double bandValue = BandWidth_Value_BPF[BandWidth[index].SelectedIndex + Num_Index[index]];
                double centerValue = CenterFreq_Value[CenterFreq[index].SelectedIndex];
                string temp;
                while ((temp = sr.ReadLine()) != null)
                {
                    contentTxt = temp.Split('\t');
                    // Band-pass lines are keyed by centre frequency in column 0 and bandwidth in
                    // column 1, and the five values follow in columns 2–6.
                    if (centerValue == double.Parse(contentTxt[0]) && bandValue == double.Parse(contentTxt[1]))
                    {
                        ISEL[index] = Int32.Parse(contentTxt[2]);
                        OBUF_I[index] = Int32.Parse(contentTxt[3]);
                        OBUF_ISEL[index] = Int32.Parse(contentTxt[4]);
                        QTune[index] = Int32.Parse(contentTxt[5]);
                        RCTune[index] = Int32.Parse(contentTxt[6]);
                        // BW_Index is found by searching for the bandwidth value in
                        // BandWidth_Value_BPF, rather than taken from the position sum used for
                        // the lookup.
                        BW_Index[index] = Array.IndexOf(BandWidth_Value_BPF, bandValue);
                        break;
                    }
                }
                fs.Close();
                fs.Dispose();
            }
            //RCTUNE微调
            if (RCTUNE_Offset_Allow[index].IsChecked == true)
            {
                // With fine tuning allowed, the combo sets RCTune: positions 0–6 give 15 down to
                // 9, position 7 gives 0, and positions 8 and above give position − 7. Without it,
                // the file's RCTune is shown back in the combo: values 0–7 go to position value +
                // 7, and 8–15 to 15 − value. So RCTune 3 shows at position 10 and 12 at position
                // 3.
                if (RCTUNE_Offset[index].SelectedIndex <= 6)
                    RCTune[index] = 15 - RCTUNE_Offset[index].SelectedIndex;
                else if (RCTUNE_Offset[index].SelectedIndex >= 8)
                    RCTune[index] = RCTUNE_Offset[index].SelectedIndex - 7;
                else
                    RCTune[index] = 0;
            }
            else
            {
                if (RCTune[index] <= 7)
                    RCTUNE_Offset[index].SelectedIndex = RCTune[index] + 7;
                else if (RCTune[index] >= 8)
                    RCTUNE_Offset[index].SelectedIndex = 15 - RCTune[index];
            }
        }
        //相位校准恢复默认值
        private void PhaseCal_Default_Reset()
        {
            // Channel i's phase register is i × 2 + 74, and it is recomputed right after its two
            // selections are zeroed.
            for (int i = 1; i <= 4; i++)
            {
                PhaseCal_I_RX[i].SelectedIndex = 0;
                PhaseCal_Q_RX[i].SelectedIndex = 0;
                Reg76step2_Count(i * 2 + 74);
            }
        }
        //按采样钟频率自动选择驱动能力档位
        private int SamClockDrive_Auto(double sam)
        {
            // Returns 1–15: the first threshold the clock does not exceed gives a band from 0 to
            // 14, plus one. Example: 100 exceeds 96 but not 103, giving band 8 and result 9.
            // Anything above 133 gives 15.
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
            return val + 1;
        }
        //采样钟计算
        //==>RegsList[23:24]
        private void SamClock_Count()
        {
            if (SamClock.Text != "")
            {
                try
                {
                    // Any exception in this block is caught below and reported with the
                    // decimal-point message, including exceptions from Reg23_24_Count and the
                    // offset search.
                    double sam = double.Parse(SamClock.Text);
                    // The drive is chosen automatically only when neither SamClockAuto nor
                    // SamClockMode2 is checked.
                    if (SamClockAuto.IsChecked != true)
                        if (SamClockMode2.IsChecked != true)
                            SamClockDrive.SelectedIndex = SamClockDrive_Auto(sam);

                    double tmp = Crystal_Value[Crystal[0].SelectedIndex];
                    // A clock outside 10–190 changes nothing and shows no message.
                    if ((sam >= 10) && (sam <= 190))
                    {
                        bool _DIV = false;
                        // The divider i runs from 175 down to 8, and the VCO, 2 × clock × i, must
                        // fall within 2200–3250. This first pass takes the largest divider whose
                        // ratio to the reference is whole and at most 4095. Example: clock 60 with
                        // a reference of 40 skips every i above 27. Then i = 27 gives VCO 3240 and
                        // ratio 81, written as a pure integer.
                        for (int i = 175; i >= 8; i--)
                        {
                            double VCO = sam * i * 2;
                            if ((VCO >= 2200) && (VCO <= 3250))
                            {
                                FDR[0] = VCO / tmp;
                                if ((FDR[0] <= (Math.Pow(2, 12) - 1)) && ((FDR[0] % 1) == 0))
                                {
                                    _DIV = true;
                                    SamVCO.Text = VCO.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    Reg23_24_Count(i, FDR[0]);
                                    break;
                                }
                            }
                        }
                        // The second pass runs only if no whole ratio was found. It takes the
                        // largest valid divider with a fractional ratio, which Reg23_24_Count
                        // splits into an integer part and a numerator.
                        if (_DIV == false)
                        {
                            for (int i = 175; i >= 8; i--)
                            {
                                double VCO = sam * i * 2;
                                if ((VCO >= 2200) && (VCO <= 3250))
                                {
                                    FDR[0] = VCO / tmp;
                                    if (FDR[0] <= (Math.Pow(2, 12) - 1))
                                    {
                                        _DIV = true;
                                        SamVCO.Text = VCO.ToString() + "MHz";
                                        SamOutDIV.Text = i.ToString();
                                        Reg23_24_Count(i, FDR[0]);
                                        break;
                                    }
                                }
                            }
                        }
                        // Reached only when no divider from 8 to 175 puts the VCO in range with a
                        // ratio of at most 4095.
                        if (_DIV == false)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "60";
                }
            }
        }
        //计算分母偏移，使各分频比的小数部分为整数分子
        //==>RegsList[25]
        private int DenominatorOffset_Count()
        {
            // Finds the smallest offset d, counting up from 0, for which each of FDR entries 0–4
            // has its fractional part times 4194301 − d whole to five decimals. Returns 0 if no
            // such d exists. Entries with whole ratios always pass, so if all five are whole, d =
            // 0 is returned at once.
            double[] tmp = new double[6];
            bool flag = false;
            DenominatorOffset = 0;
            while (DenominatorOffset < 4194301)
            {
                for (int i = 0; i <= 4; i++)
                {
                    tmp[i] = ((FDR[i] - FDR_int[i]) * (4194301 - DenominatorOffset)) % 1;
                    // Adding 1e-6 and rounding through "0.00000" turns near-whole remainders such
                    // as 0.9999995 into 1 and 0.0000004 into 0.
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

            // Register 25 is refreshed inside the search, so callers such as Reg23_24_Count get
            // the denominator register updated as a side effect.
            LastStep(new int[1] { 25 });
            Reg25_Count();
            TipColor_Reset(new int[1] { 25 });
            return DenominatorOffset;
        }
        //AGC开关
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            // Runs both as a Click handler and directly from AGC_Mode_Changed with AGC[i] as
            // sender, so the channel always comes from the sender's name digit. GainChanged is
            // detached while the lists are rebuilt, then reattached before ChannelGain refreshes
            // the labels.
            CheckBox AGC_list = (CheckBox)sender;
            int index = Convert.ToInt32(AGC_list.Name.Substring(AGC_list.Name.Length - 1, 1));
            RFGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            IFAGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            if (AGC[index].IsChecked == true)
            {
                Target[index].Visibility = Visibility.Visible;
                // With AGC on in mode 2, RF (20–40 dB, default 40) and IFA (0–16 dB, default 0)
                // stay manual, while other modes make both automatic. PGA is automatic whenever
                // AGC is on.
                if (AGC_Mode.SelectedIndex == 2)
                {
                    //LNA和IFA手动控制,PGA自动控制
                    RFGain[index].Items.Clear();
                    for (int j = 0; j < 6; j++)
                    {
                        RFGain[index].Items.Add((j * 4 + 20).ToString() + "dB");
                    }
                    RFGain[index].SelectedIndex = 5;
                    IFAGain[index].Items.Clear();
                    for (int j = 0; j < 5; j++)
                    {
                        IFAGain[index].Items.Add((j * 4).ToString() + "dB");
                    }
                    IFAGain[index].SelectedIndex = 0;
                }
                else
                {
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    IFAGain[index].Items.Clear();
                    IFAGain[index].Items.Add("自动调节");
                    IFAGain[index].SelectedIndex = 0;
                }
                PGAGain[index].Items.Clear();
                PGAGain[index].Items.Add("自动调节");
                PGAGain[index].SelectedIndex = 0;
            }
            else
            {
                Target[index].Visibility = Visibility.Hidden;
                RFGain[index].Items.Clear();
                for (int j = 0; j < 6; j++)
                {
                    RFGain[index].Items.Add((j * 4 + 20).ToString() + "dB");
                }
                RFGain[index].SelectedIndex = 5;
                IFAGain[index].Items.Clear();
                for (int j = 0; j < 5; j++)
                {
                    IFAGain[index].Items.Add((j * 4).ToString() + "dB");
                }
                IFAGain[index].SelectedIndex = 0;
                PGAGain[index].Items.Clear();
                // Manual PGA offers 128 steps of 0.5 dB, from 0.0 to 63.5 dB, starting at 0.0.
                for (int j = 0; j < 128; j++)
                {
                    PGAGain[index].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[index].SelectedIndex = 0;
            }
            RFGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            IFAGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            ChannelGain(index);
            //检测并更新数据
            LastStep(new int[4] { 2, index + 5, index * 6 + 33, index * 6 + 34 });
            // Channel n affects register 2, its gain register n + 5 (6–9), buffer register 6n + 33
            // and synthesizer register 6n + 34.
            Reg2_Count();
            Reg6to9_Count(index + 5);
            Regs_Obuf_Count(index * 6 + 33);
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[4] { 2, index + 5, index * 6 + 33, index * 6 + 34 });
        }
        //AGC模式切换
        private void AGC_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Each AGCMode call runs its own LastStep and TipColor_Reset for its channel. Register
            // 65 is handled separately afterwards because its per-channel targets depend on
            // AGC_Mode.
            for (int i = 1; i <= 4; i++)
            {
                AGCMode(AGC[i], e);
            }
            //检测并更新数据
            LastStep(new int[1] { 65 });
            Reg65_Count();
            TipColor_Reset(new int[1] { 65 });
        }
        //AGC目标值切换
        private void TargetChanged(object sender, SelectionChangedEventArgs e)
        {
            // A target change affects both the minimum taken across channels in register 64 and
            // the per-channel field in register 65.
            LastStep(new int[2] { 64, 65 });
            Reg64_Count();
            Reg65_Count();
            TipColor_Reset(new int[2] { 64, 65 });
        }
        //LNA、IFA、PGA、OBF增益切换
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox Gain_list = (ComboBox)sender;
            int index = Convert.ToInt32(Gain_list.Name.Substring(Gain_list.Name.Length - 1, 1));
            // Fires for the RF, IFA and PGA combos alike; each of their names ends in the channel
            // digit.
            ChannelGain(index);
            //检测并更新数据
            LastStep(new int[3] { index + 5, index * 6 + 33, index * 6 + 34 });
            Reg6to9_Count(index + 5);
            Regs_Obuf_Count(index * 6 + 33);
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[3] { index + 5, index * 6 + 33, index * 6 + 34 });
        }
        //ADC增益切换
        private void ADCGain_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox ADCGain_list = (ComboBox)sender;
            int index = Convert.ToInt32(ADCGain_list.Name.Substring(ADCGain_list.Name.Length - 1, 1));
            ChannelGain(index);
            //检测并更新数据
            LastStep(new int[1] { index + 5 });
            Reg6to9_Count(index + 5);
            TipColor_Reset(new int[1] { index + 5 });
        }
        //通道开关
        private void SwitchClick_RX(object sender, RoutedEventArgs e)
        {
            // A channel switch updates register 1 and the channel's synthesizer register, where
            // Regs_40_46_52_58_Count writes the on/off bits.
            CheckBox Switch_list = (CheckBox)sender;
            int index = Convert.ToInt32(Switch_list.Name.Substring(Switch_list.Name.Length - 1, 1));
            //检测并更新数据
            LastStep(new int[2] { 1, index * 6 + 34 });
            Reg1_Count();
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[2] { 1, index * 6 + 34 });
        }
        //通道开关对校准控件使能的影响
        private void SwitchClick_Enable_Binding(object sender, RoutedEventArgs e)
        {
            CheckBox Switch_list = (CheckBox)sender;
            int index = Convert.ToInt32(Switch_list.Name.Substring(Switch_list.Name.Length - 1, 1));
            // Calibration and RC tune controls are enabled only when the channel itself is on and
            // their own switch is checked. Turning the channel off disables all six, whatever
            // their switches say.
            if (Switch[index].IsChecked == true)
            {
                if (MixCal_Switch[index].IsChecked == true)
                {
                    MixCal[index].IsEnabled = true;
                    MixCal_I_RX[index].IsEnabled = true;
                    MixCal_Q_RX[index].IsEnabled = true;
                }
                else
                {
                    MixCal[index].IsEnabled = false;
                    MixCal_I_RX[index].IsEnabled = false;
                    MixCal_Q_RX[index].IsEnabled = false;
                }
                if (PhaseCal_Switch[index].IsChecked == true)
                {
                    PhaseCal_I_RX[index].IsEnabled = true;
                    PhaseCal_Q_RX[index].IsEnabled = true;
                }
                else
                {
                    PhaseCal_I_RX[index].IsEnabled = false;
                    PhaseCal_Q_RX[index].IsEnabled = false;
                }
                if (RCTUNE_Offset_Allow[index].IsChecked == true)
                {
                    RCTUNE_Offset[index].IsEnabled = true;
                }
                else
                {
                    RCTUNE_Offset[index].IsEnabled = false;
                }
            }
            else
            {
                MixCal[index].IsEnabled = false;
                MixCal_I_RX[index].IsEnabled = false;
                MixCal_Q_RX[index].IsEnabled = false;
                PhaseCal_I_RX[index].IsEnabled = false;
                PhaseCal_Q_RX[index].IsEnabled = false;
                RCTUNE_Offset[index].IsEnabled = false;
            }
        }
        //采样钟开关
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            LastStep(new int[3] { 2, 11, 13 });
            Reg2_Count();
            Reg11_Count();
            Reg13_Count();
            TipColor_Reset(new int[3] { 2, 11, 13 });
        }
        //参考钟切换
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            //检测并更新数据
            LastStep(new int[19] { 3, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 35, 36, 41, 42, 47, 48, 53, 54 });
            // SamClock_Count reruns because the PLL ratio FDR[0] is computed by dividing by the
            // new reference value.
            Reg3_Count();
            SamClock_Count();
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            TipColor_Reset(new int[19] { 3, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 35, 36, 41, 42, 47, 48, 53, 54 });
        }
        //参考钟分频开关
        private void Crystal_Div_Click(object sender, RoutedEventArgs e)
        {
            CheckBox Crystal_Div_list = (CheckBox)sender;
            int index = Convert.ToInt32(Crystal_Div_list.Name.Substring(Crystal_Div_list.Name.Length - 1, 1));
            //参考钟预分频（Crystal_Div_0）不参与寄存器计算
            if (index != 0)
            {
                // Digit n from 1 to 4 covers registers 2n + 13 and 2n + 14 and loop-filter
                // registers 6n + 29 and 6n + 30, so box 2 touches 17, 18, 41 and 42.
                LastStep(new int[4] { index * 2 + 13, index * 2 + 14, index * 6 + 29, index * 6 + 30 });
                Regs15to22_Count(index * 2 + 13);
                TipColor_Reset(new int[4] { index * 2 + 13, index * 2 + 14, index * 6 + 29, index * 6 + 30 });
            }
        }
        //PLL分频比分母调节开关
        private void Freq_Offset_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking zeroes the offset before anything is recomputed. SamClock_Count reruns
            // Reg23_24_Count, which repeats the search when Offset is checked. Reg25_Count runs
            // last, so register 25 holds the denominator for the offset those calls leave.
            if (Offset.IsChecked == false)
            {
                DenominatorOffset = 0;
            }
            //检测并更新数据
            LastStep(new int[19] { 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 35, 36, 41, 42, 47, 48, 53, 54 });
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            SamClock_Count();
            Reg25_Count();
            TipColor_Reset(new int[19] { 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 35, 36, 41, 42, 47, 48, 53, 54 });
        }
        //本振输入框全选
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox LO_list = (TextBox)sender;
            int index = Convert.ToInt32(LO_list.Name.Substring(LO_list.Name.Length - 1, 1));
            LO[index].SelectAll();
        }
        //本振频率输入
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox LO_list = (TextBox)sender;
            int index = Convert.ToInt32(LO_list.Name.Substring(LO_list.Name.Length - 1, 1));
            // Only LO values from 1100 to 1650 update registers 2n + 13, 2n + 14, 6n + 29 and 6n +
            // 30. Values above 1650, or from 1000 up to 1100, turn red. Values under 1000 stay
            // white without updating. So typing 1500 digit by digit leaves "1", "15" and "150"
            // white and updates only at "1500".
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
                        //检测并更新数据
                        LastStep(new int[4] { index * 2 + 13, index * 2 + 14, index * 6 + 29, index * 6 + 30 });
                        Regs15to22_Count(index * 2 + 13);
                        TipColor_Reset(new int[4] { index * 2 + 13, index * 2 + 14, index * 6 + 29, index * 6 + 30 });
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
                    // Any parse failure, whatever its cause, restores the channel's DefaultLO
                    // value.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index].ToString();
                }
            }
        }
        //本振IQ交换
        private void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox LO_Mode_list = (ComboBox)sender;
            int index = Convert.ToInt32(LO_Mode_list.Name.Substring(LO_Mode_list.Name.Length - 1, 1));
            if (LO_Mode[index].SelectedIndex == 0)
            {
                CH_Label_PW_I_RX[index].Content = "I路";
                CH_Label_PW_Q_RX[index].Content = "Q路";
                CH_Label_PH_I_RX[index].Content = "I路";
                CH_Label_PH_Q_RX[index].Content = "Q路";
            }
            else
            {
                CH_Label_PW_I_RX[index].Content = "Q路";
                CH_Label_PW_Q_RX[index].Content = "I路";
                CH_Label_PH_I_RX[index].Content = "Q路";
                CH_Label_PH_Q_RX[index].Content = "I路";
            }
            //检测并更新数据
            LastStep(new int[1] { index * 6 + 34 });
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[1] { index * 6 + 34 });
        }
        //采样钟输入框全选
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        //采样钟频率输入
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            // One clock edit can change registers 23, 24 and 25, since SamClock_Count may rerun
            // the offset search, which refreshes register 25.
            LastStep(new int[4] { 2, 23, 24, 25 });
            SamClock_Count();
            Reg2_Count();
            TipColor_Reset(new int[4] { 2, 23, 24, 25 });
        }
        //采样钟驱动能力切换
        private void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[1] { 2 });
            Reg2_Count();
            TipColor_Reset(new int[1] { 2 });
        }
        //采样钟输出模式切换
        private void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            RadioButton SamClockMode_list = (RadioButton)sender;
            int index = Convert.ToInt32(SamClockMode_list.Name.Substring(SamClockMode_list.Name.Length - 1, 1));
            // Mode 2 fixes the drive at index 1. Other modes recompute it from the clock text
            // through SamClockDrive_Auto, and unparsable text leaves it unchanged.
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
                        SamClockDrive.SelectedIndex = SamClockDrive_Auto(double.Parse(SamClock.Text));
                    }
                    catch
                    { }
                }
            }
            //检测并更新数据
            LastStep(new int[3] { 2, 11, 13 });
            Reg2_Count();
            Reg11_Count();
            Reg13_Count();
            TipColor_Reset(new int[3] { 2, 11, 13 });
        }
        //滤波器模式切换
        private void FilterMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox FilterMode_list = (ComboBox)sender;
            int index = Convert.ToInt32(FilterMode_list.Name.Substring(FilterMode_list.Name.Length - 1, 1));
            // FilterSetVal is one array shared by all channels, and modes 1 and 2 write the same
            // values. So changing any channel's mode rewrites the TCA and buffer registers of all
            // four channels (38/39 through 56/57). Only the changed channel's config values and
            // synthesizer register are reloaded.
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
            //检测并更新数据
            LastStep(new int[15] { 4, 5, 12, 13, 27, 38, 39, 44, 45, 50, 51, 56, 57, 63, index * 6 + 34 });
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Reg12_Count();
            Reg13_Count();
            Reg27_Count();
            Reg63_Count();
            for (int i = 1; i <= 4; i++)
            {
                Regs_TCA_Count(i * 6 + 32);
                Regs_Obuf_Count(i * 6 + 33);
            }
            Regs_40_46_52_58_Count(index * 6 + 34);
            TipColor_Reset(new int[15] { 4, 5, 12, 13, 27, 38, 39, 44, 45, 50, 51, 56, 57, 63, index * 6 + 34 });
        }
        //滤波器微调许可
        private void RCTUNE_Offset_Allow_Click(object sender, RoutedEventArgs e)
        {
            CheckBox RCTUNE_Offset_Allow_list = (CheckBox)sender;
            int index = Convert.ToInt32(RCTUNE_Offset_Allow_list.Name.Substring(RCTUNE_Offset_Allow_list.Name.Length - 1, 1));
            // ISEL_QT_Select then reloads RCTune, from the combo when allowed, or from the config
            // file (also moving the combo) when not, and register 27 takes the result.
            if (RCTUNE_Offset_Allow[index].IsChecked == true)
            {
                RCTUNE_Offset[index].IsEnabled = true;
            }
            else
            {
                RCTUNE_Offset[index].IsEnabled = false;
            }
            //检测并更新数据
            LastStep(new int[1] { 27 });
            ISEL_QT_Select(index);
            Reg27_Count();
            TipColor_Reset(new int[1] { 27 });
        }
        //滤波器微调值切换
        private void RCTUNE_Offset_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox RCTUNE_Offset_list = (ComboBox)sender;
            int index = Convert.ToInt32(RCTUNE_Offset_list.Name.Substring(RCTUNE_Offset_list.Name.Length - 1, 1));
            //检测并更新数据
            LastStep(new int[1] { 27 });
            ISEL_QT_Select(index);
            Reg27_Count();
            TipColor_Reset(new int[1] { 27 });
        }
        //幅度校准开关
        private void MixSwitch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox MixCal_Switch_list = (CheckBox)sender;
            int index = Convert.ToInt32(MixCal_Switch_list.Name.Substring(MixCal_Switch_list.Name.Length - 1, 1));
            // The switch state is also written to bit 23 of the channel's register 2n + 73, so
            // that register is recomputed here.
            if (MixCal_Switch[index].IsChecked == true)
            {
                MixCal[index].IsEnabled = true;
                MixCal_I_RX[index].IsEnabled = true;
                MixCal_Q_RX[index].IsEnabled = true;
            }
            else
            {
                MixCal[index].IsEnabled = false;
                MixCal_I_RX[index].IsEnabled = false;
                MixCal_Q_RX[index].IsEnabled = false;
            }
            //检测并更新数据
            LastStep(new int[1] { index * 2 + 73 });
            Reg75step2_Count(index * 2 + 73);
            TipColor_Reset(new int[1] { index * 2 + 73 });
        }
        //相位校准开关
        private void PhaseCalSwitch_Click(object sender, RoutedEventArgs e)
        {
            CheckBox PhaseCal_Switch_list = (CheckBox)sender;
            int index = Convert.ToInt32(PhaseCal_Switch_list.Name.Substring(PhaseCal_Switch_list.Name.Length - 1, 1));
            // Only enablement changes here; the phase register is recomputed when a phase value
            // itself changes.
            if (PhaseCal_Switch[index].IsChecked == true)
            {
                PhaseCal_I_RX[index].IsEnabled = true;
                PhaseCal_Q_RX[index].IsEnabled = true;
            }
            else
            {
                PhaseCal_I_RX[index].IsEnabled = false;
                PhaseCal_Q_RX[index].IsEnabled = false;
            }
        }
        //幅度校准模式切换
        private void MixCal_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox MixCal_list = (ComboBox)sender;
            int index = Convert.ToInt32(MixCal_list.Name.Substring(MixCal_list.Name.Length - 1, 1));
            //检测并更新数据
            LastStep(new int[1] { index * 2 + 73 });
            Reg75step2_Count(index * 2 + 73);
            TipColor_Reset(new int[1] { index * 2 + 73 });
        }
        //幅度、相位校准值切换
        private void MixPhaseCal_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox MixPhaseCal_list = (ComboBox)sender;
            int index = Convert.ToInt32(MixPhaseCal_list.Name.Substring(MixPhaseCal_list.Name.Length - 1, 1));
            //检测并更新数据
            LastStep(new int[2] { index * 2 + 73, index * 2 + 74 });
            Reg75step2_Count(index * 2 + 73);
            Reg76step2_Count(index * 2 + 74);
            TipColor_Reset(new int[2] { index * 2 + 73, index * 2 + 74 });
        }
        //直流抑制模式切换
        private void DCC_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            // DCC_Mode feeds the bypass and mixer fields of all four buffer registers and the four
            // fields of register 60.
            LastStep(new int[5] { 39, 45, 51, 57, 60 });
            Regs_Obuf_Count(39);
            Regs_Obuf_Count(45);
            Regs_Obuf_Count(51);
            Regs_Obuf_Count(57);
            Reg60_Count();
            TipColor_Reset(new int[5] { 39, 45, 51, 57, 60 });
        }
        //SPI模式切换
        private void SPI_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[1] { 1 });
            Reg1_Count();
            TipColor_Reset(new int[1] { 1 });
        }
        //本振共享
        private void LOSHARE_Click(object sender, RoutedEventArgs e)
        {
            LastStep(new int[1] { 1 });
            Reg1_Count();
            TipColor_Reset(new int[1] { 1 });
        }
        //DVDD_IO电压切换
        private void DVDD_IO_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[1] { 1 });
            Reg1_Count();
            TipColor_Reset(new int[1] { 1 });
        }
        //初始化窗口确认后同步DVDD_IO选择
        private void initEventTrig(object sender, RoutedEventArgs e)
        {
            // Setting SelectedIndex raises SelectionChanged on DVDD_IO_SEL when the stored index
            // differs from the current one.
            DVDD_IO_SEL.SelectedIndex = DVDD_IO_index;
        }
        //ADC驱动电流切换
        private void ADC_Driver_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[1] { 2 });
            Reg2_Count();
            TipColor_Reset(new int[1] { 2 });
        }
        //ADC输出码型、时钟沿切换
        private void ADC_Fuction_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[1] { 2 });
            Reg2_Count();
            TipColor_Reset(new int[1] { 2 });
        }
    }
}
