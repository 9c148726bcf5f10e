/*
 * Holds the static settings shared by the partial RX3701B_Function window: the chip name and
 * register sizes, the path of the register list file built from that name, ten-byte SPI packet
 * templates written as hex strings with "XX" in the variable positions, and tables of selectable
 * chip parameter values.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using Microsoft.Win32;
using norvatec;
using Microsoft.Win32.SafeHandles;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function :Window
    {
        /// <summary>
        /// The register list path below is built from this name, giving
        /// "/RegsList/RX3701B_RegsList.txt" under the application base directory.
        /// </summary>
        private static string ChipName = "RX3701B";
        private static int NumOfRegs = 106;  //芯片内部的寄存器数量
        private static int RegBytes = 6; //寄存器总字节数

        private static int ListRow = 16; //寄存器列的数量

        //SPI列表文件的各文件路径
        private static string RegsList_Path = AppDomain.CurrentDomain.BaseDirectory + "/RegsList/" + ChipName + "_RegsList.txt";

        //SPI通讯包的定义
        private static string[] DealSend = new string[10] { "AA", "02", "03", "07", "04", "XX", "XX", "XX", "XX", "55" }; //发送
        private static string[] DealBackS = new string[10] { "01", "06", "02", "33", "03", "04", "04", "04", "04", "A2" }; //接收
        private static string[] DealRead = new string[10] { "AA", "01", "03", "XX", "01", "XX", "55", "08", "08", "08" }; //读取
        /// <summary>
        /// The read-back template has "XX" in its last three positions.
        /// </summary>
        private static string[] DealBackR = new string[10] { "01", "06", "02", "33", "03", "04", "A1", "XX", "XX", "XX" }; //读回

        //芯片参数定义
        private static double[] DefaultLO = new double[5] { 1615.68, 1285, 1570, 1195, 2480 };//设定各通道的默认本振值
        /// <summary>
        /// Has 11 entries, so valid indexes run from 0 to 10.
        /// </summary>
        private static double[] Crystal_Value = new double[11] { 10, 16.32, 16.368, 19.2, 20, 25, 26, 30, 30.72, 38.4, 40 };
        private static double[] CenterFreq_Value = new double[12] { 0, 4, 6, 8, 10, 12, 14, 15.14, 15.48, 15.74, 16, 18 };
        private static double[] BandWidth_Value = new double[12] { 0.4, 2, 4, 5, 8, 10, 12, 16, 20, 25, 30, 40 };
        /// <summary>
        /// Has 16 entries, so valid indexes run from 0 to 15.
        /// </summary>
        private static double[] ADC_Driver_Value = new double[16] { 1, 2, 3, 4, 8.5, 9.5, 10.4, 11.4, 15.7, 16.7, 17.7, 18.7, 23, 24, 25, 26 };



#pragma warning disable 1591
        /// <summary>
        /// Takes the same parameters as a routed event handler.
        /// </summary>
        public delegate void myDelegate(object sender, RoutedEventArgs e);//菜单弹窗
#pragma warning restore 1591
    }
}
