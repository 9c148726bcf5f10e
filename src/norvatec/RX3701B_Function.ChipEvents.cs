/*
 * Event handlers for the RX3701B configuration window that turn control changes into register text
 * updates. Most handlers follow the same sequence. LastStep first clears the snapshot highlights
 * and copies the current text of the registers about to change. One or more Reg…_Count methods
 * then recompute those registers from the controls. Finally, TipColor_Reset recolours the register
 * list against DefaultList and greys the fixed status registers. Channel-specific handlers take
 * the channel number from the last character of the sender's Name, so only single-digit suffixes
 * work.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.ExceptionServices;
using System.Linq.Expressions;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Exactly one of the four TX power selectors stays visible, chosen by two tests: whether
        /// ChipsVersion is at index 0, and whether TX_BW is at index 0. TX_BW index 0 picks a _LB
        /// variant, and any ChipsVersion other than 0 swaps in the NC3Q2 pair. Register 11 is
        /// recomputed afterwards.
        /// </summary>
        private void ChipsVersion_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (ChipsVersion.SelectedIndex == 0)
            {

                if (TX_BW.SelectedIndex == 0)
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Visible;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
                else
                {
                    TX_Power.Visibility = Visibility.Visible;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (TX_BW.SelectedIndex == 0)
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Visible;
                }
                else
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Visible;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
            }

            // LastStep runs before the recompute so that BackGround[11] holds the text from before
            // this change.
            LastStep(11);
            Reg11_Count();
            TipColor_Reset(11);
        }
        private void TX_GainChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(11);
            TX_GainShow();
            TipColor_Reset(11);
        }
        /// <summary>
        /// The displayed TX gain is PPA index × 6 − 12 plus LPF index × 0.5 − 17.5. For example,
        /// PPA index 2 and LPF index 5 give 0 + (2.5 − 17.5) = −15, shown as "-15dB". Register 11
        /// is recomputed first, so one call refreshes both the register and the label.
        /// </summary>
        private void TX_GainShow()
        {
            Reg11_Count();
            TX_Gain.Text= (TX_PPA.SelectedIndex * 6 - 12 + (TX_LPF.SelectedIndex * 0.5 - 17.5)).ToString()+ "dB";
        }

        private void SPI_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        //初始化
        private void V3_0_4_update()
        {
                // Binds the five Crystal_Div check boxes into the Crystal_Div array so later code
                // can reach them by digit (TXForm_Controls_Enable uses Crystal_Div[0]), then
                // clears every box.
                Crystal_Div[0] = Crystal_Div_0;
                Crystal_Div[1] = Crystal_Div_1;
                Crystal_Div[2] = Crystal_Div_2;
                Crystal_Div[3] = Crystal_Div_3;
                Crystal_Div[4] = Crystal_Div_4;
                for (int i = 0; i <= 4; i++)
                {
                    Crystal_Div[i].IsChecked = false;
                }
        }
        /// <summary>
        /// Digit n from 1 to 4 selects registers 17 + 2n and 18 + 2n, so box 1 maps to 19/20 and
        /// box 4 to 25/26. These are recomputed by passing the first register of the pair to
        /// Regs19to26_Count. Digit 0 maps to registers 27/28 instead.
        /// </summary>
        private void Crystal_Div_Click(object sender, RoutedEventArgs e)
        {
            CheckBox tmp = (CheckBox)sender;
            int no = Convert.ToInt32(tmp.Name.Substring(tmp.Name.Length - 1, 1));
            if (no != 0)
            {
                LastStep(17 + no * 2, 17 + no * 2 + 1);
                Regs19to26_Count(17 + no * 2);
                TipColor_Reset(17 + no * 2, 17 + no * 2 + 1);
            }
            else
            {
                LastStep(27 , 28 );
                Reg27_28_Count();
                TipColor_Reset(27, 28);
            }
        }

        private void Loop_Filter_Select(object sender, SelectionChangedEventArgs e)
        {
            LastStep(69, 70);
            Reg27_28_Count();
            TipColor_Reset(69,70);
        }

        /// <summary>
        /// A TX power choice touches two registers, 11 and 72, so both are snapshotted, recomputed
        /// and recoloured together. The NC3Q2 handler below does the same for the other chip
        /// variant's selectors.
        /// </summary>
        private void TX_Power_Select(object sender, SelectionChangedEventArgs e)
        {
            LastStep(11,72);
            Reg11_Count();
            Reg72_Count();
            TipColor_Reset(11, 72);
        }

        private void TX_Power_NC3Q2_Select(object sender, SelectionChangedEventArgs e)
        {
            LastStep(11, 72);
            Reg11_Count();
            Reg72_Count();
            TipColor_Reset(11, 72);
        }

        private void DCDC_Vol_Select(object sender, SelectionChangedEventArgs e)
        {
            LastStep(12);
            Reg12_Count();
            TipColor_Reset(12);
        }

        /// <summary>
        /// Toggling the auxiliary DAC touches seven registers at once, and each listed number has a
        /// matching recompute. Registers 66, 67 and 68 are passed explicitly to the shared TCA,
        /// output-buffer and 50/56/62/68 routines.
        /// </summary>
        private void AuxDAC_SW_Click(object sender, RoutedEventArgs e)
        {

            LastStep(14,33, 1,13,66,67,68);
            Reg14_Count();
            Reg33_Count();
            Reg1_Count();
            Reg13_Count();
            Regs_TCA_Count(66);
            Regs_Obuf_Count(67);
            Regs_50_56_62_68_Count(68);
            TipColor_Reset(14,33, 1,13,66,67,68);
        }

        /// <summary>
        /// The accepted range is 0.548393 to 2.396133; the message rounds it to 0.549–2.396. A
        /// value above the maximum is replaced by "0.773". Assigning Text raises TextChanged again,
        /// so the handler reruns with that value and updates register 33. A value below the minimum
        /// is left untouched and updates nothing, so a partly typed "0." is simply ignored. Empty
        /// text is ignored too.
        /// </summary>
        private void AuxDAC_Vol_TextChanged(object sender, RoutedEventArgs e)
        {
            double AuxDAC_Vol_min = 0.548393;
            double AuxDAC_Vol_max = 2.396133;
            if (AuxDAC_Vol.Text != "")
            {
                try
                {
                    double vol = double.Parse(AuxDAC_Vol.Text);
                    if (vol > AuxDAC_Vol_max)
                    {
                        MessageBox.Show("支持电压范围0.549~2.396V");
                        AuxDAC_Vol.Text = "0.773";
                    }
                    if ((vol >= AuxDAC_Vol_min) && (vol <= AuxDAC_Vol_max))
                    {
                        LastStep(33);
                        Reg33_Count();
                        TipColor_Reset(33);
                    }
                }
                catch
                {
                    // Any parse failure lands here, not only repeated decimal points. The text is
                    // reset to 0.773, which runs this handler again.
                    MessageBox.Show("请勿输入多个小数点");
                    AuxDAC_Vol.Text = "0.773";
                }
            }
        }

        private void AuxDAC_Vol_Click(object sender, RoutedEventArgs e)
        {
            AuxDAC_Vol.SelectAll();
        }


        /// <summary>
        /// Searches upward from offset d = 0 for the first d at which all six fractions FDR[i] −
        /// FDR_int[i], times the denominator 4194301 − d (2^22 − 3 − d), come out whole to five
        /// decimals. Example: a fraction of 0.5 gives 2097150.5 at d = 0 and exactly 2097150 at d =
        /// 1, so d = 1 wins if the other five entries also fit. The loop can run up to 4194301
        /// times, with string formatting on each pass.
        /// </summary>
        private int DenominatorOffset_Count()
        {
            double[] FrequencyMin = new double[6];
            bool DenominatorOffset_Find = false;
            DenominatorOffset = 0;
            while (DenominatorOffset < 4194301)
            {
                for (int i = 0; i <= 5; i++)
                {
                    FrequencyMin[i] = ((FDR[i] - FDR_int[i]) * (4194301 - DenominatorOffset)) % 1;

                    // Adding 0.000001 and rounding through "0.00000" absorbs floating-point noise.
                    // For example, 0.9999999 becomes 1 and 0.0000003 becomes 0, and both count as
                    // whole below.
                    FrequencyMin[i] = double.Parse((FrequencyMin[i] + 0.000001).ToString("0.00000"));
                }


                for (int i = 0; i <= 5; i++)
                {
                    // The rounded value prints as exactly "0" or "1" only when it is whole. The
                    // first entry that fails clears the flag and ends the check for this d.
                    if ((FrequencyMin[i].ToString() == "0") || (FrequencyMin[i].ToString() == "1"))
                    {
                        DenominatorOffset_Find = true;
                    }
                    else
                    {
                        DenominatorOffset_Find = false;
                        break;
                    }
                }

                if (DenominatorOffset_Find == true)
                {
                    break;
                }
                else
                {
                    DenominatorOffset++;
                }
            }
            if (DenominatorOffset_Find == false) DenominatorOffset = 0;     //分母减到0前都找不到，则不偏移
            // Register 31 is snapshotted, recomputed and recoloured inside the search itself
            // rather than by the caller.
            LastStep(31);
            Reg31_Count();
            TipColor_Reset(31);
            return DenominatorOffset;
        }

        /// <summary>
        /// Unchecking Offset zeroes DenominatorOffset before any recompute runs; when it is
        /// checked, the current value is left for the later calls. Registers 19–26 are recomputed
        /// in pairs by passing the first register of each pair.
        /// </summary>
        private void Freq_Offset_Click(object sender, RoutedEventArgs e)
        {
            if (Offset.IsChecked == false)
                DenominatorOffset = 0;
            LastStep(19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30,31);
            Regs19to26_Count(19);
            Regs19to26_Count(21);
            Regs19to26_Count(23);
            Regs19to26_Count(25);
            Reg27_28_Count();
            SamClock_Count();
            Reg31_Count();
            TipColor_Reset(19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30,31);
        }

        private void ADC_Driver_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(3);
            Reg3_Count();
            TipColor_Reset(3);
        }

        /// <summary>
        /// TXForm_Controls_Enable runs first and enables the TX controls when either Switch_TX_SPI
        /// or Switch_TX is checked. Switch_TX is then greyed out whenever Switch_TX_SPI is checked,
        /// and its own checked state is left as it was.
        /// </summary>
        private void Switch_TX_SPI_Click(object sender, RoutedEventArgs e)
        {
            TXForm_Controls_Enable();
            if (Switch_TX_SPI.IsChecked == true)
                Switch_TX.IsEnabled = false;
            else
                Switch_TX.IsEnabled = true;
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);

        }

        private void ADC_Fuction_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(2);
            Reg2_Count();
            TipColor_Reset(2);
        }

        private int bool2int(bool Bool)
        {
            if (Bool) return 1;
            else return 0;
        }
        /// <summary>
        /// Only the exact string "1" gives true; "0", "true", empty text and null all give false.
        /// </summary>
        private bool str2bool(string str)
        {
            if (str == "1") return true;
            else return false;
        }
        /// <summary>
        /// Rebuilds one channel's RF, IFA and PGA gain lists to match AGC_Mode and that channel's
        /// AGC box. GainChanged is detached first, because clearing items and setting SelectedIndex
        /// raise SelectionChanged. It is reattached at the end.
        /// </summary>
        private void AGCReset(int index)
        {
            RFGain[index].SelectionChanged -= GainChanged;
            IFAGain[index].SelectionChanged -= GainChanged;
            PGAGain[index].SelectionChanged -= GainChanged;
            // AGC_Mode index 2 keeps RF and IFA manual and runs only PGA automatically. In every
            // other mode, a checked AGC box puts all three stages on automatic.
            if (AGC_Mode.SelectedIndex != 2)
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    IFAGain[index].Items.Clear();
                    IFAGain[index].Items.Add("自动调节");
                    IFAGain[index].SelectedIndex = 0;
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
                        // Channels 1–3 list 20, 24, … 40 dB (six entries), while channel 4 lists
                        // 24 … 40 dB (five entries). The chosen indices, 5 and 4, both land on 40
                        // dB.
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

                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    IFAGain[index].SelectedIndex = 0;

                    PGAGain[index].Items.Clear();
                    // Ninety-six PGA steps of 0.5 dB give 0.0 to 47.5 dB, starting at 0.0.
                    for (int i = 0; i < 96; i++)
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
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
                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    IFAGain[index].SelectedIndex = 0;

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
                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    IFAGain[index].SelectedIndex = 0;

                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 96; i++)
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            RFGain[index].SelectionChanged += GainChanged;
            IFAGain[index].SelectionChanged += GainChanged;
            PGAGain[index].SelectionChanged += GainChanged;
        }
        /// <summary>
        /// Recolours every register through CompareText, so one call refreshes the whole list.
        /// </summary>
        private void TipColor_Reset(params int[] SerialNum)
        {
            CompareText();

        }
        /// <summary>
        /// Paints every snapshot box white, removing marks left by earlier changes. It then copies
        /// the current RegsList text of each named register into its BackGround box before the
        /// caller recomputes it. Each number passed must be a valid index into both lists.
        /// </summary>
        private void LastStep(params int[] SerialNum)
        {
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }
        /// <summary>
        /// Registers whose text differs from DefaultList turn DodgerBlue and the rest turn white.
        /// ReadOnly_Mark then overrides its fixed set with LightGray, so those never show blue.
        /// </summary>
        private void CompareText()
        {
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                {
                    RegsList[i].Background = Brushes.DodgerBlue;
                }
                else
                {
                    RegsList[i].Background = Brushes.White;
                }
            }
            ReadOnly_Mark();
        }

        /// <summary>
        /// Registers 0, 37–40 and 92–97 are painted LightGray after every comparison, whatever
        /// their contents.
        /// </summary>
        private void ReadOnly_Mark()
        {
            //状态指示寄存器显示
            int[] Exception = new int[] { 0, 37, 38, 39, 40, 92, 93, 94, 95, 96, 97 };
            for (int i = 0; i < Exception.Length; i++)
            {
                RegsList[Exception[i]].Background = Brushes.LightGray;
            }
        }

        /// <summary>
        /// The channel digit n selects register n + 6, so channel 1 updates register 7 and channel
        /// 4 updates register 10. ChannelGain runs first to refresh the gain labels.
        /// </summary>
        private void ADCGain_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmp = (ComboBox)sender;
            int no = Convert.ToInt32(tmp.Name.Substring(tmp.Name.Length - 1, 1));
            ChannelGain(no);
            LastStep(no + 6);
            Reg7to10_Count(no + 6);
            TipColor_Reset(no + 6);
        }



        /// <summary>
        /// With TX_LO_Preset checked, the preset list replaces the free LO_TX entry; unchecked, the
        /// reverse. Exactly one of the two is visible.
        /// </summary>
        private void TX_LO_Show()
        {
            if (TX_LO_Preset.IsChecked == true)
            {
                TX_LO_Select.Visibility = Visibility.Visible;
                LO_TX.Visibility = Visibility.Hidden;
            }
            else
            {
                TX_LO_Select.Visibility = Visibility.Hidden;
                LO_TX.Visibility = Visibility.Visible;
            }

        }

        private void TX_LO_Preset_Click(object sender, RoutedEventArgs e)
        {
            TX_LO_Show();
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }


        private void TX_LO_Select_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(1);
            Reg1_Count();
            TipColor_Reset(1);
        }
        /// <summary>
        /// Mode index 1 is not kept. It is pushed back to 0, which raises SelectionChanged again
        /// and runs this handler once more with index 0 before the outer call resumes. All four
        /// channels' gain lists are then rebuilt, and registers 7–10 and 86 are recomputed.
        /// </summary>
        private void AGC_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (AGC_Mode.SelectedIndex == 1)
            {
                AGC_Mode.SelectedIndex = 0;
            }

            AGCReset(1);
            AGCReset(2);
            AGCReset(3);
            AGCReset(4);

            LastStep(7, 8, 9, 10, 86);
            Reg7to10_Count(7);
            Reg7to10_Count(8);
            Reg7to10_Count(9);
            Reg7to10_Count(10);
            Reg86_Count();
            TipColor_Reset(7, 8, 9, 10, 86);
        }

        private void ZTCRes_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(12);
            Reg12_Count();
            TipColor_Reset(12);
        }

        /// <summary>
        /// Radio button 2 fixes the drive strength at index 1. Any other mode derives the drive
        /// from the sample clock: the first threshold the clock does not exceed gives a band from 0
        /// to 14, and the selection is band + 1. Example: 60 passes 16, 24 and 37 and stops at 62,
        /// giving band 3 and index 4. Anything above 133 ends at band 14, index 15. Unparsable text
        /// leaves the drive unchanged.
        /// </summary>
        private void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            int no = Convert.ToInt32(rb.Name.Substring(rb.Name.Length - 1, 1));
            if(no == 2)
            {
                SamClockDrive.SelectedIndex = 1;
            }
            else
            {
                if(SamClock.Text!="")
                {
                    try
                    {
                    double samclock = double.Parse(SamClock.Text);
                    int i = 15;
                    if (samclock <= 16)
                        i = 0;
                    else  if (samclock <=24)
                        i = 1;
                    else  if (samclock <=37)
                        i = 2;
                    else  if (samclock <=62)
                        i = 3;
                    else  if (samclock <=73)
                        i = 4;
                    else  if (samclock <=84)
                        i = 5;
                    else  if (samclock <=92)
                        i = 6;
                    else  if (samclock <=96)
                        i = 7;
                    else  if (samclock <=103)
                        i = 8;
                    else  if (samclock <=111)
                        i = 9;
                    else  if (samclock <=115)
                        i = 10;
                    else  if (samclock <=126)
                        i = 11;
                    else  if (samclock <=129)
                        i = 12;
                    else  if (samclock <=133)
                        i = 13;
                    else  if (samclock <=136)
                        i = 14;
                    else
                        i = 14;
                    SamClockDrive.SelectedIndex = i + 1;
                    }
                    catch
                    {

                    }
                }
            }
            LastStep(2,11, 13);
            Reg2_Count();
            Reg3_Count();
            TipColor_Reset(2,11, 13);
        }

        /// <summary>
        /// The TX-side controls, including Crystal_Div[0], are enabled together when either TX
        /// switch is checked and disabled together otherwise.
        /// </summary>
        private void TXForm_Controls_Enable()
        {
            if (Switch_TX_SPI.IsChecked == true || Switch_TX.IsChecked == true)
            {
                TX_LO_Preset.IsEnabled = true;
                LO_TX.IsEnabled = true;
                Crystal_Div[0].IsEnabled = true;
                TX_BW.IsEnabled = true;
                Crystal_TX.IsEnabled = true;
                TX_PPA.IsEnabled = true;
                TX_LPF.IsEnabled = true;
                TX_Gain.IsEnabled = true;
                Loop_Filter.IsEnabled = true;
                TX_Power.IsEnabled = true;
                TX_Power_LB.IsEnabled = true;
                TX_Power_NC3Q2.IsEnabled = true;
                TX_Power_LB_NC3Q2.IsEnabled = true;
                ChipsVersion.IsEnabled = true;
            }
            else
            {
                TX_LO_Preset.IsEnabled = false;
                LO_TX.IsEnabled = false;
                Crystal_Div[0].IsEnabled = false;
                TX_BW.IsEnabled = false;
                Crystal_TX.IsEnabled = false;
                TX_PPA.IsEnabled = false;
                TX_LPF.IsEnabled = false;
                TX_Gain.IsEnabled = false;
                Loop_Filter.IsEnabled = false;
                TX_Power.IsEnabled = false;
                TX_Power_LB.IsEnabled = false;
                TX_Power_NC3Q2.IsEnabled = false;
                TX_Power_LB_NC3Q2.IsEnabled = false;
                ChipsVersion.IsEnabled = false;
            }
        }

        /// <summary>
        /// A channel's RC tune offset is editable only while both that channel's Switch and its
        /// RCTUNE_Offset_Allow box are checked.
        /// </summary>
        private void SwitchClick_Enable_Binding(object sender, RoutedEventArgs e)
        {
            CheckBox tmp = (CheckBox)sender;
            int no = Convert.ToInt32(tmp.Name.Substring(tmp.Name.Length - 1, 1));
            if (Switch[no].IsChecked == true)
            {
                if (RCTUNE_Offset_Allow[no].IsChecked == true)
                    RCTUNE_Offset[no].IsEnabled = true;
                else
                    RCTUNE_Offset[no].IsEnabled = false;
            }
            else
            {
                RCTUNE_Offset[no].IsEnabled = false;
            }
        }

        /// <summary>
        /// Only the enabled state changes here; no register is recomputed until the offset
        /// selection itself changes.
        /// </summary>
        private void RCTUNE_Offset_Allow_Click(object sender, RoutedEventArgs e)
        {
            CheckBox tmp = (CheckBox)sender;
            int no = Convert.ToInt32(tmp.Name.Substring(tmp.Name.Length - 1, 1));
            if (RCTUNE_Offset_Allow[no].IsChecked == true)
                RCTUNE_Offset[no].IsEnabled = true;
            else
                RCTUNE_Offset[no].IsEnabled = false;
        }

        /// <summary>
        /// ISEL_QT_Select runs for the changed channel before register 36 is recomputed.
        /// </summary>
        private void RCTUNE_Offset_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmp = (ComboBox)sender;
            int no = Convert.ToInt32(tmp.Name.Substring(tmp.Name.Length - 1, 1));
            LastStep(36);
            ISEL_QT_Select(no);
            Reg36_Count();
            TipColor_Reset(36);
        }
    }
}
