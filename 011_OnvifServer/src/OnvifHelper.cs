/*
 * Builds the SOAP fault responses the server returns, using Sender faults with ONVIF error
 * subcodes, and throws OnvifFaultException for the profile and generic error cases. It also holds
 * MotionData helpers: an equality test with optional timestamp and grid checks, and a renderer
 * that turns the packed motion grid into text rows. ToRecordingStatus maps persistence recording
 * states onto the search service enumeration. The members share no state, so they can be called in
 * any order.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Text;
using OnvifServer;
using OnvifServer.Search;

namespace OnvifServer
{
	/// <summary>
	/// ONVIF Helper Methods
	/// </summary>
	static internal class OnvifHelper
	{
		/// <summary>
		/// Create Authorization Error Response Message
		/// </summary>
		internal static Message CreateAuthErrorMessage(MessageVersion messageVersion)
		{
			// The specific error sits as a subcode under the generic Sender code, which places the
			// fault on the client side.
			FaultCode subcode = new FaultCode("NotAuthorized", "http://www.onvif.org/ver10/error");
			FaultCode code = new FaultCode("Sender", subcode);
			FaultReason reason = new FaultReason("Sender not Authorized");

			MessageFault fault = MessageFault.CreateFault(code, reason);

			// A null action is passed, so the fault message carries no action header value of its
			// own.
			return Message.CreateMessage(messageVersion, fault, null);
		}

		/// <summary>
		/// Create ActionNotSupported Response Message
		/// </summary>
		internal static Message CreateActionNotSupportedErrorMessage(MessageVersion messageVersion)
		{
			FaultCode subcode = new FaultCode("ActionNotSupported", "http://www.onvif.org/ver10/error");
			FaultCode code = new FaultCode("Sender", subcode);
			FaultReason reason = new FaultReason("Optional Action Not Implemented");

			MessageFault fault = MessageFault.CreateFault(code, reason);

			return Message.CreateMessage(messageVersion, fault, null);
		}

		/// <summary>
		/// Create Fault Response Message
		/// </summary>
		internal static Message CreateFaultMessage(MessageFault messageFault, MessageVersion messageVersion)
		{
			// The caller's fault is used unchanged, so its code and reason must already be built.
			return Message.CreateMessage(messageVersion, messageFault, null);
		}

		/// <summary>
		/// Create Unknown Error Response Message
		/// </summary>
		internal static Message CreateUnknownErrorMessage(MessageVersion messageVersion)
		{
			FaultCode subcode = new FaultCode("Unknown", "http://www.onvif.org/ver10/error");
			FaultCode code = new FaultCode("Sender", subcode);
			FaultReason reason = new FaultReason("Unknown Error");

			MessageFault fault = MessageFault.CreateFault(code, reason);

			return Message.CreateMessage(messageVersion, fault, null);
		}

		/// <summary>
		/// Throw Profile Not Exist Error
		/// </summary>
		internal static void ThrowNoProfileError()
		{
			FaultCode subcode = new FaultCode("NoProfile", "http://www.onvif.org/ver10/error");
			// Nests three levels: Sender, then InvalidArgVal, then NoProfile, so clients that only
			// check InvalidArgVal still recognise the argument error.
			var messageFault = MessageFault.CreateFault(
				FaultCode.CreateSenderFaultCode(
					new FaultCode("InvalidArgVal", "http://www.onvif.org/ver10/error", subcode)
				), "The requested profile token does not exist.");
			// The method never returns normally; callers rely on the throw to abort the current
			// operation.
			throw new OnvifFaultException(messageFault);
		}

		/// <summary>
		/// Throw Generic Error
		/// </summary>
		/// <param name="name">Fault subcode name</param>
		/// <param name="reason">Fault reason text</param>
		internal static void ThrowGenericError(String name, String reason)
		{
			// The caller's name becomes the subcode under Sender, in the same error namespace as
			// the other faults here.
			FaultCode subcode = new FaultCode(name, "http://www.onvif.org/ver10/error");
			FaultCode code = new FaultCode("Sender", subcode);
			FaultReason ver_reason = new FaultReason(reason);

			var messageFault = MessageFault.CreateFault(code, ver_reason);
			throw new OnvifFaultException(messageFault);
		}


		/// <summary>
		/// Compare two MotionData objects for equality
		/// </summary>
		internal static bool MotionDataEqual(MotionData motionDataLeft, MotionData motionDataRight, Boolean compareTimestamp, Boolean compareMotionGrid)
		{
			// Two null objects count as equal, and exactly one null counts as unequal; fields are
			// read only when both are present.
			if (motionDataLeft != null && motionDataRight != null)
			{
				if (motionDataLeft.ChannelId != motionDataRight.ChannelId)
				{
					return false;
				}
				if (motionDataLeft.Stream != motionDataRight.Stream)
				{
					return false;
				}
				if (motionDataLeft.MotionPresent != motionDataRight.MotionPresent)
				{
					return false;
				}
				// With compareTimestamp false, two samples that differ only in time still count as
				// equal.
				if (compareTimestamp && motionDataLeft.Timestamp != motionDataRight.Timestamp)
				{
					return false;
				}
				if (compareMotionGrid)
				{
					// Dimensions are checked first, so grids of different shapes fail before any
					// bytes are compared.
					if (motionDataLeft.Width != motionDataRight.Width || motionDataLeft.Height != motionDataRight.Height)
					{
						return false;
					}
					// Grid bytes are compared in order, and two null grids count as equal.
					if (motionDataLeft.GridData != null && motionDataRight.GridData != null)
					{
						if (!motionDataLeft.GridData.SequenceEqual(motionDataRight.GridData))
						{
							return false;
						}
					}
					else if (motionDataLeft.GridData != null || motionDataRight.GridData != null)
					{
						return false;
					}
				}
			}
			else if (motionDataLeft != null || motionDataRight != null)
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Dump the grid data in a MotionData object for debugging
		/// </summary>
		internal static void DumpMotionData(MotionData motionData)
		{
			if (motionData != null && motionData.MotionPresent)
			{
				int byteIdx = 0;
				// A null GridData makes this test false, so an empty or missing grid produces no
				// output.
				if (motionData.GridData?.Count > byteIdx)
				{
					var stringBuffer = new StringBuilder();
					stringBuffer.AppendFormat("Motion data present on channel {3} stream {4}; motion grid {0}x{1}, {2} byte(s)",
						motionData.Width, motionData.Height, motionData.GridData.Count, motionData.ChannelId, motionData.Stream.ToString());
					// Bits are read row by row, most significant bit first. Example: with width 4,
					// height 2 and byte 0xA0, bits 7 and 5 are set, which gives the row "0-0-" and
					// then "----".
					for (int bitIdx = 0; bitIdx < motionData.Width * motionData.Height; ++bitIdx)
					{
						// A newline starts every row; because the buffer already holds the header,
						// the first row also begins on a new line.
						if ((bitIdx % motionData.Width) == 0)
						{
							if (stringBuffer.Length != 0)
							{
								stringBuffer.Append("\n");
							}
						}
						byteIdx = bitIdx / 8;
						int bitOffs = 7 - (bitIdx % 8);
						int mask = 1 << bitOffs;
						// Stops early when the grid holds fewer than Width*Height bits, which
						// leaves the last row short.
						if (byteIdx >= motionData.GridData.Count)
						{
							break;
						}
						if ((motionData.GridData[byteIdx] & mask) != 0)
						{
							stringBuffer.Append('0');
						}
						else
						{
							stringBuffer.Append('-');
						}
					}
					var gridString = stringBuffer.ToString();
					Int32 gridStringLen = gridString.Length;
				}
			}
		}


		/// <summary>
		/// Convert Persistence RecordingStatusType enumeration to ONVIF Recording Search
		/// RecordingStatus enumeration.
		/// </summary>
		public static OnvifServer.Search.RecordingStatus ToRecordingStatus(this RecordingStatusType recordingStatusType)
		{
			// Any value outside the three listed falls through to Unknown, so no
			// RecordingStatusType value raises an error.
			switch (recordingStatusType)
			{
				case RecordingStatusType.Unknown:
					return OnvifServer.Search.RecordingStatus.Unknown;
				case RecordingStatusType.Recording:
					return OnvifServer.Search.RecordingStatus.Recording;
				case RecordingStatusType.Stopped:
					return OnvifServer.Search.RecordingStatus.Stopped;
				default:
					return OnvifServer.Search.RecordingStatus.Unknown;
			}
		}


		/// <summary>
		/// Dumpable interface.  Used for debugging; implementing classes can
		/// return data about the object that can be dumped to logs.
		/// </summary>
		public interface IDumpable
		{
			/// <summary>
			/// Dump the object state.
			/// </summary>
			/// <returns>
			/// A string containing the object state.
			/// </returns>
			string GetDump();
		}
	}
}
