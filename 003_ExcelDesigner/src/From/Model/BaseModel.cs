/*
 * Inserts a placeholder expression, built from the options in an OptionsSetting form, into a Word
 * document or an Excel selection. The Word overload types it at the current selection. The Excel
 * overload writes it into each selected cell, or for the SHARP output type lays a text box over
 * each cell instead. GetExpression turns the field name and the kept option values into a
 * ${name?key=value&...} string. It draws auto result and group IDs from the shared ModelContext
 * and advances those counters on each call, so every cell filled in one pass gets its own ID.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using ExcelDesigner.From.Common;
using ExcelDesigner.Parser;
using System.Text;
using System;
using Microsoft.Office.Core;
namespace ExcelDesigner.From.Model
{
    public class BaseModel
    {
        public virtual void Execute(Microsoft.Office.Interop.Word.ApplicationClass wordApp,
                                        Document wordDoc,
                                        OptionsSetting opSettingForm,
                                        ModelContext  context)
        {
            // Word gets a single expression at the cursor, so each auto counter advances once per
            // call.
            wordApp.Selection.TypeText(GetExpression(opSettingForm, context));
        }

        public virtual void Execute(Microsoft.Office.Interop.Excel.Application ExcelApp,
                                        Workbook ExcelDoc,
                                        OptionsSetting opSettingForm,
                                        ModelContext context)
        {
            // シャープ
            if (OutPutType.SHARP.Equals (context.OutPutType))
            {
                // Text boxes are added to the active sheet, which holds the selection being
                // walked.
                Worksheet currSheet = ExcelApp.ActiveSheet as Worksheet;
                // Enumerating the selection visits every cell of a merged area, row by row, so the
                // areas side by side interleave. Each area gets one expression, at its top left
                // cell, the first of its cells visited.
                foreach (Microsoft.Office.Interop.Excel.Range r in ExcelApp.ActiveWindow.RangeSelection.Cells)
                {
                    if ((bool)r.MergeCells)
                    {
                        if (r.Row == r.MergeArea.Row && r.Column == r.MergeArea.Column)
                        {
                            // For example, a merged area at Left 50 with Width 100 gives a box at
                            // 51 with width 99. The right edge stays at 150 while the left edge
                            // moves in by one point, and the top and bottom behave the same way.
                            Microsoft.Office.Interop.Excel.Shape shape = currSheet.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, (float)(double)r.MergeArea.Left + 1, (float)(double)r.MergeArea.Top + 1, (float)(double)r.MergeArea.Width - 1, (float)(double)r.MergeArea.Height - 1);
                            shape.TextFrame2.TextRange.Text = GetExpression(opSettingForm, context);
                            // Only boxes over merged areas have their outline hidden; boxes over
                            // single cells keep the default line.
                            shape.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                        }
                    }
                    else
                    {
                        // A single cell gets a box with exactly its own bounds.
                        Microsoft.Office.Interop.Excel.Shape shape = currSheet.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, (float)(double)r.Left, (float)(double)r.Top, (float)(double)r.Width, (float)(double)r.Height);
                        shape.TextFrame2.TextRange.Text = GetExpression(opSettingForm, context);
                    }
                }
            }
            else
            {
                foreach (Microsoft.Office.Interop.Excel.Range r in ExcelApp.ActiveWindow.RangeSelection.Cells)
                {
                    if ((bool)r.MergeCells)
                    {
                        // Only the top left cell of a merged area takes the value, since Excel
                        // keeps a merged area's content there.
                        if (r.Row == r.MergeArea.Row && r.Column == r.MergeArea.Column)
                        {
                            r.Value2 = GetExpression(opSettingForm, context);
                        }
                    }
                    else
                    {
                        r.Value2 = GetExpression(opSettingForm, context);
                    }
                }
            }
        }

        private string GetExpression(OptionsSetting opSettingForm,ModelContext context)
        {
            StringBuilder sb = new StringBuilder();
            string strResult = "";
            // Localized label used only by the multiControl2 expression, where it follows the
            // fourth text box.
            string week = CommonFunction.GetLocalString("INF_Week");
            if ("multiControl1".Equals(opSettingForm.FieldName))
            {
                // The two multi-control field names get fixed expressions that ignore the option
                // panel. Their result IDs are written in place and never drawn from the context.
                strResult = "${multicontrol?text=201#{textBox?resultid=8001&stringlen=1&inputMode=1}年#{textBox?resultid=8002&stringlen=1&inputMode=1}月#{textBox?resultid=8003&stringlen=1&inputMode=1}日}";

            }
            else if ("multiControl2".Equals(opSettingForm.FieldName))
            {
                strResult = "${multicontrol?text=201#{textBox?resultid=9001&stringlen=1&inputMode=1}年#{textBox?resultid=9002&stringlen=1&inputMode=1}月#{textBox?resultid=9003&stringlen=1&inputMode=1}日#{textBox?resultid=9004&stringlen=1&inputMode=0}" + week + "}";
            }
            else
            {
                // The text starts as "${Field?", and each kept option adds "key=value&".
                sb.Append("${").Append(opSettingForm.FieldName).Append("?");
                foreach (OptionControl item in opSettingForm.optionsPanel.Controls)
                {
                    // Options with an empty value are left out entirely.
                    if (item.OptionValue != string.Empty)
                    {
                        // The value auto is replaced by the next number from the context. For
                        // example, with ResultID at 5 the text gets resultID=5 and the context
                        // moves to 6.
                        if ("resultID".Equals(item.OptionName) && "auto".Equals(item.OptionValue))
                        {
                            sb.Append(item.OptionName).Append("=");
                            int nextId = this.GetNextID(context);
                            sb.Append(nextId.ToString()).Append("&");
                            continue;
                        }
                        if ("groupID".Equals(item.OptionName) && "auto".Equals(item.OptionValue))
                        {
                            sb.Append(item.OptionName).Append("=");
                            int nextId = this.GetNextGroupID(context);
                            sb.Append(nextId.ToString()).Append("&");
                            continue;
                        }
                        // Each check below drops an option only when its value equals the listed
                        // value. Any other value for the same option is written.
                        if ("isRequired".Equals(item.OptionName) && "0".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("inputMode".Equals(item.OptionName) && "0".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("maxLength".Equals(item.OptionName) && "100".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("border".Equals(item.OptionName) && "0".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("doUnit".Equals(item.OptionName) && "1".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("synchronous".Equals(item.OptionName) && "1".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        if ("defaultZone".Equals(item.OptionName) && "東京都".Equals(item.OptionValue))
                        {
                            continue;
                        }
                        sb.Append(item.OptionName).Append("=").Append(item.OptionValue).Append("&");
                    }
                }
                string show = sb.ToString();
                // Trims the trailing separator, or the question mark when no option was kept,
                // before the closing brace is added. For example, "${textBox?maxLength=50&"
                // becomes "${textBox?maxLength=50", and "${textBox?" becomes "${textBox".
                strResult = show.TrimEnd('&', '?');
                strResult += "}";
            }
            return strResult;
        }

        private int GetNextID(ModelContext context)
        {
            // Post-increment returns the current value and stores the next, so the first ID handed
            // out is the value the context started at.
            return(context.ResultID ++);
        }

        private int GetNextGroupID(ModelContext context)
        {
            // Same post-increment rule as GetNextID, applied to GroupID.
            return (context.GroupID++);
        }
    }
}
