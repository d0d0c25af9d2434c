/*
 * Builds a template and one CSV line of results in a temporary folder, fills the template with
 * ExcelDocumentWriter, and reopens the output with NPOI to check cell texts, drawn shapes and
 * pictures. It also checks that the template file is left unchanged and that a missing input makes
 * the writer return -1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using com.calnotec.ipad;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    public class ResultWriterTests
    {
        private static XSSFWorkbook Open(string path)
        {
            // Reading the bytes first means no stream stays open on the output file once the
            // workbook is built.
            using (MemoryStream data = new MemoryStream(File.ReadAllBytes(path)))
            {
                return new XSSFWorkbook(data);
            }
        }

        private static string Text(ISheet sheet, string address)
        {
            // Cell creates a missing cell, so an empty position reads as an empty string instead
            // of failing.
            return Templates.Cell(sheet, address).ToString();
        }

        [Fact]
        public void ResultsFillACopyOfTheTemplate()
        {
            string folder = Templates.NewFolder();
            string template = Templates.Sample(folder);
            byte[] templateBytes = File.ReadAllBytes(template);
            Directory.CreateDirectory(Path.Combine(folder, "check"));
            Directory.CreateDirectory(Path.Combine(folder, "stamps"));
            File.WriteAllBytes(Path.Combine(folder, "check", "01.png"), Templates.Png(Color.Blue));
            File.WriteAllBytes(Path.Combine(folder, "stamps", "tanaka.png"), Templates.Png(Color.Red));
            File.WriteAllBytes(Path.Combine(folder, "circle.png"), Templates.Png(Color.Green));
            string memo = Convert.ToBase64String(Templates.Png(Color.Black));
            string csv = Path.Combine(folder, "result.csv");
            // Each field is resultID:value; the first is quoted because its value holds a comma,
            // field 6 carries a PNG as base64 after img:, and 8001 and 8002 feed the two text
            // boxes inside the multicontrol in A5.
            File.WriteAllText(csv, "\"1:東京, 大阪\",2:ラベル,3:1,4:1,5:tanaka,6:img:" + memo + ",7:箱,8001:5,8002:3\n");

            ExcelDocumentWriter writer = new ExcelDocumentWriter(csv, template);
            writer.CheckPiturePath = Path.Combine(folder, "check");
            writer.StampImagePath = Path.Combine(folder, "stamps");
            writer.CircleCheckImagePath = Path.Combine(folder, "circle.png");
            string output = Path.Combine(folder, "out.xlsx");
            Assert.Equal(0, writer.CreateResultExcelFile(output));

            ISheet sheet = Open(output).GetSheetAt(0);
            Assert.Equal("東京, 大阪", Text(sheet, "A2"));
            Assert.Equal("ラベル", Text(sheet, "B3"));
            // Traced: 201, then 5 padded to stringlen 2 with a full-width space, then 年, then 3,
            // then 月 gives this text.
            Assert.Equal("2015　年3月", Text(sheet, "A5"));
            // The check box, stamp and image cells lose their expression text, while the circle
            // check box shows its text option.
            Assert.Equal("", Text(sheet, "A6"));
            Assert.Equal("はい", Text(sheet, "B6"));
            Assert.Equal("", Text(sheet, "C6"));
            Assert.Equal("", Text(sheet, "D6"));
            var shapes = ((XSSFSheet)sheet).GetDrawingPatriarch().GetShapes();
            Assert.Contains(shapes.OfType<XSSFSimpleShape>(), s => s.Text == "箱");
            // the template's picture, then check, circle, stamp and the memo image
            Assert.Equal(5, shapes.OfType<XSSFPicture>().Count());
            // No temp.png may be left behind in the folder.
            Assert.False(File.Exists(Path.Combine(folder, "temp.png")));

            Assert.Equal(templateBytes, File.ReadAllBytes(template));
            // A missing CSV or a missing template each make the writer return -1.
            Assert.Equal(-1, new ExcelDocumentWriter(Path.Combine(folder, "none.csv"), template).CreateResultExcelFile(Path.Combine(folder, "x.xlsx")));
            Assert.Equal(-1, new ExcelDocumentWriter(csv, Path.Combine(folder, "none.xlsx")).CreateResultExcelFile(Path.Combine(folder, "y.xlsx")));
        }

        [Fact]
        public void AMemoLookedUpAfterAnImageKeepsItsText()
        {
            string folder = Templates.NewFolder();
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            // Only these two controls sit inside the print area, and the CSV lists the memo before
            // the image.
            Templates.Cell(sheet, "A1").SetCellValue("${image?resultid=1}");
            Templates.Cell(sheet, "A2").SetCellValue("${memobutton?resultid=2}");
            book.SetPrintArea(0, "$A$1:$B$2");
            string template = Path.Combine(folder, "memo.xlsx");
            Templates.Write(book, template);
            string csv = Path.Combine(folder, "result.csv");
            File.WriteAllText(csv, "2:メモ,1:img:" + Convert.ToBase64String(Templates.Png(Color.Black)) + "\n");

            string output = Path.Combine(folder, "out.xlsx");
            Assert.Equal(0, new ExcelDocumentWriter(csv, template).CreateResultExcelFile(output));
            Assert.Equal("メモ", Text(Open(output).GetSheetAt(0), "A2"));
        }
    }
}
