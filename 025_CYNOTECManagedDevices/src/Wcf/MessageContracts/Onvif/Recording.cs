using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class TrackOptions
    {
        /// <summary>
        /// Gets or sets the spare total.
        /// </summary>
        /// <value>The spare total.</value>
        [XmlAttribute()]
        public int SpareTotal { get; set; }

        /// <summary>
        /// Gets or sets the spare total specified.
        /// </summary>
        /// <value>The spare total specified.</value>
        [XmlIgnore()]
        public bool SpareTotalSpecified { get; set; }

        /// <summary>
        /// Gets or sets the spare video.
        /// </summary>
        /// <value>The spare video.</value>
        [XmlAttribute()]
        public int SpareVideo { get; set; }

        /// <summary>
        /// Gets or sets the spare video specified.
        /// </summary>
        /// <value>The spare video specified.</value>
        [XmlIgnore()]
        public bool SpareVideoSpecified { get; set; }

        /// <summary>
        /// Gets or sets the spare audio.
        /// </summary>
        /// <value>The spare audio.</value>
        [XmlAttribute()]
        public int SpareAudio { get; set; }

        /// <summary>
        /// Gets or sets the spare audio specified.
        /// </summary>
        /// <value>The spare audio specified.</value>
        [XmlIgnore()]
        public bool SpareAudioSpecified { get; set; }

        /// <summary>
        /// Gets or sets the spare metadata.
        /// </summary>
        /// <value>The spare metadata.</value>
        [XmlAttribute()]
        public int SpareMetadata { get; set; }

        /// <summary>
        /// Gets or sets the spare metadata specified.
        /// </summary>
        /// <value>The spare metadata specified.</value>
        [XmlIgnore()]
        public bool SpareMetadataSpecified { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class JobOptions
    {
        /// <summary>
        /// Gets or sets the spare.
        /// </summary>
        /// <value>The spare.</value>
        [XmlAttribute()]
        public int Spare { get; set; }

        /// <summary>
        /// Gets or sets the spare specified.
        /// </summary>
        /// <value>The spare specified.</value>
        [XmlIgnore()]
        public bool SpareSpecified { get; set; }

        /// <summary>
        /// Gets or sets the compatible sources.
        /// </summary>
        /// <value>The compatible sources.</value>
        [XmlAttribute()]
        public string[] CompatibleSources { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class RecordingOptions
    {
        /// <summary>
        /// Gets or sets the job.
        /// </summary>
        /// <value>The job.</value>
        [XmlElement(Order = 0)]
        public JobOptions Job { get; set; }

        /// <summary>
        /// Gets or sets the track.
        /// </summary>
        /// <value>The track.</value>
        [XmlElement(Order = 1)]
        public TrackOptions Track { get; set; }

        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 2)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class Capabilities3
    {
        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public System.Xml.XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the dynamic recordings.
        /// </summary>
        /// <value>The dynamic recordings.</value>
        [XmlAttribute()]
        public bool DynamicRecordings { get; set; }

        /// <summary>
        /// Gets or sets the dynamic recordings specified.
        /// </summary>
        /// <value>The dynamic recordings specified.</value>
        [XmlIgnore()]
        public bool DynamicRecordingsSpecified { get; set; }

        /// <summary>
        /// Gets or sets the dynamic tracks.
        /// </summary>
        /// <value>The dynamic tracks.</value>
        [XmlAttribute()]
        public bool DynamicTracks { get; set; }

        /// <summary>
        /// Gets or sets the dynamic tracks specified.
        /// </summary>
        /// <value>The dynamic tracks specified.</value>
        [XmlIgnore()]
        public bool DynamicTracksSpecified { get; set; }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        [XmlAttribute()]
        public string[] Encoding { get; set; }

        /// <summary>
        /// Gets or sets the maximum rate.
        /// </summary>
        /// <value>The maximum rate.</value>
        [XmlAttribute()]
        public float MaxRate { get; set; }

        /// <summary>
        /// Gets or sets the maximum rate specified.
        /// </summary>
        /// <value>The maximum rate specified.</value>
        [XmlIgnore()]
        public bool MaxRateSpecified { get; set; }

        /// <summary>
        /// Gets or sets the maximum total rate.
        /// </summary>
        /// <value>The maximum total rate.</value>
        [XmlAttribute()]
        public float MaxTotalRate { get; set; }

        /// <summary>
        /// Gets or sets the maximum total rate specified.
        /// </summary>
        /// <value>The maximum total rate specified.</value>
        [XmlIgnore()]
        public bool MaxTotalRateSpecified { get; set; }

        /// <summary>
        /// Gets or sets the maximum recordings.
        /// </summary>
        /// <value>The maximum recordings.</value>
        [XmlAttribute()]
        public float MaxRecordings { get; set; }

        /// <summary>
        /// Gets or sets the maximum recordings specified.
        /// </summary>
        /// <value>The maximum recordings specified.</value>
        [XmlIgnore()]
        public bool MaxRecordingsSpecified { get; set; }

        /// <summary>
        /// Gets or sets the maximum recording jobs.
        /// </summary>
        /// <value>The maximum recording jobs.</value>
        [XmlAttribute()]
        public int MaxRecordingJobs { get; set; }

        /// <summary>
        /// Gets or sets the maximum recording jobs specified.
        /// </summary>
        /// <value>The maximum recording jobs specified.</value>
        [XmlIgnore()]
        public bool MaxRecordingJobsSpecified { get; set; }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        [XmlAttribute()]
        public bool Options { get; set; }

        /// <summary>
        /// Gets or sets the options specified.
        /// </summary>
        /// <value>The options specified.</value>
        [XmlIgnore()]
        public bool OptionsSpecified { get; set; }

        /// <summary>
        /// Gets or sets the metadata recording.
        /// </summary>
        /// <value>The metadata recording.</value>
        [XmlAttribute()]
        public bool MetadataRecording { get; set; }

        /// <summary>
        /// Gets or sets the metadata recording specified.
        /// </summary>
        /// <value>The metadata recording specified.</value>
        [XmlIgnore()]
        public bool MetadataRecordingSpecified { get; set; }

        /// <summary>
        /// Gets or sets the supported export file formats.
        /// </summary>
        /// <value>The supported export file formats.</value>
        [XmlAttribute()]
        public string[] SupportedExportFileFormats { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
