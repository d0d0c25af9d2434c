/*
 * Collects the pieces of one laid-out page (background rectangles, ruled lines, text blocks and
 * controls) that LayoutXMLWriter later serialises. AddControlObject fills each control's Text,
 * ResultID and IsRequired from its options as it is added. ImprovementAllInfo joins touching lines
 * of the same direction, weight and colour, and then drops lines with duplicate coordinates. Two
 * comparers sort the lines by position and the controls by ResultID. The constructor creates the
 * four lists; Page and CurrentPoint are not set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace com.calnotec.ipad
{
    /// <summary>
    /// 大型文書フレーム
    /// </summary>
    public class DocumentFramework
    {
        /// <summary>
        /// テキスト情報リスト
        /// </summary>
        public List<StringObject> StringObjectList { get; set; }

        /// <summary>
        /// ドキュメント領域の罫線
        /// </summary>
        public List<LineObject> LineObjectList { get; set; }

        /// <summary>
        /// ドキュメント領域の雛型
        /// </summary>
        public List<ControlObject> ControlObjectList { get; set; }

        /// <summary>
        /// ドキュメント領域の背景色
        /// </summary>
        public List<RectangleObject> RectangleObjectList { get; set; }

        /// <summary>
        /// ページ設定
        /// </summary>
        public PrintPage Page { get; set; }

        /// <summary>
        /// 最後のオブジェクトアドレス
        /// </summary>
        public PointF CurrentPoint { get; set; }


        /// <summary>
        /// 大型文書フレームを初期化する
        /// </summary>
        public DocumentFramework()
        {
            //背景色リスト生成
            this.RectangleObjectList = new List<RectangleObject>();
            //テキスト情報リスト生成
            this.StringObjectList = new List<StringObject>();
            //罫線リスト生成
            this.LineObjectList = new List<LineObject>();
            //ドキュメント領域の雛型リスト生成
            this.ControlObjectList = new List<ControlObject>();
        }

        /// <summary>
        /// 背景色情報を追加する
        /// </summary>
        /// <param name="recObj">背景色情報オブジェクト</param>
        public void AddRectangleObject(RectangleObject recObj)
        {
            //画面背景色情報リストに追加
            this.RectangleObjectList.Add(recObj);
        }

        /// <summary>
        /// テキスト情報を追加する
        /// </summary>
        /// <param name="stringObj">テキスト情報オブジェクト</param>
        public void AddStringObject(StringObject stringObj)
        {
            this.StringObjectList.Add(stringObj);
        }

        /// <summary>
        /// 罫線を追加する
        /// </summary>
        /// <param name="stringObj">罫線オブジェクト</param>
        public void AddLineObject(LineObject stringObj)
        {
            this.LineObjectList.Add(stringObj);
        }

        /// <summary>
        /// 雛型を追加する
        /// </summary>
        /// <param name="control">雛型情報</param>
        public void AddControlObject(ControlObject control)
        {
            //テキストを設定する
            control.Text = Common.GetControlPropertyValue(control, @"text");
            // GetControlPropertyValue compares keys case-sensitively, so these options must be
            // stored under lower-case names, as ControlExpressionParser stores them.
            string strResultID = Common.GetControlPropertyValue(control, @"resultid");
            int tempInt;
            // ResultID changes only for integer text; "" or "3a" leave the previous value, which
            // is 0 for a new control.
            if (strResultID != "" && int.TryParse(strResultID, out tempInt))
            {
                control.ResultID = int.Parse(strResultID);
            }
            // Only the exact text "true" counts; "True" or "1" give false, because option values
            // keep their case.
            control.IsRequired = Common.GetControlPropertyValue(control, @"isrequired") == @"true" ? true : false;

            //ドキュメント領域の雛型リストに追加
            this.ControlObjectList.Add(control);
        }

        /// <summary>
        /// 背景色データ統一
        /// </summary>
        public void ImprovementAllInfo()
        {
            //連続する同じ向き・同じ太さ・同じ色の罫線を一本にまとめ、
            //その後、座標が重複している罫線を削除する。

            List<LineObject> deleteLineList = new List<LineObject>();
            // Merging mutates sendLineObj in place, so a line extended here can merge again with a
            // later neighbour in the same pass. For example, 0-10 absorbs 10-20 and becomes 0-20,
            // then absorbs 20-30 if that line comes later in the list. A line already absorbed is
            // deleted, so it absorbs nothing: what it took would be lost with it.
            foreach (LineObject sendLineObj in this.LineObjectList)
            {
                // Contains compares through LineObject.Equals, that is by coordinates, so an outer
                // line with the same coordinates as an absorbed line is skipped as well.
                if (deleteLineList.Contains(sendLineObj))
                {
                    continue;
                }
                #region 改善横ラインの長さ
                foreach (LineObject secondLineObj in this.LineObjectList)
                {
                    //同じアドレスの異なるラインでなく

                    if (sendLineObj != secondLineObj && sendLineObj.LineType == secondLineObj.LineType)
                    {
                        switch (sendLineObj.LineType)
                        {
                            case LineObject.LineTypes.CommonOblique: //斜め線
                                continue;
                            case LineObject.LineTypes.ReverseOblique: //斜め線
                                continue;
                            case LineObject.LineTypes.Horizontal: //横線

                                //改善できるなら
                                if (sendLineObj.IsImprovable(secondLineObj))
                                {
                                    sendLineObj.EndX = secondLineObj.EndX;
                                    sendLineObj.EndY = secondLineObj.EndY;
                                    deleteLineList.Add(secondLineObj);
                                }
                                continue;
                            case LineObject.LineTypes.Vertical: //縦線

                                //改善できるなら
                                if (sendLineObj.IsImprovable(secondLineObj))
                                {
                                    sendLineObj.EndX = secondLineObj.EndX;
                                    sendLineObj.EndY = secondLineObj.EndY;
                                    deleteLineList.Add(secondLineObj);
                                }
                                continue;
                        }
                    }
                }
                #endregion
            }
            #region 削除したラインオブジェクト
            // Deletions wait until the loops end, because removing from a List inside its foreach
            // throws InvalidOperationException. Remove also uses Equals, so it drops the first
            // line with the same coordinates, which may be a different instance.
            foreach (LineObject each in deleteLineList)
            {
                this.LineObjectList.Remove(each);
            }
            #endregion

            deleteLineList.Clear();
            #region 重複しているの罫線を削除する
            foreach (LineObject sendLineObj in this.LineObjectList)
            {
                foreach (LineObject secondLineObj in this.LineObjectList)
                {
                    //同じアドレスの異なるラインでなく
                    if (sendLineObj != secondLineObj && sendLineObj.Equals(secondLineObj) && !deleteLineList.Contains(secondLineObj))
                    {
                        deleteLineList.Add(secondLineObj);
                        break;
                    }
                }
            }
            foreach (LineObject deleteLine in deleteLineList)
            {
                this.LineObjectList.Remove(deleteLine);
            }
            #endregion
        }

        //線の情報を左から右にソートする
        public void SortLineFromLeftToRight()
        {
            // List.Sort is not stable, so lines that compare equal may change their relative
            // order.
            this.LineObjectList.Sort(CompareLineFromLeftToRight);
        }

        #region IComparer<LineInfo> メンバ  //並び替え
        /// <summary>
        /// 比較する方法
        /// </summary>
        /// <remarks>
        /// 現在の情報が原点から左から右に配列し目標により近い
        /// </remarks>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public int CompareLineFromLeftToRight(LineObject first, LineObject second)
        {
            #region 横向線、無比前への優位
            // A line counts as horizontal by its coordinates (StartY equals EndY), not by
            // LineType; horizontal lines go top to bottom by StartY, and ties are ordered by EndX,
            // so y=2 sorts before y=5.
            if (first.StartY == first.EndY && second.StartY == second.EndY)  //横向線情報
            {
                int result = first.StartY.CompareTo(second.StartY);
                if (result == 0)
                {
                    return first.EndX.CompareTo(second.EndX);
                }
                return result;
            }
            #endregion

            #region 一つは横向し一つは縦向きがあったら、横向線情報の優位
            else if (first.StartY == first.EndY && second.StartY != second.EndY)
            {
                // Every horizontal line sorts ahead of every vertical or oblique one.
                return -1;
            }
            else if (first.StartY != first.EndY && second.StartY == second.EndY)
            {
                return 1;
            }
            #endregion

            #region 縦線情報 斜め線
            else if (first.StartY != first.EndY && second.StartY != second.EndY)
            {
                // Vertical and oblique lines go left to right by StartX, and ties are ordered by
                // EndY.
                int result = first.StartX.CompareTo(second.StartX);
                if (result == 0)
                {
                    return first.EndY.CompareTo(second.EndY);
                }
                return result;
            }
            #endregion

            return 0;
        }
        #endregion

        //雛型のリストを雛型情報で番号にソートする
        public void ControlObjectConvertByResultID()
        {
            // Sorts ascending by ResultID with an unstable sort; controls that never got a result
            // id share 0, sort ahead of positive ids, and keep no defined order among themselves.
            this.ControlObjectList.Sort(CompareControlByResultID);
        }

        #region IComparer<ControlObject> メンバー　//並び替え
        /// <summary>
        /// 現在の文書フレーム訂正位置を比較する
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public int CompareControlByResultID(ControlObject first, ControlObject second)
        {
            return first.ResultID.CompareTo(second.ResultID);
        }
        #endregion

        /// <summary>
        /// 雛型リストの最大の項番号を取得する
        /// </summary>
        /// <returns>最大の項番号</returns>
        public int GetMaxResultID()
        {
            // Starting at 0 means an empty list, or one whose ids are all 0 or below, returns 0.
            int maxID = 0;
            foreach (ControlObject control in this.ControlObjectList)
            {
                if (control.ResultID > maxID)
                {
                    maxID = control.ResultID;
                }
            }
            return maxID;
        }
    }
}
