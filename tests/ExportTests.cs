/*
 * Checks the Excel export job against what a search and query put on the form, and checks the
 * message shown when export is tried with nothing queried. ShownInformation gathers the form's
 * displayed values into the export arguments, and the job then runs synchronously through the
 * harness. The written workbook is reopened with NPOI and checked cell by cell. Search and Query
 * must both succeed first, because the export reads the module and totals tables they fill.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using ValnoZa.NetModuleSearch.Configuration;
using ValnoZa.UserDefinedControl.Controls;
using Xunit;

public class ExportTests
{
    /// <summary>
    /// The arguments ExportExcelButton_Click hands to the export job, from the shown information.
    /// </summary>
    static ExportExcelVars ShownInformation(FormHarness h, string file)
    {
        // If a byte-count box holds text that does not parse, TryParse leaves the value at 0
        // rather than throwing, so the export then receives zero.
        int inputBytes, outputBytes;
        int.TryParse(h.Get<TextBox>("localInputBytesTextBox").Text, out inputBytes);
        int.TryParse(h.Get<TextBox>("localOutputBytesTextBox").Text, out outputBytes);
        return new ExportExcelVars
        {
            fileFullName = file,
            dtExpandModules = SearchQueryTests.Modules(h),
            dtExpandBytes = SearchQueryTests.Totals(h),
            moduleType = h.Get<TextBox>("ModuleTypeTextBox").Text,
            ipAddress = h.Get<IPv4Input>("moduleIPv4Input").Value.ToString(),
            gwAddress = h.Get<IPv4Input>("moduleGateWayIPv4Input").Value.ToString(),
            netMaskAddress = h.Get<IPv4Input>("moduleNetMaskIPv4Input").Value.ToString(),
            macAddress = h.Get<MACAddrInput>("moduleMACAddrInput").Text,
            versionNum = h.Get<TextBox>("ModuleVersionTextBox").Text,
            inputBytes = inputBytes,
            outputBytes = outputBytes
        };
    }

    static string Cell(ISheet sheet, int row, int column)
    {
        // Takes a 1-based row and column, as a spreadsheet shows them, and converts them to NPOI's
        // 0-based indexes: Cell(sheet, 4, 1) reads GetRow(3).GetCell(0). A missing row or cell
        // throws here rather than giving empty text.
        return sheet.GetRow(row - 1).GetCell(column - 1).ToString();
    }

    /// <summary>
    /// Runs once per file extension, so both the newer and the older Excel formats are written;
    /// WorkbookFactory.Create reads either one from the stream.
    /// </summary>
    [Theory]
    [InlineData("export.xlsx")]
    [InlineData("export.xls")]
    public void ExportWritesTheShownInformation(string name)
    {
        using (var h = new FormHarness())
        using (SearchQueryTests.StandIn("127.0.0.2", "AU7 1023-EIP", new byte[] { 1, 2, 0 }, new byte[] { 2, 0, 2 }))
        {
            SearchQueryTests.UseLoopback(h);
            Assert.True(SearchQueryTests.Search(h).Result);
            Assert.True(SearchQueryTests.Query(h).Result);

            string file = Path.Combine(h.Folder, name);
            var result = h.Run("ExportTags_DoWorkEventHandler", ShownInformation(h, file));
            Assert.True(result.Result, result.ExceptionDetails.Message);
            // The success text also travels in ExceptionDetails, so the message is checked even
            // when Result is true.
            Assert.Equal("Export Successfully！", result.ExceptionDetails.Message);

            using (var stream = File.OpenRead(file))
            {
                var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                Assert.Equal("Product No", Cell(sheet, 1, 1));
                Assert.Equal("EIP Adapter", Cell(sheet, 1, 2));
                Assert.Equal("IP Addr", Cell(sheet, 3, 1));
                Assert.Equal("127.0.0.2", Cell(sheet, 4, 1));
                Assert.Equal("127.0.0.254", Cell(sheet, 4, 2));
                Assert.Equal("255.255.255.0", Cell(sheet, 4, 3));
                Assert.Equal("00-11-22-AA-BB-CC", Cell(sheet, 4, 4));
                // These use 0-based indexes directly, unlike Cell: row 4, columns 5 and 6 hold the
                // byte counts 2 and 4 as numbers rather than text.
                Assert.Equal(2, sheet.GetRow(3).GetCell(4).NumericCellValue);
                Assert.Equal(4, sheet.GetRow(3).GetCell(5).NumericCellValue);
                Assert.Equal("Input Total Bytes", Cell(sheet, 6, 1));
                Assert.Equal("ModuleStartAddrOfConfigArea", Cell(sheet, 6, 4));
                // The figure after "+" matches the module count in both query tests: 4+2 here with
                // two modules, and 5+5 with five in SearchQueryTests.
                Assert.Equal("4+2", Cell(sheet, 7, 1));
                Assert.Equal("6+2", Cell(sheet, 7, 2));
                Assert.Equal("4", Cell(sheet, 7, 3));
                Assert.Equal("6", Cell(sheet, 7, 4));
                Assert.Equal("ModuleCode", Cell(sheet, 10, 1));
                Assert.Equal("0x1", Cell(sheet, 11, 1));
                Assert.Equal("1023-16DI digital input", Cell(sheet, 11, 2));
                Assert.Equal("Input", Cell(sheet, 11, 3));
                Assert.Equal("0x2", Cell(sheet, 12, 1));
                Assert.Equal("4", Cell(sheet, 12, 5));
                // With two modules, sheet row 13 holds nothing; the null-conditional lets the
                // check pass whether the whole row or only its first cell is absent.
                Assert.Null(sheet.GetRow(12)?.GetCell(0));
            }
        }
    }

    [Theory]
    [InlineData("English", "Export error: The modules information is empty!")]
    [InlineData("Chinese", "导出错误：模块信息为空！")]
    public void ExportWithNothingShownSaysSo(string language, string message)
    {
        using (var h = new FormHarness(language))
        {
            // No search or query has run, so the module information is empty and clicking export
            // only shows the message in the harness's language.
            Assert.Equal(message, h.ShownMessage(() => h.Get<Button>("ExportExcelButton").PerformClick()));
        }
    }
}
