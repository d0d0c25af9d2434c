/*
 * Unit tests for layout rules that need no UI. They cover parsing ${...} control expressions and
 * #{...} subcontrol text, joining and deduplicating border lines in DocumentFramework, reading
 * result IDs and the required flag from options, and CSVReader. Each test builds its input inline
 * and asserts on the returned objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using CalnoTec.Common;
using com.calnotec.ipad;
using Xunit;

namespace Tests
{
    public class LayoutRulesTests
    {
        [Fact]
        public void ExpressionOptionsAreReadWithNestedExpressionsKept()
        {
            // Surrounding spaces are ignored, and option keys come back lowercased, so resultID is
            // looked up as "resultid". Values stay strings.
            ControlExpression plain = ControlExpressionParser.ParseExpression(" ${textBox?resultID=3&maxLength=50} ");
            Assert.True(plain.ExpressionFlag);
            Assert.Equal("textBox", plain.FieldName);
            Assert.Equal("3", plain.Options["resultid"]);
            Assert.Equal("50", plain.Options["maxlength"]);

            // The text value keeps the nested #{...} whole, including its own &. Only the outer
            // &groupID=2 starts a new option.
            ControlExpression nested = ControlExpressionParser.ParseExpression("${multicontrol?text=201#{textBox?resultid=8001&stringlen=1}年&groupID=2}");
            Assert.Equal("201#{textBox?resultid=8001&stringlen=1}年", nested.Options["text"]);
            Assert.Equal("2", nested.Options["groupid"]);

            // Without the leading $, nothing counts as an expression. "${signBox}", a name with no
            // ? part, yields its field name with ExpressionFlag still false.
            Assert.False(ControlExpressionParser.ParseExpression("{textBox?resultid=1}").ExpressionFlag);
            ControlExpression bare = ControlExpressionParser.ParseExpression("${signBox}");
            Assert.Equal("signBox", bare.FieldName);
            Assert.False(bare.ExpressionFlag);
            // A lone "$" throws, and the message quotes it in Japanese brackets.
            Exception error = Assert.ThrowsAny<Exception>(() => ControlExpressionParser.ParseExpression("$"));
            Assert.Contains("「$」", error.Message);
        }

        [Fact]
        public void SubControlTextIsSplitAroundEachExpression()
        {
            // Literal runs and each #{...} become separate items. Two adjacent expressions stay
            // two items, with no empty string between them.
            Assert.Equal(new[] { "201", "#{textBox?resultid=1}", "年", "#{textBox?resultid=2}", "#{textBox?resultid=3}", "日" },
                ControlRegexParser.ParseSubControlExpressions("201#{textBox?resultid=1}年#{textBox?resultid=2}#{textBox?resultid=3}日"));
            // Text with no #{ comes back whole as one item.
            Assert.Equal(new[] { "no expression" }, ControlRegexParser.ParseSubControlExpressions("no expression"));
        }

        private static LineObject Line(double startX, double startY, double endX, double endY, LineObject.LineWeight weight)
        {
            // Equal Y values mark a horizontal line; any other line is marked vertical.
            return new LineObject { StartX = startX, StartY = startY, EndX = endX, EndY = endY, Weight = weight, Color = Color.Black,
                LineType = startY == endY ? LineObject.LineTypes.Horizontal : LineObject.LineTypes.Vertical };
        }

        [Fact]
        public void BordersJoinWhereTheyMeetAndDuplicatesGo()
        {
            DocumentFramework framework = new DocumentFramework();
            framework.AddLineObject(Line(0, 0, 10, 0, LineObject.LineWeight.thin));
            framework.AddLineObject(Line(10, 0, 20, 0, LineObject.LineWeight.thin));
            // a thicker line goes on where the thin one ends: not joined
            framework.AddLineObject(Line(20, 0, 30, 0, LineObject.LineWeight.thick));
            // The same vertical line is added twice to check that duplicates go.
            framework.AddLineObject(Line(0, 0, 0, 10, LineObject.LineWeight.thin));
            framework.AddLineObject(Line(0, 0, 0, 10, LineObject.LineWeight.thin));
            framework.ImprovementAllInfo();

            // 0–10 and 10–20 join into one 0–20 line, the thick 20–30 stays separate and the two
            // verticals become one, giving 3.
            Assert.Equal(3, framework.LineObjectList.Count);
            Assert.Contains(framework.LineObjectList, l => l.StartX == 0 && l.EndX == 20 && l.EndY == 0);
            Assert.Contains(framework.LineObjectList, l => l.StartX == 20 && l.EndX == 30);
            Assert.Single(framework.LineObjectList, l => l.EndY == 10);
            // Two LineObjects with the same ends, weight and colour compare equal, so the set
            // keeps one.
            Assert.Single(new HashSet<LineObject> { Line(0, 0, 0, 10, LineObject.LineWeight.thin), Line(0, 0, 0, 10, LineObject.LineWeight.thin) });

            // a run stored last piece first, then the first, then the middle: none of it is lost
            DocumentFramework run = new DocumentFramework();
            run.AddLineObject(Line(20, 5, 30, 5, LineObject.LineWeight.thin));
            run.AddLineObject(Line(0, 5, 10, 5, LineObject.LineWeight.thin));
            run.AddLineObject(Line(10, 5, 20, 5, LineObject.LineWeight.thin));
            run.ImprovementAllInfo();
            // The three 10-long pieces must still cover 30 in total, however they are joined.
            Assert.Equal(30, run.LineObjectList.Sum(l => l.EndX - l.StartX));
        }

        [Fact]
        public void ResultIdsComeFromTheOptions()
        {
            DocumentFramework framework = new DocumentFramework();
            // With no controls the maximum result ID is 0.
            Assert.Equal(0, framework.GetMaxResultID());
            foreach (string expression in new[] { "${textBox?resultid=4}", "${label?resultid=x&isrequired=true}", "${label?resultid=12}" })
            {
                ControlObject control = new ControlObject();
                control.Options = ControlExpressionParser.ParseExpression(expression).Options;
                framework.AddControlObject(control);
            }
            Assert.Equal(12, framework.GetMaxResultID());
            Assert.True(framework.ControlObjectList[1].IsRequired);
            // resultid=x is not a number and reads as 0, yet isrequired is still picked up. The
            // maximum is 12, from the third expression.
            Assert.Equal(0, framework.ControlObjectList[1].ResultID);
        }

        [Fact]
        public void CsvFieldsMayHoldQuotedCommasQuotesAndLineBreaks()
        {
            string path = Path.GetTempFileName();
            // Row 1's text is a quoted field with a comma and doubled quotes. Row 2 holds a quoted
            // line break plus a third field the header lacks, and a blank line ends the file.
            File.WriteAllText(path, "id,text\r\n1,\"a, \"\"b\"\"\"\r\n2,\"two\nlines\",extra\r\n\r\n");
            DataTable withHeader = CSVReader.ReadCSVFile(path, true);
            Assert.Equal("text", withHeader.Columns[1].ColumnName);
            // The trailing blank line adds no row.
            Assert.Equal(2, withHeader.Rows.Count);
            Assert.Equal("a, \"b\"", withHeader.Rows[0][1]);
            Assert.Equal("two\nlines", withHeader.Rows[1][1]);
            // The field beyond the header still gets a column, at index 2.
            Assert.Equal("extra", withHeader.Rows[1][2]);

            DataTable plain = CSVReader.ReadCSVFile(path, false);
            // Without a header, the header line itself is row 0, so three rows are read.
            Assert.Equal(3, plain.Rows.Count);
            Assert.Equal("id", plain.Rows[0][0]);
        }
    }
}
