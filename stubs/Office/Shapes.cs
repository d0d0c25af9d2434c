// Stand-in for Excel's shapes, text boxes and pictures (Microsoft.Office.Interop.Excel): the
// drawing of an NPOI sheet, with positions in points from the cells that the shapes are anchored to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Office.Core;
using NPOI.OpenXmlFormats.Dml;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Shapes : IEnumerable
    {
        private const double EmuPerPoint = 12700;
        private readonly Worksheet sheet;

        internal Shapes(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private XSSFDrawing Drawing
        {
            get { return (XSSFDrawing)sheet.Sheet.CreateDrawingPatriarch(); }
        }

        internal List<XSSFShape> All
        {
            get
            {
                XSSFDrawing drawing = sheet.Sheet.GetDrawingPatriarch();
                return drawing == null ? new List<XSSFShape>() : drawing.GetShapes();
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XSSFShape shape in All)
            {
                yield return new Shape(sheet, shape);
            }
        }

        /// <summary>
        /// Orientation is ignored, so the text always runs horizontally. Excel turns the box's text
        /// as asked.
        /// </summary>
        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            XSSFTextBox box = Drawing.CreateTextbox(Anchor(Left, Top, Width, Height));
            sheet.Changed();
            return new Shape(sheet, box);
        }

        /// <summary>
        /// LinkToFile and SaveWithDocument are ignored, and the image is always embedded. Excel
        /// links to the file when asked. Excel also takes -1 for Width or Height as the picture's
        /// own size, but here -1 is used as a length in points.
        /// </summary>
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            int index = sheet.Workbook.Book.AddPicture(File.ReadAllBytes(Filename), PictureTypeOf(Filename));
            XSSFPicture picture = (XSSFPicture)Drawing.CreatePicture(Anchor(Left, Top, Width, Height), index);
            sheet.Changed();
            return new Shape(sheet, picture);
        }

        private static PictureType PictureTypeOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return PictureType.JPEG;
                case ".gif": return PictureType.GIF;
                case ".bmp": return PictureType.BMP;
                default: return PictureType.PNG;
            }
        }

        /// <summary>The cells and offsets (in EMU) that hold a rectangle given in points.</summary>
        private XSSFClientAnchor Anchor(double left, double top, double width, double height)
        {
            int column1, column2, row1, row2;
            double dx1 = Locate(left, sheet.ColumnWidth, out column1);
            double dx2 = Locate(left + width, sheet.ColumnWidth, out column2);
            double dy1 = Locate(top, sheet.RowHeight, out row1);
            double dy2 = Locate(top + height, sheet.RowHeight, out row2);
            return new XSSFClientAnchor((int)(dx1 * EmuPerPoint), (int)(dy1 * EmuPerPoint), (int)(dx2 * EmuPerPoint), (int)(dy2 * EmuPerPoint),
                column1, row1, column2, row2);
        }

        /// <summary>The column or row (from 0) where a position falls, and the rest in points.</summary>
        private static double Locate(double position, Func<int, double> size, out int index)
        {
            index = 0;
            double next;
            while (position >= (next = size(index + 1)) && next > 0)
            {
                position -= next;
                index++;
            }
            return position;
        }

        internal static RectangleF Bounds(Worksheet sheet, XSSFShape shape)
        {
            XSSFClientAnchor anchor = shape.GetAnchor() as XSSFClientAnchor;
            if (anchor == null)
            {
                return RectangleF.Empty;
            }
            double left = sheet.ColumnLeft(anchor.Col1 + 1) + anchor.Dx1 / EmuPerPoint;
            double top = sheet.RowTop(anchor.Row1 + 1) + anchor.Dy1 / EmuPerPoint;
            double right = sheet.ColumnLeft(anchor.Col2 + 1) + anchor.Dx2 / EmuPerPoint;
            double bottom = sheet.RowTop(anchor.Row2 + 1) + anchor.Dy2 / EmuPerPoint;
            return new RectangleF((float)left, (float)top, (float)(right - left), (float)(bottom - top));
        }
    }

    public class Shape
    {
        private readonly Worksheet sheet;
        private readonly XSSFShape shape;

        internal Shape(Worksheet sheet, XSSFShape shape)
        {
            this.sheet = sheet;
            this.shape = shape;
        }

        public string Name
        {
            get { return shape.Name; }
        }

        public int ID
        {
            get { return (int)shape.ID; }
        }

        public float Left
        {
            get { return Shapes.Bounds(sheet, shape).Left; }
        }

        public float Top
        {
            get { return Shapes.Bounds(sheet, shape).Top; }
        }

        public float Width
        {
            get { return Shapes.Bounds(sheet, shape).Width; }
        }

        public float Height
        {
            get { return Shapes.Bounds(sheet, shape).Height; }
        }

        private XSSFSimpleShape TextShape
        {
            get
            {
                XSSFSimpleShape simple = shape as XSSFSimpleShape;
                if (simple == null)
                {
                    // as in Excel, a picture has no text
                    throw new InvalidOperationException("The shape " + shape.Name + " holds no text.");
                }
                return simple;
            }
        }

        public TextEffectFormat TextEffect
        {
            get { return new TextEffectFormat(sheet, TextShape); }
        }

        public TextFrame2 TextFrame2
        {
            get { return new TextFrame2(new TextEffectFormat(sheet, TextShape)); }
        }

        public LineFormat Line
        {
            get { return new LineFormat(sheet, shape); }
        }
    }

    public class TextEffectFormat
    {
        private readonly Worksheet sheet;
        private readonly XSSFSimpleShape shape;

        internal TextEffectFormat(Worksheet sheet, XSSFSimpleShape shape)
        {
            this.sheet = sheet;
            this.shape = shape;
        }

        public string Text
        {
            get { return shape.Text; }
            set
            {
                shape.SetText(value);
                sheet.Changed();
            }
        }

        private XSSFTextRun FirstRun
        {
            get
            {
                foreach (XSSFTextParagraph paragraph in shape.TextParagraphs)
                {
                    foreach (XSSFTextRun run in paragraph.TextRuns)
                    {
                        return run;
                    }
                }
                return null;
            }
        }

        /// <summary>The first run's font, else the workbook's default font.</summary>
        public string FontName
        {
            get
            {
                XSSFTextRun run = FirstRun;
                return run != null && !string.IsNullOrEmpty(run.FontFamily) ? run.FontFamily : sheet.Workbook.Book.GetFontAt(0).FontName;
            }
        }

        public float FontSize
        {
            get
            {
                XSSFTextRun run = FirstRun;
                return (float)(run != null && run.FontSize > 0 ? run.FontSize : sheet.Workbook.Book.GetFontAt(0).FontHeightInPoints);
            }
        }
    }

    public class TextFrame2
    {
        private readonly TextEffectFormat text;

        internal TextFrame2(TextEffectFormat text)
        {
            this.text = text;
        }

        public TextRange2 TextRange
        {
            get { return new TextRange2(text); }
        }
    }

    public class TextRange2
    {
        private readonly TextEffectFormat text;

        internal TextRange2(TextEffectFormat text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text.Text; }
            set { text.Text = value; }
        }
    }

    public class LineFormat
    {
        private readonly Worksheet sheet;
        private readonly XSSFShape shape;

        internal LineFormat(Worksheet sheet, XSSFShape shape)
        {
            this.sheet = sheet;
            this.shape = shape;
        }

        private CT_LineProperties Properties
        {
            get
            {
                XSSFSimpleShape simple = shape as XSSFSimpleShape;
                if (simple != null)
                {
                    return simple.GetCTShape().spPr.ln;
                }
                XSSFPicture picture = shape as XSSFPicture;
                return picture == null ? null : picture.GetCTPicture().spPr.ln;
            }
        }

        /// <summary>The outline's compound type; a single line where the shape names none.</summary>
        public MsoLineStyle Style
        {
            get
            {
                CT_LineProperties line = Properties;
                if (line == null || !line.cmpdSpecified)
                {
                    return MsoLineStyle.msoLineSingle;
                }
                switch (line.cmpd)
                {
                    case ST_CompoundLine.dbl: return MsoLineStyle.msoLineThinThin;
                    case ST_CompoundLine.thinThick: return MsoLineStyle.msoLineThinThick;
                    case ST_CompoundLine.thickThin: return MsoLineStyle.msoLineThickThin;
                    case ST_CompoundLine.tri: return MsoLineStyle.msoLineThickBetweenThin;
                    default: return MsoLineStyle.msoLineSingle;
                }
            }
        }

        public MsoTriState Visible
        {
            get
            {
                CT_LineProperties line = Properties;
                return line != null && line.noFill == null ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            }
            // A picture's outline is left unchanged, unlike Excel, where Line.Visible can be set
            // on a picture as well.
            set
            {
                XSSFSimpleShape simple = shape as XSSFSimpleShape;
                if (simple == null)
                {
                    return;
                }
                NPOI.OpenXmlFormats.Dml.Spreadsheet.CT_ShapeProperties properties = simple.GetCTShape().spPr;
                if (value == MsoTriState.msoFalse)
                {
                    properties.ln = new CT_LineProperties();
                    properties.ln.noFill = new CT_NoFillProperties();
                }
                else if (properties.ln == null || properties.ln.noFill != null)
                {
                    properties.ln = new CT_LineProperties();
                    properties.ln.AddNewSolidFill().srgbClr = new CT_SRgbColor { val = new byte[] { 0, 0, 0 } };
                }
                sheet.Changed();
            }
        }
    }

    public class Pictures : IEnumerable
    {
        private readonly List<Picture> pictures = new List<Picture>();

        /// <summary>
        /// The list and each picture's position are taken once, here, so later changes to the sheet
        /// do not show. Excel's objects read the sheet each time.
        /// </summary>
        internal Pictures(Worksheet sheet)
        {
            foreach (XSSFShape shape in new Shapes(sheet).All)
            {
                if (shape is XSSFPicture)
                {
                    pictures.Add(new Picture(sheet, (XSSFPicture)shape));
                }
            }
        }

        public int Count
        {
            get { return pictures.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return pictures.GetEnumerator();
        }
    }

    public class Picture
    {
        private readonly XSSFPicture picture;
        private readonly RectangleF bounds;

        internal Picture(Worksheet sheet, XSSFPicture picture)
        {
            this.picture = picture;
            bounds = Shapes.Bounds(sheet, picture);
        }

        public double Left
        {
            get { return bounds.Left; }
        }

        public double Top
        {
            get { return bounds.Top; }
        }

        public double Width
        {
            get { return bounds.Width; }
        }

        public double Height
        {
            get { return bounds.Height; }
        }

        /// <summary>Puts the picture's image on the clipboard.</summary>
        public object CopyPicture(XlPictureAppearance Appearance, XlCopyPictureFormat Format)
        {
            using (MemoryStream data = new MemoryStream(picture.PictureData.Data))
            using (Image image = Image.FromStream(data))
            {
                System.Windows.Forms.Clipboard.SetImage(new Bitmap(image));
            }
            return true;
        }
    }
}
