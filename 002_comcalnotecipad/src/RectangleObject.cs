using System.Drawing;


namespace com.calnotec.ipad
{
    /// <summary>
    /// 背景色クラス(とても四角い輪郭)
    /// </summary>
    public class RectangleObject
    {
        /// <summary>
        /// 開始X座標
        /// </summary>
        public double StartX { get; set; }

        /// <summary>
        /// 開始Y座標
        /// </summary>
        public double StartY { get; set; }

        /// <summary>
        /// 幅
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 高さ
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color Color { get; set; }
    }
}
