using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace com.calnotec.ipad
{
    /// <summary>
    /// Control雛型デザイン情報を取得クラス
    /// </summary>
    public class ControlObject
    {
        /// <summary>
        /// 種類
        /// </summary>
        public string ControlType { get; set; }

        /// <summary>
        /// 雛型オプション情報
        /// </summary>
        public NameValueCollection Options { get; set; }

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
        /// 雛型属性テキスト
        /// </summary>
        public StringObject StringObj { get; set; }

        /// <summary>
        /// 雛型セルの情報
        /// </summary>
        public CellInfo owner { get; set; }

        /// <summary>
        /// テキスト
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 必須項目
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// 項番
        /// </summary>
        public int ResultID { get; set; }

        /// <summary>
        /// 雛型サブコンポーネント
        /// </summary>
        public List<SubControlObject> SubControlList { get; set; }

        /// <summary>
        /// Options starts empty so that lookups through Common.GetControlPropertyValue never see
        /// null. SubControlList and StringObj stay null until set.
        /// </summary>
        public ControlObject()
        {
            this.Options = new NameValueCollection();
        }

    }

    /// <summary>
    /// 雛型の属性クラス
    /// アプリ項目を統一するため、xml文書中の属性を「subcontrol」と「stringinfo」にし、肉太の属性は修正しないで
    /// </summary>
    public class SubControlObject
    {
        /// <summary>
        /// 種類
        /// </summary>
        public string ControlType { get; set; }

        /// <summary>
        /// 雛型オプション情報
        /// </summary>
        public NameValueCollection Options { get; set; }
        
        /// <summary>
        /// 項番
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// テキスト
        /// </summary>
        public string Text { get; set; }
        
        /// <summary>
        /// 必須項目
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// 項番
        /// </summary>
        public int ResultID { get; set; }

    }
}
