/*
 * Wires the window's controls to one another with WPF data bindings built in code, all inside
 * ControlsBinding. Three groups are set up in order. Enable-state bindings tie the IsEnabled of
 * each channel's settings controls to the IsChecked of a toggle. Selection links keep several
 * selectors on a shared SelectedIndex. Register display bindings copy the Text and Background of
 * RegsList and BackGround entries into the RegN_Live_xx text boxes. Nothing is computed here; once
 * the bindings exist, WPF moves each value whenever its source property raises change
 * notification.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace norvatec
{
public partial class RX3705B_Function : Window
{ 
                #region 寄存器绑定控件

        /// <summary>
        /// Builds every binding in one pass and keeps no state of its own beyond what SetBinding
        /// attaches to each target. It indexes Switch and the per-channel arrays at 1 and 2,
        /// Crystal at 0 through 3, and RegsList and BackGround at values up to 74, so those
        /// collections must hold usable elements at those positions before it runs. A null
        /// collection throws at its first use, and no later binding is then made. Calling the
        /// method again replaces each target's binding on the same property rather than stacking a
        /// second one.
        /// </summary>
        private void ControlsBinding()
        {

            #region 绑定是否被激活

            // Channels 1 and 2 get the same treatment, and index 0 of these arrays is never
            // touched in this loop. As a result Crystal[0], which acts below as the selector the
            // others follow, has no switch controlling its enabled state.
            for (int i = 1; i <= 2; i++)
            {
                // One Binding per channel is shared by all 21 targets below. WPF allows this
                // because each SetBinding call creates its own BindingExpression. The Binding is
                // sealed once first used, though, so changing its Source or Path after the first
                // SetBinding throws.
                Binding LOMode_dgbdest = new Binding();
                LOMode_dgbdest.Source = Switch[i];
                LOMode_dgbdest.Path = new PropertyPath("IsChecked");

                // IsEnabled binds one-way by default, so the switch drives these controls and
                // nothing flows back to it. For example, unchecking Switch[2] makes IsChecked
                // false, and every control of channel 2 listed here turns disabled together while
                // channel 1 keeps its state.
                LO[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                // Both the mode selector and its copy are disabled with the channel, so while the
                // switch is off the user can change the linked pair from neither side.
                LO_Mode[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                LO_Mode_Copy[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                // Disabling Crystal[i] only blocks user input. Its SelectedIndex binding to
                // Crystal[0], made below, still updates it, so a disabled channel keeps tracking
                // the shared crystal choice.
                Crystal[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                CenterFreq[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                BandWidth[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                OutputMode[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                OBFGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                AGC[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                Target[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                AngGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                DigGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                RFGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                PGAGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                FilterMode[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                Crystal_Div[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                ADCGain[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                MixCal_Switch[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                PhaseCal_Switch[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                Filter_Bypass[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
                RCTUNE_Offset_Allow[i].SetBinding(Control.IsEnabledProperty, LOMode_dgbdest);
            }

            // SamClock_Switch gates the four sample-clock controls the same way the channel
            // switches gate theirs. The constructor overload sets Path to IsChecked directly,
            // which is equivalent to assigning a PropertyPath as in the loop above.
            Binding Binding_SamClockMode = new Binding("IsChecked");
            Binding_SamClockMode.Source = SamClock_Switch;
            Crystal_Sam0.SetBinding(Control.IsEnabledProperty, Binding_SamClockMode);
            SamClock.SetBinding(Control.IsEnabledProperty, Binding_SamClockMode);
            // This Binding is likewise shared by four targets, so it is sealed after the first
            // SetBinding and must be left unchanged afterwards.
            SamClockMode.SetBinding(Control.IsEnabledProperty, Binding_SamClockMode);
            SamClockAuto.SetBinding(Control.IsEnabledProperty, Binding_SamClockMode);

            Binding Binding_SamClockDrive = new Binding("IsChecked");
            // SamClockAuto is both a target of the previous binding and the source of this one, so
            // SamClockDrive follows only SamClockAuto's check state. If SamClock_Switch is
            // unchecked while SamClockAuto stays checked, SamClockAuto is greyed out but
            // SamClockDrive remains enabled, because disabling a control does not clear its
            // IsChecked.
            Binding_SamClockDrive.Source = SamClockAuto;
            SamClockDrive.SetBinding(Control.IsEnabledProperty, Binding_SamClockDrive);

            #endregion


            #region 动态联动

            // Keeps selectors in step. Channels 1 and 2 follow Crystal[0], and each channel's
            // LO_Mode_Copy mirrors that channel's LO_Mode.
            for (int i = 1; i <= 2; i++)
            {
                // Selector.SelectedIndex binds two-way by default, so this link runs both ways.
                // Choosing index 2 in Crystal[0] sets Crystal[1] to 2. Choosing index 1 in
                // Crystal[1] writes 1 back to Crystal[0], which then pushes it on to Crystal[2]
                // and Crystal[3]. The four crystal selectors therefore share one selection, so
                // their item lists need the same order for a shared index to pick corresponding
                // entries.
                Binding Binding_Crystal = new Binding("SelectedIndex");
                Binding_Crystal.Source = Crystal[0];
                Crystal[i].SetBinding(Selector.SelectedIndexProperty, Binding_Crystal);

                // LO_Mode[i] is the source and the copy is the target, but with the two-way
                // default a change made in either selector reaches the other. A new Binding is
                // created per channel because each channel has its own source.
                Binding Binding_LO_Mode = new Binding("SelectedIndex");
                Binding_LO_Mode.Source = LO_Mode[i];
                LO_Mode_Copy[i].SetBinding(Selector.SelectedIndexProperty, Binding_LO_Mode);
            }
            // Crystal[3] lies outside the loop, which covers only 1 and 2, so it gets its own
            // binding to the same master. Unlike Crystal[1] and Crystal[2], it is bound to no
            // channel switch here, so its enabled state is not tied to one.
            Binding Crystal_3 = new Binding("SelectedIndex");
            Crystal_3.Source = Crystal[0];
            Crystal[3].SetBinding(Selector.SelectedIndexProperty, Crystal_3);

            #endregion


            #region 寄存器动态数值绑定

            // Each register's Text is mirrored into the live boxes that show it, with one Binding
            // per box. Boxes with the same register number display the same string: a change to
            // RegsList[1].Text appears in all five Reg1 boxes at once, provided the source raises
            // change notification for Text.
            Binding Binding_1_1 = new Binding("Text");
            Binding_1_1.Source = RegsList[1];
            // TextBox.Text binds two-way by default and updates its source on LostFocus. Typing
            // into a live box and then leaving it writes the text back to RegsList[1] when that
            // Text is writable, and from there it spreads to the other Reg1 boxes.
            Reg1_Live_01.SetBinding(TextBox.TextProperty, Binding_1_1);
            Binding Binding_1_2 = new Binding("Text");
            Binding_1_2.Source = RegsList[1];
            Reg1_Live_02.SetBinding(TextBox.TextProperty, Binding_1_2);
            Binding Binding_1_3 = new Binding("Text");
            Binding_1_3.Source = RegsList[1];
            Reg1_Live_03.SetBinding(TextBox.TextProperty, Binding_1_3);
            Binding Binding_1_4 = new Binding("Text");
            Binding_1_4.Source = RegsList[1];
            Reg1_Live_04.SetBinding(TextBox.TextProperty, Binding_1_4);
            Binding Binding_1_5 = new Binding("Text");
            Binding_1_5.Source = RegsList[1];
            Reg1_Live_05.SetBinding(TextBox.TextProperty, Binding_1_5);

            Binding Binding_2_1 = new Binding("Text");
            Binding_2_1.Source = RegsList[2];
            Reg2_Live_01.SetBinding(TextBox.TextProperty, Binding_2_1);
            Binding Binding_2_2 = new Binding("Text");
            Binding_2_2.Source = RegsList[2];
            Reg2_Live_02.SetBinding(TextBox.TextProperty, Binding_2_2);
            Binding Binding_2_3 = new Binding("Text");
            Binding_2_3.Source = RegsList[2];
            Reg2_Live_03.SetBinding(TextBox.TextProperty, Binding_2_3);
            Binding Binding_2_4 = new Binding("Text");
            Binding_2_4.Source = RegsList[2];
            Reg2_Live_04.SetBinding(TextBox.TextProperty, Binding_2_4);
            Binding Binding_2_5 = new Binding("Text");
            Binding_2_5.Source = RegsList[2];
            Reg2_Live_05.SetBinding(TextBox.TextProperty, Binding_2_5);

            Binding Binding_3_1 = new Binding("Text");
            Binding_3_1.Source = RegsList[3];
            Reg3_Live_01.SetBinding(TextBox.TextProperty, Binding_3_1);
            Binding Binding_3_2 = new Binding("Text");
            Binding_3_2.Source = RegsList[3];
            Reg3_Live_02.SetBinding(TextBox.TextProperty, Binding_3_2);
            Binding Binding_3_3 = new Binding("Text");
            Binding_3_3.Source = RegsList[3];
            Reg3_Live_03.SetBinding(TextBox.TextProperty, Binding_3_3);
            Binding Binding_3_4 = new Binding("Text");
            Binding_3_4.Source = RegsList[3];
            Reg3_Live_04.SetBinding(TextBox.TextProperty, Binding_3_4);
            Binding Binding_3_5 = new Binding("Text");
            Binding_3_5.Source = RegsList[3];
            Reg3_Live_05.SetBinding(TextBox.TextProperty, Binding_3_5);

            Binding Binding_4_1 = new Binding("Text");
            Binding_4_1.Source = RegsList[4];
            Reg4_Live_01.SetBinding(TextBox.TextProperty, Binding_4_1);
            Binding Binding_4_2 = new Binding("Text");
            Binding_4_2.Source = RegsList[4];
            Reg4_Live_02.SetBinding(TextBox.TextProperty, Binding_4_2);
            // Register 4 has no box with suffix 03, so only three bindings are made. The same 01,
            // 02 and 04 pattern repeats for registers 5, 6, 37, 38, 44 and 45.
            Binding Binding_4_4 = new Binding("Text");
            Binding_4_4.Source = RegsList[4];
            Reg4_Live_04.SetBinding(TextBox.TextProperty, Binding_4_4);

            Binding Binding_5_1 = new Binding("Text");
            Binding_5_1.Source = RegsList[5];
            Reg5_Live_01.SetBinding(TextBox.TextProperty, Binding_5_1);
            Binding Binding_5_2 = new Binding("Text");
            Binding_5_2.Source = RegsList[5];
            Reg5_Live_02.SetBinding(TextBox.TextProperty, Binding_5_2);
            Binding Binding_5_4 = new Binding("Text");
            Binding_5_4.Source = RegsList[5];
            Reg5_Live_04.SetBinding(TextBox.TextProperty, Binding_5_4);

            Binding Binding_6_1 = new Binding("Text");
            Binding_6_1.Source = RegsList[6];
            Reg6_Live_01.SetBinding(TextBox.TextProperty, Binding_6_1);
            Binding Binding_6_2 = new Binding("Text");
            Binding_6_2.Source = RegsList[6];
            Reg6_Live_02.SetBinding(TextBox.TextProperty, Binding_6_2);
            Binding Binding_6_4 = new Binding("Text");
            Binding_6_4.Source = RegsList[6];
            Reg6_Live_04.SetBinding(TextBox.TextProperty, Binding_6_4);

            // Register 7 feeds a single box, and the numbering then jumps to 9. RegsList entries
            // such as 8, 19, 20 and 22 through 36 are not read here at all, so only the registers
            // listed have live boxes.
            Binding Binding_7_4 = new Binding("Text");
            Binding_7_4.Source = RegsList[7];
            Reg7_Live_04.SetBinding(TextBox.TextProperty, Binding_7_4);

            // Registers 9 through 12 each feed the 01 and 02 boxes only.
            Binding Binding_9_1 = new Binding("Text");
            Binding_9_1.Source = RegsList[9];
            Reg9_Live_01.SetBinding(TextBox.TextProperty, Binding_9_1);
            Binding Binding_9_2 = new Binding("Text");
            Binding_9_2.Source = RegsList[9];
            Reg9_Live_02.SetBinding(TextBox.TextProperty, Binding_9_2);

            Binding Binding_10_1 = new Binding("Text");
            Binding_10_1.Source = RegsList[10];
            Reg10_Live_01.SetBinding(TextBox.TextProperty, Binding_10_1);
            Binding Binding_10_2 = new Binding("Text");
            Binding_10_2.Source = RegsList[10];
            Reg10_Live_02.SetBinding(TextBox.TextProperty, Binding_10_2);

            Binding Binding_11_1 = new Binding("Text");
            Binding_11_1.Source = RegsList[11];
            Reg11_Live_01.SetBinding(TextBox.TextProperty, Binding_11_1);
            Binding Binding_11_2 = new Binding("Text");
            Binding_11_2.Source = RegsList[11];
            Reg11_Live_02.SetBinding(TextBox.TextProperty, Binding_11_2);

            Binding Binding_12_1 = new Binding("Text");
            Binding_12_1.Source = RegsList[12];
            Reg12_Live_01.SetBinding(TextBox.TextProperty, Binding_12_1);
            Binding Binding_12_2 = new Binding("Text");
            Binding_12_2.Source = RegsList[12];
            Reg12_Live_02.SetBinding(TextBox.TextProperty, Binding_12_2);

            // Registers 13, 14 and 15 each appear only in a 03 box, while 16 and 17 below appear
            // only in a 05 box.
            Binding Binding_13_3 = new Binding("Text");
            Binding_13_3.Source = RegsList[13];
            Reg13_Live_03.SetBinding(TextBox.TextProperty, Binding_13_3);

            Binding Binding_14_3 = new Binding("Text");
            Binding_14_3.Source = RegsList[14];
            Reg14_Live_03.SetBinding(TextBox.TextProperty, Binding_14_3);

            Binding Binding_15_3 = new Binding("Text");
            Binding_15_3.Source = RegsList[15];
            Reg15_Live_03.SetBinding(TextBox.TextProperty, Binding_15_3);

            Binding Binding_16_5 = new Binding("Text");
            Binding_16_5.Source = RegsList[16];
            Reg16_Live_05.SetBinding(TextBox.TextProperty, Binding_16_5);

            Binding Binding_17_5 = new Binding("Text");
            Binding_17_5.Source = RegsList[17];
            Reg17_Live_05.SetBinding(TextBox.TextProperty, Binding_17_5);

            // Register 18 is the only register wired to exactly four boxes: 01, 02, 04 and 05.
            Binding Binding_18_1 = new Binding("Text");
            Binding_18_1.Source = RegsList[18];
            Reg18_Live_01.SetBinding(TextBox.TextProperty, Binding_18_1);
            Binding Binding_18_2 = new Binding("Text");
            Binding_18_2.Source = RegsList[18];
            Reg18_Live_02.SetBinding(TextBox.TextProperty, Binding_18_2);
            Binding Binding_18_4 = new Binding("Text");
            Binding_18_4.Source = RegsList[18];
            Binding_18_4.Source = RegsList[18];
            Reg18_Live_04.SetBinding(TextBox.TextProperty, Binding_18_4);
            Binding Binding_18_5 = new Binding("Text");
            Binding_18_5.Source = RegsList[18];
            Reg18_Live_05.SetBinding(TextBox.TextProperty, Binding_18_5);

            Binding Binding_21_1 = new Binding("Text");
            Binding_21_1.Source = RegsList[21];
            Reg21_Live_01.SetBinding(TextBox.TextProperty, Binding_21_1);
            Binding Binding_21_2 = new Binding("Text");
            Binding_21_2.Source = RegsList[21];
            Reg21_Live_02.SetBinding(TextBox.TextProperty, Binding_21_2);

            Binding Binding_37_1 = new Binding("Text");
            Binding_37_1.Source = RegsList[37];
            Reg37_Live_01.SetBinding(TextBox.TextProperty, Binding_37_1);
            Binding Binding_37_2 = new Binding("Text");
            Binding_37_2.Source = RegsList[37];
            Reg37_Live_02.SetBinding(TextBox.TextProperty, Binding_37_2);
            Binding Binding_37_4 = new Binding("Text");
            Binding_37_4.Source = RegsList[37];
            Reg37_Live_04.SetBinding(TextBox.TextProperty, Binding_37_4);

            Binding Binding_38_1 = new Binding("Text");
            Binding_38_1.Source = RegsList[38];
            Reg38_Live_01.SetBinding(TextBox.TextProperty, Binding_38_1);
            Binding Binding_38_2 = new Binding("Text");
            Binding_38_2.Source = RegsList[38];
            Reg38_Live_02.SetBinding(TextBox.TextProperty, Binding_38_2);
            Binding Binding_38_4 = new Binding("Text");
            Binding_38_4.Source = RegsList[38];
            Reg38_Live_04.SetBinding(TextBox.TextProperty, Binding_38_4);

            Binding Binding_44_1 = new Binding("Text");
            Binding_44_1.Source = RegsList[44];
            Reg44_Live_01.SetBinding(TextBox.TextProperty, Binding_44_1);
            Binding Binding_44_2 = new Binding("Text");
            Binding_44_2.Source = RegsList[44];
            Reg44_Live_02.SetBinding(TextBox.TextProperty, Binding_44_2);
            Binding Binding_44_4 = new Binding("Text");
            Binding_44_4.Source = RegsList[44];
            Reg44_Live_04.SetBinding(TextBox.TextProperty, Binding_44_4);

            Binding Binding_45_1 = new Binding("Text");
            Binding_45_1.Source = RegsList[45];
            Reg45_Live_01.SetBinding(TextBox.TextProperty, Binding_45_1);
            Binding Binding_45_2 = new Binding("Text");
            Binding_45_2.Source = RegsList[45];
            Reg45_Live_02.SetBinding(TextBox.TextProperty, Binding_45_2);
            Binding Binding_45_4 = new Binding("Text");
            Binding_45_4.Source = RegsList[45];
            Reg45_Live_04.SetBinding(TextBox.TextProperty, Binding_45_4);

            // Registers 51 and 52 each feed one 05 box, like 16 and 17.
            Binding Binding_51_5 = new Binding("Text");
            Binding_51_5.Source = RegsList[51];
            Reg51_Live_05.SetBinding(TextBox.TextProperty, Binding_51_5);

            Binding Binding_52_5 = new Binding("Text");
            Binding_52_5.Source = RegsList[52];
            Reg52_Live_05.SetBinding(TextBox.TextProperty, Binding_52_5);

            // Registers 71 to 74 alternate between boxes: 71 and 73 feed 01, while 72 and 74 feed
            // 02. Index 74 is the highest read from RegsList, so RegsList needs at least 75
            // entries.
            Binding Binding_71_1 = new Binding("Text");
            Binding_71_1.Source = RegsList[71];
            Reg71_Live_01.SetBinding(TextBox.TextProperty, Binding_71_1);

            Binding Binding_72_2 = new Binding("Text");
            Binding_72_2.Source = RegsList[72];
            Reg72_Live_02.SetBinding(TextBox.TextProperty, Binding_72_2);

            Binding Binding_73_1 = new Binding("Text");
            Binding_73_1.Source = RegsList[73];
            Reg73_Live_01.SetBinding(TextBox.TextProperty, Binding_73_1);

            Binding Binding_74_2 = new Binding("Text");
            Binding_74_2.Source = RegsList[74];
            Reg74_Live_02.SetBinding(TextBox.TextProperty, Binding_74_2);

            // The same boxes also take their Background from BackGround, indexed by the same
            // register number as their text source, so recoloring BackGround[n] recolors every
            // RegN box. Each box carries two independent bindings on different properties, and
            // setting one does not replace the other.
            Binding Binding_1_Reg1Live01 = new Binding("Background");
            Binding_1_Reg1Live01.Source = BackGround[1];
            // Control.Background binds one-way by default, so the box never writes a color back.
            // The source needs a readable Background property, and a change shows only if that
            // property raises change notification.
            Reg1_Live_01.SetBinding(Control.BackgroundProperty, Binding_1_Reg1Live01);

            Binding Binding_1_Reg1Live02 = new Binding("Background");
            Binding_1_Reg1Live02.Source = BackGround[1];
            Reg1_Live_02.SetBinding(Control.BackgroundProperty, Binding_1_Reg1Live02);

            Binding Binding_1_Reg1Live03 = new Binding("Background");
            Binding_1_Reg1Live03.Source = BackGround[1];
            Reg1_Live_03.SetBinding(Control.BackgroundProperty, Binding_1_Reg1Live03);

            Binding Binding_1_Reg1Live04 = new Binding("Background");
            Binding_1_Reg1Live04.Source = BackGround[1];
            Reg1_Live_04.SetBinding(Control.BackgroundProperty, Binding_1_Reg1Live04);

            Binding Binding_1_Reg1Live05 = new Binding("Background");
            Binding_1_Reg1Live05.Source = BackGround[1];
            Reg1_Live_05.SetBinding(Control.BackgroundProperty, Binding_1_Reg1Live05);

            Binding Binding_2_Reg2Live01 = new Binding("Background");
            Binding_2_Reg2Live01.Source = BackGround[2];
            Reg2_Live_01.SetBinding(Control.BackgroundProperty, Binding_2_Reg2Live01);

            Binding Binding_2_Reg2Live02 = new Binding("Background");
            Binding_2_Reg2Live02.Source = BackGround[2];
            Reg2_Live_02.SetBinding(Control.BackgroundProperty, Binding_2_Reg2Live02);

            Binding Binding_2_Reg2Live03 = new Binding("Background");
            Binding_2_Reg2Live03.Source = BackGround[2];
            Reg2_Live_03.SetBinding(Control.BackgroundProperty, Binding_2_Reg2Live03);

            Binding Binding_2_Reg2Live04 = new Binding("Background");
            Binding_2_Reg2Live04.Source = BackGround[2];
            Reg2_Live_04.SetBinding(Control.BackgroundProperty, Binding_2_Reg2Live04);

            Binding Binding_2_Reg2Live05 = new Binding("Background");
            Binding_2_Reg2Live05.Source = BackGround[2];
            Reg2_Live_05.SetBinding(Control.BackgroundProperty, Binding_2_Reg2Live05);

            Binding Binding_3_Reg3Live01 = new Binding("Background");
            Binding_3_Reg3Live01.Source = BackGround[3];
            Reg3_Live_01.SetBinding(Control.BackgroundProperty, Binding_3_Reg3Live01);

            Binding Binding_3_Reg3Live02 = new Binding("Background");
            Binding_3_Reg3Live02.Source = BackGround[3];
            Reg3_Live_02.SetBinding(Control.BackgroundProperty, Binding_3_Reg3Live02);

            Binding Binding_3_Reg3Live03 = new Binding("Background");
            Binding_3_Reg3Live03.Source = BackGround[3];
            Reg3_Live_03.SetBinding(Control.BackgroundProperty, Binding_3_Reg3Live03);

            Binding Binding_3_Reg3Live04 = new Binding("Background");
            Binding_3_Reg3Live04.Source = BackGround[3];
            Reg3_Live_04.SetBinding(Control.BackgroundProperty, Binding_3_Reg3Live04);

            Binding Binding_3_Reg3Live05 = new Binding("Background");
            Binding_3_Reg3Live05.Source = BackGround[3];
            Reg3_Live_05.SetBinding(Control.BackgroundProperty, Binding_3_Reg3Live05);

            // As with the text bindings, register 4 has no 03 box, so only three background
            // bindings are made. The background list matches the text list entry for entry, so a
            // box added to one list needs a matching entry in the other to get both its value and
            // its color.
            Binding Binding_4_Reg4Live01 = new Binding("Background");
            Binding_4_Reg4Live01.Source = BackGround[4];
            Reg4_Live_01.SetBinding(Control.BackgroundProperty, Binding_4_Reg4Live01);

            Binding Binding_4_Reg4Live02 = new Binding("Background");
            Binding_4_Reg4Live02.Source = BackGround[4];
            Reg4_Live_02.SetBinding(Control.BackgroundProperty, Binding_4_Reg4Live02);

            Binding Binding_4_Reg4Live04 = new Binding("Background");
            Binding_4_Reg4Live04.Source = BackGround[4];
            Reg4_Live_04.SetBinding(Control.BackgroundProperty, Binding_4_Reg4Live04);

            Binding Binding_5_Reg5Live01 = new Binding("Background");
            Binding_5_Reg5Live01.Source = BackGround[5];
            Reg5_Live_01.SetBinding(Control.BackgroundProperty, Binding_5_Reg5Live01);

            Binding Binding_5_Reg5Live02 = new Binding("Background");
            Binding_5_Reg5Live02.Source = BackGround[5];
            Reg5_Live_02.SetBinding(Control.BackgroundProperty, Binding_5_Reg5Live02);

            Binding Binding_5_Reg5Live04 = new Binding("Background");
            Binding_5_Reg5Live04.Source = BackGround[5];
            Reg5_Live_04.SetBinding(Control.BackgroundProperty, Binding_5_Reg5Live04);

            Binding Binding_6_Reg6Live01 = new Binding("Background");
            Binding_6_Reg6Live01.Source = BackGround[6];
            Reg6_Live_01.SetBinding(Control.BackgroundProperty, Binding_6_Reg6Live01);

            Binding Binding_6_Reg6Live02 = new Binding("Background");
            Binding_6_Reg6Live02.Source = BackGround[6];
            Reg6_Live_02.SetBinding(Control.BackgroundProperty, Binding_6_Reg6Live02);

            Binding Binding_6_Reg6Live04 = new Binding("Background");
            Binding_6_Reg6Live04.Source = BackGround[6];
            Reg6_Live_04.SetBinding(Control.BackgroundProperty, Binding_6_Reg6Live04);

            Binding Binding_7_Reg7Live04 = new Binding("Background");
            Binding_7_Reg7Live04.Source = BackGround[7];
            Reg7_Live_04.SetBinding(Control.BackgroundProperty, Binding_7_Reg7Live04);

            Binding Binding_9_Reg9Live01 = new Binding("Background");
            Binding_9_Reg9Live01.Source = BackGround[9];
            Reg9_Live_01.SetBinding(Control.BackgroundProperty, Binding_9_Reg9Live01);

            Binding Binding_9_Reg9Live02 = new Binding("Background");
            Binding_9_Reg9Live02.Source = BackGround[9];
            Reg9_Live_02.SetBinding(Control.BackgroundProperty, Binding_9_Reg9Live02);

            Binding Binding_10_Reg10Live01 = new Binding("Background");
            Binding_10_Reg10Live01.Source = BackGround[10];
            Reg10_Live_01.SetBinding(Control.BackgroundProperty, Binding_10_Reg10Live01);

            Binding Binding_10_Reg10Live02 = new Binding("Background");
            Binding_10_Reg10Live02.Source = BackGround[10];
            Reg10_Live_02.SetBinding(Control.BackgroundProperty, Binding_10_Reg10Live02);

            Binding Binding_11_Reg11Live01 = new Binding("Background");
            Binding_11_Reg11Live01.Source = BackGround[11];
            Reg11_Live_01.SetBinding(Control.BackgroundProperty, Binding_11_Reg11Live01);

            Binding Binding_11_Reg11Live02 = new Binding("Background");
            Binding_11_Reg11Live02.Source = BackGround[11];
            Reg11_Live_02.SetBinding(Control.BackgroundProperty, Binding_11_Reg11Live02);

            Binding Binding_12_Reg12Live01 = new Binding("Background");
            Binding_12_Reg12Live01.Source = BackGround[12];
            Reg12_Live_01.SetBinding(Control.BackgroundProperty, Binding_12_Reg12Live01);

            Binding Binding_12_Reg12Live02 = new Binding("Background");
            Binding_12_Reg12Live02.Source = BackGround[12];
            Reg12_Live_02.SetBinding(Control.BackgroundProperty, Binding_12_Reg12Live02);

            Binding Binding_13_Reg13Live03 = new Binding("Background");
            Binding_13_Reg13Live03.Source = BackGround[13];
            Reg13_Live_03.SetBinding(Control.BackgroundProperty, Binding_13_Reg13Live03);

            Binding Binding_14_Reg14Live03 = new Binding("Background");
            Binding_14_Reg14Live03.Source = BackGround[14];
            Reg14_Live_03.SetBinding(Control.BackgroundProperty, Binding_14_Reg14Live03);

            Binding Binding_15_Reg15Live03 = new Binding("Background");
            Binding_15_Reg15Live03.Source = BackGround[15];
            Reg15_Live_03.SetBinding(Control.BackgroundProperty, Binding_15_Reg15Live03);

            // Single-box registers follow the same rule: Reg16_Live_05 reads its color from
            // BackGround[16], just as it reads its text from RegsList[16].
            Binding Binding_16_Reg16Live05 = new Binding("Background");
            Binding_16_Reg16Live05.Source = BackGround[16];
            Reg16_Live_05.SetBinding(Control.BackgroundProperty, Binding_16_Reg16Live05);

            Binding Binding_17_Reg17Live05 = new Binding("Background");
            Binding_17_Reg17Live05.Source = BackGround[17];
            Reg17_Live_05.SetBinding(Control.BackgroundProperty, Binding_17_Reg17Live05);

            Binding Binding_18_Reg18Live01 = new Binding("Background");
            Binding_18_Reg18Live01.Source = BackGround[18];
            Reg18_Live_01.SetBinding(Control.BackgroundProperty, Binding_18_Reg18Live01);

            Binding Binding_18_Reg18Live02 = new Binding("Background");
            Binding_18_Reg18Live02.Source = BackGround[18];
            Reg18_Live_02.SetBinding(Control.BackgroundProperty, Binding_18_Reg18Live02);

            Binding Binding_18_Reg18Live04 = new Binding("Background");
            Binding_18_Reg18Live04.Source = BackGround[18];
            Reg18_Live_04.SetBinding(Control.BackgroundProperty, Binding_18_Reg18Live04);

            Binding Binding_18_Reg18Live05 = new Binding("Background");
            Binding_18_Reg18Live05.Source = BackGround[18];
            Reg18_Live_05.SetBinding(Control.BackgroundProperty, Binding_18_Reg18Live05);

            Binding Binding_21_Reg21Live01 = new Binding("Background");
            Binding_21_Reg21Live01.Source = BackGround[21];
            Reg21_Live_01.SetBinding(Control.BackgroundProperty, Binding_21_Reg21Live01);

            Binding Binding_21_Reg21Live02 = new Binding("Background");
            Binding_21_Reg21Live02.Source = BackGround[21];
            Reg21_Live_02.SetBinding(Control.BackgroundProperty, Binding_21_Reg21Live02);

            Binding Binding_37_Reg37Live01 = new Binding("Background");
            Binding_37_Reg37Live01.Source = BackGround[37];
            Reg37_Live_01.SetBinding(Control.BackgroundProperty, Binding_37_Reg37Live01);

            Binding Binding_37_Reg37Live02 = new Binding("Background");
            Binding_37_Reg37Live02.Source = BackGround[37];
            Reg37_Live_02.SetBinding(Control.BackgroundProperty, Binding_37_Reg37Live02);

            Binding Binding_37_Reg37Live04 = new Binding("Background");
            Binding_37_Reg37Live04.Source = BackGround[37];
            Reg37_Live_04.SetBinding(Control.BackgroundProperty, Binding_37_Reg37Live04);

            Binding Binding_38_Reg38Live01 = new Binding("Background");
            Binding_38_Reg38Live01.Source = BackGround[38];
            Reg38_Live_01.SetBinding(Control.BackgroundProperty, Binding_38_Reg38Live01);

            Binding Binding_38_Reg38Live02 = new Binding("Background");
            Binding_38_Reg38Live02.Source = BackGround[38];
            Reg38_Live_02.SetBinding(Control.BackgroundProperty, Binding_38_Reg38Live02);

            Binding Binding_38_Reg38Live04 = new Binding("Background");
            Binding_38_Reg38Live04.Source = BackGround[38];
            Reg38_Live_04.SetBinding(Control.BackgroundProperty, Binding_38_Reg38Live04);

            Binding Binding_44_Reg44Live01 = new Binding("Background");
            Binding_44_Reg44Live01.Source = BackGround[44];
            Reg44_Live_01.SetBinding(Control.BackgroundProperty, Binding_44_Reg44Live01);

            Binding Binding_44_Reg44Live02 = new Binding("Background");
            Binding_44_Reg44Live02.Source = BackGround[44];
            Reg44_Live_02.SetBinding(Control.BackgroundProperty, Binding_44_Reg44Live02);

            Binding Binding_44_Reg44Live04 = new Binding("Background");
            Binding_44_Reg44Live04.Source = BackGround[44];
            Reg44_Live_04.SetBinding(Control.BackgroundProperty, Binding_44_Reg44Live04);

            Binding Binding_45_Reg45Live01 = new Binding("Background");
            Binding_45_Reg45Live01.Source = BackGround[45];
            Reg45_Live_01.SetBinding(Control.BackgroundProperty, Binding_45_Reg45Live01);

            Binding Binding_45_Reg45Live02 = new Binding("Background");
            Binding_45_Reg45Live02.Source = BackGround[45];
            Reg45_Live_02.SetBinding(Control.BackgroundProperty, Binding_45_Reg45Live02);

            Binding Binding_45_Reg45Live04 = new Binding("Background");
            Binding_45_Reg45Live04.Source = BackGround[45];
            Reg45_Live_04.SetBinding(Control.BackgroundProperty, Binding_45_Reg45Live04);

            Binding Binding_51_Reg51Live05 = new Binding("Background");
            Binding_51_Reg51Live05.Source = BackGround[51];
            Reg51_Live_05.SetBinding(Control.BackgroundProperty, Binding_51_Reg51Live05);

            Binding Binding_52_Reg52Live05 = new Binding("Background");
            Binding_52_Reg52Live05.Source = BackGround[52];
            Reg52_Live_05.SetBinding(Control.BackgroundProperty, Binding_52_Reg52Live05);

            // The alternating 01 and 02 pattern of registers 71 to 74 is repeated here for their
            // colors.
            Binding Binding_71_Reg71Live01 = new Binding("Background");
            Binding_71_Reg71Live01.Source = BackGround[71];
            Reg71_Live_01.SetBinding(Control.BackgroundProperty, Binding_71_Reg71Live01);

            Binding Binding_72_Reg72Live02 = new Binding("Background");
            Binding_72_Reg72Live02.Source = BackGround[72];
            Reg72_Live_02.SetBinding(Control.BackgroundProperty, Binding_72_Reg72Live02);

            Binding Binding_73_Reg73Live01 = new Binding("Background");
            Binding_73_Reg73Live01.Source = BackGround[73];
            Reg73_Live_01.SetBinding(Control.BackgroundProperty, Binding_73_Reg73Live01);

            // This is the last binding made, and it reads BackGround[74], so BackGround, like
            // RegsList, needs at least 75 entries.
            Binding Binding_74_Reg74Live02 = new Binding("Background");
            Binding_74_Reg74Live02.Source = BackGround[74];
            Reg74_Live_02.SetBinding(Control.BackgroundProperty, Binding_74_Reg74Live02);
            #endregion


        }

        #endregion

}
}
