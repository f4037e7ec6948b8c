/*
 * Exception type that carries WDM camera errors as a MarsException, with the usual set of
 * constructors.
 */
using System;
using System.Runtime.Serialization;
using Mars.Common.Exeptions;

namespace Mars.quariVia.WDM.Exceptions
{
    [Serializable]
    public class MarsWdmException : MarsException
    {
        public MarsWdmException()
        {
        }

        public MarsWdmException(string message)
            : base(message)
        {
        }

        public MarsWdmException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization, as [Serializable] requires.
        /// </summary>
        protected MarsWdmException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
