/*
 * Test helpers that create a unique temporary folder, small solid PNG images, cells on demand, and
 * two .xlsx templates written with NPOI. Sample puts control expressions in cells and text boxes
 * for the result writer to fill, next to plain styled cells and a picture; Designable holds a
 * control, a merged range and a saved selection for the designer. Both return the path of the file
 * they write.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Tests
{
    /// <summary>Makes .xlsx files and folders for the tests, as a user would in a spreadsheet program.</summary>
    internal static class Templates
    {
        internal static string NewFolder()
        {
            // The N format gives 32 hex digits without hyphens.
            string folder = Path.Combine(Path.GetTempPath(), "ed-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static byte[] Png(Color color, int size = 8)
        {
            using (Bitmap bitmap = new Bitmap(size, size))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        internal static ICell Cell(ISheet sheet, string address)
        {
            CellReference reference = new CellReference(address);
            // Rows and cells are created when missing, so the same call serves for reading and
            // writing any address.
            IRow row = sheet.GetRow(reference.Row) ?? sheet.CreateRow(reference.Row);
            return row.GetCell(reference.Col) ?? row.CreateCell(reference.Col);
        }

        internal static void Write(XSSFWorkbook book, string path)
        {
            using (FileStream stream = File.Create(path))
            {
                book.Write(stream);
            }
        }

        /// <summary>
        /// A template of one sheet, print area A1:E8: a bold title, a filled cell, a bordered
        /// text box cell with a diagonal, a merged label, a multicontrol, check, circle, stamp
        /// and image cells, a text box holding an expression, one holding plain text, and a picture.
        /// </summary>
        internal static string Sample(string folder)
        {
            XSSFWorkbook book = new XSSFWorkbook();
            XSSFSheet sheet = (XSSFSheet)book.CreateSheet("Sheet1");
            // Widths are in 1/256 of a character, so this is 20 characters.
            sheet.SetColumnWidth(0, 20 * 256);

            ICellStyle title = book.CreateCellStyle();
            IFont bold = book.CreateFont();
            bold.IsBold = true;
            bold.FontHeightInPoints = 14;
            title.SetFont(bold);
            title.Alignment = HorizontalAlignment.Center;
            title.VerticalAlignment = VerticalAlignment.Center;
            Cell(sheet, "A1").SetCellValue("点検表");
            Cell(sheet, "A1").CellStyle = title;

            XSSFCellStyle fill = (XSSFCellStyle)book.CreateCellStyle();
            fill.SetFillForegroundColor(new XSSFColor(new byte[] { 255, 255, 0 }));
            fill.FillPattern = FillPattern.SolidForeground;
            Cell(sheet, "B1").CellStyle = fill;

            ICellStyle boxed = book.CreateCellStyle();
            boxed.BorderTop = BorderStyle.Thin;
            boxed.BorderBottom = BorderStyle.Thin;
            boxed.BorderLeft = BorderStyle.Medium;
            boxed.BorderRight = BorderStyle.Dashed;
            boxed.BorderDiagonalLineStyle = BorderStyle.Thin;
            boxed.BorderDiagonal = BorderDiagonal.Backward;
            // The key is spelled resultID here, yet the result writer test expects result 1 in A2,
            // so the key's letter case must not matter.
            Cell(sheet, "A2").SetCellValue("${textBox?resultID=1&maxLength=50}");
            Cell(sheet, "A2").CellStyle = boxed;

            Cell(sheet, "B3").SetCellValue("${label?resultid=2}");
            // Zero-based rows 2 to 3 and columns 1 to 2 merge B3:C4 around the label.
            sheet.AddMergedRegion(new CellRangeAddress(2, 3, 1, 2));

            // The multicontrol embeds two text boxes, each padded to its stringlen; the A5 check
            // in the result writer test traces it.
            Cell(sheet, "A5").SetCellValue("${multicontrol?text=201#{textBox?resultid=8001&stringlen=2}年#{textBox?resultid=8002&stringlen=1}月}");
            Cell(sheet, "A6").SetCellValue("${checkBox?resultid=3}");
            Cell(sheet, "B6").SetCellValue("${circleCheckBox?resultid=4&text=はい}");
            Cell(sheet, "C6").SetCellValue("${stamp?resultid=5}");
            Cell(sheet, "D6").SetCellValue("${image?resultid=6}");

            XSSFDrawing drawing = (XSSFDrawing)sheet.CreateDrawingPatriarch();
            // Anchor columns 1 to 3 and rows 6 to 7 place this text box from B7 to D8; its text is
            // an expression, unlike the next box.
            drawing.CreateTextbox(new XSSFClientAnchor(0, 0, 0, 0, 1, 6, 3, 7)).SetText("${textBox?resultid=7}");
            drawing.CreateTextbox(new XSSFClientAnchor(0, 0, 0, 0, 3, 0, 4, 1)).SetText("備考");
            int picture = book.AddPicture(Png(Color.Red), PictureType.PNG);
            // The picture spans E2 to F4, so the output holds one picture before any results are
            // drawn.
            drawing.CreatePicture(new XSSFClientAnchor(0, 0, 0, 0, 4, 1, 5, 3), picture);

            book.SetPrintArea(0, "$A$1:$E$8");
            string path = Path.Combine(folder, "template.xlsx");
            Write(book, path);
            return path;
        }
    
        /// <summary>
        /// A template for the designer: print area A1:D8, a control with resultID 7 in A1, B4:C4
        /// merged, and B2:C4 selected when it was saved.
        /// </summary>
        internal static string Designable(string folder, string name = "design.xlsx", bool printArea = true)
        {
            XSSFWorkbook book = new XSSFWorkbook();
            XSSFSheet sheet = (XSSFSheet)book.CreateSheet("Sheet1");
            Cell(sheet, "A1").SetCellValue("${textBox?resultID=7}");
            // Zero-based row 3, columns 1 to 2, merge B4:C4.
            sheet.AddMergedRegion(new CellRangeAddress(3, 3, 1, 2));
            NPOI.OpenXmlFormats.Spreadsheet.CT_SheetView view = sheet.GetCTWorksheet().sheetViews.GetSheetViewArray(0);
            // Reuses the sheet view's first selection when one exists, otherwise adds one.
            NPOI.OpenXmlFormats.Spreadsheet.CT_Selection selection = view.SizeOfSelectionArray() > 0 ? view.GetSelectionArray(0) : view.AddNewSelection();
            selection.activeCell = "B2";
            selection.sqref = "B2:C4";
            // With printArea false the template has no print area at all.
            if (printArea)
            {
                book.SetPrintArea(0, "$A$1:$D$8");
            }
            // The name parameter lets a test write several templates into one folder.
            string path = Path.Combine(folder, name);
            Write(book, path);
            return path;
        }
    }
}
