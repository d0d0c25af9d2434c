/*
 * Converts Excel-side values into what the layout code needs: OLE colour integers into Color,
 * control type names into ControlType, control option lookups into strings, and floats rounded to
 * three decimals. Each helper is static and keeps no state. GetControlPropertyValue is the lookup
 * that DocumentFramework.AddControlObject uses to read a control's text, result id and required
 * flag from its options.
 */
using System;
using System.Linq;
using System.Drawing;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 雛型の形式
    /// </summary>
    public enum ControlType
    {
        TextBox,
        Label,
        CheckBox,
        CircleCheckBox,
        MultiControl,
        SignBox,
        TextView,
        Stamp,
        Image,
        MemoButton
    }

    /// <summary>
    /// 一般的な機能
    /// </summary>
    public class Common
    {
        /// <summary>
        /// VBAソフトなRGB色を.Netにソフトなコードに変換する
        /// </summary>
        /// <param name="oleColor">VBAの色コード</param>
        /// <returns>.Net Frameworkの色コード</returns>
        public static Color ConvertVBAColorToNetColor(int oleColor)
        {
            // ColorTranslator.FromOle reads the integer with red in the low byte, so 0x0000FF
            // gives red and 0xFF0000 gives blue.
            Color color = ColorTranslator.FromOle(oleColor);
            return color;
        }

        /// <summary>
        /// 制御ソフトな名称を枚挙タイプに変換する
        /// </summary>
        /// <param name="controlType"></param>
        /// <returns></returns>
        public static ControlType ConvertStringToControlType(string controlType)
        {
            // Lower-casing makes the match case-insensitive, so "CheckBox" and "CHECKBOX" both map
            // to ControlType.CheckBox.
            controlType = controlType.ToLower();
            // Unknown names fall back to TextBox. A null argument throws on ToLower.
            ControlType result = ControlType.TextBox;
            switch (controlType)
            {
                case @"checkbox":
                    return ControlType.CheckBox;
                case @"circlecheckbox":
                    return ControlType.CircleCheckBox;
                case @"textbox":
                    return ControlType.TextBox;
                case @"label":
                    return ControlType.Label;
                case @"multicontrol":
                    return ControlType.MultiControl;
                case @"signbox":
                    return ControlType.SignBox;
                case @"textview":
                    return ControlType.TextView;
                case @"stamp":
                    return ControlType.Stamp;
                case @"memobutton":
                    return ControlType.MemoButton;
                case @"image":
                    return ControlType.Image;
            }
            return result;
        }

        /// <summary>
        /// xml実験プログラムの中にはcontrolのソフトな属性値を取得
        /// </summary>
        /// <param name="control">雛型対象</param>
        /// <param name="strKey">属性名</param>
        /// <returns>属性値</returns>
        public static string GetControlPropertyValue(ControlObject control, string strKey)
        {
            // A control with no options gives "", the same as a missing key, so callers compare
            // with "" and never get null.
            if (control.Options == null || control.Options.Count == 0)
            {
                return "";
            }
            // AllKeys.Contains is a LINQ ordinal comparison, so the key must match its stored form
            // exactly, case included; if a key was added more than once, the indexer returns its
            // values joined by commas.
            if (control.Options.AllKeys.Contains(strKey))
            {
                return control.Options[strKey];
            }
            return "";
        }

        /// <summary>
        /// Wndows版本のフォントとMac版本のフォントの対照
        /// </summary>
        /// <param name="MSFontName">Windows系フォント名前</param>
        /// <returns>Mac用のフォント名前</returns>
        public static string GetMacFontName(string MSFontName)
        {
            string macFont = "";
            switch (MSFontName)
            {
                case "":
                    macFont = "";
                    break;
                default:
                    break;
            }
            return macFont;
        }

        /// <summary>
        /// 5桁ない（第４位アライメント正規化）
        /// </summary>
        /// <param name="inputNumber"></param>
        /// <returns></returns>
        public static float RoundFloat(float inputNumber)
        {
            // The float is widened to double and rounded to three decimals with the default
            // midpoint-to-even rule, so 12.34567f becomes 12.346.
            return (float)Math.Round(inputNumber, 3);
        }

    }
}
