using System;
using System.Collections.Generic;
using System.IO;

namespace Clt.Export
{
    /// <summary>Writes event entries (titles, fields and images) into one PDF document.</summary>
    public interface IEventEntriesPdf
    {
        void SetDocumentTitle(string title);
        void AddEntry(PdfImageEntry entry);
        void WriteToFile(string path);
        byte[] GetBytes();
    }

    /// <summary>One event of a PDF export: its title, extra fields and images.</summary>
    public class PdfImageEntry
    {
        public class Field
        {
            public string Title { get; set; }
            public string Value { get; set; }
        }

        public class Image
        {
            public string Title { get; set; }

            /// <summary>DateTime.MinValue when the image has no capture time.</summary>
            public DateTime Time { get; set; }

            public Stream ImageStream { get; set; }
        }

        public string Title { get; set; }
        public List<Field> AdditionalFields { get; } = new List<Field>();
        public List<Image> Images { get; } = new List<Image>();
    }
}
