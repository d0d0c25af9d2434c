namespace ExcelDesigner.Parser
{
    /// <summary>
    /// 雛型の種類
    /// </summary>
    public enum TemplateType
    {
        EXCEL
    }
}
