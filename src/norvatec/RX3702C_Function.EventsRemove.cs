/*
 * Detaches the window's event handlers from its per-channel and shared controls, so that later
 * changes to those controls no longer reach the handlers. Per-channel arrays are walked at indices
 * 1 to 4. Slot 0 of Switch and Crystal, the five Crystal_Div buttons and the single named controls
 * are handled after that loop. Each removal builds a new delegate for the same instance method,
 * and it matches the attached one because delegate equality compares target and method.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace norvatec
{
    public partial class RX3702C_Function : Window
    {
        /// <summary>
        /// 移除所有控件事件绑定
        /// </summary>
        private void EventsRemove()
        {
            // Channels run from 1 to 4 inclusive, so every array indexed here needs at least five
            // elements, or this throws IndexOutOfRangeException; slot 0 is left to the statements
            // after the loop.
            for (int i = 1; i <= 4; i++)
            {
                CenterFreq[i].SelectionChanged -= new SelectionChangedEventHandler(CenterFreq_Changed);
                OutputMode[i].SelectionChanged -= new SelectionChangedEventHandler(OutputModeChanged);
                BandWidth[i].SelectionChanged -= new SelectionChangedEventHandler(BandWidth_Changed);
                // Both click handlers are removed from each channel switch, and removing one that
                // is not attached leaves the subscriptions unchanged.
                Switch[i].Click -= new RoutedEventHandler(SwitchClick_RX);
                Switch[i].Click -= new RoutedEventHandler(SwitchClick_Enable_Binding);
                AGC[i].Click -= new RoutedEventHandler(AGCMode);
                // The four gain selectors share GainChanged, so each control has to be detached on
                // its own.
                RFGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                IFAGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                PGAGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                OBFGain[i].SelectionChanged -= new SelectionChangedEventHandler(GainChanged);
                Crystal[i].SelectionChanged -= new SelectionChangedEventHandler(CrystalChanged);
                // LO text boxes carry two subscriptions, one for mouse capture and one for text
                // edits, and both must go.
                LO[i].GotMouseCapture -= new MouseEventHandler(LO_Click);
                LO[i].TextChanged -= new TextChangedEventHandler(LO_Changed);
                LO_Mode[i].SelectionChanged -= new SelectionChangedEventHandler(LO_Mode_Changed);
                FilterMode[i].SelectionChanged -= new SelectionChangedEventHandler(FilterMode_Changed);
                Target[i].SelectionChanged -= new SelectionChangedEventHandler(TargetChanged);
                ADCGain[i].SelectionChanged -= new SelectionChangedEventHandler(ADCGain_Changed);
                MixCal_Switch[i].Click -= new RoutedEventHandler(MixSwitch_Click);
                PhaseCal_Switch[i].Click -= new RoutedEventHandler(PhaseCalSwitch_Click);
                MixCal[i].SelectionChanged -= new SelectionChangedEventHandler(MixCal_SelectChanged);
                // All four I/Q calibration selectors share MixPhaseCal_SelectChanged.
                MixCal_I_RX[i].SelectionChanged -= new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                MixCal_Q_RX[i].SelectionChanged -= new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                PhaseCal_I_RX[i].SelectionChanged -= new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
                PhaseCal_Q_RX[i].SelectionChanged -= new SelectionChangedEventHandler(MixPhaseCal_SelectChanged);
            }

            int i2 = 0;
            // Switch slot 0 carries SwitchClick instead of the per-channel RX handlers.
            Switch[i2].Click -= new RoutedEventHandler(SwitchClick);

            // Crystal slot 0 also uses CrystalChanged but lies outside the loop, which starts at
            // 1.
            Crystal[0].SelectionChanged -= new SelectionChangedEventHandler(CrystalChanged);

            // 其他非数组控件的事件解绑
            SamClock.GotMouseCapture -= new MouseEventHandler(SamClock_Click);
            SamClock.TextChanged -= new TextChangedEventHandler(SamClock_TextChanged);

            SamClockDrive.SelectionChanged -= new SelectionChangedEventHandler(SamClockDrive_Changed);

            // All three sample-clock mode buttons share SamClockMode_Changed.
            SamClockMode1.Click -= new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode2.Click -= new RoutedEventHandler(SamClockMode_Changed);
            SamClockMode3.Click -= new RoutedEventHandler(SamClockMode_Changed);

            SPI_Select.SelectionChanged -= new SelectionChangedEventHandler(SPI_Select_Changed);

            // This loop starts at 0, so Crystal_Div needs five buttons, indices 0 to 4.
            for (int i = 0; i <= 4; i++)
            {
                Crystal_Div[i].Click -= new RoutedEventHandler(Crystal_Div_Click);
            }

            Offset.Click -= new RoutedEventHandler(Freq_Offset_Click);

            ADC_Driver.SelectionChanged -= new SelectionChangedEventHandler(ADC_Driver_Changed);

            ADC_EDGE.SelectionChanged -= new SelectionChangedEventHandler(ADC_Fuction_Changed);

            // ADC_EDGE and ADC_OM both feed ADC_Fuction_Changed.
            ADC_OM.SelectionChanged -= new SelectionChangedEventHandler(ADC_Fuction_Changed);

            AGC_Mode.SelectionChanged -= new SelectionChangedEventHandler(AGC_Mode_Changed);

            LOSHARE1.Click -= new RoutedEventHandler(LOSHARE_Click);

            // Both LO-share buttons use the same LOSHARE_Click handler.
            LOSHARE2.Click -= new RoutedEventHandler(LOSHARE_Click);

            DVDD_IO_SEL.SelectionChanged -= new SelectionChangedEventHandler(DVDD_IO_SelectChanged);

            List_SaveButton.Click -= new RoutedEventHandler(Save_ListButton_Click);

            DCC_Mode.SelectionChanged -= new SelectionChangedEventHandler(DCC_Mode_Changed);
        }
    }
}
