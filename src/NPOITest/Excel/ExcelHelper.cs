using System;
using System.Data;
using System.IO;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using System.Collections;
namespace NPOITest.Excel
{
    public class ExcelHelper
    {
        private HSSFWorkbook workbook;
        private IWorkbook iworkbook;
        private ISheet currentWorksheet;
        private Dictionary<string, ISheet> worksheets;
        private string Extension { get; set; }
        private Hashtable cellStyles;

        #region 初始化

        public ExcelHelper()
        {
            cellStyles = new Hashtable();
        }

        public void SaveAs(string fileFullName)
        {
            using (var stream = File.Create(fileFullName))
            {
                // The target file is overwritten. The workbook stays open and can be edited and
                // saved again.
                iworkbook.Write(stream);
            }
        }

        public bool Open(string excelFileFullName)
        {
            try
            {
                // The sheet map and the style table are rebuilt on every Open, so any earlier sheet
                // objects or style indices no longer match this workbook.
                worksheets = new Dictionary<string, ISheet>();
                worksheets.Clear();
                cellStyles.Clear();
                iworkbook = null;
                // ".xls" in any case selects the old format. Any other extension opens or creates
                // the new format.
                Extension = Path.GetExtension(excelFileFullName).ToLowerInvariant();
                var exists = File.Exists(excelFileFullName);
                if (exists)
                {
                    using (var stream = new FileStream(excelFileFullName, FileMode.Open, FileAccess.Read))
                    {
                        if (Extension.Equals(".xls"))
                        {
                            iworkbook = new HSSFWorkbook(stream);
                        }
                        else
                        {
                            iworkbook = new XSSFWorkbook(stream);
                        }
                    }
                }
                else
                {
                    // A missing file is created at once with one sheet named "Sheet1", so after a
                    // successful Open the workbook always has at least one sheet.
                    using (var stream = File.OpenWrite(excelFileFullName))
                    {
                        if (Extension.Equals(".xls"))
                        {
                            iworkbook = new HSSFWorkbook();
                        }
                        else
                        {
                            iworkbook = new XSSFWorkbook();
                        }
                        iworkbook.CreateSheet("Sheet1");
                        iworkbook.Write(stream);
                    }
                }
                // SetInformation writes through this field; it is null for the new format.
                workbook = iworkbook as HSSFWorkbook;
                var sheetCount = iworkbook.NumberOfSheets;
                for (int index = 0; index < sheetCount; index++)
                {
                    // Sheet names are the keys. This relies on names in a workbook being unique,
                    // since Add throws on a duplicate.
                    worksheets.Add(iworkbook.GetSheetName(index), iworkbook.GetSheetAt(index));
                }
                // The first sheet becomes the current one. Every sheet-level member acts on
                // currentWorksheet.
                currentWorksheet = iworkbook.GetSheetAt(0);
                return true;
            }
            catch (Exception ex)
            {
                // On any failure, state is reset to null and a message box is shown. Later calls
                // on this instance will then fail until Open or Create succeeds.
                iworkbook = null;
                currentWorksheet = null;
                worksheets = null;
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Quit()
        {
            if (iworkbook != null)
            {
                iworkbook.Close();
                iworkbook = null;
                currentWorksheet = null;
                worksheets = null;
                // References are dropped before collection so the workbook's memory can be
                // reclaimed. The instance can be reused through Open or Create.
                GC.Collect();
            }
        }

        /// <summary>
        /// 设置Excel文档信息
        /// </summary>
        /// <param name="company"></param>
        /// <param name="subject"></param>
        public void SetInformation(string company, string subject)
        {
            // A new-format workbook from Open keeps the two in its own document properties.
            var xlsxWorkbook = iworkbook as XSSFWorkbook;
            if (xlsxWorkbook != null)
            {
                xlsxWorkbook.GetProperties().ExtendedProperties.GetUnderlyingProperties().Company = company;
                xlsxWorkbook.GetProperties().CoreProperties.Subject = subject;
                return;
            }
            // An opened file's own properties are read first, or saving would read them back over
            // these.
            var di = workbook.DocumentSummaryInformation ?? PropertySetFactory.CreateDocumentSummaryInformation();
            di.Company = company;
            // This uses the old-format field that Create and Open set.
            workbook.DocumentSummaryInformation = di;
            var si = workbook.SummaryInformation ?? PropertySetFactory.CreateSummaryInformation();
            si.Subject = subject;
            workbook.SummaryInformation = si;
        }
        #endregion

        #region WorkSheet操作

        /// <summary>
        /// 创建Excel文档
        /// </summary>
        /// <param name="worksheetNames">存放表名的数组</param>
        /// <returns></returns>
        public bool Create(params string[] worksheetNames)
        {
            if (worksheets != null)
            {
                worksheets.Clear();
            }
            worksheets = new Dictionary<string, ISheet>();
            cellStyles.Clear();
            currentWorksheet = null;
            iworkbook = null;
            // Create always makes an old-format workbook, and both fields point to it so
            // SetInformation can use the concrete type.
            iworkbook = workbook = new HSSFWorkbook();
            Extension = ".xls";
            SetInformation("company", "XXX");
            // The names must be distinct, or CreateSheet rejects the duplicate. At least one name
            // is needed, because GetSheetAt(0) follows.
            foreach (string item in worksheetNames)
            {
                iworkbook.CreateSheet(item);
            }
            var sheetCount = iworkbook.NumberOfSheets;
            for (int index = 0; index < sheetCount; index++)
            {
                var sheetName = iworkbook.GetSheetName(index);
                var sheet = iworkbook.GetSheetAt(index);
                worksheets.Add(sheetName, sheet);
            }
            currentWorksheet = iworkbook.GetSheetAt(0);
            return true;
        }
        /// <summary>
        /// 设置当前工作表的缩放比例
        /// </summary>
        /// <param name="numerator">分子</param>
        /// <param name="denominator">分母</param>
        public void SetZoom(int numerator, int denominator)
        {
            currentWorksheet.SetZoom(numerator, denominator);
        }
        /// <summary>
        /// 插入一个WorkSheet
        /// </summary>
        /// <param name="worksheetName"></param>
        public void InsertWorksheet(string worksheetName)
        {
            if (iworkbook == null)
            {
                throw new Exception("WorkBook未创建，不能添加Worksheet");
            }
            worksheets.Add(worksheetName, iworkbook.CreateSheet(worksheetName));
        }
        /// <summary>
        /// 保护工作表
        /// </summary>
        /// <param name="password"></param>
        public void ProtectSheet(string password)
        {
            currentWorksheet.ProtectSheet(password);
        }
        /// <summary>
        /// 根据WorkSheet的索引删除WorkSheet
        /// </summary>
        /// <param name="worksheetIndex"></param>
        public void RemoveWorksheet(int worksheetIndex)
        {
            // The name is read before removal because the index no longer refers to this sheet
            // afterwards. Later sheets then shift down by one.
            var sheetName = iworkbook.GetSheetAt(worksheetIndex).SheetName;
            iworkbook.RemoveSheetAt(worksheetIndex);
            worksheets.Remove(sheetName);
        }

        /// <summary>
        /// 根据工作表名删除
        /// </summary>
        /// <param name="worksheetName"></param>
        public void RemoveWorksheet(string worksheetName)
        {
            var index = GetWorkSheetIndex(worksheetName);
            RemoveWorksheet(index);
        }

        /// <summary>
        /// 根据工作表名获取工作表的索引
        /// </summary>
        /// <param name="worksheetName"></param>
        /// <returns></returns>
        public int GetWorkSheetIndex(string worksheetName)
        {
            // The position in the workbook's sheet order, -1 when the name is absent.
            return iworkbook.GetSheetIndex(worksheetName);
        }
        /// <summary>
        /// 工作表是否为从右向左显示
        /// </summary>
        public bool IsRightToLeft { get { return currentWorksheet.IsRightToLeft; } set { currentWorksheet.IsRightToLeft = value; } }
        /// <summary>
        /// 工作表在打印时以页为单元
        /// 显示工作表时，是否仅显示工作表中的数据内容，即数据右侧留出的空列和数据下方留出的空行不显示
        /// </summary>
        public bool FitToPage { get { return currentWorksheet.FitToPage; } set { currentWorksheet.FitToPage = value; } }
        /// <summary>
        /// 得到当前工作簿中工作表的数量
        /// </summary>
        /// <returns>数量</returns>
        public int GetWorksheetCount()
        {
            return iworkbook.NumberOfSheets;
        }

        /// <summary>
        /// 得到当前工作表的名称
        /// </summary>
        /// <returns>工作表名称</returns>
        public string GetCurrentWorksheetName()
        {
            return currentWorksheet.SheetName;
        }

        /// <summary>
        /// 得到当前表索引
        /// </summary>
        /// <returns>当前工作表在WorkBook中的索引</returns>
        public int GetCurrentWorksheetIndex()
        {
            var sheetName = GetCurrentWorksheetName();
            var index = GetWorkSheetIndex(sheetName);
            return index;
        }

        /// <summary>
        /// 设置当前表 
        /// </summary>
        /// <param name="worksheetName">工作表名称</param>
        public void SetCurrentWorksheet(string worksheetName)
        {
            if (worksheets.ContainsKey(worksheetName))
            {
                currentWorksheet = worksheets[worksheetName];
            }
            else
            {
                throw new Exception("当前工作薄不存在\"" + worksheetName + "\"工作表！");
            }
        }

        /// <summary>
        /// 设置当前表
        /// </summary>
        /// <param name="worksheetIndex">工作表的索引</param>
        public void SetCurrentWorksheet(byte worksheetIndex)
        {
            // The parameter is a byte, so only indices 0..255 can be requested.
            if (worksheetIndex < worksheets.Count)
            {
                currentWorksheet = GetWorkSheetByIndex(worksheetIndex);
            }
            else
            {
                throw new Exception("工作表索引范围超过了总工作表数量");
            }
        }
        private ISheet GetWorkSheetByIndex(byte index)
        {
            return iworkbook.GetSheetAt(index);
        }
        /// <summary>
        /// 复制工作表底层实现
        /// 默认复制值和样式
        /// </summary>
        /// <param name="targetWorksheetName">新的目标工作表名称</param>
        public void CopySheet(string targetWorksheetName)
        {
            var targetWorksheet = currentWorksheet.CopySheet(targetWorksheetName);
            // The copy is registered under the new name so it can be selected later. A name
            // already in the map throws.
            worksheets.Add(targetWorksheetName, targetWorksheet);
        }

        /// <summary>
        /// 复制工作表底层实现
        /// </summary>
        /// <param name="targetWorksheetName">新的目标工作表名称</param>
        /// <param name="copyStyle">是否复制样式</param>
        public void CopySheet(string targetWorksheetName, bool copyStyle)
        {
            var targetWorksheet = currentWorksheet.CopySheet(targetWorksheetName, copyStyle);
            worksheets.Add(targetWorksheetName, targetWorksheet);
        }

        /// <summary>
        /// 复制当前Sheet到工作簿
        /// </summary>
        /// <param name="targetWorksheetName">新的目标工作表名称</param>
        public void MyCopySheet(string targetWorksheetName)
        {
            // Copying to the workbook is done only for the old format. For other formats this
            // method does nothing.
            if (Extension.Equals(".xls"))
            {
                var xlsSheet = currentWorksheet as HSSFSheet;
                // The two flags ask the library to keep styles and other sheet settings in the
                // copy. The copy is registered so it can be selected later.
                xlsSheet.CopyTo(iworkbook as HSSFWorkbook, targetWorksheetName, true, true);
                worksheets.Add(targetWorksheetName, iworkbook.GetSheet(targetWorksheetName));
            }
        }
        #endregion

        #region 行列操作
        /// <summary>
        /// 设置或获取是否自动分页
        /// <value>
        /// 如果分页显示，则为 True，否则为 False。
        /// </value>
        /// </summary>
        public bool Autobreaks
        {
            get { return currentWorksheet.Autobreaks; }
            set { currentWorksheet.Autobreaks = value; }
        }
        /// <summary>
        /// 删除指定行的手动行分页。
        /// </summary>
        /// <param name="row">从 1 开始计算的行号。</param>
        public void RemoveRowBreak(int row)
        {
            // The public argument is 1-based and the library is 0-based. Every member that shifts
            // its arguments follows this rule.
            --row;
            currentWorksheet.RemoveRowBreak(row);
        }
        /// <summary>
        /// 设置行在指定行下面设置分页符，行是从第一行开始计算的数字。
        /// </summary>
        /// <param name="row">从 1 开始计算的行号。</param>
        public void SetRowBreak(int row)
        {
            --row;
            currentWorksheet.SetRowBreak(row);
        }
        /// <summary>
        /// 获取手动行分页的数组。
        /// </summary>
        private int[] RowBreaks
        {
            get { return currentWorksheet.RowBreaks; }
        }
        /// <summary>
        /// 设置列在指定列左侧设置分页符，列是从第一列开始计算的数字。
        /// </summary>
        /// <param name="column">从 1 开始计算的列索引。</param>
        public void SetColumnBreak(int column)
        {
            --column;
            currentWorksheet.SetColumnBreak(column);
        }
        /// <summary>
        /// 删除指定列的所有手动分页。
        /// </summary>
        /// <param name="column">从 1 开始计算的列索引。</param>
        public void RemoveColumnBreak(int column)
        {
            --column;
            currentWorksheet.RemoveColumnBreak(column);
        }
        /// <summary>
        /// 获取手动列分页的数组。
        /// </summary>
        public int[] ColumnBreaks
        {
            get { return currentWorksheet.ColumnBreaks; }
        }
        /// <summary>
        /// 复制范围对象
        /// </summary>
        /// <param name="sourceMergedRegionIndex">合并区域索引,不能超过合并区域的数量值</param>
        /// <param name="sourceMergedRegionStyleIndex">合并区域样式索引</param>
        /// <param name="targetRowIndex">目标行索引</param>
        /// <param name="targetColumnIndex">目标列索引</param>
        public void CopyRegion(int sourceMergedRegionIndex, short sourceMergedRegionStyleIndex, int targetRowIndex, int targetColumnIndex)
        {
            var range = currentWorksheet.GetMergedRegion(sourceMergedRegionIndex);
            // These are spans, not end indices. A source area covering rows 3..5 gives 2, so the
            // target spans targetRowIndex..targetRowIndex+2.
            var lastRow = range.LastRow - range.FirstRow;
            var lastColumn = range.LastColumn - range.FirstColumn;
            // The target arguments go to AddMergedRegion, which treats them as 1-based.
            var index = AddMergedRegion(targetRowIndex, targetRowIndex + lastRow, targetColumnIndex, targetColumnIndex + lastColumn);
            // The merged area's stored coordinates are 0-based and CopyCell takes 1-based ones,
            // hence the +1. Only the top-left cell carries the value, so only that cell is copied.
            CopyCell(range.FirstRow + 1, range.FirstColumn + 1, targetRowIndex, targetColumnIndex, true);
            // The style is applied to every cell of the new area after the copy, so it replaces
            // the style that CopyCell brought over.
            SetCellStyle(index, sourceMergedRegionStyleIndex);
        }
        /// <summary>
        /// 工作表中的合并区域数
        /// </summary>
        public int NumMergedRegions
        {
            get { return currentWorksheet.NumMergedRegions; }
        }
        /// <summary>
        /// 判断工作表中的单元格是否合并了
        /// </summary>
        /// <param name="row">从 1 开始计算的行号。</param>
        /// <param name="column">从 1 开始计数的列索引。</param>
        /// <returns></returns>
        public bool IsMerged(int row, int column)
        {
            // Column 1 (-1 after the shift) returns false instead of reaching the library. A
            // missing row is not guarded.
            --row;
            --column;
            if (column == -1)
            {
                return false;
            }
            var newCell = currentWorksheet.GetRow(row).GetCell(column);
            return newCell == null ? false : newCell.IsMergedCell;
        }
        /// <summary>
        /// 将某一区域内的单元格合并成一个单元格
        /// </summary>
        /// <param name="firstRow">开始行</param>
        /// <param name="lastRow">结束行</param>
        /// <param name="firstCol">开始列</param>
        /// <param name="lastCol">结束列</param>
        /// <returns>返回合并后范围的索引</returns>
        public int AddMergedRegion(int firstRow, int lastRow, int firstCol, int lastCol)
        {
            // All four bounds are 1-based and inclusive. Example: (1,2,1,3) merges A1:C2 and
            // returns its position in the sheet's list of merged areas.
            --firstRow; --lastRow; --firstCol; --lastCol;
            var cellRangeAddress = new CellRangeAddress(firstRow, lastRow, firstCol, lastCol);
            // The library returns the index for .xls but the new count for .xlsx, so the index is
            // taken from the count.
            currentWorksheet.AddMergedRegion(cellRangeAddress);
            return currentWorksheet.NumMergedRegions - 1;
        }
        /// <summary>
        /// 移除合并的区域信息
        /// </summary>
        /// <param name="index">合并区域的索引</param>
        public void RemoveMergedRegion(int index)
        {
            currentWorksheet.RemoveMergedRegion(index);
        }
        /// <summary>
        /// 获取合并的单元格的值，如果不是合并的则返回空字符串
        /// </summary>
        /// <param name="row">行索引</param>
        /// <param name="column">列索引</param>
        /// <returns>如果指定的行列是合并的，则返回非空字符串</returns>
        public string GetMergedCellValue(int row, int column)
        {
            // IsMerged and GetCellValue take the same 1-based arguments, so none is shifted here.
            string value = "";
            int mergedRowIndex = row;
            // Only cells that the sheet reports as merged are searched. Any other cell returns "".
            if (this.IsMerged(row, column))
            {
                // Searches upward from the requested row for the first non-empty value, and stops
                // at the top of the sheet or after 50 rows. A merged area taller than that yields
                // an empty string.
                while (value == ""
                    && mergedRowIndex >= 0
                    && row - mergedRowIndex < 50)
                {
                    if (this.GetCellValue(row, column) != "")
                    {
                        value = this.GetCellValue(row, column);
                        break;
                    }
                    if (this.GetCellValue(mergedRowIndex, column) != "")
                    {
                        value = this.GetCellValue(mergedRowIndex, column);
                        break;
                    }
                    mergedRowIndex--;
                }
            }
            return value;
        }
        /// <summary>
        /// 判断单元格是否位于合并单元格中
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        public bool IsMergedCell(int rownum, int columnIndex)
        {
            --rownum;
            --columnIndex;
            // A missing cell reads as a blank one; an existing cell is left as it is. The same holds
            // for the typed getters below.
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.IsMergedCell;
        }
        /// <summary>
        /// 获取该工作表中实际物理行数（即：已使用的行数）， 该值可能与LASTROWNUM 的值不同，这具体取决于正在使用的空白行数。
        /// </summary>
        public int PhysicalNumberOfRows
        {
            get { return currentWorksheet.PhysicalNumberOfRows; }
        }
        /// <summary>
        /// 设置行的高度为0，即隐藏行
        /// </summary>
        /// <param name="rownum">从 1 开始计算的行号。</param>
        public void SetRowZeroHeight(int rownum)
        {
            --rownum;
            IRow newRow = currentWorksheet.GetRow(rownum);
            newRow.ZeroHeight = true;
        }
        /// <summary>
        /// 获取行是否隐藏
        /// </summary>
        /// <param name="rownum">从 1 开始计算的行号。</param>
        /// <returns></returns>
        public bool GetRowZeroHeight(int rownum)
        {
            --rownum;
            IRow newRow = currentWorksheet.GetRow(rownum);
            return newRow.ZeroHeight;
        }
        /// <summary>
        /// 设置或获取默认行高
        /// </summary>
        public Int16 DefaultRowHeight { get { return currentWorksheet.DefaultRowHeight; } set { currentWorksheet.DefaultRowHeight = value; } }
        /// <summary>
        /// 设置或获取默认行高度(以磅单位)。
        /// </summary>
        public float DefaultRowHeightInPoints { get { return currentWorksheet.DefaultRowHeightInPoints; } set { currentWorksheet.DefaultRowHeightInPoints = value; } }
        /// <summary>
        /// 设置或获取工作表中显示的最上面一行。
        /// </summary>
        public Int16 TopRow { get { return currentWorksheet.TopRow; } set { currentWorksheet.TopRow = value; } }
        /// <summary>
        /// 判断指定的行是否为手动分页符。
        /// </summary>
        /// <param name="row">行的从零开始的索引。</param>
        /// <returns>如果行是手动分页符，则为 true，否则为 false。</returns>
        public bool IsRowBroken(int row)
        {
            return currentWorksheet.IsRowBroken(row);
        }
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="rownum">从 1 开始计算的行号。</param>
        public void DeleteRow(int rownum)
        {
            // Rows below the deleted one move up by one and overwrite it. The last row has none
            // below, so it is removed instead. MoveRows takes 1-based rows.
            if (rownum > currentWorksheet.LastRowNum)
            {
                RemoveRow(rownum);
                return;
            }
            this.MoveRows(rownum + 1, currentWorksheet.LastRowNum + 1, -1);
        }
        public void DeleteRows(int rownum, int count)
        {
            // The block's rows are removed first, because fewer than count rows may follow it.
            for (int i = rownum - 1; i < rownum - 1 + count; i++)
            {
                var row = currentWorksheet.GetRow(i);
                if (row != null)
                {
                    currentWorksheet.RemoveRow(row);
                }
            }
            // The end row passed is a count, which MoveRows then shifts by -1 like the start. The
            // rows after the block, if any, move up by count.
            if (rownum + count <= GetRowCount())
            {
                this.MoveRows(rownum + count, GetRowCount(), -count);
            }
        }
        /// <summary>
        /// 移动行市，可以超出工作表的边界
        /// </summary>
        /// <param name="startRow">起始行</param>
        /// <param name="endRow">结束行</param>
        /// <param name="count">要移动到的行数</param>
        public void MoveRows(int startRow, int endRow, int count)
        {
            --startRow; --endRow;
            // Only start and end are converted to 0-based. count is a relative shift, where
            // negative moves up.
            currentWorksheet.ShiftRows(startRow, endRow, count);
        }
        /// <summary>
        /// 移动行市，可以超出工作表的边界
        /// </summary>
        /// <param name="startRow">起始行</param>
        /// <param name="endRow">结束行</param>
        /// <param name="rownum">要移动到的行</param>
        /// <param name="copyRowHeight">是否复制行高</param>
        /// <param name="resetOriginalRowHeight">是否重置原有行的行高</param>
        public void MoveRows(int startRow, int endRow, int rownum, bool copyRowHeight, bool resetOriginalRowHeight)
        {
            // Here the third argument is the 1-based row the block moves to, unlike the relative
            // count of the other overload.
            --startRow; --endRow;--rownum;
            currentWorksheet.ShiftRows(startRow, endRow, rownum - startRow, copyRowHeight, resetOriginalRowHeight);
        }
        /// <summary>
        /// 获取总行数
        /// </summary>
        /// <returns>返回总行数</returns>
        public int GetRowCount()
        {
            var lastRowNum = currentWorksheet.LastRowNum;
            // LastRowNum is 0-based, so this is the 1-based number of the last row. A sheet with
            // rows 0..9 returns 10, including empty rows in between.
            return lastRowNum + 1;
        }
        /// <summary>
        /// 检查某一行是否附有值，只要有1个单元格有值则返回真
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool RowHasValue(int row)
        {
            --row;
            bool rowFilled = false;

            // Only the first 50 columns are inspected. A row whose only value lies further right
            // is reported as empty.
            for (int j = 0; j < 50; j++)
            {
                // GetRow returns null for a row that was never created, so the row must exist
                // before this is called.
                var cell = currentWorksheet.GetRow(row).GetCell(j);
                if (cell != null && cell.ToString() != "")
                {
                    rowFilled = true;
                    break;
                }
            }
            return rowFilled;
        }
        /// <summary>
        /// 设置行高
        /// </summary>
        /// <param name="row">行索引</param>
        /// <param name="height">高度</param>
        public void SetRowHeight(int row, short height)
        {
            --row;
            // Rows past the last one are skipped; a row inside the range still has to exist for
            // GetRow to succeed.
            if (row >= GetRowCount())
            {
                return;
            }
            var newRow = currentWorksheet.GetRow(row);
            newRow.Height = height;
        }

        /// <summary>
        /// 获取行高
        /// </summary>
        /// <param name="row">行索引，从1开始</param>
        /// <returns>行的高度，如果该行超出总行数则返回 -1</returns>
        public short GetRowHeight(int row)
        {
            --row;
            // -1 is returned when the row lies beyond the reported count.
            short height = -1;
            if (row < GetRowCount())
            {
                var newRow = currentWorksheet.GetRow(row);
                height = newRow.Height;
            }

            return height;
        }
        public void RemoveRow(int rownum)
        {
            --rownum;

            IRow row = currentWorksheet.GetRow(rownum);
            currentWorksheet.RemoveRow(row);
        }
        public void ClearRow(int rownum)
        {
            RemoveRow(rownum);
        }

        /// <summary>
        /// 创建指定的行
        /// </summary>
        /// <param name="rownum">行的索引号，从1开始</param>
        public void CreateRow(int rownum)
        {
            --rownum;
            currentWorksheet.CreateRow(rownum);
        }
        /// <summary>
        /// 创建多行
        /// </summary>
        /// <param name="rownum">行的索引号，从1开始</param>
        /// <param name="count">要创建行的数量</param>
        public void CreateRows(int rownum, int count)
        {
            --rownum;
            for (int i = 0; i < count; i++)
            {
                // Existing rows in the range are replaced by empty ones.
                currentWorksheet.CreateRow(i + rownum);
            }
        }
        /// <summary>
        /// 复制行
        /// </summary>
        /// <param name="sourceRowIndex">源行索引，从1开始</param>
        /// <param name="targetRowIndex">复制到的行号，从1开始</param>
        public void CopyRow(int sourceRowIndex, int targetRowIndex)
        {
            --sourceRowIndex; --targetRowIndex;
            IRow newSourceRow = currentWorksheet.GetRow(sourceRowIndex);
            // The source row must exist. The library copy creates the target row; an existing
            // target row is shifted down to make room.
            if (newSourceRow == null)
            {
                throw new Exception("Call CopyRowTo failure, sourceRowIndex not exist");
            }
            newSourceRow.CopyRowTo(targetRowIndex);
        }
        /// <summary>
        /// 复制多行
        /// </summary>
        /// <param name="sourceRowIndex">源行，从1开始</param>
        /// <param name="count">要拷贝的行数</param>
        /// <param name="targetRowIndex">目标行开始索引，从1开始</param>
        public void CopyRows(int sourceRowIndex, int count, int targetRowIndex)
        {
            for (int i = 0; i < count; i++)
            {
                CopyRow(sourceRowIndex + i, targetRowIndex + i);
            }
        }
        /// <summary>
        /// 获取首行最多的列总数
        /// </summary>
        /// <returns></returns>
        public int GetColumnCount()
        {
            var newRow = currentWorksheet.GetRow(0);
            // LastCellNum is one past the last used cell, so for cells A..C it is 3. The first row
            // must exist.
            var lastCellIndex = newRow.LastCellNum;
            return lastCellIndex;
        }
        /// <summary>
        /// 获取某行的列总数
        /// </summary>
        /// <param name="rownum"></param>
        /// <returns></returns>
        public int GetColumnCount(int rownum)
        {
            // This overload takes a 0-based row index, unlike most members here.
            var newRow = currentWorksheet.GetRow(rownum);
            var lastCellIndex = newRow.LastCellNum;
            return lastCellIndex;
        }
        /// <summary>
        /// 设置列宽内容
        /// </summary>
        /// <param name="columnIndex">列索引</param>
        /// <param name="width">宽度</param>
        public void SetColumnWidth(int columnIndex, int width)
        {
            // Width is taken in characters and stored in 1/256 character units. Example: 10
            // becomes 2560. Unlike most members here, the column index is 0-based.
            currentWorksheet.SetColumnWidth(columnIndex, width * 256);
        }

        /// <summary>
        /// 获取列宽
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public int GetColumnWidth(int columnIndex)
        {
            // Integer division truncates, so a stored width of 2600 reads back as 10.
            var width = currentWorksheet.GetColumnWidth(columnIndex) / 256;
            return width;
        }

        /// <summary>
        /// 调整某一列的宽度以适应其中的内容
        /// </summary>
        /// <param name="column">从0开始计数，指定要修改的列</param>
        /// <remarks>最大宽度限制为255个字符</remarks>
        public void AutoSizeColumn(int column)
        {
            currentWorksheet.AutoSizeColumn(column);
        }
        /// <summary>
        /// 调整某一列的宽度以适应其中的内容
        /// </summary>
        /// <param name="column">从0开始计数，指定要修改的列</param>
        /// <param name="useMergedCells">是否考虑合并的单元格，如果考虑，则计算这些相邻的所有单元格宽度。默认不考虑合并的单元格</param>
        /// <remarks>最大宽度限制为255个字符</remarks>
        public void AutoSizeColumn(int column, bool useMergedCells)
        {
            currentWorksheet.AutoSizeColumn(column, useMergedCells);
        }
        /// <summary>
        /// 设置是否隐藏列
        /// </summary>
        /// <param name="columnIndex">从1开始计数的列索引</param>
        /// <param name="hidden">是否隐藏</param>
        public void SetColumnHidden(int columnIndex, bool hidden)
        {
            // Takes a 1-based column, while SetColumnWidth and AutoSizeColumn take 0-based
            // columns.
            columnIndex--;
            currentWorksheet.SetColumnHidden(columnIndex, hidden);
        }
        /// <summary>
        /// 获取或设置在工作表中应用的默认列宽(以字符单位)
        /// </summary>
        public int DefaultColumnWidth
        {
            get { return currentWorksheet.DefaultColumnWidth; }
            set { currentWorksheet.DefaultColumnWidth = value; }
        }
        #endregion

        #region 单元格操作
        /// <summary>
        /// 对范围内所有的单元格应用指定的样式
        /// </summary>
        /// <param name="mergedRegionIndex">范围的索引</param>
        /// <param name="styleIndex">单元格样式的索引</param>
        public void SetCellStyle(int mergedRegionIndex, short styleIndex)
        {
            var range = currentWorksheet.GetMergedRegion(mergedRegionIndex);
            // The region bounds are 0-based and SetCellStyle subtracts 1, so 1 is added back for
            // each cell.
            for (int rowIndex = range.FirstRow; rowIndex <= range.LastRow; rowIndex++)
            {
                for (int columnIndex = range.FirstColumn; columnIndex <= range.LastColumn; columnIndex++)
                {
                    SetCellStyle(rowIndex + 1, columnIndex + 1, styleIndex);
                }
            }
        }
        /// <summary>
        /// 删除单元格样式
        /// </summary>
        /// <param name="styleIndex"></param>
        public void RemoveCellStyle(short styleIndex)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            // The style is only removed from this lookup. It stays in the workbook, and cells
            // already using it keep it.
            cellStyles.Remove(styleIndex);
        }
        /// <summary>
        /// 创建一个新的单元格样式
        /// </summary>
        /// <returns>新创建的CellStyle的索引</returns>
        public short CreateCellStyle()
        {
            // The library's style index is used as the key. Only styles created through this
            // method can be applied by index, because every setter looks them up in cellStyles.
            var cellStyle = iworkbook.CreateCellStyle();
            cellStyles.Add(cellStyle.Index, cellStyle);
            return cellStyle.Index;
        }
        /// <summary>
        /// 对单行应用指定的样式索引
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="styleIndex">单元格样式的索引</param>
        public void SetCellStyle(int rowIndex, int columnIndex, short styleIndex)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            --rowIndex; --columnIndex;
            IRow newRow = currentWorksheet.GetRow(rowIndex);
            if (newRow == null)
            {
                newRow = currentWorksheet.CreateRow(rowIndex);
            }
            ICell newCell = newRow.GetCell(columnIndex);
            if (newCell == null)
            {
                newCell = newRow.CreateCell(columnIndex);
            }
            // Every cell given the same index shares one style object, so a later AppendCellStyle
            // change affects all of them.
            newCell.CellStyle = (ICellStyle)cellStyles[styleIndex];
        }
        /// <summary>
        /// 对多个单元格设置统一的样式
        /// </summary>
        /// <param name="rowTop">顶部单元格行索引</param>
        /// <param name="columnTop">顶部单元格列索引</param>
        /// <param name="rowBottom">右下角单元格行索引</param>
        /// <param name="columnBottom">右下角单元格行索引</param>
        /// <param name="styleIndex">样式索引</param>
        public void SetCellsStyle(int rowTop, int columnTop, int rowBottom, int columnBottom, short styleIndex)
        {
            for (; rowTop <= rowBottom; rowTop++)
            {
                for (var index = columnTop; index <= columnBottom; index++)
                {
                    SetCellStyle(rowTop, index, styleIndex);
                }
            }
        }
        /// <summary>
        /// 对单个单元格设置数据格式
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="dataFormat"></param>
        public void AppendCellStyle(short styleIndex, DataFormat dataFormat = DataFormat.Text)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            style.DataFormat = (short)dataFormat;
        }
        /// <summary>
        /// 对单个单元格设置自动换行
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="wrapText">自动换行</param>
        public void AppendCellStyle(short styleIndex, bool wrapText)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            style.WrapText = wrapText;
        }
        /// <summary>
        /// 对单个单元格设置对齐方式
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="horizontalAlignment"></param>
        /// <param name="verticalAlignment"></param>
        public void AppendCellStyle(short styleIndex, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            style.Alignment = horizontalAlignment;
            style.VerticalAlignment = verticalAlignment;
        }
        /// <summary>
        /// 对单个单元格设置填充方式（背景色）
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="foregroundColorIndex"></param>
        /// <param name="pattern"></param>
        /// <param name="backgroundColorIndex"></param>
        public void AppendCellStyle(short styleIndex, ExcelColor foregroundColorIndex, Excel.FillPattern pattern, ExcelColor backgroundColorIndex)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            style.FillForegroundColor = (short)foregroundColorIndex;
            // The local enums are cast by numeric value and must keep the same values as the
            // library enums they stand for.
            style.FillPattern = (NPOI.SS.UserModel.FillPattern)pattern;
            style.FillBackgroundColor = (short)backgroundColorIndex;
        }
        /// <summary>
        /// 对单个单元格设置边框线粗细
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="borderBottom"></param>
        /// <param name="borderTop"></param>
        /// <param name="borderLeft"></param>
        /// <param name="borderRight"></param>
        public void AppendCellStyle(short styleIndex, BorderStyle borderBottom, BorderStyle borderTop, BorderStyle borderLeft, BorderStyle borderRight,
            ExcelColor bottomBorderColor = ExcelColor.Black, ExcelColor topBorderColor = ExcelColor.Black, ExcelColor leftBorderColor = ExcelColor.Black, ExcelColor rightBorderColor = ExcelColor.Black)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            style.BorderBottom = borderBottom;
            style.BorderLeft = borderLeft;
            style.BorderRight = borderRight;
            style.BorderTop = borderTop;
            style.BottomBorderColor = (short)bottomBorderColor;
            style.TopBorderColor = (short)topBorderColor;
            style.LeftBorderColor = (short)leftBorderColor;
            style.RightBorderColor = (short)rightBorderColor;
        }
        /// <summary>
        /// 对单个单元格设置文本属性
        /// </summary>
        /// <param name="styleIndex"></param>
        /// <param name="fontName"></param>
        /// <param name="fontHeightInPoints"></param>
        /// <param name="fontColor"></param>
        /// <param name="isBold"></param>
        /// <param name="isItalic"></param>
        /// <param name="underline"></param>
        /// <param name="fontBoldWeight"></param>
        /// <param name="typeOffset"></param>
        /// <param name="isStrikeout"></param>
        public void AppendCellStyle(short styleIndex, string fontName, short fontHeightInPoints, ExcelColor fontColor = ExcelColor.Black, bool isBold = false, bool isItalic = false, FontUnderlineType underline = FontUnderlineType.None, FontBoldWeight fontBoldWeight = FontBoldWeight.None, FontSuperScript typeOffset = FontSuperScript.None, bool isStrikeout = false)
        {
            if (!cellStyles.ContainsKey(styleIndex))
            {
                throw new Exception("CellStyle的索引不存在: " + styleIndex);
            }
            var style = (ICellStyle)cellStyles[styleIndex];
            // A new font is created on each call and replaces the style's font. Repeated calls add
            // fonts to the workbook.
            var font = iworkbook.CreateFont();
            font.FontName = fontName;
            font.FontHeightInPoints = fontHeightInPoints;
            font.Color = (short)fontColor;
            font.IsBold = isBold;
            font.IsItalic = isItalic;
            font.Underline = underline;
            // The bold weight is set after IsBold, so a non-default weight replaces the effect of
            // isBold.
            if (fontBoldWeight != FontBoldWeight.None)
            {
                font.Boldweight = (short)fontBoldWeight;
            }
            font.TypeOffset = typeOffset;
            font.IsStrikeout = isStrikeout;
            style.SetFont(font);
        }
        /// <summary>
        /// 设置或 获取工作表是否按页居中水平打印。
        /// <value>如果水平居中打印，则为 true</value>
        /// </summary>
        public bool HorizontallyCenter
        {
            get { return currentWorksheet.HorizontallyCenter; }
            set { currentWorksheet.HorizontallyCenter = value; }
        }
        /// <summary>
        /// 设置或 获取工作表是否按页垂直居中打印。
        /// </summary>
        public bool VerticallyCenter
        {
            get { return currentWorksheet.VerticallyCenter; }
            set { currentWorksheet.VerticallyCenter = value; }
        }
        /// <summary>
        /// 设置或获取一个值，该值指定打印时是否显示网格线
        /// </summary>
        public bool IsPrintGridlines
        {
            get { return currentWorksheet.IsPrintGridlines; }
            set { currentWorksheet.IsPrintGridlines = value; }
        }
        /// <summary>
        /// 设置打印页面大小
        /// </summary>
        /// <param name="paperSize">打印页面大小</param>
        public void SetPaperSize(PaperSize paperSize)
        {
            // The library's PaperSize is the paper code less one.
            currentWorksheet.PrintSetup.PaperSize = (short)(paperSize + 1);
        }
        /// <summary>
        /// 设置或获取打印时纸张方向
        /// </summary>
        public bool Landscape
        {
            get { return currentWorksheet.PrintSetup.Landscape; }
            set { currentWorksheet.PrintSetup.Landscape = value; }
        }
        /// <summary>
        /// 设置或获取工作表所有页的高度
        /// </summary>
        public short FitHeight
        {
            get { return currentWorksheet.PrintSetup.FitHeight; }
            set { currentWorksheet.PrintSetup.FitHeight = value; }
        }
        /// <summary>
        /// 设置或获取工作表所有页的宽度
        /// </summary>
        public short FitWidth
        {
            get { return currentWorksheet.PrintSetup.FitWidth; }
            set { currentWorksheet.PrintSetup.FitWidth = value; }
        }
        /// <summary>
        /// 设置或获取用百分比表示的打印比例
        /// </summary>
        public short Scale
        {
            get { return currentWorksheet.PrintSetup.Scale; }
            set { currentWorksheet.PrintSetup.Scale = value; }
        }
        /// <summary>
        /// 设置或获取打印的工作表是否与页面的大小相适应，即工作表中的内容打印在单页上，或根据FitWidth()和FitHeight()进行缩印
        /// </summary>
        public bool UsePage
        {
            get { return currentWorksheet.PrintSetup.UsePage; }
            set { currentWorksheet.PrintSetup.UsePage = value; }
        }

        /// <summary>
        /// 设置或获取打印的起始行、页
        /// </summary>
        public short PageStart
        {
            get { return currentWorksheet.PrintSetup.PageStart; }
            set { currentWorksheet.PrintSetup.PageStart = value; }
        }
        /// <summary>
        /// 无颜色
        /// </summary>
        public bool NoColor
        {
            get { return currentWorksheet.PrintSetup.NoColor; }
            set { currentWorksheet.PrintSetup.NoColor = value; }
        }
        /// <summary>
        /// 草稿
        /// </summary>
        public bool Draft
        {
            get { return currentWorksheet.PrintSetup.Draft; }
            set { currentWorksheet.PrintSetup.Draft = value; }
        }
        /// <summary>
        /// 缩印方式，是否为从左到右，默认为打印成：从顶部向下再向右打印
        /// </summary>
        public bool LeftToRight
        {
            get { return currentWorksheet.PrintSetup.LeftToRight; }
            set { currentWorksheet.PrintSetup.LeftToRight = value; }
        }
        /// <summary>
        /// 合理排版
        /// </summary>
        public void AutoFit()
        {
            // Both counts are one past the last index. The row count is an exclusive limit, so no
            // row past the data is created; the column count is inclusive, so one more column
            // than the first row holds is fitted.
            var rowCount = GetRowCount();
            var columnCount = GetColumnCount();
            // 判断每一列
            for (int columnIndex = 0; columnIndex <= columnCount; columnIndex++)
            {
                // 存储列宽， 初始化为当前列宽
                var columnWidth = GetColumnWidth(columnIndex);
                // 遍历该列中所有行
                for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                {
                    // 存储每一行
                    IRow newRow = null;
                    // 如果为空 则内部创建
                    if (currentWorksheet.GetRow(rowIndex) == null)
                    {
                        // Missing rows are created as a side effect. After this runs, every row up
                        // to the count exists in the sheet.
                        newRow = currentWorksheet.CreateRow(rowIndex);
                    }
                    else
                    {
                        newRow = currentWorksheet.GetRow(rowIndex);
                    }
                    if (newRow.GetCell(columnIndex) != null)
                    {
                        // 首先建立一个存储Cell单元
                        ICell cell = newRow.GetCell(columnIndex);
                        // Width is measured in characters of the cell's ToString(). A formula cell
                        // counts its formula text, not its result.
                        int length = cell.ToString().Length;
                        // 如果当前的列宽比某列的列宽小很多那么调整
                        if (columnWidth < length)
                        {
                            // Two characters of padding are added, but only when the text is wider
                            // than the width found so far.
                            columnWidth = length + 2;
                        }
                    }
                }
                // Column widths are stored in 1/256 of a character, so the character count is
                // scaled by 256.
                currentWorksheet.SetColumnWidth(columnIndex, columnWidth * 256);
            }
        }

        #endregion

        #region 行列交叉处操作

        /// <summary>
        /// 页眉中间部分
        /// </summary>
        public string HeaderCenter
        {
            get { return currentWorksheet.Header.Center; }
            set { currentWorksheet.Header.Center = value; }
        }

        /// <summary>
        /// 页眉左边部分
        /// </summary>
        public string HeaderLeft
        {
            get { return currentWorksheet.Header.Left; }
            set { currentWorksheet.Header.Left = value; }
        }

        /// <summary>
        /// 页眉右边部分
        /// </summary>
        public string HeaderRight
        {
            get { return currentWorksheet.Header.Right; }
            set { currentWorksheet.Header.Right = value; }
        }

        /// <summary>
        /// 页脚中间部分
        /// </summary>
        public string FooterCeneter
        {
            get { return currentWorksheet.Footer.Center; }
            set { currentWorksheet.Footer.Center = value; }
        }

        /// <summary>
        /// 页脚左边部分
        /// </summary>
        public string FooterLeft
        {
            get { return currentWorksheet.Footer.Left; }
            set { currentWorksheet.Footer.Left = value; }
        }


        /// <summary>
        /// 页脚右边部分
        /// </summary>
        public string FooterRight
        {
            get { return currentWorksheet.Footer.Right; }
            set { currentWorksheet.Footer.Right = value; }
        }
        /// <summary>
        /// 指定不移动的字符，移动行数
        /// </summary>
        /// <param name="colSplit"></param>
        /// <param name="rowSplit"></param>
        public void CreateFreezePane(int colSplit, int rowSplit)
        {
            currentWorksheet.CreateFreezePane(colSplit, rowSplit);
        }
        /// <summary>
        /// 指定不移动的字符，移动行数
        /// </summary>
        /// <param name="colSplit">要冻结的列</param>
        /// <param name="rowSplit">要冻结的行</param>
        /// <param name="leftmostColumn">左边显示的列数（垂直拆分栏左边的列数）</param>
        /// <param name="topRow">上边显示的行数（水平拆分栏上边显示的行数）</param>
        public void CreateFreezePane(int colSplit, int rowSplit, int leftmostColumn, int topRow)
        {
            currentWorksheet.CreateFreezePane(colSplit, rowSplit, leftmostColumn, topRow);
        }
        /// <summary>
        /// （左、右、上、下、页眉、页脚）边距，以英寸为单位
        /// </summary>
        /// <returns></returns>
        public double GetMargin(WorkSheetMarginType margin)
        {
            // The local margin enum is converted by numeric value, so its values must line up with
            // the library's margin types.
            var workSheetMarginType = (NPOI.SS.UserModel.MarginType)margin;
            return currentWorksheet.GetMargin(workSheetMarginType);
        }
        /// <summary>
        /// 设置（左、右、上、下、页眉、页脚）边距，以英寸为单位
        /// </summary>
        /// <param name="margin"></param>
        /// <param name="size"></param>
        public void SetMargin(WorkSheetMarginType margin, double size)
        {
            var workSheetMarginType = (NPOI.SS.UserModel.MarginType)margin;
            currentWorksheet.SetMargin(workSheetMarginType, size);
        }
        /// <summary>
        ///  复制单元格的外观
        /// </summary>
        /// <param name="fromStyle"></param>
        /// <param name="toStyle"></param>
        private void CopyCellStyle(ICellStyle fromStyle, ICellStyle toStyle)
        {
            toStyle.Alignment = fromStyle.Alignment;
            //边框和边框颜色
            toStyle.BorderBottom = fromStyle.BorderBottom;
            toStyle.BorderLeft = fromStyle.BorderLeft;
            toStyle.BorderRight = fromStyle.BorderRight;
            toStyle.BorderTop = fromStyle.BorderTop;
            toStyle.TopBorderColor = fromStyle.TopBorderColor;
            toStyle.BottomBorderColor = fromStyle.BottomBorderColor;
            toStyle.RightBorderColor = fromStyle.RightBorderColor;
            toStyle.LeftBorderColor = fromStyle.LeftBorderColor;
            //背景和前景
            toStyle.FillBackgroundColor = fromStyle.FillBackgroundColor;
            toStyle.FillForegroundColor = fromStyle.FillForegroundColor;

            toStyle.DataFormat = fromStyle.DataFormat;
            toStyle.FillPattern = fromStyle.FillPattern;
            toStyle.IsHidden = fromStyle.IsHidden;
            toStyle.Indention = fromStyle.Indention;//首行缩进
            toStyle.IsLocked = fromStyle.IsLocked;
            toStyle.Rotation = fromStyle.Rotation;//旋转
            toStyle.VerticalAlignment = fromStyle.VerticalAlignment;
            toStyle.WrapText = fromStyle.WrapText;//自动换行
            // GetFont needs the workbook that owns the source style, so the source style must come
            // from iworkbook.
            toStyle.SetFont(fromStyle.GetFont(iworkbook));
        }
        /// <summary>
        /// 复制单元格值和外观
        /// </summary>
        /// <param name="sourceRowIndex">源行号</param>
        /// <param name="sourceColumnIndex">源列号</param>
        /// <param name="targetRowIndex">目标行号</param>
        /// <param name="targetColumnIndex">目标列号</param>
        /// <param name="copyValueFlag">是否复制值</param>
        public void CopyCell(int sourceRowIndex, int sourceColumnIndex, int targetRowIndex, int targetColumnIndex, bool copyValueFlag)
        {
            --sourceRowIndex; --targetRowIndex;--sourceColumnIndex;--targetColumnIndex;
            IRow newSourceRow = currentWorksheet.GetRow(sourceRowIndex);
            // Missing source rows and cells are created, so copying from an empty spot adds an
            // empty cell there.
            if (newSourceRow == null)
            {
                newSourceRow = currentWorksheet.CreateRow(sourceRowIndex);
            }
            ICell sourceCell = newSourceRow.GetCell(sourceColumnIndex);
            if (sourceCell == null)
            {
                sourceCell = newSourceRow.CreateCell(sourceColumnIndex);
            }
            IRow newTargetRow = currentWorksheet.GetRow(targetRowIndex);
            if (newTargetRow == null)
            {
                newTargetRow = currentWorksheet.CreateRow(targetRowIndex);
            }
            ICell targetCell = newTargetRow.GetCell(targetColumnIndex);
            if (targetCell == null)
            {
                targetCell = newTargetRow.CreateCell(targetColumnIndex);
            }
            targetCell.CellStyle = sourceCell.CellStyle;
            if (sourceCell.CellComment != null)
            {
                // The same comment object is assigned to the target rather than a copy.
                targetCell.CellComment = sourceCell.CellComment;
            }
            CellType sourceCellType = sourceCell.CellType;
            // The type is set before the value so the target cell keeps the source kind even when
            // copyValueFlag is false. In that case only style, comment and type move.
            targetCell.SetCellType(sourceCellType);
            if (copyValueFlag)
            {
                if (sourceCellType == CellType.Numeric)
                {
                    // Dates are stored as numbers, so the cell's format decides whether the value
                    // is copied as a DateTime or as a double.
                    if (DateUtil.IsCellDateFormatted(sourceCell))
                    {
                        targetCell.SetCellValue(sourceCell.DateCellValue);
                    }
                    else
                    {
                        targetCell.SetCellValue(sourceCell.NumericCellValue);
                    }
                }
                else if (CellType.String == sourceCellType)
                {
                    targetCell.SetCellValue(sourceCell.RichStringCellValue);
                }
                else if (CellType.Blank == sourceCellType)
                {
                }
                else if (CellType.Boolean == sourceCellType)
                {
                    targetCell.SetCellValue(sourceCell.BooleanCellValue);
                }
                else if (CellType.Error == sourceCellType)
                {
                    targetCell.SetCellErrorValue(sourceCell.ErrorCellValue);
                }
                else if (CellType.Formula == sourceCellType)
                {
                    // The formula text is copied unchanged. References are not adjusted for the
                    // new position.
                    targetCell.SetCellFormula(sourceCell.CellFormula);
                }
            }
        }
        public void CopyCells(int sourceLeftRowIndex, int sourceLeftColumnIndex, int sourceRightRowIndex, int sourceRightColumnIndex, int targetLeftRowIndex, int targetLeftColumnIndex, bool copyValueFlag)
        {
            // The corners are inclusive. Example: rows 2..4 and columns 1..3 copy a 3x3 block with
            // its top-left at the target.
            int rows = sourceRightRowIndex - sourceLeftRowIndex + 1;
            int columns = sourceRightColumnIndex - sourceLeftColumnIndex + 1;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    CopyCell(sourceLeftRowIndex + i, sourceLeftColumnIndex + j, targetLeftRowIndex + i, targetLeftColumnIndex + j, copyValueFlag);
                }
            }
        }
        /// <summary>
        /// 复制单元格值和外观
        /// </summary>
        /// <param name="rownum">源行索引</param>
        /// <param name="columnIndex">原列索引</param>
        /// <param name="targetIndex">目标列索引</param>
        private void CopyCellTo(int rownum, int columnIndex, int targetIndex)
        {
            --rownum; --columnIndex;--targetIndex;
            // The source cell is read as it is; a missing one copies as a blank cell.
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            cell.CopyCellTo(targetIndex);
        }
        /// <summary>
        /// 获取单元格的值，并以字符串形式返回
        /// </summary>
        /// <param name="row">行索引，从1开始</param>
        /// <param name="column">列索引，从1开始</param>
        /// <returns></returns>
        public string GetCellValue(int row, int column)
        {
            --row; --column;
            // Row or column 0 (-1 after the shift) returns "" rather than throwing. This also
            // guards callers that pass already-shifted indices.
            if (row == -1 || column == -1)
            {
                return "";
            }
            // A missing row makes GetRow return null, so the row must exist.
            var cell = currentWorksheet.GetRow(row).GetCell(column);
            if (cell != null)//如果单元格不为空
            {
                if (cell.CellType == CellType.Formula)  //如果是公式形式
                {
                    IFormulaEvaluator e = null;
                    // The evaluator must match the workbook kind. Extension is set by Open or
                    // Create, so one of those must run first.
                    if (Extension.Equals(".xls"))
                    {
                        e = new HSSFFormulaEvaluator(iworkbook);
                    }
                    else
                    {
                        e = new XSSFFormulaEvaluator(iworkbook);
                    }

                    CellValue cellValue = e.Evaluate(cell);
                    // Numeric results are formatted with the current culture, booleans and errors
                    // as their text (TRUE, #DIV/0!). A string result returns its string value.
                    if (cellValue.CellType == CellType.Numeric)
                    {
                        return cellValue.NumberValue.ToString();
                    }
                    if (cellValue.CellType == CellType.Boolean || cellValue.CellType == CellType.Error)
                    {
                        return cellValue.FormatAsString();
                    }

                    return cellValue.StringValue;
                }

                return cell.ToString();
            }

            return "";
        }
        /// <summary>
        /// 删除单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        public void RemoveCell(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            // A fresh cell is created and then removed, so the spot ends up empty. The row must
            // exist.
            var curCell = currentWorksheet.GetRow(rownum).CreateCell(columnIndex);
            currentWorksheet.GetRow(rownum).RemoveCell(curCell);
        }
        /// <summary>
        /// 获取单元格的值，以字符串形式返回
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        public string GetStringCellValue(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.StringCellValue;
        }
        /// <summary>
        /// 获取布尔类型的单元格的值
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        public bool GetBooleanCellValu(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.BooleanCellValue;
        }

        /// <summary>
        /// 获取日期类型的单元格的值
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        public DateTime GetDateCellValue(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.DateCellValue;
        }
        /// <summary>
        /// 获取数值类型的单元格的值
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        public double GetNumericCellValue(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            var cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.NumericCellValue;
        }

        /// <summary>
        /// 获取富文本类型的单元格的值
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns></returns>
        private IRichTextString GetRichStringCellValue(int rownum, int columnIndex)
        {
            --rownum; --columnIndex;
            ICell cell = currentWorksheet.GetRow(rownum).GetCell(columnIndex, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            return cell.RichStringCellValue;
        }
        /// <summary>
        /// 设置布尔类型的单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="value">布尔值</param>
        public void SetCellValue(int rownum, int columnIndex, bool value)
        {
            --rownum; --columnIndex;
            IRow row = currentWorksheet.GetRow(rownum);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rownum);
            }
            ICell cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            // The type is set before the value so an existing cell of another type is converted
            // first.
            cell.SetCellType(CellType.Boolean);
            cell.SetCellValue(value);
        }
        /// <summary>
        /// 设置日期类型的单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="value">日期值</param>
        public void SetCellValue(int rownum, int columnIndex, DateTime value)
        {
            --rownum; --columnIndex;
            IRow row = currentWorksheet.GetRow(rownum);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rownum);
            }
            ICell cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            // The cell is marked as text before the date is set. The result depends on how the
            // library stores a DateTime in a cell of that type.
            cell.SetCellType(CellType.String);
            cell.SetCellValue(value);
        }
        /// <summary>
        /// 设置数值类型的单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="value">数值</param>
        public void SetCellValue(int rownum, int columnIndex, double value)
        {
            --rownum; --columnIndex;
            IRow row = currentWorksheet.GetRow(rownum);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rownum);
            }
            ICell cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            // For .xls the type is left as is, because SetCellValue on a double sets the numeric
            // type itself. For .xlsx it is forced to numeric first.
            if (Extension.Equals(".xlsx"))
            {
                cell.SetCellType(CellType.Numeric);
            }
            cell.SetCellValue(value);
        }
        /// <summary>
        /// 设置字符串类型的单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="value">字符串值</param>
        public void SetCellValue(int rownum, int columnIndex, string value)
        {
            --rownum; --columnIndex;
            IRow row = currentWorksheet.GetRow(rownum);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rownum);
            }
            ICell cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            cell.SetCellType(CellType.String);
            cell.SetCellValue(value);
        }
        /// <summary>
        /// 设置富文本类型的单元格
        /// </summary>
        /// <param name="rownum">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <param name="value">IRichTextString对象</param>
        private void SetCellValue(int rownum, int columnIndex, IRichTextString value)
        {
            --rownum; --columnIndex;
            IRow row = currentWorksheet.GetRow(rownum);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rownum);
            }
            ICell cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            cell.SetCellType(CellType.String);
            cell.SetCellValue(value);
        }
        /// <summary>
        /// 设置单元格公式
        /// </summary>
        /// <param name="rowIndex">单元格的行号</param>
        /// <param name="columnIndex">单元格的列号</param>
        /// <param name="formula">单元格的公式</param>
        public void SetCellFormula(int rowIndex, int columnIndex, string formula)
        {
            --rowIndex; --columnIndex;
            var row = currentWorksheet.GetRow(rowIndex);
            if (row == null)
            {
                row = currentWorksheet.CreateRow(rowIndex);
            }
            var cell = row.GetCell(columnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(columnIndex);
            }
            // For .xlsx the cell is switched to formula type before the formula text is assigned.
            // For .xls only the formula is set.
            if (Extension.Equals(".xlsx"))
            {
                cell.SetCellType(CellType.Formula);
            }
            cell.SetCellFormula(formula);
        }
        /// <summary>
        /// 设置激活单元格
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        public void SetActiveCell(int rowIndex, int columnIndex)
        {
            --rowIndex; --columnIndex;
            currentWorksheet.SetActiveCell(rowIndex, columnIndex);
        }
        /// <summary>
        /// 设置单元格数据有效性（下拉列表）
        /// </summary>
        /// <param name="startRow">开始行</param>
        /// <param name="startColumn">开始列</param>
        /// <param name="endRow">结束行</param>
        /// <param name="endColumn">结束列</param>
        /// <param name="explicitList">要显示的可选文本</param>
        public void SetCellDataValidity(int startRow, int startColumn, int endRow, int endColumn, string[] explicitList)
        {
            IDataValidationHelper dvHelper = null;
            if (Extension.Equals(".xls"))
            {
                // The sheet is cast to the concrete type for the current format. Extension decides
                // which one, so it must match the workbook.
                dvHelper = new HSSFDataValidationHelper(currentWorksheet as HSSFSheet);
            }
            else
            {
                dvHelper = new XSSFDataValidationHelper(currentWorksheet as XSSFSheet);
            }
            // The helper is built before the shift, and the shift only converts the 1-based
            // arguments to 0-based.
            --startRow; --endRow; --startColumn; --endColumn;
            var cellRangeAddressList = new CellRangeAddressList(startRow, endRow, startColumn, endColumn);
            // The list entries are given to the library as literal choices. The error box text
            // tells the user to pick from the drop-down.
            IDataValidationConstraint constraint = dvHelper.CreateExplicitListConstraint(explicitList);
            IDataValidation dataValidate = dvHelper.CreateValidation(constraint, cellRangeAddressList);
            dataValidate.CreateErrorBox("错误", "输入值非法，请按右侧下拉箭头选择!");
            dataValidate.ShowErrorBox = true;
            dataValidate.ShowPromptBox = true;
            currentWorksheet.AddValidationData(dataValidate);
            // Recalculation is requested so formulas are recomputed when the file is opened in the
            // spreadsheet program.
            currentWorksheet.ForceFormulaRecalculation = true;
        }
        /// <summary>
        /// 设置单元格数据有效性（整数范围）
        /// </summary>
        /// <param name="startRow">起始行号</param>
        /// <param name="startColumn">起始列号</param>
        /// <param name="endRow">结束行号</param>
        /// <param name="endColumn">结束列号</param>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        public void SetCellDataValidity(int startRow, int startColumn, int endRow, int endColumn, int minValue, int maxValue)
        {
            IDataValidationHelper dvHelper = null;
            if (Extension.Equals(".xls"))
            {
                dvHelper = new HSSFDataValidationHelper(currentWorksheet as HSSFSheet);
            }
            else
            {
                dvHelper = new XSSFDataValidationHelper(currentWorksheet as XSSFSheet);
            }
            --startRow; --endRow; --startColumn; --endColumn;
            var cellRangeAddressList = new CellRangeAddressList(startRow, endRow, startColumn, endColumn);
            // The bounds are passed as text and apply inclusively to whole numbers.
            IDataValidationConstraint constraint = dvHelper.CreateNumericConstraint(NPOI.SS.UserModel.ValidationType.INTEGER, NPOI.SS.UserModel.OperatorType.BETWEEN, minValue.ToString(), maxValue.ToString());
            IDataValidation dataValidate = dvHelper.CreateValidation(constraint, cellRangeAddressList);
            dataValidate.CreateErrorBox("错误", string.Format("输入值非法，请输入一个{0}--{1}之间的整数值!", minValue, maxValue));
            dataValidate.ShowErrorBox = true;
            dataValidate.ShowPromptBox = true;
            currentWorksheet.AddValidationData(dataValidate);
            currentWorksheet.ForceFormulaRecalculation = true;
        }
        /// <summary>
        /// 将DataTable写入到当前工作表中，并设置样式
        /// </summary>
        /// <param name="dt">要写入的DataTable</param>
        /// <param name="rowIndex">开始写入的行号</param>
        /// <param name="styleIndex">样式索引</param>
        public void WriteDataTable(DataTable dt, int rowIndex, short styleIndex)
        {
            // Two cursors move together over the same row: startRow is 0-based for direct sheet
            // access, and rowIndex is 1-based for the public setters, which subtract 1 themselves.
            int startRow = rowIndex - 1;
            foreach (DataRow dr in dt.Rows)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    IRow newRow = currentWorksheet.GetRow(startRow);
                    if (newRow == null)
                    {
                        newRow = currentWorksheet.CreateRow(startRow);
                    }
                    ICell newCell = newRow.GetCell(j);
                    if (newCell == null)
                    {
                        newRow.CreateCell(j);
                    }
                    // Every value is written as text through ToString(), whatever the column type.
                    // A DBNull value becomes an empty string.
                    SetCellValue(rowIndex, j + 1, dr[j].ToString());
                    // The style index must have been returned by CreateCellStyle, or this throws
                    // on the first cell. An empty table writes nothing and so never checks the
                    // index.
                    SetCellStyle(rowIndex, j + 1, styleIndex);
                }
                // Both cursors advance once per DataRow, so DataTable row n lands on sheet row
                // rowIndex + n.
                startRow++;
                rowIndex++;
            }
        }
        /// <summary>
        /// 是否工作表中当前选定的工作表
        /// </summary>
        public bool IsActive { get { return currentWorksheet.IsActive; } set { currentWorksheet.IsActive = value; } }
        /// <summary>
        /// 设置或获取工作表中显示的最左边一列
        /// </summary>
        public short LeftCol { get { return currentWorksheet.LeftCol; } set { currentWorksheet.LeftCol = value; } }
        /// <summary>
        /// 将工作表设置为选定状态
        /// </summary>
        public void SetActive(bool value)
        {
            currentWorksheet.SetActive(value);
        }
        #endregion

        #region 私有方法


        /// <summary>
        /// 将1 2 ... 转换为A BC D...
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private string convertToColName(int column)
        {
            // Converts a 1-based column number to letters, base 26 with no zero digit. Example: 28
            // gives mod 1 ('B'), then (28-1)/26 = 1 gives 'A', so the result is "AB". 26 gives "Z"
            // and 52 gives "AZ". Zero or a negative number returns an empty string.
            var colName = string.Empty;

            while (column > 0)
            {
                // Subtracting 1 first maps 1..26 onto 'A'..'Z'. Without it, 26 would need a zero
                // digit, which this system does not have.
                var mod = (column - 1) % 26;
                colName = Convert.ToChar(65 + mod) + colName;
                // Removing mod before dividing drops the digit just emitted. When the digit was
                // 'Z', the remainder carries correctly into the next letter.
                column = (column - mod) / 26;
            }

            return colName;
        }
        #endregion
    }
}
