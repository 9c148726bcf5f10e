/*
 * Builds and drives the window's register table. It lays out one label and three stacked text
 * boxes per register on a canvas, loads and saves the register values as text files, and exchanges
 * every register with the chip over the serial port one byte at a time. RegsList holds each
 * register's live hex text. DefaultList keeps the values loaded from the default file so
 * CompareText can highlight edits, and BackGround boxes sit hidden under RegsList and are tinted
 * when a recompute changes that register. The RegN_Count methods decode a register's current text
 * into a bit array, overwrite fields from the window's controls with NewRegCode, and re-encode the
 * array with RegCount, so they work on whatever RegsList already holds. The read and send handlers
 * retry a register after each unexpected reply byte and stop after more than 200 failed exchanges
 * in total.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;

namespace norvatec
{
    public partial class RX3705B_Function : Window
    {
        /// <summary>
        /// Places NumOfRegs registers in columns of `row` entries each; row must be positive,
        /// because `i % row` throws DivideByZeroException on zero. The four arrays must already
        /// hold at least NumOfRegs slots. Each of the four loops keeps its own column counter, so
        /// labels and boxes land at matching positions.
        /// </summary>
        private void RegsList_Layout(int row)
        {
            // Column index. It advances each time i reaches a multiple of row, except at 0.
            int num = 0;
            //Regs
            for (int i = 0; i < NumOfRegs; i++)
            {
                // With row = 20, registers 0–19 use column 0 and register 25 uses column 1.
                if (i % row == 0 && i != 0) num++;
                //RegsLabel         
                RegsLabel[i] = new Label();

                string a = "Reg" + i;
                RegsLabel[i].Content = a;
                RegsLabel[i].FontFamily = new FontFamily("Microsoft YaHei");

                RegsCanvas.Children.Add(RegsLabel[i]);
                // For row = 20 and i = 25 the label goes to Top 5*30+53 = 203 and Left 145+42 =
                // 187, which is 2 pixels above and 48 pixels left of its box.
                Canvas.SetTop(RegsLabel[i], (i % row) * 30 + 53);
                Canvas.SetLeft(RegsLabel[i], num * 145 + 42);
            }

            int num0 = 0;
            //RegsList
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (i % row == 0 && i != 0) num0++;
                //RegsList 
                RegsList[i] = new TextBox();
                RegsList[i].Width = 64;
                RegsList[i].Height = 21;
                RegsList[i].FontFamily = new FontFamily("Microsoft YaHei");
                // The boxes only display values: they are read-only and keep an arrow cursor
                // instead of a text caret.
                RegsList[i].IsReadOnly = true;
                RegsList[i].VerticalContentAlignment = VerticalAlignment.Center;
                RegsList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                // The register index is only placeholder text until a file load or a serial read
                // replaces it.
                RegsList[i].Text = i.ToString("G");
                RegsList[i].Cursor = System.Windows.Input.Cursors.Arrow;

                RegsCanvas.Children.Add(RegsList[i]);
                Canvas.SetTop(RegsList[i], (i % row) * 30 + 55);
                Canvas.SetLeft(RegsList[i], num0 * 145 + 90);
            }

            int num1 = 0;
            //BackGround
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (i % row == 0 && i != 0) num1++;

                // BackGround boxes use the same size and position as RegsList, so each one sits
                // exactly under its register box.
                BackGround[i] = new TextBox();
                BackGround[i].Width = 64;
                BackGround[i].Height = 21;
                BackGround[i].FontFamily = new FontFamily("Microsoft YaHei");
                BackGround[i].IsReadOnly = true;
                BackGround[i].VerticalContentAlignment = VerticalAlignment.Center;
                BackGround[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                BackGround[i].Text = i.ToString("G");
                BackGround[i].Cursor = System.Windows.Input.Cursors.Arrow;

                RegsCanvas.Children.Add(BackGround[i]);
                Canvas.SetTop(BackGround[i], (i % row) * 30 + 55);
                Canvas.SetLeft(BackGround[i], num1 * 145 + 90);
                // Hidden, so only their text and background state are used, not their display.
                BackGround[i].Visibility = Visibility.Hidden;
            }

            int num2 = 0;
            //DefaultList
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (i % row == 0 && i != 0) num2++;

                // DefaultList is a third hidden copy at the same spot; it holds the reference
                // values that CompareText checks RegsList against.
                DefaultList[i] = new TextBox();
                DefaultList[i].Width = 64;
                DefaultList[i].Height = 21;
                DefaultList[i].FontFamily = new FontFamily("Microsoft YaHei");
                DefaultList[i].IsReadOnly = true;
                DefaultList[i].VerticalContentAlignment = VerticalAlignment.Center;
                DefaultList[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                DefaultList[i].Text = i.ToString("G");
                DefaultList[i].Cursor = System.Windows.Input.Cursors.Arrow;

                RegsCanvas.Children.Add(DefaultList[i]);
                Canvas.SetTop(DefaultList[i], (i % row) * 30 + 55);
                Canvas.SetLeft(DefaultList[i], num2 * 145 + 90);
                DefaultList[i].Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Reads a fixed-width register file where every record is RegBytes text bytes followed by
        /// one separator byte. The same text is copied into all three box arrays, which makes the
        /// loaded values both the current values and the reference for later comparisons.
        /// </summary>
        private void RegsList_Load(string Path)
        {
            FileStream fsr = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);          //打开文件Path,FileMode.OpenOrCreate,只读
            // With RegBytes = 6, each record takes 7 bytes, so register 3 starts at byte 21 and
            // the buffer is NumOfRegs*7 bytes.
            byte[] a = new byte[NumOfRegs * (RegBytes + 1)];                                                                   //定义byte型数组a
            // A single Read with no loop; if the file is shorter than the buffer, the unread tail
            // stays zero and decodes as NUL characters.
            fsr.Read(a, 0, a.Length);                                                               //从0开始，将文件中的字节读入数组a
            for (int i = 0; i < NumOfRegs; i++)
            {
                // The separator byte at i*(RegBytes+1)+RegBytes is skipped.
                string s3 = System.Text.Encoding.UTF8.GetString(a, i * (RegBytes + 1), RegBytes);      //以utf-8格式读取第i个寄存器的字节
                RegsList[i].Text = s3;                                                          //文本框控件字符串等于a数组中RegBytes个字节
                // Copying into BackGround and DefaultList here resets both baselines, so no
                // register shows as changed right after a load.
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }
            fsr.Close();                                                                            //关闭文件流fs
            fsr.Dispose();                                                                          //去释放这个流的资源
        }

        /// <summary>
        /// Writes every register text followed by a tab on a single line. With RegBytes-long texts
        /// this is the record layout that Load_SPIList reads back.
        /// </summary>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                // FileMode.Create truncates an existing file before the new content is written.
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write(RegsList[i].Text + "\t");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Writes all values on one line as C-style hex literals, for example "0xF91018, ".
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Writes one line per register: the index as a hex byte, then the three two-character
        /// slices of its text. Register 10 holding "F91018" gives "0x0A,0xF9,0x10,0x18,". A text
        /// shorter than six characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Writes one line per register as "Reg&lt;index&gt;", a tab, and the register text.
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("Reg" + i + "\t");
                    sw.WriteLine(RegsList[i].Text);
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Opens the format chooser without blocking this window and routes each of its four
        /// confirm events to the matching Save_List_Format handler.
        /// </summary>
        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            RegsListSave win1 = new RegsListSave
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            win1.Show();
            win1.Topmost = true;

            // Subscribing after Show still works, because Show returns at once and no click can be
            // handled before this method finishes on the UI thread.
            win1.formatConfirm1 += new RegsListSave.listDelegate(Save_List_Format1);
            win1.formatConfirm2 += new RegsListSave.listDelegate(Save_List_Format2);
            win1.formatConfirm3 += new RegsListSave.listDelegate(Save_List_Format3);
            win1.formatConfirm4 += new RegsListSave.listDelegate(Save_List_Format4);

        }

        /// <summary>
        /// Produces the same tab-separated single line as Save_SPIList_Click.
        /// </summary>
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write(RegsList[i].Text + "\t");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Produces the same per-register address/high/middle/low byte lines as Save_CList_Click_1,
        /// then a block comment trailer that names the chip and explains the four fields.
        /// </summary>
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                // The empty lines separate the data from the trailer.
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                // With NumOfRegs = 80 the range part reads "(Reg0~Reg79)".
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t第一个0xXX：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t第二个0xXX：表示寄存器高8bits数据");
                sw.WriteLine("\t第三个0xXX：表示寄存器中8bits数据");
                sw.WriteLine("\t第四个0xXX：表示寄存器低8bits数据");
                sw.WriteLine("********************************************************************************************/");

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Writes every register as one 24-bit literal and breaks the line after each tenth entry,
        /// then writes a trailer that explains the literal format.
        /// </summary>
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                    // (i + 1) makes the break come after registers 9, 19, 29 and so on, so each
                    // row holds ten values.
                    if ((i + 1) % 10 == 0)
                    {
                        sw.Write("\n");
                    }
                }
                // The first WriteLine ends the last data row when NumOfRegs is not a multiple of
                // ten; the second adds the blank separator line.
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t0xXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Prefixes each 24-bit value with its one-byte index to form a 32-bit literal, with ten
        /// per row. Register 5 holding "F91018" becomes "0x05F91018, ".
        /// </summary>
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                    if ((i + 1) % 10 == 0)
                    {
                        sw.Write("\n");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                sw.WriteLine("格式说明：");
                sw.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");

                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Loads a file written in the tab-separated layout. If any separator is wrong or the text
        /// is too short, all registers are restored from the default file for the current chip and
        /// a message is shown.
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "文本文件|*.txt";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckPathExists = true;

            if (openFileDialog.ShowDialog() == true)
            {
                FileStream fs = File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                // The whole file is read into memory, and records are located by fixed offsets
                // rather than by splitting on tabs.
                String str = sr.ReadToEnd();

                try
                {
                    string T = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // With RegBytes = 6, register i's value starts at character i*7 and its
                        // separator sits at i*7+6.
                        RegsList[i].Text = str.Substring(i * (RegBytes + 1), RegBytes);
                        // Any non-zero comparison of the separator character against T counts as a
                        // malformed file.
                        if ((string.Compare(str.Substring(i * (RegBytes + 1) + RegBytes, 1), T) != 0) && i < NumOfRegs)
                        {
                            // Registers before the bad record have already been overwritten, so
                            // the full reload from the default file puts the whole table back in a
                            // consistent state.
                            if (ChipSerial == 0) RegsList_Load(RegsList_Path);
                            else RegsList_Load(RegsList_Path_RX3707);

                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    // Substring past the end of a short file throws, so a truncated file takes the
                    // same restore path as a bad separator.
                    if (ChipSerial == 0) RegsList_Load(RegsList_Path);
                    else RegsList_Load(RegsList_Path_RX3707);
                    MessageBox.Show("请调用正确配置");
                }

                // Only RegsList changes on success; DefaultList keeps the old defaults, so loaded
                // values that differ will show as changed in CompareText.
                sr.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Toggles the serial port and makes exactly one of the two LEDs visible, green for open
        /// and red for closed.
        /// </summary>
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            /* COM Port assign */
            if (COM_Bool) COM_Bool = MainWindow.PortClose(COM_Bool);   //Port Close
            else
            {
                // The port is reconfigured with the name currently chosen in COM_ComboBox before
                // each open.
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);              //Port Open
            }

            // The LEDs follow the state returned by the MainWindow port calls, so a failed open
            // leaves the red LED showing.
            if (COM_Bool)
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
        /// Reads every register from the chip. For each register, ten bytes from DealRead are sent
        /// one by one with one reply byte read after each. Steps 0–6 form the command, and their
        /// replies must equal DealBackR; steps 7–9 return the three data bytes.
        /// </summary>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);

            // l counts failed exchanges across all registers, not per register. f becomes true
            // once l exceeds 200 and stops the register loop.
            int l = 0;
            bool f = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                /* Communication SPI */
                for (int i = 1; i <= 1; i++)
                {
                    byte[] a = new byte[1];
                    byte[] b = new byte[1];
                    string a2;
                    // a3 keeps its previous value when a placeholder step is neither 3 nor 5.
                    string a3 = "FF";
                    //读取全部寄存器
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        //确认读取的寄存器位
                        for (int m = 0; m < 10; m++)
                        {
                            if (m < 7)
                            {
                                // An "XX" entry is a placeholder: step 3 is filled with the fixed
                                // byte 07 and step 5 with the register index, for example "0C" for
                                // register 12.
                                if (DealRead[m] == "XX")
                                {
                                    switch (m)
                                    {
                                        case 3:
                                            {
                                                a3 = "07";
                                                break;
                                            }
                                        case 5:
                                            {
                                                a3 = j.ToString("X2");
                                                break;
                                            }
                                    }
                                }
                                else a3 = DealRead[m];

                                // The hex pair is sent as a single raw byte, and one reply byte is
                                // then read back.
                                a[0] = Convert.ToByte(a3, 16);
                                MainWindow.Port1.Write(a, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(b, 0, 1);
                                }
                                catch
                                {
                                    // A failed read is replaced with 0xE0, so it goes through the
                                    // same reply check as any other byte.
                                    b[0] = (byte)'\xE0';
                                }
                                a2 = MainWindow.ToHexString(b);
                                // Any unexpected reply aborts this register and counts as one
                                // failure.
                                if (a2 != DealBackR[m])
                                {
                                    l += 1;
                                    if (l > 200) f = true;
                                    // Decrementing j before break makes the outer loop's j++ land
                                    // on the same register, which restarts it from step 0.
                                    j = j - 1;
                                    break;
                                }
                            }
                            else
                            {
                                // Data steps send DealRead as is; the reply itself is the register
                                // content, so it is not checked against DealBackR.
                                a3 = DealRead[m];

                                a[0] = Convert.ToByte(a3, 16);
                                MainWindow.Port1.Write(a, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(b, 0, 1);
                                }
                                catch
                                {
                                    // In the data steps a failed read is counted and retried
                                    // directly; any partial text is replaced when step 7 runs
                                    // again.
                                    l += 1;
                                    if (l > 200) f = true;
                                    j = j - 1;
                                    break;
                                }
                                a2 = MainWindow.ToHexString(b);
                                // Step 7 replaces the text and steps 8–9 append to it, so replies
                                // F9, 10, 18 build "F9", "F910" and finally "F91018".
                                if (m == 7)
                                {
                                    RegsList[j].Text = a2;
                                }
                                else
                                {
                                    RegsList[j].Text = RegsList[j].Text + a2;
                                }
                            }
                        }

                        //异常值
                        if (f)
                        {
                            // Stops reading after the 201st failure; the registers not yet read
                            // keep their old text.
                            break;
                        }
                    }

                    // The result message depends only on whether the failure count stayed at or
                    // under 200.
                    if (l <= 200) MessageBox.Show("读取完成");
                    else MessageBox.Show("读取错误");
                }
            }
            else MessageBox.Show("请打开串口");
            Mouse.SetCursor(Cursors.Arrow);
        }

        /// <summary>
        /// Writes every register to the chip with the same ten-step byte exchange as the read. Here
        /// every step's reply must equal DealBackS, and a mismatch restarts the current register
        /// from step 0.
        /// </summary>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);

            /**Program Execution**/
            //计数器
            int l = 0;
            bool f = false;

            /* COM Port assign */
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int i = 1; i <= 1; i++)
                {
                    byte[] a = new byte[1];
                    byte[] b = new byte[1];
                    string a3 = "FF";
                    int j;
                    for (j = 0; j < NumOfRegs; j++)
                    {
                        //确认读取的寄存器位
                        for (int m = 0; m < 10; m++)
                        {

                            // Placeholders: step 5 becomes the register index, and steps 6–8
                            // become the high, middle and low byte slices of the register's hex
                            // text.
                            if (DealSend[m] == "XX")
                            {
                                switch (m)
                                {
                                    case 5:
                                        {
                                            a3 = j.ToString("X2");
                                            break;
                                        }
                                    case 6:
                                        {
                                            // The register text needs at least six characters
                                            // here, or Substring throws and the handler ends with
                                            // an exception.
                                            a3 = RegsList[j].Text.Substring(0, 2);
                                            break;
                                        }
                                    case 7:
                                        {
                                            a3 = RegsList[j].Text.Substring(2, 2);
                                            break;
                                        }
                                    case 8:
                                        {
                                            a3 = RegsList[j].Text.Substring(4, 2);
                                            break;
                                        }
                                }
                            }
                            else a3 = DealSend[m];

                            // Convert.ToByte with base 16 throws FormatException if the text slice
                            // is not valid hex.
                            a[0] = Convert.ToByte(a3, 16);      
                            MainWindow.Port1.Write(a, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(b, 0, 1);
                            }
                            catch
                            {
                                b[0] = (byte)'\xE0';
                            }
                            //判断读取到的值是否有异常
                            var reMessage = MainWindow.ToHexString(b);
                            // The reply to every step, data bytes included, must match DealBackS,
                            // so a register counts as written only after all ten replies match.
                            if (reMessage != DealBackS[m])
                            {
                                l += 1;
                                if (l > 200) f = true;
                                j = j - 1;
                                break;
                            }
                        }

                        //异常值
                        if (f)
                        {
                            break;
                        }
                    }

                    // Success is reported when 200 or fewer exchanges failed, even if some
                    // registers needed several tries.
                    if (l <= 200) MessageBox.Show("写入完成");
                    else  MessageBox.Show("写入错误");

                }
            }
            else MessageBox.Show("请打开串口"); 

            Mouse.SetCursor(Cursors.Arrow);
        }

        /// <summary>
        /// Turns a checkbox state into a single bit value for NewRegCode.
        /// </summary>
        private int bool2int(bool Bool)
        {
            if (Bool) return 1;
            else return 0;
        }

        /// <summary>
        /// Only the exact string "1" gives true; anything else, null included, gives false.
        /// </summary>
        private bool str2bool(string str)
        {
            if (str == "1") return (true);
            else return (false);
        }

        /// <summary>
        /// Turns a bit array back into hex text. The array holds the most significant bit at index
        /// 0, so element 4*RegBytes-1-i carries weight 2^i.
        /// </summary>
        private string RegCount(int[] code)
        {
            Double sum = 0;
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                // Elements are multiplied by their weight rather than treated as single bits,
                // which lets NewRegCode store a whole field value in one slot. A slot at bit 5
                // holding 12 adds 12*32 = 384, which sets bits 7 and 8.
                sum = sum + Math.Pow(2, i) * (code[4 * RegBytes - 1 - i]);
            }
            int code_temp = (int)sum;

            // X6 pads to at least six hex digits: a sum of 3 gives "000003".
            return code_temp.ToString("X6");

        }

        /// <summary>
        /// Returns register num's text from the same fixed-width file layout that RegsList_Load
        /// reads, without changing any box. num must be below NumOfRegs, or GetString reads past
        /// the buffer and throws.
        /// </summary>
        private string RegsList_Search(string Path, int num)
        {
            FileStream fsr = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);          //打开文件Path,FileMode.OpenOrCreate,只读
            byte[] a = new byte[NumOfRegs * (RegBytes + 1)];                                                                   //定义byte型数组a
            fsr.Read(a, 0, a.Length);                                                               //从0开始，将文件中的字节读入数组a
            string s3 = System.Text.Encoding.UTF8.GetString(a, num * (RegBytes + 1), RegBytes);
            fsr.Close();                                                                            //关闭文件流fs
            fsr.Dispose();

            return s3;
        }

        /// <summary>
        /// Clears the bit slots for positions strat to strat+width-1, counted from the least
        /// significant bit, and then stores the whole value in the slot for bit strat. RegCount
        /// later multiplies that value by 2^strat, so it fills the field. This holds only while
        /// value &lt; 2^width; a larger value adds into the bits above the field.
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            //给某一范围清零
            for (int i = strat; i < strat + width; i++)
            {
                // Bit position p maps to index 4*RegBytes-1-p, the same mapping RegCount uses.
                code[4 * RegBytes - 1 - i] = 0;
            }
            //给该数据
            code[4 * RegBytes - 1 - strat] = value;
            // The array is changed in place and also returned. Example: strat 5, width 5, value 12
            // clears slots for bits 5–9 and then stores 12 at bit 5, which RegCount encodes as
            // 0x180.
            return (code);
        }

        /// <summary>
        /// Preview text-input handler: marking the event handled blocks typed text that contains
        /// anything other than digits and dots. It does not limit how many dots are typed.
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            //[^0-9.]+ 匹配数字和小数点以外的字符，只能输入数字和小数点
            Regex re = new Regex("[^0-9.]+");
            //再调用 IsMatch 方法即可知道输入的内容是否符合正则表达式  
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// The parameters are ignored; every call re-runs the full comparison.
        /// </summary>
        private void TipColor_Reset(params int[] SerialNum)
        {
            CompareText();
        }

        /// <summary>
        /// Clears the change tint from every BackGround box, then copies the current text of the
        /// listed registers into BackGround as their new baseline. Every listed index must be below
        /// NumOfRegs.
        /// </summary>
        private void LastStep(params int[] SerialNum)
        {
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = new SolidColorBrush(Colors.White);
            }

            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }

        /// <summary>
        /// Highlights registers whose text differs from DefaultList and clears the highlight from
        /// the others. The read-only marking runs afterwards so it takes priority.
        /// </summary>
        private void CompareText()
        {
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                {
                    RegsList[i].Background = new SolidColorBrush(Colors.DodgerBlue);
                }
                else
                {
                    RegsList[i].Background = new SolidColorBrush(Colors.White);
                }
            }

            // This runs last, so the fixed registers always end up gray even when their value
            // differs from the default.
            ReadOnly_Mark();
        }

        /// <summary>
        /// Colors a fixed set of register boxes gray. The largest index is 70, so NumOfRegs must
        /// exceed 70 or this throws IndexOutOfRangeException.
        /// </summary>
        private void ReadOnly_Mark()
        {
            int[] num = new int[13] { 0, 22, 23, 54, 55, 56, 57, 65, 66, 67, 68, 69, 70};
            for (int i = 0; i < num.Length; i++)            
            {
                RegsList[num[i]].Background = new SolidColorBrush(Colors.LightGray);
            }
        }

        /// <summary>
        /// Rebuilds register texts from the window's controls in a fixed order, starting with a
        /// forced value for register 43.
        /// </summary>
        private void Regs_Count()
        {
            // Overwrites register 43 before the per-register updates, whatever value it held.
            DefualtRegsChanged();

            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();

            Reg9to12_Count(1);
            Reg9to12_Count(2);

            SamClock_Count();
            Reg18_Count();

            Reg21_Count();
            Reg37_Count();
            Reg38_Count();
            Reg44_Count();
            Reg45_Count();

            Reg51_Count();

            // Reg3_Count also runs earlier; each call rebuilds register 3 from its current text,
            // so this last call sets its final value.
            Reg3_Count();
        }

        /// <summary>
        /// Sets register 43 to a constant text; its earlier value is discarded.
        /// </summary>
        private void DefualtRegsChanged()
        {
            RegsList[43].Text = "F91018";
        }

        /// <summary>
        /// Rebuilds register 1 from its current value: bit 21 is forced to 1, bits 20 and 19 come
        /// from two switches, bits 23 and 16 follow the SPI selection, bits 18 and 17 follow the
        /// polarity switches, and bits 5–9 and 0–4 come from two 0–31 selectors. Bits not written
        /// here keep their old values.
        /// </summary>
        private void Reg1_Count()
        {
            int num = 1;

            /***Read original register and save to NewCode(int Len)***/
            int[] NewCode = new int[4 * RegBytes];
            string RegsList_TEXT = RegsList[num].Text;
            // Starts from the decoded current text so fields not touched below are preserved.
            NewCode = MainWindow.HexToBin(RegsList_TEXT, 4 * RegBytes);

            /**修改寄存器功能**/
            /*32bit有复用功能*/
            //对于特定功能需要先赋某一默认值，其他位清零，再赋值
            //（这种方法适用于某功能在寄存器位段中的前面位数）

            /*默认参数*/
            NewCode = NewRegCode(21, 1, 1, NewCode);      //RX1_DOWN_EN
            // Switch[1] drives bit 20 and Switch[2] drives bit 19.
            int value;
            for (int i = 1; i <= 2; i++)
            {
                if (Switch[i].IsChecked == true) value = 1;
                else value = 0;
                NewCode = NewRegCode(21 - i, 1, value, NewCode);
            }

            /*TX */
            if (SPI_Select.SelectedIndex == 0) value = 1;
            else value = 0;
            // Bits 23 and 16 always hold opposite values: SPI_Select index 0 gives 1 and 0, and
            // any other index gives 0 and 1.
            NewCode = NewRegCode(23, 1, value, NewCode);      //SYN_DELAY_SW

            // Inverted: an unchecked switch writes 1.
            NewCode = NewRegCode(18, 1, bool2int(Switch_TX_SPI.IsChecked == false), NewCode);      //TX_SPI_POL
            NewCode = NewRegCode(17, 1, bool2int(Switch_TX.IsChecked == true), NewCode);      //TX_SYN_POL
            NewCode = NewRegCode(16, 1, 1 - value, NewCode);      // TX_SYN_DELAY_SW

            // SelectedIndex goes straight into a 5-bit field, so index 12 gives bits 5–9 = 01100.
            NewCode = NewRegCode(5, 5, Target[1].SelectedIndex, NewCode);       //SYN_ATT1（0-31）   
            NewCode = NewRegCode(0, 5, Target[2].SelectedIndex, NewCode);       //SYN_ATT2（0-31）   

            /**编码**/
            RegsList[num].Text = RegCount(NewCode);

            /**背景填充**/
            if (RegsList_TEXT != RegsList[num].Text)
            {
                // Tints the hidden baseline box only when the re-encoded text differs from the
                // text before the update.
                BackGround[num].Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }
        /// <summary>
        /// Rebuilds register 2: LO mode in bit 18, LO selection in bits 19–21, a crystal code in
        /// bits 13–15, five single switch bits in bits 7–11, and a 2-bit bandwidth in bits 5–6.
        /// </summary>
        private void Reg2_Count()
        {
            int num = 2;

            /***Read original register and save to NewCode(int Len)***/
            int[] NewCode = new int[4 * RegBytes];
            string RegsList_TEXT = RegsList[num].Text;
            NewCode = MainWindow.HexToBin(RegsList_TEXT, 4 * RegBytes);

            /**修改寄存器功能**/

            /*TX_LO MODE*/
            if (TX_LO_Mode.IsChecked == true)
            {
                // Inverted: a checked TX_LO_Mode clears bit 18.
                NewCode = NewRegCode(18, 1, 0, NewCode);      //TX_LO_MODE
            }   
            else
            {
                NewCode = NewRegCode(18, 1, 1, NewCode);      //TX_LO_MODE
            }           
                // A 3-bit field; selections above 7 would add into bits beyond 21.
                NewCode = NewRegCode(19, 3, TX_LO_Select.SelectedIndex, NewCode);      //TX_LO_Select

            /*Crystal*/
            int crystal = 0;                        
                //Crystal
                crystal = Crystal_RegValSEL[Crystal[0].SelectedIndex];
            // The crystal combo index is mapped through Crystal_RegValSEL rather than written
            // directly, so the stored code can differ from the list position.
            NewCode = NewRegCode(13, 3, crystal, NewCode);                   //XD1_SWITCH

            /*设置比较器启动开关*/
            NewCode = NewRegCode(11, 1, SamSwVal[0], NewCode);      //RX1_IQ_SAM_HSNF
            // Each SamSwVal entry is expected to be 0 or 1, because each one goes into a
            // single-bit field.
            NewCode = NewRegCode(10, 1, SamSwVal[1], NewCode);      //RX2_IQ_SAM_HSNF
            NewCode = NewRegCode(9, 1, SamSwVal[2], NewCode);       //RX1_IQ_SAM_ISNF
            NewCode = NewRegCode(8, 1, SamSwVal[3], NewCode);       //RX2_IQ_SAM_ISNF
            NewCode = NewRegCode(7, 1, SamSwVal[4], NewCode);       //BB_13M_TEST

            /*BW_SEL[1/2:0]*/
            NewCode = NewRegCode(5, 2, TX_BW.SelectedIndex, NewCode);      //TX_IFBW[1:0]

            /**编码**/
            RegsList[num].Text = RegCount(NewCode);

            /**背景填充**/
            if (RegsList_TEXT != RegsList[num].Text)
            {
                BackGround[num].Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }
        /// <summary>
        /// Rebuilds register 3 from the clock drive, ADC mode, edge, driver strength and two
        /// output-mode selectors, with fields at bits 10–14, 8–9, 7, 3–6, 2 and 1.
        /// </summary>
        private void Reg3_Count()
        {
            int num = 3;

            /***Read original register and save to NewCode(int Len)***/
            int[] NewCode = new int[4 * RegBytes];
            string RegsList_TEXT = RegsList[num].Text;
            NewCode = MainWindow.HexToBin(RegsList_TEXT, 4 * RegBytes);

            /**修改寄存器功能**/

            /*I/O*/                                                                         /*AD Signal Drive*/
            NewCode = NewRegCode(10, 5, SamClockDrive.SelectedIndex, NewCode);              // SAM_CLOCK_DRIVE
            /*ADC控制*/
            NewCode = NewRegCode(8, 2, ADC_OM.SelectedIndex, NewCode);                             // ADC_OBL_OM_SEL

            // The edge selector's index is written as a single bit, so only indices 0 and 1 fit.
            NewCode = NewRegCode(7, 1, ADC_EDGE.SelectedIndex, NewCode);                             // ADC_DOWN_EDGE

            /*ADC输出驱动大小*/
            NewCode = NewRegCode(3, 4, ADC_Driver.SelectedIndex, NewCode);                   //DRIVER[3:00]

            /*I2S*/
            int num_bit;
            // Output-mode indices 0–2 clear bit 2 and higher indices set it.
            if (OutputMode[1].SelectedIndex <= 2)
                num_bit = 0;
            else
                num_bit = 1;
            NewCode = NewRegCode(2, 1, num_bit, NewCode);              //SPORT_SEL （0：BLUETOOTH_MODE，1：GNSS_MODE）
            // Bit 1 is 0 only for index 0 of the second output-mode selector.
            if (OutputMode[2].SelectedIndex == 0)
                num_bit = 0;
            else
                num_bit = 1;
            NewCode = NewRegCode(1, 1, num_bit, NewCode);              //I2S_INT_EXT（0：INT，1：EXT）

            /**编码**/
            RegsList[num].Text = RegCount(NewCode);

            /**背景填充**/
            if (RegsList_TEXT != RegsList[num].Text)
            {
                BackGround[num].Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }
        /// <summary>
        /// Rebuilds register 4 from the first receiver's settings and the output mode. The fields
        /// are bits 8–10, 5–7, 1–4, 22–23, 14–16, 17–19 and 11–13, and none of them overlap.
        /// </summary>
        private void Reg4_Count()
        {
            int num = 4;

            /***Read original register and save to NewCode(int Len)***/
            int[] NewCode = new int[4 * RegBytes];
            string RegsList_TEXT = RegsList[num].Text;
            NewCode = MainWindow.HexToBin(RegsList_TEXT, 4 * RegBytes);

            /**修改寄存器功能**/
            int ISEL_Value = 0;
            // Runs once with i = 1, so only entry 1 of each array is used.
            for (int i = 1; i <= 1; i++)
            {
                //仅适用于RX1
                NewCode = NewRegCode(8, 3, CenterFreq[i].SelectedIndex, NewCode);              //RXCF[2:0]

                //仅适用于RX1
                ISEL_Value = BW_Index[i];
                // BW_Index and ISEL are read as ready-made field values, not from combo boxes.
                NewCode = NewRegCode(5, 3, ISEL_Value, NewCode);              //RXBW[2:0]

                //RX1
                ISEL_Value = ISEL[i];
                NewCode = NewRegCode(1, 4, ISEL_Value, NewCode);              //RX1_ISEL[3:0]

            }

            /*Output Mode*/
            for (int i = 1; i <= 1; i++)
            {
                // Indices 0–2 map to 1–3 and indices 3–5 map back to 1–3, so index 4 gives 2 and
                // index 0 gives 1.
                if (OutputMode[i].SelectedIndex <= 2)
                    ISEL_Value = OutputMode[i].SelectedIndex + 1;
                else
                    ISEL_Value = OutputMode[i].SelectedIndex - 2;
                NewCode = NewRegCode(22, 2, ISEL_Value, NewCode);              //TX_ISEL[1:0]
            }

            /*ADC增益*/
            NewCode = NewRegCode(14, 3, ADCGain[1].SelectedIndex, NewCode);          //ADC_I_GAIN[13:11]

            // The same ADCGain selection fills both the bits 14–16 field and the bits 17–19 field.
            NewCode = NewRegCode(17, 3, ADCGain[1].SelectedIndex, NewCode);          //ADC_Q_GAIN[16:14]

            /*OBF外部设计增益*/
            NewCode = NewRegCode(11, 3, OBFGain[1].SelectedIndex, NewCode);          //OBF_GAIN[11:9]

            /**编码**/
            RegsList[num].Text = RegCount(NewCode);

            /**背景填充**/
            if (RegsList_TEXT != RegsList[num].Text)
            {
                // As in the other updates, only a real change to the register text tints its
                // baseline box.
                BackGround[num].Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }
    }
}
