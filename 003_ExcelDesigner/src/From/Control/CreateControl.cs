/*
 * Excel command that opens CreateControlForm as a modal dialog and disposes it once it closes. Any
 * exception raised while showing the form is reported in an error box and does not reach the
 * caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using DataTable = System.Data.DataTable;
using ApplicationException = ExcelDesigner.Core.ReporterException;
using ExcelDesigner.From.Common;
namespace ExcelDesigner.From.Control
{
    class CreateControl:BaseControl
    {
        public override void Execute(Microsoft.Office.Interop.Excel.Application wordApp, Microsoft.Office.Interop.Excel.Workbook ExcelDoc, ControlContext context)
        {
            base.Execute(wordApp, ExcelDoc, context);
            try
            {
                using (CreateControlForm frmDisplay = new CreateControlForm())
                {
                    // Blocks until the dialog closes; the dialog result is not read.
                    frmDisplay.ShowDialog();
                }
            }
            catch (Exception eX)
            {
                CMessageBox.ShowErrorMessage(eX.Message);
            }
        }

    }
}
