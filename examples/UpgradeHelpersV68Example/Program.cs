// Example host for 016: does the part of the native database upgrade (step v68) that creates the
// COM converter and hands it a stored layout and video wall, then prints what comes back.
using System;
using Clt.Serialization;
using DVRServerCentral;
using ManagedUpgradeHelpers.V68;
using ManagedUpgradeHelpers.V68.DataContracts;

internal static class Program
{
    private static int Main()
    {
        var server = Guid.NewGuid();
        // Viewport coordinates are fractions of the layout. X 0 with width 0.5 is the left half of
        // the 1×2 grid, and the second viewport at X 0.5 takes the right half.
        var viewPort = new LayoutViewPortDataContract { ServerIdentifier = server, ResourceIdentifier = 7, Title = "Gate", X = 0, Y = 0, Width = 0.5, Height = 1 };
        viewPort.CustomData.Add(new MaintainAspectRatioDataContract { Mode = 1 });
        viewPort.CustomData.Add(new LiveViewModelPresetDataContract { PresetIdentifier = "Home" });
        var layout = new LayoutDataContract { ServerIdentifier = server, Title = "Entrance", RowCount = 1, ColumnCount = 2 };
        layout.ViewPorts.Add(viewPort);
        // The second viewport names a different server and has neither a title nor custom data.
        // This hands the converter a viewport from another server next to a fully populated one.
        layout.ViewPorts.Add(new LayoutViewPortDataContract { ServerIdentifier = Guid.NewGuid(), ResourceIdentifier = 9, X = 0.5, Y = 0, Width = 0.5, Height = 1 });
        var layoutData = new DataContractsStorage();
        layoutData.Add(layout);

        var wall = new VideoWallDataContract { RowCount = 1, ColumnCount = 2 };
        wall.Screens.Add(new VideoWallScreenDataContract { Identifier = 1, Title = "Left", Width = 1920, Height = 1080 });
        // Screen geometry is in pixels. The right screen starts at X 1920, directly beside the
        // left one.
        wall.Screens.Add(new VideoWallScreenDataContract { Identifier = 2, Title = "Right", X = 1920, Width = 1920, Height = 1080 });
        var wallData = new DataContractsStorage();
        wallData.Add(wall);

        IDBUbgrade68_DataContractsConverter converter = new DataContractsConverter();
        // The server id is passed in braces format ("B"), and the layout as serialized storage.
        converter.ConvertLayout(server.ToString("B"), Serializer.Serialize(layoutData), out var layoutResult);
        Console.WriteLine("Layout: " + layoutResult);
        converter.ConvertVideoWall(Serializer.Serialize(wallData), out var wallResult);
        Console.WriteLine("Video wall: " + wallResult);
        // Input that is not serialized storage goes through the same call, and any exception is
        // printed by type and message.
        try
        {
            converter.ConvertLayout(server.ToString("B"), "not a stored layout", out _);
        }
        catch (Exception e)
        {
            Console.WriteLine("Bad data: " + e.GetType().Name + ": " + e.Message);
        }

        // Returns 0 whether or not the bad-data call threw.
        return 0;
    }
}
