using System;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 雛型セルの形式
    /// </summary>
    public enum CellTypes
    {
        Shape, //図形
        Range  //連続したセグメント
    }

    /// <summary>
    /// Cell location a control was taken from, either a shape or a cell range.
    /// </summary>
    public class CellInfo
    {
        /// <summary>
        /// セル形式（図形領域 連続領域）
        /// </summary>
        public CellTypes CellType { get; set; }

        /// <summary>
        /// セル形式item名
        /// </summary>
        public string ShapeName { get; set; }

        /// <summary>
        /// セル行序数
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// セル列序数
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// セルID
        /// </summary>
        public int ShapeID { get; set; }

        /// <summary>
        /// Excelのアドレス
        /// </summary>
        public string Address { get; set; }
    }
}
