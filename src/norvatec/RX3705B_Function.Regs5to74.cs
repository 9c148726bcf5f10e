/*
 * Recomputes the chip's register words from the settings window's controls, one method per
 * register or register pair. Each RegN_Count method reads the register's current hex text from
 * RegsList, expands it with MainWindow.HexToBin, overwrites selected fields through NewRegCode and
 * writes the result back with RegCount, so bits it does not set keep their old values. A changed
 * register turns its row GreenYellow. ISEL_QT_Select fills shared per-channel tables (ISEL,
 * OBUF_I, QTune, RCTune, BW_Index) from config files, and Reg5, Reg21, Reg37/38 and Reg44/45 read
 * them, so it must run before those. OutputModeChanged updates the gain display and then reruns
 * the affected register methods.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DocumentFormat.OpenXml.Spreadsheet;

#pragma warning disable CS8655,CS0472,CS8625,CS8622,CS8604,CS8602,CS8603

namespace norvatec
{
	/// <summary>
	/// RX3705B_Function.xaml 的交互逻辑
	/// </summary>
	public partial class RX3705B_Function : Window
	{
		/// <summary>
		/// Updates register 5 for channel 2 only, since the loop runs once with chindex 2.
		/// NewRegCode is called with what reads as a start bit, a field width and a value, the
		/// order every method in this file uses.
		/// </summary>
		private void Reg5_Count()
		{
			int index = 5;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			// Starts from the bits already shown so that fields this method does not write keep
			// their current values.
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int chindex;
			int temp;
			for (chindex = 2; chindex <= 2; chindex++)
			{
				reg = NewRegCode(9, 2, CenterFreq[chindex].SelectedIndex, reg);

				temp = BW_Index[chindex];
				reg = NewRegCode(8, 1, temp, reg);

				temp = ISEL[chindex];
				reg = NewRegCode(4, 4, temp, reg);
			}
			reg = NewRegCode(22, 2, 1, reg);
			reg = NewRegCode(14, 3, ADCGain[2].SelectedIndex, reg);
			reg = NewRegCode(14, 3, ADCGain[2].SelectedIndex, reg);
			reg = NewRegCode(17, 3, ADCGain[2].SelectedIndex, reg);
			reg = NewRegCode(11, 3, OBFGain[2].SelectedIndex, reg);

			// The row is highlighted only when the new text differs from the saved text. An
			// unchanged register keeps whatever background it already had.
			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Writes the AGC mode and manual gains of channels 1 and 2 into register 6. Channel 1's
		/// fields start 12 bits higher than channel 2's, so channel 1 uses bits 22, 19 and 12 and
		/// channel 2 uses bits 10, 7 and 0.
		/// </summary>
		private void Reg6_Count()
		{
			int index = 6;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
			{
				int temp;
				for (int chindex = 1; chindex <= 2; chindex++)
				{
					// The two-bit code is 0 with AGC off, and 1, 2 or 3 for AGC modes 0, 1 and
					// other. The RF gain is written for AGC off and for AGC mode 0. The PGA gain
					// is written only with AGC off, so automatic modes leave the old PGA bits in
					// place.
					if (AGC[chindex].IsChecked == true)
					{
						if (AGC_Mode.SelectedIndex == 0)
						{
							temp = 1;
							reg = NewRegCode(19 - (chindex - 1) * 12, 3, RFGain[chindex].SelectedIndex, reg);
						}
						else if (AGC_Mode.SelectedIndex == 1)
							temp = 2;
						else
							temp = 3;
					}
					else
					{
						temp = 0;
						reg = NewRegCode(19 - (chindex - 1) * 12, 3, RFGain[chindex].SelectedIndex, reg);
						reg = NewRegCode(12 - (chindex - 1) * 12, 7, PGAGain[chindex].SelectedIndex, reg);
					}
					reg = NewRegCode(22 - (chindex - 1) * 12, 2, temp, reg);
				}
			}
			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg7_Count()
		{
			int index = 7;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			// Only the one bit at position 17 is written, taken from the capacitor selection
			// index.
			reg = NewRegCode(17, 1, Filter_Cap_Sel.SelectedIndex, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Channel 1 fills registers 9 and 10 and channel 2 fills 11 and 12 (regIndex = index*2+7).
		/// The first register holds the prescaler code and the integer divide ratio, and the second
		/// holds the integer-mode flag and the 22-bit fraction.
		/// </summary>
		private void Reg9to12_Count(int index)
		{
			int regIndex = index * 2 + 7;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[regIndex].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
			int temp;

			int[] divcoll = { 1, 2, 4, 5 };
			// An empty LO box leaves both registers and the shared FDR state untouched.
			if (LO[index].Text == "") return;
			constant_val[index] = 1;
			// With crystal division enabled, the loop tries multipliers 1, 2, 4 and 5 in order and
			// keeps the first one that makes the ratio a whole number. If none does, the
			// multiplier falls back to 1.
			if (Crystal_Div[index].IsChecked == true)
			{
				for (int LO_Cal = 0; LO_Cal < 4; LO_Cal++)
				{
					FDR[index] = double.Parse(LO[index].Text) * 2 * divcoll[LO_Cal] / Crystal_Value[Crystal[index].SelectedIndex];
					if (FDR[index] == (int)FDR[index])
					{
						constant_val[index] = divcoll[LO_Cal];
						break;
					}
					constant_val[index] = 1;
				}
			}
			else
				constant_val[index] = 1;

			// Worked example with LO 1500 and a crystal value of 26: 1500*2/26 = 115.3846, and
			// none of the multipliers gives an integer. The ratio stays 115.3846, the integer part
			// is 115, and the fraction becomes 0.3846*4194301+0.5, which truncates to 1613193.
			FDR[index] = double.Parse(LO[index].Text) * 2 * constant_val[index] / Crystal_Value[Crystal[index].SelectedIndex];
			// The small bias keeps a ratio computed as 74.99999999999 from truncating down to 74.
			FDR_int[index] = (int)(FDR[index] + 1e-13);

			if (Offset.IsChecked == true)
				DenominatorOffset = DenominatorOffset_Count();
			else
				DenominatorOffset = 0;

			// The fraction is scaled by 2^22-3-DenominatorOffset, the same value Reg18_Count
			// writes as 4194301-DenominatorOffset. The two must use the same offset. Adding 0.5
			// before the int cast rounds to the nearest step.
			int FR = (int)((FDR[index] - FDR_int[index]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

			// Maps multiplier 1, 2 and 4 to codes 0, 1 and 2. Any other multiplier, which here can
			// only be 5, maps to code 3.
			switch (constant_val[index])
			{
				case 1:
					temp = 0;
					break;
				case 1 << 1:
					temp = 1;
					break;
				case 1 << 2:
					temp = 2;
					break;
				default:
					temp = 3;
					break;
			}
			reg = NewRegCode(22, 2, temp, reg);
			temp = FDR_int[index];
			reg = NewRegCode(0, 12, temp, reg);

			RegsList[regIndex].Text = RegCount(reg);
			if (reg_content_bak != RegsList[regIndex].Text)
				BackGround[regIndex].Background = Brushes.GreenYellow;

			reg_content_bak = RegsList[regIndex + 1].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
			// A zero fraction sets bit 23 and marks the LO tooltip as integer mode. Any other
			// fraction clears the bit and marks it as fractional mode.
			if (FR == 0)
			{
				reg = NewRegCode(23, 1, 1, reg);
				switch (index)
				{
					case 1:
						LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为整数模式";
						break;
					case 2:
						LO[index].ToolTip = "支持本振范围2.2GHz~2.7GHz\n当前为整数模式";
						break;
				}
			}
			else
			{
				reg = NewRegCode(23, 1, 0, reg);
				switch (index)
				{
					case 1:
						LO[index].ToolTip = "支持本振范围1.1GHz~1.65GHz\n当前为小数模式";
						break;
					case 2:
						LO[index].ToolTip = "支持本振范围2.2GHz~2.7GHz\n当前为小数模式";
						break;
				}
			}
			temp = FR;
			reg = NewRegCode(0, 22, temp, reg);

			RegsList[regIndex + 1].Text = RegCount(reg);
			if (reg_content_bak != RegsList[regIndex + 1].Text)
				BackGround[regIndex + 1].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Sets the sampling-clock synthesizer in registers 13 and 15. DIV and FDR come from the
		/// caller, and the integer part is stored in the shared FDR_int[0].
		/// </summary>
		private void Reg13to15_Count(int DIV, double FDR)
		{
			int index = 13;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			// For an 80 sample clock, fixed values are used: divider 19, integer 304 and zero
			// fraction. The method also fills in the VCO and output-divider text boxes directly.
			if (SamClock.Text == "80")
			{
				reg = NewRegCode(12, 8, 19, reg);
				reg = NewRegCode(0, 12, 304, reg);

				RegsList[index].Text = RegCount(reg);
				if (reg_content_bak != RegsList[index].Text)
					BackGround[index].Background = Brushes.GreenYellow;

				index = 15;
				reg_content_bak = RegsList[index].Text;
				reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
				reg = NewRegCode(23, 0, 1, reg);
				reg = NewRegCode(0, 22, 0, reg);

				SamVCO.Text = "3040MHz";
				SamOutDIV.Text = "19";
			}
			else
			{
				int temp = DIV;
				reg = NewRegCode(12, 8, temp, reg);

				FDR_int[0] = (int)(FDR + 1e-13);

				temp = FDR_int[0];
				reg = NewRegCode(0, 12, temp, reg);

				RegsList[index].Text = RegCount(reg);
				if (reg_content_bak != RegsList[index].Text)
					BackGround[index].Background = Brushes.GreenYellow;

				index = 15;
				reg_content_bak = RegsList[index].Text;
				reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

				if (Offset.IsChecked == true)
					DenominatorOffset = DenominatorOffset_Count();
				else
					DenominatorOffset = 0;

				// The fraction is computed as in Reg9to12_Count, with the same denominator that
				// register 18 holds.
				int FR = (int)((FDR - FDR_int[0]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);
				if (FR == 0)
					reg = NewRegCode(23, 0, 1, reg);
				else
					reg = NewRegCode(23, 0, 0, reg);

				temp = FR;
				reg = NewRegCode(0, 22, temp, reg);
			}
			// Both branches end here with index set to 15, so this writes register 15.
			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Does for channel 0's LO what Reg9to12_Count does for channels 1 and 2, writing registers
		/// 16 and 17. Its results go in slot 5 of constant_val, FDR and FDR_int.
		/// </summary>
		private void Reg16_17_Count()
		{
			int index = 16;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
			int temp;
			int chindex = 0;

			int[] divcoll = { 1, 2, 4, 5 };
			if (LO[chindex].Text == "") return;
			constant_val[5] = 1;
			if (Crystal_Div[chindex].IsChecked == true)
			{
				for (int LO_Cal = 0; LO_Cal < 4; LO_Cal++)
				{
					FDR[5] = double.Parse(LO[chindex].Text) * 2 * divcoll[LO_Cal] / Crystal_Value[Crystal[chindex].SelectedIndex];
					if (FDR[5] == (int)FDR[5])
					{
						constant_val[5] = divcoll[LO_Cal];
						break;
					}
					constant_val[5] = 1;
				}
			}
			else
				constant_val[5] = 1;

			FDR[5] = double.Parse(LO[chindex].Text) * 2 * constant_val[5] / Crystal_Value[Crystal[chindex].SelectedIndex];
			FDR_int[5] = (int)(FDR[5] + 1e-13);

			if (Offset.IsChecked == true)
				DenominatorOffset = DenominatorOffset_Count();
			else
				DenominatorOffset = 0;

			int FR = (int)((FDR[5] - FDR_int[5]) * (Math.Pow(2, 22) - 3 - DenominatorOffset) + 0.5);

			switch (constant_val[5])
			{
				case 1:
					temp = 0;
					break;
				case 2:
					temp = 1;
					break;
				case 4:
					temp = 2;
					break;
				default:
					temp = 3;
					break;
			}
			reg = NewRegCode(22, 2, temp, reg);
			temp = FDR_int[5];
			reg = NewRegCode(0, 12, temp, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;

			reg_content_bak = RegsList[index + 1].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);
			if (FR == 0)
			{
				reg = NewRegCode(23, 1, 1, reg);
				LO[chindex].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为整数模式";
			}
			else
			{
				reg = NewRegCode(23, 1, 0, reg);
				LO[chindex].ToolTip = "支持本振范围1.4GHz~1.7GHz\n当前为小数模式";
			}
			temp = FR;
			reg = NewRegCode(0, 22, temp, reg);

			RegsList[index + 1].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index + 1].Text)
				BackGround[index + 1].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Writes the fractional denominator 4194301-DenominatorOffset (2^22-3 minus the offset)
		/// into the low 22 bits. It uses whatever DenominatorOffset the last LO calculation left,
		/// so it should run after those methods.
		/// </summary>
		private void Reg18_Count()
		{
			int index = 18;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			reg = NewRegCode(0, 22, 4194301 - DenominatorOffset, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Places each channel's four-bit RC tune value: channel 1 at bit 11 and channel 2 at bit 7
		/// (15 - chindex*4).
		/// </summary>
		private void Reg21_Count()
		{
			int index = 21;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			for (int chindex = 1; chindex <= 2; chindex++)
				reg = NewRegCode(15 - chindex * 4, 4, RCTune[chindex], reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Register 37 carries channel 1's buffer currents from the config tables, its LO mode and
		/// its filter-bypass bit. Reg44_Count writes the same layout for channel 2.
		/// </summary>
		private void Reg37_Count()
		{
			int index = 37;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int chindex = 1;

			reg = NewRegCode(10, 2, ADCBUF_ISEL[chindex], reg);
			reg = NewRegCode(7, 3, OBUF_I[chindex], reg);
			reg = NewRegCode(2, 1, LO_Mode[chindex].SelectedIndex, reg);
			reg = NewRegCode(0, 1, bool2int(Filter_Bypass[chindex].IsChecked == true), reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Register 38 holds channel 1's Q tune value and a two-bit output code. With AGC on,
		/// output modes 0, 1 and 2 give codes 2, 1 and 3, and any other mode gives 0. With AGC off
		/// the code is always 0.
		/// </summary>
		private void Reg38_Count()
		{
			int index = 38;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int chindex = 1;

			reg = NewRegCode(17, 5, QTune[chindex], reg);
			int temp;
			if (AGC[chindex].IsChecked == true)
			{
				if (OutputMode[chindex].SelectedIndex == 0)
					temp = 2;
				else if (OutputMode[chindex].SelectedIndex == 1)
					temp = 1;
				else if (OutputMode[chindex].SelectedIndex == 2)
					temp = 3;
				else
					temp = 0;
			}
			else
				temp = 0;
			reg = NewRegCode(10, 2, temp, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg44_Count()
		{
			int index = 44;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int chindex = 2;

			reg = NewRegCode(10, 2, ADCBUF_ISEL[chindex], reg);
			reg = NewRegCode(7, 3, OBUF_I[chindex], reg);
			reg = NewRegCode(2, 1, LO_Mode[chindex].SelectedIndex, reg);
			reg = NewRegCode(0, 1, bool2int(Filter_Bypass[chindex].IsChecked == true), reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Channel 2's version differs from register 38. The AGC field is 2 when AGC is on and 0
		/// otherwise, whatever the output mode. A separate bit 7 is 0 only for output mode 1.
		/// </summary>
		private void Reg45_Count()
		{
			int index = 45;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int chindex = 2;

			reg = NewRegCode(17, 5, QTune[chindex], reg);
			int temp;
			if (AGC[chindex].IsChecked == true)
				temp = 2;
			else
				temp = 0;
			reg = NewRegCode(10, 2, temp, reg);

			if (OutputMode[chindex].SelectedIndex == 1)
				temp = 0;
			else
				temp = 1;
			reg = NewRegCode(7, 1, temp, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// With no bandwidth selected (index -1) the method returns before writing anything.
		/// Otherwise columns 1, 2 and 3 of the selected table row are parsed as integers into three
		/// fields.
		/// </summary>
		private void Reg51_Count()
		{
			int index = 51;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			if (TX_Power_bw1.SelectedIndex < 0) return;
			reg = NewRegCode(11, 2, Int32.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 1]), reg);
			reg = NewRegCode(5, 5, Int32.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 2]), reg);
			reg = NewRegCode(1, 4, Int32.Parse(TX_Power_dataTable[TX_Power_bw1.SelectedIndex, 3]), reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// Chooses a three-bit transmit LO band code for bit 14.
		/// </summary>
		private void Reg52_Count()
		{
			int index = 52;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			int temp;
			// In automatic mode the code follows the LO value. Upper bounds are inclusive, so 1425
			// gives 0, 1450 gives 1, 1800 gives 5 and anything above 1800 gives 6. An empty box
			// gives 4.
			if (TX_LO_Mode.IsChecked == true)
			{
				if (LO_TX.Text != "")
				{
					double lo = double.Parse(LO_TX.Text);
					if (lo <= 1425)
						temp = 0;
					else if (lo > 1425 && lo <= 1475)
						temp = 1;
					else if (lo > 1475 && lo <= 1525)
						temp = 2;
					else if (lo > 1525 && lo <= 1625)
						temp = 3;
					else if (lo > 1625 && lo <= 1700)
						temp = 4;
					else if (lo > 1700 && lo <= 1800)
						temp = 5;
					else
						temp = 6;
				}
				else
					temp = 4;
			}
			else
			{
				// In manual mode only selection 5 gives code 5. Every other selection, including
				// none, gives 4.
				switch (TX_LO_Select.SelectedIndex)
				{
					case 0:
						temp = 4;
						break;
					case 1:
						temp = 4;
						break;
					case 2:
						temp = 4;
						break;
					case 3:
						temp = 4;
						break;
					case 4:
						temp = 4;
						break;
					case 5:
						temp = 5;
						break;
					default:
						temp = 4;
						break;
				}
			}
			reg = NewRegCode(14, 3, temp, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg71_Count(){
			int index = 71;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			if (MixCal_Switch1.IsChecked == true)
			{
				reg = NewRegCode(23, 1, 1, reg);
			}
			else
			{
				reg = NewRegCode(23, 1, 0, reg);
			}
			reg = NewRegCode(13, 9, MixCal_I_RX1.SelectedIndex, reg);
			reg = NewRegCode(4, 9, MixCal_Q_RX1.SelectedIndex, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg72_Count(){
			int index = 72;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			reg = NewRegCode(18, 3, PhaseCal_Q_RX1.SelectedIndex, reg);
			reg = NewRegCode(15, 3, PhaseCal_I_RX1.SelectedIndex, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg73_Count(){
			int index = 73;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			if (MixCal_Switch2.IsChecked == true)
			{
				reg = NewRegCode(23, 1, 1, reg);
			}
			else
			{
				reg = NewRegCode(23, 1, 0, reg);
			}
			reg = NewRegCode(13, 9, MixCal_I_RX2.SelectedIndex, reg);
			reg = NewRegCode(4, 9, MixCal_Q_RX2.SelectedIndex, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		private void Reg74_Count(){
			int index = 74;
			int[] reg = new int[4 * RegBytes];
			string reg_content_bak = RegsList[index].Text;
			reg = MainWindow.HexToBin(reg_content_bak, reg.Length);

			reg = NewRegCode(18, 3, PhaseCal_Q_RX2.SelectedIndex, reg);
			reg = NewRegCode(15, 3, PhaseCal_I_RX2.SelectedIndex, reg);

			RegsList[index].Text = RegCount(reg);
			if (reg_content_bak != RegsList[index].Text)
				BackGround[index].Background = Brushes.GreenYellow;
		}

		/// <summary>
		/// With AGC on, both gain boxes show the automatic text instead of a number.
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
				double dda_add_ang;
				// The digital figure is RF + PGA + ADC, and the analog figure swaps ADC gain for
				// OBF gain. Example: RF index 2, PGA 10, ADC 4 and OBF 3 give 30, then 35, then 37
				// dB digital, and 35+3 = 38 dB analog.
				dda_add_ang = RFGain[index].SelectedIndex * 4 + 22;//ANG_RF
				dda_add_ang += PGAGain[index].SelectedIndex * 0.5;
				dda_add_ang += ADCGain[index].SelectedIndex * 0.5;
				DigGain[index].Text = dda_add_ang.ToString() + "dB";
				dda_add_ang -= ADCGain[index].SelectedIndex * 0.5;
				dda_add_ang += OBFGain[index].SelectedIndex;
				AngGain[index].Text = dda_add_ang.ToString() + "dB";
			}
		}

		/// <summary>
		/// Only channel 1 rebuilds its bandwidth list. Other channels just reset Num_Index to 0.
		/// </summary>
		private void FilterBW_Reset(int index)
		{
			if (index==1){
				BandWidth[index].Items.Clear();
				// Low-pass mode lists every low-pass bandwidth and preselects the fourth entry, so
				// the table must have at least four values.
				if (CenterFreq[index].SelectedIndex == 0)
				{
					Num_Index[index] = 0;
					for (int BW_Select = 0; BW_Select < BandWidth_Value_LPF.Length; BW_Select++)
					{
						BandWidth[index].Items.Add("±" + BandWidth_Value_LPF[BW_Select] + "MHz");
					}
					BandWidth[index].SelectedIndex = 3;
				}
				else
				{
					Num_Index[index] = 0;
					int index_add;
					bool isNotConvenience = true;
					index_add = -1;
					// Band-pass mode checks only the first three band-pass widths and keeps a
					// width when center minus width is at least 2. Num_Index counts the widths
					// skipped before the first kept one, so SelectedIndex + Num_Index maps back
					// into BandWidth_Value_BPF in ISEL_QT_Select.
					for (int BW_Select = 0; BW_Select <= 2; BW_Select++)
					{
						if (CenterFreq_Value[CenterFreq[index].SelectedIndex] - BandWidth_Value_BPF[BW_Select] >= 2)
						{
							BandWidth[index].Items.Add("±" + BandWidth_Value_BPF[BW_Select] + "MHz");
							index_add++;
							isNotConvenience = false;
						}
						else
						{
							if (isNotConvenience)
								Num_Index[index] += 1;
						}
					}
					// index_add is the last kept position. With three kept entries the middle one
					// is chosen. With one or two, the last one is chosen. With none, the index is
					// -1, which means no selection.
					if (index_add > 1)
						BandWidth[index].SelectedIndex = index_add - 1;
					else
						BandWidth[index].SelectedIndex = index_add;
				}
			}
			else
				Num_Index[index] = 0;
		}

		/// <summary>
		/// Builds a config path from the chip type, the filter mode folder, the channel number and
		/// a low-pass or band-pass file name. It then scans that tab-separated file for the row
		/// matching the selected bandwidth, and the center frequency in band-pass mode.
		/// </summary>
		private void ISEL_QT_Select(int index)
		{
			string ModeName;
			if (ChipSerial == 0)//3705
				ModeName = @"/config/RX3705/";
			else//3707
				ModeName = @"/config/RX3707/";
			if (FilterMode[index].SelectedIndex == 0)
				ModeName += "低功耗";
			else if (FilterMode[index].SelectedIndex == 1)
				ModeName += "常规";
			else
				ModeName += "高线性";
			string[] contentTxt;
			ModeName += "/CH" + index + "/";
			if (index == 1)
			{
				if (CenterFreq[index].SelectedIndex == 0)
				{
					ModeName += "低通模式.txt";
					FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
					StreamReader sr = new StreamReader(fs);
					// Channel 1 adds Num_Index to the list position because its band-pass list may
					// skip leading widths. The low-pass list never skips, and there Num_Index is
					// 0.
					double value = BandWidth_Value_LPF[BandWidth[index].SelectedIndex + Num_Index[index]];
					int count = 0;
					string temp;
					double db;
					// A low-pass row is bandwidth, ISEL, OBUF_I, OBUF_ISEL, QTune, RCTune.
					// BW_Index becomes the zero-based number of the matching row. If no row
					// matches, all the tables keep their previous values.
					while ((temp = sr.ReadLine()) != null)
					{
						contentTxt = temp.Split('\t');
						db = double.Parse(contentTxt[0]);
						if (value == db)
						{
							ISEL[index] = Int32.Parse(contentTxt[1]);
							OBUF_I[index] = Int32.Parse(contentTxt[2]);
							OBUF_ISEL[index] = Int32.Parse(contentTxt[3]);
							QTune[index] = Int32.Parse(contentTxt[4]);
							RCTune[index] = Int32.Parse(contentTxt[5]);
							BW_Index[index] = count;
							break;
						}
						count++;
					}
					fs.Close();
					fs.Dispose();
				}
				else
				{
					ModeName += "带通模式.txt";
					FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
					StreamReader sr = new StreamReader(fs);
					double bandValue = BandWidth_Value_BPF[BandWidth[index].SelectedIndex + Num_Index[index]];
					double centerValue = CenterFreq_Value[CenterFreq[index].SelectedIndex];
					string temp;
					while ((temp = sr.ReadLine()) != null)
					{
						contentTxt = temp.Split('\t');
						// A band-pass row starts with center and bandwidth, followed by the same
						// five values. Here BW_Index is looked up as the bandwidth's position in
						// the band-pass table rather than the row number.
						if (centerValue == double.Parse(contentTxt[0]) && bandValue == double.Parse(contentTxt[1]))
						{
							ISEL[index] = Int32.Parse(contentTxt[2]);
							OBUF_I[index] = Int32.Parse(contentTxt[3]);
							OBUF_ISEL[index] = Int32.Parse(contentTxt[4]);
							QTune[index] = Int32.Parse(contentTxt[5]);
							RCTune[index] = Int32.Parse(contentTxt[6]);
							BW_Index[index] = Array.IndexOf(BandWidth_Value_BPF, Int32.Parse(contentTxt[1]));
							break;
						}
					}
					fs.Close();
					fs.Dispose();
				}
			}
			else
			{
				if (CenterFreq[index].SelectedIndex == 0)
				{
					ModeName += "低通模式.txt";
					FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
					StreamReader sr = new StreamReader(fs);
					// Channels other than 1 read the RN tables and use the list position directly,
					// without a Num_Index offset.
					double value = BandWidth_RN_Value_LPF[BandWidth[index].SelectedIndex];
					int count = 0;
					string temp;
					double db;
					while ((temp = sr.ReadLine()) != null)
					{
						contentTxt = temp.Split('\t');
						db = double.Parse(contentTxt[0]);
						if (value == db)
						{
							ISEL[index] = Int32.Parse(contentTxt[1]);
							OBUF_I[index] = Int32.Parse(contentTxt[2]);
							OBUF_ISEL[index] = Int32.Parse(contentTxt[3]);
							QTune[index] = Int32.Parse(contentTxt[4]);
							RCTune[index] = Int32.Parse(contentTxt[5]);
							BW_Index[index] = count;
							break;
						}
						count++;
					}
					fs.Close();
					fs.Dispose();
				}
				else
				{
					ModeName += "带通模式.txt";
					FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ModeName, FileMode.OpenOrCreate, FileAccess.Read);
					StreamReader sr = new StreamReader(fs);
					double bandValue = BandWidth_RN_Value_BPF[BandWidth[index].SelectedIndex];
					double centerValue = CenterFreq_RN_Value[CenterFreq[index].SelectedIndex];
					string temp;
					while ((temp = sr.ReadLine()) != null)
					{
						contentTxt = temp.Split('\t');
						if (centerValue == double.Parse(contentTxt[0]) && bandValue == double.Parse(contentTxt[1]))
						{
							ISEL[index] = Int32.Parse(contentTxt[2]);
							OBUF_I[index] = Int32.Parse(contentTxt[3]);
							OBUF_ISEL[index] = Int32.Parse(contentTxt[4]);
							QTune[index] = Int32.Parse(contentTxt[5]);
							RCTune[index] = Int32.Parse(contentTxt[6]);
							BW_Index[index] = Array.IndexOf(BandWidth_RN_Value_BPF, Int32.Parse(contentTxt[1]));
							break;
						}
					}
					fs.Close();
					fs.Dispose();
				}
			}
			// With the offset option on, the user's selection overrides the file value: selections
			// 0 to 6 give 15 down to 9, 7 gives 0, and 8 upward gives 1 upward. With the option
			// off, the file value sets the selection instead, for example RCTune 3 gives selection
			// 10 and 12 gives selection 3.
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
				if (RCTune[index] <= 7)
					RCTUNE_Offset[index].SelectedIndex = RCTune[index] + 7;
				else if (RCTune[index] >= 8)
					RCTUNE_Offset[index].SelectedIndex = 15 - RCTune[index];
			}
		}

		private void OutputModeChanged(object sender, System.EventArgs e)
		{
			ComboBox temp = (ComboBox)sender;
			// The channel number is taken from the last character of the ComboBox name, so the
			// handler depends on that naming.
			int index = Convert.ToInt32(temp.Name.Substring(temp.Name.Length - 1, 1));

			// Output modes 0 to 2 show the analog gain box and hide the digital one. Higher modes
			// do the reverse.
			if (OutputMode[index].SelectedIndex <= 2)//模拟增益
			{
				AngGain[index].Visibility = System.Windows.Visibility.Visible;
				DigGain[index].Visibility = System.Windows.Visibility.Hidden;
			}
			else
			{
				AngGain[index].Visibility = System.Windows.Visibility.Hidden;
				DigGain[index].Visibility = System.Windows.Visibility.Visible;
			}
			ChannelGain(index);

			// The same five-register list is passed to LastStep and TipColor_Reset around the
			// recalculation. It should stay in step with the registers recomputed in between.
			LastStep(new int[5] { 2, 3, 5, 38, 45 });

			Reg3_Count();
			Reg4_Count();
			Reg5_Count();
			Reg38_Count();
			Reg45_Count();

			TipColor_Reset(new int[5] { 2, 3, 5, 38, 45 });
		}
	}
}
