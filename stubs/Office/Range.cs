// Stand-in for Excel's Range, Font, Interior and Borders (Microsoft.Office.Interop.Excel): a block of
// cells of an NPOI sheet, counted from 1 as Excel does. Positions are in points, colours are
// Excel's BGR integers (as ColorTranslator.FromOle reads them), and alignments, line styles,
// weights and orientation are Excel's Xl numbers.
using System;
using System.Collections;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : IEnumerable
    {
        private readonly Worksheet sheet;
        private readonly int firstRow, firstColumn, lastRow, lastColumn;

        internal Range(Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            this.firstRow = Math.Min(firstRow, lastRow);
            this.firstColumn = Math.Min(firstColumn, lastColumn);
            this.lastRow = Math.Max(firstRow, lastRow);
            this.lastColumn = Math.Max(firstColumn, lastColumn);
        }

        public int Row
        {
            get { return firstRow; }
        }

        public int Column
        {
            get { return firstColumn; }
        }

        public int Count
        {
            get { return (lastRow - firstRow + 1) * (lastColumn - firstColumn + 1); }
        }

        /// <summary>Each cell of the range, row by row.</summary>
        public Range Cells
        {
            get { return this; }
        }

        /// <summary>The cell at a row and column counted from 1 within this range.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = firstRow + Convert.ToInt32(RowIndex) - 1;
                int column = firstColumn + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, row, column, row, column);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    yield return new Range(sheet, row, column, row, column);
                }
            }
        }

        private CellRangeAddress MergedRegion
        {
            get
            {
                foreach (CellRangeAddress region in sheet.Sheet.MergedRegions)
                {
                    if (region.IsInRange(firstRow - 1, firstColumn - 1))
                    {
                        return region;
                    }
                }
                return null;
            }
        }

        /// <summary>The merged area that holds the first cell, or the range itself.</summary>
        public Range MergeArea
        {
            get
            {
                CellRangeAddress region = MergedRegion;
                if (region == null)
                {
                    return this;
                }
                return new Range(sheet, region.FirstRow + 1, region.FirstColumn + 1, region.LastRow + 1, region.LastColumn + 1);
            }
        }

        public object MergeCells
        {
            get { return MergedRegion != null; }
        }

        public object Left
        {
            get { return sheet.ColumnLeft(firstColumn); }
        }

        public object Top
        {
            get { return sheet.RowTop(firstRow); }
        }

        public object Width
        {
            get { return sheet.ColumnLeft(lastColumn + 1) - sheet.ColumnLeft(firstColumn); }
        }

        public object Height
        {
            get { return sheet.RowTop(lastRow + 1) - sheet.RowTop(firstRow); }
        }

        private ICell Cell(int row, int column)
        {
            IRow sheetRow = sheet.Sheet.GetRow(row - 1);
            return sheetRow == null ? null : sheetRow.GetCell(column - 1);
        }

        private XSSFCellStyle Style(int row, int column)
        {
            ICell cell = Cell(row, column);
            return (XSSFCellStyle)(cell == null ? sheet.Workbook.Book.GetCellStyleAt(0) : cell.CellStyle);
        }

        /// <summary>The first cell's text as it is shown.</summary>
        public object Text
        {
            get
            {
                ICell cell = Cell(firstRow, firstColumn);
                if (cell == null)
                {
                    return "";
                }
                return new DataFormatter().FormatCellValue(cell, sheet.Workbook.Book.GetCreationHelper().CreateFormulaEvaluator());
            }
        }

        /// <summary>
        /// Only the first cell is read, and an error cell gives null. Excel gives a two-dimensional
        /// array for a range of several cells, and an error code number for an error cell.
        /// </summary>
        public object Value2
        {
            get
            {
                ICell cell = Cell(firstRow, firstColumn);
                if (cell == null)
                {
                    return null;
                }
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric:
                        return cell.NumericCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    case CellType.String:
                        return cell.StringCellValue;
                    default:
                        return null;
                }
            }
            // A string is stored as text just as it is, even one that starts with "=" or looks
            // like a number. Excel makes the first a formula and the second a number.
            set
            {
                foreach (Range one in this)
                {
                    IRow sheetRow = sheet.Sheet.GetRow(one.firstRow - 1) ?? sheet.Sheet.CreateRow(one.firstRow - 1);
                    ICell cell = sheetRow.GetCell(one.firstColumn - 1) ?? sheetRow.CreateCell(one.firstColumn - 1);
                    if (value == null || "".Equals(value))
                    {
                        cell.SetBlank();
                    }
                    else if (value is bool)
                    {
                        cell.SetCellValue((bool)value);
                    }
                    else if (value is string)
                    {
                        cell.SetCellValue((string)value);
                    }
                    else
                    {
                        cell.SetCellValue(Convert.ToDouble(value));
                    }
                }
                sheet.Changed();
            }
        }

        /// <summary>The first cell's formula with its "=", or its value as text.</summary>
        public object Formula
        {
            get
            {
                ICell cell = Cell(firstRow, firstColumn);
                if (cell != null && cell.CellType == CellType.Formula)
                {
                    return "=" + cell.CellFormula;
                }
                return Value2 == null ? "" : Convert.ToString(Value2);
            }
        }

        /// <summary>
        /// The font, fill, alignments and orientation below come from the first cell's style only.
        /// Excel gives null for a property whose cells differ across the range.
        /// </summary>
        public Font Font
        {
            get { return new Font((XSSFFont)Style(firstRow, firstColumn).GetFont(sheet.Workbook.Book)); }
        }

        public Interior Interior
        {
            get { return new Interior(Style(firstRow, firstColumn)); }
        }

        public object HorizontalAlignment
        {
            get
            {
                switch (Style(firstRow, firstColumn).Alignment)
                {
                    case NPOI.SS.UserModel.HorizontalAlignment.Left: return (int)XlHAlign.xlHAlignLeft;
                    case NPOI.SS.UserModel.HorizontalAlignment.Center: return (int)XlHAlign.xlHAlignCenter;
                    case NPOI.SS.UserModel.HorizontalAlignment.Right: return (int)XlHAlign.xlHAlignRight;
                    case NPOI.SS.UserModel.HorizontalAlignment.Fill: return (int)XlHAlign.xlHAlignFill;
                    case NPOI.SS.UserModel.HorizontalAlignment.Justify: return (int)XlHAlign.xlHAlignJustify;
                    case NPOI.SS.UserModel.HorizontalAlignment.CenterSelection: return (int)XlHAlign.xlHAlignCenterAcrossSelection;
                    case NPOI.SS.UserModel.HorizontalAlignment.Distributed: return (int)XlHAlign.xlHAlignDistributed;
                    default: return (int)XlHAlign.xlHAlignGeneral;
                }
            }
        }

        public object VerticalAlignment
        {
            get
            {
                switch (Style(firstRow, firstColumn).VerticalAlignment)
                {
                    case NPOI.SS.UserModel.VerticalAlignment.Top: return (int)XlVAlign.xlVAlignTop;
                    case NPOI.SS.UserModel.VerticalAlignment.Center: return (int)XlVAlign.xlVAlignCenter;
                    case NPOI.SS.UserModel.VerticalAlignment.Justify: return (int)XlVAlign.xlVAlignJustify;
                    case NPOI.SS.UserModel.VerticalAlignment.Distributed: return (int)XlVAlign.xlVAlignDistributed;
                    default: return (int)XlVAlign.xlVAlignBottom;
                }
            }
        }

        /// <summary>Horizontal, upward (90), downward (-90), vertical (stacked, 255), or the angle in degrees.</summary>
        public object Orientation
        {
            get
            {
                switch (Style(firstRow, firstColumn).Rotation)
                {
                    case 0: return (int)XlOrientation.xlHorizontal;
                    case 90: return (int)XlOrientation.xlUpward;
                    case -90: return (int)XlOrientation.xlDownward;
                    case 255: return (int)XlOrientation.xlVertical;
                    default: return (int)Style(firstRow, firstColumn).Rotation;
                }
            }
        }

        /// <summary>
        /// The range's edges from its corner cells (a cell without a line of its own shows its
        /// neighbour's), and the diagonals of its first cell.
        /// </summary>
        public Borders Borders
        {
            get { return new Borders(this); }
        }

        /// <summary>
        /// A bottom or right edge is read only from the cell in the first row or column and its
        /// neighbour, whereas Excel looks along the whole edge of the range.
        /// </summary>
        internal Border Edge(XlBordersIndex index)
        {
            XSSFCellStyle style;
            switch (index)
            {
                case XlBordersIndex.xlEdgeTop:
                    style = Style(firstRow, firstColumn);
                    if (style.BorderTop == BorderStyle.None && firstRow > 1)
                    {
                        XSSFCellStyle above = Style(firstRow - 1, firstColumn);
                        return new Border(above.BorderBottom, above.BottomBorderXSSFColor);
                    }
                    return new Border(style.BorderTop, style.TopBorderXSSFColor);
                case XlBordersIndex.xlEdgeBottom:
                    style = Style(lastRow, firstColumn);
                    if (style.BorderBottom == BorderStyle.None)
                    {
                        XSSFCellStyle below = Style(lastRow + 1, firstColumn);
                        return new Border(below.BorderTop, below.TopBorderXSSFColor);
                    }
                    return new Border(style.BorderBottom, style.BottomBorderXSSFColor);
                case XlBordersIndex.xlEdgeLeft:
                    style = Style(firstRow, firstColumn);
                    if (style.BorderLeft == BorderStyle.None && firstColumn > 1)
                    {
                        XSSFCellStyle before = Style(firstRow, firstColumn - 1);
                        return new Border(before.BorderRight, before.RightBorderXSSFColor);
                    }
                    return new Border(style.BorderLeft, style.LeftBorderXSSFColor);
                case XlBordersIndex.xlEdgeRight:
                    style = Style(firstRow, lastColumn);
                    if (style.BorderRight == BorderStyle.None)
                    {
                        XSSFCellStyle after = Style(firstRow, lastColumn + 1);
                        return new Border(after.BorderLeft, after.LeftBorderXSSFColor);
                    }
                    return new Border(style.BorderRight, style.RightBorderXSSFColor);
                default:
                    style = Style(firstRow, firstColumn);
                    BorderDiagonal wanted = index == XlBordersIndex.xlDiagonalDown ? BorderDiagonal.Backward : BorderDiagonal.Forward;
                    bool drawn = style.BorderDiagonal == wanted || style.BorderDiagonal == BorderDiagonal.Both;
                    return new Border(drawn ? style.BorderDiagonalLineStyle : BorderStyle.None, style.DiagonalBorderXSSFColor);
            }
        }

        /// <summary>"$A$1", or "$A$1:$B$2" for several cells.</summary>
        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            string first = new CellReference(firstRow - 1, firstColumn - 1, true, true).FormatAsString();
            if (Count == 1)
            {
                return first;
            }
            return first + ":" + new CellReference(lastRow - 1, lastColumn - 1, true, true).FormatAsString();
        }

        /// <summary>An NPOI colour as Excel's BGR integer, or the fallback where it has none.</summary>
        internal static int ToOle(XSSFColor color, int fallback)
        {
            byte[] rgb = color == null ? null : (color.RGBWithTint ?? color.RGB);
            if (rgb == null || rgb.Length < 3)
            {
                return fallback;
            }
            int offset = rgb.Length - 3;
            return rgb[offset] | (rgb[offset + 1] << 8) | (rgb[offset + 2] << 16);
        }
    }

    public class Font
    {
        private readonly XSSFFont font;

        internal Font(XSSFFont font)
        {
            this.font = font;
        }

        public object Name
        {
            get { return font.FontName; }
        }

        public object Size
        {
            get { return font.FontHeightInPoints; }
        }

        public object Color
        {
            get { return Range.ToOle(font.GetXSSFColor(), 0); }
        }

        public object Bold
        {
            get { return font.IsBold; }
        }

        public object Italic
        {
            get { return font.IsItalic; }
        }

        public object Underline
        {
            get
            {
                switch (font.Underline)
                {
                    case FontUnderlineType.Single: return (int)XlUnderlineStyle.xlUnderlineStyleSingle;
                    case FontUnderlineType.Double: return (int)XlUnderlineStyle.xlUnderlineStyleDouble;
                    case FontUnderlineType.SingleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleSingleAccounting;
                    case FontUnderlineType.DoubleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleDoubleAccounting;
                    default: return (int)XlUnderlineStyle.xlUnderlineStyleNone;
                }
            }
        }
    }

    public class Interior
    {
        private readonly XSSFCellStyle style;

        internal Interior(XSSFCellStyle style)
        {
            this.style = style;
        }

        /// <summary>The fill colour; a cell without fill reads as white.</summary>
        public object Color
        {
            get
            {
                if (style.FillPattern == FillPattern.NoFill)
                {
                    return 0xFFFFFF;
                }
                return Range.ToOle(style.FillForegroundXSSFColor, 0xFFFFFF);
            }
        }
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index]
        {
            get { return range.Edge(Index); }
        }
    }

    public class Border
    {
        private readonly BorderStyle style;
        private readonly XSSFColor color;

        internal Border(BorderStyle style, XSSFColor color)
        {
            this.style = style;
            this.color = color;
        }

        public object LineStyle
        {
            get
            {
                switch (style)
                {
                    case BorderStyle.None: return (int)XlLineStyle.xlLineStyleNone;
                    case BorderStyle.Dashed:
                    case BorderStyle.MediumDashed: return (int)XlLineStyle.xlDash;
                    case BorderStyle.Dotted: return (int)XlLineStyle.xlDot;
                    case BorderStyle.Double: return (int)XlLineStyle.xlDouble;
                    case BorderStyle.DashDot:
                    case BorderStyle.MediumDashDot: return (int)XlLineStyle.xlDashDot;
                    case BorderStyle.DashDotDot:
                    case BorderStyle.MediumDashDotDot: return (int)XlLineStyle.xlDashDotDot;
                    case BorderStyle.SlantedDashDot: return (int)XlLineStyle.xlSlantDashDot;
                    default: return (int)XlLineStyle.xlContinuous;
                }
            }
        }

        public object Weight
        {
            get
            {
                switch (style)
                {
                    case BorderStyle.Hair: return (int)XlBorderWeight.xlHairline;
                    case BorderStyle.Medium:
                    case BorderStyle.MediumDashed:
                    case BorderStyle.MediumDashDot:
                    case BorderStyle.MediumDashDotDot:
                    case BorderStyle.SlantedDashDot: return (int)XlBorderWeight.xlMedium;
                    case BorderStyle.Thick:
                    case BorderStyle.Double: return (int)XlBorderWeight.xlThick;
                    default: return (int)XlBorderWeight.xlThin;
                }
            }
        }

        public object Color
        {
            get { return Range.ToOle(color, 0); }
        }
    }
}
