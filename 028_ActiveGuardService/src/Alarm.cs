/*
 * An alarm record written as XML, with one element per property. CameraId is written as CameraID,
 * and every value, including the time and the image data, is kept as a string.
 */
using System.Xml.Serialization;

namespace ActiveGuard.Service
{
    public class Alarm
    {
        [XmlElement("EventTime")]
        public string EventTime { get; set; }

        [XmlElement("CameraID")]
        public string CameraId { get; set; }

        [XmlElement("AlertName")]
        public string AlertName { get; set; }

        [XmlElement("Image1Name")]
        public string Image1Name { get; set; }

        [XmlElement("Image1Data")]
        public string Image1Data { get; set; }

        [XmlElement("Category")]
        public string Category { get; set; }

        [XmlElement("Other1")]
        public string Other1 { get; set; }

        [XmlElement("Other2")]
        public string Other2 { get; set; }
    }
}
