/*
 * Detaches the window's event handlers from the per-channel controls and from the shared transmit,
 * clock, ADC and power controls in one pass. The per-channel arrays are walked over indices 1 to
 * 4. Index 0 and index 5 of Switch and Crystal are handled separately. Each removal builds a new
 * delegate over the same instance method; this matches an existing subscription and removes it,
 * and does nothing if that handler is not attached. Until the handlers are added again, changes to
 * these controls run none of them.
 */
using System.IO;  //文件读写
using System.Reflection;//委托功能相关
using System.Globalization;                   //  PadLeft()等格式转换相关
using System.Text.RegularExpressions;         //  匹配字符串
using System.Windows;                         //  Rect(),RoutedEventArgs...
using System.Windows.Controls;                //  RadioButton, TextBox, PasswordBox, ComboBox
using System.Windows.Input;                   //  Keyboard
using System.Windows.Media;                   //  VisualTreeHelper
using System.Windows.Markup;
using Microsoft.Win32;                        //  OpenFile, SaveFile

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Switch and Crystal must hold at least six entries, because index 5 is read, and the
        /// other channel arrays at least five, because indices up to 4 are read. A null entry
        /// throws before the remaining handlers are detached.
        /// </summary>
        private void EventsRemove()
        {
            int i;
            // Indices 1 to 4 are the per-channel controls. Index 0 is skipped here and handled
            // after the loop.
            for (i = 1; i <= 4; i++)
            {
                CenterFreq[i].SelectionChanged -= new SelectionChangedEventHandler(CenterFreq_Changed);
                OutputMode[i].SelectionChanged -= new SelectionChangedEventHandler(OutputModeChanged);
                BandWidth[i].SelectionChanged -= new SelectionChangedEventHandler(BandWidth_Changed);
                // Each channel switch carries two click handlers, and both are removed, so neither
                // runs afterwards.
                Switch[i].Click -= new RoutedEventHandler(SwitchClick_RX);
                Switch[i].Click -= new RoutedEventHandler(SwitchClick_Enable_Binding);
                AGC[i].Click -= new RoutedEventHandler(AGCMode);
                // The four gain boxes of a channel share GainChanged, so each box needs its own
                // removal.
                RFGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                IFAGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                PGAGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                OBFGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                Crystal[i].SelectionChanged -= new SelectionChangedEventHandler(CrystalChanged);
                // LO boxes carry two handlers, one on mouse capture and one on text change. Both
                // go, so clicking into or editing the box triggers neither.
                LO[i].GotMouseCapture -= new MouseEventHandler(LO_Click);
                LO[i].TextChanged -= new TextChangedEventHandler(LO_Changed);
                LO_Mode[i].SelectionChanged -= new SelectionChangedEventHandler(LO_Mode_Changed);
                FilterMode[i].SelectionChanged -= new SelectionChangedEventHandler(FilterMode_Changed);
                Target[i].SelectionChanged -= new SelectionChangedEventHandler(TargetChanged);
                ADCGain[i].SelectionChanged -= new SelectionChangedEventHandler(ADCGain_Changed);
                RCTUNE_Offset_Allow[i].Click -= new RoutedEventHandler(RCTUNE_Offset_Allow_Click);
                RCTUNE_Offset[i].SelectionChanged -= new SelectionChangedEventHandler(RCTUNE_Offset_SelectChanged);
            }
            // Index 0 uses SwitchClick rather than the per-channel SwitchClick_RX.
            i = 0;

            Switch[i].Click -= new RoutedEventHandler(SwitchClick);

            Crystal[0].SelectionChanged -= new SelectionChangedEventHandler(CrystalChanged);

            // SamClock, like AuxDAC_Vol and LO_TX below, loses its mouse-capture and text-change
            // handlers as a pair.
            SamClock.GotMouseCapture -= new MouseEventHandler(SamClock_Click);
            SamClock.TextChanged -= new TextChangedEventHandler(SamClock_TextChanged);
            SamClockDrive.SelectionChanged -= new SelectionChangedEventHandler(SamClockDrive_Changed);
            SamClockOutput_Switch.Click -= new RoutedEventHandler(SamCLockOutput_Changed);
            LO_TX.GotMouseCapture -= new MouseEventHandler(TX_LO_Click);
            LO_TX.TextChanged -= new TextChangedEventHandler(TX_LO_Changed);
            TX_BW.SelectionChanged -= new SelectionChangedEventHandler(TX_BW_Changed);
            ChipsVersion.SelectionChanged -= new SelectionChangedEventHandler(ChipsVersion_Changed);

            // Index 5 also uses SwitchClick and CrystalChanged, as index 0 does.
            Switch[5].Click -= new RoutedEventHandler(SwitchClick);
            // TX_PPA and TX_LPF share TX_GainChanged, and each is removed separately.
            TX_PPA.SelectionChanged -= new SelectionChangedEventHandler(TX_GainChanged);
            TX_LPF.SelectionChanged -= new SelectionChangedEventHandler(TX_GainChanged);
            Crystal[5].SelectionChanged -= new SelectionChangedEventHandler(CrystalChanged);
            SPI_Select.SelectionChanged -= new SelectionChangedEventHandler(SPI_Select_Changed);
            // Crystal_Div runs from 0 to 4, unlike the channel loop above. The counter i is reused
            // here.
            for (i = 0; i <= 4; i++)
            {
                Crystal_Div[i].Click -= new RoutedEventHandler(Crystal_Div_Click);
            }
            Loop_Filter.SelectionChanged -= new SelectionChangedEventHandler(Loop_Filter_Select);
            TX_Power.SelectionChanged -= new SelectionChangedEventHandler(TX_Power_Select);
            TX_Power_NC3Q2.SelectionChanged -= new SelectionChangedEventHandler(TX_Power_NC3Q2_Select);
            DCDC_Vol.SelectionChanged -= new SelectionChangedEventHandler(DCDC_Vol_Select);

            AuxDAC_SW.Click -= new RoutedEventHandler(AuxDAC_SW_Click);
            AuxDAC_Vol.GotMouseCapture -= new MouseEventHandler(AuxDAC_Vol_Click);
            AuxDAC_Vol.TextChanged -= new TextChangedEventHandler(AuxDAC_Vol_TextChanged);
            Offset.Click -= new RoutedEventHandler(Freq_Offset_Click);
            ADC_Driver.SelectionChanged -= new SelectionChangedEventHandler(ADC_Driver_Changed);
            Switch_TX_SPI.Click -= new RoutedEventHandler(Switch_TX_SPI_Click);
            // ADC_EDGE and ADC_OM share ADC_Fuction_Changed.
            ADC_EDGE.SelectionChanged -= new SelectionChangedEventHandler(ADC_Fuction_Changed);
            ADC_OM.SelectionChanged -= new SelectionChangedEventHandler(ADC_Fuction_Changed);
            TX_LO_Preset.Click -= new RoutedEventHandler(TX_LO_Preset_Click);
            TX_LO_Select.SelectionChanged -= new SelectionChangedEventHandler(TX_LO_Select_Changed);
            AGC_Mode.SelectionChanged -= new SelectionChangedEventHandler(AGC_Mode_Changed);
            ZTCRes.SelectionChanged -= new SelectionChangedEventHandler(ZTCRes_Changed);
            List_SaveButton.Click -= new RoutedEventHandler(Save_ListButton_Click);
        }
    }
}
