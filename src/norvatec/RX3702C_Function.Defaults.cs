/*
 * Builds the start-up state of the receiver control window. Default_Load first opens the
 * initialization window and subscribes to its event, then fills every option list and picks its
 * default. It gathers each channel's named controls into arrays indexed 1 to 4, with slot 0 of
 * Switch, Crystal and Crystal_Div used for the sampling clock. Only after all defaults are in
 * place does EventsAdd subscribe the change handlers, so setting those defaults does not run the
 * handlers EventsAdd adds. AGC clicks are then raised by code, and tooltips and the register and
 * text routines run last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.IO.Ports;
using System.IO.IsolatedStorage;

namespace norvatec
{
    public partial class RX3702C_Function : Window
    {
        #region 初始化
        /// <summary>
        /// Order matters here: lists are filled and given default selections first, bindings come
        /// next, then handlers are attached, and only then is the AGC click simulated so that its
        /// handler sees a fully built window.
        /// </summary>
        void Default_Load()
        {
            // The initialization window is shown modeless and kept above other windows, so
            // Default_Load carries on while it stays open.
            RX3702C_initialize RXwindow = new RX3702C_initialize();
            RXwindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            RXwindow.Show();
            RXwindow.Topmost = true;
            // initEventTrig runs each time the child window raises dvdd_io_selectchanged after
            // this point.
            RXwindow.dvdd_io_selectchanged += new RX3702C_initialize.initDelegate(initEventTrig);//在子窗口注册事件
            #region 芯片类型确认
            TypeOfTrip.Content = ChipName;
            #endregion
            #region 串口模块
            // Clearing first means a repeated load does not append the port names a second time.
            COM_ComboBox.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                COM_ComboBox.Items.Add(ports[i]);
            }
            // Selecting the first port is wrapped so that a failure shows the no-serial-device
            // message instead of stopping the rest of the load.
            try
            {
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            #endregion
            #region SPI接口选择模块
            SPI_Select.Items.Clear();
            SPI_Select.Items.Add("三线SPI");
            SPI_Select.Items.Add("四线SPI");
            // Index 1 selects the four-wire entry. SPI_Select_Changed is only attached later in
            // EventsAdd, so this default does not run it.
            SPI_Select.SelectedIndex = 1;
            #endregion
            #region 通道模块
            #region 本振模块
            // Slot 0 of LO is not assigned here, and the loops below only touch channels 1 to 4.
            LO[1] = LO_RX1;
            LO[2] = LO_RX2;
            LO[3] = LO_RX3;
            LO[4] = LO_RX4;
            for (int i = 1; i <= 4; i++)
            {
                // DefaultLO is read at indexes 1 to 4, so it must have at least five elements.
                LO[i].Text = DefaultLO[i].ToString();
            }
            LO_Mode[1] = LO_Mode_RX1;//LO正交模式选择
            LO_Mode[2] = LO_Mode_RX2;
            LO_Mode[3] = LO_Mode_RX3;
            LO_Mode[4] = LO_Mode_RX4;
            LO_Mode_Copy[1] = LO_Mode_Copy_RX1;//LO高低通模式
            LO_Mode_Copy[2] = LO_Mode_Copy_RX2;
            LO_Mode_Copy[3] = LO_Mode_Copy_RX3;
            LO_Mode_Copy[4] = LO_Mode_Copy_RX4;
            for (int i = 1; i <= 4; i++)
            {
                LO_Mode[i].Items.Clear();
                LO_Mode[i].Items.Add("IQ不交换");
                LO_Mode[i].Items.Add("IQ交换");
                LO_Mode[i].SelectedIndex = 0;
                LO_Mode_Copy[i].Items.Clear();
                LO_Mode_Copy[i].Items.Add("高本振");
                LO_Mode_Copy[i].Items.Add("低本振");
                // The high/low LO lists are filled and given a default but start hidden.
                LO_Mode_Copy[i].Visibility = System.Windows.Visibility.Hidden;
                LO_Mode_Copy[i].SelectedIndex = 0;//默认为高本振
            }
            #endregion
            #region 采样钟
            SamClock.Text = "60";
            #endregion
            #region 时钟选择
            // Slot 0 holds the sampling-clock switch and crystal, so the loops over these two
            // arrays run from 0 to 4, while most other arrays here run from 1 to 4.
            Switch[0] = SamClock_Switch;//采样钟开关
            Switch[1] = Switch_RX1;
            Switch[2] = Switch_RX2;
            Switch[3] = Switch_RX3;
            Switch[4] = Switch_RX4;
            Crystal[0] = Crystal_Sam0;//采样钟时钟
            Crystal[1] = Crystal_RX1;
            Crystal[2] = Crystal_RX2;
            Crystal[3] = Crystal_RX3;
            Crystal[4] = Crystal_RX4;
            for (int i = 0; i < 5; i++)
            {
                Crystal[i].Items.Clear();
                // Every crystal list, including the sampling clock's, gets the same Crystal_Value
                // entries in the same order, so one index means the same frequency in all five
                // lists.
                for (int j = 0; j < Crystal_Value.Length; j++)
                {
                    Crystal[i].Items.Add(Crystal_Value[j].ToString() + "MHz");
                }
                Crystal[i].SelectedIndex = 0;
            }
            #endregion
            #region AGC模块
            AGC[1] = AGCSwitch_RX1;//开关
            AGC[2] = AGCSwitch_RX2;
            AGC[3] = AGCSwitch_RX3;
            AGC[4] = AGCSwitch_RX4;
            Target[1] = Target1;//目标值
            Target[2] = Target2;
            Target[3] = Target3;
            Target[4] = Target4;
            for (int i = 1; i <= 4; i++)
            {
                // The target lists start hidden. Their visibility is left to the AGC click raised
                // at the end of Default_Load.
                Target[i].Visibility = Visibility.Hidden;
                Target[i].Items.Clear();
                // Sixteen entries step by 0.5 from -8.0 to -0.5 dBm. The default index 9 gives
                // -8.0 + 0.5 × 9 = -3.5 dBm.
                for (int j = 0; j < 16; ++j)
                {
                    Target[i].Items.Add((-8.0 + 0.5 * j).ToString("0.0") + "dBm");
                }
                Target[i].SelectedIndex = 9;
            }
            #endregion
            #region 增益模块
            #region 固定增益模块
            AngGain[1] = AngGain_RX1;
            AngGain[2] = AngGain_RX2;
            AngGain[3] = AngGain_RX3;
            AngGain[4] = AngGain_RX4;
            DigGain[1] = DigGain_RX1;
            DigGain[2] = DigGain_RX2;
            DigGain[3] = DigGain_RX3;
            DigGain[4] = DigGain_RX4;
            RFGain[1] = RFGain_RX1;
            RFGain[2] = RFGain_RX2;
            RFGain[3] = RFGain_RX3;
            RFGain[4] = RFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                RFGain[i].Items.Clear();
                // Six entries from 20 to 40 dB in 4 dB steps. Index 5 gives 5 × 4 + 20 = 40 dB,
                // the highest value.
                for (int j = 0; j < 6; ++j)
                {
                    RFGain[i].Items.Add((j * 4 + 20).ToString() + "dB");
                }
                RFGain[i].SelectedIndex = 5;
            }
            IFAGain[1] = IFAGain_RX1;
            IFAGain[2] = IFAGain_RX2;
            IFAGain[3] = IFAGain_RX3;
            IFAGain[4] = IFAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                IFAGain[i].Items.Clear();
                // Five entries: 0, 4, 8, 12 and 16 dB. The default index 0 is 0 dB.
                for (int j = 0; j < 5; j++)
                {
                    IFAGain[i].Items.Add((j * 4).ToString() + "dB");
                }
                IFAGain[i].SelectedIndex = 0;
            }
            PGAGain[1] = PGAGain_RX1;
            PGAGain[2] = PGAGain_RX2;
            PGAGain[3] = PGAGain_RX3;
            PGAGain[4] = PGAGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                PGAGain[i].Items.Clear();
                // 128 entries from 0.0 to 63.5 dB in 0.5 dB steps, so list index k stands for k ×
                // 0.5 dB.
                for (int j = 0; j < 128; j++)
                {
                    PGAGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                PGAGain[i].SelectedIndex = 0;
            }
            OBFGain[1] = OBFGain_RX1;
            OBFGain[2] = OBFGain_RX2;
            OBFGain[3] = OBFGain_RX3;
            OBFGain[4] = OBFGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OBFGain[i].Items.Clear();
                // Eight whole-dB entries, from 0 to 7 dB.
                for (int j = 0; j < 8; j++)
                {
                    OBFGain[i].Items.Add(j.ToString() + "dB");
                }
                OBFGain[i].SelectedIndex = 0;
            }
            #endregion
            #region 数字增益模块
            ADCGain[1] = ADCGain_RX1;
            ADCGain[2] = ADCGain_RX2;
            ADCGain[3] = ADCGain_RX3;
            ADCGain[4] = ADCGain_RX4;
            for (int i = 1; i <= 4; i++)
            {
                ADCGain[i].Items.Clear();
                // The bound is inclusive, which gives eight entries from 0.0 to 3.5 dB in 0.5 dB
                // steps.
                for (int j = 0; j <= 7; j++)
                {
                    ADCGain[i].Items.Add((j * 0.5).ToString("0.0") + "dB");
                }
                ADCGain[i].SelectedIndex = 0;
            }
            #endregion
            //不同RX通道增益实际值
            for (int i = 1; i <= 4; i++)
            {
                // ChannelGain runs only once every gain list of all four channels has its items
                // and a default selection. GainChanged is not yet attached, so this is the only
                // gain update done during loading.
                ChannelGain(i);
            }
            #endregion
            #region 滤波器模块
            #region 中心频率
            CenterFreq[1] = CenterFreq1;
            CenterFreq[2] = CenterFreq2;
            CenterFreq[3] = CenterFreq3;
            CenterFreq[4] = CenterFreq4;
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].Items.Clear();
                // The bound is fixed at 10, not CenterFreq_Value.Length, so CenterFreq_Value needs
                // at least ten elements or this loop throws.
                for (int j = 0; j < 10; j++)
                {
                    CenterFreq[i].Items.Add(CenterFreq_Value[j].ToString() + "MHz");
                }
                CenterFreq[i].SelectedIndex = 0;
            }
            #endregion
            #region 带宽设置
            BandWidth[1] = BandWidth1;
            BandWidth[2] = BandWidth2;
            BandWidth[3] = BandWidth3;
            BandWidth[4] = BandWidth4;
            for (int i = 1; i <= 4; i++)
            {
                // FilterBW_Reset must have filled each bandwidth list before the indexes below are
                // set. Index 5 needs at least six entries.
                FilterBW_Reset(i);
            }
            BandWidth[1].SelectedIndex = 3;//50MHz
            BandWidth[2].SelectedIndex = 5;//70MHz
            BandWidth[3].SelectedIndex = 5;//70MHz
            BandWidth[4].SelectedIndex = 5;//70MHz
            #endregion
            #region 滤波器模式选择
            FilterMode[1] = FilterMode1;
            FilterMode[2] = FilterMode2;
            FilterMode[3] = FilterMode3;
            FilterMode[4] = FilterMode4;
            for (int i = 1; i <= 4; i++)
            {
                FilterMode[i].Items.Clear();
                FilterMode[i].Items.Add("低功耗");
                FilterMode[i].Items.Add("常规");
                FilterMode[i].Items.Add("高线性");
                // Index 1 is the normal mode, between low power and high linearity.
                FilterMode[i].SelectedIndex = 1;
            }
            #endregion
            #region RCTUNE频率微调模块
            RCTUNE_Offset[1] = RCTUNE_Offset1;
            RCTUNE_Offset[2] = RCTUNE_Offset2;
            RCTUNE_Offset[3] = RCTUNE_Offset3;
            RCTUNE_Offset[4] = RCTUNE_Offset4;
            RCTUNE_Offset_Allow[1] = RCTUNE_Offset_Allow1;//使能
            RCTUNE_Offset_Allow[2] = RCTUNE_Offset_Allow2;
            RCTUNE_Offset_Allow[3] = RCTUNE_Offset_Allow3;
            RCTUNE_Offset_Allow[4] = RCTUNE_Offset_Allow4;
            for (int i = 1; i <= 4; i++)
            {
                RCTUNE_Offset_Allow[i].IsChecked = false;
                RCTUNE_Offset[i].Items.Clear();
                // Counting down from +7 to -7 makes 15 entries, and the entry at index k is 7 − k.
                // So index 7 is 0 and index 12 is −5. Positive values get an explicit plus sign,
                // while zero and negatives use the default formatting.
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
                // The offset lists start disabled to match their unchecked enable boxes.
                // RCTUNE_Offset_Allow_Click is attached later in EventsAdd.
                RCTUNE_Offset[i].IsEnabled = false;
            }
            RCTUNE_Offset[1].SelectedIndex = 7;//0
            RCTUNE_Offset[2].SelectedIndex = 12;//-5
            RCTUNE_Offset[3].SelectedIndex = 12;//-5
            RCTUNE_Offset[4].SelectedIndex = 12;//-5
            for (int i = 1; i <= 4; i++)
            {
                // ISEL_QT_Select runs for each channel after the filter mode, bandwidth and RCTUNE
                // defaults are set.
                ISEL_QT_Select(i);
            }
            #endregion
            #region 模拟输出模式
            OutputMode[1] = OutputMode_RX1;
            OutputMode[2] = OutputMode_RX2;
            OutputMode[3] = OutputMode_RX3;
            OutputMode[4] = OutputMode_RX4;
            for (int i = 1; i <= 4; i++)
            {
                OutputMode[i].Items.Clear();
                OutputMode[i].Items.Add("I 路模拟输出");
                OutputMode[i].Items.Add("Q 路模拟输出");
                // The nine output modes form three groups of I, Q and IQ: analog, 2-bit digital
                // and 4-bit digital. The default index 2 is IQ analog output.
                OutputMode[i].Items.Add("IQ 路模拟输出");
                OutputMode[i].Items.Add("I 路2Bit数字输出");
                OutputMode[i].Items.Add("Q 路2Bit数字输出");
                OutputMode[i].Items.Add("IQ 路2Bit数字输出");
                OutputMode[i].Items.Add("I 路4Bit数字输出");
                OutputMode[i].Items.Add("Q 路4Bit数字输出");
                OutputMode[i].Items.Add("IQ 路4Bit数字输出");
                OutputMode[i].SelectedIndex = 2;
            }
            #endregion
            #endregion
            #endregion
            #region 时钟分频模块
            Crystal_Div[0] = Crystal_Div_0;
            Crystal_Div[1] = Crystal_Div_1;
            Crystal_Div[2] = Crystal_Div_2;
            Crystal_Div[3] = Crystal_Div_3;
            Crystal_Div[4] = Crystal_Div_4;
            // Slot 0 here is the sampling-clock divider, so all five dividers, including the
            // sampling clock's, start off.
            for (int i = 0; i <= 4; i++)
            {
                Crystal_Div[i].IsChecked = false;//默认为分频关
            }
            #endregion
            #region ADC模块
            #region ADC驱动电流
            ADC_Driver.Items.Clear();
            // The loop reads exactly 16 values, so ADC_Driver_Value needs at least 16 elements.
            for (int i = 0; i < 16; i++)
            {
                ADC_Driver.Items.Add(ADC_Driver_Value[i].ToString() + "mA");
            }
            ADC_Driver.SelectedIndex = 2;//默认4.4mA
            #endregion
            #region ADC输出码形式
            ADC_OM.Items.Clear();
            ADC_OM.Items.Add("偏移码");
            ADC_OM.Items.Add("补码");
            ADC_OM.Items.Add("sign mag");
            ADC_OM.SelectedIndex = 0;//默认偏移码
            #endregion
            #region ADC边沿控制
            ADC_EDGE.Items.Clear();
            ADC_EDGE.Items.Add("下降沿");
            ADC_EDGE.Items.Add("上升沿");
            ADC_EDGE.SelectedIndex = 0;//默认下降沿
            #endregion
            #endregion
            #region AGC 模块
            #region AGC模式
            AGC_Mode.Items.Clear();
            AGC_Mode.Items.Add("单环模式");
            // The dual-loop option is added as a collapsed ComboBoxItem rather than removed. It
            // still fills index 1, so the manual LNA/IFA option stays at index 2.
            ComboBoxItem comboBoxItem2 = new ComboBoxItem();
            comboBoxItem2.Content = "双环模式(暂时不可用)";
            comboBoxItem2.Visibility = Visibility.Collapsed;
            AGC_Mode.Items.Add(comboBoxItem2);
            AGC_Mode.Items.Add("LNA和IFA手动控制,PGA自动控制");
            AGC_Mode.SelectedIndex = 0;
            #endregion
            #endregion
            #region 校准功能
            #region 直流抑制
            DCC_Mode.Items.Clear();
            DCC_Mode.Items.Add("模拟DCC");
            DCC_Mode.Items.Add("数字DCC");
            DCC_Mode.SelectedIndex = 0;
            #endregion
            #region 本振共享
            LOSHARE1.IsChecked = false;
            LOSHARE2.IsChecked = false;
            #endregion
            #region 采样时钟驱动能力模块
            SamClockDrive.Items.Clear();
            // Each value 0 to 15 is shown as four binary digits, for example 5 → "101" → "0101".
            // The default index 6 shows "0110".
            for (int i = 0; i < 16; i++)
            {
                SamClockDrive.Items.Add(Convert.ToString(i, 2).PadLeft(4, '0'));//格式化二进制数
            }
            SamClockDrive.SelectedIndex = 6;
            #endregion
            #region 镜像和IIP2校准
            #region 控件集合体
            MixCal_Switch[1] = MixCal_Switch1;
            MixCal_Switch[2] = MixCal_Switch2;
            MixCal_Switch[3] = MixCal_Switch3;
            MixCal_Switch[4] = MixCal_Switch4;
            PhaseCal_Switch[1] = PhaseCal_Switch1;
            PhaseCal_Switch[2] = PhaseCal_Switch2;
            PhaseCal_Switch[3] = PhaseCal_Switch3;
            PhaseCal_Switch[4] = PhaseCal_Switch4;
            MixCal[1] = MixCal1;
            MixCal[2] = MixCal2;
            MixCal[3] = MixCal3;
            MixCal[4] = MixCal4;
            MixCal_I_RX[1] = MixCal_I_RX1;
            MixCal_I_RX[2] = MixCal_I_RX2;
            MixCal_I_RX[3] = MixCal_I_RX3;
            MixCal_I_RX[4] = MixCal_I_RX4;
            MixCal_Q_RX[1] = MixCal_Q_RX1;
            MixCal_Q_RX[2] = MixCal_Q_RX2;
            MixCal_Q_RX[3] = MixCal_Q_RX3;
            MixCal_Q_RX[4] = MixCal_Q_RX4;
            PhaseCal_I_RX[1] = PhaseCal_I_RX1;
            PhaseCal_I_RX[2] = PhaseCal_I_RX2;
            PhaseCal_I_RX[3] = PhaseCal_I_RX3;
            PhaseCal_I_RX[4] = PhaseCal_I_RX4;
            PhaseCal_Q_RX[1] = PhaseCal_Q_RX1;
            PhaseCal_Q_RX[2] = PhaseCal_Q_RX2;
            PhaseCal_Q_RX[3] = PhaseCal_Q_RX3;
            PhaseCal_Q_RX[4] = PhaseCal_Q_RX4;
            #endregion
            // For each channel, both calibration switches start unchecked. Each calibration-type
            // list gets the amplitude and IIP2 entries, and the value lists are refilled.
            for (int i = 1; i <= 4; i++)
            {
                MixCal_Switch[i].IsChecked = false;//默认关闭
                PhaseCal_Switch[i].IsChecked = false;//默认关闭
                #region 校准下拉框
                MixCal[i].Items.Clear();
                MixCal[i].Items.Add("幅度校准");
                MixCal[i].Items.Add("IIP2校准");
                MixCal[i].SelectedIndex = 0;
                #endregion
                #region 初值
                MixCal_I_RX[i].Items.Clear();
                MixCal_Q_RX[i].Items.Clear();
                PhaseCal_I_RX[i].Items.Clear();
                PhaseCal_Q_RX[i].Items.Clear();
                // The mix calibration lists offer 0 to 34 and the phase lists 0 to 15. The entry
                // text equals its index, so SelectedIndex is also the value shown.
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
                MixCal_I_RX[i].SelectedIndex = 0;//增益
                MixCal_Q_RX[i].SelectedIndex = 0;
                PhaseCal_I_RX[i].SelectedIndex = 0;//相位
                PhaseCal_Q_RX[i].SelectedIndex = 0;
                #endregion
            }
            #endregion
            #region label控件集合体
            // These label arrays are only gathered here. Nothing in this file gives them a value.
            CH_Label_PW_I_RX[1] = CH_Label_PW_I_RX1;
            CH_Label_PW_I_RX[2] = CH_Label_PW_I_RX2;
            CH_Label_PW_I_RX[3] = CH_Label_PW_I_RX3;
            CH_Label_PW_I_RX[4] = CH_Label_PW_I_RX4;
            CH_Label_PW_Q_RX[1] = CH_Label_PW_Q_RX1;
            CH_Label_PW_Q_RX[2] = CH_Label_PW_Q_RX2;
            CH_Label_PW_Q_RX[3] = CH_Label_PW_Q_RX3;
            CH_Label_PW_Q_RX[4] = CH_Label_PW_Q_RX4;
            CH_Label_PH_I_RX[1] = CH_Label_PH_I_RX1;
            CH_Label_PH_I_RX[2] = CH_Label_PH_I_RX2;
            CH_Label_PH_I_RX[3] = CH_Label_PH_I_RX3;
            CH_Label_PH_I_RX[4] = CH_Label_PH_I_RX4;
            CH_Label_PH_Q_RX[1] = CH_Label_PH_Q_RX1;
            CH_Label_PH_Q_RX[2] = CH_Label_PH_Q_RX2;
            CH_Label_PH_Q_RX[3] = CH_Label_PH_Q_RX3;
            CH_Label_PH_Q_RX[4] = CH_Label_PH_Q_RX4;
            #endregion
            #endregion
            #region 使能自启动模块
            DVDD_IO_SEL.Items.Clear();
            DVDD_IO_SEL.Items.Add("1.8V");
            DVDD_IO_SEL.Items.Add("3.3V");
            // DVDD_IO_index must be 0 or 1 to select one of the two voltage entries.
            DVDD_IO_SEL.SelectedIndex = DVDD_IO_index;
            #endregion
            // This is set before Freq_Offset_Click is attached. Setting IsChecked in code does not
            // raise Click in any case.
            Offset.IsChecked = true;
            // ControlsBinding runs after every array above has been filled, and before the
            // calibration controls are disabled and before handlers are attached.
            ControlsBinding();
            for (int i = 1; i <= 4; i++)
            {
                // Calibration lists start disabled. MixSwitch_Click and PhaseCalSwitch_Click are
                // attached in EventsAdd and run when the switches are clicked.
                MixCal[i].IsEnabled = false;
                MixCal_I_RX[i].IsEnabled = false;
                MixCal_Q_RX[i].IsEnabled = false;
                PhaseCal_I_RX[i].IsEnabled = false;
                PhaseCal_Q_RX[i].IsEnabled = false;
            }
            // Handlers are attached only after all default selections, so none of the default
            // SelectedIndex and Text assignments above reach them. EventsAdd must run before the
            // AGC click below, or AGCMode would not receive that click.
            EventsAdd();
            for (int i = 1; i <= 4; i++)
            {
                // Setting IsChecked in code does not raise Click, so the Click event is raised by
                // hand. That runs AGCMode for each channel exactly as a user click would.
                AGC[i].IsChecked = true;
                AGC[i].RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
            // These last steps run once every control holds its default and every handler is
            // attached.
            Tooltips();
            Regs_Count();
            CompareText();
            ReadOnly_Mark();
        }
        void Tooltips()
        {
            #region 开关项
            // Only indexes 1 to 4 are covered, so the sampling-clock switch, crystal and divider
            // in slot 0 get no tooltip here.
            for (int i = 1; i <= 4; i++)
            {
                Switch[i].ToolTip = "勾选表示通道打开\n" +
                    "反之表示关闭";
                LO_Mode[i].ToolTip = "本振频率比接收频率高选择高本振\n" +
                    "本振频率比接收频率低选择低本振";
                Crystal[i].ToolTip = "所有通道共用同一个时钟";
                Crystal_Div[i].ToolTip = "勾选表示参考钟分频打开\r\n即开启参考钟自动分频来优先整数模式\r\n杂散数量会变多\r\n最大杂散幅度变化不大\r\n反之表示关闭";
                CenterFreq[i].ToolTip = "滤波器可以分为低通模式和带通模式\n" +
                    "滤波器中心频点为0MHz时为低通模式\n"+ 
                    "其他状态为带通模式";
                OutputMode[i].ToolTip = "“I路模拟输出”指通道为I路单独输出，输出信号为模拟差分信号\r\n" +
                                        "“Q路模拟输出”指通道为Q路单独输出，输出信号为模拟差分信号\r\n" +
                                        "“IQ路模拟输出”指通道为IQ两路同时输出，输出信号为模拟差分信号\r\n" +
                                        "“I路2Bit数字输出”指通道为I路单独输出，输出信号为2Bit数字信号\r\n" +
                                        "“Q路2Bit数字输出”指通道为Q路单独输出，输出信号为2Bit数字信号\r\n" +
                                        "“IQ路2Bit数字输出”指通道为IQ两路同时输出，输出信号为2Bit数字信号\r\n" +
                                        "“I路4Bit数字输出”指通道为I路单独输出，输出信号为4Bit数字信号\r\n" +
                                        "“Q路4Bit数字输出”指通道为Q路单独输出，输出信号为4Bit数字信号\r\n" +
                                        "“IQ路4Bit数字输出”指通道为IQ两路同时输出，输出信号为4Bit数字信号";
                FilterMode[i].ToolTip = "“低功耗”模式时\r\n芯片通道线性较差\r\n芯片功耗较低;\r\n" +
                                        "“常规”模式时\r\n芯片通道线性一般\r\n芯片功耗一般;\r\n" +
                                        "“高线性”模式时\r\n芯片通道线性较好\r\n芯片功耗较高;\r\n" +
                                        "各模式下除线性和功耗，\r\n其他性能基本无差异";
                Target[i].ToolTip = "AGC目标值偏差调整";
                RFGain[i].ToolTip = "增益越大,噪声系数越小,线性越好";
                IFAGain[i].ToolTip = "增益越大,噪声系数越小,线性越差";
                PGAGain[i].ToolTip = "增益越大,线性越差";
                OBFGain[i].ToolTip = "模拟输出驱动的增益";
            }
            #endregion
            #region 本振项
            // The LO boxes get the same range text one by one rather than in the channel loop
            // above.
            LO[1].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[2].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[3].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            LO[4].ToolTip = "支持本振范围1.1GHz~1.65GHz";
            #endregion
            #region 采样钟模块
            SamClock.ToolTip = "支持采样钟范围10MHz~190MHz";
            #endregion
            #region 发射项
            TX_LO_Preset.ToolTip = "勾选表示通过预校准模式确定本振\n" +
                "反之表示通过调节模式计算本振\n";
            #endregion
            #region AGC模块
            AGC_Mode.ToolTip = "单环模式：LNA、IFA、PGA共为一个环路控制；\r\n" +
                "双环模式：LNA、IFA共为一个环路控制，PGA单为一个环路控制。\r\n" +
                "双环模式下,AGC目标值可选范围-3.5dBm~-0.5dBm,如果选择-8dBm~-4dBm时,实际输出为-3.5dBm。";
            #endregion
            #region 时钟模块
            LOSHARE1.ToolTip = "勾选时RX3本振由RX1提供";
            LOSHARE2.ToolTip = "勾选时RX2本振由RX4提供";
            #endregion
        }
        /// <summary>
        /// Each call adds another subscription to every event, so handlers would run once per call.
        /// This is why it is called once, after the defaults are set.
        /// </summary>
        void EventsAdd()
        {
            #region RX事件集合
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].SelectionChanged += CenterFreq_Changed;
                OutputMode[i].SelectionChanged += OutputModeChanged;
                BandWidth[i].SelectionChanged += BandWidth_Changed;
                // Each channel switch has two Click handlers. SwitchClick_RX is subscribed first
                // and runs first, then SwitchClick_Enable_Binding.
                Switch[i].Click += SwitchClick_RX;
                Switch[i].Click += SwitchClick_Enable_Binding;
                AGC[i].Click += AGCMode;
                // All four analog gain lists share GainChanged. ADCGain has its own handler below.
                RFGain[i].SelectionChanged += GainChanged;
                IFAGain[i].SelectionChanged += GainChanged;
                PGAGain[i].SelectionChanged += GainChanged;
                OBFGain[i].SelectionChanged += GainChanged;
                Crystal[i].SelectionChanged += CrystalChanged;
                // LO boxes react both to gaining mouse capture and to every text change. The
                // sampling clock box below is wired the same way.
                LO[i].GotMouseCapture += LO_Click;
                LO[i].TextChanged += LO_Changed;
                LO_Mode[i].SelectionChanged += LO_Mode_Changed;
                FilterMode[i].SelectionChanged += FilterMode_Changed;
                Target[i].SelectionChanged += TargetChanged;
                ADCGain[i].SelectionChanged += ADCGain_Changed;
                MixCal_Switch[i].Click += MixSwitch_Click;
                PhaseCal_Switch[i].Click += PhaseCalSwitch_Click;
                MixCal[i].SelectionChanged += MixCal_SelectChanged;
                // All four calibration value lists of a channel share MixPhaseCal_SelectChanged.
                MixCal_I_RX[i].SelectionChanged += MixPhaseCal_SelectChanged;
                MixCal_Q_RX[i].SelectionChanged += MixPhaseCal_SelectChanged;
                PhaseCal_I_RX[i].SelectionChanged += MixPhaseCal_SelectChanged;
                PhaseCal_Q_RX[i].SelectionChanged += MixPhaseCal_SelectChanged;
                RCTUNE_Offset_Allow[i].Click += RCTUNE_Offset_Allow_Click;
                RCTUNE_Offset[i].SelectionChanged += RCTUNE_Offset_SelectChanged;
            }
            #endregion
            #region Sam0事件集合
            int i1 = 0;
            // Slot 0 is the sampling-clock switch, which uses SwitchClick instead of the two
            // per-channel switch handlers. Its crystal shares CrystalChanged with the channels.
            Switch[i1].Click += SwitchClick;
            Crystal[0].SelectionChanged += CrystalChanged;
            SamClock.GotMouseCapture += SamClock_Click;
            SamClock.TextChanged += SamClock_TextChanged;
            SamClockDrive.SelectionChanged += SamClockDrive_Changed;
            // All three sampling-clock mode buttons share one handler.
            SamClockMode1.Click += SamClockMode_Changed;
            SamClockMode2.Click += SamClockMode_Changed;
            SamClockMode3.Click += SamClockMode_Changed;
            SPI_Select.SelectionChanged += SPI_Select_Changed;
            #endregion
            // The loop includes slot 0, so the sampling-clock divider and the four channel
            // dividers all use Crystal_Div_Click.
            for (int j = 0; j <= 4; j++)
            {
                Crystal_Div[j].Click += Crystal_Div_Click;
            }
            Offset.Click += Freq_Offset_Click;
            ADC_Driver.SelectionChanged += ADC_Driver_Changed;
            // Edge and output-format changes share ADC_Fuction_Changed, while drive current has
            // its own handler.
            ADC_EDGE.SelectionChanged += ADC_Fuction_Changed;
            ADC_OM.SelectionChanged += ADC_Fuction_Changed;
            AGC_Mode.SelectionChanged += AGC_Mode_Changed;
            // Both LO-sharing boxes share one handler.
            LOSHARE1.Click += LOSHARE_Click;
            LOSHARE2.Click += LOSHARE_Click;
            // DVDD_IO_SelectChanged is attached only after DVDD_IO_SEL was given its starting
            // index, so that assignment did not run it.
            DVDD_IO_SEL.SelectionChanged += DVDD_IO_SelectChanged;
            List_SaveButton.Click += Save_ListButton_Click;
            DCC_Mode.SelectionChanged += DCC_Mode_Changed;
        }
        #endregion
    }
}
