using System.Drawing;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 文字情報クラス
    /// </summary>
    public class StringObject
    {
        #region 列挙型

        /// <summary>
        /// 方向
        /// </summary>
        public enum Orientations
        {
            /// <summary>
            /// 縦向き
            /// </summary>
            vertical,
            /// <summary>
            /// 横向き
            /// </summary>
            horizontal,
            /// <summary>
            /// 斜め下向き
            /// </summary>
            downward, 
            /// <summary>
            /// 斜め上向き
            /// </summary>
            upward
        }

        /// <summary>
        /// 垂直位置
        /// </summary>
        public enum VAligns
        {
            /// <summary>
            /// 上
            /// </summary>
            top ,
            /// <summary>
            /// 中央
            /// </summary>
            center , 
            /// <summary>
            /// 下
            /// </summary>
            bottom ,
            /// <summary>
            /// 行の間隔が広げて
            /// </summary>
            justify ,
            /// <summary>
            /// 均等割り付け
            /// </summary>
            distributed
        }

        /// <summary>
        /// 水平位置
        /// </summary>
        public enum HAligns
        {
            /// <summary>
            /// 左
            /// </summary>
            left , 
            /// <summary>
            /// 中央
            /// </summary>
            center , 
            /// <summary>
            /// 右
            /// </summary>
            right , 
            /// <summary>
            /// 行の間隔が広げて
            /// </summary>
            justify , 
            /// <summary>
            /// 改行・文字間隔均等
            /// </summary>
            distributed
        }
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public StringObject()
        {
            // The defaults are horizontal text, vertically centred and left-aligned, for text
            // whose source gives no alignment.
            this.Orientation = Orientations.horizontal;
            this.VAlign = VAligns.center;
            this.HAlign = HAligns.left;
        }

        #region 各属性定義

        /// <summary>
        /// 上位置
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// 左位置
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// 幅
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 高さ
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// テキスト
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// テキスト色
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// テキスト背景色
        /// </summary>
        public Color BackgroudColor { get; set; }

        /// <summary>
        /// フォント名
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// フォントの方向
        /// </summary>
        public Orientations Orientation { get; set; }

        /// <summary>
        /// 垂直位置
        /// </summary>
        public VAligns VAlign { get; set; }

        /// <summary>
        /// 水平位置
        /// </summary>
        public HAligns HAlign { get; set; }

        //フォントサイズ
        public float FontSize { get; set; }

        /// <summary>
        /// イタリック
        /// </summary>
        public bool Italic { get; set; }

        /// <summary>
        /// 太字
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// 下線
        /// </summary>
        public bool Underline { get; set; }

        //テキスト色：緑
        public string colorGreen { get; set; }

        #endregion

    }
}
