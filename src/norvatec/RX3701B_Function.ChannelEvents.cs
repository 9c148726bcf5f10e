/*
 * Handles the channel controls of a receiver/transmitter setup window and turns each change into
 * updated per-channel state and recomputed register values. Most handlers take the channel number
 * from the last character of the sender's name. They pass a list of register numbers to LastStep,
 * run the matching *_Count methods, then pass the same list to TipColor_Reset. Per-channel arrays
 * such as QTune, ISEL, RCTune, Num_Index, TIA_GAINATT and the combo-box arrays are indexed by that
 * number, while slot 0 serves the transmit LO, crystal and FDR. ISEL_QT_Select reads the Num_Index
 * offset that FilterBW_Reset writes for the current bandwidth list, loads a lookup-table row, and
 * then adjusts the loaded QTune through Qtune_Offset.
 */
using System;
using System.IO;
using System.Windows;
using System.Net.Sockets;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Adds a channel-specific correction to the QTune value that ISEL_QT_Select has just
        /// loaded from the table, then clamps it to 0–31. The correction depends on channel (1–4),
        /// filter mode (item 0 or other), low-pass versus band-pass (center item 0 or other), the
        /// bandwidth, AGC state and the RF gain item. Branch shapes differ between channels. Some
        /// use a standalone second if, so the low-gain and high-gain checks both run; others use an
        /// else-if chain. Read each branch on its own rather than assuming the channels mirror each
        /// other.
        /// </summary>
        private void Qtune_Offset(int index,string bw_str)
        {
            // bw_str is the bandwidth column of the matched table row, so "30" becomes 30.0; text
            // that double.Parse rejects throws out through ISEL_QT_Select, and the comparisons
            // below are exact equality on the parsed value.
            double filter = double.Parse(bw_str);
            // Only channels 1–4 have corrections; any other index falls through to the clamp with
            // QTune unchanged apart from range limiting.
            switch (index)
            {
                case 1:
                    // FilterMode item 0 is the mode whose table lives under the low-power folder
                    // in ISEL_QT_Select; every other item uses the high-linearity tables.
                    if (FilterMode[index].SelectedIndex == 0)
                    {
                        // Center item 0 is low-pass mode, where only bandwidths from 20 to 40
                        // inclusive get a correction in this channel; other low-pass bandwidths
                        // leave QTune as loaded.
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    // Trace for RF gain items 0–5: item 1 adds -1 here, and the
                                    // following standalone check then adds 0 because 1 is below 5,
                                    // netting -1; items 3 and 4 net 0; item 5 nets +1. With AGC
                                    // on, nothing is added.
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -1;
                                    }
                                    if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 1;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                        else
                        {
                            // Band-pass corrections apply only to bandwidths 8, 10 and 12, or to 5
                            // when the center item is 5; every other band-pass combination keeps
                            // the table value.
                            if (filter == 8 || filter == 10 || filter == 12 ||(filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -1;
                                    }
                                    if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 1;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The high-linearity low-pass branch uses doubled steps: RF gain items 0–2
                        // subtract 2, item 5 adds 2, and the middle items or AGC add nothing.
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -2;
                                    }
                                    if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -2;
                                    }
                                    // In this high-linearity band-pass branch the high-gain step
                                    // adds 0, so only RF gain items 0–2 move QTune, by -2.
                                    if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                    }

                    break;
                // Channel 2 only raises QTune and uses an else-if chain, so exactly one step
                // applies: RF items 0–2 add 2, item 5 adds 6, items 3–4 add 4, and AGC on adds 4.
                case 2:
                    if (FilterMode[index].SelectedIndex == 0)
                    {
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 6;
                                    }
                                    else
                                    {
                                        QTune[index] += 4;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 4;
                                }
                            }
                            else if (filter == 8)
                            {
                                // Low-pass bandwidths outside 20–40 get fixed steps that ignore
                                // AGC and RF gain: 8 and 10 add 2, 12 adds 3, 16 adds 4, and
                                // anything else adds nothing.
                                QTune[index] += 2;
                            }
                            else if (filter == 10)
                            {
                                QTune[index] += 2;
                            }
                            else if (filter == 12)
                            {
                                QTune[index] += 3;
                            }
                            else if (filter == 16)
                            {
                                QTune[index] += 4;
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 6;
                                    }
                                    else
                                    {
                                        QTune[index] += 4;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 4;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Channel 2 high-linearity uses the same offsets as its low-power branch,
                        // both low-pass and band-pass, so a table change alone distinguishes the
                        // modes here.
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 6;
                                    }else {
                                        QTune[index] += 4;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 4;
                                }
                            }
                            else if (filter == 8)
                            {
                                QTune[index] += 2;
                            }
                            else if (filter == 10)
                            {
                                QTune[index] += 2;
                            }else if(filter == 12){
                                QTune[index] += 3;
                            }else if (filter == 16)
                            {
                                QTune[index] += 4;
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 6;
                                    }
                                    else
                                    {
                                        QTune[index] += 4;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 4;
                                }
                            }
                        }
                    }

                    break;
                // Channel 3 low-power low-pass uses an else-if chain (0, +3, +1, AGC +1), while
                // its band-pass branch uses the two-check pattern netting -1, 0 or +1.
                case 3:
                    if (FilterMode[index].SelectedIndex == 0)
                    {
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 3;
                                    }
                                    else
                                    {
                                        QTune[index] += 1;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 1;
                                }
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -1;
                                    }
                                    if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 1;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    // High-linearity low-pass for channel 3: RF items 0–2 add 0,
                                    // item 5 adds 4, items 3–4 add 2, and AGC on adds 2.
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 4;
                                    }else {
                                        QTune[index] += 2;
                                    }
                                    
                                }
                                else
                                {
                                    QTune[index] += 2;
                                }
                            }else if(filter ==12){
                                // Low-pass bandwidths 12 and 16 outside the 20–40 window add 2
                                // here regardless of AGC or RF gain.
                                QTune[index] +=2;
                            }else if(filter ==16){
                                 QTune[index] +=2;
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    // Channel 3 high-linearity band-pass lowers QTune: RF items
                                    // 0–2 subtract 4, items 3–4 subtract 2, item 5 leaves it, and
                                    // AGC on subtracts 2.
                                    if (RFGain[index].SelectedIndex <= 2)
                                    {
                                        QTune[index] += -4;
                                    }
                                    else if (RFGain[index].SelectedIndex >= 5)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else
                                    {
                                        QTune[index] += -2;
                                    }
                                }
                                else
                                {
                                    QTune[index] += -2;
                                }
                            }
                        }
               
                    }

                    break;
                // Channel 4 thresholds are one item lower (≤1, ≥4) because AGCMode gives this
                // channel five RF gain items (24–40 dB) instead of six.
                case 4:
                    if (FilterMode[index].SelectedIndex == 0)
                    {
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    // Net effect of the two checks: RF items 0–1 subtract 1 and
                                    // every other item adds 0, so this branch can only lower
                                    // QTune.
                                    if (RFGain[index].SelectedIndex <= 1)
                                    {
                                        QTune[index] += -1;
                                    }
                                    if (RFGain[index].SelectedIndex >= 4)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                        else
                        {
                            // In low-power band-pass, channel 4 accepts bandwidth 5 at center
                            // items 3 or 4, whereas its high-linearity branch below checks center
                            // item 5.
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex ==4)|| (filter == 5 && CenterFreq[index].SelectedIndex == 3))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 1)
                                    {
                                        QTune[index] += -1;
                                    }
                                    if (RFGain[index].SelectedIndex >= 4)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (CenterFreq[index].SelectedIndex == 0)
                        {
                            if (filter >= 20 && filter <= 40)
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    if (RFGain[index].SelectedIndex <= 1)
                                    {
                                        QTune[index] += -2;
                                    }
                                    if (RFGain[index].SelectedIndex >= 4)
                                    {
                                        QTune[index] += 0;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 0;
                                }
                            }
                        }
                        else
                        {
                            if (filter == 8 || filter == 10 || filter == 12 || (filter == 5 && CenterFreq[index].SelectedIndex == 5))
                            {
                                if (AGC[index].IsChecked == false)
                                {
                                    // Trace for channel 4 high-linearity band-pass: items 0–1 net
                                    // -2 because the second check adds 0; item 4 adds 2; items 2–3
                                    // add 0; AGC on adds 2.
                                    if (RFGain[index].SelectedIndex <= 1)
                                    {
                                        QTune[index] += -2;
                                    }
                                    if (RFGain[index].SelectedIndex >= 4)
                                    {
                                        QTune[index] += 2;
                                    }
                                    else
                                    {
                                        QTune[index] += 0;
                                    }
                                }
                                else
                                {
                                    QTune[index] += 2;
                                }
                            }
                        }
                    }
                    break;

            }
            // Clamp to the 0–31 range after the correction; a table value of 30 with +6 becomes
            // 31, and 0 with -1 becomes 0.
            QTune[index] = QTune[index] > 31 ? 31 : QTune[index];
            QTune[index] = QTune[index] < 0 ? 0 : QTune[index];
        }

        /// <summary>
        /// Sets the TIA gain attenuation code: 2 for AGC-enabled channels other than 4, 3 for
        /// AGC-enabled channel 4, and 0 whenever AGC is off.
        /// </summary>
        private void TIA_Change(int index)
        {
            if (AGC[index].IsChecked == true)
            {
                if (index != 4)
                {
                    TIA_GAINATT[index] = 2;
                }
                else
                {
                    TIA_GAINATT[index] = 3;
                }
            }
            else
            {
                TIA_GAINATT[index] = 0;
            }
        }

        /// <summary>
        /// Rebuilds a channel's bandwidth list for the current center frequency and records in
        /// Num_Index how far the list's item 0 sits into BandWidth_Value. ISEL_QT_Select adds that
        /// offset to the selected item to recover the array position. The loops read
        /// BandWidth_Value[0..11], so the array must hold at least 12 entries.
        /// </summary>
        private void FilterBW_Reset(int index)
        {
            BandWidth[index].Items.Clear();
            if (CenterFreq[index].SelectedIndex == 0)
            {
                // Low-pass lists all 12 bandwidths, so the offset is 0 and the list item equals
                // the array position; the default is item 8.
                Num_Index[index] = 0;
                for (int i = 0; i < 12; i++)
                {
                    BandWidth[index].Items.Add("±" + BandWidth_Value[i] + "MHz");
                }
                BandWidth[index].SelectedIndex = 8;
            }
            else
            {
                // Band-pass starts the offset at 1 and adds one for each entry failing the margin
                // test before the first entry is listed. Entries skipped by the pair exclusions
                // below do not add to it.
                Num_Index[index] = 1;
                bool value = true;
                int num = -1;
                for (int i = 0; i < 12; i++)
                {
                    // An entry qualifies when the center value exceeds the bandwidth by at least
                    // 2; with center 14, bandwidth 12 passes this test (14 - 12 = 2) but is
                    // dropped by the next check.
                    if (CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value[i] >= 2)
                    {
                        // Excluded pairs are center 10 with bandwidth 8, 12 with 10, 14 with 12
                        // and 18 with 16, plus bandwidth 0.4 at any center.
                        if ((CenterFreq_Value[CenterFreq[index].SelectedIndex] != 10 || BandWidth_Value[i] != 8) && (CenterFreq_Value[CenterFreq[index].SelectedIndex] != 12 || BandWidth_Value[i] != 10) && (CenterFreq_Value[CenterFreq[index].SelectedIndex] != 14 || BandWidth_Value[i] != 12) && (CenterFreq_Value[CenterFreq[index].SelectedIndex] != 18 || BandWidth_Value[i] != 16) && BandWidth_Value[i] != 0.4)
                        {
                            BandWidth[index].Items.Add("±" + BandWidth_Value[i] + "MHz");
                            num++;
                            value = false;
                        }
                        
                    }
                    else
                    {
                        // value turns false at the first listed item, so later margin failures no
                        // longer shift the offset.
                        if (value == true)
                        {
                            Num_Index[index]++;
                        }

                    }
                }
                // num is the index of the last listed item. With three or more items the
                // second-to-last is chosen, with two items the last, and with none num stays -1
                // and nothing is selected.
                if (num > 1)
                {
                    BandWidth[index].SelectedIndex = num - 1;
                }
                else
                {
                    BandWidth[index].SelectedIndex = num;
                }
                // Center item 5 overrides the choice above and selects list item 3.
                if (CenterFreq[index].SelectedIndex == 5)
                {
                    BandWidth[index].SelectedIndex = 3;
                }
            }
        }

        /// <summary>
        /// Loads the tuning values for a channel's current mode, center frequency and bandwidth
        /// from a tab-separated text table. The first row whose bandwidth, and for band-pass also
        /// center frequency, equals the current values supplies ISEL, OBUF_I, OBUF_ISEL, QTune and
        /// RCTune. It then applies Qtune_Offset and syncs RCTune with the RCTUNE offset control.
        /// </summary>
        private void ISEL_QT_Select(int index)
        {
            // For channel 2 in low-power low-pass mode the path is
            // /config/<ChipName>/低功耗/CH2/低通模式.txt, relative to the application base directory.
            string ModeName = @"/config/" + ChipName + "/";
            if (FilterMode[index].SelectedIndex == 0)
                ModeName += "低功耗";
            else
                ModeName += "高线性";
            ModeName += "/CH" + index + "/";
            // Adds Num_Index to undo the shift from FilterBW_Reset; list item 2 with Num_Index 3
            // reads BandWidth_Value[5].
            double bandValue = BandWidth_Value[BandWidth[index].SelectedIndex + Num_Index[index]];
            double centerValue = CenterFreq_Value[CenterFreq[index].SelectedIndex];
            int col;//低通表第0列为带宽，带通表第0列为中心频率、第1列为带宽
            if (CenterFreq[index].SelectedIndex == 0)
            {
                ModeName += "低通模式.txt";
                // col is the column just after the bandwidth, so the bandwidth sits at col - 1 and
                // the five integers follow at col through col + 4.
                col = 1;
            }
            else
            {
                ModeName += "带通模式.txt";
                col = 2;
            }
            // OpenOrCreate with read access means a missing file in an existing folder yields no
            // lines, so no row matches and every field keeps its previous value.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string temp;
            string[] contentTxt;
            while ((temp = sr.ReadLine()) != null)
            {
                contentTxt = temp.Split('\t');
                // Values are compared with exact double equality after parsing. When col is 1 the
                // center-frequency test is skipped, since low-pass rows have no center column.
                if (bandValue == double.Parse(contentTxt[col - 1]) && (col == 1 || centerValue == double.Parse(contentTxt[0])))
                {
                    ISEL[index] = Int32.Parse(contentTxt[col]);
                    OBUF_I[index] = Int32.Parse(contentTxt[col + 1]);
                    OBUF_ISEL[index] = Int32.Parse(contentTxt[col + 2]);
                    QTune[index] = Int32.Parse(contentTxt[col + 3]);
                    RCTune[index] = Int32.Parse(contentTxt[col + 4]);
                    // Register 5/6 bandwidth codes count from 1, so a bandwidth at array position
                    // 4 is stored as 5.
                    BW_Index[index] = Array.IndexOf(BandWidth_Value, bandValue) + 1;//Reg5/6中带宽编码从1开始
                    // The correction must follow the QTune assignment above because it adds to the
                    // loaded value. The row's own bandwidth text is passed, which equals
                    // bandValue.
                    Qtune_Offset(index, contentTxt[col - 1]);
                    break;
                }
            }
            fs.Close();
            fs.Dispose();
            // When the offset control drives RCTune, items 0–6 give 15 down to 9, item 7 gives 0,
            // and items 8 onward give SelectedIndex - 7, so item 14 gives 7.
            if (RCTUNE_Offset_Allow[index].IsChecked == true)
            {
                if (RCTUNE_Offset[index].SelectedIndex <= 6)
                    RCTune[index] = 15 - RCTUNE_Offset[index].SelectedIndex;
                else if (RCTUNE_Offset[index].SelectedIndex >= 8)
                    RCTune[index] = RCTUNE_Offset[index].SelectedIndex - 7;
                else
                    RCTune[index] = 0;
            }
            else
            {
                // Otherwise the control is set from the table value: RCTune 0–7 select items 7–14
                // (3 selects 10), and 8–15 select items 7 down to 0 (12 selects 3).
                if (RCTune[index] <= 7)
                    RCTUNE_Offset[index].SelectedIndex = RCTune[index] + 7;
                else if (RCTune[index] >= 8)
                    RCTUNE_Offset[index].SelectedIndex = 15 - RCTune[index];
            }
        }

        /// <summary>
        /// Transmit-side switch handler: re-enables the transmit controls and recomputes registers
        /// 1–3.
        /// </summary>
        private void SwitchClick(object sender, RoutedEventArgs e)
        {
            TXForm_Controls_Enable();
            LastStep(new int[] {1,2,3});
            Reg1_Count();
            Reg2_Count();
            Reg3_Count();
            TipColor_Reset(new int[] { 1, 2, 3 });
        }
        /// <summary>
        /// Receive-channel switch: the register list mixes fixed numbers with the channel's block,
        /// where index 2 gives 2 * 6 + 44 = 56.
        /// </summary>
        private void SwitchClick_RX(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            // The channel number is the final character of the control name, so names must end in
            // a single digit; a non-digit makes Convert.ToInt32 throw.
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            LastStep(new int[] { 1,3,13,66,67,(index * 6 + 44) });
            Reg1_Count();
            Reg3_Count();
            Reg13_Count();
            Regs_TCA_Count(66);
            Regs_Obuf_Count(67);
            Regs_50_56_62_68_Count(index * 6 + 44);
            TipColor_Reset(new int[] { 1,3,13,66,67,(index * 6 + 44) });
        }
        /// <summary>
        /// Switches a channel between manual and automatic gain. It rebuilds the RF, IF-amplifier
        /// and PGA gain lists, updates TIA_GAINATT and the displayed gain, and recomputes the
        /// channel's gain and output-buffer registers. AGC_Mode item 2 is a mode where only the PGA
        /// is automatic.
        /// </summary>
        private void AGCMode(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            // Detach GainChanged first, because clearing the lists and setting SelectedIndex raise
            // SelectionChanged and would run register updates against half-built lists; the
            // handlers are reattached once all three lists are filled.
            RFGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            IFAGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
            if (AGC_Mode.SelectedIndex != 2)
            {
                // With AGC on in the other AGC modes, each list holds only the automatic
                // placeholder item, and the target control is shown.
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    RFGain[index].Items.Add("自动调节");
                    RFGain[index].SelectedIndex = 0;
                    IFAGain[index].Items.Clear();
                    IFAGain[index].Items.Add("自动调节");
                    IFAGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    // Channels other than 4 get six RF gain items, 20–40 dB in 4 dB steps,
                    // defaulting to item 5 (40 dB); channel 4 gets five items, 24–40 dB,
                    // defaulting to item 4 (40 dB). ChannelGain and Qtune_Offset depend on these
                    // item counts and bases.
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                    {
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    }
                    IFAGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    // The PGA list has 96 half-dB items from 0.0 to 47.5 dB, and ChannelGain
                    // converts the selected item back by multiplying by 0.5.
                    for (int i = 0; i < 96; i++)
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            else
            {
                // In AGC_Mode item 2, an AGC-enabled channel keeps manual RF and IF lists and
                // makes only the PGA automatic; with AGC off the lists match the manual case
                // above.
                if (AGC[index].IsChecked == true)
                {
                    Target[index].Visibility = Visibility.Visible;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                    {
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    }
                    IFAGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    PGAGain[index].Items.Add("自动调节");
                    PGAGain[index].SelectedIndex = 0;
                }
                else
                {
                    Target[index].Visibility = Visibility.Hidden;
                    RFGain[index].Items.Clear();
                    if (index != 4)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 20 + "dB");
                        }
                        RFGain[index].SelectedIndex = 5;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            RFGain[index].Items.Add(i * 4 + 24 + "dB");
                        }
                        RFGain[index].SelectedIndex = 4;
                    }
                    IFAGain[index].Items.Clear();
                    for (int i = 0; i < 5; i++)
                    {
                        IFAGain[index].Items.Add((i * 4).ToString() + "dB");
                    }
                    IFAGain[index].SelectedIndex = 0;
                    PGAGain[index].Items.Clear();
                    for (int i = 0; i < 96; i++)
                    {
                        PGAGain[index].Items.Add((i * 0.5).ToString("0.0") + "dB");
                    }
                    PGAGain[index].SelectedIndex = 0;
                }
            }
            RFGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            IFAGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            PGAGain[index].SelectionChanged += new SelectionChangedEventHandler(GainChanged);
            // TIA_GAINATT is updated before the register calls that follow, so they run after the
            // new AGC state has been recorded.
            TIA_Change(index);
            // For channel 2 the list is 2, 3, 55, 56, 8 and 90.
            LastStep(new int[] { 2,3,(index * 6 + 43),(index * 6 + 44),(index + 6),90 });
            ChannelGain(index);
            Reg3_Count();
            Regs_Obuf_Count(index * 6 + 43);
            Regs_50_56_62_68_Count(index * 6 + 44);
            Reg7to10_Count(index + 6);
            Reg2_Count();
            Reg90_Count();
            TipColor_Reset(new int[] { 2,3,(index * 6 + 43),(index * 6 + 44),(index + 6),90 }); 
        }
        /// <summary>
        /// Shows a channel's total gain in two text fields, or the automatic placeholder in both
        /// when AGC is on. Example for channel 1: RF item 5 (40), IF item 2 (8), PGA item 10 (5)
        /// and ADC item 4 (2) give a digital gain of 55 dB. Dropping the ADC and adding an OBF item
        /// of 3 gives an analog gain of 56 dB.
        /// </summary>
        private void ChannelGain(int index)
        {
            if (AGC[index].IsChecked == true)
            {
                AngGain[index].Text = "自动调节";
                DigGain[index].Text = "自动调节";
            }
            else
            {
                double gain = 0;
                if (index != 4)
                {
                    // The RF base must match the list built in AGCMode: 20 dB for channels other
                    // than 4, 24 dB for channel 4, each step 4 dB.
                    gain = RFGain[index].SelectedIndex* 4 + 20;
                }
                else
                {
                    gain = RFGain[index].SelectedIndex * 4 + 24;
                }
                gain += IFAGain[index].SelectedIndex * 4+ PGAGain[index].SelectedIndex * 0.5 + ADCGain[index].SelectedIndex * 0.5;
                DigGain[index].Text = gain.ToString() + "dB";
                // The analog figure excludes the ADC gain and adds the output-buffer gain at 1 dB
                // per item.
                gain -= ADCGain[index].SelectedIndex * 0.5;
                gain += OBFGain[index].SelectedIndex;
                AngGain[index].Text = gain.ToString() + "dB";
            }
        }
        /// <summary>
        /// Shared handler for the three gain lists: for channel 3 it recomputes registers 9, 61 and
        /// 62 and refreshes the displayed gain.
        /// </summary>
        private void GainChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            LastStep(new int[]{(index + 6),(index * 6 + 43),(index * 6 + 44)});
            ChannelGain(index);
            Reg7to10_Count(index + 6);
            Regs_Obuf_Count(index * 6 + 43);
            Regs_50_56_62_68_Count(index * 6 + 44);
            TipColor_Reset(new int[] { (index + 6),(index * 6 + 43),(index * 6 + 44) });
        }
        /// <summary>
        /// A crystal change reruns the sampling-clock search, since it divides by the crystal
        /// value, then recomputes the LO registers 19, 21, 23 and 25 and registers 27/28 and 35.
        /// </summary>
        private void CrystalChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[]{ 19,20,21,22,23,24,25,26,27,28,29,30,35,46});
            SamClock_Count();
            Regs19to26_Count(19);
            Regs19to26_Count(21);
            Regs19to26_Count(23);
            Regs19to26_Count(25);
            Reg27_28_Count();
            Reg35_Count();
            TipColor_Reset(new int[] { 19,20,21,22,23,24,25,26,27,28,29,30,35,46});
        }
        /// <summary>
        /// Blocks any typed text containing a character other than a digit or '.'; repeated decimal
        /// points still pass and are caught by the parse handlers.
        /// </summary>
        private void InputLimited(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^0-9.]+");
            e.Handled = reg.IsMatch(e.Text);
        }
        /// <summary>
        /// Selecting all text on click lets a new LO value replace the old one in a single entry.
        /// </summary>
        private void LO_Click(object sender, RoutedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            LO[index].SelectAll();
        }
        private void SamClock_Click(object sender, RoutedEventArgs e)
        {
            SamClock.SelectAll();
        }
        /// <summary>
        /// Validates a receive channel's LO entry against its allowed range and, when it is inside
        /// that range, recomputes the channel's LO and related registers. Channel 4 has two ranges
        /// and switches its hint labels to match.
        /// </summary>
        private void LO_Changed(object sender, RoutedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            int left,right;
            // Outside channel 4 the second range stays at -1000 to -1000, so in practice only the
            // first range applies.
            int left1 = -1000, right1 = -1000;
            // Ranges: channel 2 accepts 1400–1700, channel 4 accepts 2200–2600 or 1100–1300, and
            // all other channels accept 1100–1650.
            if (index == 2)
            {
                left = 1400;
                right = 1700;
            }
            else if (index == 4)
            {
                left = 2200;
                right = 2600;
                left1 = 1100;
                right1 = 1300;
            }
            else
            {
                left = 1100;
                right = 1650;
            }
            // Empty text is ignored, so clearing the box changes nothing.
            if (LO[index].Text != "")
            {
                try
                {
                    double value = double.Parse(LO[index].Text);
                    // Only values above the upper bound are reported and reset to the default.
                    // value still holds the rejected number, so the range test below fails and no
                    // registers are recomputed here.
                    if (value > right)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[index].Text = DefaultLO[index].ToString();
                    }
                    // Channel 4 shows the second hint for the 2200–2600 range and the first hint
                    // for 1100–1300; values in neither range leave the hints as they were.
                    if (index == 4)
                    {
                        if (value >= left && value <=right)
                        {
                            CH4_Tip1.Visibility = Visibility.Hidden;
                            CH4_Tip2.Visibility = Visibility.Visible;
                        }
                        if (value >= left1 && value <= right1)
                        {
                            CH4_Tip2.Visibility = Visibility.Hidden;
                            CH4_Tip1.Visibility = Visibility.Visible;
                        }
                    }
                    if ((value >= left && value <= right) || (value >= left1 && value <= right1))
                    {
                        // For channel 4 at 1200 this recomputes registers 25 and 66 and passes 25,
                        // 26, 66, 63 and 64 to the step and tip lists.
                        LastStep(new int[] { (index * 2 + 17),(index * 2 + 18),(index * 6 + 42),(index * 6 + 39),(index * 6 + 40) });
                        Regs19to26_Count(index * 2 + 17);
                        Regs_TCA_Count(index * 6 + 42);
                        TipColor_Reset(new int[] { (index * 2 + 17),(index * 2 + 18),(index * 6 + 42),(index * 6 + 39),(index * 6 + 40) });
                    }
                }
                catch
                {
                    // Any parse failure, such as two decimal points or a lone '.', shows this
                    // message and restores the channel's default LO.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[index].Text = DefaultLO[index].ToString();
                }
            }
        }
        /// <summary>
        /// An LO mode change touches only the channel's register block, 50, 56, 62 or 68 for
        /// channels 1–4.
        /// </summary>
        private void LO_Mode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            LastStep(new int[] { (index * 6 + 44) });
            Regs_50_56_62_68_Count(index * 6 + 44);
            TipColor_Reset(new int[] { (index * 6 + 44) });
        }
        /// <summary>
        /// Derives the sampling-clock drive setting and a VCO/divider pair for the entered sampling
        /// rate. A divider i gives a VCO of rate × i × 2, which must lie between 2590 and 3100. A
        /// first pass accepts only an integer VCO-to-crystal ratio of at most 8191, and a second
        /// pass accepts fractional ratios. The chosen divider and ratio go to Reg29_30_Count and
        /// the text fields.
        /// </summary>
        private void SamClock_Count()
        {
            if (SamClock.Text != "")
            {
                try
                {
                    double SamKRate = double.Parse(SamClock.Text);
                    // The starting value 15 is overwritten by every branch below, so the drive
                    // index ends between 0 and 14.
                    int index = 15;
                    // Each upper bound picks one drive step: a rate of 80 falls in the 73–84 band
                    // and gives index 5.
                    if (SamKRate <= 16)
                    {
                        index = 0;
                    }
                    else if (SamKRate <= 24)
                    {
                        index = 1;
                    }
                    else if (SamKRate <= 37)
                    {
                        index = 2;
                    }
                    else if (SamKRate <= 62)
                    {
                        index = 3;
                    }
                    else if (SamKRate <= 73)
                    {
                        index = 4;
                    }
                    else if (SamKRate <= 84)
                    {
                        index = 5;
                    }
                    else if (SamKRate <= 92)
                    {
                        index = 6;
                    }
                    else if (SamKRate <= 96)
                    {
                        index = 7;
                    }
                    else if (SamKRate <= 103)
                    {
                        index = 8;
                    }
                    else if (SamKRate <= 111)
                    {
                        index = 9;
                    }
                    else if (SamKRate <= 115)
                    {
                        index = 10;
                    }
                    else if (SamKRate <= 126)
                    {
                        index = 11;
                    }
                    else if (SamKRate <= 129)
                    {
                        index = 12;
                    }
                    else if (SamKRate <= 133)
                    {
                        index = 13;
                    }
                    else if (SamKRate <= 136)
                    {
                        index = 14;
                    }
                    else
                    {
                        // Rates above 136 share index 14 with the 133–136 band.
                        index = 14;
                    }

                    // Unless automatic drive is checked, the list item is index + 1, so a rate of
                    // 80 selects item 6.
                    if (SamClockAuto.IsChecked != true)
                    {
                        SamClockDrive.SelectedIndex = index + 1;
                    }
                    // The divisor comes from the crystal selected in slot 0, which is why
                    // CrystalChanged reruns this method.
                    double strVCO = Crystal_Value[Crystal[0].SelectedIndex];
                    // Rates outside 10–190 skip the VCO search and show no message; only the drive
                    // setting above is updated.
                    if (SamKRate >= 10 && SamKRate <= 190)
                    {
                        bool flag = false;
                        // Dividers are tried from 175 down to 8, so the first in-window hit is the
                        // largest VCO below 3100. For a rate of 80, i = 19 gives 3040; with a
                        // crystal value of 40 the ratio is exactly 76 and is accepted.
                        for (int i = 175; i >= 8; i--)
                        {
                            double value = SamKRate * i * 2;
                            if (value >= 2590 && value <= 3100)
                            {
                                FDR[0] = value / strVCO;
                                // A zero fractional part plus the 13-bit ceiling (2^13 - 1 = 8191)
                                // keeps the ratio an integer that fits the divider field.
                                if (FDR[0] <= Math.Pow(2, 13) - 1 && (FDR[0] - (int)FDR[0]) == 0)
                                {
                                    flag = true;
                                    SamVCO.Text = value.ToString() + "MHz";
                                    SamOutDIV.Text = i.ToString();
                                    Reg29_30_Count(i, FDR[0]);
                                    break;
                                }
                            }
                        }
                        if (!flag)
                        {
                            // The fallback pass repeats the search, dropping the integer
                            // requirement, and takes the first in-window divider whose ratio fits
                            // under 8191.
                            for (int i = 175; i >= 8; i--)
                            {
                                double value = SamKRate * i * 2;
                                if (value >= 2590 && value <= 3100)
                                {
                                    FDR[0] = value / strVCO;
                                    if (FDR[0] <= Math.Pow(2, 13) - 1)
                                    {
                                        flag = true;
                                        SamVCO.Text = value.ToString() + "MHz";
                                        SamOutDIV.Text = i.ToString();
                                        Reg29_30_Count(i, FDR[0]);
                                        break;
                                    }
                                }
                            }
                        }
                        // The message appears only when no divider puts the VCO inside the window
                        // with a ratio under the ceiling.
                        if (!flag)
                        {
                            MessageBox.Show("无法输出该采样钟");
                        }
                    }
                }
                catch
                {
                    // A parse failure restores the text to 80.
                    MessageBox.Show("请勿输入多个小数点");
                    SamClock.Text = "80";
                }
            }
        }
        /// <summary>
        /// A sampling-rate edit recomputes register 3 and then reruns the search, which updates
        /// registers 29/30 through Reg29_30_Count.
        /// </summary>
        private void SamClock_TextChanged(object sender, RoutedEventArgs e)
        {
            LastStep(new int[] { 3,29,30});
            Reg3_Count();
            SamClock_Count();
            TipColor_Reset(new int[] { 3,29,30});
        }
        /// <summary>
        /// Drive and output-enable changes for the sampling clock affect only register 3.
        /// </summary>
        private void SamClockDrive_Changed(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[] { 3 });
            Reg3_Count();
            TipColor_Reset(new int[] { 3 });
        }
        private void SamCLockOutput_Changed(object sender, RoutedEventArgs e)
        {
            LastStep(new int[] { 3 });
            Reg3_Count();
            TipColor_Reset(new int[] { 3 });
        }
        /// <summary>
        /// Changing filter mode switches ISEL_QT_Select to the other table folder. It runs before
        /// the register calls so that ISEL, OBUF values, QTune, RCTune and BW_Index are reloaded
        /// for the new mode first.
        /// </summary>
        private void FilterMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)sender;
            int index = Convert.ToInt32(box.Name.Substring(box.Name.Length - 1, 1));
            LastStep(new int[] { 5,6,36,84,(index * 6 + 43),(index * 6 + 44)});
            ISEL_QT_Select(index);
            Regs_Obuf_Count(index * 6 + 43);
            Reg5_Count();
            Reg6_Count();
            Reg36_Count();
            Reg84_Count();
            Regs_50_56_62_68_Count(index * 6 + 44);
            TipColor_Reset(new int[] { 5,6,36,84,(index * 6 + 43),(index * 6 + 44)});
        }
        /// <summary>
        /// A change of AGC target recomputes only registers 85 and 86.
        /// </summary>
        private void TargetChanged(object sender, SelectionChangedEventArgs e)
        {
            LastStep(new int[] { 85,86});
            Reg85_Count();
            Reg86_Count();
            TipColor_Reset(new int[] { 85,86});
        }
        /// <summary>
        /// Selecting all text on click lets a new transmit LO value replace the old one in a single
        /// entry.
        /// </summary>
        private void TX_LO_Click(object sender, RoutedEventArgs e)
        {
            LO_TX.SelectAll();
        }
        /// <summary>
        /// Checks the transmit LO in slot 0 against 1400–1700 MHz and recomputes registers 27/28
        /// when the value is inside that range. Values above 1700 show a message and are reset
        /// without a recompute, and values below 1400 are left alone.
        /// </summary>
        private void TX_LO_Changed(object sender, RoutedEventArgs e)
        {
            if (LO[0].Text != "")
            {
                try
                {
                    double value = double.Parse(LO[0].Text);
                    if (value > 1700)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[0].Text = DefaultLO[0].ToString();
                    }
                    if (value >= 1400 && value <= 1700)
                    {
                        LastStep(new int[] { 27,28,69,70});
                        Reg27_28_Count();
                        TipColor_Reset(new int[] { 27,28,69,70 });
                    }
                }
                catch
                {
                    // A parse failure restores the default transmit LO.
                    MessageBox.Show("请勿输入多个小数点");
                    LO[0].Text = DefaultLO[0].ToString();
                }
            }
        }
        /// <summary>
        /// Shows exactly one of four transmit-power controls. For chip version item 0, bandwidth
        /// item 0 shows TX_Power_LB and other items show TX_Power. For other versions, bandwidth
        /// item 0 shows TX_Power_LB_NC3Q2 and other items show TX_Power_NC3Q2. Register 1 is then
        /// recomputed.
        /// </summary>
        private void TX_BW_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (ChipsVersion.SelectedIndex == 0)
            {
                if (TX_BW.SelectedIndex == 0)
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Visible;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
                else
                {
                    TX_Power.Visibility = Visibility.Visible;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (TX_BW.SelectedIndex == 0)
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Hidden;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Visible;
                }
                else
                {
                    TX_Power.Visibility = Visibility.Hidden;
                    TX_Power_LB.Visibility = Visibility.Hidden;
                    TX_Power_NC3Q2.Visibility = Visibility.Visible;
                    TX_Power_LB_NC3Q2.Visibility = Visibility.Hidden;
                }
            }
            LastStep(new int[] { 1});
            Reg1_Count();
            TipColor_Reset(new int[] { 1});
        }
    }
}
