/*
 * Handles selection changes on the per-channel center-frequency and bandwidth combo boxes, taking
 * the channel number from the last character of the sender's name. Each handler passes the
 * register numbers it affects to LastStep, reselects ISEL_QT for the channel, and recomputes those
 * registers. The last two registers depend on the channel, with a stride of 6. It then calls
 * TipColor_Reset with the same list.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
namespace norvatec
{
    public partial class RX3701B_Function : Window
    {
        private void CenterFreq_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox CB = (ComboBox)sender;
            // The name must end in a digit: a name ending in 2 gives num 2, so registers 56 and
            // 55.
            int num = Convert.ToInt32(CB.Name.Substring(CB.Name.Length - 1, 1));
            int temp = LO_Mode[num].SelectedIndex;
            // Detached so that clearing and refilling the items, and restoring the index, do not
            // fire LO_Mode_Changed.
            LO_Mode[num].SelectionChanged -= new SelectionChangedEventHandler(LO_Mode_Changed);
            LO_Mode[num].Items.Clear();
            if (CenterFreq[num].SelectedIndex == 0)
            {
                LO_Mode[num].Items.Add("IQ不交换");
                LO_Mode[num].Items.Add("IQ交换");
            }
            else
            {
                LO_Mode[num].Items.Add("高本振");
                LO_Mode[num].Items.Add("低本振");
            }
            // Both item sets have two entries, so the previous index stays valid.
            LO_Mode[num].SelectedIndex = temp;
            LO_Mode[num].SelectionChanged += new SelectionChangedEventHandler(LO_Mode_Changed);
            // Detached until the register recounts finish, so BandWidth_Changed does not run in
            // between.
            BandWidth[num].SelectionChanged -= new SelectionChangedEventHandler(BandWidth_Changed);
            LastStep(new int[] { 5, 6, 17, 18, 36, 84, 44 + num * 6, 43 + num * 6 });
            FilterBW_Reset(num);
            ISEL_QT_Select(num);
            Reg5_Count();
            Reg6_Count();
            Reg17_Count();
            Reg18_Count();
            Reg36_Count();
            Reg84_Count();
            Regs_50_56_62_68_Count(44 + num * 6);
            Regs_Obuf_Count(43 + num * 6);
            BandWidth[num].SelectionChanged += new SelectionChangedEventHandler(BandWidth_Changed);
            TipColor_Reset(new int[] { 5, 6, 17, 18, 36, 84, 44 + num * 6, 43 + num * 6 });
        }
        private void BandWidth_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox CB = (ComboBox)sender;
            int num = Convert.ToInt32(CB.Name.Substring(CB.Name.Length - 1, 1));
            // Unlike a center-frequency change, registers 17 and 18 are not recomputed here.
            LastStep(new int[] { 5, 6, 36, 84, 44 + num * 6, 43 + num * 6 });
            ISEL_QT_Select(num);
            Reg5_Count();
            Reg6_Count();
            Reg36_Count();
            Reg84_Count();
            Regs_50_56_62_68_Count(44 + num * 6);
            Regs_Obuf_Count(43 + num * 6);
            TipColor_Reset(new int[] { 5, 6, 36, 84, 44 + num * 6, 43 + num * 6 });
        }
    }
}
