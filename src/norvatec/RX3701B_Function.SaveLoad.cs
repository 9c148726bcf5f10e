/*
 * Exports the register list and the chip's settings to text or INI files, and reads the text forms
 * back. Each save handler asks for a path with SaveFileDialog, creates or truncates the file, and
 * writes RegsList entries 0 to NumOfRegs-1 in one of several layouts. Save_ListButton_Click opens
 * a RegsListSave window whose four events route to the Save_List_Format methods.
 * Load_SPIList_Click parses the fixed-width tab layout written by Save_SPIList_Click and
 * Save_List_Format1, and falls back to RegsList_Load when the file does not match. Save_Config and
 * Load_Config share one value-per-line layout whose field order must stay identical in both
 * methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        #region Defaut_List           //芯片UI窗口初始化

        /// <summary>
        /// 保存SPI配置
        /// </summary>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Writes all registers on one line, each value followed by a tab, e.g. "1A2B3C\t" per
            // register. Load_SPIList_Click expects exactly this layout of RegBytes characters plus
            // one separator, so changing the separator breaks loading.
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            // ShowDialog returns bool?, and comparing it with true treats both Cancel (false) and
            // null as no save, so nothing is written in those cases.
            if (save_SPIList.ShowDialog() == true)
            {
                // FileMode.Create replaces an existing file's contents rather than appending to
                // them.
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write(RegsList[i].Text + "\t");
                }

                // Flush pushes buffered text to the file before the writer closes. Closing the
                // StreamWriter also closes myWrite, so the second Close has nothing left to do.
                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// 保存接收寄存器数据以逗号分割".."+","（txt文件里重写数据所以不进行换行操作）
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            // Writes every register as "0x" plus its raw text and ", " on a single line with no
            // breaks. A register holding "1A2B3C" gives "0x1A2B3C, ", and the last entry also ends
            // in ", ".
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// 保存接收寄存器数据以逗号分割",","0x"+..+,
        /// </summary>
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            // Writes one line per register: the index as two hex digits, then the text split into
            // three two-character pieces. For i = 10 and text "1A2B3C" the line is
            // "0x0A,0x1A,0x2B,0x3C,".
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    // X2 pads to at least two digits, so index 5 prints as "05". Indexes of 256 or
                    // more print three digits.
                    myStream.Write("0x" + i.ToString("X2") + ",");
                    // Substring(4, 2) needs at least six characters in every register's text.
                    // Shorter text throws ArgumentOutOfRangeException, which this method does not
                    // catch.
                    myStream.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    myStream.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    myStream.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// Writes one line per register with a decimal label and a tab, e.g. "Reg5\t1A2B3C". The
        /// same layout forms the tail of Save_Config's output.
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("Reg" + i + "\t");
                    myStream.WriteLine(RegsList[i].Text);
                }

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// Opens the format chooser non-modally, so this method returns at once. A file is written
        /// only when the RegsListSave window raises one of its four events.
        /// </summary>
        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            RegsListSave saveList_win = new RegsListSave();
            saveList_win.WindowStartupLocation = WindowStartupLocation.CenterScreen;  //窗口置于屏幕中间
            saveList_win.Show();
            // Set after Show, so the window is already visible when it is raised above other
            // windows.
            saveList_win.Topmost = true;           //新窗口位于顶层
            // Each click creates a new RegsListSave and subscribes fresh handlers, so handlers
            // never pile up on one instance. formatConfirm1 to formatConfirm4 map to
            // Save_List_Format1 to Save_List_Format4 in that order.
            saveList_win.formatConfirm1 += new RegsListSave.listDelegate(Save_List_Format1);
            saveList_win.formatConfirm2 += new RegsListSave.listDelegate(Save_List_Format2);
            saveList_win.formatConfirm3 += new RegsListSave.listDelegate(Save_List_Format3);
            saveList_win.formatConfirm4 += new RegsListSave.listDelegate(Save_List_Format4);
        }

        /// <summary>
        /// Produces exactly the same output as Save_SPIList_Click, so files saved here load through
        /// Load_SPIList_Click.
        /// </summary>
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write(RegsList[i].Text + "\t");
                }

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// Writes the same register lines as Save_CList_Click_1: the address byte, then the high,
        /// middle and low two-character pieces of the text. A descriptive trailer block follows the
        /// register lines.
        /// </summary>
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("0x" + i.ToString("X2") + ",");
                    myStream.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");          //高八位数据
                    myStream.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");          //中八位数据
                    myStream.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");    //低八位数据
                }

                // Two blank lines separate the data from a trailer framed like a block comment.
                // The trailer states ChipName and the register range, e.g. NumOfRegs = 64 gives
                // "(Reg0~Reg63)".
                myStream.WriteLine("");
                myStream.WriteLine("");
                myStream.WriteLine("/********************************************************************************************");
                myStream.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                myStream.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                myStream.WriteLine("格式说明：");
                // The trailer says the first byte holds the address in its low 7 bits with the top
                // bit reserved. The second, third and fourth bytes are the high, middle and low 8
                // bits of data.
                myStream.WriteLine("\t" + "第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                myStream.WriteLine("\t" + "第二个0xXX：表示寄存器高8bits数据");
                myStream.WriteLine("\t" + "第三个0xXX：表示寄存器中8bits数据");
                myStream.WriteLine("\t" + "第四个0xXX：表示寄存器低8bits数据");
                myStream.WriteLine("********************************************************************************************/");

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// Writes the full register text between "0x" and ", ", inserting a break after every tenth
        /// entry. The test (i + 1) % 10 == 0 is true at i = 9, 19, 29 and so on, so each row holds
        /// ten values.
        /// </summary>
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        // A bare "\n" is written here, while WriteLine uses Environment.NewLine.
                        // The data rows and the trailer can therefore use different line endings.
                        myStream.Write("\n");
                    }
                }

                myStream.WriteLine("");
                myStream.WriteLine("");
                myStream.WriteLine("/********************************************************************************************");
                myStream.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                myStream.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                myStream.WriteLine("格式说明：");
                myStream.WriteLine("\t" + "0xXXXXXX：表示寄存器全部24bits数据");
                myStream.WriteLine("********************************************************************************************/");

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }

        /// <summary>
        /// Joins the two-digit hex index and the register text into one number per entry. For
        /// example, i = 5 with "1A2B3C" gives "0x051A2B3C, ". Rows break every ten entries, as in
        /// Save_List_Format3.
        /// </summary>
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_SPIList = new SaveFileDialog();
            save_SPIList.Filter = "文本文件|*.txt";
            save_SPIList.RestoreDirectory = true;
            save_SPIList.CheckPathExists = true;
            if (save_SPIList.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_SPIList.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        myStream.Write("\n");
                    }
                }

                myStream.WriteLine("");
                myStream.WriteLine("");
                myStream.WriteLine("/********************************************************************************************");
                myStream.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                myStream.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                myStream.WriteLine("格式说明：");
                myStream.WriteLine("\t" + "前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                myStream.WriteLine("\t" + "后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                myStream.WriteLine("********************************************************************************************/");

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }
                
        /// <summary>
        /// 加载SPI配置
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            // Reads the whole file, then slices it on the assumption that each register takes
            // RegBytes characters followed by one separator. This is the layout Save_SPIList_Click
            // writes.
            OpenFileDialog load_SPIList = new OpenFileDialog();
            load_SPIList.Filter = "文本文件|*.txt";
            load_SPIList.RestoreDirectory = true;
            load_SPIList.CheckPathExists = true;

            if (load_SPIList.ShowDialog() == true)
            {
                FileStream myOpen = System.IO.File.Open(load_SPIList.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);//打开指定路径下的文件
                StreamReader myStream = new StreamReader(myOpen);//StreamReader类表示一种读取器，以便从指定的文件中读取字符。

                // The file is read before the try block, so a failure during this read is not
                // handled by the catch below.
                string Content = myStream.ReadToEnd();

                try
                {
                    string tmp = "\t\0";

                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Register i starts at i * (RegBytes + 1). With RegBytes = 6, i = 2 takes
                        // characters 14 to 19, and the separator check looks at character 20.
                        RegsList[i].Text = Content.Substring(i * (RegBytes + 1), RegBytes);
                        // Compares the one character after each value with tmp. A mismatch is
                        // treated as a misaligned file: the default list is loaded from
                        // RegsList_Path, a message is shown, and the loop ends.
                        if (String.Compare(Content.Substring(i * (RegBytes + 1) + RegBytes, 1), tmp) != 0 && i < NumOfRegs)
                        {
                            RegsList_Load(RegsList_Path);//加载默认列表
                            MessageBox.Show("请调用正确配置");
                            break;    //退出循环
                        }                        
                    }
                }
                catch
                {
                    // A file shorter than NumOfRegs entries makes Substring throw
                    // ArgumentOutOfRangeException. That exception lands here and gets the same
                    // default-list fallback and message.
                    RegsList_Load(RegsList_Path);//加载默认列表
                    MessageBox.Show("请调用正确配置");
                }

                // Both streams are closed whether parsing succeeded or fell back, because the
                // catch swallows the exception and does not rethrow.
                myStream.Close();
                myOpen.Close();
            }
        }


        /// <summary>
        /// Writes a header line of ChipName + "_Config_Text", then one value per line. That means
        /// 15 fields for each receive channel 1 to 4, then 20 shared fields, then "RegN\tvalue"
        /// lines. Load_Config reads the same fields in the same order, so any field added, removed
        /// or moved here must change there too.
        /// </summary>
        private void Save_Config(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_Config = new SaveFileDialog();

            save_Config.Filter = "文本文件|*.txt";
            save_Config.RestoreDirectory = true;
            save_Config.CheckPathExists = true;

            if (save_Config.ShowDialog() == true)
            {
                FileStream myWrite = System.IO.File.Open(save_Config.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter myStream = new StreamWriter(myWrite);

                myStream.WriteLine(ChipName + "_Config_Text");

                // Channels are indexed 1 to 4, so each per-channel array needs at least five
                // slots. Slot 0 is never written.
                for (int i = 1; i <= 4; i++)
                {
                    // IsChecked is bool?, so "== true" maps both unchecked and indeterminate to
                    // false before bool2int converts the value.
                    myStream.WriteLine(bool2int(Switch[i].IsChecked == true));
                    myStream.WriteLine(LO[i].Text);
                    // Combo boxes are stored by SelectedIndex, not by text, so a file stays
                    // meaningful only while the item lists keep their order. An empty selection is
                    // written as -1.
                    myStream.WriteLine(LO_Mode[i].SelectedIndex);
                    myStream.WriteLine(CenterFreq[i].SelectedIndex);
                    myStream.WriteLine(BandWidth[i].SelectedIndex);
                    myStream.WriteLine(Crystal[i].SelectedIndex);
                    myStream.WriteLine(bool2int(Crystal_Div[i].IsChecked == true));
                    myStream.WriteLine(OutputMode[i].SelectedIndex);
                    myStream.WriteLine(FilterMode[i].SelectedIndex);
                    myStream.WriteLine(bool2int(AGC[i].IsChecked == true));
                    myStream.WriteLine(Target[i].SelectedIndex);
                    myStream.WriteLine(RFGain[i].SelectedIndex);
                    myStream.WriteLine(PGAGain[i].SelectedIndex);
                    myStream.WriteLine(IFAGain[i].SelectedIndex);
                    myStream.WriteLine(OBFGain[i].SelectedIndex);
                }

                myStream.WriteLine(bool2int(Switch_TX_SPI.IsChecked == true));
                myStream.WriteLine(bool2int(Switch_TX.IsChecked == true));
                myStream.WriteLine(LO_TX.Text);
                myStream.WriteLine(TX_BW.SelectedIndex);
                myStream.WriteLine(bool2int(Crystal_Div_0.IsChecked == true));
                myStream.WriteLine(Loop_Filter.SelectedIndex);
                myStream.WriteLine(TX_Power.SelectedIndex);
                myStream.WriteLine(bool2int(SamClock_Switch.IsChecked == true));
                myStream.WriteLine(bool2int(SamClockOutput_Switch.IsChecked == true));
                myStream.WriteLine(SamClock.Text);
                myStream.WriteLine(bool2int(SamClockAuto.IsChecked == true));
                myStream.WriteLine(SamClockDrive.SelectedIndex);
                myStream.WriteLine(bool2int(AuxDAC_SW.IsChecked == true));
                myStream.WriteLine(AuxDAC_Vol.Text);
                myStream.WriteLine(DCDC_Vol.SelectedIndex);
                myStream.WriteLine(bool2int(Offset.IsChecked == true));
                myStream.WriteLine(ADC_Driver.SelectedIndex);
                myStream.WriteLine(ADC_OM.SelectedIndex);
                myStream.WriteLine(ADC_EDGE.SelectedIndex);
                myStream.WriteLine(SPI_Select.SelectedIndex);

                // Register lines come last. Load_Config stops reading after SPI_Select and calls
                // Regs_Count instead of reading these lines back.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    myStream.Write("Reg" + i + "\t");
                    myStream.WriteLine(RegsList[i].Text);
                }

                myStream.Flush();
                myStream.Close();
                myWrite.Close();
            }
        }


        /// <summary>
        /// Writes the settings as keyed entries, grouped by the first argument of each WriteIni
        /// call. It covers more fields than Save_Config, such as ADC gain and filter trim per
        /// channel, the TX LO preset and the chip version, and it also records MainWindow.Version
        /// under a ChipName group.
        /// </summary>
        private void Save_INI(object sender, RoutedEventArgs e)
        {
            SaveFileDialog save_Config = new SaveFileDialog();

            save_Config.Filter = "Ini文件|*.ini";
            save_Config.RestoreDirectory = true;
            save_Config.CheckPathExists = true;

            if (save_Config.ShowDialog() == true)
            {
                // 写入 ini 文件
                String FilePath = save_Config.FileName;

                // Every WriteIni call receives FilePath directly, and no stream is opened in this
                // method.
                INI.WriteIni(ChipName, "Version", MainWindow.Version, FilePath);

                // Each channel gets its own group name built from i, e.g. i = 2 writes under
                // "接收通道CH2". The same keys therefore repeat once per channel.
                for (int i = 1; i <= 4; i++)
                {
                    // Booleans pass through bool2int and then ToString, and combo boxes store
                    // SelectedIndex as text. All values reach WriteIni as strings.
                    INI.WriteIni("接收通道CH" + i, "通道开关", bool2int(Switch[i].IsChecked == true).ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "通道本振", LO[i].Text, FilePath);
                    INI.WriteIni("接收通道CH" + i, "本振模式", LO_Mode[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "滤波器中频", CenterFreq[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "滤波器带宽", BandWidth[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "通道输出模式", OutputMode[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "滤波器模式", FilterMode[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "AGC开关", bool2int(AGC[i].IsChecked == true).ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "AGC目标值", Target[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "LNA增益", RFGain[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "PGA增益", PGAGain[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "IFA增益", IFAGain[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "OBF增益", OBFGain[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "ADC增益", ADCGain[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调", RCTUNE_Offset[i].SelectedIndex.ToString(), FilePath);
                    INI.WriteIni("接收通道CH" + i, "滤波器微调许可", bool2int(RCTUNE_Offset_Allow[i].IsChecked == true).ToString(), FilePath);
                }
                INI.WriteIni("发射通道", "硬线控制开关", bool2int(Switch_TX_SPI.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("发射通道", "发射通道开关", bool2int(Switch_TX.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("发射通道", "通道本振", LO_TX.Text, FilePath);
                INI.WriteIni("发射通道", "本振预校准使能", bool2int(TX_LO_Preset.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("发射通道", "通道带宽", TX_BW.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("发射通道", "发射功率", TX_Power.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("发射通道", "芯片版本", ChipsVersion.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟开关", bool2int(SamClock_Switch.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟模式1", bool2int(SamClockMode1.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟模式2", bool2int(SamClockMode2.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟模式3", bool2int(SamClockMode3.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟频率", SamClock.Text, FilePath);
                INI.WriteIni("采样钟", "手动控制使能", bool2int(SamClockAuto.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("采样钟", "采样钟驱动能力", SamClockDrive.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "参考时钟", Crystal_TX.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "参考钟预分频", bool2int(Crystal_Div_0.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("公共项", "Aux_DAC电压调节使能", bool2int(AuxDAC_SW.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("公共项", "Aux_DAC电压值", AuxDAC_Vol.Text, FilePath);
                INI.WriteIni("公共项", "DCDC电压", DCDC_Vol.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "ZTC电阻选择", ZTCRes.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "PLL分频比分母调节使能", bool2int(Offset.IsChecked == true).ToString(), FilePath);
                INI.WriteIni("公共项", "AGC模式", AGC_Mode.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "驱动能力", ADC_Driver.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "码型选择", ADC_OM.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "时钟沿", ADC_EDGE.SelectedIndex.ToString(), FilePath);
                INI.WriteIni("公共项", "SPI模式", SPI_Select.SelectedIndex.ToString(), FilePath);
                // Registers go into a "RegsList" group with keys Reg0 to Reg(NumOfRegs - 1),
                // holding each register's raw text.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    INI.WriteIni("RegsList", "Reg" + i, RegsList[i].Text, FilePath);
                }
            }
        }

        /// <summary>
        /// Restores what Save_Config wrote by reading one line per field in exactly the order
        /// Save_Config writes them.
        /// </summary>
        private void Load_Config(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Load_Config = new OpenFileDialog();

            Load_Config.Filter = "文本文件|*.txt";
            Load_Config.RestoreDirectory = true;
            Load_Config.CheckPathExists = true;

            if (Load_Config.ShowDialog() == true)
            {
                FileStream myOpen = System.IO.File.Open(Load_Config.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader myStream = new StreamReader(myOpen);

                try
                {
                    string Content = myStream.ReadLine();
                    // A missing or different header only shows a message. No control has been
                    // touched before this check, so the current settings stay as they were.
                    if (Content == ChipName+ "_Config_Text")
                    {
                        for (int i = 1; i <= 4; i++)
                        {
                            // ReadLine returns null once the file runs out. The next int.Parse
                            // then throws, and control jumps to the catch, so a truncated file
                            // ends in Default_Load.
                            Content = myStream.ReadLine();
                            Switch[i].IsChecked = str2bool(Content);
                            Content = myStream.ReadLine();
                            LO[i].Text = Content;
                            Content = myStream.ReadLine();
                            // int.Parse also throws on non-numeric text, which sends an edited or
                            // foreign file into the same catch path.
                            LO_Mode[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            CenterFreq[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            BandWidth[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            Crystal[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            Crystal_Div[i].IsChecked = str2bool(Content);
                            Content = myStream.ReadLine();
                            OutputMode[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            FilterMode[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            AGC[i].IsChecked = str2bool(Content);
                            // AGCReset(i) runs right after the AGC switch is restored and before
                            // the target and gain indexes are read. The saved indexes are
                            // therefore applied after AGCReset has run.
                            AGCReset(i);
                            Content = myStream.ReadLine();
                            Target[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            RFGain[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            PGAGain[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            IFAGain[i].SelectedIndex = int.Parse(Content);
                            Content = myStream.ReadLine();
                            OBFGain[i].SelectedIndex = int.Parse(Content);
                        }


                        Content = myStream.ReadLine();
                        Switch_TX_SPI.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        Switch_TX.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        LO_TX.Text = Content;
                        Content = myStream.ReadLine();
                        TX_BW.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        Crystal_Div_0.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        Loop_Filter.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        TX_Power.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        SamClock_Switch.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        SamClockOutput_Switch.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        SamClock.Text = Content;
                        Content = myStream.ReadLine();
                        SamClockAuto.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        SamClockDrive.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        AuxDAC_SW.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        AuxDAC_Vol.Text = Content;
                        Content = myStream.ReadLine();
                        DCDC_Vol.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        Offset.IsChecked = str2bool(Content);
                        Content = myStream.ReadLine();
                        ADC_Driver.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        ADC_OM.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        ADC_EDGE.SelectedIndex = int.Parse(Content);
                        Content = myStream.ReadLine();
                        SPI_Select.SelectedIndex = int.Parse(Content);

                        // TX_GainShow and Regs_Count run once, after every field has been
                        // assigned, so they work on the complete restored state.
                        TX_GainShow();                       
                        Regs_Count();
                    }
                    else
                    {
                        MessageBox.Show("请调用正确配置");
                    }
                }
                catch
                {
                    // Fields assigned before the failing line have already reached the controls
                    // when Default_Load runs. The user sees the same message as for a wrong
                    // header.
                    Default_Load();
                    MessageBox.Show("请调用正确配置");
                }

                // Both streams are closed on the success, wrong-header and exception paths,
                // because the catch does not rethrow.
                myStream.Close();
                myOpen.Close();
            }
        }
        #endregion
    }
}
