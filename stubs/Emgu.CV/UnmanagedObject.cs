// Stand-in for the Emgu CV image library (not served by any registry): managed code over pixel
// buffers. Ptr is a handle that CvInvoke turns back into the object it stands for.
using System;
using System.Runtime.InteropServices;

namespace Emgu.CV
{
	public abstract class UnmanagedObject : IDisposable
	{
		private GCHandle handle;

		protected UnmanagedObject()
		{
			handle = GCHandle.Alloc(this, GCHandleType.Weak);
		}

		public IntPtr Ptr
		{
			get { return GCHandle.ToIntPtr(handle); }
		}

		public static implicit operator IntPtr(UnmanagedObject obj)
		{
			return obj == null ? IntPtr.Zero : obj.Ptr;
		}

		internal static T FromPtr<T>(IntPtr ptr) where T : class
		{
			var target = GCHandle.FromIntPtr(ptr).Target as T;
			if(target == null)
				throw new ArgumentException("The pointer does not stand for a " + typeof(T).Name);
			return target;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(handle.IsAllocated)
				handle.Free();
		}

		~UnmanagedObject()
		{
			Dispose(false);
		}
	}
}
