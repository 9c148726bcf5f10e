using System;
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
            RegBin = MainWindow.HexToBin(RegStrCode, 4 * RegBytes);
            temp = DIV;
            RegBin = NewRegCode(14, 8, temp, RegBin);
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
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }
            int FDRTrue = (int)(((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset)) + 0.5);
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
            if (Crystal_Value[Crystal[0].SelectedIndex] < 25)
            {
                int num;
                int div_index = 0;
                string[] RegCode = new string[4] { "F00600", "F00600", "F00600", "F00600" };
                string[] RegCode1 = new string[4] { "31FFF0", "31FFF0", "31FFF0", "31FFF0" };
                string DecoyCode = "F00000";
                string[,] RegCode1_nodec = new string[4, 4] { { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" }, { "F1FF90", "F1FF90", "F4FF90", "F5FF90" } };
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
            RegBin = NewRegCode(22, 1, temp, RegBin);
            RegBin = NewRegCode(23, 1, 1 - temp, RegBin);
            //Bypass
            if (DCC_Mode.SelectedIndex == 0)
            {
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
            BandWidth[index].SelectionChanged -= new SelectionChangedEventHandler(BandWidth_Changed);
            FreqCenterLastStepValue[index] = CenterFreq[index].SelectedIndex;
            PhaseCal_Default_Reset();
            //检测并更新数据
            LastStep(new int[6] { 4, 5, 27, 63, index * 6 + 34, index * 6 + 33 });
            FilterBW_Reset(index);
            ISEL_QT_Select(index);
            Reg4_Count();
            Reg5_Count();
            Reg27_Count();
            Reg63_Count();
            Regs_40_46_52_58_Count(index * 6 + 34);
            Regs_Obuf_Count(index * 6 + 33);
            BandWidth[index].SelectionChanged += new SelectionChangedEventHandler(BandWidth_Changed);
            TipColor_Reset(new int[6] { 4, 5, 27, 63, index * 6 + 34, index * 6 + 33 });
        }
        //通道带宽切换
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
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
    }
}
