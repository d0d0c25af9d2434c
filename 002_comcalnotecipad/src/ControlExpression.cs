/*
 * Holds one parsed template expression: the field name, whether an option part was found, and the
 * options as name/value pairs. ControlExpressionParser fills it, and the typed getters read an
 * option by name and convert it, returning 0, 0.0 or null when the option is missing or does not
 * convert.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace com.calnotec.ipad
{
    /// <summary>
    /// Control雛型クラス
    /// </summary>
    public class ControlExpression
    {
        /// <summary>
        /// 雛型フラグ
        /// </summary>
        public bool ExpressionFlag { get; set; }

        /// <summary>
        /// オプション設定
        /// </summary>
        public NameValueCollection Options = new NameValueCollection();

        /// <summary>
        /// oracle式フィールド名
        /// </summary>
        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// オプションで指定した実数値を得る
        /// </summary>
        /// <param name="optionName">オプション設定文字列</param>
        /// <returns></returns>
        public double GetDoubleOption(string optionName)
        {
            // The NameValueCollection indexer returns null for a missing key and matches keys
            // case-insensitively by default; the parser stores keys lower-cased. A key added twice
            // returns both values joined by a comma.
            object option = this.Options[optionName];
            if (option == null)
            {
                return 0.0;
            }
            try
            {
                return Convert.ToDouble(option);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// オプションで指定した文字列配列の値を得る
        /// </summary>
        /// <param name="optionName">オプション設定文字列</param>
        /// <returns></returns>
        public ArrayList GetArrayListOption(string optionName)
        {
            string option = this.Options[optionName];
            if (option == null || option.Length == 0)
            {
                return null;
            }
            ArrayList list = new ArrayList();
            // Splits on both the ASCII comma and the ideographic comma; items are not trimmed and
            // empty items are kept, so "a, b,,c" yields "a", " b", "" and "c".
            string[] ary = option.Split(new char[]{',', '、'});
            foreach (string item in ary)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// オプションで指定した整数値を得る
        /// </summary>
        /// <param name="optionName">オプション設定文字列</param>
        /// <returns></returns>
        public int GetIntOption(string optionName)
        {
            object option = this.Options[optionName];
            if (option == null)
            {
                return 0;
            }
            try
            {
                // Values such as "1.5", or values beyond the int range, throw here and come back
                // as 0.
                return Convert.ToInt32(option);
            }
            catch
            {
                return 0;
            }
        }
    }
}
