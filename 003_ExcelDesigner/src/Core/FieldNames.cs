/*
 * Collects string constants: some are field names, the nested Options class holds lowercase option
 * keys for start and end X and Y, and TEMPLATE_BASE_CELL names a cell in A1 notation. Nothing here
 * runs, so changing a value changes it at every place that uses the constant.
 */
namespace ExcelDesigner.Core
{
    /// <summary>
    /// フィールド名の定数
    /// </summary>
	public class FieldNames
	{
        public const string GroupHeader = "GroupHeader";
        public const string GroupFooter = "GroupFooter";
        public const string AutoBinding = "AutoBinding";
        public const string TemplateBase = "TemplateBase";
        public const string MergeUp = "MergeUp";
        public const string MergeLeft = "MergeLeft";
        public const string PageBreak = "PageBreak";
        public const string PageNumber = "PageNumber";
        public const string TEMPLATE_BASE_CELL = "A1";

        /// <summary>
        /// オプション名
        /// </summary>
        public static class Options
        {
            public const string StartX = "startx";
            public const string StartY = "starty";
            public const string EndX = "endx";
            public const string EndY = "endy";
        }
	}
}
