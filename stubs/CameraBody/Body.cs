// Stand-in for a camera body on the USB cable and its maker's SDK, which is a device this system
// has not. A plain stand-in that lets the camera layer (010) run, not a copy of any real SDK:
// bodies with settings and their allowed values; live view frames at a steady rate from a picture
// file, named by the environment variable CAMERA_BODY_PICTURE or else by the appSettings key
// "CameraBody.Picture" of the program's .config, or a generated test card when neither names a
// readable picture; a taken picture is that picture at full size as a JPEG. A body can be turned
// by hand (AE dial, lens focus switch), switched off and unplugged, raising its events.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

namespace CameraBody
{
	public sealed class Body
	{
		public const string PictureVariable = "CAMERA_BODY_PICTURE";
		public const string PictureSetting = "CameraBody.Picture";

		/// <summary>AF mode code of the lens switched to manual focus; 0, 1 and 2 are the live view AF modes.</summary>
		public const int ManualFocus = 3;

		private const int LiveViewLongSide = 960;
		private const int ZoomMagnification = 5;
		private static readonly TimeSpan framePeriod = TimeSpan.FromMilliseconds(100);
		private static readonly int[] autoFocusModes = { 0, 1, 2 };
		private static readonly List<Body> connected = new List<Body>();

		private readonly object syncRoot = new object();
		private readonly Dictionary<string, BodySetting> settings = new Dictionary<string, BodySetting>();
		private Bitmap picture;
		private Bitmap liveViewPicture;
		private Thread liveView;
		private Point zoomLocation = new Point(-1, -1);
		private bool shooting;

		static Body()
		{
			new Body("Stand-in SLR 1", "0100001", true).Plug();
			new Body("Stand-in SLR 2", "0100002", false).Plug();
		}

		public Body(string productName, string bodyId, bool builtInFlash)
		{
			BuiltInFlash = builtInFlash;
			BatteryLevel = 100;
			Func<object, bool> anyText = v => v is string && ((string)v).Length <= 31;
			Add("ProductName", productName, false, null, null);
			Add("BodyId", bodyId, false, null, null);
			Add("FirmwareVersion", "1.0.0", false, null, null);
			Add("Owner", string.Empty, true, null, anyText);
			// AE dial, set by hand only: 0 Program, 1 Tv, 2 Av, 3 Manual, 4 Bulb, 5 full auto.
			Add("AeMode", 0, false, new[] { 0, 1, 2, 3, 4, 5 }, null);
			// Live view AF: 0 quick, 1 live, 2 live with face detection; ManualFocus while the lens is at MF.
			Add("AfMode", 1, true, autoFocusModes, null);
			// 0 single, 1 continuous, 2 self-timer.
			Add("DriveMode", 0, true, new[] { 0, 1, 2 }, null);
			// 0 auto, else the ISO speed.
			Add("Iso", 0, true, new[] { 0, 100, 200, 400, 800, 1600 }, null);
			// 0 auto, 1 daylight, 2 cloudy, 3 tungsten, 4 fluorescent, 5 flash, 6 custom, 7 shade,
			// 8 colour temperature, 9 the 3200 K preset, 10 the 4000 K preset.
			Add("WhiteBalance", 0, true, Enumerable.Range(0, 11).ToArray(), null);
			Add("ColorTemperature", 5200, true, Enumerable.Range(28, 73).Select(t => t * 100).ToArray(), null);
			// Blue/amber and magenta/green shift, each from -9 to 9.
			Add("WbAdjust", new[] { 0, 0 }, true, null, v => v is int[] && ((int[])v).Length == 2 && ((int[])v).All(s => s >= -9 && s <= 9));
			// 0 large fine (JPEG quality 95), 1 large normal (75).
			Add("ImageQuality", 0, true, new[] { 0, 1 }, null);
			// 0 evaluative, 1 partial, 2 spot, 3 centre-weighted.
			Add("MeteringMode", 0, true, new[] { 0, 1, 2, 3 }, null);
		}

		/// <summary>The bodies on the cable now.</summary>
		public static Body[] Connected
		{
			get
			{
				lock(connected)
					return connected.ToArray();
			}
		}

