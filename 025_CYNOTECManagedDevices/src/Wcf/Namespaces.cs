// Namespaces that files of this library import from other versions of the ONVIF contract set. Their
// types are all declared in Wcf.MessageContracts.Onvif and its service namespaces; these stay empty.
namespace Wcf.Configuration { }
namespace Wcf.DataContracts.Xsd { }
namespace Wcf.MessageContracts.Onvif.Ver10.Schema { }
namespace Wcf.MessageContracts.Onvif.Ver10.DeviceIOService { }
namespace Wcf.MessageContracts.Onvif.Ver10.ExtensionService { }
namespace Wcf.MessageContracts.Onvif.Ver10.Events.Wsdl { }
namespace Wcf.MessageContracts.Onvif.Ver20.Device { }
namespace Wcf.MessageContracts.Onvif.Ver20.Imaging.Events { }
namespace Wcf.MessageContracts.Onvif.Ver20.Media.Events { }
namespace Wcf.MessageContracts.Onvif.Ver20.PTZ { }
namespace Wcf.MessageContracts.Onvif.Ver20.PTZ.Events { }
namespace Wcf.MessageContracts.Onvif.Ver20.Security { }
namespace Wcf.MessageContracts.Onvif.Ver20.TT { }
namespace Wcf.MessageContracts.Onvif.Ver20.TT.Events { }
namespace CYNOTECManagedDevices.Configuration { }
namespace CYNOTECManagedDevices.Infrastructure { }
namespace CYNOTECManagedDevices.WsdlAccessors { }
namespace ManagedUtilities { }
namespace Drarono.CacheManager { }
namespace Wcf.MessageContracts.Onvif.Services { }
