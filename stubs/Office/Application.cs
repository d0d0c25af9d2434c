// Stand-in for Microsoft Excel's application, workbooks and worksheets (Microsoft.Office.Interop.Excel).
// Excel is a host program that is not rebuilt: there is no window, and the file work is done
// by NPOI on real .xlsx files. Only the members that the project calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks workbooks;

        public Application()
        {
            workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// DisplayAlerts, Visible and WindowState are only stored in this stub; in Excel they
        /// control prompts and show or size the window.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        public bool Visible { get; set; }

        public XlWindowState WindowState { get; set; }

        /// <summary>The workbook opened or added last.</summary>
        private Workbook ActiveWorkbook
        {
            // This stub treats the last workbook opened or added that is still open as active, not
            // the one whose window has focus as in Excel.
            get { return workbooks.Last; }
        }

        public object ActiveSheet
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; }
        }

        public Range ActiveCell
        {
            get { return ActiveWorkbook == null ? null : ((Worksheet)ActiveWorkbook.ActiveSheet).ActiveCell; }
        }

        public Window ActiveWindow
        {
            get { return ActiveWorkbook == null ? null : new Window((Worksheet)ActiveWorkbook.ActiveSheet); }
        }

        /// <summary>Quits: the workbooks still open are dropped without saving.</summary>
        public void Quit()
        {
            // Unlike Excel, which asks about unsaved changes unless DisplayAlerts is false, this
            // stub never prompts and never saves.
            workbooks.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Window
    {
        private readonly Worksheet sheet;

        internal Window(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>The selected range that the file keeps for its active sheet.</summary>
        public Range RangeSelection
        {
            get { return sheet.Selection; }
        }
    }

    public class Workbooks : IEnumerable
    {
        private static int newBookCount;
        private readonly Application application;
        private readonly List<Workbook> list = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        internal Workbook Last
        {
            get { return list.Count == 0 ? null : list[list.Count - 1]; }
        }

        public Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru)
        {
            // Only Filename is used here and the file must be .xlsx; Excel also honours ReadOnly
            // and Password and opens other formats such as .xls and .csv.
            XSSFWorkbook book;
            using (MemoryStream data = new MemoryStream(File.ReadAllBytes(Filename)))
            {
                book = new XSSFWorkbook(data);
            }
            return Opened(new Workbook(this, book, Path.GetFullPath(Filename)));
        }

        /// <summary>A new workbook of one sheet; it is saved as BookN.xlsx in the current folder.</summary>
        public Workbook Add(object Template)
        {
            // Template is ignored here; in Excel a template path makes the new workbook from that
            // file.
            XSSFWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            newBookCount++;
            return Opened(new Workbook(this, book, Path.Combine(Directory.GetCurrentDirectory(), "Book" + newBookCount + ".xlsx")));
        }

        private Workbook Opened(Workbook workbook)
        {
            list.Add(workbook);
            return workbook;
        }

        internal void Remove(Workbook workbook)
        {
            list.Remove(workbook);
        }

        internal void Clear()
        {
            list.Clear();
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>Enumerates a copy, so that a workbook can be closed while the loop runs.</summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Workbook>(list).GetEnumerator();
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly string path;
        private readonly Sheets sheets;

        internal Workbook(Workbooks owner, XSSFWorkbook book, string path)
        {
            this.owner = owner;
            this.path = path;
            Book = book;
            sheets = new Sheets(this);
            Saved = true;
        }

        internal XSSFWorkbook Book { get; private set; }

        public Sheets Sheets
        {
            get { return sheets; }
        }

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        public object ActiveSheet
        {
            get { return sheets[Book.ActiveSheetIndex + 1]; }
        }

        /// <summary>False once anything was changed through the stand-in since the last save.</summary>
        public bool Saved { get; set; }

        public void Save()
        {
            using (MemoryStream data = new MemoryStream())
            {
                Book.Write(data, true);
                File.WriteAllBytes(path, data.ToArray());
            }
            Saved = true;
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // Only a bool true saves here, and Filename is ignored; in Excel an omitted
            // SaveChanges makes it ask the user, and Filename names the file to save to.
            if (SaveChanges is bool && (bool)SaveChanges && !Saved)
            {
                Save();
            }
            owner.Remove(this);
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly Dictionary<int, Worksheet> made = new Dictionary<int, Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>The sheet at a position counted from 1.</summary>
        public object this[object Index]
        {
            get
            {
                // Index must be a number here; a sheet name, which Excel accepts, makes
                // Convert.ToInt32 throw FormatException.
                int index = Convert.ToInt32(Index);
                if (index < 1 || index > Count)
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
                Worksheet sheet;
                if (!made.TryGetValue(index, out sheet))
                {
                    sheet = new Worksheet(workbook, (XSSFSheet)workbook.Book.GetSheetAt(index - 1), index - 1);
                    made[index] = sheet;
                }
                return sheet;
            }
        }

        public int Count
        {
            get { return workbook.Book.NumberOfSheets; }
        }
    }

    public class Worksheet
    {
        private readonly int index;

        internal Worksheet(Workbook workbook, XSSFSheet sheet, int index)
        {
            Workbook = workbook;
            Sheet = sheet;
            this.index = index;
        }

        internal Workbook Workbook { get; private set; }

        internal XSSFSheet Sheet { get; private set; }

        public string Name
        {
            get { return Sheet.SheetName; }
        }

        public PageSetup PageSetup
        {
            get { return new PageSetup(this); }
        }

        internal string PrintArea
        {
            get
            {
                string area = Workbook.Book.GetPrintArea(index);
                return area == null ? null : area.Substring(area.LastIndexOf('!') + 1);
            }
        }

        /// <summary>The range between two cells given in A1 form, such as "$A$1" and "$H$40".</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            // Each argument is read as one cell here, whereas Excel's Cell1 also takes an area
            // such as "A1:H40" or a defined name.
            CellReference first = new CellReference(Cell1.ToString());
            CellReference last = new CellReference((Cell2 ?? Cell1).ToString());
            return new Range(this, first.Row + 1, first.Col + 1, last.Row + 1, last.Col + 1);
        }

        /// <summary>Every cell of the sheet; Cells[row, column] counts from 1.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, 1048576, 16384); }
        }

        public Shapes Shapes
        {
            get { return new Shapes(this); }
        }

        public object Pictures(object Index)
        {
            // Index is ignored here and the whole collection comes back; in Excel an index picks
            // one picture.
            return new Pictures(this);
        }

        internal Range ActiveCell
        {
            get
            {
                // The active cell and selection come from the view saved in the file, so they
                // don't follow clicks as Excel's do.
                CT_Selection selection = SavedSelection();
                return get_Range(selection == null || string.IsNullOrEmpty(selection.activeCell) ? "A1" : selection.activeCell, null);
            }
        }

        internal Range Selection
        {
            get
            {
                CT_Selection selection = SavedSelection();
                if (selection == null || string.IsNullOrEmpty(selection.sqref))
                {
                    return ActiveCell;
                }
                // only the first of several selected areas is taken
                string[] cells = selection.sqref.Split(' ')[0].Split(':');
                return get_Range(cells[0], cells.Length > 1 ? cells[1] : null);
            }
        }

        /// <summary>The selection that the file keeps for the sheet's view (its active pane's is the last).</summary>
        private CT_Selection SavedSelection()
        {
            CT_SheetViews views = Sheet.GetCTWorksheet().sheetViews;
            if (views == null || views.sheetView == null || views.sheetView.Count == 0
                || views.sheetView[0].selection == null || views.sheetView[0].selection.Count == 0)
            {
                return null;
            }
            return views.sheetView[0].selection[views.sheetView[0].selection.Count - 1];
        }

        internal void Changed()
        {
            Workbook.Saved = false;
        }

        /// <summary>Width of a column counted from 1, in points.</summary>
        internal double ColumnWidth(int column)
        {
            return Sheet.GetColumnWidthInPixels(column - 1) * 0.75;
        }

        /// <summary>Height of a row counted from 1, in points.</summary>
        internal double RowHeight(int row)
        {
            var sheetRow = Sheet.GetRow(row - 1);
            return sheetRow == null ? Sheet.DefaultRowHeightInPoints : sheetRow.HeightInPoints;
        }

        internal double ColumnLeft(int column)
        {
            double left = 0;
            for (int c = 1; c < column; c++)
            {
                left += ColumnWidth(c);
            }
            return left;
        }

        internal double RowTop(int row)
        {
            double top = 0;
            for (int r = 1; r < row; r++)
            {
                top += RowHeight(r);
            }
            return top;
        }
    }

    public class PageSetup
    {
        private readonly Worksheet sheet;

        internal PageSetup(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>In the "$A$1:$H$40" form; null when the sheet has none.</summary>
        public string PrintArea
        {
            get { return sheet.PrintArea; }
        }
    }
}
