using System;
using System.Runtime.Serialization;

namespace Mars.Common.Exeptions
{
	[Serializable]
	public class MarsException : Exception
	{
		public MarsException()
		{
		}

		public MarsException(string message) : base(message)
		{
		}

		public MarsException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected MarsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
