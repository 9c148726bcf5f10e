/*
 * Shows 84 register values in a window, loads them at startup from a fixed-width text file, and
 * lets the user read or write all of them over a serial port through static members of MainWindow,
 * or save them in one of three text layouts. The constructor builds the grid of labels and text
 * boxes first, then fills the port list, then loads the file into the text boxes it has just
 * created. Read and write both depend on COM_Bool, which only COM_Switch_Click changes. Both send
 * each register's frame one byte at a time, compare each reply with an expected-reply table, and
 * repeat a register when a checked byte does not match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;


namespace norvatec
{
    /// <summary>
    /// Demo.xaml 的交互逻辑
    /// </summary>
    public partial class Demo : Window
    {
        /// <summary>
        /// Register count; the layout, file load, saves and transfer loops all run over indices 0
        /// to 83.
        /// </summary>
        private static int NumOfRegs = 84;
        /// <summary>
        /// Hex characters per register value, so each value carries three bytes; a file record is
        /// this plus one separator character.
        /// </summary>
        private static int RegBytes = 6;
        /// <summary>
        /// Rows per column in the grid; 84 registers at 14 rows give 6 columns.
        /// </summary>
        private static int ListRow = 14;
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX3706_RegsList.txt";


        /// <summary>
        /// True while the port is taken to be open; read and send refuse to run while it is false.
        /// </summary>
        private bool COM_Bool;
        /// <summary>
        /// Write frame sent for each register; each "XX" position is filled in Send_Regs_Click,
        /// with the register index at position 5 and the three value bytes at positions 6 to 8.
        /// </summary>
        private static string[] DealSend = new string[]
        {
            "AA","02","03","07","04","XX","XX","XX","XX","55"
        };
        /// <summary>
        /// Reply expected at each position of the write frame; any other reply counts as a mismatch
        /// and causes the register to be sent again.
        /// </summary>
        private static string[] DealBackS = new string[]
        {
            "01","06","02","33","03","04","04","04","04","A2"
        };

        /// <summary>
        /// Read frame; position 3 is filled with 07 and position 5 with the register index, and
        /// positions 7 to 9 are sent to clock out the three value bytes.
        /// </summary>
        private static string[] DealRead = new string[]
        {
            "AA","01","03","XX","01","XX","55","08","08","08"
        };
        /// <summary>
        /// Only the first seven entries are compared; the replies at positions 7 to 9 are the
        /// register value and are stored instead.
        /// </summary>
        private static string[] DealBackR = new string[]
        {
            "01","06","02","33","03","04","A1","XX","XX","XX"
        };



        public delegate void myDelegate(object sender, RoutedEventArgs e);
        public event myDelegate support_Click;


        /// <summary>
        /// Filled by RegsList_Layout; index i holds the controls for register i.
        /// </summary>
        private Label[] RegsLabel = new Label[NumOfRegs];
        private TextBox[] RegsList = new TextBox[NumOfRegs];


        public Demo()
        {
            InitializeComponent();
            // Layout must run before RegsList_Load, which writes into the text boxes that the
            // layout creates.
            RegsList_Layout(ListRow);
            Default_Load();
            RegsList_Load(RegsList_Path);
        }


        /// <summary>
        /// detail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Support_Click(object sender, RoutedEventArgs e)
        {
            if (null != support_Click)
            {
                support_Click(sender, e);
            }
        }

        /// <summary>
        /// Exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Exit(object sender, RoutedEventArgs e)
        {
            Window_Closed(sender, e);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Owner must be set by whoever opened this window, otherwise this line throws; the
            // owner is made visible again before this window closes.
            this.Owner.Visibility = Visibility.Visible;
            this.Close();
        }

        /// <summary>
        /// Default value
        /// </summary>
        private void Default_Load()
        {
            COM_ComboBox.Items.Clear();                 //串口下拉列表
            // Offers COM1 to COM16 whether or not those ports exist, and selects COM1.
            for (int i = 1; i <= 16; i++)
            {
                COM_ComboBox.Items.Add("COM" + i);
            }
            COM_ComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// 寄存器布局
        /// </summary>
        private void RegsList_Layout(int row)
        {
            // First pass places the labels column by column: label i goes to column i / row, at x
            // = column*120 and y = (i % row)*30 + 14; for Reg20 with 14 rows that is column 1, row
            // 6, so (120, 194).
            int l = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    // Ends the last column early when the count is not a multiple of row.
                    if (i >= NumOfRegs) break;
                    RegsLabel[i] = new Label();
                    string num = "Reg" + i;
                    RegsLabel[i].Content = num;
                    RegsLabel[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[i]);
                    Canvas.SetTop(RegsLabel[i], (j * 30 + 14));
                    Canvas.SetLeft(RegsLabel[i], l * 120);
                    i++;
                }
                l++;
            }

            // Second pass places the text boxes at the same column and row, 48 to the right and 2
            // lower, so each sits beside its label; they are read-only, so values change only
            // through the file load or a register read.
            int k = 0;
            for (int i = 0; i < NumOfRegs;)
            {
                for (int j = 0; j < row; j++)
                {
                    if (i >= NumOfRegs) break;
                    RegsList[i] = new TextBox();
                    RegsList[i].Width = 64;
                    RegsList[i].Height = 21;
                    RegsList[i].FontFamily = new System.Windows.Media.FontFamily("Microsoft YaHei");
                    RegsList[i].IsReadOnly = true;
                    RegsList[i].VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    RegsList[i].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    // Placeholder showing the index; RegsList_Load overwrites it.
                    RegsList[i].Text = i.ToString("G");
                    RegsList[i].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[i]);
                    Canvas.SetTop(RegsList[i], j * 30 + 16);
                    Canvas.SetLeft(RegsList[i], k * 120 + 48);
                    i++;
                }
                k++;
            }
        }


        /// <summary>
        /// Reg list load
        /// </summary>
        /// <param name="Path"></param>
        private void RegsList_Load(string Path)
        {
            FileStream Input = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // The file holds 84 records of 7 bytes, 588 in all: six value characters and one
            // separator, which is skipped.
            Byte[] Input_Byte = new Byte[NumOfRegs * (RegBytes + 1)];
            // A single Read call; if the file is shorter, the rest of the buffer stays zero and
            // those registers show NUL characters.
            Input.Read(Input_Byte, 0, Input_Byte.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Record i starts at byte i*7, so register 3 is taken from bytes 21 to 26.
                string s = System.Text.Encoding.UTF8.GetString(Input_Byte, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = s;
            }
            Input.Close();
            Input.Dispose();
        }


        /// <summary>
        ///  数值保存路径选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_path = new SaveFileDialog();
            Save_path.Filter = "文本文件|*.txt";
            Save_path.RestoreDirectory = true;
            Save_path.CheckPathExists = true;
            if (Save_path.ShowDialog() == true)
            {
                FileStream F = System.IO.File.Open(Save_path.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter StrWriter = new StreamWriter(F);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Each value is followed by a tab; with six ASCII characters per value this
                    // gives the 7-byte records that RegsList_Load reads back.
                    StrWriter.Write(RegsList[i].Text + "\t");
                }
                StrWriter.Flush();
                StrWriter.Close();
                F.Close();
            }
        }


        /// <summary>
        ///  数值保存路径选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_path = new SaveFileDialog();
            Save_path.Filter = "文本文件|*.txt";
            Save_path.RestoreDirectory = true;
            Save_path.CheckPathExists = true;
            if (Save_path.ShowDialog() == true)
            {
                FileStream F = System.IO.File.Open(Save_path.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter StrWriter = new StreamWriter(F);
                // One line per register in C initializer style; for example, register 10 with
                // value 12AB34 gives "0x0A,0x12,0xAB,0x34,". Each value needs at least six
                // characters, or Substring throws.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    StrWriter.Write("0x" + i.ToString("X2") + ",");
                    StrWriter.Write("0x" + RegsList[i].Text.Substring(0, 2) + ",");
                    StrWriter.Write("0x" + RegsList[i].Text.Substring(2, 2) + ",");
                    StrWriter.WriteLine("0x" + RegsList[i].Text.Substring(4, 2) + ",");
                }
                StrWriter.Flush();
                StrWriter.Close();
                F.Close();
            }
        }


        /// <summary>
        ///  数值保存路径选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog Save_path = new SaveFileDialog();
            Save_path.Filter = "文本文件|*.txt";
            Save_path.RestoreDirectory = true;
            Save_path.CheckPathExists = true;
            if (Save_path.ShowDialog() == true)
            {
                FileStream F = System.IO.File.Open(Save_path.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter StrWriter = new StreamWriter(F);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes lines such as "Reg10" followed by a tab and the value.
                    StrWriter.Write("Reg" + i + "\t");
                    StrWriter.WriteLine(RegsList[i].Text);
                }
                StrWriter.Flush();
                StrWriter.Close();
                F.Close();
            }
        }

        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // An open port is closed; otherwise the chosen name is passed to MainWindow.PortReset
            // before opening. COM_Bool takes whatever the MainWindow call returns, and the LEDs
            // below follow that value.
            if (COM_Bool == true)
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }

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
        /// SPI读寄存器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Counts mismatched reply bytes over the whole run, not per register.
            int reads = 0;

            if (COM_Bool == true)
            {
                for (int ii = 1; ii <= 1; ii++)
                {
                    byte[] wbuf = new byte[1];
                    byte[] rbuf = new byte[1];
                    string str, str_re = "FF";

                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // Any mismatch among the first seven replies sets retry, but the rest of
                        // the frame is still sent, so the device gets a complete frame before the
                        // register is repeated.
                        bool retry = false;
                        for (int j = 0; j < 10; j++)
                        {
                            if (j < 7)
                            {
                                // For register 10 the frame becomes AA 01 03 07 01 0A 55 08 08 08.
                                if (DealRead[j] == "XX")
                                {
                                    switch (j)
                                    {
                                        case 3:
                                            str_re = "07";
                                            break;
                                        case 5:
                                            str_re = i.ToString("X2");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else { str_re = DealRead[j]; }


                                wbuf[0] = Convert.ToByte(str_re, 16);
                                MainWindow.Port1.Write(wbuf, 0, 1);
                                // Each written byte is followed by a one-byte read, so every reply
                                // pairs with a frame position.
                                MainWindow.Port1.Read(rbuf, 0, 1);
                                str = MainWindow.ToHexString(rbuf);
                                if (str != DealBackR[j])
                                {
                                    reads++;
                                    // Once more than 100 mismatches have occurred, each further
                                    // mismatch ends the frame at once without setting retry, so
                                    // the loop moves on and the final message reports an error.
                                    if (reads > 100) { break; }
                                    retry = true;
                                }
                            }
                            else
                            {
                                str_re = DealRead[j];
                                wbuf[0] = Convert.ToByte(str_re, 16);
                                MainWindow.Port1.Write(wbuf, 0, 1);
                                MainWindow.Port1.Read(rbuf, 0, 1);
                                str = MainWindow.ToHexString(rbuf);

                                // Reply 7 replaces the old text and replies 8 and 9 are appended,
                                // giving six hex characters for the three value bytes.
                                if (j == 7) RegsList[i].Text = str;
                                else
                                {
                                    RegsList[i].Text = RegsList[i].Text + str;
                                }
                            }
                        }
                        // Decrementing i makes the for loop handle the same register again.
                        if (retry) --i;
                    }

                    if (reads <= 100)
                    {
                        System.Windows.MessageBox.Show("读取完成");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("读取错误");
                    }
                }
            }
            else
            {
                System.Windows.MessageBox.Show("请打开串口");
            }

        }

        /// <summary>
        /// SPI写寄存器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            // Same whole-run mismatch counter as in Read_Regs_Click, with the same limit of 100.
            int sends = 0;

            if (COM_Bool == true)
            {
                for (int ii = 1; ii <= 1; ii++)
                {
                    byte[] wbuf = new byte[1];
                    byte[] rbuf = new byte[1];

                    string str_re = "FF";
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        bool retry = false;
                        for (int j = 0; j < 10; j++)
                        {
                            // For register 10 with text 12AB34 the frame becomes AA 02 03 07 04 0A
                            // 12 AB 34 55; each value must be at least six hex characters, or
                            // Substring or Convert.ToByte throws.
                            if (DealSend[j] == "XX")
                            {
                                switch (j)
                                {
                                    case 5:
                                        str_re = i.ToString("X2");
                                        break;
                                    case 6:
                                        str_re = RegsList[i].Text.Substring(0, 2);
                                        break;
                                    case 7:
                                        str_re = RegsList[i].Text.Substring(2, 2);
                                        break;
                                    case 8:
                                        str_re = RegsList[i].Text.Substring(4, 2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else { str_re = DealSend[j]; }


                            wbuf[0] = Convert.ToByte(str_re, 16);
                            MainWindow.Port1.Write(wbuf, 0, 1);
                            MainWindow.Port1.Read(rbuf, 0, 1);

                            string str = MainWindow.ToHexString(rbuf);
                            // Every reply is checked, including the one for the final byte.
                            if (str != DealBackS[j])
                            {
                                sends++;
                                if (sends > 100) { break; }
                                retry = true;
                            }
                        }
                        if (retry) --i;
                    }

                    if (sends <= 100)
                    {
                        System.Windows.MessageBox.Show("写入完成");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("写入错误");
                    }
                }
            }
            else
            {
                System.Windows.MessageBox.Show("请打开串口");
            }

        }
    }
}
