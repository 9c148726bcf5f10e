/*
 * Lets the user load control settings from an INI file, open or close the shared serial port, and
 * read or write the device register table one byte at a time over that port. A read fills RegsList
 * with the reply bytes of each register, and ReadDataAnalyze then decodes fixed bit fields of that
 * text back into the channel, transmit, sample-clock and common controls. A write sends the
 * RegsList text as it stands: register 26 first, then every register in index order. Both
 * transfers need COM_Bool set and MainWindow.Port1 open, which COM_Switch_Click arranges, and each
 * request byte is checked against an expected echo. OutputModeChanged reacts to a channel's
 * output-mode ComboBox by switching that channel's gain panel and recomputing the registers it
 * touches.
 */
using Microsoft.Win32;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// 加载配置文件
        /// </summary>
        private void Load_INI(object sender, RoutedEventArgs e)
        {
            // Only an existing .ini file can be picked, and cancelling the dialog leaves every
            // control untouched.
            OpenFileDialog openinidialog = new OpenFileDialog();
            openinidialog.Filter = "Ini文件|*.ini";
            openinidialog.RestoreDirectory = true;
            openinidialog.CheckFileExists = true;
            openinidialog.CheckPathExists = true;
            if(openinidialog.ShowDialog() == true)
            {
                string loadpath = openinidialog.FileName;
                try
                {
                    // Channels are numbered 1 to 4, so index 0 of the per-channel control arrays
                    // is not loaded here. Each channel reads its keys from a section named 接收通道CH
                    // followed by its number.
                    for (int i = 1; i <= 4;i++ )
                    {
                        /*通道*/
                        Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "通道开关", loadpath));
                        LO[i].Text = INI.ReadIni("接收通道CH" + i, "通道本振", loadpath);
                        // Combo values are stored as selection indices. A missing or non-numeric
                        // entry makes int.Parse throw, which skips all later keys and jumps to the
                        // catch below; controls already assigned keep their new values.
                        LO_Mode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "本振模式", loadpath));
                        CenterFreq[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器中频", loadpath));
                        OutputMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "通道输出模式", loadpath));
                        FilterMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器模式", loadpath));
                        Target[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "AGC目标值", loadpath));
                        RFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "LNA增益", loadpath));
                        PGAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "PGA增益", loadpath));
                        IFAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "IFA增益", loadpath));
                        OBFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "OBF增益", loadpath));
                        ADCGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "ADC增益", loadpath));
                        RCTUNE_Offset_Allow[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "滤波器微调许可", loadpath));
                        RCTUNE_Offset[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器微调", loadpath));
                        AGC[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i, "AGC开关", loadpath));
                        LO[i].Text = INI.ReadIni("接收通道CH" + i, "通道本振", loadpath);
                        BandWidth[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i, "滤波器带宽", loadpath));
                        /*通道*/
                        RoutedEventArgs rep = new RoutedEventArgs(Button.ClickEvent);
                        // Raising Button.ClickEvent directly runs the AGC and channel-switch Click
                        // handlers without toggling IsChecked, so those handlers act on the state
                        // just loaded from the file.
                        AGC[i].RaiseEvent(rep);
                        Switch[i].RaiseEvent(rep);
                    }
                        /********发射通道*********/
                        Switch_TX_SPI.IsChecked = str2bool(INI.ReadIni("发射通道", "硬线控制开关", loadpath));
                        Switch_TX.IsChecked = str2bool(INI.ReadIni("发射通道", "发射通道开关", loadpath));
                        // Free-text fields such as the LO and clock boxes take the raw INI string
                        // with no parsing, so an unusual value there does not trip the catch.
                        LO_TX.Text = INI.ReadIni("发射通道", "通道本振", loadpath);
                        TX_LO_Preset.IsChecked = str2bool(INI.ReadIni("发射通道", "本振预校准使能", loadpath));
                        TX_BW.SelectedIndex = int.Parse(INI.ReadIni("发射通道", "通道带宽", loadpath));
                        TX_Power.SelectedIndex = int.Parse(INI.ReadIni("发射通道", "发射功率", loadpath));
                        /********发射通道*********/
                        /********采样钟**********/
                        SamClock_Switch.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", loadpath));
                        SamClockMode1.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟模式1", loadpath));
                        SamClockMode2.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟模式2", loadpath));
                        SamClockMode3.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟模式3", loadpath));
                        SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", loadpath);
                        SamClockAuto.IsChecked = str2bool(INI.ReadIni("采样钟", "手动控制使能", loadpath));
                        SamClockDrive.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", loadpath));
                        /********采样钟**********/
                        /********公共项**********/
                        Crystal_TX.SelectedIndex = int.Parse(INI.ReadIni("公共项", "参考时钟", loadpath));
                        Crystal_Div_0.IsChecked = str2bool(INI.ReadIni("公共项", "参考钟预分频", loadpath));
                        AuxDAC_SW.IsChecked = str2bool(INI.ReadIni("公共项", "Aux_DAC电压调节使能", loadpath));
                        AuxDAC_Vol.Text = INI.ReadIni("公共项", "Aux_DAC电压值", loadpath);
                        DCDC_Vol.SelectedIndex = int.Parse(INI.ReadIni("公共项", "DCDC电压", loadpath));
                        ZTCRes.SelectedIndex = int.Parse(INI.ReadIni("公共项", "ZTC电阻选择", loadpath));
                        Offset.IsChecked = str2bool(INI.ReadIni("公共项", "PLL分频比分母调节使能", loadpath));
                        AGC_Mode.SelectedIndex = int.Parse(INI.ReadIni("公共项", "AGC模式", loadpath));
                        ADC_Driver.SelectedIndex = int.Parse(INI.ReadIni("公共项", "驱动能力", loadpath));
                        ADC_OM.SelectedIndex = int.Parse(INI.ReadIni("公共项", "码型选择", loadpath));
                        ADC_EDGE.SelectedIndex = int.Parse(INI.ReadIni("公共项", "时钟沿", loadpath));
                        SPI_Select.SelectedIndex = int.Parse(INI.ReadIni("公共项", "SPI模式", loadpath));
                        /********公共项**********/
                        RoutedEventArgs Offset_rep = new RoutedEventArgs(Button.ClickEvent);
                        // The offset checkbox gets the same treatment: its Click handler runs only
                        // after all common settings are in place.
                        Offset.RaiseEvent(Offset_rep);
                        // Register keys are zero-based (Reg0 upward) and map one-to-one onto
                        // RegsList. The text is stored with no parsing or length check.
                        for (int i = 0; i < NumOfRegs; i++)
                        {
                            RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + (i), loadpath);
                        }
                }
                catch
                {
                    // Every exception in the block, parse errors included, ends here with this
                    // single message.
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }
            }
            
        }
        /// <summary>
        /// 开关串口
        /// </summary>
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // PortClose and PortOpen receive the current flag and return the new one, so COM_Bool
            // holds whatever the MainWindow helper reports, not the action that was attempted.
            if (COM_Bool == true)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                // The port is reconfigured for the name shown in COM_ComboBox before it is opened.
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            // The LEDs follow the resulting flag, so a failed open leaves the red one showing.
            if (COM_Bool == true)
            {
                LED_Green.Visibility = Visibility.Visible;
                LED_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                LED_Red.Visibility = Visibility.Visible;
                LED_Green.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 读取寄存器
        /// </summary>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // The cursor is switched by hand because the whole transfer runs synchronously on the
            // UI thread.
            Mouse.SetCursor(Cursors.Wait);
            int error_count = 0;
            bool error_time = false;
            // Both the local flag and the port's own IsOpen must be true before anything is sent.
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                for (int num = 1; num <= 1; num++)
                {

                    // Each byte is written and its single reply byte read before the next byte
                    // goes out, so the exchange is strictly one byte at a time.
                    byte[] WriteBuffer = new byte[1]; //写缓冲区
                    byte[] ReadBuffer = new byte[1];    //读缓冲区
                    string BackData;    //回传数据
                    // Buffertext persists across bytes, so an "XX" slot that the switch below does
                    // not handle resends the previous byte.
                    string Buffertext = "FF";
                    // Each register gets one 10-byte exchange. Bytes 0–6 form a request whose
                    // echoes must match DealBackR, and bytes 7–9 clock out the register's three
                    // data bytes.
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            if (j < 7)
                            {
                                // For "XX" placeholders, slot 3 becomes 0x07 and slot 5 becomes
                                // the register index as two hex digits; for example, register 26
                                // is sent as 1A.
                                if (DealRead[j] == "XX")
                                {
                                    switch (j)
                                    {
                                        case 3:
                                            Buffertext = "07";
                                            break;
                                        case 5:
                                            Buffertext = i.ToString("X2");
                                            break;
                                    }
                                }
                                else
                                {
                                    Buffertext = DealRead[j];
                                }

                                // Every frame element must be a valid one-byte hex string, or
                                // Convert.ToByte throws outside any try.
                                WriteBuffer[0] = Convert.ToByte(Buffertext, 16);
                                MainWindow.Port1.Write(WriteBuffer, 0, 1);//发送数据

                                try
                                {
                                    // Port1.Read can throw, for example on a timeout. The catch
                                    // substitutes 0xE0 so the echo check below still runs instead
                                    // of the whole read aborting.
                                    MainWindow.Port1.Read(ReadBuffer, 0, 1);//读回数据
                                }
                                catch
                                {
                                    ReadBuffer[0] = 0xE0;
                                }

                                // ToHexString turns the reply byte into text in the same form as
                                // the DealBackR entries it is compared with.
                                BackData = MainWindow.ToHexString(ReadBuffer);//16进制显示

                                // On a mismatched echo the count rises, i is stepped back and the
                                // inner loop breaks, so the outer i++ restarts the same register
                                // from byte 0. For example, a fault on byte 4 of register 5 sets i
                                // to 4, the loop returns it to 5, and all ten bytes are resent.
                                if (BackData != DealBackR[j])//数据帧接收错误
                                {
                                    error_count++;
                                    // The count is never reset per register, so the 200-failure
                                    // budget covers the whole read; once it is passed, error_time
                                    // stops the outer loop after this attempt.
                                    if (error_count > 200)//错误超过n次
                                    {
                                        error_time = true;
                                    }
                                    i--;
                                    break;
                                }
                            }
                            else
                            {
                                // The data phase sends fixed filler bytes from DealRead and keeps
                                // whatever comes back, with no echo comparison.
                                Buffertext = DealRead[j];

                                WriteBuffer[0] = Convert.ToByte(Buffertext, 16);
                                MainWindow.Port1.Write(WriteBuffer, 0, 1);//发送数据

                                try
                                {
                                    MainWindow.Port1.Read(ReadBuffer, 0, 1);//读回数据
                                }
                                catch
                                {
                                    // A read failure in the data phase retries the whole register,
                                    // the same way an echo mismatch does.
                                    error_count++;
                                    if (error_count > 200)//错误超过n次
                                    {
                                        error_time = true;
                                    }
                                    i--;
                                    break;
                                }

                                BackData = MainWindow.ToHexString(ReadBuffer);//16进制显示

                                // Byte 7 replaces the old text and bytes 8 and 9 are appended, so
                                // each register ends as three concatenated reply bytes.
                                if (j == 7)
                                {
                                    RegsList[i].Text = BackData;
                                }
                                else
                                {
                                    RegsList[i].Text += BackData;
                                }
                            }
                        }
                        if (error_time == true)//错误超过n次
                        {
                            break;
                        }
                    }
                    // Decoding happens only when the failure budget was not passed. Otherwise
                    // RegsList may be partly updated while the controls are left alone.
                    if (error_count <= 200)
                    {
                        ReadDataAnalyze();
                        MessageBox.Show("读取完成");
                    }
                    else
                    {
                        MessageBox.Show("读取错误");
                    }
                    
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
        /// <summary>
        /// 读取后的数据解析
        /// </summary>
        private void ReadDataAnalyze()
        {
            // EventsRemove here and EventsAdd at the very end bracket every control assignment
            // below.
            EventsRemove();
            /********Reg1********/
            int[] RegBinList = MainWindow.HexToBin_up(RegsList[1].Text, RegBytes * 4);
            int temp1;
            for (int i = 1; i <= 4; i++)
            {
                // Channel switches 1 to 4 come from bits 15 down to 12; for example, channel 1 is
                // bit 15 and channel 4 is bit 12.
                Switch[i].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[16 - i]));
            }
            AuxDAC_SW.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[12]));
            Switch_TX_SPI.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[11]));
            Switch[5].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[10]));

            // Bits 23 and 8 together pick the SPI mode: value 1 selects index 1, value 3 selects
            // index 0, and 0 or 2 leave the current selection.
            temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[8]); 
            if (temp1 == 1)
            {
                SPI_Select.SelectedIndex = 1;
            }
            else if (temp1 == 3)
            {
                SPI_Select.SelectedIndex = 0;
            }
            // TX bandwidth is the single bit 9, so a read can only produce index 0 or 1.
            TX_BW.SelectedIndex = MainWindow.BinToDec(RegBinList[9]);
            TX_LO_Preset.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[3]));
            // With the preset enabled, the LO is chosen from a list whose index comes from bits
            // 6–4, and the free-text box is hidden. Otherwise the text box is shown and the list
            // keeps its old index.
            if(TX_LO_Preset.IsChecked == true)
            {
                TX_LO_Select.Visibility = Visibility.Visible;
                LO_TX.Visibility = Visibility.Hidden;
                temp1 = MainWindow.BinToDec(RegBinList[6], RegBinList[5], RegBinList[4]);
                TX_LO_Select.SelectedIndex = temp1;
            }
            else
            {
                TX_LO_Select.Visibility = Visibility.Hidden;
                LO_TX.Visibility = Visibility.Visible;
            }
            /********Reg1********/
            /********Reg2********/
            RegBinList = MainWindow.HexToBin_up(RegsList[2].Text, RegBytes * 4);
            // Register 2 feeds only the ADC output format (bits 8–7) and the clock edge (bit 6).
            ADC_OM.SelectedIndex = MainWindow.BinToDec(RegBinList[8], RegBinList[7]);
            ADC_EDGE.SelectedIndex = MainWindow.BinToDec(RegBinList[6]);
            /********Reg2********/
            /********Reg3********/
            RegBinList = MainWindow.HexToBin_up(RegsList[3].Text, RegBytes * 4);
            // In register 3, Switch[0] is bit 21 and the sample-clock output switch is bit 22. The
            // two 4-bit fields below set ADC and sample-clock drive strength.
            Switch[0].IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[21]));
            SamClockOutput_Switch.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[22]));
            ADC_Driver.SelectedIndex = MainWindow.BinToDec(RegBinList[7], RegBinList[6], RegBinList[5], RegBinList[4]);
            SamClockDrive.SelectedIndex = MainWindow.BinToDec(RegBinList[3], RegBinList[2], RegBinList[1], RegBinList[0]);
            /********Reg3********/
            /********Reg4********/
            RegBinList = MainWindow.HexToBin_up(RegsList[4].Text, RegBytes * 4);
            int temp2;
            for (int i = 1; i <= 4; i++)
            {
                // Each channel owns a 6-bit slice that moves down 6 bits per channel: channel 1
                // uses bits 23–22 and 21–20, and channel 4 uses bits 5–4 and 3–2.
                temp1 = MainWindow.BinToDec(RegBinList[29 - i * 6], RegBinList[28 - i * 6]);
                // A zero in the first pair is treated as 1, and temp2*3+temp1-1 is capped at 7.
                // For example, temp1=2 and temp2=1 give 1*3+2-1=4, while temp1=0 and temp2=0 give
                // 0.
                if (temp1 == 0)
                {
                    temp1 = 1;
                }
                temp2 = MainWindow.BinToDec(RegBinList[27 - i * 6], RegBinList[26 - i * 6]);
                OutputMode[i].SelectedIndex = (temp2 * 3 + temp1 - 1) > 7 ? 7 : (temp2 * 3 + temp1 - 1);
            }
            /********Reg4********/
            /********Reg5********/
            RegBinList = MainWindow.HexToBin_up(RegsList[5].Text, RegBytes * 4);
            // The centre-frequency code in bits 23–20 is clamped to 11, the last index, before
            // FilterBW_Reset runs for channel 1.
            temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[22], RegBinList[21], RegBinList[20]);
            CenterFreq[1].SelectedIndex = temp1>11? 11 : temp1;
            FilterBW_Reset(1);
            temp1 = MainWindow.BinToDec(RegBinList[19], RegBinList[18], RegBinList[17], RegBinList[16]);
            // Bandwidth codes 0 and 1 both map to BandWidth_Value[0], and codes above 12 are
            // clamped so the highest index is 11; for example, code 5 becomes index 4.
            if(temp1 != 0)
            {
                temp1 = (temp1>12? 12: temp1)-1;
            }
            // The combo is matched by its displayed text "±<value>MHz" rather than set by index.
            // The search stops at the first empty item or match, and if nothing matches the
            // selection stays on index 11.
            for (int i = 0; i < 12; i++ )
            {
                BandWidth[1].SelectedIndex = i;
                if(BandWidth[1].Text=="" || BandWidth[1].Text == "±" + BandWidth_Value[temp1] + "MHz")
                {
                    break;
                }
            }
            // Channel 2 uses the same layout twelve bits lower: centre code in bits 11–8 and
            // bandwidth in bits 7–4.
            temp1 = MainWindow.BinToDec(RegBinList[11], RegBinList[10], RegBinList[9], RegBinList[8]);
            CenterFreq[2].SelectedIndex = temp1 > 11 ? 11 : temp1;
            FilterBW_Reset(2);
            temp1 = MainWindow.BinToDec(RegBinList[7], RegBinList[6], RegBinList[5], RegBinList[4]);
            if (temp1 != 0)
            {
                temp1 = (temp1 > 12 ? 12 : temp1) - 1;
            }
            for (int i = 0; i < 12; i++)
            {
                BandWidth[2].SelectedIndex = i;
                if (BandWidth[2].Text == "" || BandWidth[2].Text == "±" + BandWidth_Value[temp1] + "MHz")
                {
                    break;
                }
            }
            /********Reg5********/
            /********Reg6********/
            RegBinList = MainWindow.HexToBin_up(RegsList[6].Text, RegBytes * 4);
            // Register 6 repeats register 5's layout, with channel 3 in the upper half and channel
            // 4 in the lower half.
            temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[22], RegBinList[21], RegBinList[20]);
            CenterFreq[3].SelectedIndex = temp1 > 11 ? 11 : temp1;
            FilterBW_Reset(3);
            temp1 = MainWindow.BinToDec(RegBinList[19], RegBinList[18], RegBinList[17], RegBinList[16]);
            if (temp1 != 0)
            {
                temp1 = (temp1 > 12 ? 12 : temp1) - 1;
            }
            for (int i = 0; i < 12; i++)
            {
                BandWidth[3].SelectedIndex = i;
                if (BandWidth[3].Text == "" || BandWidth[3].Text == "±" + BandWidth_Value[temp1] + "MHz")
                {
                    break;
                }
            }
            temp1 = MainWindow.BinToDec(RegBinList[11], RegBinList[10], RegBinList[9], RegBinList[8]);
            CenterFreq[4].SelectedIndex = temp1 > 11 ? 11 : temp1;
            FilterBW_Reset(4);
            temp1 = MainWindow.BinToDec(RegBinList[7], RegBinList[6], RegBinList[5], RegBinList[4]);
            if (temp1 != 0)
            {
                temp1 = (temp1 > 12 ? 12 : temp1) - 1;
            }
            for (int i = 0; i < 12; i++)
            {
                BandWidth[4].SelectedIndex = i;
                if (BandWidth[4].Text == "" || BandWidth[4].Text == "±" + BandWidth_Value[temp1] + "MHz")
                {
                    break;
                }
            }
            /********Reg6********/
            /********Reg7-10********/
            for (int i = 7; i <= 10; i++)
            {
                // Registers 7 to 10 map to channels 1 to 4 through i - 6.
                RegBinList = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                // This 2-bit field in bits 14–13 drives both the channel's AGC checkbox and the
                // shared AGC_Mode.
                temp1= MainWindow.BinToDec(RegBinList[14], RegBinList[13]);
                AGC[i - 6].IsChecked = MainWindow.Int2Bool(temp1);
                // Field value 2 maps to mode 0, values 3 and 1 both map to mode 1, and 0 leaves
                // AGC_Mode unchanged. Because AGC_Mode is shared, the last channel with a nonzero
                // field decides it.
                if (temp1 >= 2)
                {
                    AGC_Mode.SelectedIndex = temp1 - 2;
                }
                else if (temp1 == 1)
                {
                    AGC_Mode.SelectedIndex = 1;
                }
                ADCGain[i - 6].SelectedIndex = MainWindow.BinToDec(RegBinList[23], RegBinList[22], RegBinList[21]);
                OBFGain[i - 6].SelectedIndex = MainWindow.BinToDec(RegBinList[17], RegBinList[16], RegBinList[15]);
                // Gains are decoded only when the AGC field is nonzero; with 0, the RF, IFA and
                // PGA selections keep their earlier values. RF and IFA come from 3-bit fields
                // clamped at 5, and PGA comes from 7 bits clamped at 95.
                if (temp1 != 0)
                {
                    temp2 = MainWindow.BinToDec(RegBinList[12], RegBinList[11], RegBinList[10]);// RFGain
                    temp2 = temp2 > 5 ? 5 : temp2;
                    RFGain[i - 6].SelectedIndex = temp2;
                    temp2 = MainWindow.BinToDec(RegBinList[9], RegBinList[8], RegBinList[7]);// IFAGain
                    temp2 = temp2 > 5 ? 5 : temp2;
                    IFAGain[i - 6].SelectedIndex = temp2;
                    temp2 = MainWindow.BinToDec(RegBinList[6], RegBinList[5], RegBinList[4], RegBinList[3], RegBinList[2], RegBinList[1], RegBinList[0]);//PGA
                    temp2 = temp2 > 95 ? 95 : temp2;
                    PGAGain[i - 6].SelectedIndex = temp2;
                }
            }
            /********Reg7-10********/
            /********Reg11********/
            RegBinList = MainWindow.HexToBin_up(RegsList[11].Text, RegBytes * 4);
            // Transmit power is the sum of two fields, bits 8–4 (0–31) plus bits 11–9 (0–7); for
            // example, 10 + 3 selects index 13.
            temp1 = MainWindow.BinToDec(RegBinList[8], RegBinList[7], RegBinList[6], RegBinList[5], RegBinList[4]);
            temp1 += MainWindow.BinToDec(RegBinList[11], RegBinList[10], RegBinList[9]);
            TX_Power.SelectedIndex = temp1;
            /********Reg11********/
            /********Reg12********/
            RegBinList = MainWindow.HexToBin_up(RegsList[12].Text, RegBytes * 4);
            // DCDC voltage is a 3-bit field in bits 20–18, and the ZTC resistor choice is bit 9.
            DCDC_Vol.SelectedIndex = MainWindow.BinToDec(RegBinList[20], RegBinList[19], RegBinList[18]);
            ZTCRes.SelectedIndex = MainWindow.BinToDec(RegBinList[9]);
            /********Reg12********/
            /********Reg13********/
            RegBinList = MainWindow.HexToBin_up(RegsList[13].Text, RegBytes * 4);
            // Only the exact patterns 0x3F and 0x08 in bits 6–0 change Switch[4]; any other value
            // leaves it as it was.
            temp1 = MainWindow.BinToDec(RegBinList[6], RegBinList[5], RegBinList[4], RegBinList[3], RegBinList[2], RegBinList[1], RegBinList[0]);
            if(temp1 == 0x3F)
            {
                Switch[4].IsChecked = true;
            }
            else if(temp1 == 0x08)
            {
                Switch[4].IsChecked = false;
            }
            /********Reg13********/
            /********Reg14********/
            RegBinList = MainWindow.HexToBin_up(RegsList[14].Text, RegBytes * 4);
            // This overwrites the AuxDAC_SW state set from register 1, so register 14's bit 6 is
            // what ends up shown.
            AuxDAC_SW.IsChecked = MainWindow.Int2Bool(MainWindow.BinToDec(RegBinList[6]));
            /********Reg14********/
            /********Reg31********/
            RegBinList = MainWindow.HexToBin_up(RegsList[31].Text, RegBytes * 4);
            // temp3 is built from bits 21–0 of register 31, highest bit first; for example, bits 2
            // and 0 set give 5. All four RX LOs, the TX LO and the sample clock divide their
            // fractional numerator by it.
            int temp3 = 0;
            for (int i = 21; i >= 0; i-- )
            {
                temp3 *= 2;
                temp3 += MainWindow.BinToDec(RegBinList[i]);
            }

            // Register pairs (19,20), (21,22), (23,24) and (25,26) belong to LO channels 1–4
            // through X=(i-17)/2; for example, i=23 gives X=3.
            for (int i = 19; i <= 25; i+=2)
            {
                int X = (i - 17) / 2;//Switch[X]、ComboBox[X]
                int temp4 = 1;
                double temp5 = 0;
                double temp6 = 0;
                int temp7 = 0;
                RegBinList = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[22]);
                // Bits 23–22 select the reference divider 1, 2, 4 or 5.
                switch (temp1)
                {
                    case 0:
                        temp4 = 1;break;
                    case 1:
                        temp4 = 2; break;
                    case 2:
                        temp4 = 4; break;
                    case 3:
                        temp4 = 5; break;
                }
                // Bit 13 matters only for channel 4, where it decides whether the final halving is
                // applied.
                temp7 = MainWindow.BinToDec(RegBinList[13]);//控制/2分频
                // The integer part of the ratio is bits 11–0, folded highest bit first.
                for (int j = 11; j >= 0; j--)
                {
                    temp6 *= 2;
                    temp6 += MainWindow.BinToDec(RegBinList[j]);
                }
                RegBinList = MainWindow.HexToBin_up(RegsList[i+1].Text, RegBytes * 4);
                // Bit 23 of the pair's second register selects fractional mode (0) or integer mode
                // (1). Bits 21–0 are read as the numerator only in fractional mode.
                if (MainWindow.BinToDec(RegBinList[23]) == 0)
                {
                    for (int j = 21; j >= 0; j--)
                    {
                        temp5 *= 2;
                        temp5 += MainWindow.BinToDec(RegBinList[j]);
                    }
                    switch (X)
                    {
                        case 1: LO[X].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                        case 2: LO[X].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为小数模式"; break;
                        case 3: LO[X].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式"; break;
                        case 4: LO[X].ToolTip = "支持本振范围1.1GHz~1.3GHz,2.2GHz~2.6GHz\n当前为小数模式"; break;
                    }
                    // Any exception thrown while computing the frequency is swallowed, leaving the
                    // LO text as it was.
                    try
                    {
                        if (X != 4)
                        {
                            // Frequency = reference / divider × (integer + numerator/temp3 rounded
                            // to 3 places) / 2. For example, reference 40, divider 2, integer 60
                            // and fraction 0.5 give 40/2 × 60.5 / 2 = 605.
                            LO[X].Text = (((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6 + Math.Round(temp5 / temp3, 3))) / 2).ToString();
                        }
                        else if (temp7 == 0)
                        {
                            // Channel 4 with bit 13 clear skips the halving, so the example above
                            // would give 1210.
                            LO[X].Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6 + Math.Round(temp5 / temp3, 3))).ToString();
                        }
                        else
                        {
                            LO[X].Text = (((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6 + Math.Round(temp5 / temp3, 3))) / 2).ToString();
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // Integer mode ignores the numerator and temp3: with the same inputs, 40/2 ×
                    // 60 / 2 = 600.
                    switch (X)
                    {
                        case 1: LO[X].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                        case 2: LO[X].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为整数模式"; break;
                        case 3: LO[X].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式"; break;
                        case 4: LO[X].ToolTip = "支持本振范围1.1GHz~1.3GHz,2.2GHz~2.6GHz\n当前为整数模式"; break;
                    }
                    try
                    {
                        if (X != 4)
                        {
                            LO[X].Text = (((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6)) / 2).ToString();
                        }
                        else if (temp7 == 0)
                        {
                            LO[X].Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6)).ToString();
                        }
                        else
                        {
                            LO[X].Text = (((Crystal_Value[Crystal_RX1.SelectedIndex] / temp4) * (temp6)) / 2).ToString();
                        }
                    }
                    catch
                    {

                    }
                }
            }
            /********Reg15-25********/
            /********Reg27-28********/
            int i1 = 27;
            // The TX LO uses the same decoding on registers 27 and 28, always with the final
            // halving and the temp3 from register 31.
            int temp81 = 1;
            double temp91 = 0;
            double temp101 = 0;
            RegBinList = MainWindow.HexToBin_up(RegsList[i1].Text, RegBytes * 4);
            temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[22]);
            switch (temp1)
            {
                case 0:
                    temp81 = 1; break;
                case 1:
                    temp81 = 2; break;
                case 2:
                    temp81 = 4; break;
                case 3:
                    temp81 = 5; break;
            }
            for (int i = 11; i >= 0; i--)
            {
                temp101 *= 2;
                temp101 += MainWindow.BinToDec(RegBinList[i]);
            }
            RegBinList = MainWindow.HexToBin_up(RegsList[i1 + 1].Text, RegBytes * 4);
            if (MainWindow.BinToDec(RegBinList[23]) == 0)
            {
                for (int i = 21; i >= 0; i--)
                {
                    temp91 *= 2;
                    temp91 += MainWindow.BinToDec(RegBinList[i]);
                }
                try
                {
                    LO_TX.Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp81) * (temp101 + Math.Round(temp91 / temp3, 3)) / 2).ToString();
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    LO_TX.Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp81) * (temp101) / 2).ToString();
                }
                catch
                {

                }
            }
            /********Reg27-28********/
            /********Reg29-30********/
            int i2 = 29;
            int temp82 = 1;
            double temp92 = 0;
            double temp102 = 0;
            // temp112 is the 8-bit output divider in bits 19–12 of register 29, and it is also
            // displayed in SamOutDIV.
            int temp112 = 8;
            RegBinList = MainWindow.HexToBin_up(RegsList[i2].Text, RegBytes * 4);
            temp1 = MainWindow.BinToDec(RegBinList[23], RegBinList[22]);
            switch (temp1)
            {
                case 0:
                    temp82 = 1; break;
                case 1:
                    temp82 = 2; break;
                case 2:
                    temp82 = 4; break;
                case 3:
                    temp82 = 5; break;
            }
            temp112 = MainWindow.BinToDec(RegBinList[19],RegBinList[18], RegBinList[17], RegBinList[16], 
                RegBinList[15], RegBinList[14], RegBinList[13], RegBinList[12]);
            SamOutDIV.Text = temp112.ToString();
            for (int i = 11; i >= 0; i--)
            {
                temp102 *= 2;
                temp102 += MainWindow.BinToDec(RegBinList[i]);
            }
            RegBinList = MainWindow.HexToBin_up(RegsList[i2 + 1].Text, RegBytes * 4);
            if (MainWindow.BinToDec(RegBinList[23]) == 0)
            {
                for (int i = 21; i >= 0; i--)
                {
                    temp92 *= 2;
                    temp92 += MainWindow.BinToDec(RegBinList[i]);
                }
                try
                {
                    // The sample clock is the LO-style value divided again by the output divider;
                    // for example, 605 with divider 5 gives 121.
                    SamClock.Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp82) * (temp102 + Math.Round(temp92 / temp3, 3)) / 2 / temp112).ToString();
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    SamClock.Text = ((Crystal_Value[Crystal_RX1.SelectedIndex] / temp82) * (temp102) / 2 / temp112).ToString();
                }
                catch
                {

                }
            }
            // SamVCO multiplies back through the final /2 and /divider steps; for example, 121 × 2
            // × 5 gives 1210 MHz.
            SamVCO.Text = (double.Parse(SamClock.Text) * 2 * temp112).ToString() + "MHz";
            /********Reg29-30********/
            /********Reg33********/
            RegBinList = MainWindow.HexToBin_up(RegsList[33].Text, RegBytes * 4);
            // Bits 15–7 form a 9-bit code mapped linearly to the voltage text. Code 0 gives
            // 0.548393, code 511 gives about 2.395658, and code 100 gives 0.909893.
            temp1 = MainWindow.BinToDec(RegBinList[15], RegBinList[14], RegBinList[13], RegBinList[12], RegBinList[11], RegBinList[10], RegBinList[9], RegBinList[8], RegBinList[7]);
            AuxDAC_Vol.Text = (temp1 * 0.003615 + 0.548393).ToString();
            /********Reg33********/
            /********Reg49-68********/
            for (int i = 50; i <= 68; i += 6)
            {
                // Registers 50, 56, 62 and 68 map to channels 1–4 through (i-44)/6, and bit 23 of
                // each sets that channel's LO mode.
                RegBinList = MainWindow.HexToBin_up(RegsList[i].Text, RegBytes * 4);
                int x = (i - 44) / 6;//LO_Mode[X]
                LO_Mode[x].SelectedIndex = MainWindow.BinToDec(RegBinList[23]);
            }
            /********Reg49-68********/
            /********Reg70********/
            RegBinList = MainWindow.HexToBin_up(RegsList[70].Text, RegBytes * 4);
            // The loop filter choice is the single bit 20 of register 70.
            Loop_Filter.SelectedIndex = MainWindow.BinToDec(RegBinList[20]);
            /********Reg70********/
            /********Reg86********/
            RegBinList = MainWindow.HexToBin_up(RegsList[86].Text, RegBytes * 4);
            for (int i = 1; i <= 4; i++)
            {
                // Register 86 packs four 4-bit AGC targets, from channel 1 in bits 15–12 down to
                // channel 4 in bits 3–0.
                Target[i].SelectedIndex = MainWindow.BinToDec(RegBinList[19 - i * 4], RegBinList[18 - i * 4], RegBinList[17 - i * 4], RegBinList[16 - i * 4]);
            }
            /********Reg86********/
            EventsAdd();
        }
        /// <summary>
        /// 写入寄存器
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // This follows the same blocking pattern as Read_Regs_Click, but every byte of the
            // frame, data included, is checked against DealBackS.
            Mouse.SetCursor(Cursors.Wait);
            int error_count = 0;
            bool error_time = false;
            if (COM_Bool == true && MainWindow.Port1.IsOpen == true)
            {
                for (int num = 1; num <= 1; num++)
                {

                    byte[] WriteBuffer = new byte[1]; //写缓冲区
                    byte[] ReadBuffer = new byte[1];    //读缓冲区
                    string BackData;    //回传数据
                    string Buffertext = "FF";

                    // Starting at -1 adds a leading pass that sends register 26 before the
                    // 0..NumOfRegs-1 sweep, which sends 26 again in its turn.
                    for (int i = -1; i < NumOfRegs; i++)
                    {
                        // 26
                        int regsss;
                        if (i == -1)
                        {
                            regsss = 26;
                        }
                        else
                        {
                            regsss = i;
                        }
                        for (int j = 0; j < 10; j++)
                        {
                            // Slot 5 carries the register index and slots 6–8 the three hex pairs
                            // of its RegsList text. Each entry therefore needs at least six
                            // characters, or Substring throws.
                            if (DealSend[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 5:
                                        Buffertext = regsss.ToString("X2");
                                        break;
                                    case 6:
                                        Buffertext = RegsList[regsss].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        Buffertext = RegsList[regsss].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        Buffertext = RegsList[regsss].Text.Substring(4, 2);
                                        break;
                                }
                            }
                            else
                            {
                                Buffertext = DealSend[j];
                            }

                            WriteBuffer[0] = Convert.ToByte(Buffertext, 16);
                            MainWindow.Port1.Write(WriteBuffer, 0, 1);//发送数据

                            try
                            {
                                MainWindow.Port1.Read(ReadBuffer, 0, 1);//读回数据
                            }
                            catch
                            {
                                // A failed read becomes 0xE0 so that the echo comparison still
                                // runs.
                                ReadBuffer[0] = 0xE0;
                            }

                            BackData = MainWindow.ToHexString(ReadBuffer);//16进制显示

                            // On a mismatch, i is stepped back before the break so the same
                            // register is resent. In the leading pass, i goes -1 → -2 → -1 and
                            // register 26 is retried.
                            if (BackData != DealBackS[j])//数据帧接收错误
                            {
                                error_count++;
                                // The 200-failure budget is shared across every register in this
                                // write.
                                if (error_count > 200)//错误超过n次
                                {
                                    error_time = true;
                                }
                                i--;
                                break;
                            }
                        }
                        if (error_time == true)//错误超过n次
                        {
                            break;
                        }
                    }
                    if (error_count <= 200)
                    {
                        MessageBox.Show("写入完成");
                    }
                    else
                    {
                        MessageBox.Show("写入错误");
                    }
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
        /// <summary>
        /// 通道输出模式切换
        /// </summary>
        private void OutputModeChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender's name must end in the channel digit; for example, a name ending in 3
            // addresses index 3 of the per-channel arrays. Any other final character makes
            // Convert.ToInt32 throw.
            ComboBox CB = (ComboBox)sender;
            int number = Convert.ToInt32(CB.Name.Substring(CB.Name.Length - 1, 1));
            // Indices 0–2 show the analog gain panel, and higher indices show the digital one.
            if (OutputMode[number].SelectedIndex <= 2)
            {
                AngGain[number].Visibility = Visibility.Visible;
                DigGain[number].Visibility = Visibility.Hidden;
            }
            else
            {
                AngGain[number].Visibility = Visibility.Hidden;
                DigGain[number].Visibility = Visibility.Visible;
            }
            ChannelGain(number);
            // The affected registers are 2, 3, 4 and the channel pair number*6+43 and number*6+44,
            // for example 49 and 50 for channel 1 or 67 and 68 for channel 4. The same list goes
            // to LastStep before recomputation and to TipColor_Reset after it.
            LastStep(new int[] { 2, 3, 4, number * 6 + 43, number * 6 + 44 });
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Regs_Obuf_Count(number * 6 + 43);
            Regs_50_56_62_68_Count(number * 6 + 44);
            TipColor_Reset(new int[] { 2, 3, 4, number * 6 + 43, number * 6 + 44 });
        }
    }
}
