/*
 * An EventArgs carrying one value of type T in Data.
 */
using System;

namespace Mars.Common.Tools
{
	public class EventArgs<T> : EventArgs
	{
		public T Data { get; set; }
	}
}
