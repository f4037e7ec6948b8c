/*
 * Holds one set of camera shooting parameters as integer codes shared by two sides: a GUI side
 * that reads and writes them as display names, and a camera side that reads and writes the raw
 * codes. Each parameter has an InternalList that maps between names and codes, and the GUI
 * accessors go through that list. Reads and writes of the code fields happen under a lock on the
 * instance. Only the camera-side setters (and CameraVoidModification) raise
 * PropertyChangedByCamera, and only when a value actually changes. The GUI setters never raise it.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Mars.quariVia.PS
{
	public class ParametersData : ICloneable
	{
		/// <summary>
		/// Two-way lookup between the display names and codes of one parameter, plus the names in
		/// the order they were added.
		/// </summary>
		public class InternalList
		{
			List<string> allParameters = new List<string>();
			Dictionary<string, int> nameToVal = new Dictionary<string, int>();
			Dictionary<int, string> valToName = new Dictionary<int, string>();

			public System.Collections.Generic.List<string> AllParameters
			{
				get
				{
					return allParameters;
				}
			}

			public int ValByName(string name)
			{
				return nameToVal[name];
			}
			public string NameByVal(int val)
			{
				return valToName[val];
			}

			/// <summary>
			/// Later entries overwrite both maps. For example, adding ("A",1) and then ("B",1)
			/// leaves "A" and "B" both in AllParameters and both mapping to 1, while code 1 maps
			/// back only to "B". A repeated name is appended to AllParameters a second time.
			/// </summary>
			public void AddParameter(string name, int val)
			{
				allParameters.Add(name);
				nameToVal[name] = val;
				valToName[val] = name;
			}
		};

		public enum ParametersId
		{
			MeteringType_id = 0,
			Resolution_id = 1,
			ImageQuality_id = 2,
			WhiteBalance_id = 3,
			ISOSpeed_id = 4,
			FocusingZone_id = 5,
			FlashMode_id = 6,
			Zoom_id = 7,
			Tv_id = 8,
			Av_id = 9,
			ExpComp_id = 10,
			FlashComp_id = 11,
		};

		/// <summary>
		/// Looks up the code for a display name and stores it in the referenced field under the
		/// instance lock.
		/// </summary>
		void SetByGui(InternalList int_list, ref int curr_val,
			string name, ParametersId id)
		{
			int new_val = 0;
			try
			{
				// If the name is not in the list or is null, the exception is swallowed and
				// new_val stays 0. So an unknown name sets the code to 0, whether or not 0 is in
				// the list.
				new_val = int_list.ValByName(name);
			}
			catch
			{
			}
			bool changed = false;
			lock (this)
			{
				changed = new_val != curr_val;
				if (changed)
				{
					curr_val = new_val;
				}
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException if the stored code has no name in the list. For example,
		/// this happens for a code the camera reported that was never added with AddParameter.
		/// </summary>
		string GetByGui(InternalList int_list, ref int val)
		{
			lock (this)
			{
				return int_list.NameByVal(val);
			}
		}

		/// <summary>
		/// The field is compared and written under the lock, but the event is raised after the lock
		/// is released. Handlers therefore run without holding it.
		/// </summary>
		void SetByCamera(ref int curr_val, int new_val)
		{
			bool changed = false;
			lock (this)
			{
				changed = new_val != curr_val;
				if (changed)
				{
					curr_val = new_val;
				}
			}
			if (changed)
				if (PropertyChangedByCamera != null)
					PropertyChangedByCamera(this, EventArgs.Empty);
		}

		int GetByCamera(ref int val)
		{
			lock (this)
			{
				return val;
			}
		}

		/// <summary>
		/// Raised after a camera-side setter changes a value, and also by CameraVoidModification.
		/// </summary>
		public event EventHandler PropertyChangedByCamera;

		/// <summary>
		/// Raises the change event without modifying any value. Subscribers are notified even when
		/// nothing changed.
		/// </summary>
		public void CameraVoidModification()
		{
			if (PropertyChangedByCamera != null)
				PropertyChangedByCamera(this, EventArgs.Empty);
		}

		public InternalList MeteringTypeList { get; private set; }
		public InternalList ResolutionList { get; private set; }
		public InternalList ImageQualityList { get; private set; }
		public InternalList WhiteBalanceList { get; private set; }
		public InternalList ISOSpeedList { get; private set; }
		public InternalList FocusingZoneList { get; private set; }
		public InternalList FlashModeList { get; private set; }
		public InternalList TvList { get; private set; }
		public InternalList AvList { get; private set; }
		public InternalList ExpCompList { get; private set; }
		public InternalList FlashCompList { get; private set; }

		public int MaxZoom { get; set; }
		public bool IsManualExpositionSupport { get; set; }

		int meteringType;
		int resolution;
		int imageQuality;
		int whiteBalance;
		int isoSpeed;
		int focusingZone;
		int flashMode;
		int zoom;
		int tv;
		int av;
		int expComp;
		int flashComp;


		/// <summary>
		/// All lists start empty, so GUI reads and writes fail or fall back to 0 until AddParameter
		/// has filled the matching list.
		/// </summary>
		public ParametersData()
		{
			MeteringTypeList = new InternalList();
			ResolutionList = new InternalList();
			ImageQualityList = new InternalList();
			WhiteBalanceList = new InternalList();
			ISOSpeedList = new InternalList();
			FocusingZoneList = new InternalList();
			FlashModeList = new InternalList();
			TvList = new InternalList();
			AvList = new InternalList();
			ExpCompList = new InternalList();
			FlashCompList = new InternalList();

			IsManualExpositionSupport = false;

			shootingMode = ShootingMode.UNKNOWN;
		}

		// from GUI
		public string MeteringType_Gui
		{
			get
			{
				return GetByGui(MeteringTypeList, ref meteringType);
			}
			set
			{
				SetByGui(MeteringTypeList, ref meteringType, value, ParametersId.MeteringType_id);
			}
		}

		public string Resolution_Gui
		{
			get
			{
				return GetByGui(ResolutionList, ref resolution);
			}
			set
			{
				SetByGui(ResolutionList, ref resolution, value, ParametersId.Resolution_id);
			}
		}

		public string ImageQuality_Gui
		{
			get
			{
				return GetByGui(ImageQualityList, ref imageQuality);
			}
			set
			{
				SetByGui(ImageQualityList, ref imageQuality, value, ParametersId.ImageQuality_id);
			}
		}

		public string WhiteBalance_Gui
		{
			get
			{
				return GetByGui(WhiteBalanceList, ref whiteBalance);
			}
			set
			{
				SetByGui(WhiteBalanceList, ref whiteBalance, value, ParametersId.WhiteBalance_id);
			}
		}

		public string ISOSpeed_Gui
		{
			get
			{
				return GetByGui(ISOSpeedList, ref isoSpeed);
			}
			set
			{
				SetByGui(ISOSpeedList, ref isoSpeed, value, ParametersId.ISOSpeed_id);
			}
		}

		public string FocusingZone_Gui
		{
			get
			{
				return GetByGui(FocusingZoneList, ref focusingZone);
			}
			set
			{
				SetByGui(FocusingZoneList, ref focusingZone, value, ParametersId.FocusingZone_id);
			}
		}

		public string FlashMode_Gui
		{
			get
			{
				return GetByGui(FlashModeList, ref flashMode);
			}
			set
			{
				SetByGui(FlashModeList, ref flashMode, value, ParametersId.FlashMode_id);
			}
		}

		public string Tv_Gui
		{
			get
			{
				return GetByGui(TvList, ref tv);
			}
			set
			{
				SetByGui(TvList, ref tv, value, ParametersId.Tv_id);
			}
		}

		public string Av_Gui
		{
			get
			{
				return GetByGui(AvList, ref av);
			}
			set
			{
				SetByGui(AvList, ref av, value, ParametersId.Av_id);
			}
		}

		public string ExpComp_Gui
		{
			get
			{
				return GetByGui(ExpCompList, ref expComp);
			}
			set
			{
				SetByGui(ExpCompList, ref expComp, value, ParametersId.ExpComp_id);
			}
		}

		public string FlashComp_Gui
		{
			get
			{
				return GetByGui(FlashCompList, ref flashComp);
			}
			set
			{
				SetByGui(FlashCompList, ref flashComp, value, ParametersId.FlashComp_id);
			}
		}
		
		/// <summary>
		/// Zoom is a plain number, so it has no name list. Unlike the other GUI accessors, its
		/// reads and writes use the lock directly.
		/// </summary>
		public int Zoom_Gui
		{
			get
			{
				lock (this)
				{
					return zoom;
				}
			}
			set
			{
				bool changed = false;
				lock (this)
				{
					// The comparison uses the requested value before clamping. With MaxZoom 10,
					// zoom already 10 and value 15, changed is true and zoom is written as 10
					// again.
					changed = zoom != value;
					if (changed)
					{
						int new_z = value;
						// Only the upper bound is enforced. For example, with MaxZoom 10 a request
						// of 15 stores 10, while a negative value is stored as given.
						if (new_z > MaxZoom)
							new_z = MaxZoom;
						zoom = new_z;
					}
				}
			}
		}

		ShootingMode shootingMode;

		public ShootingMode ShootingMode_Gui
		{
			get
			{
				lock (this)
				{
					return shootingMode;
				}
			}
		}

		// from Camera
		public int MeteringType_Camera
		{
			get
			{
				return GetByCamera(ref meteringType);
			}
			set
			{
				SetByCamera(ref meteringType, value);
			}
		}

		public int Resolution_Camera
		{
			get
			{
				return GetByCamera(ref resolution);
			}
			set
			{
				SetByCamera(ref resolution, value);
			}
		}

		public int ImageQuality_Camera
		{
			get
			{
				return GetByCamera(ref imageQuality);
			}
			set
			{
				SetByCamera(ref imageQuality, value);
			}
		}

		public int WhiteBalance_Camera
		{
			get
			{
				return GetByCamera(ref whiteBalance);
			}
			set
			{
				SetByCamera(ref whiteBalance, value);
			}
		}

		public int ISOSpeed_Camera
		{
			get
			{
				return GetByCamera(ref isoSpeed);
			}
			set
			{
				SetByCamera(ref isoSpeed, value);
			}
		}

		public int FocusingZone_Camera
		{
			get
			{
				return GetByCamera(ref focusingZone);
			}
			set
			{
				SetByCamera(ref focusingZone, value);
			}
		}

		public int FlashMode_Camera
		{
			get
			{
				return GetByCamera(ref flashMode);
			}
			set
			{
				SetByCamera(ref flashMode, value);
			}
		}

		public int Tv_Camera
		{
			get
			{
				return GetByCamera(ref tv);
			}
			set
			{
				SetByCamera(ref tv, value);
			}
		}

		public int Av_Camera
		{
			get
			{
				return GetByCamera(ref av);
			}
			set
			{
				SetByCamera(ref av, value);
			}
		}

		public int ExpComp_Camera
		{
			get
			{
				return GetByCamera(ref expComp);
			}
			set
			{
				SetByCamera(ref expComp, value);
			}
		}

		public int FlashComp_Camera
		{
			get
			{
				return GetByCamera(ref flashComp);
			}
			set
			{
				SetByCamera(ref flashComp, value);
			}
		}

		/// <summary>
		/// The camera setter stores the value without clamping to MaxZoom. It raises
		/// PropertyChangedByCamera after releasing the lock when the value changed.
		/// </summary>
		public int Zoom_Camera
		{
			get
			{
				lock (this)
				{
					return zoom;
				}
			}
			set
			{
				bool changed = false;
				lock (this)
				{
					changed = zoom != value;
					if (changed)
					{
						zoom = value;
					}
				}
				if (changed)
					if (PropertyChangedByCamera != null)
						PropertyChangedByCamera(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Any other string, including null, gives UNKNOWN,
		/// so "p" or "Auto" give UNKNOWN.
		/// </summary>
		public static ShootingMode FromShootingModeString(string v)
		{
			switch (v)
			{
				case "PLAY":
					return ShootingMode.PLAY;
				case "P":
					return ShootingMode.PROGRAM;
				case "AUTO":
					return ShootingMode.AUTO;
				default:
					return ShootingMode.UNKNOWN;
			}
		}

		/// <summary>
		/// The only ShootingMode setter is camera-side. ShootingMode_Gui can only read it.
		/// </summary>
		public ShootingMode ShootingMode_Camera
		{
			get
			{
				lock (this)
				{
					return shootingMode;
				}
			}
			set
			{
				lock (this)
				{
					// Unlike the other camera setters, this one raises the change event while the
					// instance lock is still held.
					if (shootingMode != value)
					{
						shootingMode = value;
						if (PropertyChangedByCamera != null)
							PropertyChangedByCamera(this, EventArgs.Empty);
					}
				}
			}
		}

		public enum ShootingMode
		{
			UNKNOWN,
			PLAY,
			AUTO,
			PROGRAM,
			AV,
			TV,
			MANUAL
		};


		/// <summary>
		/// MemberwiseClone copies the int and enum fields, but the clone shares the same
		/// InternalList objects and the same event subscribers as the original. Adding a parameter
		/// to a list in one copy therefore shows in the other.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}


	}
}
