/*
 * Contract for pan/tilt/zoom control of the device. It moves a profile continuously, absolutely,
 * relatively or to its home or a preset position, then stops it. It manages presets and reads
 * nodes, configurations, configuration options and status. Every call takes a Context.
 */
using System.Collections.Generic;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IPtzClient
    {
	    /// <summary>
	    /// Moves by velocity with no target, unlike AbsoluteMove (destination) and RelativeMove
	    /// (translation), which both also take a speed.
	    /// </summary>
	    void ContinuousMove(string profileToken, PTZSpeed velocity, Context context);

	    void AbsoluteMove(string profileToken, PTZVector destination, PTZSpeed speed, Context context);

	    PTZNode GetNode(string nodeToken, Context context);

	    PTZNode[] GetNodes(Context context);

	    IList<PTZPreset> GetPresets(string profileToken, Context context);

	    PTZConfigurationOptions GetPtzConfigurationOptions(string configurationToken, Context context);

	    IList<PTZConfiguration> GetPtzConfigurations(Context context);

	    void GotoHomePosition(string profileToken, Context context);

	    void GotoPreset(string profileToken, string presetToken, Context context);

	    void RelativeMove(string profileToken, PTZVector translation, PTZSpeed speed, Context context);

	    PTZStatus GetStatus(string profileToken, Context context);

	    void RemovePreset(string profileToken, string presetToken, Context context);

	    /// <summary>
	    /// Takes both a preset name and a preset token.
	    /// </summary>
	    void SetPreset(string profileToken, string presetName, string presetToken, Context context);

	    /// <summary>
	    /// The two flags choose whether pan/tilt, zoom or both are stopped.
	    /// </summary>
	    void StopMove(string profileToken, bool panTilt, bool zoom, Context context);
    }
}
