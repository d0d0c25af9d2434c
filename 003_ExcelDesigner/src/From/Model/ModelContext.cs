/*
 * Carries state shared across model executions: the template and output types, and the next result
 * and group IDs that BaseModel hands out and increments for auto options. Because the counters
 * live here, reusing one context keeps numbering continuous. A new context starts both counters at
 * zero unless they are set.
 */
using System.Collections;
using ExcelDesigner.Parser;
namespace ExcelDesigner.From.Model
{
    public class ModelContext
    {
        #region "フィールド"
        /// <summary>
        /// IDを保持しているリスト
        /// </summary>
       private Hashtable  bufferedList;

       private TemplateType templateType;

       private int resultID;

       private int groupID;

       private OutPutType outPutType;
        #endregion

        #region "プロパティ"

        public TemplateType TemplateType
        {
            get 
            {
                return templateType;
            }

            set 
            {
                templateType = value;
            }
        }

       /// <summary>
       /// Null until a caller assigns a table; nothing here creates one.
       /// </summary>
       public Hashtable BufferedList
        {
            get { return bufferedList; }
            set { bufferedList = value; }
        }

        /// <summary>
        /// Next result ID to hand out; BaseModel reads it and then increments it.
        /// </summary>
        public int ResultID
        {
            get
            {
                return resultID;
            }

            set
            {
                resultID = value;
            }
        }

        public int GroupID
        {
            get
            {
                return groupID;
            }

            set
            {
                groupID = value;
            }
        }

        /// <summary>
        /// Chooses the branch in BaseModel's Excel overload: SHARP gives text boxes, any other
        /// value writes cells.
        /// </summary>
        public OutPutType OutPutType
        {
            get 
            {
                return outPutType;
            }

            set 
            {
                outPutType = value;
            }
        }

        #endregion
    }
}
