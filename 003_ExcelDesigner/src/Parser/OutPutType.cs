namespace ExcelDesigner.Parser
{
    /// <summary>
    /// 式の出力先: セルの値 (既定) か、セルの上のテキストボックス (シャープ)
    /// </summary>
    public enum OutPutType
    {
        CELL,
        SHARP
    }
}
