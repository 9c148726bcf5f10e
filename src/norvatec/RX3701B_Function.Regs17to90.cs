/*
 * Recomputes register texts in the 17 to 90 range from the window's controls. Most methods follow
 * one pattern: read the register's current hex text from RegsList, turn it into a bit array with
 * MainWindow.HexToBin, overwrite chosen fields with NewRegCode, write it back through RegCount,
 * and paint that register's BackGround entry GreenYellow if the text changed. The synthesizer
 * methods turn an LO frequency and a crystal value into an integer part and a 22-bit numerator,
 * keeping intermediate results in the shared FDR, FDR_int and constant_val arrays. They then pass
 * integer-or-fractional mode and the chosen divider to the loop-filter methods, which overwrite
 * the next registers with fixed hex strings. The static DenominatorOffset is written by each
 * numerator calculation and read by Reg31_Count, so call order decides which offset Reg31 gets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// Interaction logic for RX3701B_Function.xaml
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Static, so every instance of this window shares one value. Each numerator calculation
        /// overwrites it: DenominatorOffset_Count() when Offset is checked, 0 otherwise.
        /// Reg31_Count writes 4194301 minus it as the denominator. That matches the 2^22 - 3 -
        /// DenominatorOffset scale used for the numerators only if no other calculation changed it
        /// in between.
        /// </summary>
        private static int DenominatorOffset;

        /// <summary>
        /// Sets two 3-bit fields of Reg17 from the first two center-frequency selectors. Index 0
        /// writes 3; any other index, including -1 for no selection, writes 2. CenterFreq1 drives
        /// the field at position 15 and CenterFreq2 the field at position 4. All other bits keep
        /// the values read from the current text.
        /// </summary>
        private void Reg17_Count()      //RX_CF_Hz_RC
        {
            const int SerialNum = 17;

            int[] RegValueBin = new int[4 * RegBytes];

            // The old text is kept so the final comparison can tell whether anything changed; it
            // is also the source of every bit this method does not touch.
            string RegValue  = RegsList[SerialNum].Text;           //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            //********************更改寄存器对应位置的值，和cs_45使用相同设置值
            if (CenterFreq1.SelectedIndex == 0)
            {
                RegValueBin = NewRegCode(15, 3, 3, RegValueBin);
            }
            else
            {
                RegValueBin = NewRegCode(15, 3, 2, RegValueBin);
            }

            if (CenterFreq2.SelectedIndex == 0)
            {
                RegValueBin = NewRegCode(4, 3, 3, RegValueBin);
            }
            else
            {
                RegValueBin = NewRegCode(4, 3, 2, RegValueBin);
            }
            //********************************************************************

            RegsList[SerialNum].Text = RegCount(RegValueBin);           //将二进制转换成对应的十六进制

            // These methods only ever set the highlight; none of them sets the background back, so
            // a register stays green even if a later run restores its earlier text.
            if (RegValue != RegsList[SerialNum].Text)                           //当输入的值与原来不一致，背景就会显示绿色
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        //********polling_basic_function.cs脚本中支持的射频频率是800-1000MHz
        private void Reg18_Count()      //TX_CF_Hz_RC
        {
            const int SerialNum = 18;

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;           //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);
            
            //********************更改寄存器对应位置的值，和RF_Center_Freq_Hz_RC_48M使用相同设置值
            if (CenterFreq3.SelectedIndex == 0)
            {
                RegValueBin = NewRegCode(15, 3, 3, RegValueBin);
            }
            else
            {
                RegValueBin = NewRegCode(15, 3, 2, RegValueBin);
            }

            if (CenterFreq4.SelectedIndex == 0)
            {
                RegValueBin = NewRegCode(4, 3, 3, RegValueBin);
            }
            else
            {
                RegValueBin = NewRegCode(4, 3, 2, RegValueBin);
            }
            //********************************************************************

            RegsList[SerialNum].Text = RegCount(RegValueBin);           //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)                           //当输入的值与原来不一致，背景就会显示绿色
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Computes the integer register (SerialNum) and the fractional register (SerialNum + 1)
        /// for one RX channel. SerialNum is expected to be 19, 21, 23 or 25, giving channel i =
        /// (SerialNum - 17) / 2 = 1..4 by integer division; for example 23 gives 3. After both
        /// registers are written, it calls Regs_RX_loop_filter for register i * 6 + 39 (45, 51, 57
        /// or 63).
        /// </summary>
        private void Regs19to26_Count(int SerialNum)       //RX_Integer   //RX_Fractional
        {
            int[] RegValueBin = new int[4 * RegBytes];   //24

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            //************ 整数寄存器
            int i = (SerialNum - 17) / 2;     //i={1,2,3,4}
            // An empty LO box returns before the constant, either register or the loop filter
            // changes. Text that is not a number reaches double.Parse below and throws a
            // FormatException.
            if (LO[i].Text == "") return;
            int FractNum, IntNum;
            int[] FractNumbers = {1,2,4,5};    //4个分数设置尝试
            // Resetting first means an unchecked divider box, or a failed search, always ends with
            // divider 1 rather than a value left over from an earlier call.
            constant_val[i] = 1;    //10.19再次赋常值为1

            // With the divider box checked, candidates 1, 2, 4 and 5 are tried in that order. The
            // first one that makes LO × (2 or 1) × candidate ÷ crystal value an exact whole number
            // is kept. Example: LO 1250 with a crystal value of 40 gives 62.5 for candidate 1 and
            // 125 for candidate 2, so constant_val[i] becomes 2.
            if (Crystal_Div[i].IsChecked == true)
            {
                for (int j=0;j<4;j++)
                {
                    // Channel 4 uses the same doubling rule here as in the final calculation
                    // below: doubled only for an LO from 1100 to 1300. The candidate tested is
                    // therefore the ratio that will actually be programmed.
                    if (i == 4)
                    {
                        if ((double.Parse(LO[i].Text) >= 1100) && (double.Parse(LO[i].Text) <= 1300))        //FCH投片要求
                        {
                            FDR[i] = double.Parse(LO[i].Text) * 2 * FractNumbers[j] / Crystal_Value[Crystal[i].SelectedIndex];        //CF1 需要乘以2
                        }
                        else
                        {
                            FDR[i] = double.Parse(LO[i].Text) * FractNumbers[j] / Crystal_Value[Crystal[i].SelectedIndex];            //CF2 i不需要乘以2
                        }
                    }
                    else
                    {
                        FDR[i] = double.Parse(LO[i].Text) * 2 * FractNumbers[j] / Crystal_Value[Crystal[i].SelectedIndex];            //CF1 需要乘以2
                    }
                    
                    // This is an exact floating-point comparison. A product that lands a tiny
                    // fraction away from a whole number counts as non-integer, and the next
                    // candidate is tried.
                    if(FDR[i]== (int)FDR[i]) 
                    {
                        constant_val[i] = FractNumbers[j];
                        break;//退出for (int j=0;j<4;j++)
                    }
                    else
                    {
                        // Each failed pass resets the constant to 1, so if all four candidates
                        // fail the divider stays 1.
                        constant_val[i]= 1;
                    }
                    
                 }
                
            }
            else
            {
                constant_val[i] = 1;
            }

            // Recomputes FDR with the chosen divider. For channel 4 the LO range also sets or
            // clears bit 13; for channels 1 to 3, bit 13 keeps its previous value.
            if (i == 4)//CF1参数计算
            {
                if ((double.Parse(LO[i].Text) >= 1100) && (double.Parse(LO[i].Text) <= 1300))        //FCH投片要求
                {
                    RegValueBin = NewRegCode(13, 1, 1, RegValueBin);        //RX_VCO_BYPASS = '1'
                    FDR[i] = double.Parse(LO[i].Text) * 2 * constant_val[i] / Crystal_Value[Crystal[i].SelectedIndex];        //CF1 需要乘以2
                }
                else
                {
                    RegValueBin = NewRegCode(13, 1, 0, RegValueBin);    //RX_VCO_BYPASS = '0'
                    FDR[i] = double.Parse(LO[i].Text) * constant_val[i] / Crystal_Value[Crystal[i].SelectedIndex];               //CF2 不需要乘以2
                }
            }
            else
            {
                FDR[i] = double.Parse(LO[i].Text) * 2 * constant_val[i] / Crystal_Value[Crystal[i].SelectedIndex];         //5个环路滤波器  需要乘以2
            }
            // The 1E-13 nudge stops a ratio that should be whole from truncating one too low. For
            // example, 95.99999999999999 becomes 96, not 95.
            FDR_int[i] = (int)((FDR[i] + 1E-13));//cs_45脚本中的 int[] FDR_int = new int[4];
           
            // This overwrites the shared offset that Reg31_Count later subtracts from 4194301.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }

            // The fractional part of FDR is scaled by 2^22 - 3 - DenominatorOffset and rounded to
            // nearest by adding 0.5 before truncation. Since 2^22 - 3 = 4194301, the scale equals
            // the denominator Reg31_Count writes. Example: FDR 93.5 with offset 0 gives 0.5 ×
            // 4194301 + 0.5 = 2097151.
            int Numerator = (int)((FDR[i] - FDR_int[i]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

            // Encodes the divider into a 2-bit code: 1, 2 and 4 become 0, 1 and 2; 5, or any other
            // value, becomes 3.
            switch (constant_val[i])
            {
                case 1: FractNum = 0; break;
                case 2: FractNum = 1; break;
                case 4: FractNum = 2; break;
                default: FractNum = 3;break;
            }

            RegValueBin = NewRegCode(22, 2, FractNum, RegValueBin);//分频常值编码
            IntNum = FDR_int[i];
            // The whole part of FDR goes into the 12-bit field at position 0, after the divider
            // code has gone into the 2-bit field at 22.
            RegValueBin = NewRegCode(0, 12, IntNum, RegValueBin);

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }     
            //************
            
            //*******小数寄存器
            RegValue = RegsList[SerialNum + 1].Text;            //获取原来的寄存器值
            // The fractional register is read again from its own text, so its unrelated bits
            // survive.
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // A zero numerator means the LO is an exact multiple of the reference. That sets bit
            // 23, switches the channel's tooltip to the integer-mode text, and later passes nodec
            // = true to the loop filter.
            if (Numerator == 0)
            {
                RegValueBin = NewRegCode(23, 1, 1, RegValueBin);
                // Each tooltip gives the LO range for its channel plus the current mode; the
                // default branch is not reached for i = 1 to 4.
                switch (i)
                {
                    case 1: LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 2: LO[i].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为整数模式"; break;
                    case 3: LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                    case 4: LO[i].ToolTip = "支持本振范围1.1GHz~1.3GHz,2.2GHz~2.6GHz\n当前为整数模式"; break;
                    default: break;
                }
            }
            else
            {
                RegValueBin = NewRegCode(23, 1, 0, RegValueBin);
                switch (i)
                {
                    case 1: LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 2: LO[i].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为小数模式"; break;
                    case 3: LO[i].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                    case 4: LO[i].ToolTip = "支持本振范围1.1GHz~1.3GHz,2.2GHz~2.6GHz\n当前为小数模式"; break;
                    default: break;
                }
            }

            // The rounded numerator fills the 22-bit field at position 0 of the fractional
            // register.
            RegValueBin = NewRegCode(0, 22, Numerator, RegValueBin);

            RegsList[SerialNum+1].Text = RegCount(RegValueBin);
            if (RegValue != RegsList[SerialNum+1].Text)
            {
                BackGround[SerialNum+1].Background = Brushes.GreenYellow;
            }
            //******************
            Regs_RX_loop_filter(i * 6 + 39, Numerator == 0, constant_val[i]);        //解决Crystal[i]的出界问题   //10.19再次加入常值

        }

        /// <summary>
        /// TX version of the integer/fractional pair for Reg27 and Reg28. It always uses LO[0],
        /// Crystal[0] and Crystal_Div[0] and always doubles the LO. Results go in slot 5 of FDR,
        /// FDR_int and constant_val, apart from the RX slots 1 to 4 and the FDR_int[0] that
        /// Reg29_30_Count overwrites. It finishes by calling Regs_TX_loop_filter.
        /// </summary>
        private void Reg27_28_Count()        //TX_Integer   //TX_Fractional
        {
            int SerialNum = 27;

            int[] RegValueBin = new int[4 * RegBytes]; 

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值//Reg27

            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);


                //************ 整数寄存器
                int FractNum, IntNum, i = 0;
                // An empty LO[0] returns before anything is written; text that is not a number
                // makes double.Parse throw.
                if (LO[i].Text == "") return;
                int[] FractNumbers = { 1, 2, 4, 5 };    //4个分数设置尝试
                constant_val[5] = 1;    //10.19再次赋常值为1

                if (Crystal_Div[i].IsChecked == true)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // Same candidate search as the RX channels, always with the factor 2.
                        // Example: LO 1500 with a crystal value of 24 gives 1500 × 2 ÷ 24 = 125 on
                        // the first try, so the divider stays 1.
                        FDR[5] = double.Parse(LO[i].Text) * 2 * FractNumbers[j] / Crystal_Value[Crystal[i].SelectedIndex];//cs_45脚本中的 double[] FDR = new double[4];
                        if (FDR[5] == (int)FDR[5])
                        {
                            constant_val[5] = FractNumbers[j];
                            break;//退出for (int j=0;j<4;j++)
                        }
                        else
                        {
                            constant_val[5] = 1;
                        }

                    }
                }
                else
                {
                    constant_val[5] = 1;
                }

            FDR[5] = double.Parse(LO[i].Text) * 2* constant_val[5] / Crystal_Value[Crystal[i].SelectedIndex];
            // Same 1E-13 nudge as the RX channels, so a nearly whole ratio truncates to the
            // intended integer.
            FDR_int[5] = (int)((FDR[5] + 1E-13));//cs_45脚本中的 int[] FDR_int = new int[4];

                if (Offset.IsChecked == true)
                {
                    DenominatorOffset = DenominatorOffset_Count();
                }
                else
                {
                    DenominatorOffset = 0;
                }

                // Same rounding and scale as the RX numerator, so it too matches the value
                // Reg31_Count writes while DenominatorOffset is unchanged.
                int Numerator = (int)((FDR[5] - FDR_int[5]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

                // Same divider encoding as the RX channels: 1, 2, 4 become 0, 1, 2, and anything
                // else becomes 3.
                switch (constant_val[5])
                {
                    case 1: FractNum = 0; break;
                    case 2: FractNum = 1; break;
                    case 4: FractNum = 2; break;
                    default: FractNum = 3;break;
                }

                RegValueBin = NewRegCode(22, 2, FractNum, RegValueBin);
                IntNum = FDR_int[5];
                RegValueBin = NewRegCode(0, 12, IntNum, RegValueBin);
            
            

            RegsList[SerialNum].Text = RegCount(RegValueBin);
            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
            //************

            //*******小数寄存器
            RegValue = RegsList[SerialNum + 1].Text;            //获取原来的寄存器值//Reg28

            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // A zero numerator marks integer mode: bit 23 of Reg28 is set and the LO[0] tooltip
            // reports integer mode. Otherwise the bit is cleared and the tooltip reports
            // fractional mode.
            if (Numerator == 0)
            {
                RegValueBin = NewRegCode(23, 1, 1, RegValueBin);
                LO[i].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为整数模式";
            }
            else
            {
                RegValueBin = NewRegCode(23, 1, 0, RegValueBin);
                LO[i].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为小数模式";
            }
            RegValueBin = NewRegCode(0, 22, Numerator, RegValueBin);

            RegsList[SerialNum+1].Text = RegCount(RegValueBin);
            if (RegValue != RegsList[SerialNum+1].Text)
            {
                BackGround[SerialNum+1].Background = Brushes.GreenYellow;
            }
            //******************

            Regs_TX_loop_filter(Numerator == 0, constant_val[5]);        //解决Crystal[i]的出界问题//10.19再次加入常值
        }

        //2021.8.21 寄存器重新设计 目前只设置了两个通道
        private void Reg29_30_Count(int DIV,double FDR)  //RX1_Integer,RX1_Fractional
        {
            int SerialNum = 29;

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值  Reg29
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            int i = DIV;//传递过来的整数分频器new DSM
            RegValueBin = NewRegCode(12, 8, i, RegValueBin);
            FDR_int[0] = (int)((FDR + 1E-13));
            i = FDR_int[0];
            RegValueBin = NewRegCode(0, 12, i, RegValueBin);//只有高速时钟 24/48Mhz 才存在

            RegsList[SerialNum].Text = RegCount(RegValueBin);       //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
            //******************************

            SerialNum = 30;//Reg30

            RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // This call also overwrites the shared DenominatorOffset, so a later Reg31_Count uses
            // whatever this method set.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }

            // Example: FDR 40.25 with offset 0 gives 0.25 × 4194301 + 0.5 = 1048575.75, which
            // truncates to 1048575.
            int Numerator = (int)((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

            if (Numerator == 0)
            {
                RegValueBin = NewRegCode(23, 0, 1, RegValueBin);
            }
            else
            {
                RegValueBin = NewRegCode(23, 0, 0, RegValueBin);
            }

            RegValueBin = NewRegCode(0, 22, Numerator, RegValueBin);

            RegsList[SerialNum].Text = RegCount(RegValueBin);       //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }


        }

        /// <summary>
        /// Writes 4194301 - DenominatorOffset into the 22-bit field at 0. The value comes from
        /// whichever numerator calculation last set the static offset, so this must run after the
        /// calculation it is meant to match.
        /// </summary>
        private void Reg31_Count()  //RX_Denominator
        {
            int SerialNum = 31; //Reg31

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            RegValueBin = NewRegCode(0, 22, 4194301 - DenominatorOffset, RegValueBin);

            RegsList[SerialNum].Text = RegCount(RegValueBin);       //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Clears the 3-bit field at position 18 every time, whatever the controls say; all other
        /// bits of Reg32 are kept.
        /// </summary>
        private void Reg32_Count()
        {
            int SerialNum = 32;     //Reg32

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            RegValueBin = NewRegCode(18, 3, 0, RegValueBin);

            RegsList[SerialNum].Text = RegCount(RegValueBin);           //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        private void Reg33_Count()  //SEL_I_Charge_5P
        {
            int SerialNum = 33;     //Reg33

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);
            int a;

            // Bit 22 of Reg33 follows the AuxDAC_SW box: 1 when checked, 0 when unchecked or
            // indeterminate.
            if (AuxDAC_SW.IsChecked == true)
            {
                a = 1;
            }
            else
            {
                a = 0;
            }
            RegValueBin = NewRegCode(22, 1, a, RegValueBin);

            // Converts the voltage text to a code by subtracting 0.548393, dividing by 0.003616
            // and rounding to nearest. Example: "1.0" gives 0.451607 ÷ 0.003616 ≈ 124.89, plus
            // 0.5, truncated to 125. Text that is not a number makes double.Parse throw.
            a = (int)((double.Parse(AuxDAC_Vol.Text) - 0.548393) / 0.003616 + 0.5);

            RegValueBin = NewRegCode(7, 9, a, RegValueBin);

            RegsList[SerialNum].Text = RegCount(RegValueBin);           //将二进制转换成对应的十六进制

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        private void Reg35_Count()  //DIV2_Pre_Select_1P ,DIV2_Pre_Select_5P
        {
            int SerialNum = 35;     //Reg35

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            int a = 0;
            // Maps the main crystal selection to a 3-bit code. Indices 1 and 2 share code 1,
            // indices 7 and 8 share 6, and indices 9 and 10 share 7. Index 0, any unlisted index,
            // or -1 for no selection gives 0.
            switch (Crystal[0].SelectedIndex)       //主振荡器的控件序号为[0]
            {
                case 0: a = 0; break;  //24M Divide 1
                case 1: a = 1; break;  //25MHz 需要添加 DIV2_Pre_Select_1P=1/2DIV
                case 2: a = 1; break;  //26M Divide 2
                case 3: a = 2; break;  //40M Divide 4
                case 4: a = 3; break;  //48M Divide 5
                case 5: a = 4; break;  //64M Divide 8 
                case 6: a = 5; break;  //78.0M Divide 10
                case 7: a = 6; break;  //98.3M Divide 12 
                case 8: a = 6; break;
                case 9: a = 7; break;  //100M/2 Divide 16
                case 10: a = 7; break;//膨胀模式下 100M/2 Divide 16
                default: a = 0; break;
            }

            RegValueBin = NewRegCode(8, 3, a, RegValueBin);         

            RegsList[SerialNum].Text = RegCount(RegValueBin);          

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        private void Reg36_Count()
        {
            int SerialNum = 36;     //Reg36

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);
            

            // Packs RCTune[1..4] into 4-bit fields at positions 16, 12, 8 and 4 (20 - 4i). Channel
            // 1 lands highest and channel 4 lowest.
            for (int i = 1; i <= 4; i++)
            {
                RegValueBin = NewRegCode(20 - i * 4, 4, RCTune[i], RegValueBin); //用正确的码替换RC_TUNE
            }

            RegsList[SerialNum].Text = RegCount(RegValueBin);       
            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        //10.18 根据晶振增加环路滤波器设置
        //nodec为true则是整数模式
        private void Regs_RX_loop_filter(int SerialNum, bool nodec, int div)        //Reg45,51,57,63   &div分频系数
        {

            int i = (SerialNum - 39) / 6;  //1 2 3 4 Y102至Y105

            // The table set depends on the main crystal's Crystal_Value (below 25 or not), not on
            // channel i's own crystal selection.
            if (Crystal_Value[Crystal[0].SelectedIndex] < 25)
            {
                int DIVx = 0;//根据传递过来的分频系数，选择下面具体设置的环路滤波器版本二进制

                String[] RegValueStr1 = { "FC01C0", "FC0100", "FC01C0", "FC0180" };
                String[] RegValueStr2 = { "13FFF4", "11FFF4", "13FFF4", "11FFF4" };
                String RegValueStr3 = "FC0000";
                String[,] RegValueStr4 = { { "71FF94", "B1FF94", "F2F794", "F3F794" },
                                       { "F1FF94", "F1F794", "F1F794", "F1F794" },
                                       { "71FF94", "B1FF94", "F2FF94", "F3F794" },
                                       { "F1FF94", "F1F794", "F1F794", "F1F794" }
                };

                if (nodec)
                {
                    RegsList[SerialNum].Text = RegValueStr3;
                    // Dividers 1, 2, 4 and 5 select columns 0 to 3. Any other value leaves DIVx at
                    // 0, which is the same column as divider 1.
                    switch (div)        //传递过来的分频系数
                    {
                        case 1: DIVx = 0; break;
                        case 2: DIVx = 1; break;
                        case 4: DIVx = 2; break;
                        case 5: DIVx = 3; break;
                    }

                    RegsList[SerialNum + 1].Text = RegValueStr4[i - 1, DIVx];       //Reg46 52 58 64
                }
                else
                {
                    RegsList[SerialNum].Text = RegValueStr1[i - 1];     //Reg45 51 57 63
                    RegsList[SerialNum + 1].Text = RegValueStr2[i - 1]; //Reg46 52 58 64
                }
            }
            else
            {
                // Same structure as the branch above, but with the table set used when the main
                // crystal value is 25 or more.
                int DIVx = 0;//根据传递过来的分频系数，选择下面具体设置的环路滤波器版本二进制

                String[] RegValueStr1 = { "FC01C0", "FC0100", "FC01C0", "FC0240" };
                String[] RegValueStr2 = { "3177F4", "31FFF4", "13FFF4", "11FFF4" };
                String RegValueStr3 = "FC0000";
                String[,] RegValueStr4 = { { "31FF94", "51FF94", "B2FF94", "B3FF94" },
                                       { "71FF94", "71FF94", "71FF94", "71FF94" },
                                       { "31FF94", "51FF94", "B2FF94", "B3FF94" },
                                       { "51FF94", "51F794", "51F794", "51FF94" }
                };

                if (nodec)
                {
                    RegsList[SerialNum].Text = RegValueStr3;
                    switch (div)        //传递过来的分频系数
                    {
                        case 1: DIVx = 0; break;
                        case 2: DIVx = 1; break;
                        case 4: DIVx = 2; break;
                        case 5: DIVx = 3; break;
                    }

                    RegsList[SerialNum + 1].Text = RegValueStr4[i - 1, DIVx];       //Reg46 52 58 64
                }
                else
                {
                    RegsList[SerialNum].Text = RegValueStr1[i - 1];     //Reg45 51 57 63
                    RegsList[SerialNum + 1].Text = RegValueStr2[i - 1]; //Reg46 52 58 64
                }
            }
        }
        //nodec为true则是整数模式
        private void Regs_TX_loop_filter(bool nodec,int div)        //Reg69 &div分频系数
        {
            if (Crystal[0].SelectedIndex < 5)
            {
                int i = 69;//后续需要用的
                int DIVx = 0;//根据传递过来的分频系数，选择下面具体设置的环路滤波器版本二进制


                string[] RegValueStr1 = { "3E0440", "3E0100" };
                string[] RegValueStr2 = { "E1FFF4", "31FFF4" };
                string[] RegValueStr3 = { "3E0000", "3E0000" };
                string[,] RegValueStr4 = { { "F1FF94", "F1F794", "F1F794", "F1F794" },
                                       { "F1FF94", "F1F794", "F1F794", "F1F794" },
                };

                int LoopNum;
                if (Loop_Filter.SelectedIndex == 0) { LoopNum = 0; }
                else { LoopNum = 1; }

                if (nodec)
                {
                    RegsList[i].Text = RegValueStr3[LoopNum];

                    switch (div)        //传递过来的分频系数
                    {
                        case 1: DIVx = 0; break;
                        case 2: DIVx = 1; break;
                        case 4: DIVx = 2; break;
                        case 5: DIVx = 3; break;
                    }

                    RegsList[i + 1].Text = RegValueStr4[LoopNum, DIVx];
                }
                else
                {
                    RegsList[i].Text = RegValueStr1[LoopNum];
                    RegsList[i + 1].Text = RegValueStr2[LoopNum];       //Reg70
                }

                // Reg70 is passed through HexToBin and RegCount, so its text takes the form
                // RegCount produces. Reg69 is left exactly as the table string, and neither
                // register is highlighted.
                int[] RegValueBin72 = new int[4 * RegBytes];
                RegValueBin72 = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);

                RegsList[i + 1].Text = RegCount(RegValueBin72);       //将二进制转换成对应的十六进制
            }
            else
            {
                int i = 69;//后续需要用的
                int DIVx = 0;//根据传递过来的分频系数，选择下面具体设置的环路滤波器版本二进制

                string[] RegValueStr1 = { "3E0280", "3E0280"};
                string[] RegValueStr2 = { "20FFF4", "30FFF4" };
                string[] RegValueStr3 = { "3E0000", "3E0000" };
                string[,] RegValueStr4 = { { "71FF94", "71FF94", "71FF94", "71FF94" },
                                       { "71FF94", "71FF94", "71FF94", "71FF94" },
                };

                int LoopNum;
                if (Loop_Filter.SelectedIndex == 0) { LoopNum = 0; }
                else { LoopNum = 1; }

                if (nodec)
                {
                    RegsList[i].Text = RegValueStr3[LoopNum];

                    switch (div)        //传递过来的分频系数
                    {
                        case 1: DIVx = 0; break;
                        case 2: DIVx = 1; break;
                        case 4: DIVx = 2; break;
                        case 5: DIVx = 3; break;
                    }

                    RegsList[i + 1].Text = RegValueStr4[LoopNum, DIVx];
                }
                else
                {
                    RegsList[i].Text = RegValueStr1[LoopNum];
                    RegsList[i + 1].Text = RegValueStr2[LoopNum];       //Reg70
                }

                int[] RegValueBin72 = new int[4 * RegBytes];
                RegValueBin72 = MainWindow.HexToBin(RegsList[i + 1].Text, 4 * RegBytes);

                RegsList[i + 1].Text = RegCount(RegValueBin72);       //将二进制转换成对应的十六进制
            }
           
        }

        //10.18 根据LO频率设置Reg42 48 54 60 66 的VHF_CH
        private void Regs_TCA_Count(int SerialNum)        //Reg42 48 54 60 66   10.10
        {
            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;            //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            int i = (SerialNum - 42) / 6;
            int VHF_CH = 3;//默认
            if (LO[i].Text == "") return;
            double LOdata = double.Parse(LO[i].Text);

            // For channels other than 2, listed bands give 4 to 7; everything from above 1300 up
            // to 1900 gives 7. An LO outside every listed band, such as 2000 or 2700, keeps the
            // default 3. Channel 2 (Reg54) uses its own 1400 to 1700 bands instead.
            if (i != 2)
            {
                //10.18 重新设置VHF_CH

                if (LOdata >= 1100 && LOdata <= 1150) { VHF_CH = 4; }
                if (LOdata > 1150 && LOdata <= 1200) { VHF_CH = 5; }
                if (LOdata > 1200 && LOdata <= 1300) { VHF_CH = 6; }
                if (LOdata > 1300 && LOdata <= 1500) { VHF_CH = 7; }
                if (LOdata > 1500 && LOdata <= 1600) { VHF_CH = 7; }
                if (LOdata > 1600 && LOdata <= 1900) { VHF_CH = 7; }
                if (LOdata >= 2200 && LOdata <= 2500) { VHF_CH = 5; }
                if (LOdata > 2500 && LOdata <= 2600) { VHF_CH = 6; }
            }
            else
            {
                //10.18 根据cs_45脚本增加设置
                if (LOdata >= 1400 && LOdata < 1500) { VHF_CH = 5; }
                if (LOdata >= 1500 && LOdata < 1600) { VHF_CH = 6; }
                if (LOdata >= 1600 && LOdata <= 1700) { VHF_CH = 7; }
            }
            
            RegValueBin = NewRegCode(14, 3, VHF_CH, RegValueBin);   //RX_RF_VHF[14:12]

            // Only Reg54 and Reg60 set the low field from the LO; the others get 3. Example: Reg60
            // with LO 1300 gets 6 in the field at 14 (above 1200 and at most 1300), and 1 in the
            // field at 0 (from 1250 up to below 1400).
            switch (SerialNum)
            {
                case 48: VHF_CH = 3; break;
                case 54: 
                    //10.18 根据cs_45脚本增加设置
                    if (LOdata >= 1400 && LOdata < 1500) { VHF_CH = 0; }
                    else if (LOdata >= 1500 && LOdata < 1600) { VHF_CH = 1; }
                    else if (LOdata >= 1600 && LOdata <= 1700) { VHF_CH = 2; }
                    else { VHF_CH = 3; }
                    break;
                case 60: 
                    //10.18 根据cs_45脚本增加设置
                    if (LOdata >= 1100 && LOdata < 1250) { VHF_CH = 0; }
                    else if (LOdata >= 1250 && LOdata < 1400) { VHF_CH = 1; }
                    else if (LOdata >= 1400 && LOdata <= 1650) { VHF_CH = 2; }
                    else { VHF_CH = 3; }
                    break;
                case 66: VHF_CH = 3; break;
                default: VHF_CH = 3; break;

            }

           
            RegValueBin = NewRegCode(0, 2, VHF_CH, RegValueBin);

            // Bit 21 is 0 only when AuxDAC_SW is checked and Switch[4] is not; in every other
            // combination it is 1.
            if (AuxDAC_SW.IsChecked == true)
            {
                if (Switch[4].IsChecked == true)
                {
                    RegValueBin = NewRegCode(21, 1, 1, RegValueBin);        //AuxDAC上电,SW上电,running
                }
                else
                {
                    RegValueBin = NewRegCode(21, 1, 0, RegValueBin);        //AuxDAC上电,SW关闭,standby
                }
            }
            else
            {
                RegValueBin = NewRegCode(21, 1, 1, RegValueBin);        //AuxDAC关闭,SW上电,running
            }



            RegsList[SerialNum].Text  = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        /****注意：
         * 
         * 在Current_limit_0下，输出衰减不宜过高。输出衰减部分参考菜单：SX1257数据表(更新后2-3）.pdf\Document 5 Offering Control and Calibration
        **/
        private void Regs_50_56_62_68_Count(int SerialNum)        //Reg50 56 62 68  //10.10
        {
            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);
            int a;
            int i = (SerialNum - 44) / 6;               //1 2 3 4
            
            a = QTune[i];


            //GUI界面的操作
            RegValueBin = NewRegCode(16, 5, a , RegValueBin);   //  Q_Tune[20:16]
            // The LO_Mode selection index is written unchanged into the 1-bit field at 23.
            RegValueBin = NewRegCode(23, 1, LO_Mode[i].SelectedIndex, RegValueBin);    //GUI界面选择RX_FREQUENCY_PLAN_MODE[23]

            // Bit 22 follows the same rule as bit 21 in Regs_TCA_Count: 0 only with AuxDAC_SW
            // checked and Switch[4] unchecked.
            if (AuxDAC_SW.IsChecked == true)
            {
                if (Switch[4].IsChecked == true)
                {
                    RegValueBin = NewRegCode(22, 1, 1, RegValueBin);
                }
                else
                {
                    RegValueBin = NewRegCode(22, 1, 0, RegValueBin);
                }
            }
            else
            {
                RegValueBin = NewRegCode(22, 1, 1, RegValueBin);        //ADC被RX关闭
            }

            // The 2-bit field at 14 is 3 only when PGAGain index 0 is selected and AGC is not
            // checked; otherwise it is 0.
            if (PGAGain[i].SelectedIndex == 0)
            {
                if (AGC[i].IsChecked != true)
                {
                    a = 3;
                }
                else
                {
                    a = 0;
                }
            }
            else
            {
                a = 0;
            }

            RegValueBin = NewRegCode(14, 2, a, RegValueBin);

            // With AGC on, OutputMode indices 0, 1 and 2 give 2, 1 and 3, and any other index,
            // including -1, gives 0. With AGC off the field is always 0.
            if (AGC[i].IsChecked == true)
            {
                if (OutputMode[i].SelectedIndex == 0)
                {
                    a = 2;
                }
                else if (OutputMode[i].SelectedIndex == 1)
                {
                    a = 1;
                }
                else if (OutputMode[i].SelectedIndex == 2)
                {
                    a = 3;
                }
                else
                {
                    a = 0;
                }

            }
            else
            {
                a = 0;
            }

            RegValueBin = NewRegCode(9, 2, a, RegValueBin);


            // A checked channel switch clears bit 13 and writes 3 into the 2-bit field at 7. An
            // unchecked switch sets bit 13 and writes 0 there. The 4-bit field at 0 is cleared
            // either way.
            if (Switch[i].IsChecked == true)                           //SW原来的状态为打开的
            {
                RegValueBin = NewRegCode(13, 1, 0, RegValueBin);
                RegValueBin = NewRegCode(7, 2, 3, RegValueBin);
                RegValueBin = NewRegCode(0, 4, 0, RegValueBin);          //保留

            }
            else                                                        //SW原来的状态为关闭的
            {
                RegValueBin = NewRegCode(13, 1, 1, RegValueBin);
                RegValueBin = NewRegCode(7, 2, 0, RegValueBin);
                RegValueBin = NewRegCode(0, 4, 0, RegValueBin);           //保留
            }

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        /**** High和Low档都是设置输出衰减（AGC关闭）**/
        private void Regs_Obuf_Count(int SerialNum)//Reg49 55 61 67//I TIA,Beta,Q隔离器 //10.10
        {
            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            int CF = (SerialNum - 43) / 6;  //Reg49 =1 Reg55 =2 Reg61 =3 Reg67 =4
            int a;

            if (AuxDAC_SW.IsChecked == true)//AuxDAC打开情况下
            {
                if (Switch[4].IsChecked == true)
                {
                    // a is 1 only for IFAGain High (index 0) with AGC off. Bit 22 gets a, and bits
                    // 23 and 21 get 1 - a. Example: High with AGC off sets bit 22 and clears bits
                    // 23 and 21; Low sets bits 23 and 21 and clears 22.
                    if (IFAGain[CF].SelectedIndex == 0)//IFAGain选择 High案例
                    {
                        if (AGC[CF].IsChecked != true)
                        {
                            a = 1;
                        }
                        else
                        {
                            a = 0;
                        }

                    }
                    else    //IFAGain选择 Low案例
                    {
                        a = 0;
                    }

                    RegValueBin = NewRegCode(22, 1, a, RegValueBin);
                    RegValueBin = NewRegCode(23, 1, 1 - a, RegValueBin);
                    RegValueBin = NewRegCode(21, 1, 1 - a, RegValueBin);

                    // a is 3 only for PGAGain index 0 with AGC off, so the 2-bit field at 19 gets
                    // 3 - a. That is 0 in that one case and 3 otherwise; the index-2 branch gives
                    // the same result as every other index.
                    if (PGAGain[CF].SelectedIndex == 0)
                    {
                        if (AGC[CF].IsChecked != true)
                        {
                            a = 3;
                        }
                        else
                        {
                            a = 0;
                        }

                    }
                    else if (PGAGain[CF].SelectedIndex == 2)
                    {
                        a = 0;
                    }
                    else
                    {
                        a = 0;
                    }

                    //IFAGain為High PGAGain為34dB 14dB+34dB = 48dB
                    //IFAGain為High PGAGain為36dB 14dB+36dB = 50dB
                    //IFAGain為High PGAGain為38dB 14dB+38dB = 52dB
                    //IFAGain為Low  PGAGain為40dB 24dB+40dB =64dB

                    RegValueBin = NewRegCode(19, 2, 3 - a, RegValueBin);
                }
                else
                {
                    // With Switch[4] unchecked, bit 23 and the 3-bit field at 19 are cleared,
                    // while bits 21 and 22 keep the values read from the register.
                    RegValueBin = NewRegCode(23, 1, 0, RegValueBin);
                    RegValueBin = NewRegCode(19, 3, 0, RegValueBin);

                }

            }
            else//AuxDAC关闭情况下
            {

                if (IFAGain[CF].SelectedIndex == 0)//IFAGain选择 High案例
                {
                    if (AGC[CF].IsChecked != true)
                    {
                        a = 1;
                    }
                    else
                    {
                        a = 0;
                    }

                }
                else    //IFAGain选择 Low案例
                {
                    a = 0;
                }

                RegValueBin = NewRegCode(22, 1, a, RegValueBin);
                RegValueBin = NewRegCode(23, 1, 1 - a, RegValueBin);
                RegValueBin = NewRegCode(21, 1, 1 - a, RegValueBin);

                if (PGAGain[CF].SelectedIndex == 0)
                {
                    if (AGC[CF].IsChecked != true)
                    {
                        a = 3;
                    }
                    else
                    {
                        a = 0;
                    }

                }
                else if (PGAGain[CF].SelectedIndex == 2)
                {
                    a = 0;
                }
                else
                {
                    a = 0;
                }

                //IFAGain為High PGAGain為34dB 14dB+34dB = 48dB
                //IFAGain為High PGAGain為36dB 14dB+36dB = 50dB
                //IFAGain為High PGAGain為38dB 14dB+38dB = 52dB
                //IFAGain為Low  PGAGain為40dB 24dB+40dB =64dB

                RegValueBin = NewRegCode(19, 2, 3 - a, RegValueBin);


            }

            // Bit 18 is set for OutputMode indices 0 to 2, and also for -1 (no selection), because
            // -1 is not greater than 2.
            if (OutputMode[CF].SelectedIndex <= 2)
            {
                a = 1;
            }
            else
            {
                a = 0;
            }

            RegValueBin = NewRegCode(18, 1, a, RegValueBin);
            // OBUF_I[CF] fills the 3-bit field at 0, using whatever value the array currently
            // holds for this channel.
            RegValueBin = NewRegCode(0, 3, OBUF_I[CF], RegValueBin);//OBUF_I在GUI的OBUF_I_TextChanged

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }
        private void Reg72_Count()//TX_IBIAS    //分两个版本生成该寄存器值
        {
            const int SerialNum = 72;

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // Chip version index 0 fixes the 4-bit field at 14 to 7. Any other version looks up
            // the value in TX_IBIAS_NC3Q2_Index, using the selected TX power index.
            if (ChipsVersion.SelectedIndex == 0)                //版本V3
            {
                RegValueBin = NewRegCode(14, 4, 7, RegValueBin);
            }
            else                                                //版本NC3Q2
            {
                RegValueBin = NewRegCode(14, 4, TX_IBIAS_NC3Q2_Index[TX_Power_NC3Q2.SelectedIndex], RegValueBin);
            }   

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        private void Reg84_Count()  //OBUF_ISEL_guger   //Current_limit
        {
            int SerialNum = 84;
            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // Packs OBUF_ISEL[1..4] into 2-bit fields at positions 22, 18, 14 and 10 (26 - 4i).
            // The fields are four positions apart.
            for (int i = 1; i <= 4; i++)
            {
                RegValueBin = NewRegCode(26-i*4, 2, OBUF_ISEL[i], RegValueBin);//OBUF_ISEL在GUI的OBUF_ISEL_TextChanged
            }

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }

        }

        private void Reg85_Count()  //Smooth_Code_Dig
        {
            int SerialNum = 85;//后续会用到RegsList[SerialNum].Text

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            int a;
            // Only Target[1] is used. Indices up to 9, and -1, give 0; higher indices give index -
            // 9. For example, index 12 writes 3 into the 3-bit field at 6.
            if (Target[1].SelectedIndex <= 9)
                a = 0;
            else
                a = Target[1].SelectedIndex - 9;    //0-5 6 --> 000 011 多余的是冗余码

            RegValueBin = NewRegCode(6, 3, a, RegValueBin);   //Smooth_code_Dig = 011

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        private void Reg86_Count()  //AGC_target_level,当skep=1表示默认选择,=0时表示秒测模式
        {
            int SerialNum = 86;//后续会用到RegsList[SerialNum].Text

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // Packs Target[1..4] into 4-bit fields at 12, 8, 4 and 0 (16 - 4i). AGC_Mode 0 or 2
            // writes each index as is. Other modes raise any index of 9 or below to 9: index 5
            // becomes 9, while index 11 stays 11.
            for (int i = 1; i <= 4; i++)
            {
                if(AGC_Mode.SelectedIndex == 0 || AGC_Mode.SelectedIndex == 2)
                {
                    RegValueBin = NewRegCode(16 - i * 4, 4, Target[i].SelectedIndex, RegValueBin);
                }
                else
                {
                    if (Target[i].SelectedIndex <= 9)
                        RegValueBin = NewRegCode(16 - i * 4, 4, 9, RegValueBin);
                    else
                        RegValueBin = NewRegCode(16 - i * 4, 4, Target[i].SelectedIndex, RegValueBin);
                }
            }

            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        //10.18 依据厂商提供的表格生成
        private void Reg90_Count()      //Reg RX_LNA_MODE, RX_PGA_MODE_GAIN
        {
            int SerialNum = 90;

            int[] RegValueBin = new int[4 * RegBytes];

            string RegValue = RegsList[SerialNum].Text;        //获取原来的寄存器值
            RegValueBin = MainWindow.HexToBin(RegValue, 4 * RegBytes);

            // Packs TIA_GAINATT[1..4] into 2-bit fields at 18, 12, 6 and 0 (24 - 6i). The bits
            // between them keep their values.
            for (int i=1;i<=4;i++)
            {
                RegValueBin = NewRegCode(24 - i * 6, 2, TIA_GAINATT[i], RegValueBin);
            }
            
            RegsList[SerialNum].Text = RegCount(RegValueBin);

            if (RegValue != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

    }
}
