using CSM.Shared.DataContracts;

namespace CSM.AdministrationTool.Interfaces
{
    /// <summary>A settings page that writes its part of the settings into a contract and reads it back.</summary>
    public interface IImportExportSettings
    {
        void ExportSettings(VisibilityDataContract contract);

        void ImportSettings(VisibilityDataContract contract);
    }
}