		public string ProductName
		{
			get { return (string)settings["ProductName"].Value; }
		}

		public string BodyId
		{
			get { return (string)settings["BodyId"].Value; }
		}

		public bool BuiltInFlash { get; private set; }

		public bool IsConnected { get; private set; }

		public int BatteryLevel { get; private set; }

		public bool OnMains { get; private set; }

		public bool Zoomed { get; set; }

		public bool DepthOfFieldPreview { get; set; }

		public bool BodyLcd { get; set; }

		public bool FlashUp { get; private set; }

		/// <summary>Lens focus position, from 0 (nearest) to 1000 (infinity).</summary>
		public int FocusPosition { get; private set; }

		/// <summary>The colour last clicked for the custom white balance.</summary>
		public Color WhiteReference { get; private set; }

		public Size LiveViewSize
		{
			get
			{
				lock(syncRoot)
				{
					if(liveViewPicture == null)
						LoadPicture();
					return liveViewPicture.Size;
				}
			}
		}

		/// <summary>The part of the live view that is magnified while Zoomed, a fifth of each side.</summary>
		public Rectangle ZoomArea
		{
			get
			{
				var size = LiveViewSize;
				var area = new Size(size.Width / ZoomMagnification, size.Height / ZoomMagnification);
				lock(syncRoot)
				{
					if(zoomLocation.X < 0)
						zoomLocation = new Point((size.Width - area.Width) / 2, (size.Height - area.Height) / 2);
					return new Rectangle(zoomLocation, area);
				}
			}
		}

		public event EventHandler<SettingEventArgs> SettingChanged;

		public event EventHandler<SettingEventArgs> AllowedChanged;

		public event EventHandler<SettingEventArgs> WritableChanged;

		public event EventHandler<FrameEventArgs> Frame;

		public event EventHandler<PictureEventArgs> PictureTaken;

		public event EventHandler PowerChanged;

		public event EventHandler Removed;

		public event EventHandler ShutDown;

		public void Plug()
		{
			lock(connected)
			{
				IsConnected = true;
				if(!connected.Contains(this))
					connected.Add(this);
			}
		}

		public void Unplug()
		{
			Disconnect();
			Raise(Removed);
		}

		/// <summary>The power switch: the body reports that it shuts down and leaves the cable.</summary>
		public void SwitchOff()
		{
			Disconnect();
			Raise(ShutDown);
		}

		public void SetPower(int batteryLevel, bool onMains)
		{
			BatteryLevel = batteryLevel;
			OnMains = onMains;
			Raise(PowerChanged);
		}

		public BodySetting GetSetting(string name)
		{
			BodySetting setting;
			settings.TryGetValue(name, out setting);
			return setting;
		}

		/// <summary>Sets a setting over the cable.</summary>
		public void Set(string name, object value)
		{
			lock(syncRoot)
			{
				var setting = Find(name);
				if(!setting.Writable)
					throw new NotSupportedException(name + " cannot be set over the cable now.");
				if(!setting.Accepts(value))
					throw new ArgumentException(string.Format("{0} does not take {1}.", name, value), "value");
				setting.Value = value;
			}
			Raise(SettingChanged, name);
		}

		/// <summary>
		/// Sets a setting by hand on the body, as its dials and the lens focus switch do: AfMode
		/// ManualFocus turns the lens to manual focus, which leaves only that mode and locks it;
		/// another AF mode turns it back to autofocus.
		/// </summary>
		public void Turn(string name, object value)
		{
			bool switched = false;
			lock(syncRoot)
			{
				var setting = Find(name);
				if(name == "AfMode" && value is int)
				{
					bool manual = (int)value == ManualFocus;
					switched = manual != Equals(setting.Value, ManualFocus);
					if(switched)
					{
						setting.Allowed = manual ? new[] { ManualFocus } : autoFocusModes;
						setting.Writable = !manual;
					}
				}
				if(!setting.Accepts(value))
					throw new ArgumentException(string.Format("{0} does not take {1}.", name, value), "value");
				setting.Value = value;
			}
			if(switched)
			{
				Raise(AllowedChanged, name);
				Raise(WritableChanged, name);
			}
			Raise(SettingChanged, name);
		}

