// The logging facade (namespace Logging, also imported as CYNOTECManagedDevices.Logging by some files)
// serves every file of this library.
global using Logging;
