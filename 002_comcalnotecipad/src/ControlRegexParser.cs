/*
 * Finds ${...} template expressions in cell or document text so that callers can keep only those
 * expressions or strip them out. It also splits text into plain runs and #{...} sub-expressions,
 * keeping their original order. The ${...} pattern is greedy, so it matches from the first "${" to
 * the last "}" on a line.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace com.calnotec.ipad
{
    public class ControlRegexParser
    {
        private const string regexStr = @"(\$\{.*\})"; //雛型の表現式
        private const string regexMatchStr = @"(\$\{.*\})"; //雛型の表現式 ${}
        private const string regexSubControlMatchStr = @"(#\{[^\{\$]*?\})";//子雛型の表現式

        /// <summary>
        /// 式があるかどうか
        /// </summary>
        /// <param name="value">判断する文字列</param>
        /// <returns></returns>
        public static bool HasExpression(string value)
        {
            // These cheap checks look at first occurrences before the regex runs: '{' must be at
            // index 1 or later and the first '}' at index 3 or later, so "${a}" is the shortest
            // text that passes.
            if (value == null) return false;
            if (value.Length <= 3) return false;
            if (value.IndexOf('$') < 0) return false;
            if (value.IndexOf('{') < 1) return false;
            if (value.IndexOf('}') < 3) return false;

            return Regex.IsMatch(value, regexMatchStr);
        }

        /// <summary>
        /// すべての式分割する
        /// </summary>
        /// <param name="value">解析必要な文字列</param>
        /// <returns></returns>
        public static object[] ParseExpressions(string value)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            Regex expressionRegex = new Regex(regexMatchStr);
            // The greedy match makes "${a} and ${b}" a single match, "${a} and ${b}"; '.' does not
            // cross line breaks, so multi-line text yields at most one match per line.
            MatchCollection expressionMatches = expressionRegex.Matches(value);

            foreach (Match match in expressionMatches)
            {
                list.Add(match.Groups[0].Value);
            }

            return list.ToArray();
        }

        /// <summary>
        /// 式文字列以外のコンテンツをクリア
        /// </summary>
        /// <param name="content">指定した文字列</param>
        /// <returns></returns>
        public static string ClearContentExceptExpression(string content)
        {
            // Only the matched expression text survives and everything around it is dropped; text
            // without an expression gives an empty string, not the input.
            if (HasExpression(content))
            {
                StringBuilder result = new StringBuilder();
                object[] expressions = ParseExpressions(content);
                foreach (string expression in expressions)
                {
                    result.Append(expression);
                }
                return result.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 置換ドキュメントの雛型文字
        /// </summary>
        /// <param name="content">指定文書コンテンツ</param>
        /// <returns>置換後文字枠</returns>
        public static string ClearExpression(string content)
        {
            if (HasExpression(content))
            {
                StringBuilder result = new StringBuilder(content);

                object[] expressions = ParseExpressions(content);
                foreach (string expression in expressions)
                {
                    // StringBuilder.Replace removes every occurrence of the matched text, not just
                    // the first.
                    result.Replace(expression, string.Empty);
                }
                return result.ToString();
            }
            else
            {
                return content;
            }
        }



        #region 子雛型雛型クラス
        /// <summary>
        /// 子雛型式をすべて解析する
        /// </summary>
        /// <param name="value">解析する文字列</param>
        /// <returns></returns>
        public static List<string> ParseSubControlExpressions(string value)
        {
            List<string> list = new List<string>();
            // A sub-expression is "#{" followed by the shortest run without '{' or '$' up to the
            // first '}', so in "#{a#{b}}" only "#{b}" matches.
            Regex expressionRegex = new Regex(regexSubControlMatchStr);
            MatchCollection expressionMatches = expressionRegex.Matches(value);
            //解析行の文字
            if (expressionMatches != null && expressionMatches.Count > 0)
            {
                // The result alternates plain text and sub-expressions in original order:
                // "A#{x}B#{y}" gives "A", "#{x}", "B", "#{y}". Leading, in-between and trailing
                // text is added only when it is not empty, so adjacent matches produce no empty
                // entries.
                if (expressionMatches[0].Index > 0)
                {
                    list.Add(value.Substring(0, expressionMatches[0].Index));
                }
                for (int i = 0; i < expressionMatches.Count; i++)
                {
                    list.Add(expressionMatches[i].Value);
                    if (i < expressionMatches.Count - 1 && expressionMatches[i + 1].Index > expressionMatches[i].Index + expressionMatches[i].Value.Length) //次の子雛型との間の文字列を追加する
                    {
                        int index1 = expressionMatches[i + 1].Index;
                        int index2 = expressionMatches[i].Index + expressionMatches[i].Value.Length;
                        list.Add(value.Substring(index2, index1 - index2));
                    }
                }
                if (expressionMatches[expressionMatches.Count - 1].Index + expressionMatches[expressionMatches.Count - 1].Value.Length < value.Length)
                {
                    list.Add(value.Substring(expressionMatches[expressionMatches.Count - 1].Index + expressionMatches[expressionMatches.Count - 1].Value.Length));
                }
            }
            else
            {
                // With no sub-expression the whole value becomes the single entry, so an empty
                // input yields a list holding "".
                list.Add(value);
            }
            return list;
        }
        #endregion
    }
}
