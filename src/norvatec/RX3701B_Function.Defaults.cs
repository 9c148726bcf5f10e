/*
 * Fills the RX3701B window with its start-up state and wires its controls. Default_Load first
 * gathers the named per-channel controls into shared arrays, mostly indexed 1 to 4 for the receive
 * channels, with index 0 and sometimes 5 used for the sample clock and transmit controls. It then
 * fills each combo box's items and picks a default selection. Only after that does it call
 * ControlsBinding, EventsAdd, Tooltips and the register helpers. Tooltips and EventsAdd read those
 * arrays, so they must run after the arrays are filled, and the handlers added in EventsAdd are
 * not yet attached while the defaults are being set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Markup;
using System.IO.Ports;
using System.IO;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Runs the whole start-up sequence. The order matters: arrays are filled before any helper
        /// indexes them, and selections are made before event handlers exist, so setting
        /// SelectedIndex here does not trigger the handlers that EventsAdd registers.
        /// </summary>
        private void Default_Load()
        {
            //主界面参数加载
            TypeOfTrip.Content = "RX3701";

            //串口初始化选择
            COM_ComboBox.Items.Clear();
            // The port list is read once at load, so a serial device plugged in later does not
            // appear until this list is filled again.
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                COM_ComboBox.Items.Add(ports[i]);
            }
            // The error box appears only if assigning the first port throws; when it doesn't, the
            // combo simply ends up with whatever selection WPF allows for an empty list.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }

            //SPI选择
            SPI_Select.Items.Clear();
            // Index 0 is three-wire SPI and index 1 is four-wire SPI; four-wire is the default.
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            SPI_Select.SelectedIndex = 1;

            //预置参数初始化
            //本振参数加载
            LO[0] = LO_TX;
            // Slot 0 of LO is the transmit local-oscillator box and slots 1 to 4 are the receive
            // channels. Each box's text comes from DefaultLO at the same index, so DefaultLO needs
            // at least five entries.
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[3] = LO_RX3;
            LO[4] = LO_RX4;
            LO[0].Text = DefaultLO[0].ToString();
            for (int i = 1; i <= 4; i++)
            {
                LO[i].Text = DefaultLO[i].ToString();
            }
            // LO_Mode has no slot 0; only the receive channels get a mode selector.
            LO_Mode[1] = LO_Mode_RX1;
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode[3] = LO_Mode_RX3;
            LO_Mode[4] = LO_Mode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                LO_Mode[i].Items.Clear();
                // Channel 2 offers IQ swap choices (no swap / swap) instead of high/low LO.
                // Channel 1 defaults to index 0 (high LO); channels 3 and 4 default to index 1
                // (low LO), and channel 2 defaults to index 1, which is IQ swapped.
                if (i != 2)
                {
                    LO_Mode[i].Items.Add("高本振");
                    LO_Mode[i].Items.Add("低本振");
                }
                else
                {
                    LO_Mode[i].Items.Add("IQ不交换");
                    LO_Mode[i].Items.Add("IQ交换");
                }
                if (i == 1)
                    LO_Mode[i].SelectedIndex = 0;
                else
                    LO_Mode[i].SelectedIndex = 1;
            }
            // The sample clock text is in MHz, matching the 10 MHz to 190 MHz range given in its
            // tooltip.
            SamClock.Text = "80";
            //时钟和通道开关
            Switch[0] = SamClock_Switch;
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            Switch[3] = Switch_RX3;
            Switch[4] = Switch_RX4;
            Switch[5] = Switch_TX;

            //各通道参考钟加载
            Crystal[0] = Crystal_Sam0;
            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            Crystal[3] = Crystal_RX3;
            Crystal[4] = Crystal_RX4;
            Crystal[5] = Crystal_TX;
            // All six reference-clock combos get the same eleven entries from Crystal_Value, so
            // that table needs at least eleven values. Each starts at its first entry.
            for (int i = 0; i <= 5; i++)
            {
                Crystal[i].Items.Clear();
                for (int j = 0; j < 11; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j] + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }
            //AGC开关加载
            AGC[1] = AGCSwitch_RX1;
            AGC[2] = AGCSwitch_RX2;
            AGC[3] = AGCSwitch_RX3;
            AGC[4] = AGCSwitch_RX4;

            //AGC目标值显示
            Target[1] = Target1;
            Target[2] = Target2;
            Target[3] = Target3;
            Target[4] = Target4;
            Target_show[1] = Target1_show;
            Target_show[2] = Target2_show;
            Target_show[3] = Target3_show;
            Target_show[4] = Target4_show;
            for (int i = 1; i <= 4; i++)
            {
                //屏蔽掉该功能，后续有需要再加
                Target[i].Visibility = Visibility.Hidden;
                Target_show[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                Target_show[i].Items.Clear();
                for (int k = 0; k < 16; k++)
                {
                    // Gives 16 items from -7.5 to 0.0 in 0.5 dB steps. For example, k = 9 gives
                    // -7.5 + 4.5 = "-3.0dBm".
                    Target[i].Items.Add(((-7.5 + 0.5 * k).ToString("0.0") + "dBm"));
                }
                // Target_show also gets 16 items, so its indexes line up with Target's. Indexes 0
                // to 8 all read "-3.0 dBm" and 9 to 15 run from -3.0 to 0.0. This matches the
                // tooltip rule that targets below -3 dBm come out as -3 dBm.
                for (int k = 0; k < 9; k++)
                {
                    Target_show[i].Items.Add("-3.0 dBm");
                }
                for (int k = 0; k < 7; k++)
                {
                    Target_show[i].Items.Add(((-3.0 + 0.5 * k).ToString("0.0") + "dBm"));
                }
                // Index 9 is -3.0 dBm. It is set before the binding is created, so the bound
                // display picks up the same index.
                Target[i].SelectedIndex = 9;
                Binding bind_target = new Binding()
                {
                    Source = Target[i],
                    Path = new PropertyPath("SelectedIndex")   //对应绑定项名称
                };
                // Binds the display combo's SelectedIndex to the target combo's index, so choosing
                // -5.0 dBm (index 5) shows "-3.0 dBm" and choosing -1.5 dBm (index 12) shows
                // "-1.5dBm".
                Target_show[i].SetBinding(Selector.SelectedIndexProperty, bind_target);
            }

            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            AngGain[3] = AngGain_RX3;
            AngGain[4] = AngGain_RX4;
            DigGain[1] = DigGain_RX1;
            DigGain[2] = DigGain_RX2;
            DigGain[3] = DigGain_RX3;
            DigGain[4] = DigGain_RX4;
            //RF增益加载
            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            RFGain[3] = RFGain_RX3;
            RFGain[4] = RFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                RFGain[i].Items.Clear();
                // The arithmetic k * 4 + 24 runs before the string join, so k = 2 gives "32dB".
                // Channel 4 lists 24 to 40 dB in five steps, and the others list 20 to 40 dB in
                // six steps. Both default to their last entry, 40 dB.
                if (i == 4)     //通道4上限24dB
                {
                    for (int k = 0; k < 5; k++)
                    {
                        RFGain[i].Items.Add(k * 4+24 + "dB");
                    }
                    RFGain[i].SelectedIndex = 4;
                }
                else
                {
                    for (int k = 0; k < 6; k++)
                    {
                        RFGain[i].Items.Add(k * 4+20 + "dB");
                    }
                    RFGain[i].SelectedIndex = 5;
                }
            }

            //IF Amp增益加载
            IFAGain[1] = IFAGain_RX1;
            IFAGain[2] = IFAGain_RX2;
            IFAGain[3] = IFAGain_RX3;
            IFAGain[4] = IFAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                IFAGain[i].Items.Clear();
                for (int k = 0; k < 5; k++)
                {
                    // Lists 0, 4, 8, 12 and 16 dB; every channel starts at 0 dB.
                    IFAGain[i].Items.Add(k * 4 + "dB");
                }
                IFAGain[i].SelectedIndex = 0;
            }

            //PGA增益加载
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            PGAGain[3] = PGAGain_RX3;
            PGAGain[4] = PGAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                PGAGain[i].Items.Clear();
                // 96 half-dB steps give 0.0 to 47.5 dB, so a selected index is the PGA gain times
                // two.
                for (int k = 0; k < 96; k++)
                {
                    PGAGain[i].Items.Add((k * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }

            //模拟输出驱动增益
            OBFGain[1] = OBFGain_RX1;
            OBFGain[2] = OBFGain_RX2;
            OBFGain[3] = OBFGain_RX3;
            OBFGain[4] = OBFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OBFGain[i].Items.Clear();
                for (int j = 0; j < 8; j++)
                {
                    // Output-driver gain runs from 0 to 7 dB in 1 dB steps; index equals dB.
                    OBFGain[i].Items.Add(j + "dB");
                }
                OBFGain[i].SelectedIndex = 0;
            }

            //ADC增益加载
            ADCGain[1] = ADCGain_RX1;
            ADCGain[2] = ADCGain_RX2;
            ADCGain[3] = ADCGain_RX3;
            ADCGain[4] = ADCGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                ADCGain[i].Items.Clear();
                for (int j = 0; j <= 7; j++)
                {
                    // Eight entries from 0.0 to 3.5 dB, so the index is twice the ADC gain.
                    ADCGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                ADCGain[i].SelectedIndex = 0;
            }

            //中心频点选择
            CenterFreq[1] = CenterFreq1;
            CenterFreq[2] = CenterFreq2;
            CenterFreq[3] = CenterFreq3;
            CenterFreq[4] = CenterFreq4;
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].Items.Clear();
                // Each channel lists the first twelve CenterFreq_Value entries. The default
                // indexes differ per channel: 8, 0, 7, then 5 for channel 4.
                for (int j = 0; j < 12; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j] + "MHz");
                }
                switch (i)
                {
                    case 1: CenterFreq[i].SelectedIndex = 8; break;
                    case 2: CenterFreq[i].SelectedIndex = 0; break;
                    case 3: CenterFreq[i].SelectedIndex = 7; break;
                    default: CenterFreq[i].SelectedIndex = 5; break;
                }
            }

            //带宽选择，先设置可调范围，后设置可调档位
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            BandWidth[3] = BandWidth3;
            BandWidth[4] = BandWidth4;
            BandWidth_BPF[1] = BandWidth_BPF1;
            BandWidth_BPF[2] = BandWidth_BPF2;
            BandWidth_BPF[3] = BandWidth_BPF3;
            BandWidth_BPF[4] = BandWidth_BPF4;
            // FilterBW_Reset runs per channel only after the BandWidth arrays are filled and each
            // channel's center frequency has its default selection.
            for (int i = 1; i <= 4; i++)
                FilterBW_Reset(i);


            FilterMode[1] = FilterMode1;
            FilterMode[2] = FilterMode2;
            FilterMode[3] = FilterMode3;
            FilterMode[4] = FilterMode4;
            for (int i = 1; i <= 4; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("高线性");
                // Index 1 is high-linearity mode and index 0 is low-power mode.
                FilterMode[i].SelectedIndex = 1;
            }
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            OutputMode[3] = OutputMode_RX3;
            OutputMode[4] = OutputMode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].Items.Add("Q 路模拟输出");
                OutputMode[i].Items.Add("IQ 路模拟输出");

                OutputMode[i].Items.Add("I 路2Bit数字输出");
                OutputMode[i].Items.Add("Q 路2Bit数字输出");
                OutputMode[i].Items.Add("IQ 路2Bit数字输出");
                OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }
            RCTUNE_Offset[1] = RCTUNE_Offset1;
            RCTUNE_Offset[2] = RCTUNE_Offset2;
            RCTUNE_Offset[3] = RCTUNE_Offset3;
            RCTUNE_Offset[4] = RCTUNE_Offset4;
            RCTUNE_Offset_Allow[1] = RCTUNE_Offset_Allow1;
            RCTUNE_Offset_Allow[2] = RCTUNE_Offset_Allow2;
            RCTUNE_Offset_Allow[3] = RCTUNE_Offset_Allow3;
            RCTUNE_Offset_Allow[4] = RCTUNE_Offset_Allow4;
            for (int i = 1; i <= 4; i++)
            {
                RCTUNE_Offset_Allow[i].IsChecked = false;
                RCTUNE_Offset[i].Items.Clear();
                // Counts down from +7 to -7, giving 15 items where index = 7 - offset. For
                // example, index 7 is "0" and index 14 is "-7". Positive values get an explicit
                // plus sign.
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
                // The offset box starts disabled with its allow box unchecked, and no selection is
                // made here.
                RCTUNE_Offset[i].IsEnabled = false;
            }
            TX_BW.Items.Clear();
            TX_BW.Items.Add("1.63MHz");
            TX_BW.Items.Add("4.08mHz");
            TX_BW.SelectedIndex = 1;



            // Runs once per receive channel after the output-mode defaults are set.
            for (int i = 1; i <= 4; i++)
            {
                ISEL_QT_Select(i);
            }

            //增益链路加载
            SamClockDrive.Items.Clear();
            for (int i = 0; i < 0x10; i++)
            {
                // Lists drive codes as 4-bit binary strings "0000" to "1111". The default index 6
                // shows "0110".
                SamClockDrive.Items.Add((Convert.ToString(i, 2).PadLeft(4, '0')));
            }
            SamClockDrive.SelectedIndex = 6;
            TX_PPA.Items.Clear();
            for (int i = 0; i < 5; i++)
            {
                // Lists -12, -6, 0, 6 and 12 dB; index 4 selects 12 dB.
                TX_PPA.Items.Add((i * 6 - 12).ToString() + "dB");
            }
            TX_PPA.SelectedIndex = 4;
            TX_LPF.Items.Clear();
            for (int i = 0; i < 24; i++)
            {
                // No format string is used, so whole values print without a decimal (i = 1 gives
                // "-17dB"). The 24 entries run from -17.5 to -6 dB, and index 11 gives -17.5 + 5.5
                // = -12 dB.
                TX_LPF.Items.Add((-17.5 + 0.5 * i).ToString() + "dB");
            }
            TX_LPF.SelectedIndex = 11;

            // The transmit power lists are filled for both bands and both chip variants, then the
            // shown power boxes start hidden.
            TX_Power_Load_HB();
            TX_Power_Load_LB();
            TX_Power_NC3Q2_Load_HB();
            TX_Power_NC3Q2_Load_LB();

            TX_Power.Visibility = Visibility.Hidden;
            TX_Power_LB.Visibility = Visibility.Hidden;
            TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;

            // ChannelGain runs only after every gain combo for the channel has a selection.
            for (int i = 1; i <= 4; i++)
            {
                ChannelGain(i);
            }

            //V3.0.4新增配置项
            V3_0_4_update();
            Loop_Filter.Items.Clear();
            Loop_Filter.Items.Add("外部环路滤波");
            Loop_Filter.Items.Add("内部环路滤波");
            Loop_Filter.SelectedIndex = 1;

            AuxDAC_SW.IsChecked = false;
            // The register list entry at 0x21 is given this fixed text while the auxiliary DAC
            // switch starts unchecked.
            RegsList[0x21].Text = "0C1F00";
            AuxDAC_Vol.Text = "0.773";
            // Eight DC-DC output levels; default index 3 is 1.69 V.
            Double[] Vval = { 1.55, 1.6, 1.64, 1.69, 1.75, 1.82, 1.89, 1.97 };
            DCDC_Vol.Items.Clear();
            for (int i = 0; i < 8; i++)
            {
                DCDC_Vol.Items.Add(Vval[i].ToString("0.00") + "V");
            }
            DCDC_Vol.SelectedIndex = 3;
            ADC_Driver.Items.Clear();
            for (int i = 0; i < 16; i++)
            {
                // Sixteen drive-current entries come from ADC_Driver_Value, so that table needs at
                // least sixteen values. Index 2 is the default.
                ADC_Driver.Items.Add(ADC_Driver_Value[i] + "mA");
            }
            ADC_Driver.SelectedIndex = 2;

            ADC_OM.Items.Clear();
            // Output format choices are offset binary, two's complement and sign-magnitude; the
            // default is offset binary.
            ADC_OM.Items.Add("偏移码");
            ADC_OM.Items.Add("补码");
            ADC_OM.Items.Add("sign mag");
            ADC_OM.SelectedIndex = 0;
            ADC_EDGE.Items.Clear();
            // Index 0 is falling edge and index 1 is rising edge.
            ADC_EDGE.Items.Add("下降沿");
            ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;

            //通道数不一致提醒
            CH4_Tip1.Visibility = Visibility.Hidden;
            CH4_Tip2.Visibility = Visibility.Visible;

            // The preset checkbox is cleared before TX_LO_Show runs, so it shows the non-preset
            // state. The preset list then starts on its first frequency.
            TX_LO_Preset.IsChecked = false;
            TX_LO_Show();
            TX_LO_Select.Items.Clear();
            TX_LO_Select.Items.Add("1615.68");
            TX_LO_Select.Items.Add("1614.26");
            TX_LO_Select.Items.Add("1618.34");
            TX_LO_Select.Items.Add("1622.42");
            TX_LO_Select.Items.Add("1624.524");
            TX_LO_Select.Items.Add("1673.628");
            TX_LO_Select.SelectedIndex = 0;

            AGC_Mode.Items.Clear();
            AGC_Mode.Items.Add("单环模式");
            // The dual-loop entry is kept as a collapsed ComboBoxItem, so it is hidden from the
            // list but still holds index 1. This keeps the LNA/IFA manual with PGA automatic
            // option at index 2.
            ComboBoxItem dualmodeItem = new ComboBoxItem();
            dualmodeItem.SetValue(VisibilityProperty, Visibility.Collapsed);
            dualmodeItem.Content = "双环模式(暂时不可用)";
            AGC_Mode.Items.Add(dualmodeItem);
            AGC_Mode.Items.Add("LNA和IFA手动控制,PGA自动控制");
            AGC_Mode.SelectedIndex = 0;

            //V3.0.7新增
            ZTCRes.Items.Clear();
            ZTCRes.Items.Add("内部电阻");
            ZTCRes.Items.Add("外部电阻");
            // Index 1 selects the external resistor.
            ZTCRes.SelectedIndex = 1;

            //V3.0.10
            ChipsVersion.Items.Clear();
            ChipsVersion.Items.Add("NB0Q2");
            ChipsVersion.Items.Add("NB3Q2");
            // Index 0 is NB0Q2 and index 1, the default, is NB3Q2.
            ChipsVersion.SelectedIndex = 1;

            TX_GainShow();

            // These run last because each one depends on the arrays and default selections set
            // above. EventsAdd in particular must follow them, so the defaults do not fire its
            // handlers.
            ControlsBinding();
            EventsAdd();
            Tooltips();
            Regs_Count();
            CompareText();
            ReadOnly_Mark();
        }


        /// <summary>
        /// Sets hover text on the receive controls in slots 1 to 4, then on the individual transmit
        /// and clock controls. Crystal_Div must already be filled before this runs.
        /// </summary>
        private void Tooltips()
        {
            //提示文本
            for (int i = 1; i <= 4; i++)
            {
                Switch[i].ToolTip = "勾选表示通道打开\n反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";
                CenterFreq[i].ToolTip = "滤波器可以分为低通模式和带通模式\n滤波器中心频点为0MHz时为低通模式\n其他状态为带通模式";
                OutputMode[i].ToolTip = "“I路模拟输出”指通道为I路单独输出，输出信号为模拟差分信号\r\n“Q路模拟输出”指通道为Q路单独输出，输出信号为模拟差分信号\r\n“IQ路模拟输出”指通道为IQ两路同时输出，输出信号为模拟差分信号\r\n“I路2Bit数字输出”指通道为I路单独输出，输出信号为2Bit数字信号\r\n“Q路2Bit数字输出”指通道为Q路单独输出，输出信号为2Bit数字信号\r\n“IQ路2Bit数字输出”指通道为IQ两路同时输出，输出信号为2Bit数字信号\r\n“I路4Bit数字输出”指通道Q路复用给I路输出，输出信号为4Bit数字信号";
                FilterMode[i].ToolTip = "“高线性”模式时\r\n芯片通道线性性能较好\r\n但芯片功耗功耗较高;\r\n“低功耗”模式时\r\n芯片功耗较低\r\n但芯片通道线性较差\r\n其他性能没太大变化";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                IFAGain[i].ToolTip = "增益越大,噪声系数越小,线性越差";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
            }
            // Each LO box gets its own supported range, because the channels differ. Channel 4
            // allows two separate bands.
            LO[0].ToolTip = "支持本振范围1.4GHz~1.7GHz";
            LO[1].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[2].ToolTip = "支持本振范围1.4GHz~1.7GHz";
            LO[3].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[4].ToolTip = "支持本振范围1.1GHz~1.3GHz,2.2GHz~2.6GHz";

            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
            TX_LO_Preset.ToolTip = "勾选表示通过预校准模式确定本振\n反之表示通过调节模式计算本振\n";
            AGC_Mode.ToolTip = "单环模式：LNA、IFA、PGA共为一个环路控制；\r\n双环模式：LNA、IFA共为一个环路控制，PGA单为一个环路控制。\r\n双环模式下,AGC目标值可选范围-3dBm~0dBm,选择-7.5dBm~-3.5dBm时,输出为-3dBm。";
            TX_Power.ToolTip = "此功率为TX输入端加调制\n信号时，输出的载波功率。\n若不加调制信号，输出单\n载波功率会低于此功率值。";
            TX_Power_LB.ToolTip = "此功率为TX输入端加调制\n信号时，输出的载波功率。\n若不加调制信号，输出单\n载波功率会低于此功率值。";
        }

        /// <summary>
        /// Attaches every control handler. Each call adds another copy, so a second call would make
        /// every event run its handler twice.
        /// </summary>
        void EventsAdd()
        {
            //设置按钮动作
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].SelectionChanged += new SelectionChangedEventHandler(CenterFreq_Changed);
                OutputMode[i].SelectionChanged += new SelectionChangedEventHandler(OutputModeChanged);
                BandWidth[i].SelectionChanged += new SelectionChangedEventHandler(BandWidth_Changed);
                // Each receive switch has two Click handlers, and they run in the order they were
                // attached: SwitchClick_RX first, then SwitchClick_Enable_Binding.
                Switch[i].Click += new RoutedEventHandler(SwitchClick_RX);
                Switch[i].Click += new RoutedEventHandler(SwitchClick_Enable_Binding);
                AGC[i].Click += new RoutedEventHandler(AGCMode);
                // All four receive gain stages of every channel share GainChanged. That handler
                // has to work out which control and channel raised the event from the sender.
                RFGain[i].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
                IFAGain[i].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
                PGAGain[i].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
                OBFGain[i].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
                Crystal[i].SelectionChanged += new SelectionChangedEventHandler(CrystalChanged);
                // Slot 0 (LO_TX) is not in this loop; it gets its own TX handlers below.
                LO[i].GotMouseCapture += new MouseEventHandler(LO_Click);
                LO[i].TextChanged += new TextChangedEventHandler(LO_Changed);
                LO_Mode[i].SelectionChanged += new SelectionChangedEventHandler(LO_Mode_Changed);
                FilterMode[i].SelectionChanged += new SelectionChangedEventHandler(FilterMode_Changed);
                Target[i].SelectionChanged += new SelectionChangedEventHandler(TargetChanged);
                ADCGain[i].SelectionChanged += new SelectionChangedEventHandler(ADCGain_Changed);
                RCTUNE_Offset_Allow[i].Click += new RoutedEventHandler(RCTUNE_Offset_Allow_Click);
                RCTUNE_Offset[i].SelectionChanged += new SelectionChangedEventHandler(RCTUNE_Offset_SelectChanged);
            }
            // i0 indexes the sample-clock switch, which uses SwitchClick rather than the receive
            // handler.
            int i0 = 0;
            Switch[i0].Click += new RoutedEventHandler(SwitchClick);            //SamClock时钟打开
            Crystal[0].SelectionChanged += new SelectionChangedEventHandler(CrystalChanged);            //输入参考时钟
            SamClock.GotMouseCapture += new MouseEventHandler(SamClock_Click);      //单击时钟输入框
            SamClock.TextChanged += new TextChangedEventHandler(SamClock_TextChanged);      //时钟改变 
            SamClockDrive.SelectionChanged += new SelectionChangedEventHandler(SamClockDrive_Changed);      //驱动能力 
            SamClockOutput_Switch.Click += new RoutedEventHandler(SamCLockOutput_Changed);    //输出通道 

            LO_TX.GotMouseCapture += new MouseEventHandler(TX_LO_Click);    //单击收发本振输入框
            LO_TX.TextChanged += new TextChangedEventHandler(TX_LO_Changed);    //收发本振输入框改变
            TX_BW.SelectionChanged += new SelectionChangedEventHandler(TX_BW_Changed);    //收发模式发射带宽
            ChipsVersion.SelectionChanged += new SelectionChangedEventHandler(ChipsVersion_Changed);    //芯片型号选择
            // The transmit switch in slot 5 shares SwitchClick with the sample-clock switch in
            // slot 0.
            Switch[5].Click += new RoutedEventHandler(SwitchClick);         //发射通道打开
            TX_PPA.SelectionChanged += new SelectionChangedEventHandler(TX_GainChanged);    //发射高频增益
            TX_LPF.SelectionChanged += new SelectionChangedEventHandler(TX_GainChanged);    //发射低频增益
            Crystal[5].SelectionChanged += new SelectionChangedEventHandler(CrystalChanged);    //发射参考钟
            SPI_Select.SelectionChanged += new SelectionChangedEventHandler(SPI_Select_Changed);    //SPI选择

            // Crystal_Div is wired for slots 0 to 4 only, so that array must have at least five
            // filled entries before this loop runs.
            for (int i = 0; i <= 4; i++)
            {
                Crystal_Div[i].Click += new RoutedEventHandler(Crystal_Div_Click);
            }

            //V3.0.4
            Loop_Filter.SelectionChanged += new SelectionChangedEventHandler(Loop_Filter_Select);
            TX_Power.SelectionChanged += new SelectionChangedEventHandler(TX_Power_Select);
            TX_Power_NC3Q2.SelectionChanged += new SelectionChangedEventHandler(TX_Power_NC3Q2_Select);
            DCDC_Vol.SelectionChanged += new SelectionChangedEventHandler(DCDC_Vol_Select);
            AuxDAC_SW.Click += new RoutedEventHandler(AuxDAC_SW_Click);
            AuxDAC_Vol.GotMouseCapture += new MouseEventHandler(AuxDAC_Vol_Click);
            AuxDAC_Vol.TextChanged += new TextChangedEventHandler(AuxDAC_Vol_TextChanged);
            Offset.Click += new RoutedEventHandler(Freq_Offset_Click);
            ADC_Driver.SelectionChanged += new SelectionChangedEventHandler(ADC_Driver_Changed);
            Switch_TX_SPI.Click += new RoutedEventHandler(Switch_TX_SPI_Click);     //发射通道SPI
            // Clock edge and output format share one handler, so changing either runs the same
            // update.
            ADC_EDGE.SelectionChanged += new SelectionChangedEventHandler(ADC_Fuction_Changed);     //ADC时钟边沿
            ADC_OM.SelectionChanged += new SelectionChangedEventHandler(ADC_Fuction_Changed);       //ADC输出格式

            TX_LO_Preset.Click += new RoutedEventHandler(TX_LO_Preset_Click);   //设置预校准本振
            TX_LO_Select.SelectionChanged += new SelectionChangedEventHandler(TX_LO_Select_Changed);
            AGC_Mode.SelectionChanged += new SelectionChangedEventHandler(AGC_Mode_Changed);
            ZTCRes.SelectionChanged += new SelectionChangedEventHandler(ZTCRes_Changed);

            //V3.0.9.2新增
            List_SaveButton.Click += new RoutedEventHandler(Save_ListButton_Click);
            // The three sample-clock mode buttons share one handler.
            SamClockMode1.Click += new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode2.Click += new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode3.Click += new RoutedEventHandler(SamClockMode_Changed);
        }
    }
}
