using BackgroundCorrection;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// Corrects the background of captured shots (and of the preview when its Mode says so) with
	/// the preset's gains: automated normalisation or white balance.
	/// </summary>
	public class BackgroundCorrectionProcessor<TImageInfo> : BaseProcessor<TImageInfo>
	{
		public BackgroundCorrectionProcessor()
		{
			Mode = ProcessorMode.Full;
			IsEnabled = false;
			CorrectionPreset = CorrectionPreset.Empty;
		}

		public BackgroundCorrectionMode CorrectionMode { get; set; }

		public CorrectionPreset CorrectionPreset { get; set; }

		public override void Process(ProcessorParam<TImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				ForEachImage(processorParam, image =>
				{
					var corrector = new BackgroundCorrector { Bitmap = image };
					if(CorrectionMode == BackgroundCorrectionMode.GainedWhitebalance)
						corrector.Whitebalance(CorrectionPreset.WhitebalanceGain);
					else
						corrector.AutoNormalize(CorrectionPreset.NormalizationGain, BackgroundCorrector.GammaCorrection);
					return corrector.Bitmap;
				});
			}
		}
	}
}
