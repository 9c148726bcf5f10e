/*
 * Loads receiver settings from an INI file into the window's controls and rebuilds the hex
 * register table (RegsList) from those controls. Each register handler parses the register's
 * current hex text into a most-significant-first digit array, overwrites its fields with
 * NewRegCode, and turns the array back into hex with RegCount. Regs_Count runs the handlers in a
 * fixed order, starting with DefualtRegsChanged, which patches fixed fields in registers 1, 12 and
 * 13 before anything else reads them. Any register whose text changes gets a GreenYellow
 * background in BackGround; LastStep later resets those backgrounds, and CompareText marks values
 * that differ from DefaultList.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Threading;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// RX3702C_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3702C_Function : Window
    {
        #region 加载配置文件
        /// <summary>
        /// Fills the controls from a chosen INI file, then raises Click on the Offset box and the
        /// checked sample-clock mode so their handlers recompute. The register texts are loaded
        /// last, so the saved values replace any register text those handlers produced.
        /// </summary>
        private void Load_INI(object sender, RoutedEventArgs e)
        {
            // The dialog filter allows only .ini files, and the path must exist. If the user
            // cancels, nothing is read or changed.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Ini文件|*.ini";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            if (openFileDialog.ShowDialog() == true)
            {
                String path = openFileDialog.FileName;
                MessageBox.Show(path);
                try
                {
                    // Channel controls are indexed 1 to 4, and each channel reads its own section,
                    // "接收通道CH1" to "接收通道CH4". A missing or non-numeric value makes int.Parse
                    // throw. The catch below then stops the load, and controls already set keep
                    // their new values.
                    for (int i = 1; i <= 4; i++)
                    {
                        //开关
                        Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "通道开关", path));
                        //本振
                        LO[i].Text = INI.ReadIni("接收通道CH" + i.ToString(), "通道本振", path);
                        //本振模式
                        LO_Mode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "本振模式", path));
                        //中频
                        CenterFreq[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "滤波器中频", path));
                        //带宽
                        BandWidth[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "滤波器带宽", path));
                        //通道输出
                        OutputMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "通道输出模式", path));
                        //滤波器模式
                        FilterMode[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "滤波器模式", path));
                        //agc开关
                        AGC[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "AGC开关", path));
                        //agc目标
                        Target[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "AGC目标值", path));
                        //lna增益
                        RFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "LNA增益", path));
                        //pga增益
                        PGAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "PGA增益", path));
                        //ifa增益
                        IFAGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "IFA增益", path));
                        //obf增益
                        OBFGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "OBF增益", path));
                        //adc增益
                        ADCGain[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "ADC增益", path));
                        //幅度校准
                        MixCal_Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "幅度校准使能", path));
                        //相位校准
                        PhaseCal_Switch[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "相位校准使能", path));
                        //幅度校准模式
                        MixCal[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "幅度校准模式", path));
                        //幅度校准I
                        MixCal_I_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "幅度校准I路", path));
                        //幅度校准Q
                        MixCal_Q_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "幅度校准Q路", path));
                        //相位校准I
                        PhaseCal_I_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "相位校准I路", path));
                        //相位校准Q
                        PhaseCal_Q_RX[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "相位校准Q路", path));
                        //滤波器微调许可
                        RCTUNE_Offset_Allow[i].IsChecked = str2bool(INI.ReadIni("接收通道CH" + i.ToString(), "滤波器微调许可", path));
                        //滤波器微调
                        RCTUNE_Offset[i].SelectedIndex = int.Parse(INI.ReadIni("接收通道CH" + i.ToString(), "滤波器微调", path));
                    }
                    //采样钟开关
                    SamClock_Switch.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟开关", path));
                    //采样钟输出模式1
                    SamClockMode1.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式1", path));
                    //采样钟输出模式2
                    SamClockMode2.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式2", path));
                    //采样钟输出模式3
                    SamClockMode3.IsChecked = str2bool(INI.ReadIni("采样钟", "采样钟输出模式3", path));
                    //采样钟频率
                    SamClock.Text = INI.ReadIni("采样钟", "采样钟频率", path);
                    //采样钟手动模式
                    SamClockAuto.IsChecked = str2bool(INI.ReadIni("采样钟", "手动控制使能", path));
                    //采样钟驱动能力
                    SamClockDrive.SelectedIndex = int.Parse(INI.ReadIni("采样钟", "采样钟驱动能力", path));
                    //参考时钟
                    Crystal_Sam0.SelectedIndex = int.Parse(INI.ReadIni("公共项", "参考时钟", path));
                    //参考钟预分频
                    Crystal_Div_0.IsChecked = str2bool(INI.ReadIni("公共项", "参考钟预分频", path));
                    //PLL分频比分母调节使能
                    Offset.IsChecked = str2bool(INI.ReadIni("公共项", "PLL分频比分母调节使能", path));
                    //AGC模式
                    AGC_Mode.SelectedIndex = int.Parse(INI.ReadIni("公共项", "AGC模式", path));
                    //ADC驱动能力
                    ADC_Driver.SelectedIndex = int.Parse(INI.ReadIni("公共项", "驱动能力", path));
                    //ADC码型
                    ADC_OM.SelectedIndex = int.Parse(INI.ReadIni("公共项", "码型选择", path));
                    //ADC时钟沿
                    ADC_EDGE.SelectedIndex = int.Parse(INI.ReadIni("公共项", "时钟沿", path));
                    //SPI模式
                    SPI_Select.SelectedIndex = int.Parse(INI.ReadIni("公共项", "SPI模式", path));
                    //RX1本振共享RX3
                    LOSHARE1.IsChecked = str2bool(INI.ReadIni("公共项", "RX1本振共享给RX3", path));
                    //RX4本振共享RX2
                    LOSHARE2.IsChecked = str2bool(INI.ReadIni("公共项", "RX4本振共享给RX2", path));
                    //RCTUNE计算
                    RoutedEventArgs me = new RoutedEventArgs(Button.ClickEvent);
                    // The same ClickEvent args object is reused for every raise. Raising Offset
                    // first runs the RCTUNE calculation before the sample-clock handler.
                    Offset.RaiseEvent(me);
                    //采样钟计算
                    if (SamClockMode1.IsChecked == true)
                    {
                        // Only one sample-clock mode handler is raised: mode 1 if it is checked,
                        // otherwise mode 2, otherwise mode 3, even when mode 3 is unchecked.
                        SamClockMode1.RaiseEvent(me);
                    }
                    else if (SamClockMode2.IsChecked == true)
                    {
                        SamClockMode2.RaiseEvent(me);
                    }
                    else
                    {
                        SamClockMode3.RaiseEvent(me);
                    }
                    //寄存器表
                    for (int i = 0; i < NumOfRegs; i++)
                    {
                        // The register table is stored as keys Reg0 through Reg(NumOfRegs-1) in
                        // the RegsList section and copied as raw text, with no parsing.
                        RegsList[i].Text = INI.ReadIni("RegsList", "Reg" + i.ToString(), path);
                    }
                }
                catch
                {
                    // Every exception in the block lands here, including a parse failure part way
                    // through. One message is shown, and the load is left partly applied.
                    MessageBox.Show("配置文件错误!\n或\n配置文件版本与当前版本不符!");
                }
            }
        }
        #endregion

        #region 子程序
        /// <summary>
        /// Turns a checkbox state into the 0 or 1 bit value that NewRegCode stores.
        /// </summary>
        private int bool2int(bool Bool)
        {
            if(Bool==true)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the exact string "1" gives true. "0", "true", an empty string or null all give
        /// false.
        /// </summary>
        private bool str2bool(string str)
        {
            if(str=="1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Turns a digit array back into hex text. Index 0 is the most significant position:
        /// element code[4*RegBytes-1-i] is weighted by 2^i. Because the weight multiplies the whole
        /// element, a multi-bit value stored in one slot by NewRegCode adds value shifted left by
        /// that slot's bit position.
        /// </summary>
        private string RegCount(int[] code)
        {
            double num = 0.0;
            // The sum is done in double and then cast to int. The "X6" format pads the result to
            // at least six uppercase hex digits.
            for (int i = 0; i < 4 * RegBytes; i++)
            {
                num += Math.Pow(2, i) * code[4 * RegBytes - 1 - i];
            }
            int temp = (int)num;
            return temp.ToString("X6");
        }

        /// <summary>
        /// Reads one register's text from a file laid out as fixed records of RegBytes characters
        /// plus one separator byte per register. The first NumOfRegs records are loaded into one
        /// buffer, and the slice for register num is decoded.
        /// </summary>
        private string RegsList_Search(string Path, int num)
        {
            FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Read);
            // The buffer holds exactly NumOfRegs records of RegBytes+1 bytes each.
            Byte[] buffer = new Byte[NumOfRegs * (RegBytes + 1)];
            fs.Read(buffer, 0, buffer.Length);
            // Record num starts at num*(RegBytes+1). For example, with RegBytes of 6, register 3
            // starts at byte 21 and takes 6 bytes.
            string temp = System.Text.Encoding.UTF8.GetString(buffer, num * (RegBytes + 1), RegBytes);//找到读出数据在文本中的地址，并转换为字符串
            fs.Close();
            fs.Dispose();
            return temp;
        }

        /// <summary>
        /// 2020/6/21 获得新的寄存器表控制字
        /// </summary>
        private int[] NewRegCode(int strat, int width, int value, int[] code)
        {
            // Clears the field's slots, bit strat up to strat+width-1, counted from the least
            // significant end. Then the whole value goes into the single slot of bit strat.
            // Through RegCount's weighting, NewRegCode(11, 2, 2, code) clears bits 11 and 12 and
            // adds 2*2^11 = 0x1000. That matches setting bit 12.
            for (int i = strat; i < strat + width; i++)
            {
                code[4 * RegBytes - 1 - i] = 0;
            }
            // The caller's array is changed in place and also returned. Callers reassign code only
            // for readability.
            code[4 * RegBytes - 1 - strat] = value;

            return code;
        }

        /// <summary>
        /// 2020/6/21 限制输入函数
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            // Cancels any typed text containing a character other than a digit or '.'. Repeated
            // dots are still let through, because each character is checked on its own.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// The channel numbers passed in are ignored; every call simply redoes the whole default
        /// comparison.
        /// </summary>
        private void TipColor_Reset(params int[] SerialNum)
        {
            CompareText();
        }

        /// <summary>
        /// Clears the change highlight on every BackGround box. Then, for the given register
        /// numbers only, it copies the current RegsList text into BackGround.
        /// </summary>
        private void LastStep(params int[] SerialNum)
        {
            for (int i = 0; i < NumOfRegs; i++)
            {
                BackGround[i].Background = Brushes.White;
            }
            // SerialNum entries are register indexes into BackGround and RegsList, so each must be
            // below NumOfRegs.
            for (int i = 0; i < SerialNum.Length; i++)
            {
                BackGround[SerialNum[i]].Text = RegsList[SerialNum[i]].Text;
            }
        }

        /// <summary>
        /// 2020/6/3 比较当前值与默认值
        /// </summary>
        private void CompareText()
        {
            // A register whose text differs from DefaultList in any way, including letter case or
            // padding, is painted DodgerBlue. Matching registers are painted white.
            for (int i = 0; i < NumOfRegs; i++)
            {
                if (RegsList[i].Text != DefaultList[i].Text)
                {
                    RegsList[i].Background = Brushes.DodgerBlue;
                }
                else
                {
                    RegsList[i].Background = Brushes.White;
                }
            }

            // This must run after the loop, so the read-only gray overrides blue or white on those
            // registers even when they differ from the default.
            ReadOnly_Mark();
        }

        /// <summary>
        /// 2020/6/2 修改只读值背景色为银灰色
        /// </summary>
        private void ReadOnly_Mark()
        {
            // These nine register indexes are always shown gray, whatever their value.
            int[] temp = new int[] { 0, 28, 29, 30, 70, 71, 72, 73, 74 };
            for (int i = 0; i < temp.Length; i++)
            {
                RegsList[temp[i]].Background = Brushes.LightGray;
            }
        }

        /// <summary>
        /// Recomputes every register the controls drive. DefualtRegsChanged runs first, so
        /// registers 1, 12 and 13 already hold their fixed fields before Reg1_Count, Reg12_Count
        /// and Reg13_Count read and extend them.
        /// </summary>
        private void Regs_Count()
        {
            DefualtRegsChanged();
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            Reg4_Count();
            Reg5_Count();
            Reg6to9_Count(6);
            Reg6to9_Count(7);
            Reg6to9_Count(8);
            Reg6to9_Count(9);
            Reg11_Count();
            Reg12_Count();
            Reg13_Count();
            // Each call writes two registers, SerialNum and SerialNum+1. So odd start values 15,
            // 17, 19 and 21 cover registers 15 through 22, for channels 1 through 4.
            Regs15to22_Count(15);
            Regs15to22_Count(17);
            Regs15to22_Count(19);
            Regs15to22_Count(21);
            SamClock_Count();
            Reg25_Count();
            Reg27_Count();
            // These grouped calls use a step of 6 between register numbers, one for each channel
            // block. The pair groups at the end use a step of 2.
            Regs_TCA_Count(38);
            Regs_TCA_Count(44);
            Regs_TCA_Count(50);
            Regs_TCA_Count(56);
            Regs_Obuf_Count(39);
            Regs_Obuf_Count(45);
            Regs_Obuf_Count(51);
            Regs_Obuf_Count(57);
            Regs_40_46_52_58_Count(40);
            Regs_40_46_52_58_Count(46);
            Regs_40_46_52_58_Count(52);
            Regs_40_46_52_58_Count(58);
            Reg63_Count();
            Reg64_Count();
            Reg65_Count();
            Reg69_Count();
            Reg75step2_Count(75);
            Reg75step2_Count(77);
            Reg75step2_Count(79);
            Reg75step2_Count(81);
            Reg76step2_Count(76);
            Reg76step2_Count(78);
            Reg76step2_Count(80);
            Reg76step2_Count(82);
        }

        /// <summary>
        /// 2020/6/23 根据现有寄存器配置，重新设定几个专属后缀的寄存器
        /// </summary>
        private void DefualtRegsChanged()
        {
            // Sets fields with constant values in registers 1, 12 and 13, working straight on
            // RegsList. It does not mark changes in BackGround.
            int temp = 1;
            int[] code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[temp].Text, 4 * RegBytes);
            //修改ISEL
            code = NewRegCode(11, 2, 2, code);
            //修改`BBA_BW_CFG
            code = NewRegCode(5, 2, 2, code);
            RegsList[temp].Text = RegCount(code);

            temp = 11;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[temp].Text, 4 * RegBytes);
            // Register 11 is parsed and rewritten with no field changed, which only reformats its
            // text into RegCount's uppercase six-digit form.
            RegsList[temp].Text = RegCount(code);

            temp = 12;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[temp].Text, 4 * RegBytes);
            //修改ISEL
            code = NewRegCode(18, 2, 2, code);
            //修改`BBA_BW_CFG
            code = NewRegCode(7, 2, 2, code);
            RegsList[temp].Text = RegCount(code);

            temp = 13;
            code = new int[4 * RegBytes];
            code = MainWindow.HexToBin(RegsList[temp].Text, 4 * RegBytes);
            //修改ISEL
            code = NewRegCode(22, 2, 0, code);
            //修改`BBA_BW_CFG
            code = NewRegCode(18, 2, 2, code);
            code = NewRegCode(7, 2, 2, code);
            // Register 13 gets four fixed fields: value 0 at bits 22-23, 2 at bits 18-19, 2 at
            // bits 7-8 and 0 at bits 0-1.
            code = NewRegCode(0, 2, 0, code);
            RegsList[temp].Text = RegCount(code);
        }

        /// <summary>
        /// Builds register 1 from the channel switches, the SPI mode, the LO-share boxes and
        /// DVDD_IO_SEL. It keeps every other bit of the current text.
        /// </summary>
        private void Reg1_Count()
        {
            int temp = 1;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            //寄存器内容为固定值
            code = NewRegCode(21, 1, 1, code);
            //RXi_EN
            int NewText;
            // Channel i's enable goes to bit 21-i, so channels 1 to 4 use bits 20, 19, 18 and 17.
            // The fixed 1 stays at bit 21.
            for (int i = 1; i <= 4; i++)
            {
                if (Switch[i].IsChecked == true)
                {
                    NewText = 1;
                }
                else
                {
                    NewText = 0;
                }
                code = NewRegCode(21 - i, 1, NewText, code);
            }
            //SIF16_32_SEL
            if (SPI_Select.SelectedIndex == 0)
            {
                // SPI_Select index 0 sets bit 23. SIF_MASK at bit 15 always takes the opposite
                // value, so exactly one of the two is set.
                NewText = 1;
            }
            else
            {
                NewText = 0;
            }
            code = NewRegCode(23, 1, NewText, code);
            //SIF_MASK 
            code = NewRegCode(15, 1, 1 - NewText, code);

            //LOSHARE_EN_RX1
            code = NewRegCode(14, 1, bool2int(LOSHARE1.IsChecked == true), code);

            //LOSHARE_EN_RX4
            code = NewRegCode(13, 1, bool2int(LOSHARE2.IsChecked == true), code);

            //DVDD_IO_SEL
            code = NewRegCode(0, 1, DVDD_IO_SEL.SelectedIndex, code);

            // The text is compared with its value before this call. An unchanged register keeps
            // whatever highlight it already had, and nothing here clears GreenYellow.
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Builds register 2's five sample-clock control bits, plus the clock drive and ADC output
        /// fields.
        /// </summary>
        private void Reg2_Count()
        {
            int temp = 2;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            int[] SampCode = new int[5];
            bool AGC_SW = false;
            bool OutputType = false;
            // AGC_SW becomes true if any channel has AGC checked. The break stops at the first one
            // found.
            for (int i = 1; i <= 4; i++)
            {
                if (AGC[i].IsChecked == true)
                {
                    AGC_SW = true;
                    break;
                }
            }
            // OutputType becomes true if any channel's output mode index is 3 or higher.
            // Reg3_Count maps those same indexes to a nonzero sample width.
            for (int i = 1; i <= 4; i++)
            {
                if (OutputMode[i].SelectedIndex >= 3)
                {
                    OutputType = true;
                    break;
                }
            }
            // When the clock is on, modes 1 and 2 differ only in SAMP_2_MODE and CLK_SAMP. In
            // both, SAMP_BBF follows AGC_SW or OutputType. Mode 3 ignores AGC and output type and
            // sets only 4_SEL. When the clock is off, CLK_SAMP and SAMP_BBF are both 1 if AGC or a
            // sampled output is in use.
            if (SamClock_Switch.IsChecked == true)
            {
                if (SamClockMode1.IsChecked == true)
                {
                    if (AGC_SW | OutputType)
                    {
                        SampCode[0] = 0;//4_SEL
                        SampCode[1] = 1;//SAMP_4_MODE
                        SampCode[2] = 1;//SAMP_2_MODE
                        SampCode[3] = 0;//CLK_SAMP 
                        SampCode[4] = 1;//SAMP_BBF
                    }
                    else
                    {
                        SampCode[0] = 0;//4_SEL
                        SampCode[1] = 1;//SAMP_4_MODE
                        SampCode[2] = 1;//SAMP_2_MODE
                        SampCode[3] = 0;//CLK_SAMP 
                        SampCode[4] = 0;//SAMP_BBF
                    }
                }
                else if (SamClockMode2.IsChecked == true)
                {
                    if (AGC_SW | OutputType)
                    {
                        SampCode[0] = 0;//4_SEL
                        SampCode[1] = 1;//SAMP_4_MODE
                        SampCode[2] = 0;//SAMP_2_MODE
                        SampCode[3] = 1;//CLK_SAMP 
                        SampCode[4] = 1;//SAMP_BBF
                    }
                    else
                    {
                        SampCode[0] = 0;//4_SEL
                        SampCode[1] = 1;//SAMP_4_MODE
                        SampCode[2] = 0;//SAMP_2_MODE
                        SampCode[3] = 1;//CLK_SAMP 
                        SampCode[4] = 0;//SAMP_BBF
                    }

                }
                else
                {
                    SampCode[0] = 1;//4_SEL 
                    SampCode[1] = 0;//SAMP_4_MODE
                    SampCode[2] = 0;//SAMP_2_MODE
                    SampCode[3] = 0;//CLK_SAMP 
                    SampCode[4] = 0;//SAMP_BBF
                }
            }
            else
            {
                //SAMP_EN                                         
                if (AGC_SW | OutputType)
                {
                    SampCode[0] = 0;//4_SEL
                    SampCode[1] = 0;//SAMP_4_MODE
                    SampCode[2] = 0;//SAMP_2_MODE
                    SampCode[3] = 1;//CLK_SAMP 
                    SampCode[4] = 1;//SAMP_BBF
                }
                else
                {
                    SampCode[0] = 0;//4_SEL
                    SampCode[1] = 0;//SAMP_4_MODE
                    SampCode[2] = 0;//SAMP_2_MODE
                    SampCode[3] = 0;//CLK_SAMP 
                    SampCode[4] = 0;//SAMP_BBF
                }
            }
            // SampCode[0] to SampCode[4] land on bits 23 down to 19. For example, mode 1 with AGC
            // on gives bits 23-19 = 0,1,1,0,1.
            for (int i = 0; i < 5; i++)
            {
                code = NewRegCode(23 - i, 1, SampCode[i], code);
            }

            //CLK_SAMP_DRV
            code = NewRegCode(7, 4, SamClockDrive.SelectedIndex, code);
            //ADC_OM
            code = NewRegCode(5, 2, ADC_OM.SelectedIndex, code);
            //ADC_EDGE
            code = NewRegCode(4, 1, ADC_EDGE.SelectedIndex, code);
            //ADC_DRV_CTRL
            code = NewRegCode(0, 4, ADC_Driver.SelectedIndex, code);
            // Field layout: drive strength at bits 7-10, ADC_OM at bits 5-6, ADC_EDGE at bit 4 and
            // ADC_DRV_CTRL at bits 0-3. Each takes the control's selected index as the field
            // value.
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Builds register 3 from the reference-clock selection and each channel's output mode. It
        /// also enables the ADC panel when any channel produces sampled output.
        /// </summary>
        private void Reg3_Count()
        {
            int temp = 3;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            int NewText = 0;

            // The Crystal[0] selection is mapped through the Crystal_RegValSEL table into the
            // 3-bit field at bits 21-23.
            NewText = Crystal_RegValSEL[Crystal[0].SelectedIndex];
            code = NewRegCode(21, 3, NewText, code);

            int sample_width_sel = 0;
            //OUT_MODE1-4;OUT_MODE1-4/SAMPLE_WIDTH_SEL1-2  
            for (int i = 1; i <= 4; i++)
            {
                // The output mode index cycles through three modes: index%3+1 gives 1, 2 or 3. It
                // is stored at bits (22-4i) and (23-4i), which are bits 18-19 for channel 1 and
                // bits 6-7 for channel 4.
                NewText = OutputMode[i].SelectedIndex % 3 + 1;//OUT_MODE1~4
                code = NewRegCode(22 - i * 4, 2, NewText, code);
                // The sample width goes in the two bits just below the mode, at bit 20-4i. Indexes
                // 0-2 give 0, 3-5 give 1, and 6 and above give 2. For example, index 7 gives mode
                // 7%3+1 = 2 and width 2.
                if (OutputMode[i].SelectedIndex <= 2)
                {
                    NewText = 0;
                }
                else if (OutputMode[i].SelectedIndex >= 6 && OutputMode[i].SelectedIndex <= 7)
                {
                    NewText = 2;
                    sample_width_sel++;
                }
                else if (OutputMode[i].SelectedIndex >= 8)
                {
                    NewText = 2;
                    sample_width_sel++;
                }
                else
                {
                    NewText = 1;
                    sample_width_sel++;
                }
                code = NewRegCode(20 - i * 4, 2, NewText, code);
            }
            // sample_width_sel counts channels with a nonzero width. If any channel has one, the
            // RX_ADC_Canvas controls are enabled.
            if (sample_width_sel != 0)
            {
                RX_ADC_Canvas.IsEnabled = true;
            }
            else
            {
                RX_ADC_Canvas.IsEnabled = false;
            }

            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Packs the filter settings of channels 1 and 2 into register 4. CORE_CF takes the
        /// CenterFreq index, and CORE_BW and CORE_I_SEL take values from the BW_Index and ISEL
        /// arrays.
        /// </summary>
        private void Reg4_Count()
        {
            int temp = 4;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);

            int NewText;
            // OUT_MODE6-7 CF34-12
            for (int i = 1, j = 1; i <= 2; i++)
            {
                //CORE_CF
                code = NewRegCode(31 - 11 * i, 4, CenterFreq[j].SelectedIndex, code);
                // CORE_BW
                NewText = BW_Index[j];
                // With i=1, for channel 1, CF is at bits 20-23, BW at bits 17-19 and I_SEL at bits
                // 13-16. With i=2, for channel 2, the same fields shift down by 11 to bits 9-12,
                // 6-8 and 2-5.
                code = NewRegCode(28 - 11 * i, 3, NewText, code);
                // CORE_I_SEL
                NewText = ISEL[j];
                code = NewRegCode(24 - 11 * i, 4, NewText, code);
                j++;
            }
            // A BW_Index or ISEL value wider than its field is not masked, and adds into the
            // higher bits through RegCount's weighting.
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Register 5 uses exactly register 4's layout, with j starting at 3, so it holds channels
        /// 3 and 4.
        /// </summary>
        private void Reg5_Count()
        {
            int temp = 5;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);

            int NewText;
            // OUT_MODE6-7 CF34-12
            for (int i = 1, j = 3; i <= 2; i++)
            {
                //CORE_CF
                code = NewRegCode(31 - 11 * i, 4, CenterFreq[j].SelectedIndex, code);
                // CORE_BW
                NewText = BW_Index[j];
                code = NewRegCode(28 - 11 * i, 3, NewText, code);
                // CORE_I_SEL
                NewText = ISEL[j];
                code = NewRegCode(24 - 11 * i, 4, NewText, code);
                j++;
            }
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Builds one per-channel gain register: register 6 holds channel 1, up to register 9 for
        /// channel 4. The gains are the selected indexes of the gain combo boxes.
        /// </summary>
        private void Reg6to9_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[SerialNum].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);

            int NewText;
            // For example, SerialNum 8 gives num 3, so channel 3's controls are read.
            int num = SerialNum - 5;

            //OBF_GAIN
            NewText = OBFGain[num].SelectedIndex;
            // OBF gain goes to bits 15-17.
            code = NewRegCode(15, 3, NewText, code);
            //AGC
            if (AGC[num].IsChecked == true)
            {
                // The AGC field at bits 13-14 is 0 when the channel's AGC is off. When it is on,
                // AGC_Mode index 0 gives 2, index 1 gives 3, and any other index gives 1.
                if (AGC_Mode.SelectedIndex == 0)
                {
                    NewText = 2;//Ping-Pong模式，高性能
                }
                else if (AGC_Mode.SelectedIndex == 1)
                {
                    NewText = 3;//Ping-Pong模式，低功耗
                }
                else
                {
                    NewText = 1;// 非Ping-Pong模式，自动
                }
            }
            else
            {
                NewText = 0;// 非Ping-Pong模式，手动
            }
            code = NewRegCode(13, 2, NewText, code);
            //`PD_LNAii_GC
            NewText = RFGain[num].SelectedIndex;
            code = NewRegCode(10, 3, NewText, code);
            //`PD_IFAii_GC
            NewText = IFAGain[num].SelectedIndex;
            code = NewRegCode(7, 3, NewText, code);
            //`PD_PGAii_GC
            NewText = PGAGain[num].SelectedIndex;
            // The PGA gain gets a 7-bit field at bits 0-6. LNA uses bits 10-12 and IFA bits 7-9.
            code = NewRegCode(0, 7, NewText, code);
            //`ADCii_GC
            NewText = ADCGain[num].SelectedIndex;
            // The same ADC gain index is written twice, to bits 18-20 and to bits 21-23.
            code = NewRegCode(18, 3, NewText, code);
            code = NewRegCode(21, 3, NewText, code);
            RegsList[SerialNum].Text = RegCount(code);
            if (PreviousText != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Sets bits 16-17 of register 11 to 0 when sample-clock mode 2 is chosen or the clock is
        /// off, and to 3 otherwise.
        /// </summary>
        private void Reg11_Count()
        {
            int temp = 11;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            if (SamClockMode2.IsChecked == true || SamClock_Switch.IsChecked == false)
            {
                code = NewRegCode(16, 2, 0, code);
            }
            else
            {
                code = NewRegCode(16, 2, 3, code);
            }
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Picks the output-buffer mode for channels 1 and 2: channel 1 at bits 15-17 and channel 2
        /// at bits 4-6.
        /// </summary>
        private void Reg12_Count()
        {
            int temp = 12;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            // CenterFreq index 0 looks the bandwidth up in BandWidth_Value_LPF; any other index
            // uses BandWidth_Value_BPF. Both use the channel's BW_Index entry.
            if (CenterFreq1.SelectedIndex == 0)
            {
                // The mode is 7 only when the bandwidth value is at least 10 and FilterMode is not
                // index 2; every other case gives 2. For example, a bandwidth of 12 with
                // FilterMode index 0 gives 7, and a bandwidth of 8 gives 2 whatever the filter
                // mode.
                if (BandWidth_Value_LPF[BW_Index[1]] >= 10)
                {
                    if (FilterMode[1].SelectedIndex == 2)
                    {
                        code = NewRegCode(15, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(15, 3, 7, code);//OBF_MODE为高线性
                    }
                }

                else
                {
                    code = NewRegCode(15, 3, 2, code);
                }
            }
            else
            {
                //带通滤波器的输出级工作在高线性模式（conf_pd_obf_mode[2:0]=3'b111）
                if (BandWidth_Value_BPF[BW_Index[1]] >= 10)
                {
                    if (FilterMode[1].SelectedIndex == 2)
                    {
                        code = NewRegCode(15, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(15, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(15, 3, 2, code);
                }
            }

            if (CenterFreq2.SelectedIndex == 0)
            {
                if (BandWidth_Value_LPF[BW_Index[2]] >= 10)
                {
                    if (FilterMode[2].SelectedIndex == 2)
                    {
                        code = NewRegCode(4, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(4, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(4, 3, 2, code);
                }
            }
            else
            {
                if (BandWidth_Value_BPF[BW_Index[2]] >= 10)
                {
                    if (FilterMode[2].SelectedIndex == 2)
                    {
                        code = NewRegCode(4, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(4, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(4, 3, 2, code);
                }
            }
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Register 13 repeats Reg12_Count's buffer-mode choice for channels 3 and 4. It also sets
        /// bits 22-23.
        /// </summary>
        private void Reg13_Count()
        {
            int temp = 13;
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[temp].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            // Bits 22-23 are 2 when sample-clock mode 2 is chosen or the clock is off, and 0
            // otherwise. This is the same condition Reg11_Count uses.
            if (SamClockMode2.IsChecked == true || SamClock_Switch.IsChecked == false)
            {
                code = NewRegCode(22, 2, 2, code);
            }
            else
            {
                code = NewRegCode(22, 2, 0, code);
            }
            if (CenterFreq3.SelectedIndex == 0)
            {
                if (BandWidth_Value_LPF[BW_Index[3]] >= 10)
                {
                    if (FilterMode[3].SelectedIndex == 2)
                    {
                        code = NewRegCode(15, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(15, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(15, 3, 2, code);
                }
            }
            else
            {
                //带通滤波器的输出级工作在高线性模式（conf_pd_obf_mode[2:0]=3'b111）
                if (BandWidth_Value_BPF[BW_Index[3]] >= 10)
                {
                    if (FilterMode[3].SelectedIndex == 2)
                    {
                        code = NewRegCode(15, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(15, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(15, 3, 2, code);
                }
            }

            if (CenterFreq4.SelectedIndex == 0)
            {
                if (BandWidth_Value_LPF[BW_Index[4]] >= 10)
                {
                    if (FilterMode[4].SelectedIndex == 2)
                    {
                        code = NewRegCode(4, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(4, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(4, 3, 2, code);
                }
            }
            else
            {
                if (BandWidth_Value_BPF[BW_Index[4]] >= 10)
                {
                    if (FilterMode[4].SelectedIndex == 2)
                    {
                        code = NewRegCode(4, 3, 2, code);//OBF_MODE为高速
                    }
                    else
                    {
                        code = NewRegCode(4, 3, 7, code);//OBF_MODE为高线性
                    }
                }
                else
                {
                    code = NewRegCode(4, 3, 2, code);
                }
            }
            RegsList[temp].Text = RegCount(code);
            if (PreviousText != RegsList[temp].Text)
            {
                BackGround[temp].Background = Brushes.GreenYellow;
            }
        }

        /// <summary>
        /// Computes the PLL divide ratio for one channel's LO and writes it across two registers.
        /// The integer part and the multiplier go in SerialNum; the fraction and the integer-mode
        /// flag go in SerialNum+1. Then it updates that channel's loop-filter register. The results
        /// are also stored in the shared per-channel arrays FDR, FDR_int and constant_val.
        /// </summary>
        private void Regs15to22_Count(int SerialNum)
        {
            int[] code = new int[4 * RegBytes];
            string PreviousText = RegsList[SerialNum].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            // Odd SerialNum 15, 17, 19 and 21 map to channels 1, 2, 3 and 4.
            int num = (SerialNum - 13) / 2;
            // An empty LO box leaves both registers, the loop filter and the stored ratio arrays
            // untouched. Non-numeric text makes double.Parse throw.
            if (LO[num].Text == "") return;
            int NewText;
            // These are the multipliers tried, in order. constant_val is reset to 1 before the
            // search.
            int[] temp = new int[4] { 1, 2, 4, 5 };

            constant_val[num] = 1;
            if (Crystal_Div[num].IsChecked == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    // The ratio is LO times 2 times the multiplier, divided by the selected
                    // reference value. The first multiplier that gives a whole number is kept; if
                    // none does, it stays 1. For example, LO 1210 with reference 40 gives 60.5 for
                    // multiplier 1 and 121 for multiplier 2, so 2 is chosen.
                    FDR[num] = (double.Parse(LO[num].Text) * 2 * temp[i]) / Crystal_Value[Crystal[num].SelectedIndex];
                    if (FDR[num] == (int)FDR[num])
                    {
                        constant_val[num] = temp[i];
                        break;
                    }
                    else
                    {
                        constant_val[num] = 1;
                    }
                }
            }
            else
            {
                constant_val[num] = 1;
            }

            // The ratio is recomputed with the chosen multiplier, because the search loop leaves
            // FDR set by its last attempt.
            FDR[num] = (double.Parse(LO[num].Text) * 2 * constant_val[num]) / Crystal_Value[Crystal[num].SelectedIndex];
            // The tiny 1e-13 added before truncation keeps a ratio that floating point puts just
            // below a whole number from dropping one integer step.
            FDR_int[num] = (int)(FDR[num] + 1e-13);
            // DenominatorOffset is a shared field. It is refreshed on each call, so the last
            // channel computed leaves its value there.
            if (Offset.IsChecked == true)
            {
                DenominatorOffset = DenominatorOffset_Count();
            }
            else
            {
                DenominatorOffset = 0;
            }

            // The fraction is scaled to a denominator of 2^22 - 3 - DenominatorOffset and rounded
            // to nearest. For example, 60.5 with offset 0 gives 0.5*4194301 + 0.5, which truncates
            // to 2097151.
            int FDR_frac = (int)((FDR[num] - FDR_int[num]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

            // Multipliers 1, 2 and 4 map to codes 0, 1 and 2. Multiplier 5, the only other value
            // the search can produce, falls into the default and gives 3.
            switch (constant_val[num])
            {
                case 1:
                    NewText = 0;
                    break;
                case 2:
                    NewText = 1;
                    break;
                case 4:
                    NewText = 2;
                    break;
                default:
                    NewText = 3;
                    break;
            }
            //RFSYN_CONSTANT
            code = NewRegCode(22, 2, NewText, code);
            //RFSYN_N_INT
            NewText = FDR_int[num];
            // The integer part fills bits 0-11, and RFSYN_CONSTANT takes bits 22-23.
            code = NewRegCode(0, 12, NewText, code);

            RegsList[SerialNum].Text = RegCount(code);
            if (PreviousText != RegsList[SerialNum].Text)
            {
                BackGround[SerialNum].Background = Brushes.GreenYellow;
            }

            // PreviousText now holds the second register's old text, so its highlight test below
            // compares against that register's own previous value.
            PreviousText = RegsList[SerialNum + 1].Text;
            code = MainWindow.HexToBin(PreviousText, 4 * RegBytes);
            // A rounded fraction of 0 counts as integer mode: bit 23 is set, and the tooltip
            // reports integer mode. Otherwise bit 23 is cleared, and the tooltip reports
            // fractional mode.
            if (FDR_frac == 0)
            {
                code = NewRegCode(23, 1, 1, code);//LO_INT_COEF
                switch (num)
                {
                    case 1:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    case 2:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    case 3:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    case 4:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                code = NewRegCode(23, 1, 0, code);//LO_INT_COEF
                switch (num)
                {
                    case 1:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    case 2:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    case 3:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                    case 4:
                        LO[num].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
                        break;
                }
            }
            NewText = FDR_frac;
            // The fraction takes the 22-bit field at bits 0-21.
            code = NewRegCode(0, 22, NewText, code);

            RegsList[SerialNum + 1].Text = RegCount(code);
            // The loop-filter register for channel num is num*6+29, so registers 35, 41, 47 and 53
            // for channels 1 to 4. It is passed the integer-mode flag and the chosen multiplier.
            Regs_LoopFilter_Count(num * 6 + 29, FDR_frac == 0, constant_val[num]);

            // The highlight test runs after the loop-filter update, which does not affect this
            // register's comparison.
            if (PreviousText != RegsList[SerialNum + 1].Text)
            {
                BackGround[SerialNum + 1].Background = Brushes.GreenYellow;
            }
        }
        #endregion
    }
}
