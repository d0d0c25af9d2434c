// Stand-in for the enumerations of the Office interop assemblies (Excel, Office core), with
// Excel's own numbers: only the members that the project names or that the stand-in returns.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign
    {
        xlHAlignCenter = -4108, xlHAlignCenterAcrossSelection = 7, xlHAlignDistributed = -4117,
        xlHAlignFill = 5, xlHAlignGeneral = 1, xlHAlignJustify = -4130, xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    public enum XlVAlign
    {
        xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130, xlVAlignTop = -4160
    }

    public enum XlOrientation
    {
        xlDownward = -4170, xlHorizontal = -4128, xlUpward = -4171, xlVertical = -4166
    }

    public enum XlLineStyle
    {
        xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118,
        xlDouble = -4119, xlSlantDashDot = 13, xlLineStyleNone = -4142
    }

    public enum XlBorderWeight
    {
        xlHairline = 1, xlMedium = -4138, xlThick = 4, xlThin = 2
    }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9,
        xlEdgeRight = 10
    }

    public enum XlUnderlineStyle
    {
        xlUnderlineStyleDouble = -4119, xlUnderlineStyleDoubleAccounting = 5,
        xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleSingleAccounting = 4
    }

    public enum XlWindowState
    {
        xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1, xlR1C1 = -4150
    }

    public enum XlPictureAppearance
    {
        xlPrinter = 2, xlScreen = 1
    }

    public enum XlCopyPictureFormat
    {
        xlBitmap = 2, xlPicture = -4147
    }
}

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoCTrue = 1, msoFalse = 0, msoTriStateMixed = -2, msoTriStateToggle = -3, msoTrue = -1
    }

    public enum MsoLineStyle
    {
        msoLineStyleMixed = -2, msoLineSingle = 1, msoLineThinThin = 2, msoLineThinThick = 3,
        msoLineThickThin = 4, msoLineThickBetweenThin = 5
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2,
        msoTextOrientationDownward = 3, msoTextOrientationVertical = 5
    }
}
