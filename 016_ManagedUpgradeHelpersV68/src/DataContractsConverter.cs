/*
 * Implements the COM converter interface by deserializing a DataContractsStorage and taking the
 * layout or video wall contract from it. That contract is rebuilt as a VisualLayout or VideoWall
 * object, and Converter.Convert turns the object into the returned string. Both methods set result
 * to an empty string first, so a missing top-level contract returns empty. ConvertLayout keeps
 * every viewport rectangle but copies per-viewport data only for the matching server.
 */
using System;
using System.Collections.Generic;
using Clt.Serialization;
using System.Runtime.InteropServices;
using DVRServerCentral;
using ManagedUpgradeHelpers.V68.DataContracts;
using UpgradeHelpers.V68;
using Converter = UpgradeHelpers.V68.Converter;
using ViewPortParameters = UpgradeHelpers.V68.ViewPortParameters;

namespace ManagedUpgradeHelpers.V68
{
    [Guid("C3527D02-0EB9-4FFB-95FC-5169DAE25776")]
    public class DataContractsConverter : IDBUbgrade68_DataContractsConverter
    {
        public void ConvertLayout([In, MarshalAs(UnmanagedType.BStr)] string serverGuid, [In, MarshalAs(UnmanagedType.BStr)] string data, [MarshalAs(UnmanagedType.BStr)] out string result)
        {
            result = string.Empty;

            // Get is expected to return null when the storage holds no contract of the requested
            // type. The null check that follows then ends the call with the empty result.
            var dataContractsStorage = Serializer.Deserialize<DataContractsStorage>(data);

            var layoutDataContract = dataContractsStorage.Get<LayoutDataContract>();
            if (layoutDataContract == null)
            {
                return;
            }

            var visualLayout = new VisualLayout
            {
                RowCount = layoutDataContract.RowCount,
                ColumnCount = layoutDataContract.ColumnCount
            };

            // Parsed only after the empty-result exit, so a malformed serverGuid throws only when
            // a layout contract exists.
            var guid = new Guid(serverGuid);

            foreach (var viewPortDataContract in layoutDataContract.ViewPorts)
            {
                var layoutViewPort = new LayoutViewPort
                {
                    Rect = new System.Windows.Rect(viewPortDataContract.X, viewPortDataContract.Y, viewPortDataContract.Width, viewPortDataContract.Height)
                };
                // The viewport is added before the server check. Viewports of other servers
                // therefore still occupy their rectangle in the converted layout, but carry no
                // object id or settings.
                visualLayout.LayoutViewPorts.Add(layoutViewPort);
                if (viewPortDataContract.ServerIdentifier != guid)
                    continue;

                // Example: a viewport whose ServerIdentifier equals serverGuid and whose
                // ResourceIdentifier is 7 gets ObjectId 7. A viewport of another server keeps
                // whatever ObjectId a new LayoutViewPort has.
                layoutViewPort.ObjectId = viewPortDataContract.ResourceIdentifier;

                // Each optional setting below is looked up by type in the viewport's CustomData
                // and applied only when present. An absent setting leaves the LayoutViewPort
                // untouched.
                var viewPortExtendedDataContract = viewPortDataContract.CustomData.Get<ViewPortExtendedDataContract>();
                if (viewPortExtendedDataContract != null)
                {
                    layoutViewPort.IsLocked = viewPortExtendedDataContract.IsLocked;
                }

                var maintainAspectRatioDataContract = viewPortDataContract.CustomData.Get<MaintainAspectRatioDataContract>();
                if (maintainAspectRatioDataContract != null)
                {
                    layoutViewPort.SetMaintainAspectRatio(new ViewPortParameters.MaintainAspectRatio
                    {
                        Mode = maintainAspectRatioDataContract.Mode
                    });
                }

                var digitalPtzControllerDataContract = viewPortDataContract.CustomData.Get<DigitalPtzControllerDataContract>();
                if (digitalPtzControllerDataContract != null)
                {
                    // Pan and tilt arrive as 0.5 when the stored contract omitted them, because of
                    // that contract's deserialization defaults.
                    layoutViewPort.SetDigitalPtzPosition(new ViewPortParameters.DigitalPtzPosition
                    {
                        Pan = digitalPtzControllerDataContract.Pan,
                        Tilt = digitalPtzControllerDataContract.Tilt,
                        Zoom = digitalPtzControllerDataContract.Zoom,
                        Mode = digitalPtzControllerDataContract.Mode
                    });
                }

                var mapViewPortDataContract = viewPortDataContract.CustomData.Get<MapViewPortDataContract>();
                if (mapViewPortDataContract != null)
                {
                    layoutViewPort.SetMapPosition(new ViewPortParameters.MapPosition
                    {
                        X = mapViewPortDataContract.X,
                        Y = mapViewPortDataContract.Y,
                        Width = mapViewPortDataContract.Width,
                        Height = mapViewPortDataContract.Height
                    });
                }

                var userButtonsDataContract = viewPortDataContract.CustomData.Get<UserButtonsDataContract>();
                if (userButtonsDataContract != null)
                {
                    var userButtons = new List<ViewPortParameters.UserButton>();

                    foreach (var buttonDataContract in userButtonsDataContract.UserButtons)
                    {
                        // Buttons are filtered by server a second time. A viewport of the matching
                        // server can still list buttons for other servers, and those are dropped
                        // here.
                        if (buttonDataContract.ServerIdentifier != guid)
                            continue;

                        userButtons.Add(new ViewPortParameters.UserButton
                        {
                            Id = buttonDataContract.Identifier
                        });
                    }

                    // If every button belonged to another server, the list is empty and no
                    // user-button setting is written.
                    if (userButtons.Count > 0)
                    {
                        layoutViewPort.SetUserButtons(userButtons);
                    }
                }

                var liveViewModelPresetDataContract = viewPortDataContract.CustomData.Get<LiveViewModelPresetDataContract>();
                if (liveViewModelPresetDataContract != null)
                {
                    layoutViewPort.SetPtzPreset(new ViewPortParameters.PtzPreset
                    {
                        Preset = liveViewModelPresetDataContract.PresetIdentifier
                    });
                }
            }

            result = Converter.Convert(visualLayout);
        }

        /// <summary>
        /// Follows the same flow as ConvertLayout but without a server filter. Every screen is
        /// copied, and neither the wall's nor the screens' CustomData is read.
        /// </summary>
        public void ConvertVideoWall([In, MarshalAs(UnmanagedType.BStr)] string data, [MarshalAs(UnmanagedType.BStr)] out string result)
        {
            result = string.Empty;

            var dataContractsStorage = Serializer.Deserialize<DataContractsStorage>(data);

            var vw = dataContractsStorage.Get<VideoWallDataContract>();
            if (vw == null)
            {
                return;
            }

            var visualLayout = new VideoWall
            {
                RowCount = vw.RowCount,
                ColumnCount = vw.ColumnCount
            };

            // Example: a wall with two screens produces a VideoWall with two VideoWallScreens in
            // the same order. Each carries its screen's id, title and X, Y, Width, Height
            // rectangle.
            foreach (var screen in vw.Screens)
            {
                var videoWallScreen = new VideoWallScreen
                {
                    Id = screen.Identifier,
                    Title = screen.Title,
                    Rect = new System.Windows.Rect(screen.X, screen.Y, screen.Width, screen.Height)
                };

                visualLayout.Screens.Add(videoWallScreen);
            }

            result = Converter.Convert(visualLayout);
        }
    }
}
