/*
 * Turns XML metadata pushed for each channel into detection rectangles and VCA rule events for the
 * host. The XML is deserialized into the item classes below, whose getter helpers turn empty or
 * "-" values into null. PushMetadata drops data for channels that have not been activated through
 * ActivateChannel. Otherwise ProcessMetadata walks every frame object, builds a DetectionRect
 * through CreateDetectedObject and an event through CreateVcaEvent, and the results are handed
 * back through the callback. One lock guards the channel set, the identifier table and callback
 * reads, while parsing runs outside it.
 */
namespace MilesightLprOnvifPlugin
{

  using System;
  using System.Collections.Generic;
  using CYNOTECManagedDevices;
  using OnvifPluginHelpers;
  using System.Text;
  using System.IO;
  using System.Xml.Serialization;
  using System.Xml;

  #region Metadata items

  /// <summary>
  /// Root of the deserialized stream; the element name and namespace must match the incoming root
  /// element, otherwise Deserialize throws and ProcessMetadata logs the failure as a parse warning.
  /// </summary>
  [XmlRoot("MetadataStream", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
  public class MetadataStreamItem
  {
    [XmlElement("VideoAnalytics")]
    public VideoAnalyticsItem[] VideoAnalytics { get; set; }
  }

  public class VideoAnalyticsItem
  {
    [XmlElement("Frame")]
    public FrameItem[] Frames { get; set; }
  }

  public class FrameItem
  {
    [XmlAttribute("UtcTime")]
    public string UtcTime { get; set; }

    [XmlElement("Object")]
    public ObjectItem[] Objects { get; set; }
  }

  public class ObjectItem
  {
    [XmlAttribute("ObjectId")]
    public string ObjectId { get; set; }

    public AppearanceItem Appearance { get; set; }
  }

  public class AppearanceItem
  {
    public TransformationItem Transformation { get; set; }

    public VehicleInfoItem VehicleInfo { get; set; }

    public LincensePlateInfoItem LicensePlateInfo { get; set; }

    public DataItem Data { get; set; }

    /// <summary>
    /// Linear search for the first SimpleItem whose Name matches exactly (case-sensitive); returns
    /// null when Data, its item array or a matching entry is missing, so callers only need one null
    /// check.
    /// </summary>
    public string GetDataValue(string name)
    {
      if (null != Data && null != Data.SimpleItems)
      {
        foreach (SimpleItemItem item in Data.SimpleItems)
        {
          if (null != item)
          {
            if (item.Name == name)
              return item.Value;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Example: a VehicleSpeed item whose Value is "-" yields null, so no speed line is written
    /// into the VCA additional info.
    /// </summary>
    public string GetSpeed()
    {
      string value = GetDataValue("VehicleSpeed");
      if (string.IsNullOrEmpty(value))
        return null;
      if ("-" == value)
        return null;
      return value;
    }

    public string GetDirection()
    {
      string value = GetDataValue("VehicleDirection");
      if (string.IsNullOrEmpty(value))
        return null;
      if ("-" == value)
        return null;
      return value;
    }
  }

  public class TransformationItem
  {
    public PointItem Translate { get; set; }

    public PointItem Scale { get; set; }
  }

  public class PointItem
  {
    [XmlAttribute("x")]
    public double X { get; set; }

    [XmlAttribute("y")]
    public double Y { get; set; }
  }

  public class BoundingBoxItem
  {
    [XmlAttribute("left")]
    public double Left { get; set; }

    [XmlAttribute("top")]
    public double Top { get; set; }

    [XmlAttribute("right")]
    public double Right { get; set; }

    [XmlAttribute("bottom")]
    public double Bottom { get; set; }

    /// <summary>
    /// Zero-size and inverted boxes both count as empty; CreateDetectedObject then falls back to
    /// the vehicle box instead of calling SetupBoundingBox with this one.
    /// </summary>
    public bool IsEmpty()
    {
      return Left >= Right || Top >= Bottom;
    }
  }

  public class ColorItem
  {
    /// <summary>
    /// The value comes from an attribute literally named "__anyAttribute"; when that attribute is
    /// absent, Value stays null and GetValue returns null.
    /// </summary>
    [XmlAttribute("__anyAttribute")]
    public string Value { get; set; }

    public string GetValue()
    {
      if (string.IsNullOrEmpty(Value))
        return null;
      if (Value == "-")
        return null;
      return Value;
    }
  }

  public class VehicleInfoItem
  {
    public string Type { get; set; }

    public string Brand { get; set; }

    public ColorItem Color { get; set; }

    public BoundingBoxItem BoundingBox { get; set; }

    /// <summary>
    /// Uses the same rule as the other getters: empty or "-" becomes null, so AddStringToBuilder
    /// and GetVcaEventAdditionalInfo skip the field.
    /// </summary>
    public string GetVehicleType()
    {
      if (string.IsNullOrEmpty(Type))
        return null;
      if (Type == "-")
        return null;
      return Type;
    }

    public string GetVehicleBrand()
    {
      if (string.IsNullOrEmpty(Brand))
        return null;
      if (Brand == "-")
        return null;
      return Brand;
    }
  }

  public class LincensePlateInfoItem
  {
    public string PlateNumber { get; set; }

    public string PlateType { get; set; }

    public string CountryCode { get; set; }

    public ColorItem Color { get; set; }

    public BoundingBoxItem BoundingBox { get; set; }

    /// <summary>
    /// Compared case-sensitively; "White" and "Black" choose the VCA rule in CreateVcaEvent and the
    /// list tag in SetupAttributes, and any other value, including null, counts as neither.
    /// </summary>
    public bool IsWhiteListed()
    {
      if (string.IsNullOrEmpty(PlateType))
        return false;
      return PlateType == "White";
    }

    public bool IsBlackListed()
    {
      if (string.IsNullOrEmpty(PlateType))
        return false;
      return PlateType == "Black";
    }

    /// <summary>
    /// True for an empty plate number or the literal "No Plates"; it is used only to suppress the
    /// warning about a missing plate position.
    /// </summary>
    public bool IsNotDetected()
    {
      if (string.IsNullOrEmpty(PlateNumber))
        return true;
      return PlateNumber == "No Plates";
    }

    public string GetCountryCode()
    {
      if (string.IsNullOrEmpty(CountryCode))
        return null;
      if (CountryCode == "-")
        return null;
      return CountryCode;
    }

    public string GetPlateType()
    {
      if (string.IsNullOrEmpty(PlateType))
        return null;
      if (PlateType == "-")
        return null;
      return PlateType;
    }
  }

  public class DataItem
  {
    [XmlElement("SimpleItem")]
    public SimpleItemItem[] SimpleItems { get; set; }
  }

  public class SimpleItemItem
  {
    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("Value")]
    public string Value { get; set; }
  }

  #endregion

  #region MilesightLprOnvifPluginDevice class

  public class MilesightLprOnvifPluginDevice : IOnvifDevicePlugin
  {

    #region Properties

    protected readonly string _id;

    protected IOnvifPluginCallBack _callback;

    /// <summary>
    /// Number of characters of each incoming metadata string to dump to the trace log; it is read
    /// once in the constructor, and the default of 0 turns dumping off.
    /// </summary>
    protected int _dumpMetadataSize;

    /// <summary>
    /// _callback is assigned only in the constructor, but reads still go through the lock so every
    /// access to device state uses the same guard.
    /// </summary>
    protected IOnvifPluginCallBack Callback
    {
      get
      {
        lock (_lock)
        {
          return _callback;
        }
      }
    }

    protected int DumpMetadataSize
    {
      get
      {
        lock (_lock)
        {
          return _dumpMetadataSize;
        }
      }
    }

    protected readonly object _lock = new object();

    /// <summary>
    /// Channels whose metadata is processed; PushMetadata returns early for any channel not in this
    /// set.
    /// </summary>
    protected HashSet<int> _channels = new HashSet<int>();

    /// <summary>
    /// Shared by all channels; GetObjectId and Cleanup are called only while _lock is held.
    /// </summary>
    protected OnvifPluginHelpers.ObjectIdentifierTable _objectIdentifierTable = new OnvifPluginHelpers.ObjectIdentifierTable();

    #endregion

    #region Public methods

    public MilesightLprOnvifPluginDevice(IOnvifPluginCallBack callback)
    {
      lock (_lock)
      {
        _id = "MilesightLprOnvifPlugin";
        _callback = callback;
        // The registry value is read once per instance, so a changed setting takes effect only for
        // a newly created device.
        _dumpMetadataSize = OnvifPluginHelpers.RegistryHelper.ReadValue(_id, "Dump Metadata Size", 0);
      }
    }

    public void SetModel(Model model)
    {
      // Nothing to do here
    }

    /// <summary>
    /// Advertising the VcaRuleDefs flag lets the host request rule definitions from
    /// GetConfigurationData.
    /// </summary>
    public Services GetServices()
    {
      Services result = new Services();
      result.RtspMetadataSubscription = true;
      result.ConfigurationFlags = ConfigurationFlags.VcaRuleDefs;

      return result;
    }

    /// <summary>
    /// Because the set is a HashSet, adding a channel twice or removing an unknown one changes
    /// nothing; the trace runs after the lock is released, so the callback never runs while the
    /// lock is held.
    /// </summary>
    public void ActivateChannel(int channelId, bool activate)
    {
      lock (_lock)
      {
        if (activate)
          _channels.Add(channelId);
        else
          _channels.Remove(channelId);
      }
      IOnvifPluginCallBack callback = Callback;
      if (null != callback)
        callback.Trace(null, channelId, "Milesight LPR plugin has been {0}", activate ? "started" : "stopped");
    }

    /// <summary>
    /// The membership check is done under the lock and then released, so parsing and the callback
    /// run unlocked; a channel deactivated during the call still finishes this push.
    /// </summary>
    public void PushMetadata(int channelId, string data)
    {
      lock (_lock)
      {
        if (!_channels.Contains(channelId))
          return;
      }
      // Parse data
      List<DetectionRect> detectedObjects = null;
      List<KeyValuePair<string, string>> vcaEvents = null;
      // ProcessEvents is called only when at least one detection or event was produced; empty
      // lists are not assigned, so the matching DeviceEvents properties stay unset.
      if (ProcessMetadata(channelId, data, ref detectedObjects, ref vcaEvents))
      {
        DeviceEvents deviceEvents = new DeviceEvents();
        if (null != detectedObjects)
        {
          if (0 < detectedObjects.Count)
            deviceEvents.DetectedObjects = detectedObjects;
        }
        if (null != vcaEvents)
        {
          if (0 < vcaEvents.Count)
            deviceEvents.VcaEvents = vcaEvents;
        }
        IOnvifPluginCallBack callback = Callback;
        if (null != callback)
          callback.ProcessEvents(channelId, deviceEvents);
      }
    }

    public ConfigurationData GetConfigurationData(int channeId, ConfigurationFlags flags)
    {
      ConfigurationData result = null;
      // Returns null unless VcaRuleDefs is requested; the three ids are built through
      // GetFullVcaRuleId exactly as CreateVcaEvent builds them, so events match these titles.
      if (flags.HasFlag(ConfigurationFlags.VcaRuleDefs))
      {
        result = result ?? new ConfigurationData();
        result.VcaRuleDefs = new List<VcaRuleDef>
        {
          new VcaRuleDef { Id = GetFullVcaRuleId(LicensePlateDetectedRuleId), Title = "LPR: License plate detected"},
          new VcaRuleDef { Id = GetFullVcaRuleId(WhiteListedLicensePlateDetectedRuleId), Title = "LPR: White-listed License Plate detected" },
          new VcaRuleDef { Id = GetFullVcaRuleId(BlackListedLicensePlateDetectedRuleId), Title = "LPR: Black-listed License Plate detected" }
        };
      }
      return result;
    }

    public void SetDeviceConfig(string deviceTitle, NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig)
    {
      // No implementation required
    }

    /// <summary>
    /// After the set is cleared, every PushMetadata call returns early until ActivateChannel is
    /// called again; the identifier table is left as it is.
    /// </summary>
    public void Terminate()
    {
      lock (_lock)
      {
        _channels.Clear();
      }
      IOnvifPluginCallBack callback = Callback;
      if (null != callback)
        callback.Trace(null, "Milesight LPR plugin has been terminated");
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Returns true when at least one detection or event was added to the ref lists, which are
    /// created lazily and otherwise stay null. One utcNow value is used for every object in the
    /// call and for the cleanup. Any exception is caught and logged, so items added before a
    /// failure are still returned, together with a true result.
    /// </summary>
    protected bool ProcessMetadata(int channelId, string data, ref List<DetectionRect> detectedObjects, ref List<KeyValuePair<string, string>> vcaEvents)
    {
      // Log metadata size
      DateTime utcNow = DateTime.UtcNow;
      bool result = false;
      bool logMetadataMessage = false;
      try
      {
        // logMetadataMessage records that the data has already been dumped, so the failure message
        // below omits the content.
        if (0 < DumpMetadataSize)
        {
          if (string.IsNullOrEmpty(data))
            Callback.Trace(null, channelId, "Empty metadata received");
          else
          {
            Callback.Trace(null, channelId, "Metadata received, {0} byte(s):\n{1}", data.Length, DumpHelper.GetDump(data, Math.Min(DumpMetadataSize, data.Length), 32, true, true));
            logMetadataMessage = true;
          }
        }
        // Check whether the incoming data is valid or not
        if (null != data)
        {
          // Only a warning is logged; parsing is still attempted, and malformed input then throws
          // into the catch.
          if (!data.StartsWith("<"))
          {
            IOnvifPluginCallBack callback = Callback;
            if (null != callback)
              callback.Warning(null, channelId, "Metadata does not start with opening tag");
          }
        }
        // Try to parse XML
        if (!string.IsNullOrEmpty(data))
        {
          // FixInvalidXml runs first; CheckCharacters is off so characters not allowed in XML do
          // not make the reader throw.
          MetadataStreamItem metadataStream = DeserializeXml<MetadataStreamItem>(FixInvalidXml(data, Callback), false);
          VideoAnalyticsItem[] videoAnalytics = metadataStream?.VideoAnalytics;
          if (null != videoAnalytics)
          {
            foreach (VideoAnalyticsItem videoAnalyticsItem in videoAnalytics)
            {
              FrameItem[] frames = videoAnalyticsItem?.Frames;
              if (null != frames)
              {
                foreach (FrameItem frameItem in frames)
                {
                  ObjectItem[] objects = frameItem?.Objects;
                  if (null != objects)
                  {
                    foreach (ObjectItem objectItem in objects)
                    {
                      // Create detected objects
                      DetectionRect detectedObject = CreateDetectedObject(objectItem, utcNow);
                      // CreateDetectedObject returns null for objects without an ObjectId; such
                      // objects add no detection but still produce a VCA event below.
                      if (null != detectedObject)
                      {
                        detectedObjects = detectedObjects ?? new List<DetectionRect>();
                        detectedObjects.Add(detectedObject);
                        result = true;
                        IOnvifPluginCallBack callback = Callback;
                        if (null != callback)
                          callback.Info(null, "Object detected \"{0}\", ID {1}, class \"{2}\"", detectedObject.Value, detectedObject.Identifier, detectedObject.ClassName);
                      }
                      // Create VCA event
                      KeyValuePair<string, string> vcaEvent = CreateVcaEvent(objectItem, detectedObject);
                      // The key is null only when objectItem is null, so every non-null object
                      // yields an event, whose additional info is null when no detection was
                      // created.
                      if (!string.IsNullOrEmpty(vcaEvent.Key))
                      {
                        vcaEvents = vcaEvents ?? new List<KeyValuePair<string, string>>();
                        vcaEvents.Add(vcaEvent);
                        result = true;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        // The data is appended, capped at 2048 characters, unless it was already dumped above; a
        // maxLength of 0 then logs only the size.
        IOnvifPluginCallBack callback = Callback;
        if (null != callback)
          callback.Warning(exception, channelId, GetUnableToParseMetadataErrorMessage(data, logMetadataMessage ? 0 : 2048));
      }
      // Cleanup identifier table
      lock (_lock)
      {
        // Runs after every call, including after a parse failure, with the same utcNow that
        // GetObjectId received.
        _objectIdentifierTable?.Cleanup(10000u, utcNow);
      }
      return result;
    }

    /// <summary>
    /// Example: 3000 characters with maxLength 2048 give the size plus the first 2048 characters;
    /// maxLength 0 gives only the size; data no longer than maxLength is included whole.
    /// </summary>
    protected string GetUnableToParseMetadataErrorMessage(string data, int maxLength = 1024)
    {
      if (string.IsNullOrEmpty(data))
        return "Unable to parse metadata XML, data is empty";
      if (maxLength < data.Length)
      {
        if (0 < maxLength)
          return string.Format("Unable to parse metadata XML, {0} byte(s):\n{1}", data.Length, data.Substring(0, maxLength));
        return string.Format("Unable to parse metadata XML, {0} byte(s)", data.Length);
      }
      return string.Format("Unable to parse metadata XML, {0} byte(s):\n{1}", data.Length, data);
    }

    /// <summary>
    /// An object without plate info still gets a DetectionRect with an identifier and attributes,
    /// but no class, value or position. The plate box is preferred, then the vehicle box; if
    /// neither is valid, the position fields are not set.
    /// </summary>
    protected DetectionRect CreateDetectedObject(ObjectItem objectItem, DateTime utcNow)
    {
      if (null == objectItem || string.IsNullOrEmpty(objectItem.ObjectId))
        return null;
      DetectionRect result = new DetectionRect();
      AppearanceItem appearance = objectItem.Appearance;
      if (null != appearance)
      {
        LincensePlateInfoItem licensePlateInfo = appearance.LicensePlateInfo;
        if (null != licensePlateInfo)
        {
          // Detections
          result.ClassId = ((int)ObjectClass.LicensePlate).ToString();
          result.ClassName = "License plate";
          result.Value = licensePlateInfo.PlateNumber;
          // Plate position
          if (null != licensePlateInfo.BoundingBox && !licensePlateInfo.BoundingBox.IsEmpty())
          {
            SetupBoundingBox(result, licensePlateInfo.BoundingBox, appearance.Transformation);
          }
          else
          {
            // The warning is skipped for "No Plates" and empty numbers, so frames without a plate
            // do not log it.
            if (!licensePlateInfo.IsNotDetected())
            {
              IOnvifPluginCallBack callback = Callback;
              if (null != callback)
                callback.Warning(null, "Plate \"{0}\" has been detected, but no valid plate position; try to use vehicle position", licensePlateInfo.PlateNumber);
            }
            // Try to use vehicle bounding box
            BoundingBoxItem vehicleBoundingBox = appearance.VehicleInfo?.BoundingBox;
            if (null != vehicleBoundingBox && !vehicleBoundingBox.IsEmpty())
              SetupBoundingBox(result, vehicleBoundingBox, appearance.Transformation);
          }
        }
      }
      // Identifier
      lock (_lock)
      {
        // The identifier is requested after the class, value and position are set, and GetObjectId
        // receives the rectangle in that state.
        result.Identifier = _objectIdentifierTable.GetObjectId(0, result, utcNow);
      }
      // Display time
      if ((0 < result.Width) && (0 < result.Height))
      {
        result.DisplayTimeLive = 500;
        result.DisplayTimeArchive = 500;
      }
      // Additional attributes
      SetupAttributes(result, objectItem);
      // Return value
      return result;
    }

    /// <summary>
    /// Whitelist is checked before blacklist; an object without plate info still gets the generic
    /// plate rule. Only a null objectItem gives a null key, which ProcessMetadata treats as no
    /// event.
    /// </summary>
    protected KeyValuePair<string, string> CreateVcaEvent(ObjectItem objectItem, DetectionRect detectedObject)
    {
      string vcaRuleId = null;
      string vcaEventAdditionalInfo = null;
      if (null != objectItem)
      {
        if (null != objectItem.Appearance?.LicensePlateInfo)
        {
          if (objectItem.Appearance.LicensePlateInfo.IsWhiteListed())
            vcaRuleId = GetFullVcaRuleId(WhiteListedLicensePlateDetectedRuleId);
          else if (objectItem.Appearance.LicensePlateInfo.IsBlackListed())
            vcaRuleId = GetFullVcaRuleId(BlackListedLicensePlateDetectedRuleId);
          else
            vcaRuleId = GetFullVcaRuleId(LicensePlateDetectedRuleId);
        }
        else
          vcaRuleId = GetFullVcaRuleId(LicensePlateDetectedRuleId);
        if (!string.IsNullOrEmpty(vcaRuleId))
          vcaEventAdditionalInfo = GetVcaEventAdditionalInfo(objectItem, detectedObject);
      }
      return new KeyValuePair<string, string>(vcaRuleId, vcaEventAdditionalInfo);
    }

    /// <summary>
    /// The box is copied so NormalizeBoundingBox does not change the deserialized item; a null box
    /// zeroes the rectangle.
    /// </summary>
    protected void SetupBoundingBox(DetectionRect detectionRect, BoundingBoxItem boundingBoxItem, TransformationItem transformationItem)
    {
      if (null != boundingBoxItem)
      {

        BoundingBoxItem box = new BoundingBoxItem()
        {
          Left = boundingBoxItem.Left,
          Right = boundingBoxItem.Right,
          Top = boundingBoxItem.Top,
          Bottom = boundingBoxItem.Bottom
        };
        NormalizeBoundingBox(box, transformationItem?.Translate, transformationItem?.Scale);
        detectionRect.X = box.Left;
        detectionRect.Y = box.Top;
        detectionRect.Width = box.Right - box.Left;
        detectionRect.Height = box.Bottom - box.Top;
      }
      else
      {
        detectionRect.X = 0;
        detectionRect.Y = 0;
        detectionRect.Width = 0;
        detectionRect.Height = 0;
      }
    }

    /// <summary>
    /// Attributes are joined with commas in a fixed order: country code, direction, brand, type,
    /// vehicle colour, then the list tag. Example: only direction and colour present gives
    /// "direction,colour". If nothing is present, Attributes is not assigned.
    /// </summary>
    protected void SetupAttributes(DetectionRect detectionRect, ObjectItem objectItem)
    {
      if (null != objectItem?.Appearance)
      {
        VehicleInfoItem vehicleInfo = objectItem.Appearance.VehicleInfo;
        LincensePlateInfoItem licensePlateInfo = objectItem.Appearance.LicensePlateInfo;
        StringBuilder builder = new StringBuilder();
        AddStringToBuilder(null, licensePlateInfo?.GetCountryCode(), builder);
        AddStringToBuilder(null, objectItem.Appearance.GetDirection(), builder);
        AddStringToBuilder(null, vehicleInfo?.GetVehicleBrand(), builder);
        AddStringToBuilder(null, vehicleInfo?.GetVehicleType(), builder);
        AddStringToBuilder(null, vehicleInfo?.Color?.GetValue(), builder);
        if (null != licensePlateInfo)
        {
          if (licensePlateInfo.IsWhiteListed())
            AddStringToBuilder(null, "Whitelist", builder);
          else if (licensePlateInfo.IsBlackListed())
            AddStringToBuilder(null, "Blacklist", builder);
        }
        if (0 < builder.Length)
          detectionRect.Attributes = builder.ToString();
      }
    }

    #endregion

    #region Static auxiliary methods

    /// <summary>
    /// min is applied before max, so if min is greater than max the result is max.
    /// </summary>
    protected static double Clamp(double value, double min, double max)
    {
      double result = value;
      if (result < min)
        result = min;
      if (result > max)
        result = max;
      return result;
    }

    /// <summary>
    /// Scale is applied before translate: x' = x * scale + translate. Example: Left 0.5, scale.X 2,
    /// translate.X 1 gives 2. Returns whether anything was applied.
    /// </summary>
    protected static bool ApplyTransformation(BoundingBoxItem box, PointItem translate, PointItem scale)
    {
      if (null == box)
        return false;
      bool result = false;
      if (null != scale)
      {
        box.Left *= scale.X;
        box.Right *= scale.X;
        box.Top *= scale.Y;
        box.Bottom *= scale.Y;
        result = true;
      }
      if (null != translate)
      {
        box.Left += translate.X;
        box.Right += translate.X;
        box.Top += translate.Y;
        box.Bottom += translate.Y;
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Undoes ApplyTransformation in reverse order: translate is subtracted, then the result is
    /// divided by scale. A zero scale component skips the whole division instead of dividing by
    /// zero.
    /// </summary>
    protected static bool ApplyInverseTransformation(BoundingBoxItem box, PointItem translate, PointItem scale)
    {
      if (null == box)
        return false;
      bool result = false;
      if (null != translate)
      {
        box.Left -= translate.X;
        box.Right -= translate.X;
        box.Top -= translate.Y;
        box.Bottom -= translate.Y;
        result = true;
      }
      if (null != scale)
      {
        if (0 != scale.X && 0 != scale.Y)
        {
          box.Left /= scale.X;
          box.Right /= scale.X;
          box.Top /= scale.Y;
          box.Bottom /= scale.Y;
          result = true;
        }
      }
      return result;
    }

    /// <summary>
    /// Applies the frame transform, then undoes the fixed InverseTranslate and InverseScale, giving
    /// x -&gt; (x + 1) / 2 and y -&gt; (1 - y) / 2. Example: x -1 becomes 0 and x 1 becomes 1; y 1
    /// becomes 0 and y -1 becomes 1. Clamping to 0..1 and forcing Right &gt;= Left and Bottom &gt;=
    /// Top keep the width and height derived from the box from going negative.
    /// </summary>
    protected static void NormalizeBoundingBox(BoundingBoxItem box, PointItem translate, PointItem scale)
    {
      ApplyTransformation(box, translate, scale);
      ApplyInverseTransformation(box, InverseTranslate, InverseScale);
      box.Left = Clamp(box.Left, 0, 1);
      box.Right = Clamp(box.Right, 0, 1);
      box.Top = Clamp(box.Top, 0, 1);
      box.Bottom = Clamp(box.Bottom, 0, 1);
      if (box.Right < box.Left)
        box.Right = box.Left;
      if (box.Bottom < box.Top)
        box.Bottom = box.Top;
    }

    /// <summary>
    /// Returns default(T), which is null for classes, for empty input; malformed XML throws to the
    /// caller. A new XmlSerializer is created on each call.
    /// </summary>
    protected static T DeserializeXml<T>(string xml, bool checkChars = true)
    {
      T result = default(T);
      if (!string.IsNullOrEmpty(xml))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader sr = new StringReader(xml))
        {
          XmlReaderSettings settings = new XmlReaderSettings();
          settings.CheckCharacters = checkChars;
          using (XmlReader reader = XmlReader.Create(sr, settings))
          {
            result = (T)serializer.Deserialize(reader);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Example: builder "A" and value "B" give "A,B"; with prefix "X:" and delimiter "\n" the
    /// result is "A\nX:B". Nothing is appended, and false is returned, for an empty value or a null
    /// builder.
    /// </summary>
    protected static bool AddStringToBuilder(string prefix, string value, StringBuilder builder, string delimiter = ",")
    {
      if (string.IsNullOrEmpty(value) || null == builder)
        return false;
      if (0 < builder.Length && !string.IsNullOrEmpty(delimiter))
        builder.Append(delimiter);
      if (!string.IsNullOrEmpty(prefix))
        builder.Append(prefix);
      builder.Append(value);
      return true;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// The result is _id, a colon, then ruleId; an empty ruleId gives null, which CreateVcaEvent's
    /// key check treats as no event.
    /// </summary>
    protected string GetFullVcaRuleId(string ruleId)
    {
      if (string.IsNullOrEmpty(ruleId))
        return null;
      lock (_lock)
      {
        return string.Format("{0}:{1}", _id, ruleId);
      }
    }

    /// <summary>
    /// Builds lines of the form field name, colon, value, separated by "\n" in a fixed order, with
    /// a trailing "\n" when anything was written. Returns null if either argument is null and an
    /// empty string if no field has a value.
    /// </summary>
    protected string GetVcaEventAdditionalInfo(ObjectItem objectItem, DetectionRect detectedObject)
    {
      if (null == objectItem || null == detectedObject)
        return null;
      StringBuilder builder = new StringBuilder();
      if (!string.IsNullOrEmpty(detectedObject.Identifier))
        AddStringToBuilder(VcaEventAdditionalInfoFields.ObjectId + ":", detectedObject.Identifier, builder, "\n");
      if (!string.IsNullOrEmpty(detectedObject.ClassId))
        AddStringToBuilder(VcaEventAdditionalInfoFields.ClassId + ":", detectedObject.ClassId, builder, "\n");
      if (!string.IsNullOrEmpty(detectedObject.ClassName))
        AddStringToBuilder(VcaEventAdditionalInfoFields.ClassName + ":", detectedObject.ClassName, builder, "\n");
      if (!string.IsNullOrEmpty(detectedObject.Value))
        AddStringToBuilder(VcaEventAdditionalInfoFields.LicensePlate + ":", detectedObject.Value, builder, "\n");
      VehicleInfoItem vehicleInfoItem = objectItem.Appearance?.VehicleInfo;
      if (null != vehicleInfoItem)
      {
        string carBrand = vehicleInfoItem?.GetVehicleBrand();
        if (!string.IsNullOrEmpty(carBrand))
          AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarMaker + ":", carBrand, builder, "\n");
        string carColor = vehicleInfoItem?.Color?.GetValue();
        if (!string.IsNullOrEmpty(carColor))
          AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarColor + ":", carColor, builder, "\n");
        string carType = vehicleInfoItem?.GetVehicleType();
        if (!string.IsNullOrEmpty(carType))
          AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarType + ":", carType, builder, "\n");
      }
      LincensePlateInfoItem licensePlateInfoItem = objectItem.Appearance?.LicensePlateInfo;
      if (null != licensePlateInfoItem)
      {
        string carCountry = licensePlateInfoItem.GetCountryCode();
        if (!string.IsNullOrEmpty(carCountry))
          AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarCountry + ":", carCountry, builder, "\n");
      }
      string carDirection = objectItem.Appearance?.GetDirection();
      if (!string.IsNullOrEmpty(carDirection))
        AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarDirection + ":", carDirection, builder, "\n");
      string speed = objectItem.Appearance?.GetSpeed();
      if (!string.IsNullOrEmpty(speed))
        AddStringToBuilder(VcaEventAdditionalInfoFields.Speed + ":", speed, builder, "\n");
      if (0 < builder.Length)
        builder.Append("\n");
      return builder.ToString();
    }

    /// <summary>
    /// Rewrites only one exact element text containing an unescaped ampersand into its escaped
    /// form; in every other case the data is returned unchanged. data must not be null, and
    /// ProcessMetadata passes only non-empty data.
    /// </summary>
    protected string FixInvalidXml(string data, IOnvifPluginCallBack callback)
    {
      if (data.Contains(">LYNK&CO<"))
      {
        callback?.Warning(null, "Posible BUG in XML found (ampersand character is not escaped); try to fix it");
        return data.Replace(">LYNK&CO<", ">LYNK&amp;CO<");
      }
      return data;
    }

    /// <summary>
    /// Fixed transform that NormalizeBoundingBox undoes after applying the frame's own
    /// Transformation.
    /// </summary>
    protected static readonly PointItem InverseTranslate = new PointItem() { X = -1, Y = 1 };

    protected static readonly PointItem InverseScale = new PointItem() { X = 2, Y = -2 };

    /// <summary>
    /// Rule id suffixes shared by GetConfigurationData and CreateVcaEvent, so the advertised
    /// definitions and the emitted events use the same ids.
    /// </summary>
    protected static readonly string LicensePlateDetectedRuleId = "LicensePlateDetected";

    protected static readonly string WhiteListedLicensePlateDetectedRuleId = "WhiteListedLicensePlateDetected";

    protected static readonly string BlackListedLicensePlateDetectedRuleId = "BlackListedLicensePlateDetected";

    #endregion

  }

  #endregion

  #region MilesightLprOnvifPluginFactory class

  /// <summary>
  /// Each call creates a new device with its own channel set, identifier table and lock.
  /// </summary>
  public class MilesightLprOnvifPluginFactory : IOnvifPluginFactory
  {
    public IOnvifDevicePlugin CreateDevicePlugin(IOnvifPluginCallBack callback)
    {

      return new MilesightLprOnvifPluginDevice(callback);

    }
  }

  #endregion

}
