using System;
using System.Drawing;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 罫線用オブジェクト
    /// </summary>
    public class LineObject
    {
        /// <summary>
        /// 線の方向
        /// </summary>
        public enum LineTypes
        {
            Vertical = 0, //垂直線
            Horizontal = 1, //水平線
            CommonOblique, //普通の斜め線 \
            ReverseOblique, //反対向きの  /
        }

        /// <summary>
        /// 線の種類
        /// </summary>
        public enum LineWeight
        {
            hairline, //極細線
            thin, //細
            medium, //ふつー
            thick //太い
        }

        /// <summary>
        /// 線の形式
        /// </summary>
        public enum LineStyles
        {
            continuous, //実線
            dash, //破線
            dash_dot, //一点鎖線
            dash_dot_dot, //二点鎖線
            dot, //点線
            double_line, //二重線
            slant_dash_dot, //斜の一点鎖線
        }

        /// <summary>
        /// 開始X座標
        /// </summary>
        public double StartX { get; set; }

        /// <summary>
        /// 開始Y座標
        /// </summary>
        public double StartY { get; set; }

        /// <summary>
        /// 終了X座標
        /// </summary>
        public double EndX { get; set; }

        /// <summary>
        /// 終了Y座標
        /// </summary>
        public double EndY { get; set; }

        /// <summary>
        /// 罫線形式
        /// </summary>
        public LineStyles LineStyle { get; set; }

        /// <summary>
        /// 線の向き
        /// </summary>
        public LineTypes LineType { get; set; }

        /// <summary>
        /// 罫線の太さ
        /// </summary>
        public LineWeight Weight { get; set; }

        /// <summary>
        /// 罫線の色
        /// </summary>
        public Color Color { get; set; }

        #region IComparable<LineInfo> メンバ

        /// <summary>
        /// The hash is by coordinates, as Equals is, so hash-based collections treat equal lines
        /// as duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return StartX.GetHashCode() ^ StartY.GetHashCode() ^ EndX.GetHashCode() ^ EndY.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            LineObject secondLine = obj as LineObject;
            if (secondLine == null)
            {
                return false;
            }
            // Only the endpoints are compared; reversed endpoints (a line running from end to
            // start) do not count as equal.
            if (
                secondLine.StartX == this.StartX &&
                secondLine.StartY == this.StartY &&
                secondLine.EndX == this.EndX &&
                secondLine.EndY == this.EndY
                )
            {
                return true;
            }
            return false;
        }
        #endregion


        #region 改善できるかどうか
        /// <summary>
        /// 改善できるかどうか
        /// </summary>
        /// <param name="targetLineObject"></param>
        /// <returns></returns>
        public bool IsImprovable(LineObject targetLineObject)
        {
            //前の線の終点と後の線の始点が同じ
            //太さと色が同じなら一本にまとめられる
            if (this.EndX == targetLineObject.StartX && this.EndY == targetLineObject.StartY &&
                this.Weight == targetLineObject.Weight &&
                this.Color.R == targetLineObject.Color.R &&
                this.Color.B == targetLineObject.Color.B &&
                this.Color.G == targetLineObject.Color.G
                )
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
