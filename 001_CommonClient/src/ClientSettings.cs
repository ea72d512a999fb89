namespace Common.Client
{
	using System;
	using IniParser;
	using IniParser.Model;
	using IniParser.Exceptions;
	using System.IO;
	using System.Text;
	using log4net;
	using System.Text.RegularExpressions;
	using 얼;
	using VideoQuality = global::Common.Client.VideoStream.VideoQuality;

	public static class ClientSettings
	{
		#region "멤버 필드"
		public static string AppDataDirectory;
		public static string SettingsFilePath;

		private static readonly ILog Log = LogManager.GetLogger(a.bc.얓());
		private static IniData settingsData = null;
		private static FileIniDataParser iniParser = new FileIniDataParser();
		public static bool UseSettingsFile = true;

		public static Action<string, IniData> LoadAction = (path, data) =>
		{
			얝.얼(path, () =>
			{
				try
				{
					if(Directory.Exists(AppDataDirectory) == false)
					{
						Directory.CreateDirectory(AppDataDirectory);
					}

					if(File.Exists(path) == true)
					{
						try
						{
							IniData fileData = iniParser.ReadFile(path, Encoding.Unicode);
							data.Merge(fileData);
						}
						catch(ParsingException ex)
						{
							Log.Error(a.bc.엁얒() + path, ex);
							throw;
						}
					}
				}
				catch(Exception ex)
				{
					Log.Error(a.bc.엁얒() + path, ex);
					throw;
				}
			});
		};

		public static Action<string, IniData> SaveAction = (path, data) =>
		{
			try
			{
				얝.얼(path, () =>
				{
					try
					{
						iniParser.WriteFile(path, data, Encoding.Unicode);
					}
					catch(Exception ex)
					{
						Log.Error(a.bc.엁엌(), ex);
					}
				});
			}
			catch(Exception ex)
			{
				Log.Error(a.bc.엁엒(), ex);
			}
		};
		#endregion

		#region "생성자"
		static ClientSettings()
		{
			AppDataDirectory = a.bc.옃();
			SettingsFilePath = Path.Combine(AppDataDirectory, a.bc.얕());
			UseSettingsFile = ShouldUseSettingsFile();
			Load();

			if(string.IsNullOrEmpty(MachineId))
			{
				MachineId = PasswordHelper.GenerateRandomPassword(64, false, true, true, false, false, false, false, false);
			}
		}
		#endregion

		#region "메서드"
		public static void Load()
		{
			try
			{
				settingsData = CreateDefaultSettings();

				if(UseSettingsFile == false)
				{
					return;
				}

				LoadAction(SettingsFilePath, settingsData);
			}
			catch(Exception ex)
			{
				Log.Error(a.bc.엄(), ex);
			}
		}

		private static bool ShouldUseSettingsFile()
		{
			bool isExcluded = Regex.IsMatch(Environment.CurrentDirectory, a.bc.얛());
			bool isIncluded = Regex.IsMatch(Environment.CurrentDirectory, a.bc.얷());
			return((isExcluded == false) && (isIncluded == true));
		}

		private static IniData CreateDefaultSettings()
		{
			IniData data = new IniData();

			data.Sections.AddSection(a.bc.엤());
			data[a.bc.엤()].AddKey(a.bc.얰(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.얔(), Enum.GetName(typeof(VideoQuality), VideoQuality.Automatic));
			data[a.bc.엤()].AddKey(a.bc.엕(), a.bc.엑());
			data[a.bc.엤()].AddKey(a.bc.얜(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.얐(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.어(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.얍(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.얒(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.엌(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.엒(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.엻(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.영(), a.bc.엚());
			data[a.bc.엤()].AddKey(a.bc.엇(), a.bc.엑());
			data[a.bc.엤()].AddKey(a.bc.엪(), a.bc.엑());

			data.Sections.AddSection(a.bc.옇());
			data[a.bc.옇()].AddKey(a.bc.언(), a.bc.얠());
			data[a.bc.옇()].AddKey(a.bc.얦(), a.bc.엚());
			data[a.bc.옇()].AddKey(a.bc.엺(), a.bc.엑());
			data[a.bc.옇()].AddKey(a.bc.열(), a.bc.얠());

			data.Sections.AddSection(a.bc.엿());
			return data;
		}

		private static void Save()
		{
			if(UseSettingsFile == false)
			{
				return;
			}

			SaveAction(SettingsFilePath, settingsData);
		}

		public static IniData GetSettingsData()
		{
			return settingsData;
		}

		private static string GetValue(string section, string key, string defaultValue = "")
		{
			if((settingsData.Sections.ContainsSection(section) == true) && (settingsData[section].ContainsKey(key) == true))
			{
				defaultValue = settingsData[section][key];
			}
			return defaultValue;
		}

		private static void SetValue(string section, string key, string value)
		{
			settingsData[section][key] = value;
			Save();
		}
		#endregion

		#region "프로퍼티"
		public static string MachineId
		{
			get
			{
				return GetValue(a.bc.엤(), a.bc.얜(), a.bc.엚());
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얜()] = value;
				Save();
			}
		}

		public static string SignatureKey
		{
			get
			{
				return GetValue(a.bc.엤(), a.bc.어(), a.bc.엚());
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.어()] = value;
				Save();
			}
		}

		public static Guid SignatureGuid
		{
			get
			{
				Guid result;
				if(Guid.TryParse(GetValue(a.bc.엤(), a.bc.얐(), a.bc.엚()), out result) == true)
				{
					return result;
				}
				return Guid.Empty;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얐()] = value.ToString();
				Save();
			}
		}

		public static string Lang
		{
			get
			{
				return GetValue(a.bc.엤(), a.bc.얰(), a.bc.엚());
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얰()] = value;
				Save();
			}
		}

		public static bool AutoUpdate
		{
			get
			{
				return a.bc.엑().Equals(GetValue(a.bc.엤(), a.bc.엕(), a.bc.엚()));
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엕()] = (value == true) ? a.bc.엑() : a.bc.얠();
				Save();
			}
		}

		public static float LastViewerWidthRatio
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.엒(), a.bc.엚());
				try
				{
					return float.Parse(value);
				}
				catch
				{ }
				return -1;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엒()] = value.ToString();
				Save();
			}
		}

		public static float LastViewerHeightRatio
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.엻(), a.bc.엚());
				try
				{
					return float.Parse(value);
				}
				catch
				{ }
				return -1;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엻()] = value.ToString();
				Save();
			}
		}

		public static float LastViewerLocationXRatio
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.얒(), a.bc.엚());
				try
				{
					return float.Parse(value);
				}
				catch
				{ }
				return -1;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얒()] = value.ToString();
				Save();
			}
		}

		public static float LastViewerLocationYRatio
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.엌(), a.bc.엚());
				try
				{
					return float.Parse(value);
				}
				catch
				{ }
				return -1;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엌()] = value.ToString();
				Save();
			}
		}

		public static string LastViewerMonitorName
		{
			get
			{
				return GetValue(a.bc.엤(), a.bc.엓(), a.bc.엚());
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엓()] = value;
				Save();
			}
		}

		public static bool ExpandedMenu
		{
			get
			{
				return a.bc.엑().Equals(GetValue(a.bc.엤(), a.bc.얺(), a.bc.엚()));
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얺()] = (value == true) ? a.bc.엑() : a.bc.얠();
				Save();
			}
		}

		public static VideoQuality VideoQuality
		{
			get
			{
				return(VideoQuality)Enum.Parse(typeof(VideoQuality), settingsData[a.bc.엤()][a.bc.얔()]);
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얔()] = Enum.GetName(typeof(VideoQuality), value);
				Save();
			}
		}

		public static string LastConnections
		{
			get
			{
				return GetValue(a.bc.엤(), a.bc.얍(), a.bc.엚());
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.얍()] = value;
				Save();
			}
		}

		public static string SharerPassword
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.영(), a.bc.엚());
				if(string.IsNullOrEmpty(value) == true)
				{
					return string.Empty;
				}

				return 엡.얢.abh(MachineId, value);
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.영()] = 엡.얢.얼(MachineId, value);
				Save();
			}
		}

		public static bool EnableP2P
		{
			get
			{
				return a.bc.엑().Equals(GetValue(a.bc.엤(), a.bc.엇(), a.bc.엚()));
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엇()] = (value == true) ? a.bc.엑() : a.bc.얠();
				Save();
			}
		}

		public static bool EnableFreshdeskAutoLinking
		{
			get
			{
				return a.bc.엑().Equals(GetValue(a.bc.엤(), a.bc.엪(), a.bc.엚()));
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엪()] = (value == true) ? a.bc.엑() : a.bc.얠();
				Save();
			}
		}

		public static string RecordingDirectory
		{
			get
			{
				string value = GetValue(a.bc.엤(), a.bc.엷(), a.bc.엚());
				if(string.IsNullOrEmpty(value) == true)
				{
					return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), a.bc.얙());
				}

				return value;
			}
			set
			{
				settingsData[a.bc.엤()][a.bc.엷()] = value;
				Save();
			}
		}

		public static class UnattendedAccess
		{
			public static bool Enable
			{
				get
				{
					return a.bc.엑().Equals(GetValue(a.bc.옇(), a.bc.언(), a.bc.엚()));
				}
				set
				{
					settingsData[a.bc.옇()][a.bc.언()] = (value == true) ? a.bc.엑() : a.bc.얠();
					Save();
				}
			}

			public static bool IsWakeOnLanEnabled
			{
				get
				{
					return a.bc.엑().Equals(GetValue(a.bc.옇(), a.bc.열(), a.bc.엚()));
				}
				set
				{
					settingsData[a.bc.옇()][a.bc.열()] = (value == true) ? a.bc.엑() : a.bc.얠();
					Save();
				}
			}

			public static string Password
			{
				get
				{
					string value = GetValue(a.bc.옇(), a.bc.얦(), a.bc.엚());
					if(string.IsNullOrEmpty(value) == true)
					{
						return string.Empty;
					}

					return 엡.얢.abh(MachineId, value);
				}
				set
				{
					settingsData[a.bc.옇()][a.bc.얦()] = 엡.얢.얼(MachineId, value);
					Save();
				}
			}

			public static bool CheckPassword(string password)
			{
				if(Enable == false)
				{
					return false;
				}

				if(string.IsNullOrEmpty(password) == true)
				{
					Log.Error(a.bc.엁어());
					return false;
				}

				if(string.IsNullOrEmpty(Password) == true)
				{
					Log.Error(a.bc.엁얍());
					return false;
				}

				return Password.Equals(password);
			}
		}
		#endregion
	}
}
