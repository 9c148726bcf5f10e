/*
 * Builds the starting state of the RX3705/RX3707 settings window: it fills each combo box with its
 * option list and default, and copies the named controls into indexed arrays so that per-channel
 * code can address receive channels 1 and 2 (and, in some arrays, the TX or sample-clock control
 * at index 0) by number. Default_Load runs the whole sequence: it sets values, calls
 * ControlsBinding, then calls EventsAdd to attach handlers. It then fires simulated clicks so the
 * AGC and sample-clock handlers apply their initial state, and finally calls Regs_Count and
 * CompareText. TX_Power_Load fills the TX power list from a data table, and Tooltips adds hover
 * help.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace norvatec
{
    /// <summary>
    /// RX3705B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3705B_Function : Window
    {
        //界面初始化
        void Default_Load()
        {
            // ChipSerial 0 selects the RX3705 name and layout; any other value selects RX3707.
            ChipName = ChipSerial == 0 ? "RX3705" : "RX3707";
            if (ChipSerial == 0)
            {
                RN_Channel_Tab.Visibility = Visibility.Visible; RN_Channel_Tab.Header = "RN通道";
            }
            else
            {
                RN_Channel_Tab.Visibility = Visibility.Hidden; RN_Channel_Tab.Header = "";
                // The RN tab is hidden rather than removed on RX3707, so the selection moves to
                // the tab at index 1 so that the hidden tab is not the one shown.
                tabControl.SelectedIndex = 1;
            }
            TypeOfTrip.Content = ChipName;
            //*********端口配置**********//
            COM_ComboBox.Items.Clear();
            // The port list is rebuilt from the serial ports present when the window loads, so
            // devices plugged in later do not appear until this runs again.
            String[] ArrayPortName = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < ArrayPortName.Length; i++)
            {
                COM_ComboBox.Items.Add(ArrayPortName[i]);
            }
            // If setting the first port as the selection throws, a "no serial device" message box
            // is shown and loading goes on with no port chosen.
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
            // Index 1 makes four-wire SPI the default; index 0 is three-wire.
            SPI_Select.SelectedIndex = 1;
            //*********本振配置**********//
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[0] = LO_TX;
            // LO index 0 is the TX local oscillator and indices 1 and 2 are the two receive LOs;
            // each text box starts from the DefaultLO entry with the same index.
            for (int i = 0; i <= 2; i++)
            {
                LO[i].Text = DefaultLO[i].ToString();
            }
            //*********本振模式配置**********//
            LO_Mode[1] = LO_Mode_RX1;
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode_Copy[1] = LO_Mode_Copy_RX1;
            LO_Mode_Copy[2] = LO_Mode_Copy_RX2;
            // Only receive channels 1 and 2 have mode boxes, so the loop starts at 1. For each
            // channel it fills an IQ swap selector and a high/low LO selector, and both default to
            // index 1 (IQ swapped, low LO).
            for (int i = 1; i <= 2; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换"); LO_Mode[i].Items.Add("IQ交换");
                LO_Mode[i].SelectedIndex = 1;
                LO_Mode_Copy[i].Items.Clear();
                LO_Mode_Copy[i].Items.Add("高本振"); LO_Mode_Copy[i].Items.Add("低本振");
                // The IQ swap selector gets its items and selection but is hidden, so the selected
                // value is still present while the user cannot see it.
                LO_Mode[i].Visibility = Visibility.Hidden;
                LO_Mode_Copy[i].SelectedIndex = 1;
            }
            //*********时钟频率配置**********//
            SamClock.Text = "80";
            //*********开关配置**********//
            Switch[0] = SamClock_Switch;
            // Switch[0] is the sample-clock switch and slots 1 and 2 are the receive channel
            // switches; EventsAdd relies on this layout when it attaches SwitchClick to slot 0
            // alone.
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            //*********晶振频率配置控件**********//
            //参考钟0
            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            Crystal[3] = Crystal_TX;
            // All four crystal boxes (sample clock 0, RX1, RX2 and TX 3) get the same 12 entries
            // from Crystal_Value and start on the first one.
            for (int i = 0; i < 4; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 12; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }
            //*********参考钟粗调配置**********//
            RCTUNE_Offset[1] = RCTUNE_Offset1;
            RCTUNE_Offset[2] = RCTUNE_Offset2;
            RCTUNE_Offset_Allow[1] = RCTUNE_Offset_Allow1;
            RCTUNE_Offset_Allow[2] = RCTUNE_Offset_Allow2;
            for (int i = 1; i <= 2; i++)
            {
                RCTUNE_Offset_Allow[i].IsChecked = false;
                RCTUNE_Offset[i].Items.Clear();
                // j runs from 7 down to -7, which gives 15 items in the order "+7" … "+1", "0",
                // "-1" … "-7". Positive values get an explicit plus sign because int.ToString adds
                // none.
                for (int j = 7; j >= -7; j--)
                {
                    if (j > 0) { RCTUNE_Offset[i].Items.Add("+" + j.ToString()); }
                    else RCTUNE_Offset[i].Items.Add(j.ToString());
                }
                RCTUNE_Offset[i].IsEnabled = false;
            }
            // With that order, index 7 is "0" for RX1 and index 10 is "-3" for RX2. The offset
            // boxes stay disabled while their allow boxes are unchecked.
            RCTUNE_Offset[1].SelectedIndex = 7; RCTUNE_Offset[2].SelectedIndex = 10;

            //*********软件AGC使能配置**********//
            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;
            //*********AGC目标功率配置**********//
            Target[1] = Target1;
            Target[2] = Target2;
            for (int i = 1; i <= 2; i++)
            {
                Target[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                // Entry j shows -12.5 + 0.5·j dBm, so the 32 entries run from -12.5 to +3.0 dBm.
                // For example, j = 20 gives -2.5 dBm.
                for (int j = 0; j < 32; j++)
                {
                    ComboBoxItem comboboxItem = new ComboBoxItem();
                    comboboxItem.Content = (-12.5 + 0.5 * j).ToString("0.0") + "dBm";
                    // Entries 0–4 (-12.5 to -10.5) and 26–31 (+0.5 to +3.0) are collapsed but kept
                    // in the list. The visible choices therefore run from -10.0 to 0.0 dBm, while
                    // item indices still match j.
                    if (j <= 4 || j >= 26)
                    {
                        comboboxItem.Visibility = Visibility.Collapsed;
                    }
                    Target[i].Items.Add(comboboxItem);
                }
                // Index 20 makes -2.5 dBm the default target. The target boxes are hidden at this
                // point.
                Target[i].SelectedIndex = 20;
            }
            //*********模拟增益配置**********//
            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            //*********数字增益配置**********//
            DigGain[1] = DigGain_RX1;
            DigGain[2] = DigGain_RX2;
            //*********低噪放增益配置**********//
            RFGain_RX_copy1.Items.Clear();
            // The "_copy" gain boxes hold only the single "auto control" entry and start hidden,
            // so each channel has a placeholder ready to show in place of the manual RF and PGA
            // gain boxes.
            RFGain_RX_copy1.Items.Add("自动控制");
            RFGain_RX_copy1.SelectedIndex = 0;
            RFGain_RX_copy1.Visibility = Visibility.Hidden;
            //*********可控增益控件配置**********//
            PGAGain_RX_copy1.Items.Clear();
            PGAGain_RX_copy1.Items.Add("自动控制");
            PGAGain_RX_copy1.SelectedIndex = 0;
            PGAGain_RX_copy1.Visibility = Visibility.Hidden;

            RFGain_RX_copy2.Items.Clear();
            RFGain_RX_copy2.Items.Add("自动控制");
            RFGain_RX_copy2.SelectedIndex = 0;
            RFGain_RX_copy2.Visibility = Visibility.Hidden;
            //*********可控增益控件配置**********//
            PGAGain_RX_copy2.Items.Clear();
            PGAGain_RX_copy2.Items.Add("自动控制");
            PGAGain_RX_copy2.SelectedIndex = 0;
            PGAGain_RX_copy2.Visibility = Visibility.Hidden;

            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            OBFGain[1] = OBFGain_RX1;
            OBFGain[2] = OBFGain_RX2;
            ADCGain[1] = ADCGain_RX1;
            ADCGain[2] = ADCGain_RX2;
            // For each receive channel this fills the four gain stages and sets their defaults
            // before calling ChannelGain, so ChannelGain sees a complete selection for that
            // channel.
            for (int i = 1; i <= 2; i++)
            {
                //LNA射频增益控件
                RFGain[i].Items.Clear();
                for (int j = 0; j < 6; j++)
                {
                    // LNA gain steps by 4 dB from 22 dB, giving 22, 26, 30, 34, 38 and 42 dB; the
                    // default index 5 is 42 dB.
                    RFGain[i].Items.Add((j * 4 + 22) + "dB");
                }
                RFGain[i].SelectedIndex = 5;
                //可控增益控件
                PGAGain[i].Items.Clear();
                for (int j = 0; j < 128; j++)
                {
                    // PGA gain has 128 half-dB steps from 0.0 to 63.5 dB. OBF gain runs 0–7 dB in
                    // 1 dB steps, and ADC gain runs 0.0–3.5 dB in 0.5 dB steps. All three start at
                    // 0.
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
                //数模接口接口驱动模块OBF增益控件
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 8; j++)
                {
                    OBFGain[i].Items.Add(j + "dB");
                }
                OBFGain[i].SelectedIndex = 0;
                //模数接口ADC增益控件
                ADCGain[i].Items.Clear();
                for (int j = 0; j < 8; j++)
                {
                    ADCGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                ADCGain[i].SelectedIndex = 0;
                ChannelGain(i);
            }
            //*********前置滤波器中频频率配置**********//
            CenterFreq[1] = CenterFreq1;
            CenterFreq[2] = CenterFreq2;
            //*********前置滤波器带宽配置**********//
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            // Channel 1 takes its center frequencies from CenterFreq_Value and channel 2 takes
            // them from CenterFreq_RN_Value, so the two channels are set up in separate
            // single-pass loops.
            for (int i = 1; i <= 1; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < CenterFreq_Value.Length; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 1;
                // RX1's bandwidth list is not filled here. FilterBW_Reset(1) runs after the center
                // frequency selection is made, and the RX1 bandwidth selection is set only later,
                // after both loops.
                FilterBW_Reset(i);
            }
            // RX2's bandwidth list holds only the two BandWidth_RN_Value_BPF entries.
            for (int i = 2; i <= 2; i++)
            {
                CenterFreq[i].Items.Clear();
                for (int j = 0; j < CenterFreq_RN_Value.Length; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_RN_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 1;
                BandWidth[i].Items.Clear();
                BandWidth[i].Items.Add(BandWidth_RN_Value_BPF[0].ToString() + "MHz");
                BandWidth[i].Items.Add(BandWidth_RN_Value_BPF[1].ToString() + "MHz");
            }
            // The RX1 bandwidth defaults to its first entry and RX2 to its second.
            BandWidth[1].SelectedIndex = 0; BandWidth[2].SelectedIndex = 1;
            //*********前置滤波器模式配置**********//
            FilterMode[1] = FilterMode1;
            FilterMode[2] = FilterMode2;
            for (int i = 1; i <= 2; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("常规");
                // The third filter mode is added as a collapsed ComboBoxItem, so it keeps index 2
                // while users can pick only low-power (0) or normal (1).
                ComboBoxItem comboboxItem = new ComboBoxItem();
                comboboxItem.Content = "高线性";
                comboboxItem.Visibility = Visibility.Collapsed;
                FilterMode[i].Items.Add(comboboxItem);
                FilterMode[i].SelectedIndex = 0;
                // ISEL_QT_Select runs for each channel after the low-power mode (index 0) has been
                // selected.
                ISEL_QT_Select(i);
            }
            //*********输出模式配置**********//
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            // RX1 offers six output modes, analog and 4-bit digital for I, Q and IQ, and defaults
            // to index 2, IQ analog.
            for (int i = 1; i <= 1; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出"); OutputMode[i].Items.Add("Q 路模拟输出");
                OutputMode[i].Items.Add("IQ 路模拟输出"); OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出"); OutputMode[i].Items.Add("IQ 路4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }
            // RX2 offers only I-path outputs: analog, 4-bit and 6-bit digital. It defaults to
            // analog, so its indices do not match RX1's.
            for (int i = 2; i <= 2; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出"); OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("I 路6Bit数字输出");
                OutputMode[i].SelectedIndex = 0;
            }
            //*********晶振频率分频**********//
            Crystal_Div[1] = Crystal_Div_1;
            Crystal_Div[2] = Crystal_Div_2;
            Crystal_Div[0] = Crystal_Div_0;
            // All three crystal divider boxes (index 0 is the TX one) start unchecked.
            for (int i = 0; i <= 2; i++)
            {
                Crystal_Div[i].IsChecked = false;
            }
            //*********ADC数字接口输出驱动控件**********//
            ADC_Driver.Items.Clear();
            for (int i = 0; i < 16; i++)
            {
                // Each item is the 4-bit binary form of its own index, "0000" to "1111", so the
                // selected index equals the drive code. Index 2 gives "0010".
                ADC_Driver.Items.Add(Convert.ToString(i, 2).PadLeft(4, '0'));
            }
            ADC_Driver.SelectedIndex = 2;
            //*********ADC数字输出编码控件**********//
            ADC_OM.Items.Clear();
            ADC_OM.Items.Add("偏移码"); ADC_OM.Items.Add("补码"); ADC_OM.Items.Add("sign mag");
            ADC_OM.SelectedIndex = 1;
            //*********ADC数字使能采样时钟边沿控件**********//
            ADC_EDGE.Items.Clear();
            ADC_EDGE.Items.Add("下降沿"); ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;
            //*********AGC模式控制**********//
            AGC_Mode.Items.Clear();
            AGC_Mode.Items.Add("LNA手动控制,PGA自动控制"); AGC_Mode.Items.Add("单环模式"); AGC_Mode.Items.Add("双环模式");
            // Double-loop mode is the default AGC mode. The AGC switches are checked and applied
            // later, after the handlers are attached.
            AGC_Mode.SelectedIndex = 2;
            //*********本振资源共用**********//
            LO_Share.IsChecked = false;
            //*********外部本振输入**********//
            LO_ExInput.IsChecked = false;
            //*********采样时钟驱动**********//
            SamClockDrive.Items.Clear();
            for (int i = 0; i < 32; i++)
            {
                // As with the ADC drive list, items are the binary form of their index, here
                // padded to 5 bits for 32 codes; index 6 gives "00110".
                SamClockDrive.Items.Add(Convert.ToString(i, 2).PadLeft(5, '0'));
            }
            SamClockDrive.SelectedIndex = 6;
            //*********本地全局控件映射配置-初始化*********//
            MixCal_Switch[1] = MixCal_Switch1; MixCal_Switch[2] = MixCal_Switch2;
            PhaseCal_Switch[1] = PhaseCal_Switch1; PhaseCal_Switch[2] = PhaseCal_Switch2;
            MixCal[1] = MixCal1; MixCal[2] = MixCal2;
            MixCal_I_RX[1] = MixCal_I_RX1; MixCal_I_RX[2] = MixCal_I_RX2;
            MixCal_Q_RX[1] = MixCal_Q_RX1; MixCal_Q_RX[2] = MixCal_Q_RX2;
            PhaseCal_I_RX[1] = PhaseCal_I_RX1; PhaseCal_I_RX[2] = PhaseCal_I_RX2;
            PhaseCal_Q_RX[1] = PhaseCal_Q_RX1; PhaseCal_Q_RX[2] = PhaseCal_Q_RX2;
            // The calibration switches start off, mixer calibration defaults to amplitude mode,
            // the mixer I/Q code lists run 0–34 and the phase lists 0–15, and every code starts at
            // 0.
            for (int i = 1; i <= 2; i++)
            {
                MixCal_Switch[i].IsChecked = false;
                PhaseCal_Switch[i].IsChecked = false;
                MixCal[i].Items.Clear();
                MixCal[i].Items.Add("幅度校准"); MixCal[i].Items.Add("IIP2校准");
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
                MixCal_I_RX[i].SelectedIndex = 0;
                MixCal_Q_RX[i].SelectedIndex = 0;
                PhaseCal_I_RX[i].SelectedIndex = 0;
                PhaseCal_Q_RX[i].SelectedIndex = 0;
            }

            // These label arrays are only filled here and left unchanged, so channel code
            // elsewhere can reach the I/Q power and phase labels by channel number.
            CH_Label_PW_I_RX[1] = CH_Label_PW_I_RX1; CH_Label_PW_I_RX[2] = CH_Label_PW_I_RX2;
            CH_Label_PW_Q_RX[1] = CH_Label_PW_Q_RX1; CH_Label_PW_Q_RX[2] = CH_Label_PW_Q_RX2;
            CH_Label_PH_I_RX[1] = CH_Label_PH_I_RX1; CH_Label_PH_I_RX[2] = CH_Label_PH_I_RX2;
            CH_Label_PH_Q_RX[1] = CH_Label_PH_Q_RX1; CH_Label_PH_Q_RX[2] = CH_Label_PH_Q_RX2;

            Filter_Bypass[1] = Filter_Bypass1; Filter_Bypass[2] = Filter_Bypass2;
            Filter_Cap_Sel.Items.Clear(); Filter_Cap_Sel.Items.Add("片外"); Filter_Cap_Sel.Items.Add("片内");
            Filter_Cap_Sel.SelectedIndex = 1;
            // TX_LO_Mode starts checked, with the first preset TX LO frequency and the 4.08 MHz TX
            // bandwidth (index 1) selected.
            TX_LO_Mode.IsChecked = true;
            TX_LO_Select.Items.Clear();
            TX_LO_Select.Items.Add("1615.68"); TX_LO_Select.Items.Add("1614.26"); TX_LO_Select.Items.Add("1618.34");
            TX_LO_Select.Items.Add("1622.42"); TX_LO_Select.Items.Add("1624.524"); TX_LO_Select.Items.Add("1673.628");
            TX_LO_Select.SelectedIndex = 0;
            TX_BW.Items.Clear();
            TX_BW.Items.Add("1.63MHz"); TX_BW.Items.Add("4.08MHz"); TX_BW.Items.Add("8.1MHz");
            TX_BW.SelectedIndex = 1;
            // TX_Power_Load runs before ControlsBinding and EventsAdd, so its default selection
            // does not raise TX_GainChanged.
            TX_Power_Load();
            for (int i = 1; i <= 2; i++)
            {
                Filter_Bypass[i].IsChecked = false;
            }

            //*********本地全局控件映射配置（初始化完成）*********//
            ControlsBinding();
            // The calibration selectors are disabled after ControlsBinding, when the control
            // mapping is complete. They start unusable to match the unchecked calibration
            // switches.
            for (int i = 1; i <= 2; i++)
            {
                MixCal[i].IsEnabled = false;
                MixCal_I_RX[i].IsEnabled = false;
                MixCal_Q_RX[i].IsEnabled = false;
                PhaseCal_I_RX[i].IsEnabled = false;
                PhaseCal_Q_RX[i].IsEnabled = false;
            }
            //*********控件事件绑定*********//
            EventsAdd();
            // EventsAdd must run before this point: each AGC switch is checked, and then
            // ClickEvent is raised on it directly. That runs the attached AGCMode handler without
            // toggling IsChecked, so the AGC state is applied once while the box stays checked. A
            // raised click on SamClock_Switch likewise runs SwitchClick for the sample clock as it
            // stands.
            for (int i = 1; i <= 2; i++)
            {
                AGC[i].IsChecked = true;
                AGC[i].RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
            //*********添加工具提示Tooltips*********//
            Tooltips();
            //*********初始化采样时钟状态*******//
            SamClock_Switch.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            //*********初始化寄存器数量*********//
            Regs_Count();
            //*********初始化比对寄存器文本*********//
            CompareText();
        }
        //TX动态配置
        void TX_Power_Load()
        {
            //TX增益数组初始化
            TX_Power_DataLoad();
            //TX增益控件初始化
            TX_Power_bw1.Items.Clear();
            for (int i = 0; i < 35; i++)
            {
                // The table is read until its first null in column 0, up to 35 rows, so shorter
                // power tables produce shorter lists.
                if (TX_Power_dataTable[i, 0] == null) break;
                // Parsing and reprinting puts each value in double's default text format, so "5.0"
                // shows as "5dBm".
                TX_Power_bw1.Items.Add(double.Parse(TX_Power_dataTable[i, 0]).ToString() + "dBm");
            }
            // Index 16, the 17th power entry, is the default TX power.
            TX_Power_bw1.SelectedIndex = 16;
        }
        //工具提示Tooltips
        void Tooltips()
        {
            // Tooltips for channel-indexed controls are set in a loop over channels 1 and 2 only,
            // so the index-0 (TX or sample-clock) and index-3 entries of these arrays get none
            // here.
            for (int i = 1; i <= 2; i++)
            {
                //开关控件
                Switch[i].ToolTip = "勾选表示通道打开\n反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";
                CenterFreq[i].ToolTip = "滤波器可以分为低通模式和带通模式\n滤波器中心频点为0MHz时为低通模式\n其他状态为带通模式";
                OutputMode[i].ToolTip = "“I路模拟输出”指通道为I路单独输出，输出信号为模拟差分信号";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
                LO_TX.ToolTip = "支持本振范围1450~1750MHz";
            }
            // Each receive LO gets its own range hint, because the two channels cover different
            // bands.
            LO[1].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[2].ToolTip = "支持本振范围2.2GHz~2.7GHz";
            SamClock.ToolTip = "支持采样钟范围10MHz~130MHz";
            AGC_Mode.ToolTip = "单环模式：LNA、PGA共为一个环路控制";
        }
        //事件添加
        void EventsAdd()
        {
            // Most combo boxes react on DropDownClosed, which fires when the user closes the list
            // and not on programmatic SelectedIndex changes. The LO mode, calibration and RCTUNE
            // boxes use SelectionChanged, which fires on every selection change, including ones
            // made in code.
            for (int i = 1; i <= 2; i++)
            {
                CenterFreq[i].DropDownClosed += new EventHandler(CenterFreq_Changed);
                OutputMode[i].DropDownClosed += new EventHandler(OutputModeChanged);
                BandWidth[i].DropDownClosed += new EventHandler(BandWidth_Changed);
                // Channel switches carry two Click handlers: SwitchClick_RX and then
                // SwitchClick_Enable_Binding, which the calibration switches share.
                Switch[i].Click += new RoutedEventHandler(SwitchClick_RX);
                Switch[i].Click += new RoutedEventHandler(SwitchClick_Enable_Binding);
                MixCal_Switch[i].Click += new RoutedEventHandler(SwitchClick_Enable_Binding);
                PhaseCal_Switch[i].Click += new RoutedEventHandler(SwitchClick_Enable_Binding);
                AGC[i].Click += new RoutedEventHandler(AGCMode);
                RFGain[i].DropDownClosed += new EventHandler(GainChanged);
                PGAGain[i].DropDownClosed += new EventHandler(GainChanged);
                OBFGain[i].DropDownClosed += new EventHandler(GainChanged);
                Crystal[i].DropDownClosed += new EventHandler(CrystalChanged);
                LO[i].GotMouseCapture += new System.Windows.Input.MouseEventHandler(LO_Click);
                LO[i].TextChanged += new TextChangedEventHandler(LO_Changed);
                LO_Mode[i].SelectionChanged += new SelectionChangedEventHandler(LO_Mode_Changed);
                FilterMode[i].DropDownClosed += new EventHandler(FilterMode_Changed);
                Target[i].DropDownClosed += new EventHandler(TargetChanged);
                ADCGain[i].DropDownClosed += new EventHandler(ADCGain_Changed);
                MixCal[i].SelectionChanged += new SelectionChangedEventHandler(MixCal_SelectChanged);
                MixCal_I_RX[i].SelectionChanged += new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                MixCal_Q_RX[i].SelectionChanged += new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                PhaseCal_I_RX[i].SelectionChanged += new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                PhaseCal_Q_RX[i].SelectionChanged += new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                Filter_Bypass[i].Click += new RoutedEventHandler(Filter_Bypass_Click);
                RCTUNE_Offset_Allow[i].Click += new RoutedEventHandler(RCTUNE_Offset_Allow_Click);
                RCTUNE_Offset[i].SelectionChanged += new SelectionChangedEventHandler(RCTUNE_Offset_SelectChanged);
            }
            // Index 0 of Switch is SamClock_Switch, so the sample-clock switch gets SwitchClick
            // instead of the channel handlers.
            int i_ = 0;
            Switch[i_].Click += new RoutedEventHandler(SwitchClick);
            // Crystal slots 0 and 3 sit outside the 1–2 channel loop and are wired to the same
            // CrystalChanged handler here.
            Crystal[0].DropDownClosed += new EventHandler(CrystalChanged);
            Crystal[3].DropDownClosed += new EventHandler(CrystalChanged);
            SamClock.GotMouseCapture += new System.Windows.Input.MouseEventHandler(SamClock_Click);
            SamClock.TextChanged += new TextChangedEventHandler(SamClock_TextChanged);
            SamClockDrive.DropDownClosed += new EventHandler(SamClockDrive_Changed);
            SamClockMode1.Click += new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode2.Click += new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode3.Click += new RoutedEventHandler(SamClockMode_Changed);
            SPI_Select.DropDownClosed += new EventHandler(SPI_Select_Changed);
            // Only the receive dividers 1 and 2 get Crystal_Div_Click; divider 0 is the TX one and
            // gets TX_Crystal_Div_Click below.
            for (int i = 1; i <= 2; i++)
            {
                Crystal_Div[i].Click += new RoutedEventHandler(Crystal_Div_Click);
            }
            Offset.Click += new RoutedEventHandler(Freq_Offset_Click);
            ADC_Driver.DropDownClosed += new EventHandler(ADC_Driver_Changed);
            ADC_EDGE.DropDownClosed += new EventHandler(ADC_Fuction_Changed);
            ADC_OM.DropDownClosed += new EventHandler(ADC_Fuction_Changed);
            AGC_Mode.DropDownClosed += new EventHandler(AGC_Mode_Changed);
            LO_Share.Click += new RoutedEventHandler(LOSHARE_Click);
            LO_ExInput.Click += new RoutedEventHandler(LOExInput_Click);
            LO_TX.GotMouseCapture += new System.Windows.Input.MouseEventHandler(TX_LO_Click);
            LO_TX.TextChanged += new TextChangedEventHandler(TX_LO_Changed);
            TX_BW.DropDownClosed += new EventHandler(TX_BW_Changed);
            Crystal_Div_0.Click += new RoutedEventHandler(TX_Crystal_Div_Click);
            Switch_TX_SPI.Click += new RoutedEventHandler(Switch_TX_SPI_Click);
            Switch_TX.Click += new RoutedEventHandler(Switch_TX_Click);
            List_SaveButton.Click += new RoutedEventHandler(Save_ListButton_Click);
            TX_Power_bw1.DropDownClosed += new EventHandler(TX_GainChanged);
            Filter_Cap_Sel.SelectionChanged += new SelectionChangedEventHandler(Filter_Cap_SelectedChanged);
            TX_LO_Select.SelectionChanged += new SelectionChangedEventHandler(TX_LO_SelectedChaneged);
            TX_LO_Mode.Click += new RoutedEventHandler(TX_LO_Mode_Chaneged);
        }
        //事件移除
        void EventsRemove()
        {
        }
    }
}
