/*
 * Wires the window's controls together with WPF data bindings built in code, all in one method
 * that must run after the named controls and the indexed control arrays have been filled. For each
 * Index from 1 to 4, one checkbox's IsChecked drives the IsEnabled state of that Index's settings
 * and calibration controls, and two more checkboxes gate the SamClock controls the same way.
 * Per-Index combo boxes are tied by SelectedIndex either to the shared Crystal[0] or to a
 * companion box, so a choice made in one place shows up in the others. The remaining bindings feed
 * the Reg<n>_Live_* text boxes their Text from RegsList[n] and their Background from
 * BackGround[n], using the same n for both, so each box shows one entry's value and colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace norvatec
{
    public partial class RX3702C_Function : Window
    {
        /// <summary>
        /// Builds every binding in a fixed sequence and returns nothing. It reads the control
        /// arrays and lists by index, so every element it touches has to exist before the call. An
        /// exception from any element access stops the method partway, and the bindings set before
        /// that point stay in place. Calling it a second time replaces each binding with an equal
        /// new one, because SetBinding on a property that already has a binding replaces it.
        /// </summary>
        private void ControlsBinding()
        {
            // Index runs 1 through 4 and never touches slot 0 of these arrays, so each array needs
            // at least five elements. Slot 0 of Crystal is used further down as the shared source
            // for the other four Crystal boxes.
            for (int Index = 1; Index <= 4; Index++)
            {
                // One Binding object is built per Index and handed to all of that Index's targets.
                // WPF allows a Binding to be shared like this because each SetBinding call creates
                // its own BindingExpression from it. Once the Binding has been used, it is sealed
                // and can no longer be modified.
                System.Windows.Data.Binding __Switch = new System.Windows.Data.Binding();
                // Source points at the checkbox object itself, so the binding resolves the same
                // way whatever DataContext the target controls inherit.
                __Switch.Source = Switch[Index];
                // IsChecked is a bool? and IsEnabled is a bool. With true or false the value
                // passes straight through, so checking Switch[2] enables every control listed
                // below for Index 2, and unchecking it disables them all at once.
                __Switch.Path = new PropertyPath("IsChecked");

                // No Mode is set, so each binding takes the target's default, which for IsEnabled
                // is one-way. The controls follow the switch, but nothing flows back to it.
                // Assigning IsEnabled on one of these controls in code replaces its binding, and
                // that control stops following the switch.
                LO[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                LO_Mode[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                // Crystal[Index] is gated here, and further down it also has its SelectedIndex
                // bound to Crystal[0]. The two bindings sit on different properties, so a disabled
                // Crystal box still changes its selection when Crystal[0] changes.
                Crystal[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                CenterFreq[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                BandWidth[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                OutputMode[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                OBFGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);

                // This second run of targets shares the same __Switch, so these gain-named
                // controls turn on and off together with the controls above them for the same
                // Index.
                AGC[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                Target[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                AngGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                DigGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                RFGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                IFAGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                PGAGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);

                // FilterMode, Crystal_Div and ADCGain are gated by the same switch. The blank
                // lines only group the calls; they do not change the order in which anything
                // happens.
                FilterMode[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                Crystal_Div[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                ADCGain[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);

                // MixCal_Switch and PhaseCal_Switch are themselves gated by Switch[Index], but in
                // this method they gate nothing else. MixCal and the *_I_RX and *_Q_RX boxes below
                // follow Switch[Index] directly, so unchecking MixCal_Switch alone leaves them
                // enabled.
                MixCal_Switch[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                PhaseCal_Switch[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                MixCal[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                MixCal_I_RX[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                MixCal_Q_RX[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                PhaseCal_I_RX[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                PhaseCal_Q_RX[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
                // RCTUNE_Offset_Allow is the last target in the group. A new per-Index control
                // that should obey Switch[Index] needs its own array with at least five slots and
                // another SetBinding line here that uses the same __Switch.
                RCTUNE_Offset_Allow[Index].SetBinding(UIElement.IsEnabledProperty, __Switch);
            }

            // The Binding("IsChecked") constructor sets Path directly, which is the shorter form
            // of the Path assignment used in the loop. This local variable has the same name as
            // the checkbox field, which is why the next line needs this. to reach the field.
            // Without it, Source would be the Binding object itself, and the IsChecked path would
            // not resolve on that object.
            System.Windows.Data.Binding SamClock_Switch = new System.Windows.Data.Binding("IsChecked");
            SamClock_Switch.Source = this.SamClock_Switch;
            // Crystal_Sam0, SamClock, SamClockMode and SamClockAuto are enabled only while the
            // SamClock_Switch checkbox is checked. All four share the one Binding object.
            Crystal_Sam0.SetBinding(UIElement.IsEnabledProperty, SamClock_Switch);
            SamClock.SetBinding(UIElement.IsEnabledProperty, SamClock_Switch);
            SamClockMode.SetBinding(UIElement.IsEnabledProperty, SamClock_Switch);
            SamClockAuto.SetBinding(UIElement.IsEnabledProperty, SamClock_Switch);

            // SamClockDrive follows SamClockAuto's IsChecked, not SamClock_Switch. When
            // SamClock_Switch is unchecked, SamClockAuto becomes disabled but keeps whatever
            // checked state it had, so SamClockDrive stays enabled or disabled according to that
            // last state.
            System.Windows.Data.Binding SamClockDrive_Auto = new System.Windows.Data.Binding("IsChecked");
            SamClockDrive_Auto.Source = SamClockAuto;
            SamClockDrive.SetBinding(UIElement.IsEnabledProperty, SamClockDrive_Auto);







            // Second pass over Index 1 to 4. A new Crystal_Binding is built on every pass even
            // though its Source is always Crystal[0]; the effect is the same as sharing one
            // Binding across all four targets.
            for (int Index = 1; Index <= 4; Index++)
            {
               
                // SelectedIndex on a ComboBox binds two-way by default, so this link runs in both
                // directions. Picking item 3 in Crystal[0] sets all four Crystal boxes to 3.
                // Picking item 1 in Crystal[2] writes 1 back to Crystal[0], which then pushes 1
                // out to Crystal[1], Crystal[3] and Crystal[4].
                System.Windows.Data.Binding Crystal_Binding = new System.Windows.Data.Binding("SelectedIndex");
                Crystal_Binding.Source = Crystal[0];

                // The boxes are matched by position, not by item. Crystal[0] and each
                // Crystal[Index] need their items in the same order for the same index to mean the
                // same choice.
                Crystal[Index] .SetBinding(ComboBox.SelectedIndexProperty, Crystal_Binding);

                // Crystal_Binding_Copy reads LO_Mode[Index], not a Crystal box. It makes
                // LO_Mode_Copy[Index] mirror LO_Mode[Index] for the same Index and has no link to
                // Crystal[0].
                System.Windows.Data.Binding Crystal_Binding_Copy = new System.Windows.Data.Binding("SelectedIndex");
                Crystal_Binding_Copy.Source = LO_Mode[Index];

                // This binding is also two-way by default: a choice made in LO_Mode_Copy[2] writes
                // back to LO_Mode[2], and the reverse holds too. LO_Mode is gated by Switch[Index]
                // in the first loop, but LO_Mode_Copy is not gated by anything in this method.
                LO_Mode_Copy[Index].SetBinding(ComboBox.SelectedIndexProperty, Crystal_Binding_Copy);

            }




            // From here on, each Reg<n>_Live_* TextBox gets its Text from the Text property of
            // RegsList[n]. When a register has several boxes, all of them bind to the same entry.
            // TextBox.Text binds two-way by default and writes to its source when the box loses
            // focus. So typing in Reg1_Live_03 and tabbing away sets RegsList[1].Text, and the
            // other five Reg1 boxes show the new text if RegsList[1] raises change notification
            // for Text.
            System.Windows.Data.Binding R1_L1Live = new System.Windows.Data.Binding("Text");
            // Each Binding in this block is used for exactly one box. The only thing its path
            // requires of RegsList[1] is a public Text property.
            R1_L1Live.Source = RegsList[1];

            // The box's Text is set from RegsList[1].Text as soon as the binding attaches, so any
            // Text given to Reg1_Live_01 in markup is replaced here.
            Reg1_Live_01.SetBinding(TextBox.TextProperty, R1_L1Live);

            System.Windows.Data.Binding R1_L2Live = new System.Windows.Data.Binding("Text");
            R1_L2Live.Source = RegsList[1];

            Reg1_Live_02.SetBinding(TextBox.TextProperty, R1_L2Live);

            System.Windows.Data.Binding R1_L3Live = new System.Windows.Data.Binding("Text");
            R1_L3Live.Source = RegsList[1];

            Reg1_Live_03.SetBinding(TextBox.TextProperty, R1_L3Live);

            System.Windows.Data.Binding R1_L4Live = new System.Windows.Data.Binding("Text");
            R1_L4Live.Source = RegsList[1];

            Reg1_Live_04.SetBinding(TextBox.TextProperty, R1_L4Live);

            System.Windows.Data.Binding R1_L5Live = new System.Windows.Data.Binding("Text");
            R1_L5Live.Source = RegsList[1];

            Reg1_Live_05.SetBinding(TextBox.TextProperty, R1_L5Live);

            System.Windows.Data.Binding R1_L6Live = new System.Windows.Data.Binding("Text");
            R1_L6Live.Source = RegsList[1];

            Reg1_Live_06.SetBinding(TextBox.TextProperty, R1_L6Live);


            // Register 2 also has six boxes, Reg2_Live_01 through Reg2_Live_06, and all of them
            // are fed by RegsList[2].
            System.Windows.Data.Binding R2_L1Live = new System.Windows.Data.Binding("Text");
            R2_L1Live.Source = RegsList[2];

            Reg2_Live_01.SetBinding(TextBox.TextProperty, R2_L1Live);

            System.Windows.Data.Binding R2_L2Live = new System.Windows.Data.Binding("Text");
            R2_L2Live.Source = RegsList[2];

            Reg2_Live_02.SetBinding(TextBox.TextProperty, R2_L2Live);

            System.Windows.Data.Binding R2_L3Live = new System.Windows.Data.Binding("Text");
            R2_L3Live.Source = RegsList[2];

            Reg2_Live_03.SetBinding(TextBox.TextProperty, R2_L3Live);

            System.Windows.Data.Binding R2_L4Live = new System.Windows.Data.Binding("Text");
            R2_L4Live.Source = RegsList[2];

            Reg2_Live_04.SetBinding(TextBox.TextProperty, R2_L4Live);

            System.Windows.Data.Binding R2_L5Live = new System.Windows.Data.Binding("Text");
            R2_L5Live.Source = RegsList[2];

            Reg2_Live_05.SetBinding(TextBox.TextProperty, R2_L5Live);

            System.Windows.Data.Binding R2_L6Live = new System.Windows.Data.Binding("Text");
            R2_L6Live.Source = RegsList[2];

            Reg2_Live_06.SetBinding(TextBox.TextProperty, R2_L6Live);


            // Register 3 has five boxes; no Reg3_Live_06 is bound.
            System.Windows.Data.Binding R3_L1Live = new System.Windows.Data.Binding("Text");
            R3_L1Live.Source = RegsList[3];

            Reg3_Live_01.SetBinding(TextBox.TextProperty, R3_L1Live);

            System.Windows.Data.Binding R3_L2Live = new System.Windows.Data.Binding("Text");
            R3_L2Live.Source = RegsList[3];

            Reg3_Live_02.SetBinding(TextBox.TextProperty, R3_L2Live);

            System.Windows.Data.Binding R3_L3Live = new System.Windows.Data.Binding("Text");
            R3_L3Live.Source = RegsList[3];

            Reg3_Live_03.SetBinding(TextBox.TextProperty, R3_L3Live);

            System.Windows.Data.Binding R3_L4Live = new System.Windows.Data.Binding("Text");
            R3_L4Live.Source = RegsList[3];

            Reg3_Live_04.SetBinding(TextBox.TextProperty, R3_L4Live);

            System.Windows.Data.Binding R3_L5Live = new System.Windows.Data.Binding("Text");
            R3_L5Live.Source = RegsList[3];

            Reg3_Live_05.SetBinding(TextBox.TextProperty, R3_L5Live);

            // Register 4 has four boxes, all fed by RegsList[4].
            System.Windows.Data.Binding R4_L1Live = new System.Windows.Data.Binding("Text");
            R4_L1Live.Source = RegsList[4];

            Reg4_Live_01.SetBinding(TextBox.TextProperty, R4_L1Live);

            System.Windows.Data.Binding R4_L2Live = new System.Windows.Data.Binding("Text");
            R4_L2Live.Source = RegsList[4];

            Reg4_Live_02.SetBinding(TextBox.TextProperty, R4_L2Live);

            System.Windows.Data.Binding R4_L3Live = new System.Windows.Data.Binding("Text");
            R4_L3Live.Source = RegsList[4];

            Reg4_Live_03.SetBinding(TextBox.TextProperty, R4_L3Live);

            System.Windows.Data.Binding R4_L4Live = new System.Windows.Data.Binding("Text");
            R4_L4Live.Source = RegsList[4];

            Reg4_Live_04.SetBinding(TextBox.TextProperty, R4_L4Live);


            // Register 5 has four boxes as well.
            System.Windows.Data.Binding R5_L1Live = new System.Windows.Data.Binding("Text");
            R5_L1Live.Source = RegsList[5];

            Reg5_Live_01.SetBinding(TextBox.TextProperty, R5_L1Live);

            System.Windows.Data.Binding R5_L2Live = new System.Windows.Data.Binding("Text");
            R5_L2Live.Source = RegsList[5];

            Reg5_Live_02.SetBinding(TextBox.TextProperty, R5_L2Live);

            System.Windows.Data.Binding R5_L3Live = new System.Windows.Data.Binding("Text");
            R5_L3Live.Source = RegsList[5];

            Reg5_Live_03.SetBinding(TextBox.TextProperty, R5_L3Live);

            System.Windows.Data.Binding R5_L4Live = new System.Windows.Data.Binding("Text");
            R5_L4Live.Source = RegsList[5];

            Reg5_Live_04.SetBinding(TextBox.TextProperty, R5_L4Live);


            // Registers 6 to 9 have two boxes each, bound in interleaved order: first the _01 box
            // for 6, 7, 8 and 9, then the _02 box for the same four. The order has no effect,
            // because every binding targets a different box.
            System.Windows.Data.Binding R6_L1Live = new System.Windows.Data.Binding("Text");
            R6_L1Live.Source = RegsList[6];

            Reg6_Live_01.SetBinding(TextBox.TextProperty, R6_L1Live);

            System.Windows.Data.Binding R7_L1Live = new System.Windows.Data.Binding("Text");
            R7_L1Live.Source = RegsList[7];

            Reg7_Live_01.SetBinding(TextBox.TextProperty, R7_L1Live);

            System.Windows.Data.Binding R8_L1Live = new System.Windows.Data.Binding("Text");
            R8_L1Live.Source = RegsList[8];

            Reg8_Live_01.SetBinding(TextBox.TextProperty, R8_L1Live);

            System.Windows.Data.Binding R9_L1Live = new System.Windows.Data.Binding("Text");
            R9_L1Live.Source = RegsList[9];

            Reg9_Live_01.SetBinding(TextBox.TextProperty, R9_L1Live);

            // These are the second boxes for registers 6 to 9, matching the _01 bindings above one
            // for one.
            System.Windows.Data.Binding R6_L2Live = new System.Windows.Data.Binding("Text");
            R6_L2Live.Source = RegsList[6];

            Reg6_Live_02.SetBinding(TextBox.TextProperty, R6_L2Live);

            System.Windows.Data.Binding R7_L2Live = new System.Windows.Data.Binding("Text");
            R7_L2Live.Source = RegsList[7];

            Reg7_Live_02.SetBinding(TextBox.TextProperty, R7_L2Live);

            System.Windows.Data.Binding R8_L2Live = new System.Windows.Data.Binding("Text");
            R8_L2Live.Source = RegsList[8];

            Reg8_Live_02.SetBinding(TextBox.TextProperty, R8_L2Live);

            System.Windows.Data.Binding R9_L2Live = new System.Windows.Data.Binding("Text");
            R9_L2Live.Source = RegsList[9];

            Reg9_Live_02.SetBinding(TextBox.TextProperty, R9_L2Live);

            // Index 10 is skipped, so RegsList[10] feeds no box in this method. Register 11 has a
            // single box.
            System.Windows.Data.Binding R11_L1Live = new System.Windows.Data.Binding("Text");
            R11_L1Live.Source = RegsList[11];

            Reg11_Live_01.SetBinding(TextBox.TextProperty, R11_L1Live);

            // From here the variable names stop matching their targets. R12_L2Live and R12_L3Live
            // bind Reg12_Live_01 and Reg12_Live_02, and R13_L4Live to R13_L6Live bind
            // Reg13_Live_01 to Reg13_Live_03. Only the Source index and the SetBinding target
            // decide what is shown; the local names mean nothing to WPF.
            System.Windows.Data.Binding R12_L2Live = new System.Windows.Data.Binding("Text");
            R12_L2Live.Source = RegsList[12];

            Reg12_Live_01.SetBinding(TextBox.TextProperty, R12_L2Live);

            System.Windows.Data.Binding R12_L3Live = new System.Windows.Data.Binding("Text");
            R12_L3Live.Source = RegsList[12];

            Reg12_Live_02.SetBinding(TextBox.TextProperty, R12_L3Live);

            System.Windows.Data.Binding R13_L4Live = new System.Windows.Data.Binding("Text");
            R13_L4Live.Source = RegsList[13];

            Reg13_Live_01.SetBinding(TextBox.TextProperty, R13_L4Live);

            System.Windows.Data.Binding R13_L5Live = new System.Windows.Data.Binding("Text");
            R13_L5Live.Source = RegsList[13];

            Reg13_Live_02.SetBinding(TextBox.TextProperty, R13_L5Live);

            System.Windows.Data.Binding R13_L6Live = new System.Windows.Data.Binding("Text");
            R13_L6Live.Source = RegsList[13];

            Reg13_Live_03.SetBinding(TextBox.TextProperty, R13_L6Live);


            // Index 14 is skipped. Register 15 has one box.
            System.Windows.Data.Binding R15_L1Live = new System.Windows.Data.Binding("Text");
            R15_L1Live.Source = RegsList[15];

            Reg15_Live_01.SetBinding(TextBox.TextProperty, R15_L1Live);

            // Register 16 has one box, Reg16_Live_01, bound through a variable named R16_L4Live.
            System.Windows.Data.Binding R16_L4Live = new System.Windows.Data.Binding("Text");
            R16_L4Live.Source = RegsList[16];

            Reg16_Live_01.SetBinding(TextBox.TextProperty, R16_L4Live);


            // Registers 17 through 25 each have exactly one box, Reg<n>_Live_01, bound to
            // RegsList[n].
            System.Windows.Data.Binding R17_L1Live = new System.Windows.Data.Binding("Text");
            R17_L1Live.Source = RegsList[17];

            Reg17_Live_01.SetBinding(TextBox.TextProperty, R17_L1Live);

            System.Windows.Data.Binding R18_L1Live = new System.Windows.Data.Binding("Text");
            R18_L1Live.Source = RegsList[18];

            Reg18_Live_01.SetBinding(TextBox.TextProperty, R18_L1Live);

            System.Windows.Data.Binding R19_L1Live = new System.Windows.Data.Binding("Text");
            R19_L1Live.Source = RegsList[19];

            Reg19_Live_01.SetBinding(TextBox.TextProperty, R19_L1Live);

            System.Windows.Data.Binding R20_L1Live = new System.Windows.Data.Binding("Text");
            R20_L1Live.Source = RegsList[20];

            Reg20_Live_01.SetBinding(TextBox.TextProperty, R20_L1Live);

            System.Windows.Data.Binding R21_L1Live = new System.Windows.Data.Binding("Text");
            R21_L1Live.Source = RegsList[21];

            Reg21_Live_01.SetBinding(TextBox.TextProperty, R21_L1Live);

            System.Windows.Data.Binding R22_L1Live = new System.Windows.Data.Binding("Text");
            R22_L1Live.Source = RegsList[22];

            Reg22_Live_01.SetBinding(TextBox.TextProperty, R22_L1Live);

            System.Windows.Data.Binding R23_L1Live = new System.Windows.Data.Binding("Text");
            R23_L1Live.Source = RegsList[23];

            Reg23_Live_01.SetBinding(TextBox.TextProperty, R23_L1Live);

            System.Windows.Data.Binding R24_L1Live = new System.Windows.Data.Binding("Text");
            R24_L1Live.Source = RegsList[24];

            Reg24_Live_01.SetBinding(TextBox.TextProperty, R24_L1Live);

            System.Windows.Data.Binding R25_L1Live = new System.Windows.Data.Binding("Text");
            R25_L1Live.Source = RegsList[25];

            Reg25_Live_01.SetBinding(TextBox.TextProperty, R25_L1Live);

            // Index 26 is skipped. Register 27 has four boxes, all fed by RegsList[27].
            System.Windows.Data.Binding R27_L1Live = new System.Windows.Data.Binding("Text");
            R27_L1Live.Source = RegsList[27];

            Reg27_Live_01.SetBinding(TextBox.TextProperty, R27_L1Live);

            System.Windows.Data.Binding R27_L2Live = new System.Windows.Data.Binding("Text");
            R27_L2Live.Source = RegsList[27];

            Reg27_Live_02.SetBinding(TextBox.TextProperty, R27_L2Live);

            System.Windows.Data.Binding R27_L3Live = new System.Windows.Data.Binding("Text");
            R27_L3Live.Source = RegsList[27];

            Reg27_Live_03.SetBinding(TextBox.TextProperty, R27_L3Live);

            System.Windows.Data.Binding R27_L4Live = new System.Windows.Data.Binding("Text");
            R27_L4Live.Source = RegsList[27];

            Reg27_Live_04.SetBinding(TextBox.TextProperty, R27_L4Live);

            // The indices jump from 27 to 35, so RegsList[28] through RegsList[34] feed no box.
            // Registers 35 and 36 have one box each.
            System.Windows.Data.Binding R35_L1Live = new System.Windows.Data.Binding("Text");
            R35_L1Live.Source = RegsList[35];

            Reg35_Live_01.SetBinding(TextBox.TextProperty, R35_L1Live);

            System.Windows.Data.Binding R36_L1Live = new System.Windows.Data.Binding("Text");
            R36_L1Live.Source = RegsList[36];

            Reg36_Live_01.SetBinding(TextBox.TextProperty, R36_L1Live);

            // Index 37 is skipped. Registers 38 to 42 have one box each.
            System.Windows.Data.Binding R38_L1Live = new System.Windows.Data.Binding("Text");
            R38_L1Live.Source = RegsList[38];

            Reg38_Live_01.SetBinding(TextBox.TextProperty, R38_L1Live);

            System.Windows.Data.Binding R39_L1Live = new System.Windows.Data.Binding("Text");
            R39_L1Live.Source = RegsList[39];

            Reg39_Live_01.SetBinding(TextBox.TextProperty, R39_L1Live);

            System.Windows.Data.Binding R40_L1Live = new System.Windows.Data.Binding("Text");
            R40_L1Live.Source = RegsList[40];

            Reg40_Live_01.SetBinding(TextBox.TextProperty, R40_L1Live);

            System.Windows.Data.Binding R41_L1Live = new System.Windows.Data.Binding("Text");
            R41_L1Live.Source = RegsList[41];

            Reg41_Live_01.SetBinding(TextBox.TextProperty, R41_L1Live);

            System.Windows.Data.Binding R42_L1Live = new System.Windows.Data.Binding("Text");
            R42_L1Live.Source = RegsList[42];

            Reg42_Live_01.SetBinding(TextBox.TextProperty, R42_L1Live);

            // Index 43 is skipped. Registers 44 to 48 have one box each.
            System.Windows.Data.Binding R44_L1Live = new System.Windows.Data.Binding("Text");
            R44_L1Live.Source = RegsList[44];

            Reg44_Live_01.SetBinding(TextBox.TextProperty, R44_L1Live);

            System.Windows.Data.Binding R45_L1Live = new System.Windows.Data.Binding("Text");
            R45_L1Live.Source = RegsList[45];

            Reg45_Live_01.SetBinding(TextBox.TextProperty, R45_L1Live);

            System.Windows.Data.Binding R46_L1Live = new System.Windows.Data.Binding("Text");
            R46_L1Live.Source = RegsList[46];

            Reg46_Live_01.SetBinding(TextBox.TextProperty, R46_L1Live);

            System.Windows.Data.Binding R47_L1Live = new System.Windows.Data.Binding("Text");
            R47_L1Live.Source = RegsList[47];

            Reg47_Live_01.SetBinding(TextBox.TextProperty, R47_L1Live);

            System.Windows.Data.Binding R48_L1Live = new System.Windows.Data.Binding("Text");
            R48_L1Live.Source = RegsList[48];

            Reg48_Live_01.SetBinding(TextBox.TextProperty, R48_L1Live);

            // Index 49 is skipped. Registers 50 to 54 have one box each.
            System.Windows.Data.Binding R50_L1Live = new System.Windows.Data.Binding("Text");
            R50_L1Live.Source = RegsList[50];

            Reg50_Live_01.SetBinding(TextBox.TextProperty, R50_L1Live);

            System.Windows.Data.Binding R51_L1Live = new System.Windows.Data.Binding("Text");
            R51_L1Live.Source = RegsList[51];

            Reg51_Live_01.SetBinding(TextBox.TextProperty, R51_L1Live);

            System.Windows.Data.Binding R52_L1Live = new System.Windows.Data.Binding("Text");
            R52_L1Live.Source = RegsList[52];

            Reg52_Live_01.SetBinding(TextBox.TextProperty, R52_L1Live);

            System.Windows.Data.Binding R53_L1Live = new System.Windows.Data.Binding("Text");
            R53_L1Live.Source = RegsList[53];

            Reg53_Live_01.SetBinding(TextBox.TextProperty, R53_L1Live);

            System.Windows.Data.Binding R54_L1Live = new System.Windows.Data.Binding("Text");
            R54_L1Live.Source = RegsList[54];

            Reg54_Live_01.SetBinding(TextBox.TextProperty, R54_L1Live);

            // Index 55 is skipped. Registers 56, 57 and 58 have one box each.
            System.Windows.Data.Binding R56_L1Live = new System.Windows.Data.Binding("Text");
            R56_L1Live.Source = RegsList[56];

            Reg56_Live_01.SetBinding(TextBox.TextProperty, R56_L1Live);

            System.Windows.Data.Binding R57_L1Live = new System.Windows.Data.Binding("Text");
            R57_L1Live.Source = RegsList[57];

            Reg57_Live_01.SetBinding(TextBox.TextProperty, R57_L1Live);

            System.Windows.Data.Binding R58_L1Live = new System.Windows.Data.Binding("Text");
            R58_L1Live.Source = RegsList[58];

            Reg58_Live_01.SetBinding(TextBox.TextProperty, R58_L1Live);

            // Index 59 is skipped, and after 60 the next index is 63, so RegsList[61] and
            // RegsList[62] feed no box.
            System.Windows.Data.Binding R60_L1Live = new System.Windows.Data.Binding("Text");
            R60_L1Live.Source = RegsList[60];

            Reg60_Live_01.SetBinding(TextBox.TextProperty, R60_L1Live);

            // Register 63 has four boxes, all fed by RegsList[63].
            System.Windows.Data.Binding R63_L1Live = new System.Windows.Data.Binding("Text");
            R63_L1Live.Source = RegsList[63];

            Reg63_Live_01.SetBinding(TextBox.TextProperty, R63_L1Live);

            System.Windows.Data.Binding R63_L2Live = new System.Windows.Data.Binding("Text");
            R63_L2Live.Source = RegsList[63];

            Reg63_Live_02.SetBinding(TextBox.TextProperty, R63_L2Live);

            System.Windows.Data.Binding R63_L3Live = new System.Windows.Data.Binding("Text");
            R63_L3Live.Source = RegsList[63];

            Reg63_Live_03.SetBinding(TextBox.TextProperty, R63_L3Live);

            System.Windows.Data.Binding R63_L4Live = new System.Windows.Data.Binding("Text");
            R63_L4Live.Source = RegsList[63];

            Reg63_Live_04.SetBinding(TextBox.TextProperty, R63_L4Live);

            // Register 64 has four boxes.
            System.Windows.Data.Binding R64_L1Live = new System.Windows.Data.Binding("Text");
            R64_L1Live.Source = RegsList[64];

            Reg64_Live_01.SetBinding(TextBox.TextProperty, R64_L1Live);

            System.Windows.Data.Binding R64_L2Live = new System.Windows.Data.Binding("Text");
            R64_L2Live.Source = RegsList[64];

            Reg64_Live_02.SetBinding(TextBox.TextProperty, R64_L2Live);

            System.Windows.Data.Binding R64_L3Live = new System.Windows.Data.Binding("Text");
            R64_L3Live.Source = RegsList[64];

            Reg64_Live_03.SetBinding(TextBox.TextProperty, R64_L3Live);

            System.Windows.Data.Binding R64_L4Live = new System.Windows.Data.Binding("Text");
            R64_L4Live.Source = RegsList[64];

            Reg64_Live_04.SetBinding(TextBox.TextProperty, R64_L4Live);

            // Register 65 has five boxes, more than any register except 1 and 2.
            System.Windows.Data.Binding R65_L1Live = new System.Windows.Data.Binding("Text");
            R65_L1Live.Source = RegsList[65];

            Reg65_Live_01.SetBinding(TextBox.TextProperty, R65_L1Live);

            System.Windows.Data.Binding R65_L2Live = new System.Windows.Data.Binding("Text");
            R65_L2Live.Source = RegsList[65];

            Reg65_Live_02.SetBinding(TextBox.TextProperty, R65_L2Live);

            System.Windows.Data.Binding R65_L3Live = new System.Windows.Data.Binding("Text");
            R65_L3Live.Source = RegsList[65];

            Reg65_Live_03.SetBinding(TextBox.TextProperty, R65_L3Live);

            System.Windows.Data.Binding R65_L4Live = new System.Windows.Data.Binding("Text");
            R65_L4Live.Source = RegsList[65];

            Reg65_Live_04.SetBinding(TextBox.TextProperty, R65_L4Live);

            System.Windows.Data.Binding R65_L5Live = new System.Windows.Data.Binding("Text");
            R65_L5Live.Source = RegsList[65];

            Reg65_Live_05.SetBinding(TextBox.TextProperty, R65_L5Live);

            // The indices jump from 65 to 75. Registers 75 to 82 take one box each, except 77 and
            // 79, which have two.
            System.Windows.Data.Binding R75_L1Live = new System.Windows.Data.Binding("Text");
            R75_L1Live.Source = RegsList[75];

            Reg75_Live_01.SetBinding(TextBox.TextProperty, R75_L1Live);

            System.Windows.Data.Binding R76_L1Live = new System.Windows.Data.Binding("Text");
            R76_L1Live.Source = RegsList[76];

            Reg76_Live_01.SetBinding(TextBox.TextProperty, R76_L1Live);

            System.Windows.Data.Binding R77_L1Live = new System.Windows.Data.Binding("Text");
            R77_L1Live.Source = RegsList[77];

            Reg77_Live_01.SetBinding(TextBox.TextProperty, R77_L1Live);

            System.Windows.Data.Binding R77_L2Live = new System.Windows.Data.Binding("Text");
            R77_L2Live.Source = RegsList[77];

            Reg77_Live_02.SetBinding(TextBox.TextProperty, R77_L2Live);

            System.Windows.Data.Binding R78_L1Live = new System.Windows.Data.Binding("Text");
            R78_L1Live.Source = RegsList[78];

            Reg78_Live_01.SetBinding(TextBox.TextProperty, R78_L1Live);

            System.Windows.Data.Binding R79_L1Live = new System.Windows.Data.Binding("Text");
            R79_L1Live.Source = RegsList[79];

            Reg79_Live_01.SetBinding(TextBox.TextProperty, R79_L1Live);

            System.Windows.Data.Binding R79_L2Live = new System.Windows.Data.Binding("Text");
            R79_L2Live.Source = RegsList[79];

            Reg79_Live_02.SetBinding(TextBox.TextProperty, R79_L2Live);

            System.Windows.Data.Binding R80_L1Live = new System.Windows.Data.Binding("Text");
            R80_L1Live.Source = RegsList[80];

            Reg80_Live_01.SetBinding(TextBox.TextProperty, R80_L1Live);

            System.Windows.Data.Binding R81_L1Live = new System.Windows.Data.Binding("Text");
            R81_L1Live.Source = RegsList[81];

            Reg81_Live_01.SetBinding(TextBox.TextProperty, R81_L1Live);

            // RegsList[82] is the highest index read, so RegsList has to hold an entry at index
            // 82. If that access throws, the method stops before any Background binding below is
            // made.
            System.Windows.Data.Binding R82_L1Live = new System.Windows.Data.Binding("Text");
            R82_L1Live.Source = RegsList[82];

            Reg82_Live_01.SetBinding(TextBox.TextProperty, R82_L1Live);









            // The Background bindings cover exactly the same boxes as the Text bindings above.
            // Each Reg<n>_Live box takes its Background from BackGround[n].Background, so its
            // colour and its text always come from the same n. The mode is one-way, the default
            // for Background, so the boxes follow their source but never write back to it.
            System.Windows.Data.Binding R1_L1Live_Background = new System.Windows.Data.Binding("Background");
            // The path requires BackGround[1] to expose a Background property. Its value reaches
            // the box only if it can be used as a Brush.
            R1_L1Live_Background.Source = BackGround[1];

            // TextBox.BackgroundProperty is the Control.BackgroundProperty it inherits. A
            // Background given to the box in markup is replaced by this binding, and assigning
            // Background in code later removes the binding.
            Reg1_Live_01.SetBinding(TextBox.BackgroundProperty, R1_L1Live_Background);

            System.Windows.Data.Binding R1_L2Live_Background = new System.Windows.Data.Binding("Background");
            R1_L2Live_Background.Source = BackGround[1];

            Reg1_Live_02.SetBinding(TextBox.BackgroundProperty, R1_L2Live_Background);

            System.Windows.Data.Binding R1_L3Live_Background = new System.Windows.Data.Binding("Background");
            R1_L3Live_Background.Source = BackGround[1];

            Reg1_Live_03.SetBinding(TextBox.BackgroundProperty, R1_L3Live_Background);

            System.Windows.Data.Binding R1_L4Live_Background = new System.Windows.Data.Binding("Background");
            R1_L4Live_Background.Source = BackGround[1];

            Reg1_Live_04.SetBinding(TextBox.BackgroundProperty, R1_L4Live_Background);

            System.Windows.Data.Binding R1_L5Live_Background = new System.Windows.Data.Binding("Background");
            R1_L5Live_Background.Source = BackGround[1];

            Reg1_Live_05.SetBinding(TextBox.BackgroundProperty, R1_L5Live_Background);

            System.Windows.Data.Binding R1_L6Live_Background = new System.Windows.Data.Binding("Background");
            R1_L6Live_Background.Source = BackGround[1];

            Reg1_Live_06.SetBinding(TextBox.BackgroundProperty, R1_L6Live_Background);


            // Register 2's six boxes all read BackGround[2], so they change colour together
            // whenever that entry's Background changes and raises notification.
            System.Windows.Data.Binding R2_L1Live_Background = new System.Windows.Data.Binding("Background");
            R2_L1Live_Background.Source = BackGround[2];

            Reg2_Live_01.SetBinding(TextBox.BackgroundProperty, R2_L1Live_Background);

            System.Windows.Data.Binding R2_L2Live_Background = new System.Windows.Data.Binding("Background");
            R2_L2Live_Background.Source = BackGround[2];

            Reg2_Live_02.SetBinding(TextBox.BackgroundProperty, R2_L2Live_Background);

            System.Windows.Data.Binding R2_L3Live_Background = new System.Windows.Data.Binding("Background");
            R2_L3Live_Background.Source = BackGround[2];

            Reg2_Live_03.SetBinding(TextBox.BackgroundProperty, R2_L3Live_Background);

            System.Windows.Data.Binding R2_L4Live_Background = new System.Windows.Data.Binding("Background");
            R2_L4Live_Background.Source = BackGround[2];

            Reg2_Live_04.SetBinding(TextBox.BackgroundProperty, R2_L4Live_Background);

            System.Windows.Data.Binding R2_L5Live_Background = new System.Windows.Data.Binding("Background");
            R2_L5Live_Background.Source = BackGround[2];

            Reg2_Live_05.SetBinding(TextBox.BackgroundProperty, R2_L5Live_Background);

            System.Windows.Data.Binding R2_L6Live_Background = new System.Windows.Data.Binding("Background");
            R2_L6Live_Background.Source = BackGround[2];

            Reg2_Live_06.SetBinding(TextBox.BackgroundProperty, R2_L6Live_Background);


            // Register 3 has five boxes, all reading BackGround[3].
            System.Windows.Data.Binding R3_L1Live_Background = new System.Windows.Data.Binding("Background");
            R3_L1Live_Background.Source = BackGround[3];

            Reg3_Live_01.SetBinding(TextBox.BackgroundProperty, R3_L1Live_Background);

            System.Windows.Data.Binding R3_L2Live_Background = new System.Windows.Data.Binding("Background");
            R3_L2Live_Background.Source = BackGround[3];

            Reg3_Live_02.SetBinding(TextBox.BackgroundProperty, R3_L2Live_Background);

            System.Windows.Data.Binding R3_L3Live_Background = new System.Windows.Data.Binding("Background");
            R3_L3Live_Background.Source = BackGround[3];

            Reg3_Live_03.SetBinding(TextBox.BackgroundProperty, R3_L3Live_Background);

            System.Windows.Data.Binding R3_L4Live_Background = new System.Windows.Data.Binding("Background");
            R3_L4Live_Background.Source = BackGround[3];

            Reg3_Live_04.SetBinding(TextBox.BackgroundProperty, R3_L4Live_Background);

            System.Windows.Data.Binding R3_L5Live_Background = new System.Windows.Data.Binding("Background");
            R3_L5Live_Background.Source = BackGround[3];

            Reg3_Live_05.SetBinding(TextBox.BackgroundProperty, R3_L5Live_Background);

            // Register 4 has four boxes, all reading BackGround[4].
            System.Windows.Data.Binding R4_L1Live_Background = new System.Windows.Data.Binding("Background");
            R4_L1Live_Background.Source = BackGround[4];

            Reg4_Live_01.SetBinding(TextBox.BackgroundProperty, R4_L1Live_Background);

            System.Windows.Data.Binding R4_L2Live_Background = new System.Windows.Data.Binding("Background");
            R4_L2Live_Background.Source = BackGround[4];

            Reg4_Live_02.SetBinding(TextBox.BackgroundProperty, R4_L2Live_Background);

            System.Windows.Data.Binding R4_L3Live_Background = new System.Windows.Data.Binding("Background");
            R4_L3Live_Background.Source = BackGround[4];

            Reg4_Live_03.SetBinding(TextBox.BackgroundProperty, R4_L3Live_Background);

            System.Windows.Data.Binding R4_L4Live_Background = new System.Windows.Data.Binding("Background");
            R4_L4Live_Background.Source = BackGround[4];

            Reg4_Live_04.SetBinding(TextBox.BackgroundProperty, R4_L4Live_Background);


            // Register 5 has four boxes, all reading BackGround[5].
            System.Windows.Data.Binding R5_L1Live_Background = new System.Windows.Data.Binding("Background");
            R5_L1Live_Background.Source = BackGround[5];

            Reg5_Live_01.SetBinding(TextBox.BackgroundProperty, R5_L1Live_Background);

            System.Windows.Data.Binding R5_L2Live_Background = new System.Windows.Data.Binding("Background");
            R5_L2Live_Background.Source = BackGround[5];

            Reg5_Live_02.SetBinding(TextBox.BackgroundProperty, R5_L2Live_Background);

            System.Windows.Data.Binding R5_L3Live_Background = new System.Windows.Data.Binding("Background");
            R5_L3Live_Background.Source = BackGround[5];

            Reg5_Live_03.SetBinding(TextBox.BackgroundProperty, R5_L3Live_Background);

            System.Windows.Data.Binding R5_L4Live_Background = new System.Windows.Data.Binding("Background");
            R5_L4Live_Background.Source = BackGround[5];

            Reg5_Live_04.SetBinding(TextBox.BackgroundProperty, R5_L4Live_Background);


            // Registers 6 to 9 use the same interleaved order as the Text block: first the _01 box
            // for each, then the _02 box.
            System.Windows.Data.Binding R6_L1Live_Background = new System.Windows.Data.Binding("Background");
            R6_L1Live_Background.Source = BackGround[6];

            Reg6_Live_01.SetBinding(TextBox.BackgroundProperty, R6_L1Live_Background);

            System.Windows.Data.Binding R7_L1Live_Background = new System.Windows.Data.Binding("Background");
            R7_L1Live_Background.Source = BackGround[7];

            Reg7_Live_01.SetBinding(TextBox.BackgroundProperty, R7_L1Live_Background);

            System.Windows.Data.Binding R8_L1Live_Background = new System.Windows.Data.Binding("Background");
            R8_L1Live_Background.Source = BackGround[8];

            Reg8_Live_01.SetBinding(TextBox.BackgroundProperty, R8_L1Live_Background);

            System.Windows.Data.Binding R9_L1Live_Background = new System.Windows.Data.Binding("Background");
            R9_L1Live_Background.Source = BackGround[9];

            Reg9_Live_01.SetBinding(TextBox.BackgroundProperty, R9_L1Live_Background);

            // These are the second boxes for registers 6 to 9, each reading the same BackGround
            // entry as its _01 box.
            System.Windows.Data.Binding R6_L2Live_Background = new System.Windows.Data.Binding("Background");
            R6_L2Live_Background.Source = BackGround[6];

            Reg6_Live_02.SetBinding(TextBox.BackgroundProperty, R6_L2Live_Background);

            System.Windows.Data.Binding R7_L2Live_Background = new System.Windows.Data.Binding("Background");
            R7_L2Live_Background.Source = BackGround[7];

            Reg7_Live_02.SetBinding(TextBox.BackgroundProperty, R7_L2Live_Background);

            System.Windows.Data.Binding R8_L2Live_Background = new System.Windows.Data.Binding("Background");
            R8_L2Live_Background.Source = BackGround[8];

            Reg8_Live_02.SetBinding(TextBox.BackgroundProperty, R8_L2Live_Background);

            System.Windows.Data.Binding R9_L2Live_Background = new System.Windows.Data.Binding("Background");
            R9_L2Live_Background.Source = BackGround[9];

            Reg9_Live_02.SetBinding(TextBox.BackgroundProperty, R9_L2Live_Background);

            // Index 10 is skipped here too, matching the Text block, so no box takes its colour
            // from BackGround[10].
            System.Windows.Data.Binding R11_L1Live_Background = new System.Windows.Data.Binding("Background");
            R11_L1Live_Background.Source = BackGround[11];

            Reg11_Live_01.SetBinding(TextBox.BackgroundProperty, R11_L1Live_Background);

            // As in the Text block, the variable names do not match their targets:
            // R12_L2Live_Background drives Reg12_Live_01, and R13_L4Live_Background drives
            // Reg13_Live_01.
            System.Windows.Data.Binding R12_L2Live_Background = new System.Windows.Data.Binding("Background");
            R12_L2Live_Background.Source = BackGround[12];

            Reg12_Live_01.SetBinding(TextBox.BackgroundProperty, R12_L2Live_Background);

            System.Windows.Data.Binding R12_L3Live_Background = new System.Windows.Data.Binding("Background");
            R12_L3Live_Background.Source = BackGround[12];

            Reg12_Live_02.SetBinding(TextBox.BackgroundProperty, R12_L3Live_Background);

            System.Windows.Data.Binding R13_L4Live_Background = new System.Windows.Data.Binding("Background");
            R13_L4Live_Background.Source = BackGround[13];

            Reg13_Live_01.SetBinding(TextBox.BackgroundProperty, R13_L4Live_Background);

            System.Windows.Data.Binding R13_L5Live_Background = new System.Windows.Data.Binding("Background");
            R13_L5Live_Background.Source = BackGround[13];

            Reg13_Live_02.SetBinding(TextBox.BackgroundProperty, R13_L5Live_Background);

            System.Windows.Data.Binding R13_L6Live_Background = new System.Windows.Data.Binding("Background");
            R13_L6Live_Background.Source = BackGround[13];

            Reg13_Live_03.SetBinding(TextBox.BackgroundProperty, R13_L6Live_Background);


            // Index 14 is skipped. Registers 15 and 16 have one box each, and register 16's box is
            // bound through a variable named R16_L4Live_Background.
            System.Windows.Data.Binding R15_L1Live_Background = new System.Windows.Data.Binding("Background");
            R15_L1Live_Background.Source = BackGround[15];

            Reg15_Live_01.SetBinding(TextBox.BackgroundProperty, R15_L1Live_Background);

            System.Windows.Data.Binding R16_L4Live_Background = new System.Windows.Data.Binding("Background");
            R16_L4Live_Background.Source = BackGround[16];

            Reg16_Live_01.SetBinding(TextBox.BackgroundProperty, R16_L4Live_Background);


            // Registers 17 through 25 take their colour from BackGround[17] through
            // BackGround[25], one box each.
            System.Windows.Data.Binding R17_L1Live_Background = new System.Windows.Data.Binding("Background");
            R17_L1Live_Background.Source = BackGround[17];

            Reg17_Live_01.SetBinding(TextBox.BackgroundProperty, R17_L1Live_Background);

            System.Windows.Data.Binding R18_L1Live_Background = new System.Windows.Data.Binding("Background");
            R18_L1Live_Background.Source = BackGround[18];

            Reg18_Live_01.SetBinding(TextBox.BackgroundProperty, R18_L1Live_Background);

            System.Windows.Data.Binding R19_L1Live_Background = new System.Windows.Data.Binding("Background");
            R19_L1Live_Background.Source = BackGround[19];

            Reg19_Live_01.SetBinding(TextBox.BackgroundProperty, R19_L1Live_Background);

            System.Windows.Data.Binding R20_L1Live_Background = new System.Windows.Data.Binding("Background");
            R20_L1Live_Background.Source = BackGround[20];

            Reg20_Live_01.SetBinding(TextBox.BackgroundProperty, R20_L1Live_Background);

            System.Windows.Data.Binding R21_L1Live_Background = new System.Windows.Data.Binding("Background");
            R21_L1Live_Background.Source = BackGround[21];

            Reg21_Live_01.SetBinding(TextBox.BackgroundProperty, R21_L1Live_Background);

            System.Windows.Data.Binding R22_L1Live_Background = new System.Windows.Data.Binding("Background");
            R22_L1Live_Background.Source = BackGround[22];

            Reg22_Live_01.SetBinding(TextBox.BackgroundProperty, R22_L1Live_Background);

            System.Windows.Data.Binding R23_L1Live_Background = new System.Windows.Data.Binding("Background");
            R23_L1Live_Background.Source = BackGround[23];

            Reg23_Live_01.SetBinding(TextBox.BackgroundProperty, R23_L1Live_Background);

            System.Windows.Data.Binding R24_L1Live_Background = new System.Windows.Data.Binding("Background");
            R24_L1Live_Background.Source = BackGround[24];

            Reg24_Live_01.SetBinding(TextBox.BackgroundProperty, R24_L1Live_Background);

            System.Windows.Data.Binding R25_L1Live_Background = new System.Windows.Data.Binding("Background");
            R25_L1Live_Background.Source = BackGround[25];

            Reg25_Live_01.SetBinding(TextBox.BackgroundProperty, R25_L1Live_Background);

            // Index 26 is skipped. Register 27's four boxes all read BackGround[27].
            System.Windows.Data.Binding R27_L1Live_Background = new System.Windows.Data.Binding("Background");
            R27_L1Live_Background.Source = BackGround[27];

            Reg27_Live_01.SetBinding(TextBox.BackgroundProperty, R27_L1Live_Background);

            System.Windows.Data.Binding R27_L2Live_Background = new System.Windows.Data.Binding("Background");
            R27_L2Live_Background.Source = BackGround[27];

            Reg27_Live_02.SetBinding(TextBox.BackgroundProperty, R27_L2Live_Background);

            System.Windows.Data.Binding R27_L3Live_Background = new System.Windows.Data.Binding("Background");
            R27_L3Live_Background.Source = BackGround[27];

            Reg27_Live_03.SetBinding(TextBox.BackgroundProperty, R27_L3Live_Background);

            System.Windows.Data.Binding R27_L4Live_Background = new System.Windows.Data.Binding("Background");
            R27_L4Live_Background.Source = BackGround[27];

            Reg27_Live_04.SetBinding(TextBox.BackgroundProperty, R27_L4Live_Background);

            // The indices jump from 27 to 35. The single-box registers that follow skip 37, 43,
            // 49, 55 and 59, the same gaps as in the Text block.
            System.Windows.Data.Binding R35_L1Live_Background = new System.Windows.Data.Binding("Background");
            R35_L1Live_Background.Source = BackGround[35];

            Reg35_Live_01.SetBinding(TextBox.BackgroundProperty, R35_L1Live_Background);

            System.Windows.Data.Binding R36_L1Live_Background = new System.Windows.Data.Binding("Background");
            R36_L1Live_Background.Source = BackGround[36];

            Reg36_Live_01.SetBinding(TextBox.BackgroundProperty, R36_L1Live_Background);

            System.Windows.Data.Binding R38_L1Live_Background = new System.Windows.Data.Binding("Background");
            R38_L1Live_Background.Source = BackGround[38];

            Reg38_Live_01.SetBinding(TextBox.BackgroundProperty, R38_L1Live_Background);

            System.Windows.Data.Binding R39_L1Live_Background = new System.Windows.Data.Binding("Background");
            R39_L1Live_Background.Source = BackGround[39];

            Reg39_Live_01.SetBinding(TextBox.BackgroundProperty, R39_L1Live_Background);

            System.Windows.Data.Binding R40_L1Live_Background = new System.Windows.Data.Binding("Background");
            R40_L1Live_Background.Source = BackGround[40];

            Reg40_Live_01.SetBinding(TextBox.BackgroundProperty, R40_L1Live_Background);

            System.Windows.Data.Binding R41_L1Live_Background = new System.Windows.Data.Binding("Background");
            R41_L1Live_Background.Source = BackGround[41];

            Reg41_Live_01.SetBinding(TextBox.BackgroundProperty, R41_L1Live_Background);

            System.Windows.Data.Binding R42_L1Live_Background = new System.Windows.Data.Binding("Background");
            R42_L1Live_Background.Source = BackGround[42];

            Reg42_Live_01.SetBinding(TextBox.BackgroundProperty, R42_L1Live_Background);

            System.Windows.Data.Binding R44_L1Live_Background = new System.Windows.Data.Binding("Background");
            R44_L1Live_Background.Source = BackGround[44];

            Reg44_Live_01.SetBinding(TextBox.BackgroundProperty, R44_L1Live_Background);

            System.Windows.Data.Binding R45_L1Live_Background = new System.Windows.Data.Binding("Background");
            R45_L1Live_Background.Source = BackGround[45];

            Reg45_Live_01.SetBinding(TextBox.BackgroundProperty, R45_L1Live_Background);

            System.Windows.Data.Binding R46_L1Live_Background = new System.Windows.Data.Binding("Background");
            R46_L1Live_Background.Source = BackGround[46];

            Reg46_Live_01.SetBinding(TextBox.BackgroundProperty, R46_L1Live_Background);

            System.Windows.Data.Binding R47_L1Live_Background = new System.Windows.Data.Binding("Background");
            R47_L1Live_Background.Source = BackGround[47];

            Reg47_Live_01.SetBinding(TextBox.BackgroundProperty, R47_L1Live_Background);

            System.Windows.Data.Binding R48_L1Live_Background = new System.Windows.Data.Binding("Background");
            R48_L1Live_Background.Source = BackGround[48];

            Reg48_Live_01.SetBinding(TextBox.BackgroundProperty, R48_L1Live_Background);

            System.Windows.Data.Binding R50_L1Live_Background = new System.Windows.Data.Binding("Background");
            R50_L1Live_Background.Source = BackGround[50];

            Reg50_Live_01.SetBinding(TextBox.BackgroundProperty, R50_L1Live_Background);

            System.Windows.Data.Binding R51_L1Live_Background = new System.Windows.Data.Binding("Background");
            R51_L1Live_Background.Source = BackGround[51];

            Reg51_Live_01.SetBinding(TextBox.BackgroundProperty, R51_L1Live_Background);

            System.Windows.Data.Binding R52_L1Live_Background = new System.Windows.Data.Binding("Background");
            R52_L1Live_Background.Source = BackGround[52];

            Reg52_Live_01.SetBinding(TextBox.BackgroundProperty, R52_L1Live_Background);

            System.Windows.Data.Binding R53_L1Live_Background = new System.Windows.Data.Binding("Background");
            R53_L1Live_Background.Source = BackGround[53];

            Reg53_Live_01.SetBinding(TextBox.BackgroundProperty, R53_L1Live_Background);

            System.Windows.Data.Binding R54_L1Live_Background = new System.Windows.Data.Binding("Background");
            R54_L1Live_Background.Source = BackGround[54];

            Reg54_Live_01.SetBinding(TextBox.BackgroundProperty, R54_L1Live_Background);

            System.Windows.Data.Binding R56_L1Live_Background = new System.Windows.Data.Binding("Background");
            R56_L1Live_Background.Source = BackGround[56];

            Reg56_Live_01.SetBinding(TextBox.BackgroundProperty, R56_L1Live_Background);

            System.Windows.Data.Binding R57_L1Live_Background = new System.Windows.Data.Binding("Background");
            R57_L1Live_Background.Source = BackGround[57];

            Reg57_Live_01.SetBinding(TextBox.BackgroundProperty, R57_L1Live_Background);

            System.Windows.Data.Binding R58_L1Live_Background = new System.Windows.Data.Binding("Background");
            R58_L1Live_Background.Source = BackGround[58];

            Reg58_Live_01.SetBinding(TextBox.BackgroundProperty, R58_L1Live_Background);

            System.Windows.Data.Binding R60_L1Live_Background = new System.Windows.Data.Binding("Background");
            R60_L1Live_Background.Source = BackGround[60];

            Reg60_Live_01.SetBinding(TextBox.BackgroundProperty, R60_L1Live_Background);

            // Registers 63 and 64 have four boxes each.
            System.Windows.Data.Binding R63_L1Live_Background = new System.Windows.Data.Binding("Background");
            R63_L1Live_Background.Source = BackGround[63];

            Reg63_Live_01.SetBinding(TextBox.BackgroundProperty, R63_L1Live_Background);

            System.Windows.Data.Binding R63_L2Live_Background = new System.Windows.Data.Binding("Background");
            R63_L2Live_Background.Source = BackGround[63];

            Reg63_Live_02.SetBinding(TextBox.BackgroundProperty, R63_L2Live_Background);

            System.Windows.Data.Binding R63_L3Live_Background = new System.Windows.Data.Binding("Background");
            R63_L3Live_Background.Source = BackGround[63];

            Reg63_Live_03.SetBinding(TextBox.BackgroundProperty, R63_L3Live_Background);

            System.Windows.Data.Binding R63_L4Live_Background = new System.Windows.Data.Binding("Background");
            R63_L4Live_Background.Source = BackGround[63];

            Reg63_Live_04.SetBinding(TextBox.BackgroundProperty, R63_L4Live_Background);

            System.Windows.Data.Binding R64_L1Live_Background = new System.Windows.Data.Binding("Background");
            R64_L1Live_Background.Source = BackGround[64];

            Reg64_Live_01.SetBinding(TextBox.BackgroundProperty, R64_L1Live_Background);

            System.Windows.Data.Binding R64_L2Live_Background = new System.Windows.Data.Binding("Background");
            R64_L2Live_Background.Source = BackGround[64];

            Reg64_Live_02.SetBinding(TextBox.BackgroundProperty, R64_L2Live_Background);

            System.Windows.Data.Binding R64_L3Live_Background = new System.Windows.Data.Binding("Background");
            R64_L3Live_Background.Source = BackGround[64];

            Reg64_Live_03.SetBinding(TextBox.BackgroundProperty, R64_L3Live_Background);

            System.Windows.Data.Binding R64_L4Live_Background = new System.Windows.Data.Binding("Background");
            R64_L4Live_Background.Source = BackGround[64];

            Reg64_Live_04.SetBinding(TextBox.BackgroundProperty, R64_L4Live_Background);

            // Register 65 has five boxes, all reading BackGround[65].
            System.Windows.Data.Binding R65_L1Live_Background = new System.Windows.Data.Binding("Background");
            R65_L1Live_Background.Source = BackGround[65];

            Reg65_Live_01.SetBinding(TextBox.BackgroundProperty, R65_L1Live_Background);

            System.Windows.Data.Binding R65_L2Live_Background = new System.Windows.Data.Binding("Background");
            R65_L2Live_Background.Source = BackGround[65];

            Reg65_Live_02.SetBinding(TextBox.BackgroundProperty, R65_L2Live_Background);

            System.Windows.Data.Binding R65_L3Live_Background = new System.Windows.Data.Binding("Background");
            R65_L3Live_Background.Source = BackGround[65];

            Reg65_Live_03.SetBinding(TextBox.BackgroundProperty, R65_L3Live_Background);

            System.Windows.Data.Binding R65_L4Live_Background = new System.Windows.Data.Binding("Background");
            R65_L4Live_Background.Source = BackGround[65];

            Reg65_Live_04.SetBinding(TextBox.BackgroundProperty, R65_L4Live_Background);

            System.Windows.Data.Binding R65_L5Live_Background = new System.Windows.Data.Binding("Background");
            R65_L5Live_Background.Source = BackGround[65];

            Reg65_Live_05.SetBinding(TextBox.BackgroundProperty, R65_L5Live_Background);

            // Registers 75 to 82 have one box each, except 77 and 79, which have two, matching
            // their Text bindings.
            System.Windows.Data.Binding R75_L1Live_Background = new System.Windows.Data.Binding("Background");
            R75_L1Live_Background.Source = BackGround[75];

            Reg75_Live_01.SetBinding(TextBox.BackgroundProperty, R75_L1Live_Background);

            System.Windows.Data.Binding R76_L1Live_Background = new System.Windows.Data.Binding("Background");
            R76_L1Live_Background.Source = BackGround[76];

            Reg76_Live_01.SetBinding(TextBox.BackgroundProperty, R76_L1Live_Background);

            System.Windows.Data.Binding R77_L1Live_Background = new System.Windows.Data.Binding("Background");
            R77_L1Live_Background.Source = BackGround[77];

            Reg77_Live_01.SetBinding(TextBox.BackgroundProperty, R77_L1Live_Background);

            System.Windows.Data.Binding R77_L2Live_Background = new System.Windows.Data.Binding("Background");
            R77_L2Live_Background.Source = BackGround[77];

            Reg77_Live_02.SetBinding(TextBox.BackgroundProperty, R77_L2Live_Background);

            System.Windows.Data.Binding R78_L1Live_Background = new System.Windows.Data.Binding("Background");
            R78_L1Live_Background.Source = BackGround[78];

            Reg78_Live_01.SetBinding(TextBox.BackgroundProperty, R78_L1Live_Background);

            System.Windows.Data.Binding R79_L1Live_Background = new System.Windows.Data.Binding("Background");
            R79_L1Live_Background.Source = BackGround[79];

            Reg79_Live_01.SetBinding(TextBox.BackgroundProperty, R79_L1Live_Background);

            System.Windows.Data.Binding R79_L2Live_Background = new System.Windows.Data.Binding("Background");
            R79_L2Live_Background.Source = BackGround[79];

            Reg79_Live_02.SetBinding(TextBox.BackgroundProperty, R79_L2Live_Background);

            System.Windows.Data.Binding R80_L1Live_Background = new System.Windows.Data.Binding("Background");
            R80_L1Live_Background.Source = BackGround[80];

            Reg80_Live_01.SetBinding(TextBox.BackgroundProperty, R80_L1Live_Background);

            System.Windows.Data.Binding R81_L1Live_Background = new System.Windows.Data.Binding("Background");
            R81_L1Live_Background.Source = BackGround[81];

            Reg81_Live_01.SetBinding(TextBox.BackgroundProperty, R81_L1Live_Background);

            // BackGround[82] is the highest index read here, the same upper bound as RegsList
            // above, so BackGround also needs an entry at index 82.
            System.Windows.Data.Binding R82_L1Live_Background = new System.Windows.Data.Binding("Background");
            R82_L1Live_Background.Source = BackGround[82];

            // This is the last binding; nothing else follows in the method. Every binding made
            // here stays in force until the property is assigned a new value or binding, or the
            // binding is cleared.
            Reg82_Live_01.SetBinding(TextBox.BackgroundProperty, R82_L1Live_Background);



        }
    }
}
