using System.IO;
using System.Text;
using Clt.Serialization;

namespace CSM.Shared.Helpers
{
    /// <summary>
    /// The administrator's settings for every client of this machine: one DataContractsStorage kept
    /// as a file in the product's data folder, and the same format in exported .config files.
    /// </summary>
    public static class SerializationHelper
    {
        public static string PersistentAdminDataFile =>
            Path.Combine(Ralsavel.ProgramData.GetDirectory(), "Client", "AdminSettings.config");

        /// <summary>The stored settings, or an empty storage when none were saved yet.</summary>
        public static DataContractsStorage LoadPersistentAdminData()
        {
            var file = PersistentAdminDataFile;
            return File.Exists(file) ? ImportPersistentData(file) : new DataContractsStorage();
        }

        public static void SavePersistentAdminData(DataContractsStorage storage)
        {
            ExportPersistentData(PersistentAdminDataFile, storage);
        }

        /// <summary>Throws when the file holds no settings.</summary>
        public static DataContractsStorage ImportPersistentData(string path)
        {
            return Serializer.Deserialize<DataContractsStorage>(File.ReadAllText(path, Encoding.UTF8));
        }

        public static void ExportPersistentData(string path, DataContractsStorage storage)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, Serializer.Serialize(storage), Encoding.UTF8);
        }
    }
}
