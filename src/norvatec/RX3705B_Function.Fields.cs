/*
 * Static chip parameters and lookup tables shared by every instance of the RX3705/RX3707 window:
 * register count and layout, register-list file paths, ten-entry serial command and reply string
 * templates, and the selectable crystal, centre-frequency and bandwidth values.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace norvatec
{
    /// <summary>
    /// RX3705B_Function.xaml 的交互逻辑
    /// </summary>
    /// Status:此模块用于RX3707和RX3705芯片
    public partial class RX3705B_Function : Window
    {
        //RX3705 芯片默认为 75 个寄存器
        //定义RX3705 及 RX3707 芯片的参数
        static string ChipName = "RX3705";
        static int NumOfRegs = 75;
        static int RegBytes = 6;
        static int ListRow = 15;
        //存储RX3705的寄存器列表文件绝对路径（用于硬件复位）
        static string RegsList_Path = System.AppDomain.CurrentDomain.BaseDirectory + @"/RegsList/RX3705_RegsList.txt";
        //存储RX3707的寄存器列表文件绝对路径（用于硬件复位）
        static string RegsList_Path_RX3707 = System.AppDomain.CurrentDomain.BaseDirectory + @"/RegsList/RX3707_RegsList.txt";

        //发送读写寄存器的命令处理
        static string[] DealSend = {"AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55"};
        /// <summary>
        /// Each of these templates holds ten two-character strings, matching the length of
        /// DealSend.
        /// </summary>
        static string[] DealBackS= {"01", "06", "02", "33", "03", "04", "04", "04", "04", "A2"};
        static string[] DealRead= {"AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08"};
        static string[] DealBackR= { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" };

        public delegate void myDelegate(object sender, RoutedEventArgs e);

        //---外部参考时钟频率值----
        static double[] DefaultLO = { 1615.68, 1195, 2480 ,1584, 1249 };
        static double[] Crystal_Value = { 10, 16.32, 16.368, 19.2,  20, 20.0026, 25, 26, 30, 30.72,  38.4, 40 };
        /// <summary>
        /// Has one entry per Crystal_Value, so neighbouring crystal frequencies share a selection
        /// value: 16.32 and 16.368 both give 1, and 38.4 and 40 both give 7.
        /// </summary>
        static int[] Crystal_RegValSEL = { 0, 1, 1, 2, 3, 3, 4, 5, 6, 6, 7, 7 };
        static double[] CenterFreq_Value = { 0, 12, 14, 16, 18, 20, 22 };
        /// <summary>
        /// The LPF and BPF bandwidth tables currently hold identical values.
        /// </summary>
        static double[] BandWidth_Value_LPF = { 10, 18, 20, 30, 40, 60 };
        static double[] BandWidth_Value_BPF = { 10, 18, 20, 30, 40, 60 };

        /// <summary>
        /// The RN tables offer fewer choices than the tables above: four centre frequencies and two
        /// bandwidths.
        /// </summary>
        static double[] CenterFreq_RN_Value = { 0, 12.24, 16.36, 18 };
        static double[] BandWidth_RN_Value_LPF = { 4, 8 };
        static double[] BandWidth_RN_Value_BPF = { 4, 8 };
    }
}
