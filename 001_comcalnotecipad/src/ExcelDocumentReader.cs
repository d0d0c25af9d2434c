/*
 * Reads the first worksheet of an Excel template through COM interop and turns it into a
 * DocumentFramework of static texts, fill rectangles, border lines and control objects.
 * ReadExcelDocument starts a private Excel instance, requires a print area, and hands each cell or
 * merged block inside it to ParseExcelCell. ParseExcelCell emits a rectangle for a non-white fill,
 * a control for each expression found in the text, and, when not writing back to Excel, either a
 * static text or the cell's border lines. Text shapes and their outlines are parsed next; pictures
 * and the framework's own post-processing run only when IsWriteToExcel is false. The finally block
 * closes every workbook and quits Excel, releasing each COM reference so no Excel process is left
 * running.
 */
using CommonLibrary;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Drawing;

using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace com.calnotec.ipad
{
    /// <summary>
    /// Its only state is the IsWriteToExcel flag; each ReadExcelDocument call creates its own Excel
    /// application and its own DocumentFramework, so nothing carries over between calls.
    /// </summary>
    public class ExcelDocumentReader
    {
        /// <summary>
        /// When true, cell parsing stops after fill rectangles and control expressions, with no
        /// static texts and no border lines, and ReadExcelDocument skips pictures and the three
        /// post-processing calls on the framework; shapes are parsed in both modes.
        /// </summary>
        public bool IsWriteToExcel
        {
            get;
            set;
        }

        /// <summary>
        /// 读入excel形式的帐票框架，解析控件信息和线条信息，从左到右，从上到下，进行排序
        /// </summary>
        /// <param name="excelFileName"></param>
        /// <returns></returns>
        internal DocumentFramework ReadExcelDocument(string excelFileName)
        {
            // The three COM references are declared outside the try so the catch and finally
            // blocks can release them; any of them may still be null if Excel fails to start or
            // the file fails to open.
            ApplicationClass excelApp = null;
            Workbook excelWorkbook = null;
            Worksheet excelWorkSheet = null;
            // Every parse step below appends into this single framework, which is what the method
            // returns.
            DocumentFramework docFramework = new DocumentFramework();
            try
            {
                // Constructing ApplicationClass starts an Excel process; only the finally block
                // quits it, so any new early exit has to stay inside this try.
                excelApp = new ApplicationClass();
                excelApp.DisplayAlerts = false;  //设置禁止弹出保存和覆盖的询问提示框 

                // All optional arguments are Type.Missing, so Excel's defaults apply for read-only
                // mode, passwords, format and so on.
                excelWorkbook = excelApp.Workbooks._Open(excelFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Excel collections are 1-based, so this is the first sheet; any other sheets in
                // the workbook are never read.
                excelWorkSheet = excelWorkbook.Sheets[1] as Worksheet;
                // PrintArea is an A1-style string such as "$A$1:$AH$60"; ParseCellInfoFromExcel
                // splits it on ':' and expects exactly two corner addresses.
                string printArea = excelWorkSheet.PageSetup.PrintArea;
                // An empty print area stops the import with a message asking the user to set a
                // print range in the template file.
                if (string.IsNullOrEmpty(printArea))
                    throw new Exception("雛型ファイルに、印刷範囲を設定してください。");

                // Cells are processed before shapes, so the framework's lists hold every
                // cell-derived object ahead of the shape-derived ones.
                ParseCellInfoFromExcel(docFramework, excelWorkSheet, printArea);

                ParseShapeInfoFromExcelCell(excelWorkSheet, docFramework);
                //转化excel结构至标准docFramework结构时，从左到右，从上到下，对各个位置的控件排序
                if (!IsWriteToExcel)
                {
                    //从excel图片中转化文件中的图片至文档框架中
                    ParsePictureInfoFromExcel(excelWorkSheet, docFramework);

                    //进一步完善excel转化出来的控件信息
                    docFramework.ImprovementAllInfo();
                    //按从上往下进行排序,从左到右进行排序,注意是有顺序的，这个很重要；不知道为什么在解析跳转行时会改变原有的排序规则
                    docFramework.SortLineFromLeftToRight();
                    //reset the conroefobject resultid
                    docFramework.ControlObjectConvertByResultID();
                }
                // Only the sheet is released here; the workbook and the application are released
                // in finally, which runs on both the success and the error path.
                NAR(excelWorkSheet);  //由于移除了引用 这个释放掉
                // The finally block still runs after this return, so Excel is closed before the
                // caller gets the framework; everything stored in it has to be plain values copied
                // out of the COM objects.
                return docFramework;
            }
            catch (Exception e)
            {
                // The sheet may still be null here if the failure happened before it was fetched;
                // NAR swallows the resulting error.
                NAR(excelWorkSheet);  //出错时也释放工作表的引用
                throw e;
            }
            finally
            {
                // Each workbook is marked as saved and closed with SaveChanges false, so the
                // template file is never written and no save prompt can block the hidden instance.
                if (excelApp != null)
                {
                    //逐一关闭打开的表格
                    foreach (Workbook workBook in excelApp.Workbooks)
                    {
                        // Each workbook has its own try so one failing close cannot stop the
                        // remaining closes or the Quit below.
                        try
                        {
                            workBook.Saved = true;
                            workBook.Close(false, Type.Missing, Type.Missing);
                            NAR(workBook);  //由于移除了引用 这个释放掉
                        }
                        catch (Exception)
                        {

                        }

                    }
                    // Errors from Quit and release are swallowed so they cannot replace the
                    // exception or the return value already leaving the try block.
                    try
                    {
                        excelApp.Quit();
                        NAR(excelApp);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        //保证excel不会出现住残留进程的方法
        private void NAR(object o)
        {
            // ReleaseComObject decrements the runtime-callable wrapper's reference count so Excel
            // can exit; any exception, including ArgumentNullException for a null argument, is
            // swallowed, which lets callers pass references that were never assigned.
            try
            {
                // 释放 com FCL 对象
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
            catch { }
            finally
            {
                o = null;
            }
        }

        /// <summary>
        /// 解析控件信息和线框信息
        /// </summary>
        /// <param name="documentFramework">文档框架对象</param>
        /// <param name="targetSheet">EXCEL表单</param>
        /// <param name="printArea">印刷范围</param>
        public void ParseCellInfoFromExcel(DocumentFramework documentFramework, Worksheet targetSheet, string printArea)
        {
            // rangeStr[0] and rangeStr[1] are the two corners, e.g. "$A$1" and "$AH$60"; get_Range
            // builds the rectangular block between them.
            string[] rangeStr = printArea.Split(':');
            Range excelRange = targetSheet.get_Range(rangeStr[0], rangeStr[1]);

            //遍历印刷范围内所有的Range
            foreach (Range excelCell in excelRange.Cells)
            {
                // Excel visits each cell of a merged block on its own, so only the block's
                // top-left cell triggers parsing of the whole MergeArea and the rest are skipped;
                // an unmerged cell's MergeArea is just itself with a count of 1. For a merge over
                // B2:D3, six cells are visited but only B2 passes IsFirstCell, giving one
                // ParseExcelCell call on the 3x2 range.
                if (excelCell.MergeArea != null && excelCell.MergeArea.Cells.Count > 1)
                {
                    //如果是合并的区域，只解析第一个合并单元格
                    if (IsFirstCell(excelCell))
                        ParseExcelCell(excelCell.MergeArea, documentFramework);
                }
                else
                    ParseExcelCell(excelCell, documentFramework);
            }
        }

        /// <summary>
        /// 解析Excel中每个Cell的信息
        /// </summary>
        /// <param name="excelCell">Excel中的单元格对象</param>
        /// <param name="documentFramework">文档框架对象</param>
        private void ParseExcelCell(Range excelCell, DocumentFramework documentFramework)
        {
            //计算位置参数
            double top = Convert.ToDouble(excelCell.Top);
            // Top, Left, Width and Height are in points from the sheet's top-left corner; for a
            // merged range they span the whole block, so every object built from them covers the
            // merged area.
            double left = Convert.ToDouble(excelCell.Left);
            // These four values are passed unchanged to every helper below, so all objects
            // produced from one cell share the same rectangle.
            double width = Convert.ToDouble(excelCell.Width);
            double height = Convert.ToDouble(excelCell.Height);
            //解析Excel单元格背景色
            ParseRectangleInfoFromExcelCell(excelCell, documentFramework, top, left, width, height);
            //解析Excel单元格中的正则表达式控件
            bool isControl = false;
            // Returns the cell text with any control expressions removed and sets isControl when
            // at least one expression was turned into a control; it runs in both modes, so
            // controls are collected even when IsWriteToExcel is true.
            string content = ParseControlInfoFromExcelCell(out isControl, excelCell, documentFramework, top, left, width, height);
            if (!IsWriteToExcel)
            {
                //将excel单元格信息转化为静态文本框
                if (!isControl)
                {
                    // Reached only when no expression was found, so content here is the cell's
                    // full displayed text.
                    ParseStringFromExcelCell(excelCell, content, documentFramework, top, left, width, height);
                }
                //解析Excel的单元格中Borders信息(线框信息)
                ParseLineInfoFromExcelCell(excelCell, documentFramework, top, left, width, height);
            }
        }

        /// <summary>
        /// 获取Excel单元格的中文本信息，并转化为静态文本框信息
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="content"></param>
        /// <param name="documentFramework"></param>
        private void ParseStringFromExcelCell(Range excelCell, string content, DocumentFramework documentFramework, double top, double left, double width, double height)
        {
            try
            {
                // Any failure is rethrown with the row and column of the cell attached through
                // AddAddtionInfo.
                StringObject strObj = GetStringObjectFromCell(excelCell, content, top, left, width, height);
                documentFramework.AddStringObject(strObj);
            }
            catch (Exception e)
            {
                throw AddAddtionInfo(excelCell, e);
            }

        }


        /// <summary>
        /// 从excel单元格获取一个StringObject
        /// </summary>
        /// <param name="excelCell">excel单元格</param>
        /// <param name="top">top</param>
        /// <param name="left">left</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <returns></returns>
        private StringObject GetStringObjectFromCell(Range excelCell, string content, double top, double left, double width, double height)
        {
            try
            {
                // Builds a text object carrying the cell's rectangle, the given text and the
                // formatting of the cell's first cell; it is shared by static text parsing and by
                // controls that need a text style.
                StringObject strObj = new StringObject();
                strObj.Top = top;
                strObj.Left = left;
                strObj.Width = width;
                strObj.Height = height;
                strObj.Text = content;
                // Font data comes from the top-left cell because font properties read from a
                // multi-cell range can come back as a mixed value instead of a single one.
                Range fontExcelCell = GetFirstCell(excelCell);
                // Font.Color is an OLE colour with red in the low byte; FromOle turns it into a
                // Color, so an OLE value of 255 becomes R=255, G=0, B=0.
                strObj.Color = ColorTranslator.FromOle(Convert.ToInt32(fontExcelCell.Font.Color));
                strObj.FontName = fontExcelCell.Font.Name.ToString();
                strObj.FontSize = Convert.ToSingle(fontExcelCell.Font.Size);

                // Orientation rethrows on failure, while the two alignment helpers fall back to a
                // default instead.
                GetXlOrientation(excelCell, strObj);
                GetXlValign(excelCell, strObj);

                GetXlHAlign(excelCell, strObj);


                // Italic and Bold come back as objects; comparing their string form with "True"
                // means a DBNull value, whose string is empty, leaves the flag false.
                if (fontExcelCell.Font.Italic.ToString() == "True")
                    strObj.Italic = true;
                if (fontExcelCell.Font.Bold.ToString() == "True")
                    strObj.Bold = true;
                // Underline is checked against DBNull first because Convert.ToInt32 cannot convert
                // DBNull.
                if (fontExcelCell.Font.Underline != DBNull.Value)
                {
                    if (Convert.ToInt32(fontExcelCell.Font.Underline) > 0)
                        strObj.Underline = true;
                }
                // The background colour is also taken from the first cell's fill, not from the
                // whole range.
                Color colorInt = ColorTranslator.FromOle(Convert.ToInt32(fontExcelCell.Interior.Color));
                strObj.BackgroudColor = colorInt;

                // Only a fill of exactly RGB(0,176,80) sets the marker to "green"; any other fill,
                // even a close shade, leaves it empty.
                if (colorInt.R == 0 && colorInt.G == 176 && colorInt.B == 80)
                {
                    strObj.colorGreen = "green";
                }
                else
                {
                    strObj.colorGreen = "";
                }
                return strObj;
            }
            catch (Exception e)
            {
                throw AddAddtionInfo(excelCell, e);
            }

        }

        //仅解析水平横向对齐
        private void GetXlHAlign(Range excelCell, StringObject stringObj)
        {
            try
            {
                // HorizontalAlignment is an object; an integer value unboxes to the enum, while a
                // mixed (DBNull) value throws InvalidCastException and ends up in the catch.
                // Values with no case here, such as general alignment, leave HAlign at whatever
                // StringObject already holds.
                XlHAlign xlHAlign = (Excel.XlHAlign)excelCell.HorizontalAlignment;
                switch (xlHAlign)
                {
                    case Excel.XlHAlign.xlHAlignLeft:
                        stringObj.HAlign = StringObject.HAligns.left;
                        break;
                    case Excel.XlHAlign.xlHAlignCenter:
                        stringObj.HAlign = StringObject.HAligns.center;
                        break;
                    case Excel.XlHAlign.xlHAlignRight:
                        stringObj.HAlign = StringObject.HAligns.right;
                        break;
                    case Excel.XlHAlign.xlHAlignDistributed:
                        stringObj.HAlign = StringObject.HAligns.distributed;
                        break;
                    case Excel.XlHAlign.xlHAlignJustify:
                        stringObj.HAlign = StringObject.HAligns.justify;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // The fallback applies only when reading or casting the value fails, not when the
                // value merely has no matching case.
                stringObj.HAlign = StringObject.HAligns.left;
            }
        }

        //仅解析竖直方向的对齐,出错时默认居上
        private void GetXlValign(Range excelCell, StringObject stringObj)
        {
            try
            {
                // Same unboxing rule as the horizontal helper: a non-integer value throws, and an
                // unlisted integer leaves VAlign as it was.
                XlVAlign xlVAlign = (Excel.XlVAlign)excelCell.VerticalAlignment;
                switch (xlVAlign)
                {
                    case Excel.XlVAlign.xlVAlignTop:
                        stringObj.VAlign = StringObject.VAligns.top;
                        break;
                    case Excel.XlVAlign.xlVAlignCenter:
                        stringObj.VAlign = StringObject.VAligns.center;
                        break;
                    case Excel.XlVAlign.xlVAlignBottom:
                        stringObj.VAlign = StringObject.VAligns.bottom;
                        break;
                    case Excel.XlVAlign.xlVAlignJustify:
                        stringObj.VAlign = StringObject.VAligns.justify;
                        break;
                    case Excel.XlVAlign.xlVAlignDistributed:
                        stringObj.VAlign = StringObject.VAligns.distributed;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                stringObj.VAlign = StringObject.VAligns.top;
            }
        }

        /// <summary>
        /// 获取excelCell 方向
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="stringObj"></param>
        private void GetXlOrientation(Range excelCell, StringObject stringObj)
        {
            try
            {
                // A rotated cell reports an angle in degrees, such as 45, which casts to the enum
                // but matches no case, so Orientation stays unchanged.
                XlOrientation value = (Excel.XlOrientation)excelCell.Orientation;
                switch (value)
                {
                    case Excel.XlOrientation.xlUpward:
                        stringObj.Orientation = StringObject.Orientations.upward;
                        break;
                    case Excel.XlOrientation.xlDownward:
                        stringObj.Orientation = StringObject.Orientations.downward;
                        break;
                    case Excel.XlOrientation.xlVertical:
                        stringObj.Orientation = StringObject.Orientations.vertical;
                        break;
                    case Excel.XlOrientation.xlHorizontal:
                        stringObj.Orientation = StringObject.Orientations.horizontal;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Unlike the alignment helpers, a failure here stops the import, with the cell's
                // row and column attached.
                throw AddAddtionInfo(excelCell, e);
            }
        }
        /// <summary>
        /// 获取Excel单元格的中Borders属性,判断在哪一段有线
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="documentFramework"></param>
        private void ParseLineInfoFromExcelCell(Range excelCell, DocumentFramework documentFramework, double top, double left, double width, double height)
        {
            // Each of the six borders that has a style becomes one line in sheet coordinates. With
            // left 10, top 20, width 50 and height 15, the top edge runs (10,20)-(60,20), the
            // bottom edge (10,35)-(60,35), the left edge (10,20)-(10,35) and the right edge
            // (60,20)-(60,35).
            try
            {
                //上框线
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlEdgeTop].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    lineObj.LineType = LineObject.LineTypes.Horizontal;
                    lineObj.StartX = left;
                    lineObj.StartY = top;
                    lineObj.EndX = left + width;
                    lineObj.EndY = top;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlEdgeTop], lineObj);
                    // Adjacent cells report the same shared edge, for example A1's bottom and A2's
                    // top, so each new line is added only when the Contains check finds no equal
                    // one already in the list.
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }

                //下框线
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    lineObj.LineType = LineObject.LineTypes.Horizontal;
                    lineObj.StartX = left;
                    lineObj.StartY = top + height;
                    lineObj.EndX = left + width;
                    lineObj.EndY = top + height;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlEdgeBottom], lineObj);
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }

                //左框线
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlEdgeLeft].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    lineObj.LineType = LineObject.LineTypes.Vertical;
                    lineObj.StartX = left;
                    lineObj.StartY = top;
                    lineObj.EndX = left;
                    lineObj.EndY = top + height;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlEdgeLeft], lineObj);
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }

                //右框线
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlEdgeRight].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    lineObj.LineType = LineObject.LineTypes.Vertical;
                    lineObj.StartX = left + width;
                    lineObj.StartY = top;
                    lineObj.EndX = left + width;
                    lineObj.EndY = top + height;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlEdgeRight], lineObj);
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }
                //对角线（左上-右下）
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    // The top-left to bottom-right diagonal is stored as CommonOblique, starting
                    // at the cell's top-left corner.
                    lineObj.LineType = LineObject.LineTypes.CommonOblique;
                    lineObj.StartX = left;
                    lineObj.StartY = top;
                    lineObj.EndX = left + width;
                    lineObj.EndY = top + height;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlDiagonalDown], lineObj);
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }
                //对角线（左下-右上）
                if (((XlLineStyle)excelCell.Borders[XlBordersIndex.xlDiagonalUp].LineStyle) != Excel.XlLineStyle.xlLineStyleNone)
                {
                    LineObject lineObj = new LineObject();
                    // The other diagonal is stored as ReverseOblique and starts at the top-right
                    // corner, so StartX is greater than EndX.
                    lineObj.LineType = LineObject.LineTypes.ReverseOblique;
                    lineObj.StartX = left + width;
                    lineObj.StartY = top;
                    lineObj.EndX = left;
                    lineObj.EndY = top + height;
                    ParseBorder(excelCell.Borders[XlBordersIndex.xlDiagonalUp], lineObj);
                    if (!documentFramework.LineObjectList.Contains(lineObj))
                        documentFramework.AddLineObject(lineObj);
                }
            }
            catch (Exception e)
            {
                throw AddAddtionInfo(excelCell, e);
            }

        }

        /// <summary>
        /// 解析excelCell中的BackColor
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="documentFramework"></param>
        private void ParseRectangleInfoFromExcelCell(Range excelCell, DocumentFramework documentFramework, double top, double left, double width, double height)
        {
            // A cell with no fill reports white, so only non-white fills become rectangles; a cell
            // explicitly filled white is treated the same as an unfilled one.
            Color colorInt = ColorTranslator.FromOle(Convert.ToInt32(excelCell.Interior.Color));
            if (colorInt.R != 255 || colorInt.G != 255 || colorInt.B != 255)
            {
                RectangleObject rectObj = new RectangleObject();
                rectObj.StartX = left;
                rectObj.StartY = top;
                rectObj.Width = width;
                rectObj.Height = height;
                rectObj.Color = colorInt;
                documentFramework.AddRectangleObject(rectObj);
            }
        }


        /// <summary>
        /// Turns every control expression in the cell text into a ControlObject covering the cell's
        /// rectangle and returns the text with those expressions removed. It returns null when the
        /// text is null, and isControl stays false unless at least one expression was handled.
        /// </summary>
        private string ParseControlInfoFromExcelCell(out bool isControl, Range excelCell, DocumentFramework documentFramework, double top, double left, double width, double height)
        {
            isControl = false;
            object objCellValue = null;
            // For a merged block the displayed text belongs to its first cell, so that cell's Text
            // is read.
            if (excelCell.Cells.Count > 1)
                objCellValue = GetFirstCell(excelCell).Text;
            else
                objCellValue = excelCell.Text;
            if (objCellValue != null)
            {
                string strCellValue = objCellValue.ToString();

                //判断excel单元格中的内容是否包含了控件信息正则表达式，如果包含，则将解析出来
                if (ControlRegexParser.HasExpression(strCellValue))
                {
                    // One cell may hold several expressions; each becomes its own control, and all
                    // of them share the same rectangle and the same owning cell.
                    object[] expressions = ControlRegexParser.ParseExpressions(strCellValue);
                    ControlExpression controlExpression = null;
                    ControlObject controlObject = null;
                    StringObject strObj;
                    foreach (object obj in expressions)
                    {
                        string expression = obj.ToString();
                        controlExpression = ControlExpressionParser.ParseExpression(expression);
                        controlObject = new ControlObject();
                        controlObject.ControlType = controlExpression.FieldName;
                        controlObject.Left = left;
                        controlObject.Top = top;
                        controlObject.Width = width;
                        controlObject.Height = height;
                        controlObject.Options = controlExpression.Options;
                        if (IsNeedStringInfo(controlObject))
                        {
                            // The style is copied from the cell, and the text is cleared so the
                            // control carries only formatting, not the label text.
                            strObj = GetStringObjectFromCell(excelCell, strCellValue, top, left, width, height);
                            strObj.Text = "";
                            controlObject.StringObj = strObj;
                            //前->文字情報（ラベル）でハードコング致します。（動的文本欄）
                            if (controlObject.ControlType.ToLower() == "multicontrol")
                            {
                                // For a multicontrol, the "text" option holds the sub-control
                                // layout; it is parsed into SubControlList and then blanked so the
                                // raw tag is not shown as text.
                                controlObject.SubControlList = GetSubControlListFromTextTag(controlObject.Options["text"]);
                                controlObject.Options["text"] = "";
                                controlObject.Text = "";
                            }
                        }
                        // The owner records the cell's column, row and address; ReplaceCC later
                        // finds controls by this address.
                        controlObject.owner = NewCellInfo(excelCell);
                        documentFramework.AddControlObject(controlObject);
                        isControl = true;
                    }
                    // The leftover text goes back to ParseExcelCell, which ignores it when
                    // isControl is true.
                    objCellValue = ControlRegexParser.ClearExpression(strCellValue);
                }
                return objCellValue.ToString();
            }
            return null;
        }

        /// <summary>
        /// 解析excel cell的边线
        /// </summary>
        /// <param name="border"></param>
        /// <param name="lineObj"></param>
        private void ParseBorder(Border border, LineObject lineObj)
        {
            // Maps the Excel border style and weight onto LineObject's own enums; xlLineStyleNone
            // and any unlisted value leave LineStyle as it was, and likewise for Weight.
            XlLineStyle lineStyle = (Excel.XlLineStyle)border.LineStyle;
            switch (lineStyle)
            {
                case Excel.XlLineStyle.xlDashDotDot:
                    lineObj.LineStyle = LineObject.LineStyles.dash_dot_dot;
                    break;
                case Excel.XlLineStyle.xlDot:
                    lineObj.LineStyle = LineObject.LineStyles.dot;
                    break;
                case Excel.XlLineStyle.xlSlantDashDot:
                    lineObj.LineStyle = LineObject.LineStyles.slant_dash_dot;
                    break;
                case Excel.XlLineStyle.xlLineStyleNone:
                    break;
                case Excel.XlLineStyle.xlContinuous:
                    lineObj.LineStyle = LineObject.LineStyles.continuous;
                    break;
                case Excel.XlLineStyle.xlDash:
                    lineObj.LineStyle = LineObject.LineStyles.dash;
                    break;
                case Excel.XlLineStyle.xlDashDot:
                    lineObj.LineStyle = LineObject.LineStyles.dash_dot;
                    break;
                case Excel.XlLineStyle.xlDouble:
                    lineObj.LineStyle = LineObject.LineStyles.double_line;
                    break;
                default:
                    break;
            }

            XlBorderWeight weight = (Excel.XlBorderWeight)border.Weight;
            switch (weight)
            {
                case Excel.XlBorderWeight.xlHairline:
                    lineObj.Weight = LineObject.LineWeight.hairline;
                    break;
                case Excel.XlBorderWeight.xlMedium:
                    lineObj.Weight = LineObject.LineWeight.medium;
                    break;
                case Excel.XlBorderWeight.xlThick:
                    lineObj.Weight = LineObject.LineWeight.thick;
                    break;
                case Excel.XlBorderWeight.xlThin:
                    lineObj.Weight = LineObject.LineWeight.thin;
                    break;
                default:
                    break;
            }
            // Border.Color is an OLE colour, converted the same way as font colours.
            lineObj.Color = ColorTranslator.FromOle(Convert.ToInt32(border.Color));
        }

        /// <summary>
        /// 获取一个MergedCell的第一个单元格,该方法的目的是为了获取MergedCell的字体信息
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private Range GetFirstCell(Range cell)
        {
            // Cells enumerates row by row from the top-left, so the first cell taken is already
            // the top-left one and the comparison replaces it only if another cell lies above or
            // to its left. An empty range returns null.
            Range firstCell = null;
            foreach (Range childCell in cell.Cells)
            {
                if (firstCell == null)
                {
                    firstCell = childCell;
                }
                else
                {
                    //在合并的单元格中找位置最靠前的cell
                    if (firstCell.Row > childCell.Row || firstCell.Column > childCell.Column)
                    {
                        firstCell = childCell;
                    }
                }

            }
            return firstCell;
        }

        /// <summary>
        /// 判断cell是否为MergedCells的集合中的第一个单元格。这个方法的目的是为了为了解析线条和文本信息不重复。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private bool IsFirstCell(Range cell)
        {
            // Returns false as soon as any cell in the merge area is above or to the left of this
            // one. For a merge over B2:D3, C2 returns false because B2's column 2 is less than 3,
            // and only B2 returns true.
            foreach (Range childCell in cell.MergeArea.Cells)
            {
                if (cell.Row > childCell.Row || cell.Column > childCell.Column)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every shape with readable, non-empty text becomes either a control, when its text holds
        /// an expression, or a static text in black on white; each such shape then also contributes
        /// its outline lines through ParseShapeLine.
        /// </summary>
        public void ParseShapeInfoFromExcelCell(Worksheet targetSheet, DocumentFramework documentFramework)
        {
            try
            {
                //excel里面添加的横向文本框
                ControlObject ctrlObj = null;
                foreach (Excel.Shape shape in targetSheet.Shapes)
                {
                    try
                    {
                        // Any shape whose TextEffect throws, is null or has empty text is skipped
                        // entirely, including its outline.
                        if (shape.TextEffect == null || shape.TextEffect.Text == "")
                            continue;
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    string text = shape.TextEffect.Text;
                    StringObject strObj = new StringObject();
                    strObj.BackgroudColor = Color.White;
                    strObj.Color = Color.Black;
                    strObj.FontName = shape.TextEffect.FontName;
                    strObj.FontSize = shape.TextEffect.FontSize;

                    if (ControlRegexParser.HasExpression(text))
                    {
                        // The whole shape text is parsed as one expression, unlike cells, where
                        // ParseExpressions can yield several.
                        ControlExpression ctrlExpression = ControlExpressionParser.ParseExpression(text);
                        // When ExpressionFlag is false, the shape adds no control and no text, but
                        // its outline is still parsed below.
                        if (ctrlExpression.ExpressionFlag)
                        {
                            ctrlObj = new ControlObject();
                            ctrlObj.ControlType = ctrlExpression.FieldName;
                            ctrlObj.Left = shape.Left;
                            ctrlObj.Top = shape.Top;
                            ctrlObj.Width = shape.Width;
                            ctrlObj.Height = shape.Height;
                            ctrlObj.Options = ctrlExpression.Options;
                            ctrlObj.StringObj = strObj;
                            // A Shape owner carries no cell address, so ReplaceCC, which only
                            // looks at Range owners, never matches these controls.
                            ctrlObj.owner = new CellInfo()
                            {
                                CellType = CellTypes.Shape, ShapeName = shape.Name, ShapeID = shape.ID
                            };
                            documentFramework.AddControlObject(ctrlObj);
                        }
                    }
                    else
                    {
                        strObj.Text = text;
                        strObj.Left = shape.Left;
                        strObj.Top = shape.Top;
                        strObj.Width = shape.Width;
                        strObj.Height = shape.Height;
                        documentFramework.AddStringObject(strObj);
                    }
                    ParseShapeLine(documentFramework, shape);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 解析excel中的图片，转化为图片控件
        /// </summary>
        /// <param name="targetSheet"></param>
        /// <param name="documentFramework"></param>
        private void ParsePictureInfoFromExcel(Worksheet targetSheet, DocumentFramework documentFramework)
        {
            ControlObject imageCtrlObj = null;
            // Every picture becomes an "image" control at the picture's position, with the bitmap
            // stored as a string in the "imagedata" option.
            Excel.Pictures pictures = (Excel.Pictures)targetSheet.Pictures(Type.Missing);
            if (pictures != null && pictures.Count > 0)
            {
                foreach (Excel.Picture picture in pictures)
                {
                    imageCtrlObj = new ControlObject();
                    imageCtrlObj.ControlType = "image";
                    imageCtrlObj.Left = picture.Left;
                    imageCtrlObj.Top = picture.Top;
                    imageCtrlObj.Width = picture.Width;
                    imageCtrlObj.Height = picture.Height;
                    imageCtrlObj.Options = new NameValueCollection();
                    //经由剪贴板取得图片数据
                    picture.CopyPicture(XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlBitmap);
                    // If the clipboard holds no image after the copy, the control keeps an empty
                    // "imagedata" value.
                    string imageData = "";
                    if (System.Windows.Forms.Clipboard.ContainsImage())
                    {
                        System.Drawing.Image image = System.Windows.Forms.Clipboard.GetImage();
                        imageData = CommonFunction.ConvertImageToString(image);
                    }
                    imageCtrlObj.Options.Add("imagedata", imageData);
                    documentFramework.AddControlObject(imageCtrlObj);
                }
            }
        }

        /// <summary>
        /// 解析excel中图形的线条
        /// </summary>
        /// <param name="documentFramework"></param>
        /// <param name="shape"></param>
        private void ParseShapeLine(DocumentFramework documentFramework, Excel.Shape shape)
        {
            try
            {
                //xls 的 shape.Line.Visiable 属性不可靠 改用 shape.Line.Style 
                if (shape.Line != null && shape.Line.Style != Microsoft.Office.Core.MsoLineStyle.msoLineStyleMixed)
                {
                    documentFramework.AddLineObject(GetShapeLineObject(shape, shape.Left, shape.Top, shape.Left + shape.Width, shape.Top));
                    documentFramework.AddLineObject(GetShapeLineObject(shape, shape.Left, shape.Top + shape.Height, shape.Left + shape.Width, shape.Top + shape.Height));
                    documentFramework.AddLineObject(GetShapeLineObject(shape, shape.Left, shape.Top, shape.Left, shape.Top + shape.Height));
                    documentFramework.AddLineObject(GetShapeLineObject(shape, shape.Left + shape.Width, shape.Top, shape.Left + shape.Width, shape.Top + shape.Height));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 从shap转化成lineobject
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        private LineObject GetShapeLineObject(Excel.Shape shape, float startX, float startY, float endX, float endY)
        {
            // All shape lines are continuous; single maps to thin, thin-thin to medium, thin-thick
            // to thick, and every other style to thin.
            LineObject lineObject = new LineObject();
            lineObject.LineStyle = LineObject.LineStyles.continuous;
            switch (shape.Line.Style)
            {
                case MsoLineStyle.msoLineSingle:
                    {
                        lineObject.Weight = LineObject.LineWeight.thin;
                    }
                    break;
                case MsoLineStyle.msoLineThinThin:
                    {
                        lineObject.Weight = LineObject.LineWeight.medium;
                    }
                    break;
                case MsoLineStyle.msoLineThinThick:
                    {
                        lineObject.Weight = LineObject.LineWeight.thick;
                    }
                    break;
                default:
                    {
                        lineObject.Weight = LineObject.LineWeight.thin;
                    }
                    break;
            }
            // Edges passed in by ParseShapeLine are axis-aligned, so equal X coordinates mean a
            // vertical edge and anything else is treated as horizontal.
            if (startX == endX)
            {
                lineObject.LineType = LineObject.LineTypes.Vertical;
            }
            else
            {
                lineObject.LineType = LineObject.LineTypes.Horizontal;
            }
            lineObject.StartX = startX;
            lineObject.StartY = startY;
            lineObject.EndX = endX;
            lineObject.EndY = endY;
            return lineObject;
        }

        private bool IsNeedStringInfo(ControlObject controlObj)
        {
            return true;
        }

        /// <summary>
        /// Splits a multicontrol text tag into sub-controls in order, numbering Index from 0. A
        /// token starting with '#' is parsed as an expression that supplies the type and options,
        /// while any other token becomes a label showing that token; for tokens "Total:" followed
        /// by an expression, index 0 is a label and index 1 is the parsed control.
        /// </summary>
        private List<SubControlObject> GetSubControlListFromTextTag(string strTextTag)
        {
            List<string> listForMultiControl = ControlRegexParser.ParseSubControlExpressions(strTextTag);
            List<SubControlObject> listSubControl = new List<SubControlObject>();
            int index = 0;
            string controltype = "label";
            foreach (string strTag in listForMultiControl)
            {
                SubControlObject objSubCtrl = new SubControlObject();
                if (strTag.StartsWith("#"))
                {
                    //解析して
                    ControlExpression expression = ControlExpressionParser.ParseExpression(strTag);
                    objSubCtrl.ControlType = expression.FieldName;
                    objSubCtrl.Options = expression.Options;

                    int resultId = 0;
                    // AllKeys.Contains matches key names exactly, with case; a "resultid" value
                    // that fails TryParse leaves ResultID untouched.
                    if (objSubCtrl.Options.AllKeys.Contains("resultid"))
                    {
                        if (Int32.TryParse(objSubCtrl.Options["resultid"], out resultId))
                        {
                            objSubCtrl.ResultID = resultId;
                        }
                    }
                    bool isRequired = false;
                    if (objSubCtrl.Options.AllKeys.Contains("isrequired"))
                    {
                        // bool.TryParse accepts only "true" or "false", in any letter case;
                        // anything else leaves IsRequired untouched.
                        if (bool.TryParse(objSubCtrl.Options["isrequired"], out isRequired))
                        {
                            objSubCtrl.IsRequired = isRequired;
                        }
                    }
                    if (objSubCtrl.Options.AllKeys.Contains("text"))
                        objSubCtrl.Text = objSubCtrl.Options["text"];
                }
                else//テキスト
                {
                    controltype = "label";
                    objSubCtrl.ControlType = controltype;
                    objSubCtrl.Text = strTag;
                }
                objSubCtrl.Index = index++;
                listSubControl.Add(objSubCtrl);
            }
            return listSubControl;
        }

        /// <summary>
        /// 构造一个cell的信息
        /// </summary>
        /// <param name="excelCell"></param>
        /// <returns></returns>
        public CellInfo NewCellInfo(Range excelCell)
        {
            // get_Address with xlA1 returns an absolute address such as "$B$3"; the '$' signs are
            // stripped so the stored address is "B3", the same form as the references the formula
            // regex matches.
            CellInfo cell = new CellInfo()
            {
                CellType = CellTypes.Range,
                ColumnIndex = excelCell.Column,
                RowIndex = excelCell.Row,
                Address = excelCell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing)
            };
            cell.Address = cell.Address.Replace("$", "");
            return cell;
        }

        /// <summary>
        /// Attaches "Error Row/Column:r/c" to the exception's Data under "ExtraInfo" and returns
        /// the same exception so callers can throw it; a cell B3 gives "Error Row/Column:3/2".
        /// </summary>
        private Exception AddAddtionInfo(Range range, Exception e)
        {
            if (range != null)
            {
                e.Data["ExtraInfo"] = "Error Row/Column:" + range.Row.ToString() + "/" + range.Column.ToString();
            }
            return e;
        }

        /// <summary>
        /// 如果单元格中是一个公式，则解析为计算控件
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="documentFramework"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void ParseFormulaFromExcelCell(Range excelCell, DocumentFramework documentFramework, double top, double left, double width, double height)
        {
            // Builds a "formula" control only when the first cell's formula begins with '=';
            // leading spaces are allowed, and a cell holding a plain value or no formula returns
            // without adding anything.
            try
            {
                object cellFormula = null;
                if (excelCell.Cells.Count > 1)
                    cellFormula = GetFirstCell(excelCell).Formula;
                else
                    cellFormula = excelCell.Formula;

                if (cellFormula == null)
                    return;
                if (!(cellFormula.ToString().TrimStart().StartsWith("=")))// 左边有空白的情况 也做成合计
                    return;
                // The stored formula drops the leading '=', so "=B3+C4" is kept as "B3+C4".
                string formula1 = cellFormula.ToString().Trim().Substring(1);
                ControlObject contolObj = null;
                contolObj = GetControlObjectFromFormula(excelCell, formula1, top, left, width, height);
                documentFramework.AddControlObject(contolObj);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// excel的公式 转ControlObject
        /// </summary>
        /// <param name="excelCell"></param>
        /// <param name="excelCellFormula"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private ControlObject GetControlObjectFromFormula(Range excelCell, string excelCellFormula, double top, double left, double width, double height)
        {
            // The control takes the cell's rectangle and an empty-text StringObject with the
            // cell's formatting, and records the formula under "formula1".
            ControlObject ctrlObj = new ControlObject();
            ctrlObj.ControlType = "formula";
            ctrlObj.Left = left;
            ctrlObj.Top = top;
            ctrlObj.Width = width;
            ctrlObj.Height = height;
            StringObject strObj = GetStringObjectFromCell(excelCell, "", top, left, width, height);
            ctrlObj.StringObj = strObj;


            ctrlObj.Options.Add("formula1", excelCellFormula);
            ctrlObj.owner = NewCellInfo(excelCell);
            return ctrlObj;
        }

        /// <summary>
        /// 将controlobject 中formula1 的转成formula2 形式， 并写入附加属性 affixProperty
        /// </summary>
        /// <param name="documentFramework"></param>
        private void ParseFormulaFromControlList(DocumentFramework documentFramework)
        {
            // Only "formula" controls that already carry a "formula1" option receive a "formula2".
            foreach (ControlObject controlObj in documentFramework.ControlObjectList)
            {
                if (controlObj.ControlType == "formula")
                    if (controlObj.Options.AllKeys.Contains("formula1"))
                    {
                        GetFormula2(controlObj, documentFramework);
                    }
            }
        }
        /// <summary>
        /// to excel中指定格子RESETID
        /// </summary>
        /// <param name="control"></param>
        /// <param name="documentFramework"></param>
        private void GetFormula2(ControlObject control, DocumentFramework documentFramework)
        {
            // A control without a result id gets the current maximum plus one, so with a maximum
            // of 12 it becomes 13; the option is kept in step with the property.
            if (control.ResultID == 0)
            {
                control.ResultID = documentFramework.GetMaxResultID() + 1;
                if (control.Options.AllKeys.Contains("resultid"))
                {
                    control.Options["resultid"] = control.ResultID.ToString();
                }
                else
                {
                    control.Options.Add("resultid", control.ResultID.ToString());
                }
            }

            string strFormula1 = control.Options["formula1"];
            string strFormula2 = ConvertFormula1To2(strFormula1, documentFramework);
            control.Options.Add("formula2", strFormula2);
        }


        /// <summary>
        /// 转化excel 公式为 com.calnotec.iPad.Document.Control.SumControl 格式
        /// </summary>
        /// <param name="strFormula1"></param>
        /// <param name="documentFramework"></param>
        /// <returns></returns>
        private string ConvertFormula1To2(string strFormula1, DocumentFramework documentFramework)
        {

            // Upper-casing makes references match the upper-case addresses that NewCellInfo
            // stores, e.g. "b3" becomes "B3".
            strFormula1 = strFormula1.ToUpper();
            if (strFormula1.Contains(":"))
            {
                //=sum(O8:O95)
                //通过解析 ：后 的两个单元格 取出xy坐标范围（X不变取Y增长）
                strFormula1 = GetSingleCellExpress(strFormula1);
            }
            // The pattern matches letters followed by digits, so "B3*2+C4" is rewritten as
            // "[5]*2+[7]" when B3's control has result id 5 and C4's has 7.
            string strRes = "[A-Za-z]+\\d+";
            ReplaceClass replacer = new ReplaceClass();
            replacer.documentFramework = documentFramework;
            string newstr = Regex.Replace(strFormula1, strRes,
                      new MatchEvaluator(replacer.ReplaceCC));

            return newstr;
        }

        /// <summary>
        /// 转化excel 公式含有：  为 com.calnotec.iPad.Document.Control.SumControl 格式
        /// </summary>
        /// <param name="strFormula1"></param>
        /// <returns></returns>
        private string GetSingleCellExpress(string strFormula1)
        {
            string res = "";
            //对于依次自增的数组 提取这个字符串数组

            string str = "([A-Za-z]+\\d+):([A-Za-z]+\\d+)";


            Match m = Regex.Match(strFormula1, str);
            if (m.Success && m.Groups.Count == 3)
            {
                string strStart = m.Groups[1].Value;
                string strEnd = m.Groups[2].Value;
                List<string> listcolumn;
                int startrow;
                int endrow;

                GetListColum(strStart, strEnd, out listcolumn, out startrow, out endrow);
            }

            return res;
        }

        /// <summary>
        /// 取得一组连续字符串
        /// </summary>
        /// <param name="strStartCell"></param>
        /// <param name="strEndCell"></param>
        /// <param name="listColumn"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        private void GetListColum(string strStartCell, string strEndCell, out List<string> listColumn, out int startRow, out int endRow)
        {
            listColumn = new List<string>();
            startRow = 0;
            endRow = 0;
        }

        public class ReplaceClass
        {
            /// <summary>
            /// Has to be set before ReplaceCC runs, since every match loops over this framework's
            /// control list.
            /// </summary>
            public DocumentFramework documentFramework;

            /// <summary>
            /// Returns "[id]" for the first control whose owner is a cell with exactly this
            /// address, and "[]" when no control matches.
            /// </summary>
            public string ReplaceCC(Match match)
            {
                string strMatch = match.Value;
                string resid = "";

                //字母+数字 cel 定位 读到控件后  知道它的Id 用于替换
                foreach (ControlObject conobj in documentFramework.ControlObjectList)
                {
                    if (conobj.owner.CellType == CellTypes.Range && conobj.owner.Address == strMatch)
                    {
                        resid = conobj.ResultID.ToString();
                        break;
                    }
                }
                resid = "[" + resid + "]";
                return resid;

            }
        }
    }
}
