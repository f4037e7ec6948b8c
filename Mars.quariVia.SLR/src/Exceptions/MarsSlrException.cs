/*
 * Names the ways a camera request can fail and carries one in an exception, which GetObjectData
 * and the serialization constructor pass along as an int under the key "SlrError".
 */
using System;
using System.Runtime.Serialization;
using Mars.Common.Exeptions;

namespace Mars.quariVia.SLR.Exceptions
{
	public enum SlrError
	{
		DeviceNotFound,
		DeviceBusy,
		NotSupported,
		InvalidParameter,
		AutoFocusFailed,
		FailurePopUpFlash
	}

	/// <summary>A camera body refused or failed a request; SlrError says which way.</summary>
	[Serializable]
	public class MarsSlrException : MarsException
	{
		public MarsSlrException(SlrError error, string message, Exception innerException = null)
			: base(message, innerException)
		{
			SlrError = error;
		}

		protected MarsSlrException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// This must use the same key and int form that GetObjectData writes, or deserializing
			// fails.
			SlrError = (SlrError)info.GetInt32("SlrError");
		}

		public SlrError SlrError { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("SlrError", (int)SlrError);
		}
	}
}
