using System.Data;

namespace ValnoZa.NetModuleSearch.Configuration
{
    /// <summary>
    /// The shown coupler information that the export job writes to the workbook.
    /// </summary>
    public class ExportExcelVars
    {
        public string fileFullName;
        public DataTable dtExpandModules;
        public DataTable dtExpandBytes;
        public string moduleType;
        public string ipAddress;
        public string gwAddress;
        public string netMaskAddress;
        public string macAddress;
        public string versionNum;
        public int inputBytes;
        public int outputBytes;
    }
}