		public void StartLiveView()
		{
			lock(syncRoot)
			{
				CheckConnected();
				if(liveView != null)
					return;
				LoadPicture();
				liveView = new Thread(LiveViewLoop) { IsBackground = true, Name = "Live view " + BodyId };
				liveView.Start();
			}
		}

		/// <summary>Ends live view; a frame on its way may still arrive.</summary>
		public void StopLiveView()
		{
			lock(syncRoot)
				liveView = null;
		}

		public void MoveZoomArea(Point location)
		{
			var size = LiveViewSize;
			var area = ZoomArea;
			lock(syncRoot)
				zoomLocation = new Point(Math.Max(0, Math.Min(size.Width - area.Width, location.X)), Math.Max(0, Math.Min(size.Height - area.Height, location.Y)));
		}

		/// <summary>Drives the lens: speed -3 to -1 towards near, 1 to 3 towards infinity, in steps of 1, 10 or 100.</summary>
		public void DriveLens(int speed)
		{
			lock(syncRoot)
			{
				CheckConnected();
				int step = (int)Math.Pow(10, Math.Abs(speed) - 1) * Math.Sign(speed);
				FocusPosition = Math.Max(0, Math.Min(1000, FocusPosition + step));
			}
		}

		public void AutoFocus()
		{
			lock(syncRoot)
			{
				CheckConnected();
				if(Equals(settings["AfMode"].Value, ManualFocus))
					throw new InvalidOperationException("The lens is at manual focus.");
				if(liveView == null)
					throw new InvalidOperationException("Autofocus needs live view.");
			}
		}

		/// <summary>Takes the colour around a point of the live view as the custom white reference.</summary>
		public void ClickWhiteBalance(Point point)
		{
			lock(syncRoot)
			{
				CheckConnected();
				if(liveViewPicture == null)
					LoadPicture();
				var bounds = new Rectangle(Point.Empty, liveViewPicture.Size);
				if(!bounds.Contains(point))
					throw new ArgumentOutOfRangeException("point");
				int r = 0, g = 0, b = 0, n = 0;
				for(int y = point.Y - 2; y <= point.Y + 2; y++)
					for(int x = point.X - 2; x <= point.X + 2; x++)
					{
						if(!bounds.Contains(x, y))
							continue;
						var color = liveViewPicture.GetPixel(x, y);
						r += color.R;
						g += color.G;
						b += color.B;
						n++;
					}
				WhiteReference = Color.FromArgb(r / n, g / n, b / n);
			}
		}

		public void PopUpFlash()
		{
			lock(syncRoot)
			{
				CheckConnected();
				if(!BuiltInFlash)
					throw new InvalidOperationException("This body has no built-in flash.");
				FlashUp = true;
			}
		}

		/// <summary>Takes a picture on the cable's request; PictureTaken brings it.</summary>
		public void TakePicture()
		{
			lock(syncRoot)
			{
				CheckConnected();
				if(shooting)
					throw new InvalidOperationException("The body is busy taking a picture.");
				shooting = true;
				if(picture == null)
					LoadPicture();
			}
			ThreadPool.QueueUserWorkItem(_ => Shoot());
		}

		private void Shoot()
		{
			byte[] jpeg;
			lock(syncRoot)
			{
				int quality = Equals(settings["ImageQuality"].Value, 0) ? 95 : 75;
				var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
				using(var parameters = new EncoderParameters(1))
				using(var stream = new MemoryStream())
				{
					parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
					picture.Save(stream, codec, parameters);
					jpeg = stream.ToArray();
				}
				shooting = false;
				if(!IsConnected)
					return;
			}
			var handler = PictureTaken;
			if(handler != null)
				handler(this, new PictureEventArgs(jpeg));
		}

