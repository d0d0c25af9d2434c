/*
 * Parses CSV text in a single pass over the whole file. ReadCSVFile walks the characters with a
 * flag that tracks whether it is inside quotes, and collects the fields of the current line. It
 * hands each finished line that is not blank to AddLine, which widens the table to the longest
 * line seen so far and then adds the row. The header choice applies only to the first line that is
 * not blank.
 */
using System.Data;
using System.IO;
using System.Text;

namespace CalnoTec.Common
{
    /// <summary>
    /// CSVファイルの読み込み
    /// </summary>
    public class CSVReader
    {
        /// <summary>
        /// Reads a CSV file into a table: fields in double quotes may hold commas, line breaks and
        /// doubled quotes. With isFirstRowHeader the first line names the columns; otherwise the
        /// columns are Column1, Column2, ... and the first line is the first row.
        /// </summary>
        public static DataTable ReadCSVFile(string fileName, bool isFirstRowHeader)
        {
            DataTable table = new DataTable();
            string text = File.ReadAllText(fileName);
            StringBuilder field = new StringBuilder();
            System.Collections.Generic.List<string> fields = new System.Collections.Generic.List<string>();
            bool quoted = false;
            bool first = true;
            for (int i = 0; i <= text.Length; i++)
            {
                // At i == text.Length a newline is made up so that the last line is closed; for
                // example "a,b" with no trailing newline still gives the row a | b.
                char c = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    // Inside quotes a doubled quote gives one quote, and i++ skips its partner:
                    // "say ""hi""" becomes say "hi".
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        // After the closing quote, any further characters join the same field, so
                        // "ab"c reads as abc.
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else if (c == '\n')
                {
                    // TrimEnd drops the \r of a CRLF line ending.
                    fields.Add(field.ToString().TrimEnd('\r'));
                    field.Length = 0;
                    // A blank line yields a single empty field and is skipped, so it neither adds
                    // a row nor uses up the header; a line holding only "," gives two empty fields
                    // and is kept.
                    if (fields.Count > 1 || fields[0] != "")
                    {
                        AddLine(table, fields, first && isFirstRowHeader);
                        first = false;
                    }
                    fields.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            return table;
        }

        private static void AddLine(DataTable table, System.Collections.Generic.List<string> fields, bool isHeader)
        {
            while (table.Columns.Count < fields.Count)
            {
                // A line longer than the header adds ColumnN names: header "a,b" followed by the
                // row "1,2,3" gives the columns a, b and Column3. A repeated header name throws
                // DuplicateNameException.
                table.Columns.Add(isHeader ? fields[table.Columns.Count] : "Column" + (table.Columns.Count + 1));
            }
            if (!isHeader)
            {
                // The header line adds no row, and a shorter line leaves its trailing columns
                // unset.
                table.Rows.Add(fields.ToArray());
            }
        }
    }
}
