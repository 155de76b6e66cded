/*
 * Drives ExcelHelper over real .xls and .xlsx files and reads each saved file back with NPOI, so
 * the checks see what reached disk and not only what the helper reports. xUnit builds a new
 * instance for each test, so every test gets its own temporary folder, which Dispose deletes. Open
 * and SaveAndReopen bracket most tests, and the helper edits happen between them. The helper's
 * cell methods take 1-based row and column numbers, which NPOI reads back as the same number minus
 * one.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOITest.Excel;
using Xunit;
using ExcelFillPattern = NPOITest.Excel.FillPattern;

public class ExcelHelperTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps tests and leftover runs from sharing files.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "excel-" + Guid.NewGuid().ToString("N"));

    public ExcelHelperTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        // The recursive flag removes every workbook the test saved along with the folder.
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// A helper on a new workbook file of the given kind, holding one sheet "Sheet1".
    /// </summary>
    ExcelHelper Open(string extension, out string path)
    {
        // The extension alone chooses the format. Open must create the file when none exists, as
        // the .xlsx check right after it shows.
        path = Path.Combine(folder, "book" + extension);
        var excel = new ExcelHelper();
        Assert.True(excel.Open(path));
        return excel;
    }

    /// <summary>
    /// Saves and closes the helper's workbook and reads it back with NPOI.
    /// </summary>
    static IWorkbook SaveAndReopen(ExcelHelper excel, string path)
    {
        // Quit releases the helper's workbook after SaveAs writes it, so the NPOI read sees only
        // the saved file.
        excel.SaveAs(path);
        excel.Quit();
        using (var stream = File.OpenRead(path))
        {
            // WorkbookFactory picks HSSF or XSSF from the stream's content. Callers cast to the
            // concrete type when they need format-specific properties.
            return WorkbookFactory.Create(stream);
        }
    }

    [Fact]
    public void CreatesSavesAndReopensWorkbooks()
    {
        var excel = new ExcelHelper();
        // Create makes one sheet per name, in the given order, and selects the first; nothing is
        // on disk until SaveAs.
        Assert.True(excel.Create("First", "Second"));
        Assert.Equal(2, excel.GetWorksheetCount());
        Assert.Equal("First", excel.GetCurrentWorksheetName());
        excel.SetInformation("ValnoZa", "Couplers");
        excel.SetCellValue(1, 1, "kept");
        string path = Path.Combine(folder, "created.xls");
        excel.SaveAs(path);
        excel.Quit();

        // Reopening gives back both sheets and the value, and shows that the helper is reusable
        // after Quit.
        Assert.True(excel.Open(path));
        Assert.Equal(2, excel.GetWorksheetCount());
        Assert.Equal("kept", excel.GetCellValue(1, 1));
        // SetInformation takes the company, then the subject. .xls keeps the subject in its
        // summary information, while .xlsx keeps it in core properties and the company in extended
        // properties.
        excel.SetInformation("ValnoZa", "Opened");
        Assert.Equal("Opened", ((HSSFWorkbook)SaveAndReopen(excel, path)).SummaryInformation.Subject);

        string xlsx;
        excel = Open(".xlsx", out xlsx);
        Assert.True(File.Exists(xlsx));
        Assert.Equal("Sheet1", excel.GetCurrentWorksheetName());
        excel.SetCellValue(2, 2, "new");
        excel.SetInformation("ValnoZa", "Opened");
        var book = (XSSFWorkbook)SaveAndReopen(excel, xlsx);
        Assert.Equal("new", book.GetSheet("Sheet1").GetRow(1).GetCell(1).StringCellValue);
        Assert.Equal("ValnoZa", book.GetProperties().ExtendedProperties.GetUnderlyingProperties().Company);
        Assert.Equal("Opened", book.GetProperties().CoreProperties.Subject);
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void ManagesWorksheets(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        excel.InsertWorksheet("B");
        excel.InsertWorksheet("C");
        excel.SetCurrentWorksheet("C");
        excel.SetCellValue(1, 1, "c");
        excel.RemoveWorksheet("B");
        excel.SetCurrentWorksheet("Sheet1");
        excel.CopySheet("Copy");

        // Trace: the sheets go Sheet1, B, C; removing B leaves Sheet1, C; and copying Sheet1
        // appends Copy. Sheet indexes are therefore 0-based, and a missing name gives -1.
        Assert.Equal(3, excel.GetWorksheetCount());
        Assert.Equal(1, excel.GetWorkSheetIndex("C"));
        Assert.Equal(2, excel.GetWorkSheetIndex("Copy"));
        Assert.Equal(-1, excel.GetWorkSheetIndex("B"));
        // The byte overload selects by 0-based index. Index 3 is past the three sheets, so it
        // throws, as does an unknown name.
        excel.SetCurrentWorksheet((byte)1);
        Assert.Equal("C", excel.GetCurrentWorksheetName());
        Assert.Equal("c", excel.GetCellValue(1, 1));
        Assert.Equal(1, excel.GetCurrentWorksheetIndex());
        Assert.Throws<Exception>(() => excel.SetCurrentWorksheet((byte)3));
        Assert.Throws<Exception>(() => excel.SetCurrentWorksheet("B"));

        excel.RemoveWorksheet("Copy");
        if (extension == ".xls")
        {
            // On .xls, this copies the current sheet C under a new name, which is why Moved holds
            // c.
            excel.MyCopySheet("Moved");
            excel.SetCurrentWorksheet("Moved");
            Assert.Equal("c", excel.GetCellValue(1, 1));
        }
        excel.SetCurrentWorksheet("C");
        excel.ProtectSheet("secret");
        excel.SetZoom(3, 4);

        var book = SaveAndReopen(excel, path);
        var names = Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName).ToArray();
        // The saved names show that both removals stuck and that Moved was appended last.
        Assert.Equal(extension == ".xls" ? new[] { "Sheet1", "C", "Moved" } : new[] { "Sheet1", "C" }, names);
        Assert.True(book.GetSheet("C").Protect);
    }

    static string[] Column(ExcelHelper excel, int rows)
    {
        // Reads column 1 of rows 1 up to the given row count, giving "" for empty cells.
        return Enumerable.Range(1, rows).Select(r => excel.GetCellValue(r, 1)).ToArray();
    }

    [Fact]
    public void EditsRows()
    {
        string path;
        var excel = Open(".xls", out path);
        for (int row = 1; row <= 6; row++)
        {
            excel.SetCellValue(row, 1, "r" + row);
        }
        excel.SetRowHeight(1, 600);
        Assert.Equal(600, excel.GetRowHeight(1));
        // A row that was never created reports height -1. Setting the height of that missing row 7
        // must still not throw.
        Assert.Equal(-1, excel.GetRowHeight(7));
        excel.SetRowHeight(7, 500);

        // Rows below the deleted one shift up by one, so r3 disappears and row 6 becomes empty.
        excel.DeleteRow(3);
        Assert.Equal(new[] { "r1", "r2", "r4", "r5", "r6", "" }, Column(excel, 6));

        // Rows 3 and 4, now holding r4 and r5, move to rows 10 and 11. GetRowCount then reports
        // 11, the last row number.
        excel.MoveRows(3, 4, 10, false, false);
        Assert.Equal("r4", excel.GetCellValue(10, 1));
        Assert.Equal("r5", excel.GetCellValue(11, 1));
        Assert.Equal(11, excel.GetRowCount());

        // The source row stays in place: row 1 reappears at 12, and row 2 still holds r2.
        excel.CopyRow(1, 12);
        Assert.Equal(new[] { "r1", "r2" }, new[] { excel.GetCellValue(12, 1), excel.GetCellValue(2, 1) });
        // The arguments are start, count and target: rows 10 and 11 land at 13 and 14.
        excel.CopyRows(10, 2, 13);
        Assert.Equal(new[] { "r4", "r5" }, new[] { excel.GetCellValue(13, 1), excel.GetCellValue(14, 1) });
        Assert.Equal(14, excel.GetRowCount());
        // Copying a row that doesn't exist throws.
        Assert.Throws<Exception>(() => excel.CopyRow(20, 21));

        // Rows 12 and 13 go, and row 14 (r5) moves up to 12.
        excel.DeleteRows(12, 2);
        Assert.Equal("r5", excel.GetCellValue(12, 1));
        // A block or a row at the end of the sheet has no rows below it to move up.
        excel.DeleteRows(11, 5);
        Assert.Equal(10, excel.GetRowCount());
        excel.DeleteRow(10);
        // GetRowCount counts up to the last existing row, not the last row with a value. Once row
        // 10 goes, the highest row left is 6, which holds no value.
        Assert.Equal(6, excel.GetRowCount());

        excel.SetRowZeroHeight(2);
        Assert.True(excel.GetRowZeroHeight(2));
        Assert.False(excel.GetRowZeroHeight(1));

        // The break is set by 1-based row but read back 0-based: a break set on 2 shows at 1.
        excel.SetRowBreak(2);
        Assert.True(excel.IsRowBroken(1));
        excel.RemoveRowBreak(2);
        Assert.False(excel.IsRowBroken(1));

        // The created rows exist but are empty, so RowHasValue is false for them.
        excel.CreateRows(20, 2);
        Assert.False(excel.RowHasValue(21));
        Assert.True(excel.RowHasValue(1));
        excel.RemoveRow(1);
        Assert.Equal("", excel.GetCellValue(0, 1));
        excel.Quit();
    }

    [Fact]
    public void SizesHidesAndBreaksColumns()
    {
        string path;
        var excel = Open(".xlsx", out path);
        excel.SetCellValue(1, 1, "a fairly long text");
        excel.SetCellValue(1, 2, "b");
        // Width methods take 0-based columns, so column 1 here is the one holding b.
        excel.SetColumnWidth(1, 10);
        Assert.Equal(10, excel.GetColumnWidth(1));
        Assert.Equal(2, excel.GetColumnCount());
        Assert.Equal(2, excel.GetColumnCount(0));

        excel.AutoFit();
        // AutoFit widens column 0, which holds the 18-character text, to 20, but leaves column 1
        // at the 10 set before.
        Assert.Equal(20, excel.GetColumnWidth(0));
        Assert.Equal(10, excel.GetColumnWidth(1));
        // Narrowing column 0 first lets the AutoSizeColumn result show as a width above 1.
        excel.SetColumnWidth(0, 1);
        excel.AutoSizeColumn(0);
        Assert.True(excel.GetColumnWidth(0) > 1);

        // Hiding and breaks take 1-based columns: hidden column 2 reads back from NPOI as column
        // 1. Of the breaks at 3 and 4, only 3 remains, listed 0-based as 2.
        excel.SetColumnHidden(2, true);
        excel.SetColumnBreak(3);
        excel.SetColumnBreak(4);
        excel.RemoveColumnBreak(4);
        Assert.Equal(new[] { 2 }, excel.ColumnBreaks);

        var sheet = SaveAndReopen(excel, path).GetSheetAt(0);
        Assert.True(sheet.IsColumnHidden(1));
        Assert.False(sheet.IsColumnHidden(0));
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void SetsReadsCopiesAndRemovesCellValues(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        excel.SetCellValue(1, 1, "text");
        excel.SetCellValue(1, 2, 2.5);
        excel.SetCellValue(1, 3, true);
        excel.SetCellValue(1, 4, new DateTime(2024, 1, 5));
        // GetCellValue reads the formula cell as its evaluated result, 3, not as the formula text.
        excel.SetCellFormula(1, 5, "1+2");

        Assert.Equal("text", excel.GetStringCellValue(1, 1));
        Assert.Equal(2.5, excel.GetNumericCellValue(1, 2));
        Assert.True(excel.GetBooleanCellValu(1, 3));
        Assert.Equal(new DateTime(2024, 1, 5), excel.GetDateCellValue(1, 4));
        Assert.Equal("text", excel.GetCellValue(1, 1));
        Assert.Equal("3", excel.GetCellValue(1, 5));
        Assert.Equal("", excel.GetCellValue(1, 9));

        // CopyCells takes the source block as first row, first column, last row and last column,
        // then the target's top-left cell, so B1:C1 lands at B3:C3. When the last argument is
        // false, the value is not carried over: (2, 2) reads 0 though its source holds 2.5.
        excel.CopyCell(1, 1, 2, 1, true);
        excel.CopyCells(1, 2, 1, 3, 3, 2, true);
        excel.CopyCell(1, 2, 2, 2, false);
        Assert.Equal("text", excel.GetCellValue(2, 1));
        Assert.Equal(new[] { "2.5", "TRUE" }, new[] { excel.GetCellValue(3, 2), excel.GetCellValue(3, 3) });
        Assert.Equal(0, excel.GetNumericCellValue(2, 2));

        excel.RemoveCell(1, 1);
        Assert.Equal("", excel.GetCellValue(1, 1));

        var table = new DataTable();
        table.Columns.Add("Code");
        table.Columns.Add("Bytes", typeof(int));
        table.Rows.Add("0x1", 2);
        table.Rows.Add("0x2", 4);
        short style = excel.CreateCellStyle();
        // Writes data rows only, starting at row 5 with one column per DataColumn. No header row
        // is written.
        excel.WriteDataTable(table, 5, style);
        Assert.Equal(new[] { "0x1", "2", "0x2", "4" },
            new[] { excel.GetCellValue(5, 1), excel.GetCellValue(5, 2), excel.GetCellValue(6, 1), excel.GetCellValue(6, 2) });

        var sheet = SaveAndReopen(excel, path).GetSheetAt(0);
        // Row index 5 is helper row 6. Even the int column comes back as a string cell.
        Assert.Equal(CellType.String, sheet.GetRow(5).GetCell(1).CellType);
        Assert.Equal("1+2", sheet.GetRow(0).GetCell(4).CellFormula);
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void BuildsAndAppliesCellStyles(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        short style = excel.CreateCellStyle();
        // Each overload adds one aspect to the same style index. The bool overload sets wrap text,
        // the colour overload takes foreground, pattern and background, and in the border overload
        // the first style is the bottom border and the fourth the right.
        excel.AppendCellStyle(style, DataFormat.Text);
        excel.AppendCellStyle(style, true);
        excel.AppendCellStyle(style, HorizontalAlignment.Center, VerticalAlignment.Top);
        excel.AppendCellStyle(style, ExcelColor.Yellow, ExcelFillPattern.SolidForeground, ExcelColor.White);
        excel.AppendCellStyle(style, BorderStyle.Thin, BorderStyle.Thick, BorderStyle.None, BorderStyle.Dashed, ExcelColor.Red);
        excel.AppendCellStyle(style, "Arial", 12, ExcelColor.Blue, isBold: true, isItalic: true);
        excel.SetCellsStyle(1, 1, 2, 2, style);

        short plain = excel.CreateCellStyle();
        excel.AppendCellStyle(plain, "Arial", 10, fontBoldWeight: FontBoldWeight.Bold);
        excel.SetCellStyle(3, 1, plain);
        // After removal, the helper no longer knows the index and SetCellStyle throws. The cell
        // styled before keeps its bold font, as the read of row 3 shows.
        excel.RemoveCellStyle(plain);
        Assert.Throws<Exception>(() => excel.SetCellStyle(3, 2, plain));

        var book = SaveAndReopen(excel, path);
        var cellStyle = book.GetSheetAt(0).GetRow(1).GetCell(1).CellStyle;
        Assert.Equal(49, cellStyle.DataFormat);
        Assert.True(cellStyle.WrapText);
        Assert.Equal(HorizontalAlignment.Center, cellStyle.Alignment);
        Assert.Equal(VerticalAlignment.Top, cellStyle.VerticalAlignment);
        Assert.Equal(13, cellStyle.FillForegroundColor);
        Assert.Equal(NPOI.SS.UserModel.FillPattern.SolidForeground, cellStyle.FillPattern);
        Assert.Equal(BorderStyle.Thin, cellStyle.BorderBottom);
        Assert.Equal(BorderStyle.Dashed, cellStyle.BorderRight);
        Assert.Equal(10, cellStyle.BottomBorderColor);
        var font = cellStyle.GetFont(book);
        Assert.Equal("Arial", font.FontName);
        Assert.Equal(12, font.FontHeightInPoints);
        Assert.True(font.IsBold);
        Assert.True(font.IsItalic);
        Assert.True(book.GetSheetAt(0).GetRow(2).GetCell(0).CellStyle.GetFont(book).IsBold);

        // Style indices belong to one workbook: creating or opening another forgets them.
        excel.Create("Again");
        Assert.Throws<Exception>(() => excel.SetCellStyle(1, 1, style));
        short again = excel.CreateCellStyle();
        Assert.True(excel.Open(path));
        Assert.Throws<Exception>(() => excel.SetCellStyle(1, 1, again));
        excel.Quit();
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void MergesReadsAndCopiesRegions(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        excel.SetCellValue(2, 2, "M");
        excel.SetCellValue(3, 2, "");
        excel.SetCellValue(4, 1, "plain");
        // The arguments are first row, last row, first column and last column, and the result is
        // the new region's 0-based index.
        Assert.Equal(0, excel.AddMergedRegion(2, 3, 2, 3));
        Assert.Equal(1, excel.AddMergedRegion(6, 6, 1, 2));
        Assert.Equal(2, excel.NumMergedRegions);

        Assert.True(excel.IsMerged(2, 2));
        Assert.True(excel.IsMergedCell(2, 2));
        Assert.False(excel.IsMergedCell(4, 1));
        // Any cell of a region reads as the region's top-left value, even the cell explicitly set
        // to "".
        Assert.Equal("M", excel.GetMergedCellValue(2, 2));
        Assert.Equal("M", excel.GetMergedCellValue(3, 2));
        Assert.Equal("", excel.GetMergedCellValue(4, 1));

        short style = excel.CreateCellStyle();
        excel.AppendCellStyle(style, true);
        // Copies region 0 with its value and the given style so that its top-left lands at row 8,
        // column 1.
        excel.CopyRegion(0, style, 8, 1);
        Assert.Equal(3, excel.NumMergedRegions);
        Assert.Equal("M", excel.GetMergedCellValue(9, 1));

        // Removing index 1 shifts the copy from index 2 down to 1, which is why the read-back
        // finds A8:B9 there.
        excel.RemoveMergedRegion(1);
        var sheet = SaveAndReopen(excel, path).GetSheetAt(0);
        Assert.Equal(2, sheet.NumMergedRegions);
        Assert.Equal("A8:B9", sheet.GetMergedRegion(1).FormatAsString());
        // The copied cells carry the style given to CopyRegion, so wrap text is on.
        Assert.True(sheet.GetRow(8).GetCell(1).CellStyle.WrapText);
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void SetsUpPrinting(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        excel.SetCellValue(1, 1, "page");
        excel.SetPaperSize(PaperSize.A4);
        excel.SetMargin(WorkSheetMarginType.TopMargin, 1.5);
        Assert.Equal(1.5, excel.GetMargin(WorkSheetMarginType.TopMargin));
        excel.SetMargin(WorkSheetMarginType.LeftMargin, 0.25);
        excel.HeaderCenter = "Coupler";
        excel.FooterRight = "Page";
        Assert.Equal("Coupler", excel.HeaderCenter);
        // The column split comes first and the row split second: NPOI reports a vertical split of
        // 1 and a horizontal split of 2.
        excel.CreateFreezePane(1, 2);
        excel.Landscape = true;
        excel.IsPrintGridlines = true;
        excel.HorizontallyCenter = true;
        Assert.True(excel.Landscape && excel.IsPrintGridlines && excel.HorizontallyCenter);

        var sheet = SaveAndReopen(excel, path).GetSheetAt(0);
        // A4 is stored as print-setup paper code 9.
        Assert.Equal(9, sheet.PrintSetup.PaperSize);
        Assert.True(sheet.PrintSetup.Landscape);
        Assert.Equal(0.25, sheet.GetMargin(MarginType.LeftMargin));
        Assert.Equal("Page", sheet.Footer.Right);
        Assert.Equal(2, sheet.PaneInformation.HorizontalSplitPosition);
        Assert.Equal(1, sheet.PaneInformation.VerticalSplitPosition);
    }

    [Theory]
    [InlineData(".xls")]
    [InlineData(".xlsx")]
    public void AddsDataValidation(string extension)
    {
        string path;
        var excel = Open(extension, out path);
        // The list overload covers rows 1 to 3 of column 1 (A1:A3). The numeric overload adds
        // whole-number bounds 1 to 10 on column 2, with an error box whose text embeds those
        // bounds.
        excel.SetCellDataValidity(1, 1, 3, 1, new[] { "Input", "Output" });
        excel.SetCellDataValidity(1, 2, 3, 2, 1, 10);

        var validations = SaveAndReopen(excel, path).GetSheetAt(0).GetDataValidations();
        Assert.Equal(2, validations.Count);
        var list = validations.Single(v => v.ValidationConstraint.GetValidationType() == ValidationType.LIST);
        // An .xlsx read back keeps the quotes around the list.
        Assert.Equal("Input,Output", string.Join(",", list.ValidationConstraint.ExplicitListValues).Trim('"'));
        Assert.Equal("A1:A3", list.Regions.CellRangeAddresses[0].FormatAsString());
        var range = validations.Single(v => v.ValidationConstraint.GetValidationType() == ValidationType.INTEGER);
        Assert.Equal(OperatorType.BETWEEN, range.ValidationConstraint.Operator);
        Assert.Equal("B1:B3", range.Regions.CellRangeAddresses[0].FormatAsString());
        Assert.Equal("输入值非法，请输入一个1--10之间的整数值!", range.ErrorBoxText);
        Assert.True(range.ShowErrorBox);
    }
}
