/*
 * Event handlers for a WPF register-configuration window. Each handler reads a channel index from
 * the last character of the sender control's name, then adjusts dependent controls such as
 * visibility, enabled state and combo-box item lists, and recalculates the affected registers.
 * Most handlers follow the same order: LastStep with the register numbers about to change, one or
 * more RegN_Count calculations, then TipColor_Reset with a register list. Shared window-level
 * fields such as SamSwVal, FilterSetVal, FDR, DenominatorOffset and FreqCenterLastStepValue are
 * written here before the RegN_Count calls that follow. When a handler rebuilds a combo box, it
 * first detaches that box's SelectionChanged handler and reattaches it afterwards, so the rebuild
 * does not start a second recalculation.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace norvatec
{
    /// <summary>
    /// RX3705B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3705B_Function : Window
    {
        // 控件选择设置
        void CenterFreq_Changed(object sender, System.EventArgs e)
        {
            // The channel index is taken from the sender's name rather than passed in, so one
            // handler serves the center-frequency box of every channel.
            int value;
            System.Windows.Controls.ComboBox TempSelect = (System.Windows.Controls.ComboBox)sender;
            // Only the final character is read, so a box named CenterFreq2 gives 2. Indices above
            // 9 can't be expressed, and a name ending in a non-digit makes Convert.ToInt32 throw.
            // The cast on the line above requires the sender to be a ComboBox.
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));

            // Index 0 of the center-frequency box shows the LO_Mode box, hides its copy and forces
            // OutputMode to item 2, which the comment below calls zero-IF. Any other index shows
            // LO_Mode_Copy instead.
            if (CenterFreq[value].SelectedIndex == 0)
            {
                LO_Mode[value].Visibility = Visibility.Visible;
                LO_Mode_Copy[value].Visibility = Visibility.Hidden;
                //选择小于400M时，自动切换为零中频
                OutputMode[value].SelectedIndex = 2;
            }
            else
            {
                LO_Mode[value].Visibility = Visibility.Hidden;
                LO_Mode_Copy[value].Visibility = Visibility.Visible;
                //当离开直采弹窗时，切换到低中频
                if (FreqCenterLastStepValue[value] == 0)
                {
                    // FreqCenterLastStepValue still holds the previous center-frequency index at
                    // this point. OutputMode is therefore reset to 0 only on the move away from
                    // index 0. Moving between two non-zero indices keeps the user's output mode.
                    OutputMode[value].SelectedIndex = 0;
                }
            }
            // 临时屏蔽带宽选择信号
            BandWidth[value].SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(BandWidth_Changed);

            // Recorded only after the comparison above. Writing it earlier would make the "leaving
            // index 0" test compare against the new index and never fire.
            FreqCenterLastStepValue[value] = CenterFreq[value].SelectedIndex;
            // The saved list covers exactly the seven registers recalculated below, captured
            // before any of them changes.
            LastStep(new int[] { 4, 5, 21, 37, 38, 44, 45 });        //保存寄存器值
            // BandWidth_Changed was detached just above. Any selection change on this channel's
            // bandwidth box made by FilterBW_Reset or the recalculations therefore does not
            // re-enter BandWidth_Changed and repeat the same seven-register work.
            FilterBW_Reset(value);
            // ISEL_QT_Select runs for this channel before Reg38_Count, which its comment marks as
            // the QT bias-current calculation.
            ISEL_QT_Select(value);

            Reg4_Count();    //滤波器模式选择计算
            Reg5_Count();    //带通滤波器计算
            Reg21_Count();   //带通滤波器补充计算
            Reg38_Count();   //QT偏置电流计算
            Reg45_Count();
            Reg37_Count();
            Reg44_Count();

            // Reattached only after every register is recomputed, so later user changes to the
            // bandwidth box trigger BandWidth_Changed again.
            BandWidth[value].SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(BandWidth_Changed);

            TipColor_Reset(new int[] { 4, 5, 21, 37, 38, 44, 45 });  //寄存器显示颜色改变
        }

        /// <summary>
        /// Recomputes the same seven filter registers as CenterFreq_Changed, in the same order, but
        /// skips the visibility, output-mode and FilterBW_Reset steps.
        /// </summary>
        void BandWidth_Changed(object sender, System.EventArgs e)
        {
            int value;
            System.Windows.Controls.ComboBox TempSelect = (System.Windows.Controls.ComboBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            LastStep(new int[] { 4, 5, 21, 37, 38, 44, 45 });
            ISEL_QT_Select(value);
            Reg4_Count();
            Reg5_Count();
            Reg21_Count();
            Reg38_Count();
            Reg45_Count();
            Reg37_Count();
            Reg44_Count();
            TipColor_Reset(new int[] { 4, 5, 21, 37, 38, 44, 45 });
        }


        // 控件逻辑
        void SwitchClick(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            // SamSwVal is a five-entry pattern chosen from the master switch and the clock-mode
            // radio buttons. Off gives all zeros, mode 1 gives {1,0,0,1,1}, mode 2 gives
            // {0,1,0,1,1}, and otherwise it is {0,0,1,0,0}. Unlike SamClockMode_Changed, the off
            // case here ignores AGC and output mode.
            if (Switch[0].IsChecked == false)
            {
                SamSwVal = new int[] { 0, 0, 0, 0, 0 };
            }
            else if (SamClockMode1.IsChecked == true)
            {
                SamSwVal = new int[] { 1, 0, 0, 1, 1 };
            }
            else if (SamClockMode2.IsChecked == true)
            {
                SamSwVal = new int[] { 0, 1, 0, 1, 1 };
            }
            else
            {
                SamSwVal = new int[] { 0, 0, 1, 0, 0 };
            }
            LastStep(new int[] { 2 });       //保存寄存器值
            Reg2_Count();    //使能计数
            TipColor_Reset(new int[] { 2 });     //寄存器显示颜色更改
        }
        //ADCCLK的分时复用选择
        void SamClockMode_Changed(object sender, RoutedEventArgs e)
        {
            // AGC_TopBottom becomes true when AGC is checked on channel 1 or channel 2. Each loop
            // stops at its first match.
            bool AGC_TopBottom = false;
            bool Over100M = false;
            for (int i = 1; i <= 2; i++)
            {
                if (AGC[i].IsChecked == true)
                {
                    AGC_TopBottom = true;
                    break;
                }
            }
            for (int j = 1; j <= 2; j++)
            {
                // Over100M is set when either channel's OutputMode index is 3 or higher.
                if (OutputMode[j].SelectedIndex >= 3)
                {
                    Over100M = true;
                    break;
                }
            }
            // With the master switch off, either flag selects {0,1,0,0,1} instead of all zeros.
            // With it on, the pattern depends only on the clock-mode buttons, exactly as in
            // SwitchClick.
            if (Switch[0].IsChecked == false)
            {
                if (AGC_TopBottom || Over100M)
                {
                    SamSwVal = new int[] { 0, 1, 0, 0, 1 };
                }
                else
                {
                    SamSwVal = new int[] { 0, 0, 0, 0, 0 };
                }
            }
            else if (SamClockMode1.IsChecked == true)
            {
                SamSwVal = new int[] { 1, 0, 0, 1, 1 };
            }
            else if (SamClockMode2.IsChecked == true)
            {
                SamSwVal = new int[] { 0, 1, 0, 1, 1 };
            }
            else
            {
                SamSwVal = new int[] { 0, 0, 1, 0, 0 };
            }
            ///自动设置采样核电流
            System.Windows.Controls.RadioButton TempSelcet = (System.Windows.Controls.RadioButton)sender;
            // The sender must be a RadioButton or the cast above throws. The last character of its
            // name picks the branch: a name ending in 2 fixes the drive at index 1, and any other
            // name computes the drive from the sampling-clock text.
            int SelectValue = Convert.ToInt32(TempSelcet.Name.Substring(TempSelcet.Name.Length - 1, 1));
            if (SelectValue == 2)
            {
                SamClockDrive.SelectedIndex = 1;
            }
            else
            {
                // An empty clock box skips the drive update entirely. Registers 2 and 3 are still
                // recalculated below.
                if (SamClock.Text != "")
                {
                    // If the text doesn't parse as a double, the exception is swallowed and the
                    // drive selection stays as it was.
                    try
                    {
                        // Threshold table: the first bound not below the clock value gives Temp 0
                        // to 14, and the drive index becomes Temp + 1. For example, 80 exceeds 73
                        // but not 84, so Temp = 5 and SamClockDrive index 6. A clock of 10 gives
                        // index 1, and anything above 133 gives index 15.
                        double T_Temp_ClockTemp_Value = double.Parse(SamClock.Text);
                        int Temp = 15;
                        if (T_Temp_ClockTemp_Value <= 16)
                        {
                            Temp = 0;
                        }
                        else if (T_Temp_ClockTemp_Value <= 24)
                        {
                            Temp = 1;
                        }
                        else if (T_Temp_ClockTemp_Value <= 37)
                        {
                            Temp = 2;
                        }
                        else if (T_Temp_ClockTemp_Value <= 62)
                        {
                            Temp = 3;
                        }
                        else if (T_Temp_ClockTemp_Value <= 73)
                        {
                            Temp = 4;
                        }
                        else if (T_Temp_ClockTemp_Value <= 84)
                        {
                            Temp = 5;
                        }
                        else if (T_Temp_ClockTemp_Value <= 92)
                        {
                            Temp = 6;
                        }
                        else if (T_Temp_ClockTemp_Value <= 96)
                        {
                            Temp = 7;
                        }
                        else if (T_Temp_ClockTemp_Value <= 103)
                        {
                            Temp = 8;
                        }
                        else if (T_Temp_ClockTemp_Value <= 111)
                        {
                            Temp = 9;
                        }
                        else if (T_Temp_ClockTemp_Value <= 115)
                        {
                            Temp = 10;
                        }
                        else if (T_Temp_ClockTemp_Value <= 126)
                        {
                            Temp = 11;
                        }
                        else if (T_Temp_ClockTemp_Value <= 129)
                        {
                            Temp = 12;
                        }
                        else if (T_Temp_ClockTemp_Value <= 133)
                        {
                            Temp = 13;
                        }
                        else if (T_Temp_ClockTemp_Value <= 136)
                        {
                            Temp = 14;
                        }
                        else
                        {
                            Temp = 14;
                        }
                        SamClockDrive.SelectedIndex = Temp + 1;
                    }
                    catch
                    {
                    }
                }
            }
            // Both register 2 (from SamSwVal) and register 3 (from the drive selection) are
            // refreshed, because this handler may have changed both.
            LastStep(new int[] { 2, 3 });       //保存寄存器值
            Reg2_Count();    //采样时钟使能计数器
            Reg3_Count();    //驱动、ADC、FilterFreq选择计数器
            TipColor_Reset(new int[] { 2, 3 });
        }

        void SwitchClick_RX(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            // The center-frequency and bandwidth boxes are usable only when this channel is
            // switched on and its filter is not bypassed. Filter_Bypass_Click applies only the
            // bypass half of this rule.
            if (Switch[value].IsChecked == true && Filter_Bypass[value].IsChecked == false)
            {
                CenterFreq[value].IsEnabled = true; // 中心频率频率选择框
                BandWidth[value].IsEnabled = true;// 带宽选择框
            }
            else
            {
                CenterFreq[value].IsEnabled = false; // 中心频率频率选择框
                BandWidth[value].IsEnabled = false;// 带宽选择框
            }

            LastStep(new int[] { 1 });       //保存寄存器值
            Reg1_Count();    //使能计数
            TipColor_Reset(new int[] { 1 });     //寄存器显示颜色更改
        }


        void AGCMode(object sender, RoutedEventArgs e)           // 增益选择
        {
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));

            //清理射频控件信号
            RFGain[value].SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            // Both gain boxes lose GainChanged while their item lists are cleared and refilled.
            // Otherwise each Clear and SelectedIndex assignment would raise SelectionChanged and
            // run the gain recalculation against half-built lists.
            PGAGain[value].SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);

            // AGC_Mode index 0 takes the low-power branch and any other index the high-accuracy
            // branch, per the comments. In high-accuracy mode with AGC on, both boxes hold a
            // single automatic item. In low-power mode with AGC on, only the PGA gain is automatic
            // and the RF gain stays a manual list.
            if (AGC_Mode.SelectedIndex != 0)// 高精度模式
            {
                if (AGC[value].IsChecked == true)
                {
                    Target[value].Visibility = Visibility.Visible;
                    RFGain[value].Items.Clear();
                    RFGain[value].Items.Add("自动调节");
                    RFGain[value].SelectedIndex = 0;

                    PGAGain[value].Items.Clear();
                    PGAGain[value].Items.Add("自动调节");
                    PGAGain[value].SelectedIndex = 0;
                }
                else//手动模式
                {
                    Target[value].Visibility = Visibility.Hidden;
                    RFGain[value].Items.Clear();
                    for (int i = 0; i < 6; i++)//射频增益由22开始 以4增益
                    {
                        // Six RF steps of 22, 26, 30, 34, 38 and 42 dB. Index 5 is 42 dB and index
                        // 4 is 38 dB.
                        RFGain[value].Items.Add((i * 4 + 22).ToString() + "dB");
                    }
                    RFGain[value].SelectedIndex = 5;//射频增益选择42dB

                    PGAGain[value].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        // 128 PGA steps of 0.5 dB, from 0.0 to 63.5 dB, so an item's index is
                        // twice its gain in dB. For example, index 10 is 5.0 dB.
                        PGAGain[value].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[value].SelectedIndex = 0;//可编程增益增大器增益选择0 - 63.5dB

                }
            }
            else//降能耗模式
            {
                if (AGC[value].IsChecked == true)
                {
                    Target[value].Visibility = Visibility.Visible;
                    RFGain[value].Items.Clear();
                    for (int i = 0; i < 6; i++)//射频增益由22开始 以4增益
                    {
                        RFGain[value].Items.Add((i * 4 + 22).ToString() + "dB");
                    }
                    // Low-power mode selects 38 dB whether AGC is on or off, while the
                    // high-accuracy manual case above selects 42 dB.
                    RFGain[value].SelectedIndex = 4;//射频增益选择38dB

                    PGAGain[value].Items.Clear();
                    PGAGain[value].Items.Add("自动调节");
                    PGAGain[value].SelectedIndex = 0;
                }
                else
                {
                    Target[value].Visibility = Visibility.Hidden;
                    RFGain[value].Items.Clear();
                    for (int i = 0; i < 6; i++)//射频增益由22开始 以4增益
                    {
                        RFGain[value].Items.Add((i * 4 + 22).ToString() + "dB");
                    }
                    RFGain[value].SelectedIndex = 4;//射频增益选择38dB

                    PGAGain[value].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[value].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[value].SelectedIndex = 0;//可编程增益增大器增益选择0 - 63.5dB
                }
            }
            RFGain[value].SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            PGAGain[value].SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            // The handlers are reattached before the recalculation. ChannelGain then runs for this
            // channel with the freshly rebuilt selections before Reg6_Count.
            LastStep(new int[] { 6 });       //保存寄存器值
            ChannelGain(value);
            Reg6_Count();    //AGC启动计数
            TipColor_Reset(new int[] { 6 });     //寄存器显示颜色更改
        }

        /// <summary>
        /// Fired by the RF or PGA gain box of a channel. ChannelGain for that channel runs first,
        /// then registers 3 through 6 are recomputed in ascending order.
        /// </summary>
        void GainChanged(object sender, System.EventArgs e)
        {
            int value;
            System.Windows.Controls.ComboBox TempSelect = (System.Windows.Controls.ComboBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            LastStep(new int[] { 3, 4, 5, 6 });       //保存寄存器值
            ChannelGain(value);
            Reg3_Count();
            Reg4_Count();    //增益计数
            Reg5_Count();
            Reg6_Count();
            TipColor_Reset(new int[] { 3, 4, 5, 6 });     //寄存器显示颜色更改
        }

        //TIA 增益计算
        void TIA_Change(int index)
        {
            // TIA_GAINATT for the channel is 2 with AGC on (3 for index 4) and 0 with AGC off.
            if (AGC[index].IsChecked == true)
            {
                if (index != 4)
                    TIA_GAINATT[index] = 2;
                else
                    TIA_GAINATT[index] = 3;
            }
            else
            {
                TIA_GAINATT[index] = 0;
            }
        }


        //晶振切换
        void CrystalChanged(object sender, System.EventArgs e)
        {
            //晶振切换的情况下，需要重算采样钟,时钟输出、倍频系数、本振输出、滤波器频点,TIA增益
            LastStep(new int[] { 1, 2, 3, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18 });// 保存寄存器1-3，9-18的值
            // Recalculation order: the sampling clock first, then both LO channels, registers 16
            // and 17, register 18, and finally registers 1 to 3. SamClock_Count can also change
            // the drive selection and calls Reg13to15_Count, which is why 13 to 15 are in the
            // saved list.
            SamClock_Count();   // 调用采样时钟计算
            Reg9to12_Count(1);  // 调用本振输出计算
            Reg9to12_Count(2);
            Reg16_17_Count();
            Reg18_Count();      // 调用倍频系数计算
            Reg1_Count();       // 调用滤波器频点计算
            Reg2_Count();
            Reg3_Count();
            TipColor_Reset(new int[] { 1, 2, 3, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18});    // 改变寄存器颜色
        }

        //本振输出文本框选中状态
        void LO_Click(object sender, RoutedEventArgs e)
        {
            int value;
            System.Windows.Controls.TextBox TempSelect = (System.Windows.Controls.TextBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            // Selects the whole LO text when the box is clicked, so the next keystroke replaces
            // the value instead of appending to it.
            LO[value].SelectAll();
        }

        void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }

        //本振输出文本框内容
        void LO_Changed(object sender, RoutedEventArgs e)
        {

            int value, min, max;
            System.Windows.Controls.TextBox TempSelect = (System.Windows.Controls.TextBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));

            // Channel 1 accepts 1100 to 1650; any other channel accepts 2200 to 2700.
            if (value == 1)     //本振输出范围限制
            {
                min = 1100;
                max = 1650;
            }
            else
            {
                min = 2200;
                max = 2700;
            }

            if (LO[value].Text != "")       
            {
                try
                {
                    // The typed value is classified as follows, taking channel 1 as the example.
                    // 1200 is in range: the box turns white and registers 9 and 10 are recomputed.
                    // 1700 is above range and turns red. 1050 is below range but at least 1000, so
                    // it turns red. 900, or a partial entry such as 12, stays white with no
                    // recalculation.
                    double text = Double.Parse(LO[value].Text);

                    if (text > max)
                    {
                        LO[value].Background = Brushes.Red;
                    }
                    else if (text >= min && text <= max)
                    {
                        LO[value].Background = Brushes.White;
                        // Register pair value*2+7 and value*2+8: channel 1 maps to registers 9 and
                        // 10, and channel 2 to registers 11 and 12.
                        LastStep(new int[] { value * 2 + 7, value * 2 + 8 });
                        Reg9to12_Count(value);
                        TipColor_Reset(new int[] { value * 2 + 7, value * 2 + 8 });
                    }
                    else if ((text < min) && (text >= 1000))
                    {
                        LO[value].Background = Brushes.Red;
                    }
                    else
                    {
                        LO[value].Background = Brushes.White;
                    }
                }
                catch
                {
                    // A parse failure shows a message and restores the channel's DefaultLO value.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[value].Text = (DefaultLO[value]).ToString();
                }
            }
        }

        void LO_Mode_Changed(object sender, RoutedEventArgs e)
        {
            int value;
            System.Windows.Controls.ComboBox TempSelect = (System.Windows.Controls.ComboBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));

            // LO_Mode index 0 shows the I/Q labels in normal order, and any other index swaps
            // them. Channels 1 and 2 are both relabeled, whichever channel's mode box fired.
            if(LO_Mode[value].SelectedIndex == 0)
            {
                for (int i = 1; i < 3; i++)
                {
                    CH_Label_PW_I_RX[i].Content = "I路";
                    CH_Label_PW_Q_RX[i].Content = "Q路";
                    CH_Label_PH_I_RX[i].Content = "I路";
                    CH_Label_PH_Q_RX[i].Content = "Q路";
                }
            }
            else
            {
                for (int i = 1; i < 3; i++)
                {
                    CH_Label_PW_I_RX[i].Content = "Q路";
                    CH_Label_PW_Q_RX[i].Content = "I路";
                    CH_Label_PH_I_RX[i].Content = "Q路";
                    CH_Label_PH_Q_RX[i].Content = "I路";
                }
            }

            LastStep(new int[] { 34, 40 });
            Reg37_Count();
            Reg44_Count();
            TipColor_Reset(new int[] {37, 44 });
        }

        //采样钟输出计算
        void SamClock_Count()
        {
            // Parses the sampling-clock text, may update the drive selection, then searches for an
            // output divider that places the VCO inside its window. It also writes FDR[0] and the
            // displayed VCO and divider.
            if (SamClock.Text != "")
            {
                try
                {
                    double ClockTemp_Value = Double.Parse(SamClock.Text);
                    int Temp = 15;
                    // Coarse drive table with Temp 0 to 3. For example, 50 is above 37 but not
                    // above 92, giving Temp 2 and drive index 3. The result is applied only when
                    // neither SamClockAuto nor SamClockMode2 is checked.
                    if (ClockTemp_Value <= 16)
                    {
                        Temp = 0;
                    }
                    else if (ClockTemp_Value <= 24)
                    {
                        Temp = 1;
                    }
                    else if (ClockTemp_Value <= 37)
                    {
                        Temp = 2;
                    }
                    else if (ClockTemp_Value <= 92)
                    {
                        Temp = 2;
                    }
                    else
                    {
                        Temp = 3;
                    }
                    if (SamClockAuto.IsChecked != true)
                    {
                        if (SamClockMode2.IsChecked != true)
                        {
                            SamClockDrive.SelectedIndex = Temp + 1;
                        }
                    }

                    // The reference frequency is the Crystal_Value entry at the index selected in
                    // Crystal[0].
                    double CalClockSource = Crystal_Value[Crystal[0].SelectedIndex];
                    // Only clocks from 10 to 130 get a divider search. Outside that range no VCO
                    // value, divider or message is produced.
                    if (ClockTemp_Value >= 10 && ClockTemp_Value <= 130)
                    {
                        bool CanBreak = false;
                        // First pass: try dividers 13 to 155, skipping 16. The first divider is
                        // accepted when VCO = clock × divider × 2 lies within 2800 to 3380 and
                        // FDR[0] = VCO / reference is an exact integer no larger than 8191 (2^13 −
                        // 1). For example, a clock of 80 first enters the window at divider 18
                        // (2880, since 17 gives 2720). With a reference of 40, FDR[0] = 72 and
                        // divider 18 is taken.
                        for (Int32 outdiv_cal = 13; outdiv_cal <= 155; outdiv_cal++)
                        {
                            if (outdiv_cal != 16)
                            {
                                double T_SamVCO = ClockTemp_Value * outdiv_cal * 2;
                                if (T_SamVCO >= 2800 && T_SamVCO <= 3380)
                                {
                                    FDR[0] = (T_SamVCO / CalClockSource);
                                    if (FDR[0] <= (Math.Pow(2, 13) - 1) && FDR[0] - (int)FDR[0] == 0)
                                    {
                                        CanBreak = true;
                                        SamVCO.Text = T_SamVCO.ToString() + "MHz";
                                        SamOutDIV.Text = outdiv_cal.ToString();
                                        Reg13to15_Count(outdiv_cal, FDR[0]);
                                        break;
                                    }
                                }
                            }
                        }
                        if (CanBreak == false)
                        {
                            // The second pass is reached only when no divider yields an integer
                            // ratio. It repeats the same search but accepts a fractional FDR[0],
                            // so the first divider inside the VCO window and within the 8191 limit
                            // wins.
                            for (Int32 outdiv_cal = 13; outdiv_cal <= 155; outdiv_cal++)
                            {
                                if (outdiv_cal != 16)
                                {
                                    double T_SamVCO = ClockTemp_Value * outdiv_cal * 2;
                                    if (T_SamVCO >= 2800 && T_SamVCO <= 3380)
                                    {
                                        FDR[0] = (T_SamVCO / CalClockSource);
                                        if (FDR[0] <= (Math.Pow(2, 13) - 1))
                                        {
                                            CanBreak = true;
                                            SamVCO.Text = T_SamVCO.ToString() + "MHz";
                                            SamOutDIV.Text = outdiv_cal.ToString();
                                            Reg13to15_Count(outdiv_cal, FDR[0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // A message appears only when neither pass found any usable divider.
                        if(CanBreak == false)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    // A parse failure resets the clock text to 80.
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "80";
                }
            }
        }

        void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            // Reg3_Count runs before SamClock_Count, and SamClock_Count may still change the drive
            // selection afterwards.
            LastStep(new int[] { 3, 13, 14, 15 });       //保存寄存器值
            Reg3_Count();    //ADC选择计数
            SamClock_Count();// 采样时钟计数
            TipColor_Reset(new int[] { 3, 13, 14, 15 });     //寄存器显示颜色更改
        }

        void SamClockDrive_Changed(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 3 });       //保存寄存器值
            Reg3_Count();    //ADC选择计数
            TipColor_Reset(new int[] { 3 });     //寄存器显示颜色更改
        }

        void SamCLockOutput_Changed(object sender, RoutedEventArgs e)
        {
            LastStep(new int[] { 2 });       //保存寄存器值
            Reg2_Count();    //采样时钟输出计数器
            TipColor_Reset(new int[] { 2 });     //寄存器显示颜色更改
        }

        void FilterMode_Changed(object sender, System.EventArgs e)
        {
            int value;
            System.Windows.Controls.ComboBox TempSelcet = (System.Windows.Controls.ComboBox)sender;
            value = Convert.ToInt32(TempSelcet.Name.Substring(TempSelcet.Name.Length - 1, 1));

            // FilterSetVal gets seven entries. Index 0 uses {1,1,1,2,1,1,1}; index 1 and every
            // higher index use {2,2,4,4,3,3,3}.
            if (FilterMode[value].SelectedIndex == 0)
            {
                FilterSetVal = new int[] { 1, 1, 1, 2, 1, 1, 1 };
            }
            else if (FilterMode[value].SelectedIndex == 1)
            {
                FilterSetVal = new int[] { 2, 2, 4, 4, 3, 3, 3 };
            }
            else
            {
                FilterSetVal = new int[] { 2, 2, 4, 4, 3, 3, 3 };
            }
            // Same seven-register set as CenterFreq_Changed, but here Reg37 runs before Reg38 and
            // Reg44 before Reg45.
            LastStep(new int[] { 4, 5, 21, 37, 38, 44, 45 });        //保存寄存器值
            ISEL_QT_Select(value);
            Reg4_Count();    //滤波器模式选择计算
            Reg5_Count();    //带通滤波器计算
            Reg21_Count();   //带通滤波器补充计算
            Reg37_Count();
            Reg38_Count();   //QT偏置电流计算
            Reg44_Count();
            Reg45_Count();
            TipColor_Reset(new int[] { 4, 5, 21, 37, 38, 44, 45 });  //寄存器显示颜色改变
        }

        void TargetChanged(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 1 });    //保存寄存器值  
            Reg1_Count();
            TipColor_Reset(new int[] { 1 });     //寄存器显示颜色更改
        }

        void SPI_Select_Changed(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 1 });    //保存寄存器值  
            Reg1_Count();
            TipColor_Reset(new int[] { 1 });     //寄存器显示颜色更改
        }

        void Crystal_Div_Click(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            // Register pair 7 + value*2 and the next one: channel 1 gives 9 and 10, and channel 2
            // gives 11 and 12. These are the same pairs LO_Changed uses.
            LastStep(new int[] { 7 + value * 2, 7 + value * 2 + 1 });       //保存寄存器值
            Reg9to12_Count(value);
            TipColor_Reset(new int[] { 7 + value * 2, 7 + value * 2 + 1 });     //寄存器显示颜色更改
        }

        /// <summary>
        /// Searches for the smallest DenominatorOffset at which the fractional part of each of
        /// FDR[0] through FDR[4], multiplied by (4194301 − offset), is a whole number to five
        /// decimal places.
        /// </summary>
        int DenominatorOffset_Count()
        {
            double[] BaseValue = new double[6];
            bool BreakCount = false;
            DenominatorOffset = 0;
            do
            {
                for (int i = 0; i <= 4; i++)
                {
                    // Example: a fractional part of 0.5 times 4194301 gives 2097150.5, remainder
                    // 0.5, which fails. With offset 1 the denominator is 4194300, the product is
                    // 2097150, and the remainder 0 passes.
                    BaseValue[i] = ((FDR[i] - FDR_int[i]) * (4194301 - DenominatorOffset)) % 1;
                    // Adding 0.000001 and rounding to five places turns a remainder just below 1,
                    // such as 0.9999995, into 1. The test below accepts that as whole too.
                    BaseValue[i] = Double.Parse((BaseValue[i] + 0.000001).ToString("0.00000"));
                }
                for (int i = 0; i <= 4; i++)
                {
                    // BreakCount ends true only if every one of the five remainders prints as 0 or
                    // 1. The first failing remainder breaks out with false.
                    if ((BaseValue[i].ToString() == "0") ||
                               (BaseValue[i].ToString() == "1"))
                    {
                        BreakCount = true;
                    }
                    else
                    {
                        BreakCount = false;
                        break;
                    }
                }
                if (BreakCount == true)
                    break;
                // Each failed offset shrinks the denominator by one. The loop can run up to
                // 4194301 times, each pass formatting and parsing five values.
                DenominatorOffset++;
            } while (DenominatorOffset < 4194301);
            if (BreakCount == false) DenominatorOffset = 0;     //分母减到0前都找不到，则不偏移
            // Register 18 is recalculated after the search, and the chosen offset is also returned
            // to the caller.
            LastStep(new int[] { 18 });              //保存寄存器值
            Reg18_Count();      // 调用倍频系数计算
            TipColor_Reset(new int[] { 18 });     //寄存器显示颜色更改
            return DenominatorOffset;
        }

        void Freq_Offset_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking Offset zeroes DenominatorOffset. Checking it leaves the current value as
            // it is, since no search runs in this handler.
            if (Offset.IsChecked == false)
            {
                DenominatorOffset = 0;
            }
            // Both LO channels, the sampling clock and register 18 are then recomputed, together
            // covering registers 9 to 18.
            LastStep(new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18 });              //保存寄存器值
            Reg9to12_Count(1);  // 调用本振输出计算
            Reg9to12_Count(2);
            SamClock_Count();   // 调用采样时钟计算
            Reg18_Count();      // 调用倍频系数计算
            TipColor_Reset(new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18 });     //寄存器显示颜色更改
        }

        void ADC_Driver_Changed(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 3 });       //保存寄存器值
            Reg3_Count();    //驱动计数
            TipColor_Reset(new int[] { 3 });     //寄存器显示颜色更改
        }

        void ADC_Fuction_Changed(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 3 });       //保存寄存器值
            Reg3_Count();    //ADC选择计数
            TipColor_Reset(new int[] { 3 });     //寄存器显示颜色更改
        }


        //增益选择逻辑
        void AGCReset(int index)
        {
            // Same rebuild as AGCMode, but it takes the channel index directly instead of reading
            // it from a sender, and it does not recalculate registers itself. GainChanged is
            // detached here and reattached at the end for the same reason.
            RFGain[index].SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            if (AGC_Mode.SelectedIndex != 0)// 高精度模式
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = System.Windows.Visibility.Visible;
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;

                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else//手动模式
                {
                    Target[index].Visibility = System.Windows.Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    // Its RF list differs from AGCMode's. Index 4 gets five items (24, 28, 32, 36,
                    // 40 dB) with item 4 selected; other indices get six items (20 to 40 dB) with
                    // item 5 selected. Either way the selection is 40 dB.
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)//射频增益由20开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 20).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;//射频增益选择40dB
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)//射频增益由24开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 24).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }

                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;//可编程增益增大器增益选择0 - 63.5dB

                }
            }
            else//降能耗模式
            {
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = System.Windows.Visibility.Visible;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)//射频增益由20开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 20).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;//射频增益选择40dB
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)//射频增益由24开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 24).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    // In low-power mode with AGC on, the RF gain stays a manual list while the PGA
                    // gain switches to the single automatic item.
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = System.Windows.Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)//射频增益由20开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 20).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;//射频增益选择40dB
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)//射频增益由24开始 以4增益
                        {
                            RFGain[index].Items.Add((i * 4 + 24).ToString() + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }

                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 128; i++)//可编程增益增大器增益选择0 - 63.5dB
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;


                }
            }
            RFGain[index].SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(GainChanged);
        }

        void ADCGain_Changed(object sender, System.EventArgs e)
        {
            LastStep(new int[] { 4, 5 });    //保存寄存器值
            Reg4_Count();   //电流计算
            Reg5_Count();   //电压计算
            TipColor_Reset(new int[] { 4, 5 });     //寄存器显示颜色更改
        }

        /// <summary>
        /// Rebuilds the gain boxes of channels 1 and 2 for the new mode, then saves, recomputes and
        /// recolors register 6.
        /// </summary>
        void AGC_Mode_Changed(object sender, System.EventArgs e)
        {
            AGCReset(1);
            AGCReset(2);
            LastStep(new int[] { 6 });    //保存寄存器值
            Reg6_Count(); //增益计算
            TipColor_Reset(new int[] { 6 });     //寄存器显示颜色更改
        }


        void LOSHARE_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        void LOExInput_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        void MixPhaseCal_SelectChanged(object sender, System.EventArgs e)
        {
            // Registers 71 to 74 are all saved and recomputed in ascending order.
            LastStep(new int[] { 71, 72, 73, 74 });    //保存寄存器值
            Reg71_Count();
            Reg72_Count();
            Reg73_Count();
            Reg74_Count();
            TipColor_Reset(new int[] { 71, 72, 73, 74 });     //寄存器显示颜色更改
        }

        void MixSwitch_Click(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
        }


        void PhaseCalSwitch_Click(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            if (PhaseCal_Switch[value].IsChecked == true)
            {
                PhaseCal_I_RX[value].IsEnabled = true; // 校准正路负路选择框I路
                PhaseCal_Q_RX[value].IsEnabled = true;// 正路负路选择框Q路
            }
            else
            {
                PhaseCal_I_RX[value].IsEnabled = false; // 校准正路负路选择框I路
                PhaseCal_Q_RX[value].IsEnabled = false;// 正路负路选择框Q路
            }
        }

        void SwitchClick_Enable_Binding(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            // With the channel switched on, each calibration group (mix, phase, RC-tune offset)
            // follows its own checkbox. With it off, all of them are disabled regardless of their
            // checkboxes. No registers are recalculated.
            if (Switch[value].IsChecked == true)
            {
                if (MixCal_Switch[value].IsChecked == true)//混频校准
                {
                    MixCal[value].IsEnabled = true;// 校准选择框
                    MixCal_I_RX[value].IsEnabled = true;  //校准微调控件
                    MixCal_Q_RX[value].IsEnabled = true;
                }
                else
                {
                    MixCal[value].IsEnabled = false;// 校准选择框
                    MixCal_I_RX[value].IsEnabled = false;  //校准微调控件
                    MixCal_Q_RX[value].IsEnabled = false;
                }
                if (PhaseCal_Switch[value].IsChecked == true)//相位校准
                {
                    PhaseCal_I_RX[value].IsEnabled = true; // 校准正路负路选择框I路
                    PhaseCal_Q_RX[value].IsEnabled = true;// 正路负路选择框Q路
                }
                else
                {
                    PhaseCal_I_RX[value].IsEnabled = false; // 校准正路负路选择框I路
                    PhaseCal_Q_RX[value].IsEnabled = false;// 正路负路选择框Q路
                }
                if (RCTUNE_Offset_Allow[value].IsChecked == true)
                {
                    RCTUNE_Offset[value].IsEnabled = true;
                }
                else
                {
                    RCTUNE_Offset[value].IsEnabled = false;
                }
            }
            else
            {
                MixCal[value].IsEnabled = false;// 校准选择框
                MixCal_I_RX[value].IsEnabled = false;  //校准微调控件
                MixCal_Q_RX[value].IsEnabled = false;
                PhaseCal_I_RX[value].IsEnabled = false; // 校准正路负路选择框I路
                PhaseCal_Q_RX[value].IsEnabled = false;// 正路负路选择框Q路
                RCTUNE_Offset[value].IsEnabled = false;
            }
        }

        void MixCal_SelectChanged(object sender, System.EventArgs e)//校准电压
        {
            // Only registers 71 and 73 are refreshed, a subset of those MixPhaseCal_SelectChanged
            // handles.
            LastStep(new int[] { 71, 73});    //保存寄存器值
            Reg71_Count();
            Reg73_Count();
            TipColor_Reset(new int[] { 71, 73 });     //寄存器显示颜色更改
        }

        void initEventTrig(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        void DVDD_IO_SelectChanged(object sender, System.EventArgs e)
        {

        }

        void Filter_Bypass_Click(object sender, RoutedEventArgs e)           // 初始化开关控件
        {
            //勾选滤波器旁路，则禁用中心、带宽选择
            int value;
            System.Windows.Controls.CheckBox TempSelect = (System.Windows.Controls.CheckBox)sender;
            value = Convert.ToInt32(TempSelect.Name.Substring(TempSelect.Name.Length - 1, 1));
            // Here the bypass checkbox alone decides the enabled state. The channel-switch state
            // is combined with it only in SwitchClick_RX.
            if (Filter_Bypass[value].IsChecked == true)
            {
                CenterFreq[value].IsEnabled = false; // 中心频率频率选择框
                BandWidth[value].IsEnabled = false;// 带宽选择框
            }
            else
            {
                CenterFreq[value].IsEnabled = true; // 中心频率频率选择框
                BandWidth[value].IsEnabled = true;// 带宽选择框
            }

            LastStep(new int[] { 34, 40 });       //保存寄存器值
            Reg37_Count();
            Reg44_Count();
            TipColor_Reset(new int[] { 37,44 });     //寄存器显示颜色更改
        }
    }
}
