/*
 * Models the register set of an RX19x2 receiver chip and lets the user edit it through controls or
 * move it to and from the chip over a serial link. The constructor lays out 21 read-only register
 * boxes and fills them from the default register file for the chip selected in ChipSerial.
 * Default_Load then fills the controls, wires their events and recomputes the derived registers.
 * Each control event rewrites only its own bit fields: the register text is read into a 20-entry
 * bit array, the fields are patched with NewRegCode, and RegCount turns the array back into five
 * hex digits. The read and send buttons exchange each register byte by byte with MainWindow.Port1,
 * checking every echoed byte and retrying on mismatch; there is also a load from file and three
 * save formats.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace norvatec
{
    /// <summary>
    /// RX1902_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX1902_Function : Window
    {
        //chip = RX19x2
        public static int ChipSerial { get; set; }

        //2.典型值
        //---寄存器
        private static int NumOfRegs = 21;   //寄存器个数
        /// <summary>
        /// Each register is held as five hex characters, so the bit arrays used below have 4 *
        /// RegBytes = 20 entries. In the register files each value is followed by one separator
        /// character, which gives a stride of RegBytes + 1.
        /// </summary>
        private static int RegBytes = 5; //每个寄存器是5计数的5字节
        /// <summary>
        /// Row count of each column in the register grid; 21 registers at 7 rows per column give 3
        /// columns.
        /// </summary>
        private static int ListRow = 7;   //寄存器列表每列行数

        //3.文件操作
        //1902
        private static string RegsList_Path_1902 = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX1902_RegsList.txt";
        //1912
        private static string RegsList_Path_1912 = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/RX1912_RegsList.txt";


        //4.SPI通信
        //---发送
        private static string[] DealSend = new string[] { "AA", "02", "01", "05", "04", "XX", "XX", "XX", "XX", "55" };
        /// <summary>
        /// Expected byte returned for each of the ten bytes of DealSend, compared position by
        /// position in Send_Regs_Click.
        /// </summary>
        private static string[] DealBackS = new string[] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" };
        //---接收
        private static string[] DealRead = new string[] { "AA", "01", "01", "XX", "01", "XX", "55", "08", "08", "08" };
        /// <summary>
        /// Expected byte returned for each of the first seven bytes of DealRead; the "XX" slots at
        /// 7 to 9 are never compared, because those reads carry the register data.
        /// </summary>
        private static string[] DealBackR = new string[] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        //5.可变量
        //晶振频率
        private static double[] Crystal_Value = new double[] { 10.0, 16.368, 19.2, 20.0, 25.0, 30.0 };
        //默认本振
        private double[] DefaultLO = new double[] { 1222, 2444 };
        //串口状态
        private Boolean COM_Bool;

        //控件数组
        private TextBox[] RegsList = new TextBox[NumOfRegs];
        /// <summary>
        /// Gain and ChannelSwitch are indexed 1 to 4 to match the channel numbers, so slot 0 stays
        /// null; Mode is indexed 0 to 3, and that index is the value written into reg1.
        /// </summary>
        private Label[] RegsLabel = new Label[NumOfRegs];
        private ComboBox[] Gain = new ComboBox[5];
        private CheckBox[] ChannelSwitch = new CheckBox[5];
        private RadioButton[] Mode = new RadioButton[4];

        /// <summary>
        /// Same signature as RoutedEventHandler; used by the support and chip-select events that
        /// this window raises to its owner.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// ChipSerial must be set before construction: 0 picks the RX1902 file and any other value
        /// picks the RX1912 file, while DefaultLO[ChipSerial] in Default_Load only accepts 0 or 1.
        /// </summary>
        public RX1902_Function()
        {
            InitializeComponent();
            // The boxes must exist before RegsList_Load writes into them and before Default_Load
            // binds the Reg*_Live mirrors to them.
            RegsList_Layout(ListRow);
            if (ChipSerial == 0)
            {
                RegsList_Load(RegsList_Path_1902);
            }
            else RegsList_Load(RegsList_Path_1912);
            // Runs after the file load, so the recomputation at its end patches bit fields on top
            // of the loaded defaults and does not start from zero.
            Default_Load();
        }

        //1.主机
        //1.1输入窗口
        private void RegsList_Layout(int row)
        {
            // Runs two passes over the same layout, labels first and then text boxes, with column
            // index = j / row and row index = j % row. For example reg9 is in column 1, row 2: the
            // label goes to top 2*40+84 = 164 and left 140+65 = 205, and the box goes to top 166
            // and left 253.
            int nCol = 0;
            //标签
            for (int j = 0; j < NumOfRegs; )
            {
                for (int i = 0; i < row; i++)
                {
                    if (j >= NumOfRegs) break;
                    RegsLabel[j] = new Label();
                    string label = "Reg" + j;
                    RegsLabel[j].Content = label;
                    RegsLabel[j].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[j]);
                    Canvas.SetTop(RegsLabel[j], i * 40 + 84);
                    Canvas.SetLeft(RegsLabel[j], nCol * 140 + 65);
                    ++j;
                }
                ++nCol;
            }
            int nRow = 0;
            //控件
            for (int j = 0; j < NumOfRegs; )
            {
                for (int i = 0; i < row; i++)
                {
                    if (j >= NumOfRegs) break;
                    RegsList[j] = new TextBox();
                    RegsList[j].Width = 64;
                    RegsList[j].Height = 21;
                    RegsList[j].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[j].IsReadOnly = true;
                    RegsList[j].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[j].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Placeholder text only; RegsList_Load overwrites it right after layout.
                    RegsList[j].Text = j.ToString("G");
                    RegsList[j].Cursor = Cursors.Arrow;
                    RegsCanvas.Children.Add(RegsList[j]);
                    Canvas.SetTop(RegsList[j], i * 40 + 86);
                    Canvas.SetLeft(RegsList[j], nRow * 140 + 113);
                    ++j;
                }
                ++nRow;
            }
        }

        private void RegsList_Load(string Path)
        {
            //--当前加载的寄存器表向RegsList中填入
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // Reads a fixed block of 21 * 6 = 126 bytes. A shorter file leaves the rest of the
            // buffer as zero bytes, and those are decoded into the boxes.
            byte[] by = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(by, 0, by.Length);
            for (int i = 0; i < NumOfRegs; i++)
            {
                // Takes the five characters at each six-byte stride and skips the separator byte,
                // which matches the value-plus-tab layout written by Save_SPIList.
                string stempstr = Encoding.UTF8.GetString(by, i * (RegBytes + 1), RegBytes);
                RegsList[i].Text = stempstr;
            }
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Shared by the mode radio buttons, the channel checkboxes, ChannelSwitchMode and
        /// ModeSwitch. Reg12 and reg14 are included because their bits depend on whether Mode2 is
        /// checked.
        /// </summary>
        private void ChannelSwitchEvent(object sender, RoutedEventArgs e)
        {
            Reg1_Count();
            Reg12_Count();
            Reg14_Count();
        }

        private void SamClockClick(object sneder, RoutedEventArgs e)
        {
            // Reg1 carries three sample-clock bits (7, 6, 2) of its own, so it is refreshed
            // together with reg7 and reg11.
            Reg1_Count();
            //不可编辑部分
            int nums = 7;
            int addbit = 0;
            int[] bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            // The same addbit goes into bits 0, 1 and 3 of reg7 and into bits 9, 15 and 16 of
            // reg11; all the other bits of both registers keep their current values.
            if ((bool)SamClock.IsChecked == true) { addbit = 1; } else { addbit = 0; }
            bin = NewRegCode(0, 1, addbit, bin);
            bin = NewRegCode(1, 1, addbit, bin);
            bin = NewRegCode(3, 1, addbit, bin);
            RegsList[nums].Text = RegCount(bin);
            //reg11
            nums = 11;
            bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            bin = NewRegCode(9, 1, addbit, bin);
            bin = NewRegCode(15, 1, addbit, bin);
            bin = NewRegCode(16, 1, addbit, bin);
            RegsList[11].Text = RegCount(bin);
        }

        /// <summary>
        /// Rewrites the four 5-bit gain fields of reg4 from the gain combo boxes.
        /// </summary>
        private void Gian_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg4_Count();
        }

        /// <summary>
        /// The crystal frequency is the divisor in the LO division ratio, so the integer/fraction
        /// split in reg5/6 and the integer flag in reg12 both change with it.
        /// </summary>
        private void Crystal_Changed(object sender, SelectionChangedEventArgs e)
        {
            Reg5_6_Count();
            Reg12_Count();
        }

        /// <summary>
        /// Bit 19 of reg5 follows FreqMode, and reg5/6 are rebuilt in full because they share one
        /// routine.
        /// </summary>
        private void FreqMode_Click(object sender, RoutedEventArgs e)
        {
            Reg5_6_Count();
        }

        /// <summary>
        /// Handles both the DIV and PFD selections; reg12 stores the PFD index in bits 12 to 13.
        /// </summary>
        private void PLL_SelectEvents(object sender, SelectionChangedEventArgs e)
        {
            Reg12_Count();
        }

        //规范输入
        private void InputLimited(object sender, TextCompositionEventArgs e)//只允许输入数字和小数点
        {
            // Matches any run of characters other than digits and '.', and marking the event
            // handled drops that input. Text such as "1.2.3" still gets through and is caught by
            // the parse in LO_Changed.
            Regex re = new Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        private void LO_Click(object sender, RoutedEventArgs e)
        {
            // Wired to GotMouseCapture, so clicking into the LO box selects its whole text for
            // overwriting.
            LO.SelectAll();
        }

        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            // Values outside both bands, such as the "1" typed on the way to "1222", neither reset
            // the box nor recompute anything, so the registers keep their last values until the
            // text is back in range.
            if (LO.Text != "")
            {
                try
                {
                    double num = Double.Parse(LO.Text);
                    //超出通道支持的本振范围
                    if (num > 1700 && ChipSerial == 0 || num > 2700 && ChipSerial == 1)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        // Setting LO.Text here raises TextChanged again, so this handler runs once
                        // more with the default, which is in band, and recomputes the registers.
                        LO.Text = DefaultLO[ChipSerial].ToString();
                    }
                    //符合上下变频条件
                    if (num >= 1100 && num <= 1700 && ChipSerial == 0 || num >= 2200 && num <= 2700 && ChipSerial == 1)
                    {
                        Reg1_Count();
                        Reg5_6_Count();
                        Reg12_Count();
                    }
                }
                catch
                {
                    // Reached when Double.Parse fails. Since InputLimited only lets digits and
                    // dots in, the likely cause is a repeated decimal point; the LO text is then
                    // reset to the chip default.
                    MessageBox.Show("请勿输入多个小数点");
                    LO.Text = DefaultLO[ChipSerial].ToString();
                    LO.SelectAll();
                }
            }
        }


        //二进制数组转16进制字符串
        private string RegCount(int[] code)
        {
            // Turns the bit array into a number by weighting code[19 - i] with 2^i, so code[0] is
            // bit 19, the most significant. A single 1 at code[19] gives "00001", and X5 always
            // pads the result to five uppercase hex digits.
            double sum = 0;
            for (int i = 0; i < 4 * RegBytes; ++i)
            {
                sum = sum + Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int tempnum = (int)sum;
            return tempnum.ToString("X5");
        }
        //用bin数组bit
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears bits strat to strat+width-1 and then stores the whole value in the slot for
            // bit strat. RegCount weights that slot by 2^strat, so the field adds value × 2^strat
            // as long as value < 2^width. For example, NewRegCode(8, 2, 3, …) clears bits 8 and 9
            // and adds 3 × 256 = 0x300. The array is changed in place and also returned.
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }

        private int Bool2Int(Boolean Boole)
        {
            if (Boole) return 1;
            else return 0;
        }

        /// <summary>
        /// Recomputes every register that depends on the controls; called once at the end of
        /// Default_Load so the loaded defaults match the initial control state.
        /// </summary>
        private void RegsCount()
        {
            Reg1_Count();
            Reg4_Count();
            Reg5_6_Count();
            Reg12_Count();
            Reg14_Count();
        }

        private void Reg1_Count()
        {
            //--赋值
            int nums = 1;
            int[] bin = new int[4 * RegBytes];
            // Only the fields written below change; every other bit keeps the value that was
            // loaded or last written into the box.
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            //--变频
            double Num;
            try
            {
                Num = Double.Parse(LO.Text);
            }
            catch
            {
                // Unparsable LO text is treated as 0, which falls outside every band and leaves
                // bits 16 to 18 as they are.
                Num = 0;
            }
            // Clears the 3-bit band field (bits 16 to 18) before one band value is written. For
            // example, LO 1222 takes the 1100 to 1350 branch, sets bits 16 and 17 and adds
            // 0x30000; LO 1500 sets only bit 18.
            if (Num >= 1100 && Num <= 1700 || Num >= 2200 && Num <= 2700)
            {
                bin = NewRegCode(16, 3, 0, bin);
            }
            if (Num >= 1100 && Num <= 1350)
            {
                bin = NewRegCode(16, 2, 3, bin);
            }
            if (Num > 1350 && Num <= 1700)
            {
                bin = NewRegCode(18, 1, 1, bin);
            }
            if (Num >= 2200 && Num <= 2700)
            {
                bin = NewRegCode(16, 1, 1, bin);
            }
            //--计算
            //SPICLK
            int addbit;
            int testbit = 15;
            // Bit 15 follows ChannelSwitchMode, and bits 11 to 14 follow channel switches 1 to 4
            // in turn.
            bin = NewRegCode(testbit, 1, Bool2Int((bool)ChannelSwitchMode.IsChecked), bin);
            for (int i = 1; i <= 4; ++i)
            {
                bin = NewRegCode(10 + i, 1, Bool2Int((bool)ChannelSwitch[i].IsChecked), bin);
            }
            bin = NewRegCode(10, 1, Bool2Int((bool)ModeSwitch.IsChecked), bin);
            // Writes the index of the first checked mode radio into bits 8 to 9, so Mode2 gives 2
            // × 256 = 0x200. If no radio is checked, the old bits are kept.
            for (int i = 0; i <= 3; ++i)
            {
                if ((bool)Mode[i].IsChecked)
                {
                    bin = NewRegCode(8, 2, i, bin);
                    break;
                }
            }
            // The sample clock bits 7, 6 and 2 use the same value that SamClockClick writes into
            // reg7 and reg11.
            if ((bool)SamClock.IsChecked == true) { addbit = 1; } else { addbit = 0; }
            bin = NewRegCode(7, 1, addbit, bin);
            bin = NewRegCode(6, 1, addbit, bin);
            bin = NewRegCode(2, 1, addbit, bin);
            RegsList[nums].Text = RegCount(bin);
        }

        private void Reg4_Count()
        {
            //--赋值
            int nums = 4;
            int[] bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            //--计算
            for (int i = 1; i <= 4; ++i)//ComboBox中的Gain表示索引下标是零，需加1
            {
                // Channel i uses the field starting at bit 20 - 5i: channel 1 uses bits 15 to 19,
                // channel 2 bits 10 to 14, channel 3 bits 5 to 9 and channel 4 bits 0 to 4. Each
                // stores the combo index 0 to 16, which stands for 11 to 27 dB on chip 0 or 12 to
                // 28 dB on chip 1.
                bin = NewRegCode(20 - 5 * i, 5, Gain[i].SelectedIndex, bin);
            }
            RegsList[nums].Text = RegCount(bin);
        }

        private void Reg5_6_Count()
        {
            //--赋值
            int nums = 5;
            int[] bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            //--计算
            //reg5
            int testbit = 19;
            bin = NewRegCode(testbit, 1, Bool2Int((bool)FreqMode.IsChecked), bin);
            double num;
            // If LO cannot be parsed, only the FreqMode bit is written back and reg6 is left as it
            // is.
            if (!Double.TryParse(LO.Text, out num))
            {
                RegsList[nums].Text = RegCount(bin);
                return;
            }
            double tempnum;
            if (ChipSerial == 0)
            {
                // Chip 0 doubles the LO before dividing, which matches the "1/2" shown in
                // Label_DIV; chip 1 divides by the crystal directly ("1/1"). For example, 1222 × 2
                // / 10 MHz gives 244.4.
                tempnum = num * 2 / Crystal_Value[Crystal.SelectedIndex];
            }
            else tempnum = num / Crystal_Value[Crystal.SelectedIndex];
            int inum = (int)tempnum;
            double modnum = tempnum - inum;
            // The fraction is scaled to a 24-bit word: 2^24 - 1 = 16777215, which is six hex
            // digits in X6.
            int samenum = (int)Math.Pow(2, 24) - 1;
            int Add03;
            // The integer part goes into the 9-bit field at bits 8 to 16; in the example 244 =
            // 0xF4 adds 0xF400.
            bin = NewRegCode(8, 9, inum, bin);
            string sbit = RegCount(bin);
            // Adding 0.5 before the cast rounds to the nearest step: 0.4 × 16777215 gives 6710886,
            // which is "666666".
            Add03 = (int)(modnum * samenum + 0.5);
            string strbit = Add03.ToString("X6");
            // The two registers share the 24-bit fraction. Reg5 keeps its top three digits (bits
            // 19 to 8) and takes the first fraction digit as its fourth digit and "0" as its
            // fifth, so its old low byte is dropped. Reg6 gets the remaining five fraction digits.
            // In the example, with the other reg5 bits zero, this gives reg5 "0F460" and reg6
            // "66666".
            RegsList[nums].Text = sbit.Substring(0, 3) + strbit.Substring(0, 1) + "0";
            RegsList[nums + 1].Text = strbit.Substring(1, 5);
        }

        private void Reg12_Count()
        {
            //--赋值
            int nums = 12;
            int[] bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            //--计算
            //LOCPM
            int testbit;
            double num, tempnum;
            // Mode2 clears bits 19, 18, 17, 16 and 3, and any other mode sets them; Reg14_Count
            // applies the same rule to its bit 19.
            if ((bool)Mode[2].IsChecked == true) { testbit = 0; } else { testbit = 1; }
            bin = NewRegCode(19, 1, testbit, bin);
            bin = NewRegCode(18, 1, testbit, bin);
            bin = NewRegCode(17, 1, testbit, bin);
            bin = NewRegCode(16, 1, testbit, bin);
            bin = NewRegCode(3, 1, testbit, bin);
            bin = NewRegCode(12, 2, PFD.SelectedIndex, bin);
            if (!Double.TryParse(LO.Text, out num))
            {
                RegsList[nums].Text = RegCount(bin);
                return;
            }
            if (ChipSerial == 0)
            {
                tempnum = num * 2 / Crystal_Value[Crystal.SelectedIndex];
            }
            else tempnum = num / Crystal_Value[Crystal.SelectedIndex];
            //小数分频
            if ((int)tempnum == tempnum)
            {
                bin = NewRegCode(4, 1, 1, bin);
            }
            else
            {
                bin = NewRegCode(4, 1, 0, bin);
            }
            RegsList[nums].Text = RegCount(bin);
        }

        private void Reg14_Count()
        {
            //--赋值
            int nums = 14;
            int[] bin = new int[4 * RegBytes];
            bin = MainWindow.HexToBin(RegsList[nums].Text, 4 * RegBytes);
            //--计算
            //LOCPM
            int testbit;
            // Bit 19 of reg14 is the only field driven from here, following the same Mode2 rule as
            // reg12.
            if ((bool)Mode[2].IsChecked == true) { testbit = 0; } else { testbit = 1; }
            bin = NewRegCode(19, 1, testbit, bin);
            RegsList[nums].Text = RegCount(bin);
        }

        //2.窗口按钮
        //2.1保存
        //保存SPIList
        private void Save_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.Filter = "文本文件|*.txt";
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.CheckPathExists = true;
            if (saveFileDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveFileDlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Writes each value followed by a tab, including the last one, which gives
                    // exactly the 126-character, six-character-stride layout that RegsList_Load
                    // and Load_SPIList read back.
                    sw.Write(RegsList[i].Text + "\t");    //最后一个也是tab制表符
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //保存CList
        private void Save_CList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.Filter = "文本文件|*.txt";
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.CheckPathExists = true;
            if (saveFileDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveFileDlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                // Writes one line per register: its index, then the first hex digit padded to a
                // byte, then digits 2 to 3 and digits 4 to 5. For example, reg5 "0F460" becomes
                // "0x05,0x00,0xF4,0x60,". Every box must hold at least five characters, or
                // Substring throws.
                for (int i = 0; i < NumOfRegs; i++)
                {
                    sw.Write("0x" + i.ToString("X2") + ",");
                    sw.Write("0x0" + RegsList[i].Text.Substring(0, 1) + ",");
                    sw.Write("0x" + RegsList[i].Text.Substring(1, 2) + ",");
                    sw.WriteLine("0x" + RegsList[i].Text.Substring(3, 2) + ",");
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //保存NoList
        private void Save_NoList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.Filter = "文本文件|*.txt";
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.CheckPathExists = true;
            if (saveFileDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(saveFileDlg.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                for (int i = 0; i < NumOfRegs; i++)
                {
                    // Plain listing with one "RegN<tab>value" line per register; Load_SPIList does
                    // not read this format back.
                    sw.Write("Reg" + i + "\t");
                    sw.WriteLine(RegsList[i].Text);
                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        //2.2打开
        private void Load_SPIList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.Filter = "文本文件|*.txt";
            openFileDlg.RestoreDirectory = true;
            openFileDlg.CheckPathExists = true;
            if (openFileDlg.ShowDialog() == true)
            {
                FileStream fs = System.IO.File.Open(openFileDlg.FileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                // The whole file is read into one string and cut at the same six-character stride
                // that Save_SPIList writes.
                string temp = sr.ReadToEnd();
                try
                {
                    string str = "\t\0";
                    for (int i = 0; i < NumOfRegs; i++)//前NumOfRegs - 1为数据格式，最后一位tab符格式
                    {
                        RegsList[i].Text = temp.Substring(i * (RegBytes + 1), RegBytes);
                        // Each value is copied into its box before the character after it is
                        // compared with str. On a non-zero result, the default register file is
                        // reloaded over the boxes already filled and the loop stops.
                        if (String.Compare(temp.Substring(i * (RegBytes + 1) + RegBytes, 1), str) != 0 && i < NumOfRegs)//都不等于“制表符”
                        {
                            if (ChipSerial == 0)
                            {
                                RegsList_Load(RegsList_Path_1902);
                            }
                            else RegsList_Load(RegsList_Path_1912);
                            //--寄存器输入窗口
                            MessageBox.Show("请调用正确配置");
                            break;
                        }
                    }
                }
                catch
                {
                    // A file shorter than 21 × 6 = 126 characters makes Substring throw, which
                    // also restores the chip's default register file.
                    if (ChipSerial == 0)
                    {
                        RegsList_Load(RegsList_Path_1902);
                    }
                    else RegsList_Load(RegsList_Path_1912);
                    MessageBox.Show("请调用正确配置");
                }
                sr.Close();
                fs.Close();
            }
        }

        //2.3芯片选择
        private bool OwnerShow = true;

        private void Support_Click(object sender, RoutedEventArgs e)
        {
            // The contact fields are only set on MainWindow when some handler is subscribed, and
            // they are set right before raising the event so the handler can read them.
            if (support_Click != null)
            {
                MainWindow.Support_Address = "示例市示例区示例路1号";
                MainWindow.Support_TEL = "000-00000000";
                MainWindow.Support_Email = "support@chipsupport.example";
                support_Click(sender, e);
            }
        }

        private void Chips_Select_Click(object sender, RoutedEventArgs e)
        {
            // Raises the select event for the chip currently shown, then closes this window
            // without making the owner visible again.
            if (ChipSerial == 0)
            {
                RX1902_Select_Click(sender, e);
            }
            else RX1912_Select_Click(sender, e);
        }

        public event myDelegate support_Click;
        public event myDelegate RX1902_select_click;
        private void RX1902_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX1902_select_click != null)
            {
                RX1902_select_click(sender, e);
            }
            // Clearing OwnerShow before closing makes Window_Closed skip showing the owner again.
            OwnerShow = false;
            Window_Closed(sender, e);
        }
        public event myDelegate RX1912_select_click;
        private void RX1912_Select_Click(object sender, RoutedEventArgs e)
        {
            if (RX1912_select_click != null)
            {
                RX1912_select_click(sender, e);
            }
            OwnerShow = false;
            Window_Closed(sender, e);
        }

        //2.4关闭
        private void Window_Closed(object sender, EventArgs e)
        {
            //关闭串口端口
            if (COM_Bool)
            {
                // The port is closed first so it is not left open after the window goes away.
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            //窗口处理
            if (OwnerShow)
            {
                // Owner must be non-null whenever OwnerShow is still true, which is the case for
                // an ordinary close.
                Owner.Visibility = System.Windows.Visibility.Visible;
            }
            this.Close();
        }

        //3.功能
        //3.1默认加载
        private void Default_Load()
        {
            //PLL部分的设置
            Label_DIV.Content = "1/" + (2 - ChipSerial).ToString();
            LO.Text = DefaultLO[ChipSerial].ToString();
            TypeOfTrip.Content = "RX19" + ChipSerial.ToString() + "2";
            //通道开关
            ChannelSwitchMode.IsChecked = true;
            string[] ChannelSwitchMatch = new string[] { "NULL", "ChannelSwitch1", "ChannelSwitch2", "ChannelSwitch3", "ChannelSwitch4" };
            int i;
            for (i = 1; i <= 4; i++)
            {
                // The arrays are filled by looking up the named XAML controls. The loop starts at
                // 1, so the "NULL" entry is never looked up and slot 0 stays empty.
                ChannelSwitch[i] = (CheckBox)FindName(ChannelSwitchMatch[i]);
                ChannelSwitch[i].IsChecked = true;
            }
            //增益Gain
            string[] GainMatch = new string[] { "NULL", "Gain1", "Gain2", "Gain3", "Gain4" };
            for (i = 1; i <= 4; i++)
            {
                Gain[i] = (ComboBox)FindName(GainMatch[i]);
                Gain[i].Items.Clear();
                // Builds 17 gain steps; default index 4 is 15 dB on chip 0, and index 8 is 20 dB
                // on chip 1.
                for (int j = 0; j < 17; j++)
                {
                    if (ChipSerial == 0)
                    {
                        Gain[i].Items.Add((j + 11).ToString() + " dB");
                    }
                    else Gain[i].Items.Add((j + 12).ToString() + " dB");
                }
                if (ChipSerial == 0)
                {
                    Gain[i].SelectedIndex = 4;
                }
                else Gain[i].SelectedIndex = 8;
            }
            //工作模式
            string[] ModeMatch = new string[] { "Mode0", "Mode1", "Mode2", "Mode3" };
            for (i = 0; i <= 3; i++)
            {
                Mode[i] = (RadioButton)FindName(ModeMatch[i]);
            }
            //串口名
            COM_ComboBox.Items.Clear();
            string[] strPortNames = SerialPort.GetPortNames();
            for (int j = 0; j < strPortNames.Length; j++)
            {
                COM_ComboBox.Items.Add(strPortNames[j]);
            }

            try
            {
                // Selects the first detected port; if this assignment throws, the catch reports
                // that no serial device was found.
                COM_ComboBox.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("未能检测到串口设备！", "错误提示");
            }
            //晶振频率Crystal
            Crystal.Items.Clear();
            for (i = 0; i <= 5; i++)
            {
                Crystal.Items.Add(Crystal_Value[i].ToString() + " MHz");
            }
            Crystal.SelectedIndex = 0;
            //PDF clk
            PFD.Items.Clear();
            for (i = 1; i <= 4; i++)
            {
                // Lists 0.4, 0.8, 1.2 and 1.6 mA; index 2, the 1.2 mA entry, is the value that
                // reg12 bits 12 to 13 start with.
                PFD.Items.Add(i * 0.4 + " mA");
            }
            PFD.SelectedIndex = 2;
            //分频
            DIV.Items.Clear();
            DIV.Items.Add("小数分频");
            DIV.Items.Add("整数分频");
            DIV.SelectedIndex = 0;

            // The order matters: the controls are filled and given initial values before any
            // handler is attached, so setting LO.Text or the combo indexes above cannot run a
            // Reg*_Count while the Gain, Mode or ChannelSwitch arrays are still empty. RegsCount
            // then applies the final state once.
            SetBinding();
            EventsAdd();
            RegsCount();
        }

        private void EventsAdd()
        {
            // Mode[i - 1] covers radios 0 to 3 in the same loop that covers channels 1 to 4.
            for (int i = 1; i <= 4; i++)
            {
                Gain[i].SelectionChanged += new SelectionChangedEventHandler(Gian_Changed);
                Mode[i - 1].Click += new RoutedEventHandler(ChannelSwitchEvent);
                ChannelSwitch[i].Click += new RoutedEventHandler(ChannelSwitchEvent);
            }
            ChannelSwitchMode.Click += new RoutedEventHandler(ChannelSwitchEvent);
            SamClock.Click += new RoutedEventHandler(SamClockClick);
            ModeSwitch.Click += new RoutedEventHandler(ChannelSwitchEvent);
            LO.TextInput += new TextCompositionEventHandler(InputLimited);
            LO.GotMouseCapture += new MouseEventHandler(LO_Click);
            LO.TextChanged += new TextChangedEventHandler(LO_Changed);
            FreqMode.Click += new RoutedEventHandler(FreqMode_Click);
            DIV.SelectionChanged += new SelectionChangedEventHandler(PLL_SelectEvents);
            PFD.SelectionChanged += new SelectionChangedEventHandler(PLL_SelectEvents);
            Crystal.SelectionChanged += new SelectionChangedEventHandler(Crystal_Changed);
        }

        private void SetBinding()
        {
            int i;
            for (i = 1; i <= 4; i++)
            {
                // Each channel checkbox is enabled only while ChannelSwitchMode is checked, each
                // mode radio only while ModeSwitch is checked, and each gain box only while its
                // own channel is checked.
                ChannelSwitch[i].SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = ChannelSwitchMode });
                Mode[i - 1].SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = ModeSwitch });
                Gain[i].SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = ChannelSwitch[i] });
            }
            // The PLL controls, including the LO box, are enabled only while FreqMode is checked.
            Crystal.SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = FreqMode });
            PFD.SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = FreqMode });
            DIV.SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = FreqMode });
            LO.SetBinding(Label.IsEnabledProperty, new Binding("IsChecked") { Source = FreqMode });
            // These mirrors follow the register boxes that the controls change (1, 4, 5, 6, 12,
            // 14), so edits show up without extra code.
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg6_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg12_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[12] });
            Reg14_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[14] });
        }

        //3.2串口处理
        private void COM_Switch_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the port. Opening resets it to the selected name first, and the LEDs below
            // reflect whatever state PortOpen or PortClose returns.
            if (COM_Bool)//true变为false
            {
                COM_Bool = MainWindow.PortClose(COM_Bool);
            }
            else
            {
                MainWindow.PortReset(COM_ComboBox.Text);
                COM_Bool = MainWindow.PortOpen(COM_Bool);
            }
            if (COM_Bool)
            {
                LED_Green.Visibility = System.Windows.Visibility.Visible;
                LED_Red.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            else
            {
                LED_Red.Visibility = System.Windows.Visibility.Visible;
                LED_Green.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        //3.3读取/发送
        private void Read_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int WhileNum = 0;
            bool WhileBreak = false;
            // COM_Bool alone is not enough; the port must also still report IsOpen.
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int i = 1; i <= 1; i++)
                {
                    byte[] readByte = new byte[1];
                    byte[] writeByte = new byte[1];
                    int sendMatchNum;
                    string sendHexString;
                    string sendel = "FF";
                    // Each register is read with a ten-byte exchange. Bytes 0 to 6 form the
                    // command (slot 3 becomes 05 and slot 5 the register number), and each
                    // returned byte must equal DealBackR. Bytes 7 to 9 return the data.
                    for (int j = 0; j < NumOfRegs; j++)
                    {
                        for (sendMatchNum = 0; sendMatchNum < 10; sendMatchNum++)
                        {
                            if (sendMatchNum < 7)
                            {
                                if (DealRead[sendMatchNum] == "XX")
                                {
                                    switch (sendMatchNum)
                                    {
                                        case 3:
                                            sendel = "05"; break;    //聚集读第4位
                                        case 5:
                                            sendel = j.ToString("X2"); break;  //聚集第6位就是数据寄存器编号
                                        default: break;
                                    }
                                }
                                else sendel = DealRead[sendMatchNum];
                                writeByte[0] = Convert.ToByte(sendel, 16);
                                MainWindow.Port1.Write(writeByte, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(readByte, 0, 1);
                                }
                                catch
                                {
                                    // 0xE0 is not in DealBackR, so a failed read always counts as
                                    // a mismatch.
                                    readByte[0] = 0xE0;   //用来标志为错误代码"E0" Error
                                }
                                sendHexString = MainWindow.ToHexString(readByte);
                                if (sendHexString == DealBackR[sendMatchNum])    //接收值Read == 校验值DealBackR
                                {
                                    continue;
                                }
                                else
                                {
                                    // WhileNum counts retries over the whole read, not per
                                    // register. j-- followed by break repeats the same register,
                                    // and above 100 retries the loop stops and reports an error.
                                    WhileNum++;
                                    if (WhileNum > 100)
                                    {
                                        WhileBreak = true;
                                    }
                                    j--;
                                    break;
                                }
                            }
                            else
                            {
                                sendel = DealRead[sendMatchNum];
                                writeByte[0] = Convert.ToByte(sendel, 16);
                                MainWindow.Port1.Write(writeByte, 0, 1);
                                try
                                {
                                    MainWindow.Port1.Read(readByte, 0, 1);
                                }
                                catch
                                {
                                    // A read failure on a data byte also counts as a retry and
                                    // restarts the register from byte 0.
                                    WhileNum++;
                                    if (WhileNum > 100)
                                    {
                                        WhileBreak = true;
                                    }
                                    j--;
                                    break;
                                }
                                sendHexString = MainWindow.ToHexString(readByte);
                                if (sendMatchNum == 7)
                                {
                                    // Byte 7 replaces the box text, so a retried register starts
                                    // clean. Byte 8 is then appended, and from byte 9 only the
                                    // second hex character is kept, which gives 2 + 2 + 1 = 5
                                    // characters.
                                    RegsList[j].Text = sendHexString;
                                }
                                else
                                {
                                    if (sendMatchNum == 9)
                                    {
                                        sendHexString = sendHexString.Substring(1, 1);
                                    }
                                    RegsList[j].Text += sendHexString;
                                }
                            }
                        }
                        if (WhileBreak)
                        {
                            break;
                        }
                    }
                    if (WhileNum <= 100)
                    {
                        MessageBox.Show("读取完成");
                    }
                    else MessageBox.Show("读取错误");
                }
            }
            else MessageBox.Show("请打开串口");
            Mouse.SetCursor(Cursors.Arrow);
        }

        private void Send_Regs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.SetCursor(Cursors.Wait);
            int WhileNum = 0;
            bool WhileBreak = false;
            if (COM_Bool && MainWindow.Port1.IsOpen)
            {
                for (int n = 1; n <= 1; n++)
                {
                    byte[] writeByte = new byte[1];
                    byte[] readByte = new byte[1];
                    string sendEle = "FF";
                    // k starts at -1 so reg5 is sent twice: first with bit 18 set, then again in
                    // its normal place with bit 18 cleared. After a full run, reg5 is left with
                    // bit 18 cleared.
                    for (int k = -1; k < NumOfRegs; k++)
                    {
                        //写入的过程中出现 通路选择 的2步写入; i == -1写入 ch_sw_2的值，而 i == 5写入ch_sw_1的值
                        int i;
                        if (k == -1)
                        {
                            int regnums = 5;
                            int[] bin = new int[4 * RegBytes];
                            bin = MainWindow.HexToBin(RegsList[regnums].Text, 4 * RegBytes);
                            // Setting the bit again on a retry at k = -1 gives the same result,
                            // because k-- followed by the loop increment returns to -1.
                            bin = NewRegCode(18, 1, 1, bin);
                            RegsList[regnums].Text = RegCount(bin);
                            i = 5;
                        }
                        else if (k == 5)
                        {
                            int regnums = 5;
                            int[] bin = new int[4 * RegBytes];
                            bin = MainWindow.HexToBin(RegsList[regnums].Text, 4 * RegBytes);
                            bin = NewRegCode(18, 1, 0, bin);
                            RegsList[regnums].Text = RegCount(bin);
                            i = k;
                        }
                        else i = k;
                        //----------以上为2步写入
                        int sendMatchNum;
                        // Each register is sent as ten bytes. Slot 5 carries the register number,
                        // and slots 6 to 8 carry characters 0 to 1, 2 to 3 and 4 of its text; for
                        // example, "0F460" is sent as 0F, 46, 0. Each returned byte must match
                        // DealBackS.
                        for (sendMatchNum = 0; sendMatchNum < 10; sendMatchNum++)
                        {
                            if (DealSend[sendMatchNum] == "XX")
                            {
                                switch (sendMatchNum)
                                {
                                    case 5:
                                        sendEle = i.ToString("X2"); break; //聚集第6位就是数据寄存器编号
                                    case 6:
                                        sendEle = RegsList[i].Text.Substring(0, 2); break;
                                    case 7:
                                        sendEle = RegsList[i].Text.Substring(2, 2); break;
                                    case 8:
                                        sendEle = RegsList[i].Text.Substring(4, 1); break;
                                    default: break;
                                }
                            }
                            else sendEle = DealSend[sendMatchNum];
                            writeByte[0] = Convert.ToByte(sendEle, 16);
                            MainWindow.Port1.Write(writeByte, 0, 1);
                            try
                            {
                                MainWindow.Port1.Read(readByte, 0, 1);
                            }
                            catch
                            {
                                // 0xE0 is not in DealBackS, so a failed read counts as a mismatch.
                                readByte[0] = 0xE0;   //用来标志为错误代码"E0" Error
                            }
                            if (MainWindow.ToHexString(readByte) == DealBackS[sendMatchNum])
                            {
                                continue;
                            }
                            else
                            {
                                // Same retry rule as the read: k-- followed by break resends the
                                // current register from byte 0, and more than 100 mismatches in
                                // total end the transfer with an error message.
                                WhileNum++;
                                if (WhileNum > 100)
                                {
                                    WhileBreak = true;
                                }
                                k--;
                                break;
                            }
                        }
                        if (WhileBreak) break;
                    }
                    if (WhileNum <= 100)
                    {
                        MessageBox.Show("写入完成");
                    }
                    else MessageBox.Show("写入错误");
                }
            }
            else
            {
                MessageBox.Show("请打开串口");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }
    }
}
