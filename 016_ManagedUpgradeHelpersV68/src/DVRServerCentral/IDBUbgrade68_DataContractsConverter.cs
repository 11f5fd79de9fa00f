/*
 * COM contract with a fixed interface GUID for turning serialized data-contract text into
 * converted text. Each method hands its result back as a BSTR out string.
 */
using System.Runtime.InteropServices;

namespace DVRServerCentral
{
    [ComImport, Guid("02BE3290-4FE4-4F82-90B3-EE03DB3105BA")]
    public interface IDBUbgrade68_DataContractsConverter
    {
        /// <summary>
        /// The server GUID picks which viewports keep their resource and settings data during
        /// conversion.
        /// </summary>
        [DispId(1)]
        void ConvertLayout([In, MarshalAs(UnmanagedType.BStr)] string sServerGuid, 
                           [In, MarshalAs(UnmanagedType.BStr)] string sDataContract, 
                           [Out, MarshalAs(UnmanagedType.BStr)] out string psSerializedData);                        

        [DispId(2)]
        void ConvertVideoWall([In, MarshalAs(UnmanagedType.BStr)] string sDataContract, 
                              [Out, MarshalAs(UnmanagedType.BStr)] out string psSerializedData);
    }
}
