using System.Drawing;

namespace com.calnotec.ipad
{
    /// <summary>
    /// ドキュメントの余白
    /// </summary>
    public class Margin
    {
        /// <summary>
        /// ページの左の余白設定する
        /// </summary>
        public float Left { get; set; }

        /// <summary>
        /// ページの上の余白設置する
        /// </summary>
        public float Top { get; set; }

        /// <summary>
        ///　ページの右の余白設定する
        /// </summary>
        public float Right { get; set; }

        /// <summary>
        /// ページの下の余白設定する
        /// </summary>
        public float Bottom { get; set; }
    }

    /// <summary>
    /// 文書印刷設定
    /// </summary>
    public class PrintPage
    {
        /// <summary>
        /// 文書余白の大きさ（cm）
        /// </summary>
        public Margin CurrentMargin { get; set; }

        /// <summary>
        /// 文書の大きさ（cm）
        /// </summary>
        public SizeF ContentSize { get; set; }

        /// <summary>
        /// ページ設定初期化
        /// </summary>
        /// <param name="LeftMargin">余白の左</param>
        /// <param name="RightMargin">余白の右</param>
        /// <param name="TopMargin">余白の上</param>
        /// <param name="BottomMargin">余白の下</param>
        /// <param name="ContentWidth">余白の幅</param>
        /// <param name="ContentHeght">余白の高さ</param>
        public PrintPage(float LeftMargin, float RightMargin, float TopMargin, float BottomMargin, float ContentWidth, float ContentHeght)
        {
            // Units are centimetres per the property docs. The parameter order is left, right,
            // top, bottom, which differs from the Margin initialiser order.
            this.CurrentMargin = new Margin() { Bottom = BottomMargin, Left = LeftMargin, Right = RightMargin, Top = TopMargin };
            SizeF contentSize = new SizeF();
            contentSize.Width = ContentWidth;
            contentSize.Height = ContentHeght;
            this.ContentSize = contentSize;
        }
    }
}
