/*
 * Builds the register grid for this window and recomputes each register's hex text from the
 * current control settings. RegsList_Layout places three stacked text boxes per register on
 * RegsCanvas: BackGround and DefaultList are hidden, and RegsList sits visible on top.
 * RegsList_Load fills all three from a fixed-width register file, and the TX power loaders fill
 * the power combo boxes plus the index arrays that Reg11_Count reads. Each RegN_Count method
 * parses the register's current text into a bit array with MainWindow.HexToBin, overwrites fields
 * with NewRegCode, turns the array back into hex with RegCount, and colours the BackGround box if
 * the text changed. Regs_Count runs these in a fixed order, starting with DefualtRegsChanged so
 * forced fields are in place before the per-register methods read the text.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.IO.Ports;

namespace norvatec
{
    /// <summary>
    /// RX3701_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// 寄存器列表初始化
        /// </summary>
        private void RegsList_Layout(int row)
        {
            // Lays out registers column by column: each column holds row registers from top to
            // bottom, and com counts columns. For example, with row = 16, register 20 lands in
            // column 1, row 4, so its label goes to left 114, top 126 and its box to left 162, top
            // 128. row must be positive, because with zero the inner loop never runs, regs_num
            // never grows and the outer loop does not end. RegsLabel, BackGround, DefaultList and
            // RegsList must each hold at least NumOfRegs entries.
            int com = 0;
            int regs_num = 0;

            for (; regs_num < NumOfRegs; com++)
            {
                for (int rows = 0; rows < row; rows++)
                {
                    // The last column may be only partly filled; this stops as soon as every
                    // register has been placed.
                    if (regs_num >= NumOfRegs)
                        break;

                    RegsLabel[regs_num] = new Label();
                    string regname = ("Reg" + regs_num);
                    RegsLabel[regs_num].Content = regname;
                    RegsLabel[regs_num].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsCanvas.Children.Add(RegsLabel[regs_num]);
                    
                    // Labels from index 100 on use a 113-pixel column step instead of the 114 used
                    // for the boxes.
                    if (regs_num < 100)
                    {
                        Canvas.SetTop(RegsLabel[regs_num], rows * 30 + 6);
                        Canvas.SetLeft(RegsLabel[regs_num], com * 114);
                    }
                    else
                    {
                        Canvas.SetTop(RegsLabel[regs_num], rows * 30 + 6);
                        Canvas.SetLeft(RegsLabel[regs_num], com * 113);
                    }

                    regs_num++;
                }
            }

            // BackGround boxes sit exactly under the RegsList boxes and start hidden; the
            // Reg*_Count methods set their Background brush to mark changed registers.
            int com1 = 0;
            int regs_num1 = 0;
            for (; regs_num1 < NumOfRegs; com1++)
            {
                for (int rows = 0; rows < row; rows++)
                {
                    if (regs_num1 >= NumOfRegs)
                        break;

                    BackGround[regs_num1] = new TextBox();
                    BackGround[regs_num1].Width = 64;
                    BackGround[regs_num1].Height = 21;
                    BackGround[regs_num1].FontFamily = new FontFamily("Microsoft YaHei");
                    BackGround[regs_num1].IsReadOnly = true;
                    BackGround[regs_num1].VerticalContentAlignment = VerticalAlignment.Center;
                    BackGround[regs_num1].HorizontalContentAlignment = HorizontalAlignment.Center;
                    // The text starts as the register index; RegsList_Load later replaces it with
                    // the file value.
                    BackGround[regs_num1].Text = regs_num1.ToString("G");
                    BackGround[regs_num1].Cursor = Cursors.Arrow;
                    
                    RegsCanvas.Children.Add(BackGround[regs_num1]);
                    Canvas.SetTop(BackGround[regs_num1], rows * 30 + 8);
                    Canvas.SetLeft(BackGround[regs_num1], com1 * 114 + 48);
                    BackGround[regs_num1].Visibility = Visibility.Hidden;

                    regs_num1++;
                }
            }

            // DefaultList boxes use the same positions and also start hidden; RegsList_Load gives
            // them the loaded text, and nothing in these methods writes them afterwards.
            int com2 = 0;
            int regs_num2 = 0;
            for (; regs_num2 < NumOfRegs; com2++)
            {
                for (int rows = 0; rows < row; rows++)
                {
                    if (regs_num2 >= NumOfRegs)
                        break;

                    DefaultList[regs_num2] = new TextBox();
                    DefaultList[regs_num2].Width = 64;
                    DefaultList[regs_num2].Height = 21;
                    DefaultList[regs_num2].FontFamily = new FontFamily("Microsoft YaHei");
                    DefaultList[regs_num2].IsReadOnly = true;
                    DefaultList[regs_num2].VerticalContentAlignment = VerticalAlignment.Center;
                    DefaultList[regs_num2].HorizontalContentAlignment = HorizontalAlignment.Center;
                    DefaultList[regs_num2].Text = regs_num2.ToString("G");
                    DefaultList[regs_num2].Cursor = Cursors.Arrow;

                    RegsCanvas.Children.Add(DefaultList[regs_num2]);
                    Canvas.SetTop(DefaultList[regs_num2], rows * 30 + 8);
                    Canvas.SetLeft(DefaultList[regs_num2], com2 * 114 + 48);
                    DefaultList[regs_num2].Visibility = Visibility.Hidden;

                    regs_num2++;
                }
            }

            // RegsList is added last, so at equal ZIndex it draws above the other two boxes at the
            // same spot. It is the only layer left visible, and it is what every Reg*_Count method
            // reads and writes.
            int com3 = 0;
            int regs_num3 = 0;
            for (; regs_num3 < NumOfRegs; com3++)
            {
                for (int rows = 0; rows < row; rows++)
                {
                    if (regs_num3 >= NumOfRegs)
                        break;

                    RegsList[regs_num3] = new TextBox();
                    RegsList[regs_num3].Width = 64;
                    RegsList[regs_num3].Height = 21;
                    RegsList[regs_num3].FontFamily = new FontFamily("Microsoft YaHei");
                    RegsList[regs_num3].IsReadOnly = true;
                    RegsList[regs_num3].VerticalContentAlignment = VerticalAlignment.Center;
                    RegsList[regs_num3].HorizontalContentAlignment = HorizontalAlignment.Center;
                    RegsList[regs_num3].Text = regs_num3.ToString("G");
                    RegsList[regs_num3].Cursor = Cursors.Arrow;
                    
                    RegsCanvas.Children.Add(RegsList[regs_num3]);
                    Canvas.SetTop(RegsList[regs_num3], rows * 30 + 8);
                    Canvas.SetLeft(RegsList[regs_num3], com3 * 114 + 48);

                    regs_num3++;
                }
            }
        }
        /// <summary>
        /// 寄存器配置读入
        /// </summary>
        private void RegsList_Load(string Path)
        {
            // Reads the file as NumOfRegs fixed-size records of RegBytes + 1 bytes each. The first
            // RegBytes bytes of each record are decoded as UTF-8 register text, and the extra byte
            // is skipped. FileMode.OpenOrCreate creates an empty file if none exists, and then
            // nothing is read into the buffer.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] data = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(data, 0, data.Length);
            for (int regs_num = 0; regs_num < NumOfRegs; regs_num++)
            {
                string name = Encoding.UTF8.GetString(data, regs_num * (RegBytes + 1), RegBytes);
                RegsList[regs_num].Text = name;
                // All three layers get the same loaded text, so BackGround, DefaultList and
                // RegsList start out equal.
                BackGround[regs_num].Text = RegsList[regs_num].Text;
                DefaultList[regs_num].Text = RegsList[regs_num].Text;
            }
            fs.Close();
            fs.Dispose();
        }
        private void TX_Power_Load_HB()
        {
            // Each line is tab-separated: column 0 is the label shown in TX_Power, column 1 goes
            // to TX_PPA_Index and column 2 to TX_LPF_Index. Line i fills item i and array slot i,
            // so Reg11_Count can index both arrays with TX_Power.SelectedIndex. A line with fewer
            // than three columns, or with a non-numeric index, throws here.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "/config/RX3701B/RX3701发射功率_BW408.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            TX_Power.Items.Clear();
            string readLine = null;
            int i = 0;
            while ((readLine = sr.ReadLine()) != null)
            {
                string[] data = readLine.Split('\t');
                TX_Power.Items.Add(data[0]);
                TX_PPA_Index[i] = int.Parse(data[1]);
                TX_LPF_Index[i++] = int.Parse(data[2]);
            }
            TX_Power.SelectedIndex = 15;//默认最大发射功率
            fs.Close();
            fs.Dispose();
        }
        private void TX_Power_Load_LB()
        {
            // Unlike the high-band loader, each line is added to TX_Power_LB as it is, and no
            // index arrays are filled.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "/config/RX3701B/RX3701发射功率_BW163.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            TX_Power_LB.Items.Clear();
            string readLine = null;
            while ((readLine = sr.ReadLine()) != null)
            {
                TX_Power_LB.Items.Add(readLine);
            }
            TX_Power_LB.SelectedIndex = 15;//默认最大发射功率
            fs.Close();
            fs.Dispose();
        }
        private void TX_Power_NC3Q2_Load_HB()
        {
            // Same scheme as TX_Power_Load_HB, but with five tab-separated columns. The first four
            // are the LPF, PPA, MIX and IBIAS indices for the NC3Q2 arrays, and the last is the
            // power value, shown with "dBm" appended. These arrays feed Reg11_Count when
            // ChipsVersion is not 0.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "/config/RX3701B/RX3701发射功率_BW408_NB3Q2.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            TX_Power_NC3Q2.Items.Clear();
            string readLine = null;
            int i = 0;
            while ((readLine = sr.ReadLine()) != null)
            {
                string[] data = readLine.Split('\t');
                TX_LPF_NC3Q2_Index[i] = int.Parse(data[0]);
                TX_PPA_NC3Q2_Index[i] = int.Parse(data[1]);
                TX_MIX_NC3Q2_Index[i] = int.Parse(data[2]);
                TX_IBIAS_NC3Q2_Index[i++] = int.Parse(data[3]);
                TX_Power_NC3Q2.Items.Add(data[4] + "dBm");
            }
            TX_Power_NC3Q2.SelectedIndex = 13;//默认最大发射功率
            fs.Close();
            fs.Dispose();
        }
        private void TX_Power_NC3Q2_Load_LB()
        {
            // Each line is shown with "dBm" appended, and no index arrays are filled.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "/config/RX3701B/RX3701发射功率_BW163_NB3Q2.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            TX_Power_LB_NC3Q2.Items.Clear();
            string readLine = null;
            while ((readLine = sr.ReadLine()) != null)
            {
                TX_Power_LB_NC3Q2.Items.Add(readLine + "dBm");
            }
            TX_Power_LB_NC3Q2.SelectedIndex = 13;//默认最大发射功率
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// 计算寄存器写入的数值
        /// </summary>
        private string RegCount(int[] code)
        {
            // Turns a bit array back into hex. Element code[4 * RegBytes - 1 - k] is weighted by
            // 2^k, so index 0 is the most significant bit. For example, with 24 bits, elements 0
            // and 1 set and the rest zero give 2^23 + 2^22 = 0xC00000, returned as "C00000". Each
            // element is multiplied rather than tested, so an element holding a multi-bit value
            // from NewRegCode adds value × 2^k. The sum is cast to int and formatted as uppercase
            // hex, padded to at least six digits.
            double coder = 0;
            for (int reg_sam = 0; reg_sam < 4 * RegBytes; reg_sam++)
            {
                coder = coder + Math.Pow(2, reg_sam) * code[4 * RegBytes - 1 - reg_sam];
            }
            int coderhex = (int)coder;
            string RegHex27SAM1 = coderhex.ToString("X6");
            return RegHex27SAM1;
        }
        /// <summary>
        /// 寄存器列表刷新
        /// </summary>
        private string RegsList_Search(string Path, int num)
        {
            // Reads the whole file with the same record layout as RegsList_Load but decodes only
            // record num. num must be below NumOfRegs, or GetString throws because the range falls
            // outside the buffer.
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] data = new byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(data, 0, data.Length);
            string name = Encoding.UTF8.GetString(data, num * (RegBytes + 1), RegBytes);
            fs.Close();
            fs.Dispose();
            return (name);
        }
        /// <summary>
        /// 配置修改
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Writes a field into the bit array in place and returns the same array. The width
            // elements for bits strat to strat + width - 1 are zeroed, then the whole value is
            // stored in the single element for bit strat. RegCount then adds value × 2^strat,
            // which equals setting the field's bits. For example, NewRegCode(4, 3, 5, code) clears
            // bits 4–6 and stores 5 at bit 4, adding 80 (0x50), the same as setting bits 4 and 6.
            // value must fit in width bits, or the excess carries into higher bits. A later call
            // whose range covers an element holding such a value clears all of it, so calls on
            // overlapping fields depend on order.
            for (int i = strat; i < (strat + width); i++)
                code[4 * RegBytes - 1 - i] = 0;
            code[4 * RegBytes - 1 - strat] = value;
            return code;
        }

        /// <summary>
        /// 自动刷新寄存器
        /// </summary> 
        private void Regs_Count()
        {
            // Order matters here. DefualtRegsChanged writes fixed fields first, and Reg14_Count
            // then starts from the text it left, so register 14 keeps bits 0–1 from the first pass
            // and gains bit 6. Each Reg*_Count compares against the text it found on entry, so the
            // forced defaults are not highlighted.
            DefualtRegsChanged();
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg6_Count();
            Reg7to10_Count(7);
            Reg7to10_Count(8);
            Reg7to10_Count(9);
            Reg7to10_Count(10);
            Reg11_Count();
            Reg12_Count();
            Reg13_Count();
            Reg14_Count();
            Reg17_Count();
            Reg18_Count();
            Regs19to26_Count(19);
            Regs19to26_Count(21);
            Regs19to26_Count(23);
            Regs19to26_Count(25);
            Reg27_28_Count();
            SamClock_Count();
            Reg32_Count();
            Reg33_Count();
            Reg35_Count();
            Reg36_Count();
            Regs_50_56_62_68_Count(50);
            Regs_50_56_62_68_Count(56);
            Regs_50_56_62_68_Count(62);
            Regs_50_56_62_68_Count(68);
            Regs_Obuf_Count(49);
            Regs_Obuf_Count(55);
            Regs_Obuf_Count(61);
            Regs_Obuf_Count(67);
            Reg72_Count();
            Reg84_Count();
            Reg85_Count();
            Reg86_Count();
            Reg90_Count();
            Regs_TCA_Count(48);
            Regs_TCA_Count(54);
            Regs_TCA_Count(60);
            Regs_TCA_Count(66);
            Regs_TX_loop_filter(false, 1);
        }

        /// <summary>
        /// Sets fixed values. Nine registers get whole hex words. The blocks below patch single
        /// fields in other registers through the HexToBin, NewRegCode, RegCount round trip, so the
        /// remaining bits keep their current values. Nothing here marks BackGround.
        /// </summary>
        private void DefualtRegsChanged()
        {
            RegsList[45].Text = "FC0000";
            RegsList[46].Text = "71FF94";
            RegsList[51].Text = "FC0000";
            RegsList[52].Text = "F1FF94";
            RegsList[57].Text = "FC0000";
            RegsList[58].Text = "71FF94";
            RegsList[63].Text = "FC0000";
            RegsList[64].Text = "F1FF94";
            RegsList[90].Text = "A28A28";

            {
                // Register 14: bits 0–1 are set to 3.
                int NumReg = 14;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(0, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 16: bits 18–19 are set to 3.
                int NumReg = 16;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(18, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Registers 54, 60, 66 and 48 share one pattern: bits 2–4 become 4 and bits 0–1
                // become 3, so the low five bits read 10011 (0x13). The two ranges do not overlap,
                // so their order does not matter.
                int NumReg = 54;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(2, 3, 4, code);
                code = NewRegCode(0, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                int NumReg = 60;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(2, 3, 4, code);
                code = NewRegCode(0, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                int NumReg = 66;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(2, 3, 4, code);
                code = NewRegCode(0, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                int NumReg = 48;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(2, 3, 4, code);
                code = NewRegCode(0, 2, 3, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 86: bits 16–19 are set to 15, all four ones.
                int NumReg = 86;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(16, 4, 15, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 43: bits 21–23 are set to 2.
                int NumReg = 43;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(21, 3, 2, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 69: bits 6–11 are set to 17, adding 17 × 64 = 1088.
                int NumReg = 69;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(6, 6,17,code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 70: bits 21–23 are set to 7, then bit 20 is cleared.
                int NumReg = 70;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(21, 3, 7, code);
                code = NewRegCode(20, 1, 0, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 72: bit 18 is cleared and bits 14–17 are set to 7.
                int NumReg = 72;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(18, 1, 0, code);
                code = NewRegCode(14, 4, 7, code);
                RegsList[NumReg].Text = RegCount(code);
            }

            {
                // Register 73: bit 17 is set.
                int NumReg = 73;
                int[] code = new int[4 * RegBytes];
                code = MainWindow.HexToBin(RegsList[NumReg].Text, 4 * RegBytes);
                code = NewRegCode(17, 1, 1, code);
                RegsList[NumReg].Text = RegCount(code);
            }
        }

        /// <summary>
        /// Register 1 holds switch and select bits. Bit 16 is always set. Switch[1] to Switch[4] go
        /// to bits 15 down to 12, Switch[5] to bit 10, TX_LO_Preset to bit 3, and TX_LO_Select's
        /// index to bits 4–6.
        /// </summary>
        private void Reg1_Count()
        {
            int NumReg = 1;
            int[] code = new int[4 * RegBytes];
            // The entry text is kept so the register is highlighted only if the recomputation
            // changes it.
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            code = NewRegCode(16, 1, 1, code);
            int TemValue;
            for (int check = 1; check <= 4; check++)
            {
                if (Switch[check].IsChecked == true)
                    TemValue = 1;
                else
                    TemValue = 0;
                code = NewRegCode(16 - check, 1, TemValue, code);
            }
            // This runs after the Switch[4] write, so a checked AuxDAC_SW forces bit 12 to 1;
            // unchecked, it leaves Switch[4]'s value in place.
            if (AuxDAC_SW.IsChecked == true)
                code = NewRegCode(12, 1, 1, code);
            // The sense is inverted: a checked Switch_TX_SPI clears bit 11.
            if (Switch_TX_SPI.IsChecked == true)
                code = NewRegCode(11, 1, 0, code);
            else
                code = NewRegCode(11, 1, 1, code);
            if (Switch[5].IsChecked == true)
                TemValue = 1;
            else
                TemValue = 0;
            code = NewRegCode(10, 1, TemValue, code);
            // Bit 9 is the inverse of TX_BW's index: index 0 writes 1 and index 1 writes 0.
            code = NewRegCode(9, 1, 1 - TX_BW.SelectedIndex, code);
            // SPI_Select index 0 gives bit 23 = 1 and bit 8 = 0; any other index gives the
            // reverse, so the two bits are always complementary.
            if (SPI_Select.SelectedIndex == 0)
                TemValue = 1;
            else
                TemValue = 0;
            code = NewRegCode(23, 1, TemValue, code);
            code = NewRegCode(8, 1, 1 - TemValue, code);
            if (TX_LO_Preset.IsChecked == true)
                code = NewRegCode(3, 1, 1, code);
            else
                code = NewRegCode(3, 1, 0, code);
            code = NewRegCode(4, 3, TX_LO_Select.SelectedIndex, code);
            RegsList[NumReg].Text = RegCount(code);
            // Marks the hidden BackGround box under register 1 when the recomputation changed its
            // text.
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg2_Count()
        {
            // Register 2: ADC_OM's index goes into bits 7–8, ADC_EDGE's into bit 6, and bit 4
            // comes from the sampling-clock table below.
            int NumReg = 2;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            code = NewRegCode(7, 2, ADC_OM.SelectedIndex, code);
            code = NewRegCode(6, 1, ADC_EDGE.SelectedIndex, code);
            int[] BIT = new int[5];
            bool agcTag = false;//指示Int用还是Frac用，检测到RX1/2/3/4有AGC开，都置true
            bool out1234Tag = false;//指示Int用还是Frac用，检测到RX1/2/3/4有输出，都置true
            // agcTag becomes true if any of channels 1–4 has AGC checked; out1234Tag becomes true
            // if any OutputMode index is 3 or more, the indices Reg4_Count treats as ADC output.
            for (int i = 1; i <= 4; i++)//RX1/2/3/4是否有AGC开
            {
                if (AGC[i].IsChecked == true)
                {
                    agcTag = true;
                    break;
                }
            }
            for (int i = 1; i <= 4; i++)//RX1/2/3/4是否有输出，只要有一个输出满足条件,out1234Tag的值置true
            {
                if (OutputMode[i].SelectedIndex >= 3)
                {
                    out1234Tag = true;
                    break;
                }
            }
            // The BIT table depends on SamClock_Switch, the two mode buttons and the two tags.
            // BIT[4] is 1 exactly when a tag is set and either the switch is off or mode 1 or mode
            // 2 is checked. With the switch on and neither mode checked, it is 0. Reg3_Count
            // rebuilds the same table and uses BIT[0] to BIT[3].
            if (SamClock_Switch.IsChecked == true)
            {
                if (SamClockMode1.IsChecked == true)
                {
                    if (agcTag || out1234Tag)
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 1;
                        BIT[3] = 0;
                        BIT[4] = 1;
                    }
                    else
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 1;
                        BIT[3] = 0;
                        BIT[4] = 0;
                    }
                }
                else if (SamClockMode2.IsChecked == true)
                {
                    if (agcTag || out1234Tag)
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 0;
                        BIT[3] = 1;
                        BIT[4] = 1;
                    }
                    else
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 0;
                        BIT[3] = 1;
                        BIT[4] = 0;
                    }
                }
                else
                {
                    BIT[0] = 1;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 0;
                    BIT[4] = 0;
                }
            }
            else
            {
                if (agcTag || out1234Tag)//IntDac系数为1的情况
                {
                    BIT[0] = 0;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 1;
                    BIT[4] = 1;
                }
                else//IntDac系数为0的情况
                {
                    BIT[0] = 0;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 0;
                    BIT[4] = 0;
                }
            }
            // Only BIT[4] is written here, into bit 4.
            code = NewRegCode(4, 1, BIT[4], code);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg3_Count()
        {
            // Register 3 recomputes the same BIT table as Reg2_Count from the same controls. It
            // then writes BIT[0] to BIT[3] into bits 23 down to 20, ADC_Driver's index into bits
            // 4–7 and SamClockDrive's index into bits 0–3.
            int NumReg = 3;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            int[] BIT = new int[5];
            bool agcTag = false;//指示Int用还是Frac用，检测到RX1/2/3/4有AGC开，都置true
            bool out1234Tag = false;//指示Int用还是Frac用，检测到RX1/2/3/4有输出，都置true
            for (int i = 1; i <= 4; i++)//RX1/2/3/4是否有AGC开
            {
                if (AGC[i].IsChecked == true)
                {
                    agcTag = true;
                    break;
                }
            }
            for (int i = 1; i <= 4; i++)//RX1/2/3/4是否有输出，只要有一个输出满足条件,out1234Tag的值置true
            {
                if (OutputMode[i].SelectedIndex >= 3)
                {
                    out1234Tag = true;
                    break;
                }
            }
            // Example: with the switch on, SamClockMode2 checked and any AGC on, BIT[0..3] =
            // 0,1,0,1, so bits 23–20 read 0101.
            if (SamClock_Switch.IsChecked == true)
            {
                if (SamClockMode1.IsChecked == true)
                {
                    if (agcTag || out1234Tag)
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 1;
                        BIT[3] = 0;
                        BIT[4] = 1;
                    }
                    else
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 1;
                        BIT[3] = 0;
                        BIT[4] = 0;
                    }
                }
                else if (SamClockMode2.IsChecked == true)
                {
                    if (agcTag || out1234Tag)
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 0;
                        BIT[3] = 1;
                        BIT[4] = 1;
                    }
                    else
                    {
                        BIT[0] = 0;
                        BIT[1] = 1;
                        BIT[2] = 0;
                        BIT[3] = 1;
                        BIT[4] = 0;
                    }
                }
                else
                {
                    BIT[0] = 1;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 0;
                    BIT[4] = 0;
                }
            }
            else
            {
                if (agcTag || out1234Tag)//IntDac系数为1的情况
                {
                    BIT[0] = 0;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 1;
                    BIT[4] = 1;
                }
                else//IntDac系数为0的情况
                {
                    BIT[0] = 0;
                    BIT[1] = 0;
                    BIT[2] = 0;
                    BIT[3] = 0;
                    BIT[4] = 0;
                }
            }
            // BIT[i] goes to bit 23 - i.
            for (int i = 0; i < 4; i++)
            {
                code = NewRegCode(23 - i, 1, BIT[i], code);
            }
            code = NewRegCode(4, 4, ADC_Driver.SelectedIndex, code);
            code = NewRegCode(0, 4, SamClockDrive.SelectedIndex, code);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg4_Count()
        {
            // Register 4 packs two 2-bit fields per receive channel. Channel i gets a mode field
            // at bits 28 - 6i to 29 - 6i and an ADC field at bits 26 - 6i to 27 - 6i, so channel 1
            // uses bits 20–23 and channel 4 uses bits 2–5.
            int NumReg = 4;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            int temp;
            int adcflag = 0;
            for (int i = 1; i <= 4; i++)
            {
                // The mode field is the index modulo 3 plus 1, so indices 0, 3 and 6 all give 1.
                // For example, OutputMode[2] = 7 writes 2 into bits 16–17 and, being 6 or more,
                // writes 3 into bits 14–15.
                temp = OutputMode[i].SelectedIndex % 3 + 1;
                code = NewRegCode(28 - 6 * i, 2, temp, code);
                if (OutputMode[i].SelectedIndex <= 2)//ADC NO signal
                {
                    temp = 0;
                }
                else if (OutputMode[i].SelectedIndex >= 6)//ADC all 1 signal
                {
                    temp = 3;
                    adcflag += 1;
                }
                else//AD samp signal
                {
                    temp = 1;
                    adcflag += 1;
                }
                code = NewRegCode(26 - 6 * i, 2, temp, code);
            }

            // adcflag counts channels whose index is 3 or more; the RX ADC canvas is shown if at
            // least one channel uses the ADC, and hidden otherwise.
            if (adcflag != 0)
            {
                RX_ADC_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                RX_ADC_Canvas.Visibility = Visibility.Hidden;
            }

            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg5_Count()
        {
            // Register 5 holds channels 1 and 2, each as three 4-bit fields. Channel 1 puts its
            // CenterFreq index, BW_Index and ISEL into bits 20–23, 16–19 and 12–15. Channel 2 uses
            // bits 8–11, 4–7 and 0–3. BW_Index and ISEL are read as stored values, not from a
            // control.
            int NumReg = 5;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            int temp;
            for (int i = 1, j = 1; i <= 2; i++, j++)
            {
                code = NewRegCode(32 - 12 * i, 4, CenterFreq[j].SelectedIndex, code);

                temp = BW_Index[j];
                code = NewRegCode(28 - 12 * i, 4, temp, code);

                temp = ISEL[j];
                code = NewRegCode(24 - 12 * i, 4, temp, code);
            }
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg6_Count()
        {
            // Same layout as register 5, but for channels 3 and 4: j starts at 3, so channel 3
            // fills bits 12–23 and channel 4 fills bits 0–11.
            int NumReg = 6;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            int temp;
            for (int i = 1, j = 3; i <= 2; i++, j++)
            {
                code = NewRegCode(32 - 12 * i, 4, CenterFreq[j].SelectedIndex, code);

                temp = BW_Index[j];
                code = NewRegCode(28 - 12 * i, 4, temp, code);

                temp = ISEL[j];
                code = NewRegCode(24 - 12 * i, 4, temp, code);
            }
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg7to10_Count(int SerialNum)
        {
            // Shared by registers 7 to 10, one per receive channel: num = SerialNum - 6 maps
            // register 7 to channel 1 and register 10 to channel 4. The fields are OBFGain in bits
            // 15–17, the AGC mode in bits 13–14, RFGain in bits 10–12, IFAGain in bits 7–9,
            // PGAGain in bits 0–6, and ADCGain in both bits 18–20 and 21–23.
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[SerialNum].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            int TemValue;
            int num = SerialNum - 6;
            TemValue = OBFGain[num].SelectedIndex;
            code = NewRegCode(15, 3, TemValue, code);
            // With AGC on, AGC_Mode index 0 writes 2, index 1 writes 3 and any other index writes
            // 1; with AGC off the field is 0.
            if (AGC[num].IsChecked == true)
            {
                if (AGC_Mode.SelectedIndex == 0)
                    TemValue = 2;
                else if (AGC_Mode.SelectedIndex == 1)
                    TemValue = 3;
                else
                    TemValue = 1;
            }
            else
            {
                TemValue = 0;
            }
            code = NewRegCode(13, 2, TemValue, code);
            TemValue = RFGain[num].SelectedIndex;
            code = NewRegCode(10, 3, TemValue, code);
            TemValue = IFAGain[num].SelectedIndex;
            code = NewRegCode(7, 3, TemValue, code);
            TemValue = PGAGain[num].SelectedIndex;
            code = NewRegCode(0, 7, TemValue, code);
            TemValue = ADCGain[num].SelectedIndex;
            // The same ADCGain index is written into two separate 3-bit fields.
            code = NewRegCode(18, 3, TemValue, code);
            code = NewRegCode(21, 3, TemValue, code);
            RegsList[SerialNum].Text = RegCount(code);
            if (Default != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        private void Reg11_Count()
        {
            // Register 11 takes the TX power setting from the tables the TX power loaders filled,
            // indexed by the selected power row. The tables must be loaded and a row selected,
            // because a SelectedIndex of -1 throws IndexOutOfRangeException.
            int NumReg = 11;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            // ChipsVersion 0 uses the first table and fixes bits 0–3 at 7. Any other version uses
            // the NC3Q2 table, whose MIX column fills bits 0–3. In both cases PPA goes to bits
            // 9–11 and LPF to bits 4–8.
            if(ChipsVersion.SelectedIndex == 0)
            {
                code = NewRegCode(9, 3, TX_PPA_Index[TX_Power.SelectedIndex], code);
                code = NewRegCode(4, 5, TX_LPF_Index[TX_Power.SelectedIndex], code);
                code = NewRegCode(0, 4, 7, code);
            }
            else
            {
                code = NewRegCode(9, 3, TX_PPA_NC3Q2_Index[TX_Power_NC3Q2.SelectedIndex], code);
                code = NewRegCode(4, 5, TX_LPF_NC3Q2_Index[TX_Power_NC3Q2.SelectedIndex], code);
                code = NewRegCode(0, 4, TX_MIX_NC3Q2_Index[TX_Power_NC3Q2.SelectedIndex], code);
            }

            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg12_Count()
        {
            // Register 12: DCDC_Vol's index goes into bits 18–20 and ZTCRes's index into bit 9.
            int NumReg = 12;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            code = NewRegCode(18, 3, DCDC_Vol.SelectedIndex, code);
            code = NewRegCode(9, 1, ZTCRes.SelectedIndex, code);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg13_Count()
        {
            // Register 13: bits 0–5 are 63 (all ones), except when AuxDAC_SW is checked and
            // Switch[4] is not, which gives 8.
            int NumReg = 13;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            if (AuxDAC_SW.IsChecked == true)
            {
                if (Switch[4].IsChecked == true)
                    code = NewRegCode(0, 6, 63, code);
                else
                    code = NewRegCode(0, 6, 8, code);
            }
            else
                code = NewRegCode(0, 6, 63, code);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg14_Count()
        {
            // Register 14: bit 6 follows AuxDAC_SW. Bits 0–1 set by DefualtRegsChanged are kept,
            // because this method starts from the current text.
            int NumReg = 14;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);            
            int BIT_Sig = 6;
            int BIT_Width = 1;
            code = NewRegCode(BIT_Sig, BIT_Width, bool2int(AuxDAC_SW.IsChecked == true), code);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }

        private void Reg16_Count()
        {
            // Re-encodes register 16 without changing any field, so the text changes, and
            // BackGround is marked, only if the round trip through HexToBin and RegCount produces
            // a different string.
            int NumReg = 16;
            int[] code = new int[4 * RegBytes];
            string Default = RegsList[NumReg].Text;
            code = MainWindow.HexToBin(Default, 4 * RegBytes);
            RegsList[NumReg].Text = RegCount(code);
            if (Default != RegsList[NumReg].Text)
            {
                BackGround[NumReg].Background = Brushes.GreenYellow;
            }
        }
    }
}
