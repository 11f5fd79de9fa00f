/*
 * Feeds DataContractsConverter serialized DataContractsStorage objects and reads its XML output
 * back with DataContractSerializer. ConvertLayout takes a server identifier as a string and keeps
 * per-viewport settings and user buttons only for that server. ConvertVideoWall keeps the wall's
 * grid and screens. Input that does not deserialize throws. Each conversion returns its text
 * through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Clt.Serialization;
using ManagedUpgradeHelpers.V68;
using ManagedUpgradeHelpers.V68.DataContracts;
using UpgradeHelpers.V68;
using Xunit;

namespace Tests.Net48.ManagedUpgradeHelpersV68
{
    public class DataContractsConverterTests
    {
        /// <summary>
        /// Parses converter output into the expected result type; a type mismatch or malformed XML
        /// surfaces as a serializer exception and fails the test.
        /// </summary>
        private static T Read<T>(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
        }

        [Fact]
        public void ConvertLayout_KeepsOnlyTheServersViewPortSettings()
        {
            // Two server ids: own is tagged with server, foreign with other, and the user buttons
            // mix both.
            var server = Guid.NewGuid();
            var other = Guid.NewGuid();
            // Y is left at its default, so the converted Rect built from X, Y, Width and Height is
            // (0.25, 0, 0.5, 1).
            var own = new LayoutViewPortDataContract { ServerIdentifier = server, ResourceIdentifier = 7, X = 0.25, Width = 0.5, Height = 1 };
            own.CustomData.Add(new ViewPortExtendedDataContract { IsLocked = true });
            own.CustomData.Add(new MaintainAspectRatioDataContract { Mode = 2 });
            own.CustomData.Add(new DigitalPtzControllerDataContract { Pan = 0.1, Tilt = 0.2, Zoom = 3, Mode = 1 });
            own.CustomData.Add(new MapViewPortDataContract { X = 1, Y = 2, Width = 3, Height = 4 });
            // Only button 11 belongs to the converted server, so button 12 is dropped.
            own.CustomData.Add(new UserButtonsDataContract
            {
                UserButtons = new List<UserButtonsDataContract.UserButtonDataContract>
                {
                    new UserButtonsDataContract.UserButtonDataContract { ServerIdentifier = server, Identifier = 11 },
                    new UserButtonsDataContract.UserButtonDataContract { ServerIdentifier = other, Identifier = 12 },
                }
            });
            own.CustomData.Add(new LiveViewModelPresetDataContract { PresetIdentifier = "P1" });
            // A viewport of another server. It still appears in the output, but with ObjectId 0,
            // no lock and no aspect-ratio setting, as asserted below.
            var foreign = new LayoutViewPortDataContract { ServerIdentifier = other, ResourceIdentifier = 9, Width = 1, Height = 1 };
            foreign.CustomData.Add(new ViewPortExtendedDataContract { IsLocked = true });
            var layout = new LayoutDataContract { RowCount = 2, ColumnCount = 3 };
            layout.ViewPorts.Add(own);
            layout.ViewPorts.Add(foreign);
            var storage = new DataContractsStorage();
            storage.Add(layout);

            // The converted XML comes back through the out parameter.
            new DataContractsConverter().ConvertLayout(server.ToString(), Serializer.Serialize(storage), out var result);

            var converted = Read<VisualLayout>(result);
            Assert.Equal(2, converted.RowCount);
            Assert.Equal(3, converted.ColumnCount);
            // Both viewports are kept in their input order, so index 0 is own and index 1 is
            // foreign.
            Assert.Equal(2, converted.LayoutViewPorts.Count);
            var first = converted.LayoutViewPorts[0];
            Assert.Equal(new System.Windows.Rect(0.25, 0, 0.5, 1), first.Rect);
            Assert.Equal(7, first.ObjectId);
            Assert.True(first.IsLocked);
            Assert.Equal(2, first.MaintainAspectRatio.Mode);
            Assert.Equal(3, first.DigitalPtzPosition.Zoom);
            Assert.Equal(0.2, first.DigitalPtzPosition.Tilt);
            Assert.Equal(4, first.MapPosition.Height);
            Assert.Equal(new[] { 11 }, first.UserButtons.ConvertAll(b => b.Id));
            Assert.Equal("P1", first.PtzPreset.Preset);
            var second = converted.LayoutViewPorts[1];
            Assert.Equal(0, second.ObjectId);
            Assert.False(second.IsLocked);
            Assert.Null(second.MaintainAspectRatio);
        }

        [Fact]
        public void ConvertLayout_OfAVideoWallStorage_GivesEmptyResult()
        {
            var storage = new DataContractsStorage();
            // A storage that holds a video wall rather than a layout; ConvertLayout leaves result
            // as an empty string instead of throwing.
            storage.Add(new VideoWallDataContract());

            new DataContractsConverter().ConvertLayout(Guid.NewGuid().ToString(), Serializer.Serialize(storage), out var result);

            Assert.Equal(string.Empty, result);
        }

        [Fact]
        public void ConvertVideoWall_KeepsItsScreens()
        {
            var wall = new VideoWallDataContract { RowCount = 1, ColumnCount = 2 };
            wall.Screens.Add(new VideoWallScreenDataContract { Identifier = 1, Title = "Left", Width = 1920, Height = 1080 });
            // The right screen sits at X 1920, so its Rect becomes (1920, 0, 1920, 1080).
            wall.Screens.Add(new VideoWallScreenDataContract { Identifier = 2, Title = "Right", X = 1920, Width = 1920, Height = 1080 });
            var storage = new DataContractsStorage();
            storage.Add(wall);

            new DataContractsConverter().ConvertVideoWall(Serializer.Serialize(storage), out var result);

            var converted = Read<VideoWall>(result);
            Assert.Equal(2, converted.ColumnCount);
            Assert.Equal(new[] { "Left", "Right" }, converted.Screens.ConvertAll(s => s.Title));
            Assert.Equal(new System.Windows.Rect(1920, 0, 1920, 1080), converted.Screens[1].Rect);
            Assert.Equal(2, converted.Screens[1].Id);
        }

        [Fact]
        public void Convert_DataThatDoesNotDeserialize_Throws()
        {
            var converter = new DataContractsConverter();
            // ThrowsAny accepts an exception of any type: here for an XML element that is not a
            // storage, and below for text that is not XML at all.
            Assert.ThrowsAny<Exception>(() => converter.ConvertVideoWall("<NotAStorage/>", out _));
            Assert.ThrowsAny<Exception>(() => converter.ConvertLayout(Guid.NewGuid().ToString(), "garbage", out _));
        }
    }
}
