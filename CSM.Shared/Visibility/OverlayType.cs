namespace CSM.Shared.Visibility
{
    /// <summary>The overlays that the client draws over a video viewport.</summary>
    public enum OverlayType
    {
        CameraTitle,
        DateTime,
        RecordingIndicator,
        EventIndicator,
        PtzControls,
        UserButtons
    }

    /// <summary>When an overlay is shown.</summary>
    public enum OverlayVisibilityMode
    {
        Always,
        OnMouseOver,
        Never
    }
}