		private void LiveViewLoop()
		{
			var next = DateTime.UtcNow;
			while(true)
			{
				Bitmap frame;
				lock(syncRoot)
				{
					if(liveView != Thread.CurrentThread)
						return;
					frame = MakeFrame();
				}
				var handler = Frame;
				if(handler != null)
					handler(this, new FrameEventArgs(frame));
				else
					frame.Dispose();
				next += framePeriod;
				var wait = next - DateTime.UtcNow;
				if(wait > TimeSpan.Zero)
					Thread.Sleep(wait);
				else
					next = DateTime.UtcNow;
			}
		}

		private Bitmap MakeFrame()
		{
			var size = liveViewPicture.Size;
			var frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
			using(var graphics = Graphics.FromImage(frame))
			{
				if(Zoomed)
				{
					graphics.InterpolationMode = InterpolationMode.Bilinear;
					graphics.DrawImage(liveViewPicture, new Rectangle(Point.Empty, size), ZoomArea, GraphicsUnit.Pixel);
				}
				else
					graphics.DrawImageUnscaled(liveViewPicture, 0, 0);
			}
			return frame;
		}

		/// <summary>Reads the picture that the variable or the setting names, or draws the test card.</summary>
		private void LoadPicture()
		{
			var path = Environment.GetEnvironmentVariable(PictureVariable);
			if(string.IsNullOrEmpty(path))
				path = ConfigurationManager.AppSettings[PictureSetting];
			Bitmap loaded = null;
			if(!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				try
				{
					using(var stream = new MemoryStream(File.ReadAllBytes(path)))
					using(var image = Image.FromStream(stream))
						loaded = new Bitmap(image);
				}
				catch(ArgumentException)
				{
					loaded = null;
				}
			}
			picture = loaded ?? TestCard();
			double scale = Math.Min(1.0, (double)LiveViewLongSide / Math.Max(picture.Width, picture.Height));
			var size = new Size((int)(picture.Width * scale), (int)(picture.Height * scale));
			liveViewPicture = new Bitmap(picture, size);
			if(zoomLocation.X + size.Width / ZoomMagnification > size.Width || zoomLocation.Y + size.Height / ZoomMagnification > size.Height)
				zoomLocation = new Point(-1, -1);
		}

		private Bitmap TestCard()
		{
			var card = new Bitmap(1200, 800, PixelFormat.Format24bppRgb);
			Color[] bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black };
			using(var graphics = Graphics.FromImage(card))
			using(var pen = new Pen(Color.White, 3))
			using(var font = new Font(FontFamily.GenericSansSerif, 40, FontStyle.Bold, GraphicsUnit.Pixel))
			{
				graphics.Clear(Color.Gray);
				for(int i = 0; i < bars.Length; i++)
					using(var brush = new SolidBrush(bars[i]))
						graphics.FillRectangle(brush, i * 150, 0, 150, 400);
				for(int i = 0; i < 8; i++)
					using(var brush = new SolidBrush(Color.FromArgb(i * 36, i * 36, i * 36)))
						graphics.FillRectangle(brush, i * 150, 400, 150, 120);
				graphics.DrawEllipse(pen, 350, 150, 500, 500);
				graphics.DrawLine(pen, 600, 0, 600, 800);
				graphics.DrawLine(pen, 0, 400, 1200, 400);
				graphics.DrawString(ProductName + " " + BodyId, font, Brushes.White, 40, 700);
			}
			return card;
		}

		private void Add(string name, object value, bool writable, int[] allowed, Func<object, bool> accepts)
		{
			settings.Add(name, new BodySetting(name, value, writable, allowed, accepts));
		}

		private BodySetting Find(string name)
		{
			CheckConnected();
			var setting = GetSetting(name);
			if(setting == null)
				throw new ArgumentException("This body has no setting " + name + ".", "name");
			return setting;
		}

		private void CheckConnected()
		{
			if(!IsConnected)
				throw new InvalidOperationException("The body is not on the cable.");
		}

		private void Disconnect()
		{
			lock(connected)
			{
				IsConnected = false;
				connected.Remove(this);
			}
			StopLiveView();
		}

		private void Raise(EventHandler handler)
		{
			if(handler != null)
				handler(this, EventArgs.Empty);
		}

		private void Raise(EventHandler<SettingEventArgs> handler, string name)
		{
			if(handler != null)
				handler(this, new SettingEventArgs(name));
		}
	}
}
