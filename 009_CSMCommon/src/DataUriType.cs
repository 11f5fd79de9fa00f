namespace CSM.Common
{
    public enum DataUriType
    {
        Unknown,
        ImagePngBase64,
        ImageJpegBase64,
        IdentifierGarvanexIconText
    }
}
