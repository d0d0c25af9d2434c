/*
 * Defines an exception type, which other files here alias as ApplicationException. It has
 * constructors for no message, for a message, and for a message that wraps an inner exception.
 */
namespace ExcelDesigner.Core
{
    using System;

    /// <summary>
    /// ReporterException の概要の説明です。
    /// </summary>
	public class ReporterException : Exception
	{
		public ReporterException(String message) : base(message)
		{
		}

        public ReporterException()
        {
        }

        public ReporterException(String message,Exception innerEx) : base(message, innerEx)
        {
        }
	}
}
