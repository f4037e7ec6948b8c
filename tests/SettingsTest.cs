/*
 * Base for tests that change an ApplicationSettingsBase: it resets and saves the settings both
 * when built and when xUnit disposes the test. Filled makes a bitmap of a single colour.
 */
using System;
using System.Configuration;
using System.Drawing;

namespace Mars.Tests
{
	/// <summary>Tests that change a settings object put its defaults back afterwards.</summary>
	public abstract class SettingsTest : IDisposable
	{
		private readonly ApplicationSettingsBase settings;

		protected SettingsTest(ApplicationSettingsBase settings)
		{
			this.settings = settings;
			Dispose();
		}

		public void Dispose()
		{
			settings.Reset();
			settings.Save();
		}

		internal static Bitmap Filled(int width, int height, Color color)
		{
			var bitmap = new Bitmap(width, height);
			using(var graphics = Graphics.FromImage(bitmap))
				graphics.Clear(color);
			return bitmap;
		}
	}
}
