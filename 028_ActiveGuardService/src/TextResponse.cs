/*
 * A text payload, with a flag telling whether Data holds compressed content.
 */
namespace ActiveGuard.Service
{
    public class TextResponse
    {
        public bool IsCompressed { get; set; }
        public string Data { get; set; }
    }
}
