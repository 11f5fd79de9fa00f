namespace CSM.HttpApi
{
    using System;

    /// <summary>
    /// The MIME type written for an HttpContentType member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HttpContentTypeValueAttribute : Attribute
    {
        public HttpContentTypeValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
