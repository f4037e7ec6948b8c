/*
 * Checks that SafeInvoke runs an action from another thread on the form's thread, and skips it
 * once the form is disposed.
 */
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Tests.Controls
{
	public class SafeInvokeTests
	{
		[Fact]
		public void FromAnotherThreadTheActionRunsOnTheWindowsThreadAndNotOnceItIsGone()
		{
			var form = new Form();
			// Reading Handle creates the window. The DoEvents loop keeps the test thread
			// processing messages so the invoked action can run there while the other thread
			// waits.
			var handle = form.Handle;
			int ranOn = 0;
			var camera = new Thread(() => form.SafeInvoke(() => ranOn = Thread.CurrentThread.ManagedThreadId));
			camera.Start();
			while(camera.IsAlive)
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, ranOn);

			// After Dispose, the late thread's action must not run at all.
			form.Dispose();
			bool ran = false;
			var late = new Thread(() => form.SafeInvoke(() => ran = true));
			late.Start();
			late.Join();
			Assert.False(ran);
		}
	}
}
