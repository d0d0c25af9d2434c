/*
 * Fills a copy of an Excel template with result values read from a CSV file and saves it as the
 * output workbook. CreateResultExcelFile copies the template into a temp subfolder and has
 * ExcelDocumentReader build a DocumentFramework from that copy. It loads the first CSV row as
 * "ID:value" items, then opens the copy through Excel interop and writes each control's value into
 * its shape or cell, as text or as an inserted picture. The copy is moved to the output path only
 * after Excel has saved it and quit. Every lookup goes through GetSingleCheckResultByResultID,
 * which also sets the shared memoDisplayMode flag and may decode an embedded image into one
 * temp.png file that callers insert and then delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Font = System.Drawing.Font;
using CalnoTec.Common;
using MsoTriState = Microsoft.Office.Core.MsoTriState;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 根据画面定义文件和模版文件 输出，结果画面。
    /// </summary>
    public class ExcelDocumentWriter
    {
        /// <summary>
        /// 固定模版中的checkbox的图片大小
        /// </summary>
        private const int CHECK_IMAGE_WIDTH = 18;
        /// <summary>
        /// Largest size in points of a checkbox picture centered in a cell; addPicture uses a
        /// smaller square when the cell is smaller than this.
        /// </summary>
        private const int CHECK_IMAGE_HEIGHT = 18;

        /// <summary>
        /// Subfolder, next to the output file, where the template copy is filled before it is moved
        /// to the output name.
        /// </summary>
        private const string TEMP_FOLDER = @"temp";

        /// <summary>
        /// 读取画面组件，创建画面组件对象。
        /// </summary>
        private ExcelDocumentReader documentReader ;

        /// <summary>
        /// 获取Excel所有的检索项目。以及其值。
        /// 每项为 检索项目ID:结果值
        /// </summary>
        private List<string> CheckResult; 

        /// <summary>
        /// Full path of the working copy in the temp subfolder; CreateResultExcelFile sets it, and
        /// the reader, Excel and the final move all use it.
        /// </summary>
        private string tempOutFile ;

        /// <summary>
        /// Each GetSingleCheckResultByResultID call sets this, and it is true only when the matched
        /// item held image data. WriteControlToExcel reads it right after its own lookup to choose
        /// picture or text for a MemoButton, so any lookup in between would overwrite it.
        /// </summary>
        private bool memoDisplayMode ;

        /// <summary>
        /// 检索结果 csv 文件
        /// </summary>
        public string ResultCSVFileName
        {
            get;
            set;
        }

        /// <summary>
        /// 检索结果 模版文件
        /// </summary>
        public string ResultTemplateExcelFileName
        {
            get;
            set;
        }

        /// <summary>
        /// 结果文件
        /// </summary>
        private string OutPutExcelFileName
        {
            get;
            set;
        }

        /// <summary>
        /// 检索图片的地址
        /// </summary>
        public string CircleCheckImagePath
        {
            // Path of the picture laid over a CircleCheckBox whose value is "1"; the constructor
            // does not set it.
            get;
            set;
        }

        /// <summary>
        /// 印章图片的地址
        /// </summary>
        public string StampImagePath
        {
            // Folder of stamp pictures, each named by its value plus .png; when this is empty or
            // the file is missing, no stamp is inserted.
            get;
            set;
        }

        /// <summary>
        /// CHeckBox的图片地址
        /// </summary>
        public string CheckPiturePath
        {
            // Folder of checkbox pictures named 00.png, 01.png and so on; set it before any
            // checkbox is written, because Path.Combine rejects null.
            get;
            set;
        }

        /// <param name="stringCSVFileName">检索结果 csv 文件</param>
        /// <param name="stringTemplateFileName">检索结果 模版文件</param>
        public ExcelDocumentWriter(string stringCSVFileName,string stringTemplateFileName)
        {
            // Only the two input paths are taken here; the picture paths are set through their
            // properties after construction and before CreateResultExcelFile.
            ResultCSVFileName = stringCSVFileName;
            ResultTemplateExcelFileName = stringTemplateFileName;

            // One reader is created here and reused by every CreateResultExcelFile call on this
            // instance.
            documentReader = new ExcelDocumentReader();
            documentReader.IsWriteToExcel = true;
        }

        /// <summary>
        /// 创建检索结果文件
        /// </summary>
        /// <param name="stringOutPutFile">结果excel文件名(包括全路径)</param>
        public int  CreateResultExcelFile(string stringOutPutFile)
        {
            // Returns 0 on success, -1 when the CSV or template file is missing and -2 when the
            // reader builds no framework; other failures are rethrown. The order of steps matters:
            // the temp copy must exist before the reader and Excel open it, and the CSV must be
            // loaded before any control is written.
            try
            {
                OutPutExcelFileName = stringOutPutFile;

                //获取临时文件名(包括路径)
                tempOutFile =GetTempFileName(OutPutExcelFileName);
                

                //检查文件是否存在
                if (FileExistCheck() < 0)
                {
                    // Nothing has been copied or deleted yet, so an existing output file is left
                    // as it is.
                    return -1;
                }
                 
                //输出文件准备

                OutPutFileCreate();

                //读取模版文件，创建文件结构。
                //从临时文件创建文件结构。
                DocumentFramework documentFramework = documentReader.ReadExcelDocument(tempOutFile);
                if (documentFramework == null)
                {
                    // The template copy stays in the temp folder, and any earlier output has
                    // already been deleted.
                    return -2;
                }

                
                //根据检索项目ID 创建控制对象列表。 设置检索项目名。
                documentFramework.ControlObjectConvertByResultID();

                //读取检索结果CSV文件,创建检索结果list【resultID,resultText】
                GetCheckResult();

                //循环文件框架，写入结果
                CreateExcelOutFile(documentFramework);

                // File.Move does not overwrite. OutPutFileCreate has already deleted any old
                // output, and CreateExcelOutFile's finally block has closed the copy in Excel, so
                // the move can take it.
                System.IO.File.Move(tempOutFile, OutPutExcelFileName);

                return 0;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Builds &lt;output folder&gt;\temp\&lt;output file name&gt;, so C:\out\r.xlsx gives
        /// C:\out\temp\r.xlsx. It creates the temp folder when needed and deletes a leftover file
        /// of that name, so the later File.Copy, which does not overwrite, can succeed.
        /// </summary>
        private string GetTempFileName(string strOutExcelFileName)
        {
            //获取目录
            string strTempDir = Path.GetDirectoryName(strOutExcelFileName);

            //设置目的目录
            strTempDir = Path.Combine(strTempDir, TEMP_FOLDER);

            //目录不存在，就生成
            if (!Directory.Exists(strTempDir))
            {
               Directory.CreateDirectory(strTempDir);
            }

            //文件名
            strTempDir = Path.Combine(strTempDir, Path.GetFileName(strOutExcelFileName));

            if (File.Exists(strTempDir))
            {
                File.Delete(strTempDir);
            }

            return strTempDir;
        }
       
        /// <summary>
        /// 写入Excel 。
        /// </summary>
        private int CreateExcelOutFile(DocumentFramework documentFramework)
        {
            // Starts an Excel instance, opens the temp copy, writes every control into the first
            // worksheet and saves. The finally block closes whatever Excel has open and releases
            // the COM object, so no Excel process keeps the file after the call.
            Microsoft.Office.Interop.Excel.ApplicationClass app = null;

            Workbook book = null;

            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                // Keeps Excel from raising prompts that would block the automated save and close.
                app.DisplayAlerts = false;
                // Every optional _Open argument is passed as Type.Missing, so Excel uses its
                // defaults.
                book = app.Workbooks._Open(tempOutFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing);

                // Excel sheet indexes start at 1, so this is the first worksheet, and it is the
                // only sheet filled.
                Worksheet sh = book.Sheets[1] as Worksheet;

                // Controls are written in list order, using the list that
                // ControlObjectConvertByResultID rebuilt before this call.
                foreach (ControlObject control in documentFramework.ControlObjectList)
                {
                    WriteControlToExcel(sh, control);
                }

                // Saved here too, so that a failed save is thrown and the copy is not moved to
                // the output as if it were filled.
                book.Save();
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (app != null)
                {
                    // Each open workbook is saved and closed inside its own try, so one failure
                    // neither stops the rest nor skips the Quit below.
                    foreach (Microsoft.Office.Interop.Excel.Workbook item in app.Workbooks)
                    {
                        try
                        {
                            item.Save();
                            item.Close(true, Type.Missing, Type.Missing);
                        }
                        catch { }
                    }

                    try
                    {
                        // Quit, ReleaseComObject and a collection of the object's generation drop
                        // the runtime's hold on Excel so its process can end; errors here are
                        // ignored because the work has already been saved.
                        app.Quit();
                        Marshal.ReleaseComObject(app);
                        int gen = System.GC.GetGeneration(app);
                        app = null;
                        System.GC.Collect(gen);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Returns -1 if either the CSV path or the template path does not exist, and 0 otherwise;
        /// the output path is not checked here.
        /// </summary>
        private int FileExistCheck()
        {
            if (!System.IO.File.Exists(ResultCSVFileName))
            {
                return -1;
            }

            if (!System.IO.File.Exists(ResultTemplateExcelFileName))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 输出文件准备
        /// </summary>
        private void OutPutFileCreate()
        {
            //结果文件如果存在就删除
            if (System.IO.File.Exists(OutPutExcelFileName))
            {
                // Removing the old output here lets File.Move place the result under that name at
                // the end.
                System.IO.File.Delete(OutPutExcelFileName);
            }

            //拷贝模版文件到结果文件。

            System.IO.File.Copy(ResultTemplateExcelFileName, tempOutFile);			
        }

        /// <summary>
        /// 读取检索结果数据。
        /// </summary>
        private void GetCheckResult()
        {
            //读取CSV文件
            DataTable csvTable = CSVReader.ReadCSVFile(ResultCSVFileName, false);

            // Only the first CSV row is used, and each of its columns becomes one "ID:value" item.
            // With a null or empty table CheckResult is not assigned, so lookups return empty
            // strings unless an earlier call on this instance filled it.
            if (csvTable != null && csvTable.Rows.Count > 0)
            {
                //生成检索结果的list
                CheckResult = new List<string>();

                //取第一行数据
                for(int i= 0 ; i < csvTable.Columns.Count;i++)
                {
                    // ToString turns DBNull cells into empty strings, and those match no ID
                    // prefix.
                    CheckResult.Add(csvTable.Rows[0][i].ToString());
                }
            }
        }
        
        /// <summary>
        /// 将控件的检索结果写入excel 文件。
        /// </summary>
        /// <param name="targetSheet">目标sheet</param>
        /// <param name="control">控件</param>
        private void WriteControlToExcel(Worksheet targetSheet, ControlObject control)
        {
            // Handles one control: it looks up the control's value, then fills either a shape
            // found by ID or the worksheet cell at the owner's row and column, with the control
            // type deciding between text and an inserted picture.
            try
            {
                // A control with no owner cell has no place in the sheet and is skipped.
                if (control.owner == null)
                {
                    return ;
                }

                //获取检索值
                string resultValue = GetSingleCheckResultByResultID(control.ResultID);

                // The lookup just above also set memoDisplayMode for this control, and the
                // MemoButton branches read it.
                ControlType controlType = Common.ConvertStringToControlType(control.ControlType);
                // Shape owners are written over the drawn shape's bounds and Range owners into a
                // cell; any other cell type writes nothing.
                if (control.owner.CellType == CellTypes.Shape)
                {
                    Shape targetShape = null;

                    //获取Shape
                    targetShape = GetShapeFromSheetByShapeID(targetSheet, control.owner.ShapeID);

                    // If no shape on the first sheet has this ID, the control is left unwritten.
                    if (targetShape == null)
                    {
                        return;
                    }

                    switch (controlType)
                    {
                        case ControlType.Label:
                        case ControlType.TextBox: //label ,text
                            {
                                //textbox对象写入检索值
                                targetShape.TextEffect.Text = resultValue;
                                break;
                            }
                        case ControlType.Stamp: //签名
                            {

                                //印章
                                if (resultValue != "")
                                {
                                    // Stamp pictures are looked up as
                                    // <StampImagePath>\<value>.png, so value 12 gives ...\12.png;
                                    // when that file does not exist the path is cleared and
                                    // addPicture inserts nothing.
                                    string stampImageFile = StampImagePath;
                                    if (stampImageFile != "")
                                    {
                                        stampImageFile = stampImageFile + "\\" + resultValue + ".png";
                                    }

                                    if (!System.IO.File.Exists(stampImageFile))
                                    {
                                        stampImageFile = "";
                                    }

                                    // The stamp is stretched over the shape's full bounds, and the
                                    // shape's text is cleared afterwards whether or not a stamp
                                    // was placed.
                                    addPicture(targetSheet, stampImageFile, targetShape);
                                }
                                
                                //删除文字
                                targetShape.TextEffect.Text = "";
                                break;
                            }
                        case ControlType.CheckBox:  //有点不同， type ,text
                            {
                                //删除固定文字
                                targetShape.TextEffect.Text = "";


                                //根据type 取得图片位置

                                string checkImage = GetCheckBoxResultByCheckType(resultValue, control);
                                //textbox对象写入检索值
                                if (checkImage != "")
                                {
                                    // On a shape the checkbox picture is stretched over the whole
                                    // shape, while the Range branch centers it at a fixed size.
                                    addPicture(targetSheet, checkImage, targetShape);
                                }
                                break;
                            }
                        case ControlType.CircleCheckBox: //不断差异，， result , text
                            {
                                //写入固定文字
                                targetShape.TextEffect.Text = control.Text;
                                //textbox对象写入检索值
                                if (resultValue == "1")
                                {
                                    // The circle picture is laid over the shape and its fixed text
                                    // stays underneath; any value other than "1" shows only the
                                    // text.
                                    addPicture(targetSheet, CircleCheckImagePath, targetShape);
                                }

                                break;
                            }
                        // On shapes only the label and textbox subcontrols contribute, joined into
                        // one string; checkbox subcontrols are not drawn here.
                        case ControlType.MultiControl:  //需要组合的作出
                            {
                                //textbox对象写入检索值
                                targetShape.TextEffect.Text = GetMultiControlText(control);
                                break;
                            }

                        case ControlType.Image:  //写入一个图片
                            {

                                //textbox对象写入检索值

                                string pictureFile = GetResultImageFile(resultValue);

                                // GetResultImageFile gives a path only when the lookup decoded an
                                // image into temp.png, so a text value inserts no picture. The
                                // file is deleted after insertion because the next image lookup
                                // reuses the same name; the picture is embedded rather than
                                // linked, so the sheet keeps it.
                                addPicture(targetSheet, pictureFile, targetShape);

                                if (pictureFile != "" && System.IO.File.Exists(pictureFile))
                                {
                                    System.IO.File.Delete(pictureFile);
                                }

                                //删除固定文字
                                targetShape.TextEffect.Text = "";

                                break;
                            }

                        // Written the same way as a TextBox.
                        case ControlType.TextView:
                            {
                                targetShape.TextEffect.Text = resultValue;
                                break;
                            }
                        case ControlType.MemoButton:
                            {
                                // Here the flag is true only if this control's own lookup found
                                // image data; the decoded picture then replaces the text, and
                                // otherwise the value is written as text.
                                if (memoDisplayMode)
                                { 
                                    string memoFile = GetResultImageFile(resultValue);

                                    addPicture(targetSheet, memoFile, targetShape);

                                    if (memoFile != "" && System.IO.File.Exists(memoFile))
                                    {
                                        System.IO.File.Delete(memoFile);
                                    }

                                    //删除固定文字
                                    targetShape.TextEffect.Text = "";
                                }
                                else
                                {
                                    targetShape.TextEffect.Text = resultValue;
                                }
                                break;
                            }
                        // Unknown control types leave the shape as it is in the template.
                        default: //什么也不作
                            {
                                break;
                            }
                    }
                }
                else if (control.owner.CellType == CellTypes.Range)
                {
                    // The cell comes from the owner's row and column; pictures use its MergeArea
                    // so they cover the whole merged block.
                    Microsoft.Office.Interop.Excel.Range targetRange = null;

                    //获取Range
                    targetRange = GetRangeFromSheetByShapeName(targetSheet, control.owner);

                    if (targetRange == null)
                    {
                        return;
                    }

                    switch (controlType)
                    {
                        case ControlType.Label:
                        case ControlType.TextBox: //label ,text
                            {

                                targetRange.Value2 = resultValue;
                                break;
                            }
                        case ControlType.Stamp: //签名
                            { 
                                //印章
                                if (resultValue != "")
                                {
                                    string stampImageFile = StampImagePath;
                                    if (stampImageFile != "")
                                    {
                                        stampImageFile = stampImageFile + "\\" + resultValue + ".png";
                                    }

                                    if (!System.IO.File.Exists(stampImageFile))
                                    {
                                        stampImageFile = "";
                                    }

                                    // In a cell the stamp is scaled to 0.7 of the merged area and
                                    // centered in it, while on shapes it fills the bounds.
                                    addStamp(targetSheet, stampImageFile, targetRange.MergeArea, "0.7");
                                }

                                //删除文字
                                targetRange.Value2 = "";
                                break;
                            }
                        case ControlType.CheckBox:  //有点不同， type ,text
                            {
                                //删除固定文字
                                targetRange.Value2 = "";


                                //根据type 取得图片位置

                                string checkImage = GetCheckBoxResultByCheckType(resultValue, control);
                                //textbox对象写入检索值
                                if (checkImage != "")
                                {
                                    // true makes addPicture center a square checkbox picture of at
                                    // most 18 points instead of stretching it over the cell.
                                    addPicture(targetSheet, checkImage, targetRange.MergeArea,true);
                                }
                                break;
                            }
                        case ControlType.CircleCheckBox: //不断差异，， result , text
                            {
                                //写入固定文字
                                targetRange.Value2 = control.Text;
                                //textbox对象写入检索值
                                if (resultValue == "1")
                                {
                                    // Without the centering flag the circle picture is stretched
                                    // over the whole merged area.
                                    addPicture(targetSheet, CircleCheckImagePath, targetRange.MergeArea);
                                }

                                break;
                            }
                        // In cells the checkbox subcontrols are drawn as pictures over spaces
                        // reserved in the text, which is why the sheet and the cell are passed.
                        case ControlType.MultiControl:  //需要组合的作出
                            {
                                //textbox对象写入检索值
                                targetRange.Value2 = GetMultiControlTextWithImage(targetSheet,control, targetRange);
                                break;
                            }

                        case ControlType.Image:  //写入一个图片
                            {

                                //textbox对象写入检索值

                                string pictureFile = GetResultImageFile(resultValue);

                                // Uses the same temp.png handling as the shape branch, with the
                                // picture stretched over the merged area.
                                addPicture(targetSheet, pictureFile, targetRange.MergeArea);

                                if (pictureFile != "" && System.IO.File.Exists(pictureFile))
                                {
                                    System.IO.File.Delete(pictureFile);
                                }

                                //删除固定文字
                                targetRange.Value2 = "";

                                break;
                            }

                        case ControlType.TextView:
                            {
                                targetRange.Value2 = resultValue;
                                break;
                            }
                        case ControlType.MemoButton:
                            {
                                if (memoDisplayMode)
                                { 
                                    string memoFile = GetResultImageFile(resultValue);

                                    addPicture(targetSheet, memoFile, targetRange.MergeArea);

                                    if (memoFile != "" && System.IO.File.Exists(memoFile))
                                    {
                                        System.IO.File.Delete(memoFile);
                                    }

                                    //删除固定文字
                                    targetRange.Value2 = "";
                                }
                                else
                                {
                                    targetRange.Value2 = resultValue;
                                }
                                break;
                            }

                        // Unknown control types leave the cell as it is in the template.
                        default: //什么也不作
                            {
                                break;
                            }
                    }

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取，多个控件的值
        /// </summary>
        private string GetMultiControlText(ControlObject control)
        {
            try
            {
 
                System.Text.StringBuilder sbResult = new System.Text.StringBuilder();

                // With no subcontrols the result is an empty string, and that empty string then
                // replaces the shape's text.
                if (control.SubControlList == null || control.SubControlList.Count == 0)
                {
                     return "";
                }

                foreach (SubControlObject subControl in control.SubControlList)
                {
                    string strTempResult;
                    // Types are compared in lower case: label adds its fixed text, textbox adds
                    // its looked-up value padded by its options, and any other type adds nothing.
                    switch (subControl.ControlType.ToLower())
                    {
                        case "label":
                            {
                                sbResult.Append(subControl.Text);
                                break;
                            }

                        case "textbox": //高度 ，宽度设定，右对齐 ， 左对齐， 中间对齐？
                            {
                                strTempResult = GetTextValueOfMulitControl(subControl);
                               
                                //设置检索结果
                                sbResult.Append(strTempResult); 
                                break;
                            }
                    }
                }

                return sbResult.ToString();
            }
            catch (Exception ex)
            {
                throw ex ;
            }
        }

        private string GetMultiControlTextWithImage(Microsoft.Office.Interop.Excel.Worksheet targetSheet, ControlObject control, Microsoft.Office.Interop.Excel.Range excelCell)
        {
            try
            {
                // These positions are recomputed for each checkbox subcontrol; lastCheckBoxTop
                // keeps its previous value, starting at 0, when the cell's vertical alignment is
                // not top, center or bottom.
                float lastCheckBoxLeft = 0,lastCheckBoxTop = 0, checkBoxWidth = 0 ; 
                // A GDI font that matches the cell's font name and size, used to estimate where
                // the text built so far ends inside the cell.
                Font tmpFont = new Font(excelCell.Font.Name.ToString(), float.Parse (excelCell.Font.Size.ToString()));

                System.Text.StringBuilder sbResult = new System.Text.StringBuilder();


                if (control.SubControlList == null || control.SubControlList.Count == 0)
                {
                    return "";
                }

                foreach (SubControlObject subControl in control.SubControlList)
                {
                    string strTempResult;
                    switch (subControl.ControlType.ToLower())
                    {
                        case "label":
                            {
                                sbResult.Append(subControl.Text);
                                break;
                            }

                        case "textbox": //高度 ，宽度设定，右对齐 ， 左对齐， 中间对齐？
                            {

                                //获取检索结果
                                strTempResult = GetTextValueOfMulitControl(subControl);
                                sbResult.Append(strTempResult);
                                break;
                            }

                        case "checkbox":
                            {
                                   // The checkbox goes where the text built so far ends, measured
                                   // from the cell's left edge.
                                   lastCheckBoxLeft = GetWidthByString(sbResult.ToString(), tmpFont, excelCell);

                                //由于输出到EXCEL结果，加入两个空格
                                sbResult.Append("　　");

                                // A sample full-width character is measured in the cell font. Its
                                // height minus 4 becomes the square checkbox size, and half the
                                // gap between its width and height shifts the box toward the
                                // middle of the first reserved space.
                                SizeF imageSize = GetSizeOfImage("男", tmpFont);

                                checkBoxWidth = imageSize.Height - 4 ;

                                //checkbox在两个空格中横向居中
                                lastCheckBoxLeft = lastCheckBoxLeft + (imageSize.Width - imageSize.Height) / 2;

                                // Top alignment puts the box at the cell top, and bottom alignment
                                // puts its lower edge on the cell's bottom. Center puts it
                                // halfway: with Top 100, Height 20 and a box of 14 it lands at 100
                                // + (20 - 14) / 2 = 103.
                                if ((XlVAlign)excelCell.VerticalAlignment == XlVAlign.xlVAlignTop)
                                {
                                    lastCheckBoxTop = float.Parse(excelCell.Top.ToString());
                                }
                                else if ((XlVAlign)excelCell.VerticalAlignment == XlVAlign.xlVAlignCenter)
                                {
                                      lastCheckBoxTop = float.Parse(excelCell.Top.ToString()) + (float.Parse(excelCell.Height.ToString()) - checkBoxWidth) / 2;
                                }
                                else if ((XlVAlign)excelCell.VerticalAlignment == XlVAlign.xlVAlignBottom)
                                {
                                    lastCheckBoxTop = float.Parse(excelCell.Top.ToString()) + float.Parse(excelCell.Height.ToString()) - checkBoxWidth;
                                }

                                //检查结果项目
                                string checkResult = GetSingleCheckResultByResultID(subControl.ResultID);

                                //根据检索结果取出CHECKBOX图片路径
                                string targetCheckBoxPucture = GetCheckBoxResultByCheckType(checkResult, control);

                                // The subcontrol's own value picks 00.png, 01.png and so on; the
                                // picture is added directly at the computed square, so
                                // addPicture's sizing rules do not apply.
                                if (targetCheckBoxPucture != "")
                                {
                                    Microsoft.Office.Interop.Excel.Shape resultShape = targetSheet.Shapes.AddPicture(targetCheckBoxPucture, MsoTriState.msoFalse, MsoTriState.msoTrue, (float)lastCheckBoxLeft, (float)lastCheckBoxTop, (float)checkBoxWidth, (float)checkBoxWidth);
                                }

                                break;
                            }
                    }
                }

                //设置检索结果
                return sbResult.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取字符串的长度
        /// </summary>
        private float GetWidthByString(string strText, Font strFont, Microsoft.Office.Interop.Excel.Range excelCell)
        {
            //单元格的横坐标起点
            float width = float.Parse(excelCell.Left.ToString());
            // Measures with the Graphics of a throwaway 1x1 bitmap and adds the width to the
            // cell's Left. For non-empty text it then subtracts 3 per character plus 10: Left 50,
            // a measured width of 40 and 4 characters give 50 + 40 - 12 - 10 = 68.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                SizeF strSize = new SizeF();
                strSize = g.MeasureString(strText, strFont);
                width += strSize.Width;

                if (strText != "")
                {
                    int alignSpaceNum = strText.Length;
                    width = width - alignSpaceNum * 3 - 10;
                }
            }

            return width;
        }

        /// <summary>
        /// Returns the measured size of the given text in the given font, using the same 1x1 bitmap
        /// measuring as GetWidthByString.
        /// </summary>
        private SizeF GetSizeOfImage(string strInput, Font strFont)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                SizeF strSize = g.MeasureString(strInput, strFont);
                return strSize;
            }
        }

        /// <summary>
        /// 获取检索结果的文字内容
        /// </summary>
        private string GetTextValueOfMulitControl(SubControlObject subControl)
        {
            //检查结果项目
            string checkResult = GetSingleCheckResultByResultID(subControl.ResultID);

            //stringlen = 44 改成44个空格 补全， 字符串长度大于这个的时候，使用真实的长度
            int resultPadNum = 0;
            // The stringlen option sets a minimum width in characters. A missing or unparsable
            // value leaves 0, which the length check below raises to the value's own length, so no
            // padding is added.
            if (subControl.Options.AllKeys.Contains("stringlen"))
            {
                int.TryParse(subControl.Options["stringlen"], out resultPadNum);
            }

           //判定检索结果长度
            if (checkResult.Length > resultPadNum)
            {
                resultPadNum = checkResult.Length;
            }

            string  strTempResult ="";
            // align defaults to left; all padding uses the full-width space character, not an
            // ASCII space.
            string strAlign = "left";


            if (subControl.Options.AllKeys.Contains("align"))
            {
                strAlign = subControl.Options["align"];
            }

            // An align value other than left, right or center leaves the result empty.
            switch (strAlign)
            {
                case "left": //左对齐
                {
                    strTempResult = checkResult.PadRight(resultPadNum, '　');
                    break;
                }

                case "right": //右对齐
                    {
                        strTempResult = checkResult.PadLeft(resultPadNum, '　');
                        break;
                    }
                case "center":
                    {
                        strTempResult = checkResult;
                        //在结果的后面补缺失的位置
                        //如果需要后面补空格
                        int yushu = resultPadNum - checkResult.Length;
                        // Center puts half the shortfall, rounded down, in front and the rest
                        // behind: a width of 7 for "ab" gives 2 spaces before and 3 after.
                        if (yushu > 0)
                        {
                            //如果靠前
                            int qian = yushu / 2;
                            if (qian > 0)
                            {
                                //为剩余的余数

                                strTempResult = "".PadLeft(qian, '　') + strTempResult;
                            }

                            //补齐，后面的
                            strTempResult = strTempResult.PadRight(resultPadNum, '　');
                        }

                        break;
                    }
            }

            return strTempResult;
        }

        /// <summary>
        /// 根据CHECK_TYPE 取得图片位置
        /// </summary>
        /// <param name="checkResult">检索结果</param>
        /// <param name="control">控件</param>
        private string GetCheckBoxResultByCheckType(string checkResult, ControlObject control)
        {
            // Maps the value to a two-digit file name under CheckPiturePath: "3" gives 03.png,
            // "12" gives 12.png, and a non-numeric or empty value falls back to 00.png.
            try
            {

                //定义认识选中的图片位置。

                int checkResultFlage = 0;
                if(!int.TryParse(checkResult,out checkResultFlage))
                {
                    checkResultFlage = 0;
                }

                string imageName = checkResultFlage.ToString().PadLeft(2, '0') + ".png";
                imageName = Path.Combine(CheckPiturePath, imageName);
                return imageName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据shapeName 从excel文件里面取得控件
        /// </summary>
        private Shape GetShapeFromSheetByShapeName(Worksheet targetSheet, string shapeName)
        {
            // Returns the first shape whose Name matches exactly, or null when none does.
            Shape result = null;
            foreach (Shape shape in targetSheet.Shapes)
            {
                if (shape.Name == shapeName)
                {
                    return shape;
                }
            }

            return result;
        }

        /// <summary>
        ///  根据shapeid 从excel文件里面取得控件
        /// </summary>
        private Shape GetShapeFromSheetByShapeID(Worksheet targetSheet, int shapeID)
        {
            // Scans the sheet's shapes in order for the ID stored in the owner cell and returns
            // null when none matches.
            Shape result = null;
            foreach (Shape shape in targetSheet.Shapes)
            {
                if (shape.ID == shapeID)
                {
                    return shape;
                }
            }

            return result;
        }

        /// <summary>
        /// 根据单元格信息取得Range
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetRangeFromSheetByShapeName(Worksheet targetSheet, CellInfo currentCell)
        {
            Microsoft.Office.Interop.Excel.Range result = null;
            try
            {
                // Excel's Cells indexes start at 1, so the owner's RowIndex and ColumnIndex are
                // used as 1-based positions.
                result = (Range)targetSheet.Cells[currentCell.RowIndex, currentCell.ColumnIndex];
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
 
        /// <summary>
        /// 获得检索结果
        /// </summary>
        private string GetSingleCheckResultByResultID(int ResultID)
        {
            // Each lookup starts as text; only an image item found here turns it to a picture.
            memoDisplayMode = false;

            // Result ID 0 always gives an empty value, and so does a CheckResult list that was
            // never loaded.
            if (ResultID == 0)
            {
                return "";
            }

            string result = @"";

            if (CheckResult == null)
            {
                return "";
            }

            // Items are scanned in CSV column order and the first match wins; if nothing matches,
            // the result stays empty. The colon in each prefix keeps ID 1 from matching an item
            // for ID 12.
            foreach (string item in CheckResult)
            {
                string tempItem = item.Trim();

                // Trimming and dropping one leading quote lets a quoted item still match, so an
                // item of a quote followed by 5:abc gives abc for ID 5.
                if (tempItem.IndexOf('\"') == 0)
                {
                    tempItem = tempItem.Substring(1);
                }
                //图片数据
                if (tempItem.StartsWith(ResultID.ToString() + ":img"))
                {
                    //存在图片显示文件
                   
 
                    string strImageData = tempItem.Substring((ResultID.ToString() + ":img:").Length);

                    // Image items are checked before the plain "ID:" prefix, which would also
                    // match them. The data after "ID:img:" is decoded into the shared temp.png and
                    // that path becomes the value; a failed decode gives an empty value but still
                    // sets memoDisplayMode.
                    result = GetResultImageFileName();

                    if (!WriteByteFileToImageFile(strImageData, result))
                    {
                        result = "";
                    }

                    //示图片
                    memoDisplayMode = true;

                    break;

                }
                else if (tempItem.StartsWith(ResultID.ToString() + ":PERFECTUARL:") ||
                      tempItem.StartsWith(ResultID.ToString() + ":YEAR:") |
                      tempItem.StartsWith(ResultID.ToString()+":WIDTH:" ))
                {
                    // Items tagged PERFECTUARL, YEAR or WIDTH keep only the text after the last
                    // colon, so 5:WIDTH:120 gives 120.
                    result = GetLocationInfoFromResult(tempItem);
                    break;
                }
                else if (tempItem.StartsWith(ResultID.ToString() + ":"))
                {

                    // Plain items return everything after "ID:", further colons included, so 5:a:b
                    // gives a:b.
                    result = tempItem.Substring((ResultID.ToString() + ":").Length);
                    break;
                }
                else
                {
                    memoDisplayMode = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 检索结果图片的输出文件
        /// </summary>
        private string GetResultImageFileName()
        {
            // Every decoded image uses this one name in the output folder, so each picture must be
            // inserted and deleted before the next image lookup.
            return Path.Combine(Path.GetDirectoryName(OutPutExcelFileName), "temp.png");
        }

        /// <summary>
        /// 检索值为检索结果图片的输出文件时返回该文件，否则返回空
        /// </summary>
        private string GetResultImageFile(string resultValue)
        {
            if (string.IsNullOrEmpty(resultValue))
            {
                return "";
            }

            // The value is returned only when it equals that temp.png path, ignoring case, so
            // other text is never treated as a picture file.
            return string.Equals(resultValue, GetResultImageFileName(), StringComparison.OrdinalIgnoreCase) ? resultValue : "";
        }

        private string GetLocationInfoFromResult(string strTempResult)
        {
            // Returns the text after the last colon; with no colon LastIndexOf gives -1, so the
            // whole string is returned.
            return strTempResult.Substring(strTempResult.LastIndexOf(':') + 1);
        }

        /// <summary>
        ///  往xlsheet里面写入图片
        /// </summary>
        /// <param name="sh">目标sheet</param>
        /// <param name="imagePath">图片路径</param>
        /// <param name="textShape">图片位置的shape</param>
        private void addPicture(Microsoft.Office.Interop.Excel.Worksheet sh, string imagePath, Shape textShape)
        {
            try
            {
                // An empty path inserts nothing; otherwise the picture is embedded rather than
                // linked and stretched to the shape's left, top, width and height.
                if (imagePath == "")
                {
                    return;
                }
                Microsoft.Office.Interop.Excel.Shape resultShape = sh.Shapes.AddPicture(imagePath, MsoTriState.msoFalse, MsoTriState.msoTrue, textShape.Left, textShape.Top, textShape.Width, textShape.Height);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void addPicture(Worksheet sh, string imagePath, Microsoft.Office.Interop.Excel.Range objRange,bool isCenter)
        {
            try
            {
                if (imagePath == "")
                {
                    return;
                }

                // Without centering the picture fills the range; with centering it becomes a
                // square sized by the branches below.
                if (!isCenter)
                {
               Microsoft.Office.Interop.Excel.Shape resultShape = sh.Shapes.AddPicture(imagePath, MsoTriState.msoFalse, MsoTriState.msoTrue, float.Parse(objRange.Left.ToString()), float.Parse(objRange.Top.ToString()), float.Parse(objRange.Width.ToString()), float.Parse(objRange.Height.ToString()));
               }
                else
                {
                   //如果图片小于 ,18 18 ，就用原始的
                    float CHECK_IMAGE_WIDTH_real;
                    float CHECK_IMAGE_HEIGHT_real;

                    float objRangeWidth = float.Parse(objRange.Width.ToString());
                    float objRangeHeight = float.Parse(objRange.Height.ToString());

                    // Each branch yields a square whose side is the smallest of the range's width,
                    // its height and 18. For a 12x10 cell, 18/10 is larger than 18/12, so the
                    // height wins and a 10x10 picture is used.
                    if (objRangeWidth >= CHECK_IMAGE_WIDTH && objRangeHeight >= CHECK_IMAGE_HEIGHT)
                    {
                        CHECK_IMAGE_WIDTH_real = CHECK_IMAGE_WIDTH ;
                        CHECK_IMAGE_HEIGHT_real = CHECK_IMAGE_HEIGHT;
                    }
                    else if (objRangeWidth < CHECK_IMAGE_WIDTH && objRangeHeight >= CHECK_IMAGE_HEIGHT) //w h B　W*18/18
                    {
                        CHECK_IMAGE_WIDTH_real = objRangeWidth;
                        CHECK_IMAGE_HEIGHT_real = CHECK_IMAGE_WIDTH_real * 18 / 18;
                    }
                    else if (objRangeWidth >= CHECK_IMAGE_WIDTH && objRangeHeight < CHECK_IMAGE_HEIGHT)  // w h 　 H*18/18
                    {
                         CHECK_IMAGE_HEIGHT_real = objRangeHeight;
                         CHECK_IMAGE_WIDTH_real = CHECK_IMAGE_HEIGHT_real * 18 / 18;
                    }
                    else   //hw 均以形式相对较大的为基准
                    {
                        if (18/objRangeHeight > 18/objRangeWidth)
                        {
                            CHECK_IMAGE_HEIGHT_real = objRangeHeight;
                            CHECK_IMAGE_WIDTH_real = CHECK_IMAGE_HEIGHT_real * 18 / 18; 
                        }
                        else
                        {
                            CHECK_IMAGE_WIDTH_real = objRangeWidth;
                            CHECK_IMAGE_HEIGHT_real = CHECK_IMAGE_WIDTH_real * 18 / 18; 
                        }
                    }
                    
                    // Centers the square in the range: left = (width - side) / 2 + range left, and
                    // top likewise, so the 10x10 picture in a 12x10 cell sits 1 point right of the
                    // left edge and flush with the top.
                    float left = (objRangeWidth - CHECK_IMAGE_WIDTH_real) / 2 + float.Parse(objRange.Left.ToString());
                    float top = (objRangeHeight - CHECK_IMAGE_HEIGHT_real )/2 + float.Parse(objRange.Top.ToString());

                   
                    Microsoft.Office.Interop.Excel.Shape resultShape = sh.Shapes.AddPicture(imagePath, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, CHECK_IMAGE_WIDTH_real, CHECK_IMAGE_HEIGHT_real);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void addStamp(Worksheet sh, string imagePath, Microsoft.Office.Interop.Excel.Range objRange, string radio)
        {
            try
            {
                if (imagePath == "")
                {
                    return;
                }

                                  
                    float left = float.Parse(objRange.Left.ToString());
                    float top = float.Parse(objRange.Top.ToString());

                    // radio is parsed as a scale factor on the range size; with "0.7", a 100x40
                    // area gets a 70x28 stamp, offset by 15 and 6 to center it.
                    float imagewidth = float.Parse(objRange.Width.ToString()) * float.Parse(radio);
                    float imageheight = float.Parse(objRange.Height.ToString()) * float.Parse(radio);
                    float objRangeWidth = float.Parse(objRange.Width.ToString());
                    float objRangeHeight = float.Parse(objRange.Height.ToString());

                    left = (objRangeWidth - imagewidth) / 2 + left;
                    top = (objRangeHeight - imageheight) / 2 + top;

                    Microsoft.Office.Interop.Excel.Shape resultShape = sh.Shapes.AddPicture(imagePath, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, imagewidth, imageheight);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///  往xlsheet里面写入图片
        /// </summary>
        /// <param name="sh">目标sheet</param>
        /// <param name="imagePath">图片路径</param>
        /// <param name="objRange">图片位置的单元格</param>
        private void addPicture(Worksheet sh, string imagePath, Microsoft.Office.Interop.Excel.Range objRange)
        {
            // This overload stretches the picture over the whole range.
            addPicture(sh, imagePath, objRange, false);
        }


        /// <summary>
        /// 根据图片文件的base64写文件
        /// </summary>
        /// <param name="strImageData">图片的base64数据</param>
        /// <param name="strOutPutFile">输出图片文件</param>
        private bool WriteByteFileToImageFile(string strImageData, string strOutPutFile)
        {
            try
            {
                // The literal text "(null)" is rejected before decoding, and no file is written.
                if (strImageData == "(null)")
                {
                    return false;
                }

                // The Base64 data is decoded, loaded as an image and saved as PNG at the target
                // path.
                byte[] bytes = Convert.FromBase64String(strImageData);

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes, 0, bytes.Length))
                {
                    ms.Write(bytes, 0, bytes.Length);
                    using (Image image = Image.FromStream(ms, true))
                    {
                        image.Save(strOutPutFile, ImageFormat.Png);
                    }
                }

                return true;
            }
            catch(Exception ex)
            {
                // Any failure, such as invalid Base64 or bytes that are not an image, returns
                // false, and the caller then treats the value as empty.
                return false;
            }
        }
    }
}
