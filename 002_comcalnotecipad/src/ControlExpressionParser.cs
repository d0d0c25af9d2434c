/*
 * Turns a template string of the form ${field?key=value&key2=value2} into a ControlExpression. A
 * regex first separates the field name from the option text, then a character-by-character state
 * machine splits the options into key/value pairs and keeps a nested #{...} value whole. Any
 * exception while parsing, including null or too-short input, is replaced by one Exception whose
 * message quotes the expression.
 */
using System;
using System.Text.RegularExpressions;

namespace com.calnotec.ipad
{
    /// <summary>
    /// Control雛型クラスパーサー
    /// </summary>
    public class ControlExpressionParser
    {
        /// <summary>
        /// 雛型文字列をパーサーしてControlExpressionクラスに設定
        /// </summary>
        /// <param name="strExpression">雛型文字列</param>
        /// <returns>雛型クラス</returns>
        public static ControlExpression ParseExpression(string strExpression)
        {
            ControlExpression expressionInfo = new ControlExpression();
            try
            {
                strExpression = strExpression.Trim();
                // The braces are literal here because no quantifier follows them; lazy group 1
                // stops at the first '?' and greedy group 2 runs to the last '}', so "${f?a=1}"
                // gives "f" and "a=1".
                string expressionRegxPattern = @"[\$\#]{(.*?)\?(.*)}";
                string strFieldname = "";
                string strOption = "";
                // Without a '?' the first two characters and the last one are stripped, so
                // "${name}" gives "name", and ExpressionFlag stays false so only FieldName is set;
                // input shorter than three characters throws and is wrapped below. If the '?' is
                // there but the regex fails, FieldName stays "" and no options are read.
                if (strExpression.IndexOf("?") > 0)
                {
                    Match m = Regex.Match(strExpression, expressionRegxPattern);
                    if (m.Success)
                    {
                        strFieldname = m.Groups[1].Value;
                        if (m.Groups.Count > 1)
                        {
                            strOption = m.Groups[2].Value;
                        }

                        expressionInfo.ExpressionFlag = true;
                    }
                    else
                    {
                        expressionInfo.ExpressionFlag = false;
                    }
                }
                else
                {
                    strFieldname = strExpression.Substring(2, strExpression.Length - 3);
                }
                expressionInfo.FieldName = strFieldname; //項目名
                if (!expressionInfo.ExpressionFlag) //雛型が見つからない
                {
                    return expressionInfo;
                }

                if (strOption.Length > 0)
                {
                    #region オプションペア処理
                    // Characters go to the name until an '=' switches to the value; while inside a
                    // nested #{...}, '=' and '&' are kept as value text instead of acting as
                    // separators.
                    bool isKey = true;
                    string strName = "";
                    string strValue = "";
                    bool isSubExpression = false; //ネスト子雛型必要
                    for (int i = 0; i < strOption.Length; i++)
                    {
                        switch (strOption[i])
                        {
                            // Outside a nested part every '=' is dropped, so "a=b=c" yields key
                            // "a" with value "bc".
                            case '=':
                                if (!isSubExpression)
                                {
                                    isKey = false;
                                    continue;
                                }
                                strValue += strOption[i]; //ネスト子雛型必要中は「＝」記号を解析しない
                                continue;
                            case '#': //ネスト子雛型開始
                                // The '#' itself always goes into the value, whether or not a '{'
                                // follows.
                                if (i < strOption.Length - 1 && strOption[i + 1] == '{')
                                {
                                    isSubExpression = true;
                                }
                                strValue += strOption[i];
                                continue;
                            case '&':
                                if (!isSubExpression)
                                {
                                    //ネスト外を解析する時に「&」コードをオプションに区別する
                                    expressionInfo.Options.Add(strName.ToLower(), strValue); //オプションセット
                                    isKey = true;
                                    strName = "";
                                    strValue = "";
                                    isSubExpression = false;
                                    continue;
                                }
                                strValue += strOption[i];
                                continue;
                            // Only one nesting level is tracked: the first '}' ends the nested
                            // part, and a '}' outside one is dropped. For example,
                            // "list=#{s?x=1&y=2}&k=v" yields list="#{s?x=1&y=2}" and k="v".
                            case '}': //ネスト子雛型終了
                                if (!isSubExpression)
                                {
                                    continue;
                                }
                                isSubExpression = false;
                                strValue += strOption[i];
                                continue;
                        }

                        if (isKey)
                        {
                            strName += strOption[i];
                        }
                        else
                        {
                            strValue += strOption[i];
                        }
                    }
                    // The last pair has no trailing '&', so it is added here. Keys are lower-cased
                    // but values keep their case, and Add on a repeated key appends another value
                    // instead of replacing the first.
                    expressionInfo.Options.Add(strName.ToLower(), strValue); //オプションセット
                    #endregion
                }
            }
            catch
            {
                throw new Exception(String.Format(@"雛型式「{0}」が正しくありません。", strExpression));
            }
            return expressionInfo;
        }
    }
}
