/*
 * Links the window's controls to each other with WPF data bindings, so the state of one control
 * drives others without event handlers. For each of four channels, numbered 1 to 4, a checkbox in
 * Switch enables or disables that channel's settings controls. A few clock and auxiliary DAC
 * controls follow their own switches instead. Groups of ComboBoxes share one selected index. Every
 * register mirror TextBox takes its Text and Background from the entry with the same register
 * number in RegsList and BackGround. The control arrays must already hold their controls before
 * ControlsBinding runs, because calling SetBinding on an empty slot throws NullReferenceException.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Timers;
using System.IO.Ports;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;

namespace norvatec
{
    /// <summary>
    /// RX3701B_Function.xaml 的交互逻辑
    /// </summary>
    public partial class RX3701B_Function : Window
    {
        /// <summary>
        /// Sets up every cross-control binding for the window in one pass. SetBinding replaces any
        /// binding the target already has on that property, so calling this method again rebuilds
        /// the same links rather than stacking new ones on top.
        /// </summary>
        private void ControlsBinding()
        {
            // Channels are numbered 1 to 4, so slot 0 of Switch and of the per-channel settings
            // arrays is not bound in this loop; each of slots 1 to 4 in every array used below
            // must hold a control.
            for (int index = 1; index <= 4; index++)
            {
                // One Binding object serves all seventeen targets of a channel. WPF seals a
                // Binding once it has been used, so changing BD1's properties after the first
                // SetBinding would throw, and any target that needs different settings needs its
                // own Binding.
                Binding BD1 = new Binding();
                // The source is the channel's own checkbox. For example, at index 2 the IsChecked
                // of Switch[2] drives the IsEnabled of every channel-2 control, so unticking
                // channel 2 greys out channel 2 only.
                BD1.Source = Switch[index];
                BD1.Path = new PropertyPath("IsChecked");
                // IsEnabled binds one-way by default, so these controls never write back to the
                // checkbox; only the checkbox decides whether the channel's settings can be
                // edited.
                LO[index].SetBinding(IsEnabledProperty, BD1);
                LO_Mode[index].SetBinding(IsEnabledProperty, BD1);
                Crystal[index].SetBinding(IsEnabledProperty, BD1);
                CenterFreq[index].SetBinding(IsEnabledProperty, BD1);
                // BandWidth is bound here, but the separate BandWidth_BPF array is not, so its
                // enabled state does not follow the channel switch through this method.
                BandWidth[index].SetBinding(IsEnabledProperty, BD1);
                OutputMode[index].SetBinding(IsEnabledProperty, BD1);
                OBFGain[index].SetBinding(IsEnabledProperty, BD1);
                AGC[index].SetBinding(IsEnabledProperty, BD1);
                AngGain[index].SetBinding(IsEnabledProperty, BD1);
                DigGain[index].SetBinding(IsEnabledProperty, BD1);
                RFGain[index].SetBinding(IsEnabledProperty, BD1);
                IFAGain[index].SetBinding(IsEnabledProperty, BD1);
                PGAGain[index].SetBinding(IsEnabledProperty, BD1);
                // Each of these targets is a ComboBox, CheckBox or TextBox, all of which have
                // IsEnabled, so the same Binding fits every one of them.
                FilterMode[index].SetBinding(IsEnabledProperty, BD1);
                Crystal_Div[index].SetBinding(IsEnabledProperty, BD1);
                ADCGain[index].SetBinding(IsEnabledProperty, BD1);
                // Disabling a control does not clear or reset its value, so a channel's settings
                // keep whatever they held while its switch was off.
                RCTUNE_Offset_Allow[index].SetBinding(IsEnabledProperty, BD1);
            }
            // The sampling-clock controls follow SamClock_Switch rather than a channel switch.
            // Each gets its own Binding, built inline with the path "IsChecked", which is the same
            // link as BD1 without the reuse.
            Crystal_Sam0.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            SamClock.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            SamClockOutput_Switch.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            SamClockAuto.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = SamClock_Switch });
            // SamClockDrive is chained to SamClockAuto rather than to SamClock_Switch, so its
            // enabled state tracks SamClockAuto's tick alone. Disabling SamClockAuto through
            // SamClock_Switch leaves SamClockAuto's IsChecked unchanged, so SamClockDrive keeps
            // following that tick.
            SamClockDrive.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = SamClockAuto });
            // AuxDAC_Vol is editable only while AuxDAC_SW is ticked.
            AuxDAC_Vol.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = AuxDAC_SW });

            // This loop runs from 1 to 5, one step further than the channel loop, because Crystal
            // has six slots: Crystal[0] is the source and Crystal[1] to Crystal[5] follow it.
            for (int index = 1; index <= 5; index++)
            {
                // SelectedIndex binds two-way by default, so a choice made in Crystal[0] shows in
                // every follower, and a choice made in any follower is written back to Crystal[0]
                // and from there to the rest. For example, choosing item 3 in Crystal[4] sets all
                // six boxes to index 3. Only the index is shared, not the item, so the boxes show
                // the same choice only when their item lists are in the same order.
                Crystal[index].SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Crystal[0] });
            }

            // Target[1] is the source for channels 2 to 4 and is linked to them two-way in the
            // same way. Target[0] is not bound here.
            Target[2].SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });
            Target[3].SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });
            Target[4].SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = Target[1] });

            // Each transmit-power selector shares its selected index two-way with its counterpart,
            // so picking a position in either control of a pair moves the other to the same
            // position.
            TX_Power.SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = TX_Power_LB });
            TX_Power_NC3Q2.SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedIndex") { Source = TX_Power_LB_NC3Q2 });
            // Each register mirror TextBox below takes its Text from RegsList at the register's
            // number; for example, Reg1_Live reads RegsList[1]. Every index used must be below
            // NumOfRegs, the size RegsList was created with, or the array access throws.
            Reg1_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            // TextBox.Text binds two-way by default and writes back to its source when the box
            // loses focus. Editing any mirror therefore changes RegsList[1] once focus leaves it,
            // and that change then reaches every other mirror of register 1.
            Reg1_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_5.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            Reg1_Live_6.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[1] });
            // Register 2 has seven mirrors. All of them read and write the same RegsList[2], so
            // none of them keeps a value of its own.
            Reg2_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_5.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg2_Live_6.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[2] });
            Reg3_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_5.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg3_Live_6.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[3] });
            Reg4_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });
            Reg4_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[4] });

            // Registers 5 and 6 each have two mirrors; the mirrors of register 6 carry the
            // suffixes _2 and _3 and both point at RegsList[6].
            Reg5_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });
            Reg5_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[5] });

            Reg6_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });
            Reg6_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[6] });

            // From register 7 onward, most registers have a single mirror, which is a one-to-one
            // copy of its RegsList entry.
            Reg7_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[7] });
            Reg8_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[8] });
            Reg9_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[9] });
            Reg10_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[10] });
            Reg11_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[11] });
            Reg12_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[12] });
            Reg13_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[13] });
            Reg14_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[14] });

            // Register 17 has two mirrors, and both stay in step through RegsList[17].
            Reg17_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg17_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[17] });
            Reg18_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[18] });
            Reg19_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[19] });
            Reg20_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[20] });
            Reg21_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[21] });
            Reg22_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[22] });
            Reg23_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[23] });
            Reg24_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[24] });
            Reg25_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[25] });
            Reg26_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[26] });
            Reg27_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[27] });
            Reg28_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[28] });
            Reg29_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[29] });
            Reg30_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[30] });
            Reg31_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[31] });

            Reg33_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[33] });

            Reg35_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[35] });
            Reg36_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
            Reg36_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
            Reg36_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
            Reg36_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[36] });
            // From here the register numbers are not in numeric order: 50, 56, 62 and 68 come
            // before 45. The order does not matter, because each binding is independent of the
            // others.
            Reg50_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[50] });
            Reg56_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[56] });
            Reg62_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[62] });
            Reg68_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[68] });
            Reg45_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[45] });
            Reg46_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[46] });
            Reg48_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[48] });
            Reg49_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[49] });
            Reg51_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[51] });
            Reg52_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[52] });
            Reg54_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[54] });
            Reg55_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[55] });
            Reg57_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[57] });
            Reg58_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[58] });
            Reg60_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[60] });
            Reg61_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[61] });
            Reg63_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[63] });
            Reg64_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[64] });
            Reg66_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[66] });
            Reg67_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[67] });
            Reg69_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[69] });
            Reg70_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[70] });
            Reg72_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[72] });
            // Registers 84 to 86 each feed four or five mirrors, so a value typed into any one of
            // them reaches the others through the shared RegsList entry.
            Reg84_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[84] });
            Reg84_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[84] });
            Reg84_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[84] });
            Reg84_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[84] });
            Reg85_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[85] });
            Reg85_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[85] });
            Reg85_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[85] });
            Reg85_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[85] });
            Reg86_Live.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86] });
            Reg86_Live_1.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86] });
            Reg86_Live_2.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86] });
            Reg86_Live_3.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86] });
            Reg86_Live_4.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = RegsList[86] });

			// This block repeats the same target list for Background, so each mirror's colour
			// follows the Background of the BackGround TextBox with the same register number.
			// Assigning a new Background to BackGround[n] recolours every mirror of register n at
			// once.
			Reg1_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            // Background does not bind two-way by default, so these bindings run one way only.
            // Assigning Background directly on a mirror in code replaces its binding, after which
            // that mirror no longer follows BackGround[n].
            Reg1_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg1_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg1_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg1_Live_5.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg1_Live_6.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[1] });
            Reg2_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_5.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg2_Live_6.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[2] });
            Reg3_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_5.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg3_Live_6.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[3] });
            Reg4_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
            Reg4_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
            Reg4_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });
            Reg4_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[4] });

            // This list has to match the Text block one for one: a mirror that appears in only one
            // block would show the right value with an unlinked colour, or the reverse.
            Reg5_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });
            Reg5_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[5] });

            Reg6_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });
            Reg6_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[6] });

            Reg7_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[7] });
            Reg8_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[8] });
            Reg9_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[9] });
            Reg10_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[10] });
            Reg11_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[11] });
            Reg12_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[12] });
            Reg13_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[13] });
            Reg14_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[14] });

            // Both mirrors of register 17 share the colour source BackGround[17], just as they
            // share the text source RegsList[17].
            Reg17_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
            Reg17_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[17] });
            Reg18_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[18] });
            Reg19_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[19] });
            Reg20_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[20] });
            Reg21_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[21] });
            Reg22_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[22] });
            Reg23_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[23] });
            Reg24_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[24] });
            Reg25_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[25] });
            Reg26_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[26] });
            Reg27_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[27] });
            Reg28_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[28] });
            Reg29_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[29] });
            Reg30_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[30] });
            Reg31_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[31] });

            Reg33_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[33] });

            Reg35_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[35] });
            // Register 36 has four mirrors, and all four take their colour from BackGround[36].
            Reg36_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            Reg36_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            Reg36_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            Reg36_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[36] });
            Reg50_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[50] });
            Reg56_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[56] });
            Reg62_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[62] });
            Reg68_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[68] });
            Reg45_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[45] });
            Reg46_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[46] });
            Reg48_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[48] });
            Reg49_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[49] });
            Reg51_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[51] });
            Reg52_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[52] });
            Reg54_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[54] });
            Reg55_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[55] });
            Reg57_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[57] });
            Reg58_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[58] });
            Reg60_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[60] });
            Reg61_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[61] });
            Reg63_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[63] });
            Reg64_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[64] });
            Reg66_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[66] });
            Reg67_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[67] });
            Reg69_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[69] });
            Reg70_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[70] });
            Reg72_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[72] });
            // As in the Text block, the four mirrors of register 84 share a single colour source,
            // BackGround[84].
            Reg84_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[84] });
            Reg84_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[84] });
            Reg84_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[84] });
            Reg84_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[84] });
            Reg85_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[85] });
            Reg85_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[85] });
            Reg85_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[85] });
            Reg85_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[85] });
            Reg86_Live.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[86] });
            Reg86_Live_1.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[86] });
            Reg86_Live_2.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[86] });
            Reg86_Live_3.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[86] });
            // This method chooses no colours; a mirror changes colour only when the Background of
            // the matching BackGround entry is assigned.
            Reg86_Live_4.SetBinding(TextBox.BackgroundProperty, new Binding("Background") { Source = BackGround[86] });
        }
    }
}
