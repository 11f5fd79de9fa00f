/*
 * Converts between raw SOAP XML text and typed request and response objects.
 * TryGetActionAndMessageVersion inspects the incoming text first: it guesses envelope and
 * addressing versions from the root namespaces and collects candidate action strings.
 * DeserializeXml then builds a message with the chosen version, throws on faults, and returns the
 * typed body plus any WS-Security header. PrepareResponse and PrepareResponse2 turn a response
 * object back into UTF-8 XML text without a byte order mark. Message converters and
 * root-overridden serializers are cached in concurrent dictionaries, and DurationParser and the
 * date helpers convert xsd durations and OLE Automation dates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace OnvifServer
{
  internal static class SoapHelper
  {
    /// <summary>
    /// Used as the To header of WS-Addressing 1.0 responses.
    /// </summary>
    private static readonly EndpointAddress AnonymousEndPointAddress = new EndpointAddress(@"http://www.w3.org/2005/08/addressing/anonymous");

    /// <summary>
    /// Holds one converter per body type, shared by the request and response paths.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, TypedMessageConverter> TypeMessageConverters = new ConcurrentDictionary<Type, TypedMessageConverter>();

    /// <summary>
    /// Keyed by type, root name and namespace, because each XmlSerializer built with overrides
    /// generates new code, which the framework does not cache. Without this cache, repeated calls
    /// would keep generating assemblies.
    /// </summary>
    private static readonly ConcurrentDictionary<(Type, string, string), XmlSerializer> RootOverrideSerializers = new ConcurrentDictionary<(Type, string, string), XmlSerializer>();

    /// <summary>
    /// Checks with TryGetValue first, so GetOrAdd and its factory are reached only on a miss. Under
    /// contention the factory can still run more than once, but only one stored value is returned
    /// to every caller.
    /// </summary>
    private static TValue TryGetOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFunc)
    {
      if (!dictionary.TryGetValue(key, out var outValue))
        return dictionary.GetOrAdd(key, valueFunc);
      return outValue;
    }

    private static void ThrowIfFault(Message message)
    {
      if (!message.IsFault)
        return;

      // int.MaxValue lifts the size limit on the buffered fault detail.
      throw new OnvifFaultException(MessageFault.CreateFault(message, int.MaxValue));
    }

    /// <summary>
    /// Disposing the StreamReader also closes the stream that was passed in.
    /// </summary>
    internal static string GetRequestXml(Stream stream)
    {
      using (StreamReader sr = new StreamReader(stream))
        return sr.ReadToEnd();
    }

    internal static (TRequest, Security?) DeserializeXml<TRequest>(string xml, MessageVersion messageVersion)
    {
      using (StringReader stringReader = new StringReader(xml))
      using (XmlReader reader = XmlReader.Create(stringReader, new XmlReaderSettings { ValidationFlags = XmlSchemaValidationFlags.None, ValidationType = ValidationType.None }))
      using (Message message = Message.CreateMessage(reader, int.MaxValue, messageVersion))
      {
        // A fault envelope becomes an OnvifFaultException before any conversion to TRequest is
        // tried.
        ThrowIfFault(message);

        TypedMessageConverter typedMessageConverter = TryGetOrAdd(TypeMessageConverters, typeof(TRequest), type => TypedMessageConverter.Create(type, "*", string.Empty, new XmlSerializerFormatAttribute()));

        Security? security = null;
        // The Security header is searched for only when the message has headers; otherwise
        // security stays null.
        if (0 < message.Headers.Count)
          security = DeserializeSecurityHeader(message);

        return ((TRequest)typedMessageConverter.FromMessage(message), security);
      }
    }

    internal class MessageVersionGuesser
    {
      /// <summary>
      /// Each envelope namespace URI maps to the SOAP envelope version it identifies.
      /// </summary>
      private static readonly Dictionary<string, EnvelopeVersion> _envelopeVersions = new Dictionary<string, EnvelopeVersion>
      {
        { "http://schemas.xmlsoap.org/soap/envelope/", EnvelopeVersion.Soap11 },
        { "http://www.w3.org/2003/05/soap-envelope", EnvelopeVersion.Soap12 },
        { "http://schemas.microsoft.com/ws/2005/05/envelope/none", EnvelopeVersion.None },
      };

      /// <summary>
      /// Each addressing namespace URI maps to the WS-Addressing version it identifies.
      /// </summary>
      private static readonly Dictionary<string, AddressingVersion> _addressingVersions = new Dictionary<string, AddressingVersion>
      {
        { "http://www.w3.org/2005/08/addressing", AddressingVersion.WSAddressing10 },
        { "http://schemas.xmlsoap.org/ws/2004/08/addressing", AddressingVersion.WSAddressingAugust2004 },
        { "http://schemas.microsoft.com/ws/2005/05/addressing/none", AddressingVersion.None },
      };

      /// <summary>
      /// Only namespaces in scope on the root Envelope start tag are examined, so prefixes declared
      /// deeper, for example on Header, are not seen. Returns false only when reading up to the
      /// root throws. A root not named Envelope still returns true, with empty sets.
      /// </summary>
      public static bool Guess(string xml, out HashSet<EnvelopeVersion> envelopeVersions, out HashSet<AddressingVersion> addressingVersions, out Dictionary<string, string> envelopeNamespaces)
      {
        bool parsed = true;
        envelopeVersions = new HashSet<EnvelopeVersion>();
        addressingVersions = new HashSet<AddressingVersion>();
        envelopeNamespaces = new Dictionary<string, string>();

        try
        {
          using (var stringReader = new StringReader(xml))
          using (var reader = new XmlTextReader(stringReader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
          {
            XmlNodeType nodeType = reader.MoveToContent();
            if (XmlNodeType.Element == nodeType && "Envelope" == reader.LocalName)
            {
              IDictionary<string, string> namespaces = reader.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml);
              if (null != namespaces)
              {
                foreach (KeyValuePair<string, string> pair in namespaces)
                {
                  if (!envelopeNamespaces.ContainsKey(pair.Key))
                    envelopeNamespaces.Add(pair.Key, pair.Value);
                  EnvelopeVersion? envelopeVersion = null;
                  // A namespace URI can match either table. For example, declaring both the SOAP
                  // 1.2 envelope URI and the 2005/08 addressing URI yields Soap12 and
                  // WSAddressing10.
                  if (_envelopeVersions.TryGetValue(pair.Value, out envelopeVersion))
                    envelopeVersions.Add(envelopeVersion);
                  AddressingVersion? addressingVersion = null;
                  if (_addressingVersions.TryGetValue(pair.Value, out addressingVersion))
                    addressingVersions.Add(addressingVersion);
                }
              }
            }
          }
        }
        catch
        {
          parsed = false;
        }

        return parsed;
      }
    }

    /// <summary>
    /// Parses the text once with each supported version whose envelope and addressing both match
    /// the guess. It gathers candidate actions from each parse's Action header and from a URI built
    /// from the body element's namespace and name. bestMessageVersion and requestTo come from the
    /// first parse that has an Action header; if none has one, bestMessageVersion is the first
    /// compatible version. Returns false if any parse throws.
    /// </summary>
    internal static bool TryGetActionAndMessageVersion(string xml, MessageVersion[] messageVersions, out HashSet<string> soapActionSet, out MessageVersion bestMessageVersion, out Uri? requestTo, out Dictionary<string, string> envelopeNamespaces)
    {
      soapActionSet = new HashSet<string>();
      bestMessageVersion = null;
      requestTo = null;
      envelopeNamespaces = null;

      MessageVersionGuesser.Guess(xml, out var envelopeVersions, out var addressingVersions, out envelopeNamespaces);

      // When no known namespace is found, the None versions are used, so such text is matched
      // against the none/none message version.
      if (null == envelopeVersions || 0 == envelopeVersions.Count)
        envelopeVersions = new HashSet<EnvelopeVersion>(new[] { EnvelopeVersion.None });

      if (null == addressingVersions || 0 == addressingVersions.Count)
        addressingVersions = new HashSet<AddressingVersion>(new[] { AddressingVersion.None });

      List<MessageVersion> compatibleMessageVersions = new List<MessageVersion>();
      foreach (var messageVersion in messageVersions)
      {
        // Null entries in messageVersions never match, because both sets lack null and
        // Contains(null) is false.
        if (envelopeVersions.Contains(messageVersion?.Envelope))
        {
          if (addressingVersions.Contains(messageVersion?.Addressing))
            compatibleMessageVersions.Add(messageVersion);
        }
      }

      // When no listed version fits, one is built from the first guessed envelope and addressing
      // values. With several guesses, the HashSet's enumeration order decides which is used.
      if (0 == compatibleMessageVersions.Count)
      {
        EnvelopeVersion envelopeVersion = EnvelopeVersion.None;
        if (0 < envelopeVersions?.Count)
          envelopeVersion = envelopeVersions.First();
        AddressingVersion addressingVersion = AddressingVersion.None;
        if (0 < addressingVersions?.Count)
          addressingVersion = addressingVersions.First();

        compatibleMessageVersions.Add(MessageVersion.CreateVersion(envelopeVersion, addressingVersion));
      }

      try
      {
        foreach (MessageVersion messageVersion in compatibleMessageVersions)
        {
          using (StringReader stringReader = new StringReader(xml))
          {
            // Fragment conformance relaxes document-level rules such as requiring a single root
            // element.
            XmlReaderSettings readerSettings = new XmlReaderSettings { ValidationFlags = XmlSchemaValidationFlags.None, ValidationType = ValidationType.None, ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlReader reader = XmlReader.Create(stringReader, readerSettings))
            using (Message message = Message.CreateMessage(reader, int.MaxValue, messageVersion))
            {
              if (!string.IsNullOrEmpty(message.Headers.Action))
              {
                soapActionSet.Add(message.Headers.Action);

                if (null == bestMessageVersion)
                  bestMessageVersion = messageVersion;
                if (null == requestTo)
                  requestTo = message.Headers.To;
              }

              (string bodyName, string bodyNamespaceUri) = GetBodyNameAndNamespaceUri(message);
              if (!string.IsNullOrEmpty(bodyName) && !string.IsNullOrEmpty(bodyNamespaceUri))
              {
                if (bodyNamespaceUri.EndsWith("/"))
                  soapActionSet.Add(bodyNamespaceUri + bodyName);
                else
                  soapActionSet.Add(bodyNamespaceUri + "/" + bodyName);
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // On failure the out values may already be partly filled, for example with actions from
        // earlier versions.
        return false;
      }

      if (null == bestMessageVersion)
      {
        // Without an Action header, falls back to the first compatible version.
        if (0 < compatibleMessageVersions?.Count)
          bestMessageVersion = compatibleMessageVersions[0];
      }

      return true;
    }

    /// <summary>
    /// Reads the first body node; when that node is not an element, two empty strings are returned
    /// and no body-derived action is added.
    /// </summary>
    private static (string, string) GetBodyNameAndNamespaceUri(Message message)
    {
      string name = string.Empty, namespaceUri = string.Empty;
      if (null != message)
      {
        var reader = message.GetReaderAtBodyContents();
        if (null != reader && XmlNodeType.Element == reader.NodeType)
        {
          name = reader.LocalName;
          namespaceUri = reader.NamespaceURI;
        }
      }

      return (name, namespaceUri);
    }

    private static Security? DeserializeSecurityHeader(Message message)
    {
      // Looks up the OASIS WS-Security 1.0 Security header; FindHeader gives -1 when the header is
      // absent.
      int securityIndex = message.Headers.FindHeader("Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");

      if (-1 == securityIndex)
        return null;

      using (StringReader stringReader = new StringReader(message.Headers[securityIndex].ToString()))
      {
        // A new serializer for Security is built on each call, and any deserialization error
        // propagates to the caller.
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(Security));
        return (Security)(xmlSerializer.Deserialize(stringReader));
      }
    }

    /// <summary>
    /// Created with BOM output turned off, so neither writing nor decoding adds a byte order mark.
    /// </summary>
    private static readonly UTF8Encoding Utf8EncodingNoBom = new UTF8Encoding(false);

    /// <summary>
    /// Prepare response for the given request.
    /// </summary>
    /// <typeparam name="TResponse">Response type.</typeparam>
    /// <param name="response">Response object.</param>
    /// <returns>Response xml string.</returns>
    internal static string PrepareResponse2<TResponse>(TResponse response, string action, MessageVersion messageVersion, List<MessageHeader> headers = null)
    {
      // Unlike PrepareResponse, this adds no To, MessageID or Action headers. The output is
      // indented with two spaces and CRLF line breaks, has no XML declaration, and passes through
      // OnvifPrefixForcingXmlWriter with SuppressXsiXsdOnBody set.
      Type requestedType = typeof(TResponse);
      TypedMessageConverter converter = TryGetOrAdd(TypeMessageConverters, requestedType,
        type => TypedMessageConverter.Create(type, "*", string.Empty, new XmlSerializerFormatAttribute()));

      using (var ms = new MemoryStream())
      {
        using (Message responseMessage = converter.ToMessage(response, messageVersion))
        {
          if (null != headers)
          {
            foreach (MessageHeader header in headers)
              responseMessage.Headers.Add(header);
          }

          var settings = new XmlWriterSettings
          {
            Encoding = Utf8EncodingNoBom,     // BOM-free
            OmitXmlDeclaration = true,
            Indent = true,
            IndentChars = "  ",
            NewLineChars = "\r\n",
            NewLineHandling = NewLineHandling.Replace
          };

          using (var underlying = XmlWriter.Create(ms, settings))
          using (var writer = new OnvifPrefixForcingXmlWriter(underlying)
          {
            SuppressXsiXsdOnBody = true,
          })
          {
            responseMessage.WriteMessage(writer);
            writer.Flush();
          }
        }

        // The writers are disposed before ToArray, so all buffered output has reached the memory
        // stream.
        return Utf8EncodingNoBom.GetString(ms.ToArray());
      }
    }

    /// <summary>
    /// For WS-Addressing 1.0 it adds an anonymous To and a fresh MessageID. It sets Action only
    /// when the converter left it empty and action is non-empty, then appends any extra headers and
    /// writes unindented XML with XmlTextWriter.
    /// </summary>
    internal static string PrepareResponse<TResponse>(TResponse response, string action, MessageVersion messageVersion, List<MessageHeader> headers)
    {
      Type requestedType = typeof(TResponse);
      TypedMessageConverter converter = TryGetOrAdd(TypeMessageConverters, requestedType, type => TypedMessageConverter.Create(type, "*", string.Empty, new XmlSerializerFormatAttribute()));

      using (var ms = new MemoryStream())
      {
        using (Message responseMessage = converter.ToMessage(response, messageVersion))
        {
          if (AddressingVersion.WSAddressing10 == messageVersion.Addressing)
          {
            responseMessage.Headers.To = AnonymousEndPointAddress.Uri;
            responseMessage.Headers.MessageId = new UniqueId();
          }

          if (string.IsNullOrEmpty(responseMessage.Headers.Action) && !string.IsNullOrEmpty(action))
            responseMessage.Headers.Action = action;

          if (null != headers)
          {
            foreach (MessageHeader header in headers)
              responseMessage.Headers.Add(header);
          }

          using (var xmlTextWriter = new XmlTextWriter(ms, Utf8EncodingNoBom))
          {
            responseMessage.WriteMessage(xmlTextWriter);
            xmlTextWriter.Flush();
            // Returns the bytes written to the stream.
            return Utf8EncodingNoBom.GetString(ms.ToArray());
          }
        }
      }
    }

    /// <summary>
    /// Serializes obj with its root element renamed to rootName in defaultNamespace, then returns
    /// that element from a newly loaded XmlDocument. The override object built here is used only on
    /// a cache miss; later calls with the same key reuse the cached serializer.
    /// </summary>
    internal static XmlElement SerializeObjectToXmlElement<TObject>(TObject obj, string rootName, string defaultNamespace)
    {
      var xmlRootAttribute = new XmlRootAttribute(rootName);
      xmlRootAttribute.Namespace = defaultNamespace;

      var attributes = new XmlAttributes();
      attributes.XmlRoot = xmlRootAttribute;

      XmlAttributeOverrides overrides = new XmlAttributeOverrides();
      overrides.Add(typeof(TObject), attributes);

      XmlSerializer serializer = TryGetOrAdd(RootOverrideSerializers, (typeof(TObject), rootName, defaultNamespace), key => new XmlSerializer(typeof(TObject), overrides));
      using (MemoryStream stream = new MemoryStream())
      {
        serializer.Serialize(stream, obj);
        // Rewinds the stream so Load reads from the start of what was just written.
        stream.Position = 0;

        XmlDocument document = new XmlDocument();
        document.Load(stream);
        return document.DocumentElement;
      }
    }

    public static string DateTimeToString(DateTime dateTime)
    {
      // The trailing Z is written literally whatever the Kind, and the value is not converted to
      // UTC first.
      return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
    }

    /// <summary>
    /// Zero and negative values map to DateTime.MinValue instead of the OLE Automation base date.
    /// Positive values come back from FromOADate with Unspecified kind.
    /// </summary>
    public static DateTime DoubleToDateTime(double value)
    {
      if (0.0 >= value)
        return DateTime.MinValue;

      return DateTime.FromOADate(value);
    }

    /// <summary>
    /// Performs the same conversion but marks the result as UTC without shifting it; zero and
    /// negative values are not special-cased here.
    /// </summary>
    public static DateTime FromOaDateUtc(this double oaDate)
      => DateTime.SpecifyKind(DateTime.FromOADate(oaDate), DateTimeKind.Utc);

    internal class DurationParser
    {
      /// <summary>
      /// Parses an xsd duration into milliseconds, counting a month as 30 days and a year as 12
      /// months. Example: "-P1MT1.5S" sets sign -1 and months 1 (2,592,000,000 ms), then seconds 1
      /// and fraction 5 normalized to 500. The total is 2,592,001,500, negated to -2,592,001,500.
      /// </summary>
      public static bool TryParse(string value, out long duration)
      {
        duration = 0;

        if (string.IsNullOrEmpty(value))
          return false;

        int offset = 0;

        int sign = 1;
        if (value[offset] == '-')
        {
          offset++;
          sign = -1;
        }

        // A lone "-" is rejected.
        if (offset >= value.Length)
          return false;

        if (value[offset++] != 'P')
          return false;

        uint years = 0, months = 0, days = 0;
        // Something must follow P: "P" alone fails because TryParseDurationDate rejects an offset
        // at the end of the text.
        if (!TryParseDurationDate(value, ref offset, out years, out months, out days))
          return false;

        uint hours = 0, minutes = 0, seconds = 0, milliseconds = 0;
        // The time part is parsed only when text remains after the T. "P1DT" has nothing after T
        // and is accepted with zero time.
        if (offset < value.Length && !TryParseDurationTime(value, ref offset, out hours, out minutes, out seconds, out milliseconds))
          return false;

        duration =
          sign *
          (((long)years * 12 + months) * 30 * 24 * 60 * 60 * 1000 +
          (long)days * 24 * 60 * 60 * 1000 +
          (long)hours * 60 * 60 * 1000 +
          (long)minutes * 60 * 1000 +
          (long)seconds * 1000 +
          milliseconds);

        return true;
      }

      /// <summary>
      /// Reads the Y, M and D parts in that order, each at most once, and stops just past a T,
      /// leaving offset at the time part. A unit out of order fails, for example "P1D2Y", as does
      /// an unknown letter such as the H in "P1H".
      /// </summary>
      internal static bool TryParseDurationDate(string value, ref int offset, out uint years, out uint months, out uint days)
      {
        years = months = days = 0;

        if (string.IsNullOrEmpty(value))
          return false;
        if (0 > offset || offset >= value.Length)
          return false;

        bool isYearSet = false, isMonthSet = false, isDaySet = false;

        uint number = 0;
        while (offset < value.Length)
        {
          // Parse T character.
          if (value[offset] == 'T')
          {
            offset++;
            return true;
          }

          if (!TryParseInteger(value, ref offset, out number))
            return false;

          // A number with no unit letter after it, such as "P5", fails.
          if (offset >= value.Length)
            return false;

          switch (value[offset++])
          {
            case 'Y':
              if (isYearSet || isMonthSet || isDaySet)
                return false;
              isYearSet = true;
              years = number;
              break;
            case 'M':
              if (isMonthSet || isDaySet)
                return false;
              isMonthSet = true;
              months = number;
              break;
            case 'D':
              if (isDaySet)
                return false;
              isDaySet = true;
              days = number;
              break;
            default:
              return false;
          }
        }

        return true;
      }

      /// <summary>
      /// Reads H, then M, then seconds with an optional fraction. A '.' marks the number before it
      /// as whole seconds and the digits after it as the fraction, which must end with S; "1.5H"
      /// fails.
      /// </summary>
      internal static bool TryParseDurationTime(string value, ref int offset, out uint hours, out uint minutes, out uint seconds, out uint milliseconds)
      {
        hours = minutes = seconds = milliseconds = 0;

        if (string.IsNullOrEmpty(value))
          return false;
        if (0 > offset || offset >= value.Length)
          return false;

        bool isHourSet = false, isMinuteSet = false, isSecondSet = false, isMillisecondSet = false;
        bool parseingFraction = false;

        uint number = 0;
        uint fraction = 0;
        int fractionDigits = 0;
        while (offset < value.Length)
        {
          // In the fraction pass the digits go into fraction, while number keeps the whole seconds
          // read before the dot.
          if (parseingFraction)
          {
            int fractionStart = offset;
            if (!TryParseInteger(value, ref offset, out fraction))
              return false;
            fractionDigits = offset - fractionStart;
            parseingFraction = false;
          }
          else
          {
            if (!TryParseInteger(value, ref offset, out number))
              return false;
          }

          if (offset >= value.Length)
            return false;

          switch (value[offset++])
          {
            case 'H':
              if (isHourSet || isMinuteSet || isMillisecondSet || isSecondSet)
                return false;
              isHourSet = true;
              hours = number;
              break;
            case 'M':
              if (isMinuteSet || isMillisecondSet || isSecondSet)
                return false;
              isMinuteSet = true;
              minutes = number;
              break;
            case '.':
              if (isMillisecondSet || isSecondSet)
                return false;
              isMillisecondSet = true;
              parseingFraction = true;
              break;
            case 'S':
              if (isSecondSet)
                return false;

              // Normalize fraction to milliseconds.
              if (isMillisecondSet)
              {
                // Scales the fraction to three digits: ".5" becomes 500, ".05" becomes 50 because
                // its leading zero counts as a digit, and ".123456" is truncated to 123.
                for (; fractionDigits > 3; fractionDigits--)
                  fraction /= 10;
                for (; fractionDigits < 3; fractionDigits++)
                  fraction *= 10;
                milliseconds = fraction;
              }

              isSecondSet = true;
              seconds = number;
              break;
            default:
              return false;
          }
        }

        return true;
      }

      /// <summary>
      /// Accumulates consecutive ASCII digits from offset and leaves offset at the first non-digit.
      /// It succeeds only if at least one digit was read. Example: on "12H" the offset moves from 0
      /// to 2 and the result is 12.
      /// </summary>
      internal static bool TryParseInteger(string value, ref int offset, out uint result)
      {
        result = 0;

        if (string.IsNullOrEmpty(value))
          return false;

        if (0 > offset || offset >= value.Length)
          return false;

        int start = offset;

        while (offset < value.Length)
        {
          char ch = value[offset];
          switch (ch)
          {
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
              result = result * 10 + ((uint)ch - '0');
              break;
            default:
              return 0 < (offset - start);
          }
          offset++;
        }

        return 0 < (offset - start);
      }
    }

    public const string OnvifErrorNamespaceUri = "http://www.onvif.org/ver10/error";
  }
}
