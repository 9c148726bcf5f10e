/*
 * Builds and runs the register panel of a chip configuration window: it lays out a label and three
 * read-only text boxes per register on a canvas, fills them from a fixed-width file, saves the
 * shown values to text files in several formats, reloads them from a tab-separated file, and reads
 * live values from the chip over a serial port. Every method works on the RegsList, BackGround and
 * DefaultList arrays indexed by register number 0 to NumOfRegs-1, so RegsList_Layout must run
 * before any load, save or read touches them. RegsList_Load fills all three arrays; loading errors
 * fall back on it. Serial access goes through MainWindow's shared Port1, and COM_Bool records
 * whether this window opened it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;
namespace norvatec
{
    /// <summary>
    /// RX3702C_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3702C_Function : Window
    {
        #region GUI
        /// <summary>
        /// Places NumOfRegs controls in columns of `row` entries each: j counts columns and k the
        /// row inside a column, while i advances only in the inner loop, so the outer for has no i
        /// increment. The inner break ends a partly filled last column, and the outer test then
        /// stops. Example with NumOfRegs 83 and row 21: columns 0 to 2 hold 21 labels each and
        /// column 3 holds the remaining 20. Reg25 lands at k=4, j=1, so top 43+4*33=175 and left
        /// 12+1*129=141.
        /// </summary>
        private void RegsList_Layout(int row)
        {
            int j = 0;
            for (int i = 0; i < NumOfRegs; j++)
            {
                for (int k=0; k < row; k++,i++)
                {
                    if(i>= NumOfRegs)
                        break;
                    RegsLabel[i] = new Label();
                    string S = "Reg" + i;
                    RegsLabel[i].Content = S;
                    RegsLabel[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    // Labels with index 100 or more use a 130 px column pitch instead of 129; this
                    // only matters when NumOfRegs is above 100.
                    if (i < 100)
                    {
                        Canvas.SetTop(RegsLabel[i], 43 + k * 33);
                        Canvas.SetLeft(RegsLabel[i], 12 + j * 129);
                    }
                    else
                    {
                        Canvas.SetTop(RegsLabel[i], 43 + k * 33);
                        Canvas.SetLeft(RegsLabel[i], 12 + j * 130);
                    }
                }
            }
            // Second pass with the same column/row walk creates the visible value boxes. Their
            // 60/45 origin places each one 48 px right of and 2 px below its label (12/43), and
            // the 129 px column pitch matches the labels' pitch.
            int i1 = 0;
            for (int j1 = 0; j1 < NumOfRegs; i1++)
            {
                for (int k = 0; k < row; k++, j1++)
                {
                    if (j1 >= NumOfRegs)
                        break;
                    RegsList[j1] = new TextBox();
                    RegsList[j1].Width = 64;
                    RegsList[j1].Height = 21;
                    RegsList[j1].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsList[j1].IsReadOnly = true;
                    RegsList[j1].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[j1].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Until a file is loaded, each box shows its own index in decimal.
                    RegsList[j1].Text = j1.ToString("G");
                    RegsList[j1].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[j1]);

                    Canvas.SetTop(RegsList[j1], 45 + k * 33);
                    Canvas.SetLeft(RegsList[j1], 60 + i1 * 129);
                }
            }
            // Third pass creates the BackGround boxes on a 32 by 120 grid that does not line up
            // with the labels; they are hidden and only keep a copy of the loaded values.
            int i2 = 0;
            for (int j2 = 0; j2 < NumOfRegs; i2++)
            {
                for (int k = 0; k < row; k++, j2++)
                {
                    if (j2 >= NumOfRegs)
                        break;
                    BackGround[j2] = new TextBox();
                    BackGround[j2].Width = 64;
                    BackGround[j2].Height = 21;
                    BackGround[j2].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    BackGround[j2].IsReadOnly = true;
                    BackGround[j2].VerticalContentAlignment = VerticalAlignment.Center;
                    BackGround[j2].HorizontalContentAlignment = HorizontalAlignment.Center;
                    BackGround[j2].Text = j2.ToString("G");
                    BackGround[j2].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(BackGround[j2]);

                    Canvas.SetTop(BackGround[j2], 8 + k * 32);
                    Canvas.SetLeft(BackGround[j2], 48 + i2 * 120);
                    BackGround[j2].Visibility = Visibility.Hidden;
                }
            }
            // Fourth pass creates the DefaultList boxes on a 30 by 114 grid. They are also hidden
            // and also receive the loaded values.
            int i3 = 0;
            for (int j3 = 0; j3 < NumOfRegs;i3++)
            {
                for (int k = 0; k < row; k++, j3++)
                {
                    if (j3 >= NumOfRegs)
                        break;
                    DefaultList[j3] = new TextBox();
                    DefaultList[j3].Width = 64;
                    DefaultList[j3].Height = 21;
                    DefaultList[j3].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    DefaultList[j3].IsReadOnly = true;
                    DefaultList[j3].VerticalContentAlignment = VerticalAlignment.Center;
                    DefaultList[j3].HorizontalContentAlignment = HorizontalAlignment.Center;
                    DefaultList[j3].Text = j3.ToString("G");
                    DefaultList[j3].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(DefaultList[j3]);

                    Canvas.SetTop(DefaultList[j3], 8 + k * 30);
                    Canvas.SetLeft(DefaultList[j3], 48 + i3 * 114);
                    DefaultList[j3].Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Reads a fixed-width register file in which each register takes RegBytes characters
        /// followed by one separator byte, so record i starts at byte i*(RegBytes+1). Example with
        /// RegBytes 6: Reg2 starts at byte 14 and its value is bytes 14 to 19. The separators are
        /// skipped rather than checked. Each record is decoded separately as UTF-8, so the values
        /// are expected to be single-byte characters. The same text is copied into all three box
        /// arrays.
        /// </summary>
        private void RegsList_Load(string Path)
        {
            FileStream fileStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // The buffer is sized for exactly NumOfRegs records. Bytes that a short file does not
            // fill stay zero in the array.
            Byte[] bytes = new Byte[NumOfRegs * (RegBytes + 1)];
            fileStream.Read(bytes, 0, bytes.Length);
            string RegsData;
            for (int i = 0; i < NumOfRegs; i++)
            {
                RegsData = System.Text.Encoding.UTF8.GetString(bytes, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = RegsData;
                BackGround[i].Text = RegsList[i].Text;
                DefaultList[i].Text = RegsList[i].Text;
            }
            fileStream.Close();//关闭文件流
            fileStream.Dispose();
        }
        /// <summary>
        /// Raised by Support_Click, only when at least one handler is subscribed.
        /// </summary>
        public event myDelegate support_Click;
        /// <summary>
        /// Before invoking the handlers, fills MainWindow's static support contact fields, so the
        /// handlers can read them. With no subscriber, nothing is set.
        /// </summary>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (support_Click != null)//检查是否有方法注册在该事件上
            {
                MainWindow.Support_Address = "示例省示例市示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@vendor.example";
                support_Click(sender, e);//执行注册的方法
            }
        }
        /// <summary>
        /// Forwards to RX3702C_Select_Click, so both the chip-select path and its close sequence
        /// run.
        /// </summary>
        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            RX3702C_Select_Click(sender, e);
        }
        public event myDelegate RX3702C_select_click;
        /// <summary>
        /// Raises the selection event first. It then clears OwnerShow so that Window_Closed closes
        /// this window without making the owner visible again.
        /// </summary>
        private void RX3702C_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX3702C_select_click != null)//检查是否有方法注册在该事件上
            {
                RX3702C_select_click(sender, e);//执行注册的方法
            }
            OwnerShow = false;//父窗口已经关闭，无需显示父窗口
            Window_Closed(sender, e);//关闭子窗口
        }
        /// <summary>
        /// Shared close routine, called directly from RX3702C_Select_Click as well as by the
        /// window. It closes the serial port only if this window opened it, stores the state
        /// PortClose returns, and shows the owner unless OwnerShow was cleared.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (COM_Bool)//检查串口是否打开
                COM_Bool = MainWindow.PortClose(COM_Bool);
            if (OwnerShow)
                Owner.Visibility = Visibility.Visible;
            Close();
        }
        #endregion
        #region List
        /// <summary>
        /// Writes every RegsList value followed by a tab on a single line, including a tab after
        /// the last value. This is the layout Load_SPIList_Click reads back: RegBytes characters,
        /// then a separator.
        /// </summary>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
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
        /// Writes the values as one line of C-style hex literals, each prefixed with "0x" and
        /// followed by ", ".
        /// </summary>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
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
        /// Writes one line per register: the address as two hex digits, then the value text split
        /// into three two-character pieces. Each value text must be at least six characters,
        /// otherwise Substring throws. Example: Reg10 with text "1A2B3C" gives
        /// "0x0A,0x1A,0x2B,0x3C,".
        /// </summary>
        private void Save_CList_Click_1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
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
        /// Writes "Reg&lt;index&gt;", a tab, then the value text, one register per line.
        /// </summary>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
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
        /// Opens the format chooser without blocking and keeps it on top. The four writers are
        /// subscribed after Show; this works because the chooser raises its confirm events later,
        /// on a user click. Each click creates a new chooser with its own set of subscriptions.
        /// </summary>
        private void Save_ListButton_Click(object sender, RoutedEventArgs e)
        {
            RegsListSave regsListsaveWindow = new RegsListSave();
            regsListsaveWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            regsListsaveWindow.Show();
            regsListsaveWindow.Topmost = true;
            regsListsaveWindow.formatConfirm1 += new RegsListSave.listDelegate(Save_List_Format1);
            regsListsaveWindow.formatConfirm2 += new RegsListSave.listDelegate(Save_List_Format2);
            regsListsaveWindow.formatConfirm3 += new RegsListSave.listDelegate(Save_List_Format3);
            regsListsaveWindow.formatConfirm4 += new RegsListSave.listDelegate(Save_List_Format4);
        }
        /// <summary>
        /// Produces the same single tab-separated line as Save_SPIList_Click.
        /// </summary>
        private void Save_List_Format1(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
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
        /// Uses the same four-field line as Save_CList_Click_1, then adds a commented footer. When
        /// DCC_Mode has index 1, Reg60 is skipped in the loop and written last, and the footer says
        /// so. That path needs NumOfRegs above 60, otherwise RegsList[60] is out of range. Every
        /// value text needs at least six characters for the Substring calls.
        /// </summary>
        private void Save_List_Format2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
                StreamWriter sw = new StreamWriter(fs);
                if (DCC_Mode.SelectedIndex == 1)
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;
                        sw.Write("0x" + i.ToString("X2") + ",");
                        sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                        sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                        sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                    }
                    // Reg60 goes after all the others, so the written order is Reg0 to Reg59,
                    // Reg61 to the last register, then Reg60.
                    int i1 = 60;
                    sw.Write("0x" + i1.ToString("X2") + ",");
                    sw.Write("0x" + RegsList[i1].Text.Substring(0, 2) + ",");
                    sw.Write("0x" + RegsList[i1].Text.Substring(2, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i1].Text.Substring(4, 2) + ",");

                }
                else
                {
                    for (int i=0;i< NumOfRegs; i++)
                    {
                        sw.Write("0x" + i.ToString("X2") + ",");
                        sw.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                        sw.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                        sw.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    sw.WriteLine("注意：");
                    sw.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    sw.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    sw.WriteLine("");
                }
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    // Example with NumOfRegs 83: the count line ends "83
                    // (Reg0~Reg59，Reg61~82，Reg60)".
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs-1) + "，Reg60)");
                }
                else
                {
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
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
        /// Writes the values only, as "0x"+text+", ", breaking the line after each index whose
        /// (i+1) is a multiple of 10. In DCC mode index 60 is skipped, so the breaks still fall
        /// after 59, 69 and so on, and Reg60 is appended to the last line. Breaks are written as
        /// "\n", unlike the WriteLine endings used in the footer.
        /// </summary>
        private void Save_List_Format3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
                StreamWriter sw = new StreamWriter(fs);
                if (DCC_Mode.SelectedIndex == 1)
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;
                        sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                            sw.Write("\n");
                    }
                    int i1 = 60;
                    sw.Write("0x" + RegsList[i1].Text.ToString() + ", ");
                }
                else
                {
                    for (int i=0;i< NumOfRegs; i++)
                    {
                        sw.Write("0x" + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                            sw.Write("\n");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    sw.WriteLine("注意：");
                    sw.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    sw.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    sw.WriteLine("");
                }
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs - 1) + "，Reg60)");
                }

                else
                {
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
                sw.WriteLine("格式说明：");
                // This footer describes each literal as the register's full 24 bits of data.
                sw.WriteLine("\t0xXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        /// <summary>
        /// Joins the two-digit hex address directly to the value text, making one 32-bit literal
        /// per register. Example: Reg5 with text "1A2B3C" gives "0x051A2B3C, ". Line breaking and
        /// DCC ordering follow Save_List_Format3.
        /// </summary>
        private void Save_List_Format4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "文本文件|*.txt";
            saveFileDialog.RestoreDirectory = true;//打开上一次的目录
            saveFileDialog.CheckPathExists = true;//检查目录是否存在
            if (saveFileDialog.ShowDialog() == true)
            {
                //创建要写入的文件
                FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                //创建写入流
                StreamWriter sw = new StreamWriter(fs);
                if (DCC_Mode.SelectedIndex == 1)
                {
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        if (i == 60) continue;
                        sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                            sw.Write("\n");
                    }
                    int i1 = 60;
                    sw.Write("0x" + i1.ToString("X2") + RegsList[i1].Text.ToString() + ", ");
                }
                else
                {
                    for (int i=0;i< NumOfRegs; i++)
                    {
                        sw.Write("0x" + i.ToString("X2") + RegsList[i].Text.ToString() + ", ");
                        if ((i + 1) % 10 == 0)
                            sw.Write("\n");
                    }
                }
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("/********************************************************************************************");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    sw.WriteLine("注意：");
                    sw.WriteLine("\t以上配置使用芯片数字DCC，此时需要将Reg60寄存器最后写入");
                    sw.WriteLine("\t以上列表寄存器顺序为Reg0~Reg59，Reg61~Reg82，Reg60");
                    sw.WriteLine("");
                }
                sw.WriteLine("文件内容：" + ChipName + "芯片寄存器列表");
                if (DCC_Mode.SelectedIndex == 1)
                {
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg59，Reg61~" + (NumOfRegs - 1) + "，Reg60)");
                }
                else
                {
                    sw.WriteLine("文件包含寄存器数量：" + NumOfRegs + " (Reg0~Reg" + (NumOfRegs - 1) + ")");
                }
                sw.WriteLine("格式说明：");
                // The footer explains that the top byte holds the address and the lower three
                // bytes hold the 24-bit data.
                sw.WriteLine("\t前一个字节0xXXFFFFFF：表示寄存器地址，其中后7bits为地址，前1bit保留");
                sw.WriteLine("\t后三个字节0xFFXXXXXX：表示寄存器全部24bits数据");
                sw.WriteLine("********************************************************************************************/");
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        /// <summary>
        /// Reads the whole chosen file and, for each register, takes RegBytes characters at a
        /// stride of RegBytes+1, then compares the character after each value with sptr. Values are
        /// written into RegsList as they are read. On the first mismatch, or on any exception such
        /// as Substring running past the end of a short file, all boxes are restored from
        /// RegsList_Path and a message asks for the correct configuration. Values already read are
        /// therefore overwritten again by that reload.
        /// </summary>
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "文本文件|*.txt";
            openFileDialog.RestoreDirectory = true;//打开上一次的目录
            openFileDialog.CheckPathExists = true;//检查目录是否存在
            if (openFileDialog.ShowDialog() == true)
            {
                //创建要读取的文件
                FileStream fs = File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                //创建读取流
                StreamReader sw = new StreamReader(fs);
                //一次性读取完文件中的内容
                string content = sw.ReadToEnd();
                try
                {
                    string sptr = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        RegsList[i].Text = content.Substring(i * (RegBytes + 1), RegBytes);
                        if (String.Compare(content.Substring(i * (RegBytes + 1) + RegBytes, 1), sptr) != 0 && i < NumOfRegs)
                        {
                            RegsList_Load(RegsList_Path);
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    RegsList_Load(RegsList_Path);
                    MessageBox.Show("请调用正确配置");
                }
                sw.Close();
                fs.Close();
            }
        }
        #endregion
        #region COM
        /// <summary>
        /// Toggles this window's port. Before opening, PortReset applies the port name chosen in
        /// COM_ComboBox. COM_Bool takes whatever state PortOpen or PortClose returns, and the green
        /// and red LEDs then follow that resulting state.
        /// </summary>
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            if (COM_Bool == false)
            {
                MainWindow.PortReset(COM_ComboBox.Text);//保证串口设置正确
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            else
                COM_Bool = MainWindow.PortClose(COM_Bool);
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
        /// For each register, sends a ten-byte sequence from DealRead one byte at a time and reads
        /// back one byte after each. The first seven replies must match DealBackR[k]. The last
        /// three replies are the register data: the hex string from byte 7 replaces the box text,
        /// and those from bytes 8 and 9 are appended. If the failure count stays at 200 or less,
        /// ReadDataAnalyze runs and success is reported.
        /// </summary>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // The whole exchange runs on the UI thread, so the wait cursor stays until the reset
            // at the end.
            Mouse.SetCursor(Cursors.Wait);
            byte[] ReadBuffer = new byte[1];
            byte[] WreadBuffer = new byte[1];
            int Fail_Count = 0;
            bool Fail_out = false;
            // Both this window's flag and the shared port must report open; otherwise only a
            // prompt to open the port is shown.
            if (COM_Bool && MainWindow.Port1.IsOpen == true)
            {
                for(int j = 1;j <= 1; j++)
                {
                    string str;
                    // str1 starts as "FF" and is not reset between bytes. An "XX" entry at any
                    // position other than 3 or 5 therefore resends the previous byte, or "FF" if
                    // no byte has been sent yet.
                    string str1 = "FF";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        for (int k = 0; k < 10; k++)
                        {
                            if(k<7)
                            {
                                if(DealRead[k] == "XX")
                                {
                                    // "XX" at position 3 becomes the fixed byte 07, and at
                                    // position 5 the register index in two hex digits. Example:
                                    // Reg12 sends 0C there.
                                    switch(k)
                                    {
                                        case 3:
                                            str1 = "07";
                                            break;
                                        case 5:
                                            str1 = i.ToString("X2");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    str1 = DealRead[k];
                                }
                                WreadBuffer[0] = Convert.ToByte(str1, 16);
                                MainWindow.Port1.Write(WreadBuffer, 0, 1);//发送寄存器地址读寄存器
                                try { MainWindow.Port1.Read(ReadBuffer, 0, 1); }
                                catch { ReadBuffer[0] = 224; }
                                str = MainWindow.ToHexString(ReadBuffer);
                                if (str != DealBackR[k])
                                {
                                    Fail_Count++;
                                    if (Fail_Count > 200)
                                    {
                                        Fail_out = true;
                                    }
                                    // On a mismatch, i is decremented before breaking out of the
                                    // byte loop, so the for increment brings it back and the same
                                    // register restarts from byte 0. Example: a mismatch on Reg5
                                    // at k=2 sets i to 4, and the loop resumes at 5. Failures are
                                    // counted across all registers, and the 201st sets Fail_out.
                                    i = i - 1;
                                    break;
                                }
                            }
                            else
                            {
                                str1 = DealRead[k];
                                WreadBuffer[0] = Convert.ToByte(str1, 16);
                                MainWindow.Port1.Write(WreadBuffer, 0, 1);//发送寄存器地址读寄存器
                                try { MainWindow.Port1.Read(ReadBuffer, 0, 1); }
                                catch { Fail_Count = 201; Fail_out = true; break; }
                                str = MainWindow.ToHexString(ReadBuffer);
                                if(k==7)
                                    RegsList[i].Text = str;
                                else
                                    RegsList[i].Text = RegsList[i].Text + str;
                            }
                        }
                        // Stops the register loop once retries are exhausted or a data read
                        // failed. Boxes already updated keep their new values.
                        if(Fail_out)
                            break;
                    }
                    if(Fail_Count<= 200)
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
                MessageBox.Show("请打开串口");
            Mouse.SetCursor(Cursors.Arrow);
        }
        #endregion
    }
}
