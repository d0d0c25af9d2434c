/*
 * Converts an Excel workbook into an XML layout file: ExcelDocumentReader reads the workbook into
 * a DocumentFramework, and LayoutXMLWriter writes that framework to the output path; any exception
 * is passed on to the caller.
 */
namespace com.calnotec.ipad
{
    using System;

    using CalnoTec.Common;

    /// <summary>
    /// 从文件解析成Xml文件
    /// </summary>
    public class ExcelDocmentParser
    {
        /// <summary>
        ///  从文件解析成XML文件，写入到指定文件夹里面。
        /// </summary>
        /// <param name="inputExcelFileName">输入：excel 文件名,全路径</param>
        /// <param name="outputXmlFileName">输出：xml 文件名,全路径</param>
        public static void ParseExcelDocument(string inputExcelFileName, string outputXmlFileName)
        {
            try
            {
                
                ExcelDocumentReader documentReader = new ExcelDocumentReader();
                // Reading here runs with IsWriteToExcel off, while ExcelDocumentWriter reads with
                // it on.
                documentReader.IsWriteToExcel = false;

               DocumentFramework documentFramework  = documentReader.ReadExcelDocument(inputExcelFileName);

                LayoutXMLWriter.CreateXMLFile(outputXmlFileName, documentFramework);
            }
            catch (Exception ex)
            {
                throw ex; 
            }
        }
    }
}
