/*
 * Base class for commands run against a Word or an Excel application. Both Execute overloads do
 * nothing here, so a subclass overrides the overload for the host it supports and the other stays
 * a no-op.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using ExcelDesigner.From.Common;
using ApplicationException = ExcelDesigner.Core.ReporterException;

namespace ExcelDesigner.From.Control
{
	public class BaseControl
	{

        public virtual void Execute(Microsoft.Office.Interop.Word.ApplicationClass wordApp
                                        , Document wordDoc,
                                        ControlContext context)
		{            
		}

        public virtual void Execute(Microsoft.Office.Interop.Excel.Application excelApp
            ,Workbook ExcelDoc,
            ControlContext context)
        {
        }
	}
}
