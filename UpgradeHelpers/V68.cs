/*
 * Data contracts in one shared XML namespace, which Converter writes to strings with
 * DataContractSerializer. RectItem keeps a WPF Rect but serializes it through four private doubles
 * at orders 1 to 4. Derived viewports and screens continue from order 5, so the rectangle always
 * comes before their own fields. Optional viewport settings have private setters, are set only
 * through their Set methods, and are left out of the XML while null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Xml;

namespace UpgradeHelpers.V68
{
    /// <summary>
    /// The layout and video-wall format written by the database upgrade step v68: plain data
    /// contracts that Converter turns into XML text.
    /// </summary>
    internal static class Formats
    {
        /// <summary>
        /// Every contract here uses this string as its XML namespace; changing it changes the
        /// namespace of all written elements.
        /// </summary>
        public const string Namespace = "http://schemas.cynotec.com/garvanex/v68";
    }

    [DataContract(Namespace = Formats.Namespace)]
    public abstract class RectItem
    {
        /// <summary>
        /// Rect itself is not a data member; it reaches the XML only through X, Y, Width and
        /// Height.
        /// </summary>
        public Rect Rect { get; set; }

        [DataMember(Order = 1)]
        private double X { get => Rect.X; set => Rect = new Rect(value, Rect.Y, Rect.Width, Rect.Height); }

        [DataMember(Order = 2)]
        private double Y { get => Rect.Y; set => Rect = new Rect(Rect.X, value, Rect.Width, Rect.Height); }

        [DataMember(Order = 3)]
        private double Width { get => Rect.Width; set => Rect = new Rect(Rect.X, Rect.Y, value, Rect.Height); }

        [DataMember(Order = 4)]
        private double Height { get => Rect.Height; set => Rect = new Rect(Rect.X, Rect.Y, Rect.Width, value); }
    }

    [DataContract(Namespace = Formats.Namespace)]
    public class VisualLayout
    {
        [DataMember(Order = 0)]
        public int RowCount { get; set; }

        [DataMember(Order = 1)]
        public int ColumnCount { get; set; }

        [DataMember(Order = 2)]
        public List<LayoutViewPort> LayoutViewPorts { get; private set; } = new List<LayoutViewPort>();
    }

    /// <summary>One viewport of a layout; the settings set on it are written, the others left out.</summary>
    [DataContract(Namespace = Formats.Namespace)]
    public class LayoutViewPort : RectItem
    {
        [DataMember(Order = 5)]
        public int ObjectId { get; set; }

        [DataMember(Order = 6)]
        public bool IsLocked { get; set; }

        [DataMember(Order = 7, EmitDefaultValue = false)]
        public ViewPortParameters.MaintainAspectRatio MaintainAspectRatio { get; private set; }

        [DataMember(Order = 8, EmitDefaultValue = false)]
        public ViewPortParameters.DigitalPtzPosition DigitalPtzPosition { get; private set; }

        [DataMember(Order = 9, EmitDefaultValue = false)]
        public ViewPortParameters.MapPosition MapPosition { get; private set; }

        [DataMember(Order = 10, EmitDefaultValue = false)]
        public List<ViewPortParameters.UserButton> UserButtons { get; private set; }

        [DataMember(Order = 11, EmitDefaultValue = false)]
        public ViewPortParameters.PtzPreset PtzPreset { get; private set; }

        public void SetMaintainAspectRatio(ViewPortParameters.MaintainAspectRatio value) => MaintainAspectRatio = value;

        public void SetDigitalPtzPosition(ViewPortParameters.DigitalPtzPosition value) => DigitalPtzPosition = value;

        public void SetMapPosition(ViewPortParameters.MapPosition value) => MapPosition = value;

        public void SetUserButtons(List<ViewPortParameters.UserButton> value) => UserButtons = value;

        public void SetPtzPreset(ViewPortParameters.PtzPreset value) => PtzPreset = value;
    }

    public static class ViewPortParameters
    {
        [DataContract(Namespace = Formats.Namespace)]
        public class MaintainAspectRatio
        {
            [DataMember] public int Mode { get; set; }
        }

        [DataContract(Namespace = Formats.Namespace)]
        public class DigitalPtzPosition
        {
            [DataMember(Order = 0)] public double Pan { get; set; }
            [DataMember(Order = 1)] public double Tilt { get; set; }
            [DataMember(Order = 2)] public double Zoom { get; set; }
            [DataMember(Order = 3)] public int Mode { get; set; }
        }

        [DataContract(Namespace = Formats.Namespace)]
        public class MapPosition
        {
            [DataMember(Order = 0)] public double X { get; set; }
            [DataMember(Order = 1)] public double Y { get; set; }
            [DataMember(Order = 2)] public double Width { get; set; }
            [DataMember(Order = 3)] public double Height { get; set; }
        }

        [DataContract(Namespace = Formats.Namespace)]
        public class UserButton
        {
            [DataMember] public int Id { get; set; }
        }

        [DataContract(Namespace = Formats.Namespace)]
        public class PtzPreset
        {
            [DataMember] public string Preset { get; set; }
        }
    }

    [DataContract(Namespace = Formats.Namespace)]
    public class VideoWall
    {
        [DataMember(Order = 0)]
        public int RowCount { get; set; }

        [DataMember(Order = 1)]
        public int ColumnCount { get; set; }

        [DataMember(Order = 2)]
        public List<VideoWallScreen> Screens { get; private set; } = new List<VideoWallScreen>();
    }

    [DataContract(Namespace = Formats.Namespace)]
    public class VideoWallScreen : RectItem
    {
        [DataMember(Order = 5)]
        public int Id { get; set; }

        /// <summary>
        /// A null title is still written, as an element marked nil, because EmitDefaultValue keeps
        /// its default here.
        /// </summary>
        [DataMember(Order = 6)]
        public string Title { get; set; }
    }

    /// <summary>Writes a converted layout or video wall as the XML text the upgraded database stores.</summary>
    public static class Converter
    {
        /// <summary>
        /// Separate overloads fix T to the exact contract type that the serializer is built for.
        /// </summary>
        public static string Convert(VisualLayout layout) => Write(layout);

        public static string Convert(VideoWall videoWall) => Write(videoWall);

        private static string Write<T>(T value)
        {
            var builder = new StringBuilder();
            // The XmlWriter must be disposed before builder.ToString, or its buffered output would
            // be missing; the using block ends first for that reason.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                // A new serializer is built for each call; nothing is cached between conversions.
                new DataContractSerializer(typeof(T)).WriteObject(writer, value);
            }

            return builder.ToString();
        }
    }
}
