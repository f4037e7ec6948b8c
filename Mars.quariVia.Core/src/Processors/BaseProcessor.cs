using System;
using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// One step of the worker's chain. It runs only while enabled and only on the kinds of image
	/// its Mode names.
	/// </summary>
	public abstract class BaseProcessor<TImageInfo>
	{
		private readonly object syncRoot = new object();

		protected BaseProcessor()
		{
			IsEnabled = true;
			Mode = ProcessorMode.Preview | ProcessorMode.Frame;
		}

		public object SyncRoot
		{
			get { return syncRoot; }
		}

		public ProcessorMode Mode { get; set; }

		public bool IsEnabled { get; set; }

		public abstract void Process(ProcessorParam<TImageInfo> processorParam);

		public void DoSynchronized(Action action)
		{
			lock(SyncRoot)
				action();
		}

		/// <summary>True when the processor is enabled for the kind of image in processorParam.</summary>
		internal bool Accepts(ProcessorParam<TImageInfo> processorParam)
		{
			if(!IsEnabled)
				return false;
			if(processorParam.IsCaptured)
				return (Mode & ProcessorMode.Full) != 0;
			return (Mode & (ProcessorMode.Preview | ProcessorMode.Frame)) != 0;
		}

		/// <summary>
		/// Runs filter on each image of processorParam that Mode names and stores what it returns.
		/// </summary>
		protected void ForEachImage(ProcessorParam<TImageInfo> processorParam, Func<Bitmap, Bitmap> filter)
		{
			if(processorParam.IsCaptured)
			{
				if((Mode & ProcessorMode.Full) != 0 && processorParam.Source != null)
					processorParam.Source = filter(processorParam.Source);
				return;
			}
			if((Mode & ProcessorMode.Preview) != 0 && processorParam.Preview != null)
				processorParam.Preview = filter(processorParam.Preview);
			if((Mode & ProcessorMode.Frame) != 0 && processorParam.Source != null)
				processorParam.Source = filter(processorParam.Source);
		}
	}
}
