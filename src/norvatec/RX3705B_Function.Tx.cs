/*
 * Drives the transmit-channel side of this window: it enables or disables the transmit controls,
 * keeps the local-oscillator entry within range, loads a transmit-power table from a spreadsheet,
 * and handles the RCTUNE offset controls. Most change handlers follow one pattern. They pass the
 * affected register numbers to LastStep, recompute those registers with the matching Reg*_Count
 * methods, and then pass the same numbers to TipColor_Reset. The spreadsheet loader fills the
 * shared TX_Power_dataTable. GetValue resolves each cell's text for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Win32;

namespace norvatec
{
    /// <summary>
    /// 接收通道,发射通道功能
    /// </summary>
    public partial class RX3705B_Function : Window
    {
        /// <summary>
        /// The transmit controls are enabled when either the SPI switch or the pin switch is
        /// checked, and disabled only when both are off. Comparing with true makes an indeterminate
        /// (null) check state count as off. Only the first Crystal_Div element is toggled here.
        /// </summary>
        private void TXForm_Controls_Enable()
        {
            if (Switch_TX_SPI.IsChecked == true || Switch_TX.IsChecked == true)
            {
                TX_LO_Preset.IsEnabled = true;
                LO_TX.IsEnabled = true;
                Crystal_Div[0].IsEnabled = true;
                TX_BW.IsEnabled = true;
                Crystal_TX.IsEnabled = true;
                TX_PPA.IsEnabled= true;
                TX_LPF.IsEnabled = true;
                TX_Gain.IsEnabled = true;
                Loop_Filter.IsEnabled = true;
                TX_Power_bw1.IsEnabled = true;
                TX_LO_Mode.IsEnabled = true;
                TX_LO_Select.IsEnabled = true;
            }
            else
            {
                TX_LO_Preset.IsEnabled = false;
                LO_TX.IsEnabled = false;
                Crystal_Div[0].IsEnabled = false;
                TX_BW.IsEnabled = false;
                Crystal_TX.IsEnabled = false;
                TX_PPA.IsEnabled = false ;
                TX_LPF.IsEnabled = false ;
                TX_Gain.IsEnabled = false ;
                Loop_Filter.IsEnabled = false ;
                TX_Power_bw1.IsEnabled = false ;
                TX_LO_Mode.IsEnabled = false;
                TX_LO_Select.IsEnabled = false;
            }
        }
        /// <summary>
        /// 接收通道,发射通道，全选本振
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_LO_Click(object sender, RoutedEventArgs e)
        {
            // Selecting all the text lets the next keystroke replace the whole local-oscillator
            // value.
            LO_TX.SelectAll();
        }
        /// <summary>
        /// 本振值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_LO_Changed(object sender, RoutedEventArgs e)
        {
            // The value is read from LO[0], not from LO_TX. Empty text is skipped, so clearing the
            // box neither warns nor recomputes.
            if (LO[0].Text != "")
            {
                try
                {
                    // Any parse failure, including non-numeric text, jumps to the catch below and
                    // restores DefaultLO[0].
                    double lo = double.Parse(LO[0].Text);
                    // Both range checks use the parsed value. For example, 1800 shows the warning
                    // and resets the text, but fails the next test, so nothing is recomputed in
                    // this call.
                    if (lo > 1750)
                    {
                        MessageBox.Show("超出通道支持的本振范围");
                        LO[0].Text = DefaultLO[0].ToString();
                    }
                    // Only values from 1450 to 1750 recompute registers 16 and 17. For example,
                    // 1600 recomputes them, while 1200 is accepted silently with no recompute.
                    if (lo >= 1450 && lo <= 1750)
                    {
                        LastStep(new int[] { 16, 17});
                        Reg16_17_Count();
                        TipColor_Reset(new int[] { 16, 17});
                    }
                }
                catch
                {
                    MessageBox.Show("请勿输入多个小数点");
                    LO[0].Text = DefaultLO[0].ToString();
                }
            }
        }
        /// <summary>
        /// 滤波器带宽选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_BW_Changed(object sender, EventArgs e)
        {
            // A bandwidth change affects register 2 only.
            LastStep(new int[] { 2 });
            Reg2_Count();
            TipColor_Reset(new int[] { 2 });
        }
        /// <summary>
        /// A gain change affects register 51 only.
        /// </summary>
        private void TX_GainChanged(object sender, EventArgs e)
        {
            LastStep(new int[] { 51 });
            Reg51_Count();
            TipColor_Reset(new int[] { 51 });
        }
        /// <summary>
        /// 逐一对本振除法模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_Crystal_Div_Click(object sender, RoutedEventArgs e)
        {
            // The crystal divider feeds the same register pair, 16 and 17, as the local-oscillator
            // value.
            LastStep(new int[] { 16, 17});
            Reg16_17_Count();
            TipColor_Reset(new int[] { 16, 17});
        }
        /// <summary>
        /// 发射使能切换SPI模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Switch_TX_SPI_Click(object sender, RoutedEventArgs e)
        {
            // Control enabling runs first, so it sees the new check state.
            TXForm_Controls_Enable();
            // While SPI control is checked, the pin switch is locked. Unchecking SPI releases it
            // again.
            if (Switch_TX_SPI.IsChecked == true)
            {
                Switch_TX.IsEnabled = false;
            }
            else
            {
                Switch_TX.IsEnabled = true;
            }
            LastStep(new int[] { 1});
            Reg1_Count();
            TipColor_Reset(new int[] { 1});
        }
        /// <summary>
        /// 发射使能引脚切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Switch_TX_Click(object sender, RoutedEventArgs e)
        {
            TXForm_Controls_Enable();
            LastStep(new int[] { 1,  2, 3 });
            Reg1_Count();
            TipColor_Reset(new int[] { 1, 2, 3 });
        }
        private void Filter_Cap_SelectedChanged(object sender, EventArgs e)
        {
            // A filter capacitor change affects register 7 only.
            LastStep(new int[] { 7});
            Reg7_Count();
            TipColor_Reset(new int[] { 7});
        }
        /// <summary>
        /// 发射通道本振选择点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_LO_Mode_Chaneged(object sender, EventArgs e)
        {
            // When checked, the free-entry box LO_TX is shown. When unchecked, the preset selector
            // is shown instead. Hidden keeps each control's layout space, so the swap does not
            // move the other controls.
            if (TX_LO_Mode.IsChecked == true)
            {
                TX_LO_Select.Visibility = Visibility.Hidden;
                LO_TX.Visibility = Visibility.Visible;
            }
            else
            {
                TX_LO_Select.Visibility = Visibility.Visible;
                LO_TX.Visibility = Visibility.Hidden;
            }
            // The mode change touches both registers 2 and 52, so both are recomputed before their
            // tips are reset.
            LastStep(new int[] { 2, 52 });
            Reg2_Count();
            Reg52_Count();
            TipColor_Reset(new int[] { 2, 52});
        }
        /// <summary>
        /// 发射通道本振选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TX_LO_SelectedChaneged(object sender, EventArgs e)
        {
            // A new preset selection recomputes the same two registers as a mode change.
            LastStep(new int[] { 2, 52 });
            Reg2_Count();
            Reg52_Count();
            TipColor_Reset(new int[] { 2, 52 });
        }
        /// <summary>
        /// 读取xlsx文件对应位置的内容
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="stringTablePart"></param>
        /// <returns></returns>
        public static string GetValue(Cell cell, SharedStringTablePart stringTablePart)//获取单元格的值
        {
            // A cell with no child elements has no stored value, and it yields null.
            if (cell.ChildElements.Count == 0)
                return null;
            //get cell value
            string value = cell.CellValue.InnerText;

            //Look up real value from shared string table
            if ((cell.DataType != null) && (cell.DataType == CellValues.SharedString))
                value = stringTablePart.SharedStringTable.ChildElements[Int32.Parse(value)].InnerText;
            // For a shared-string cell, CellValue holds an index into the table. For example, "3"
            // returns the fourth entry's text. Other cells return their stored text unchanged.
            return value;
        }
        /// <summary>
        /// TX输出功率载入xlsx文件
        /// </summary>
        private void TX_Power_DataLoad()
        {
            // The wait cursor is restored to the arrow at the end of the method.
            Mouse.SetCursor(Cursors.Wait);
            // The path is built from the application base directory, the config folder and a
            // subfolder named by ChipName.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\config\\" + ChipName + "\\TX输出功率设置.xlsx";
            // The table is cleared first. A missing file or sheet leaves every entry null instead
            // of keeping old data.
            Array.Clear(TX_Power_dataTable, 0, TX_Power_dataTable.Length);
            if (File.Exists(filePath))
            {
                #region excel文件打开
                try
                {
                    // The file is opened with FileShare.None and closed at once, only to test
                    // whether another process holds it. If it does, a message is shown and loading
                    // stops.
                    using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        fs.Close();
                    }
                }
                catch
                {
                    MessageBox.Show("DataSheet文件被其他程序占用");
                    return;
                }
                //打开excel文件
                SpreadsheetDocument document = SpreadsheetDocument.Open(filePath, false);
                WorkbookPart workbookPart = document.WorkbookPart;
                // Only the sheet named "Sheet1" is read. Without it, the document is disposed and
                // the cleared table is kept.
                IEnumerable<Sheet> sheets = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Sheet1");
                if (sheets.Count() == 0)
                {
                    document.Dispose();
                    return;
                }
                // The sheet's relationship Id resolves to its worksheet part.
                WorksheetPart worksheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(sheets.First().Id);
                var rows = worksheetPart.Worksheet.Descendants<Row>();
                //SST
                var stringTablePart = document.WorkbookPart.SharedStringTablePart;

                // Spreadsheet rows are numbered from 1, so row 2 maps to table row 0 and the
                // header row is skipped.
                int startRow = 2, startColu = 1; //起始行数，起始列数
                foreach (Row row in rows)
                {
                    //忽略调起始行之前的行
                    if (row.RowIndex >= startRow)
                    {
                        // index counts the cell elements stored in the row, not column letters. An
                        // omitted empty cell therefore shifts later values left.
                        int index = 0;
                        foreach (Cell cell in row)
                        {
                            index++;
                            if (index >= startColu)
                            {
                                //超过起始列后的四列范围不检测
                                if (index > startColu + 3)
                                {
                                    break;
                                }
                                string cellValue = GetValue(cell, stringTablePart);
                                // For example, row 3 with index 2 stores the value at [1,1].
                                TX_Power_dataTable[row.RowIndex - startRow, index - startColu] = cellValue;
                            }
                        }
                    }
                }
                // Disposing the document releases the file.
                document.Dispose();
                #endregion
            }
            else
            {
                // If the file does not exist, a message is shown and the table stays cleared.
                MessageBox.Show("DataSheet文件不存在");
            }
            Mouse.SetCursor(Cursors.Arrow);
        }

        private void RCTUNE_Offset_Allow_Click(object sender, RoutedEventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            // The control number is the last character of the control's name, so only digits 0 to
            // 9 work. For example, a name ending in "2" selects element 2.
            int index = Convert.ToInt32(check.Name.Substring(check.Name.Length - 1, 1));      //控件编号
            // The offset selector is usable only while its allow box is checked.
            if (RCTUNE_Offset_Allow[index].IsChecked == true)
            {
                RCTUNE_Offset[index].IsEnabled = true;
            }
            else
            {
                RCTUNE_Offset[index].IsEnabled = false;
            }
        }
        private void RCTUNE_Offset_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            // The control number is taken from the name's last digit, the same way as for the
            // checkbox.
            int index = Convert.ToInt32(combobox.Name.Substring(combobox.Name.Length - 1, 1));      //控件编号
            LastStep(new int[] { 21 });
            // The control number is passed to ISEL_QT_Select before register 21 is recomputed.
            ISEL_QT_Select(index);
            Reg21_Count();
            TipColor_Reset(new int[] { 21 });
        }
    }
}
