/*
 * Carries values between forms: the template file name, the save dialog used for output and the
 * template type. It only stores what callers set. The file name and the dialog start as null, and
 * the type starts at its default value.
 */
using System.Windows.Forms;

namespace ExcelDesigner.From.Control
{
    /// <summary>
    /// フォーム間の情報を受け渡すためのクラス
    /// </summary>
    public class ControlContext
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        private string templateFilename = null;

        /// <summary>
        /// 出力ファイルの管理
        /// </summary>
        private SaveFileDialog saveFileDialog = null;
        
        /// <summary>
        /// 出力したテンプレートの種類
        /// </summary>
        private ExcelDesigner.Parser.TemplateType templateType;
        public ExcelDesigner.Parser.TemplateType TemplateType
        {
            get { return templateType; }
            set { templateType = value; }
        }

        /// <summary>
        /// 出力ファイルの管理
        /// </summary>
        public SaveFileDialog SaveFileDialog
        {
            // Holds a reference to the dialog, so every form that reads it works with the same
            // dialog instance.
            get { return saveFileDialog; }
            set { saveFileDialog = value; }
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string TemplateFilename
        {
            get { return templateFilename; }
            set { templateFilename = value; }
        }
    }
}
