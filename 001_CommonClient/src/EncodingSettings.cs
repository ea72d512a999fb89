namespace Common.Client
{
	using System;
	using 얼;
	using VideoQuality = global::Common.Client.VideoStream.VideoQuality;

	public static class EncodingSettings
	{
		#region "멤버 필드"
		const int DefaultMouseSmoothRate = 5;
		const int MaxResolution = 16383;
		internal const bool DefaultHighQuality = true;
		internal const int DefaultFramerate = 24;
		internal const int DefaultViewerMousePositionCaptureRate = 24;
		internal const int DefaultSharerMousePositionSendRate = 24;
		internal const VideoQuality DefaultVideoQuality = VideoQuality.VeryHigh;
		static VideoQuality encodingVideoQuality;
		static bool highQuality;
		static int mouseSmoothRate = DefaultMouseSmoothRate;
		public static int SourceWidth;
		public static int SourceHeight;
		static float keyFrameInterval;
		static int bitrate;
		static string displayName;
		static int targetWidth = SourceWidth;
		static int targetHeight = SourceHeight;
		static int framerate = DefaultFramerate;
		static int viewerMousePositionCaptureRate = DefaultViewerMousePositionCaptureRate;
		static int sharerMousePositionSendRate = DefaultSharerMousePositionSendRate;
		#endregion

		#region "프로퍼티"
		public static int MouseSmoothRate
		{
			get
			{
				return mouseSmoothRate;
			}
			private set
			{
				mouseSmoothRate = value;
			}
		}

		public static VideoQuality EncodingVideoQuality
		{
			get
			{
				return encodingVideoQuality;
			}
			set
			{
				encodingVideoQuality = value;
				Update();
			}
		}

		public static bool HighQuality
		{
			get
			{
				return highQuality;
			}
			set
			{
				highQuality = value;
				Update();
			}
		}

		public static int TargetWidth
		{
			get
			{
				return targetWidth;
			}
			private set
			{
				targetWidth = value;
			}
		}

		public static int TargetHeight
		{
			get
			{
				return targetHeight;
			}
			private set
			{
				targetHeight = value;
			}
		}

		public static int Framerate
		{
			get
			{
				return framerate;
			}
			set
			{
				framerate = value;
			}
		}

		public static int ViewerMousePositionCaptureRate
		{
			get
			{
				return viewerMousePositionCaptureRate;
			}
			set
			{
				viewerMousePositionCaptureRate = value;
			}
		}

		public static int SharerMousePositionSendRate
		{
			get
			{
				return sharerMousePositionSendRate;
			}
			set
			{
				sharerMousePositionSendRate = value;
			}
		}

		public static float KeyFrameInterval
		{
			get
			{
				return keyFrameInterval;
			}
			private set
			{
				keyFrameInterval = value;
			}
		}

		public static int Bitrate
		{
			get
			{
				return bitrate;
			}
			private set
			{
				bitrate = value;
			}
		}

		public static string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}
		#endregion

		#region "메서드"
		public static void Initialize(int width, int height)
		{
			EncodingSettings.SourceWidth = width;
			EncodingSettings.SourceHeight = height;
			if((EncodingSettings.SourceWidth > MaxResolution) || (EncodingSettings.SourceHeight > MaxResolution))
			{
				if(EncodingSettings.SourceWidth > EncodingSettings.SourceHeight)
				{
					EncodingSettings.SourceHeight = EncodingSettings.MakeEven(EncodingSettings.SourceHeight * (float)MaxResolution / EncodingSettings.SourceWidth);
					EncodingSettings.SourceWidth = MaxResolution;
				}
				else
				{
					EncodingSettings.SourceWidth = EncodingSettings.MakeEven(EncodingSettings.SourceWidth * (float)MaxResolution / EncodingSettings.SourceHeight);
					EncodingSettings.SourceHeight = MaxResolution;
				}
			}
			EncodingSettings.HighQuality = true;
			EncodingSettings.EncodingVideoQuality = VideoQuality.VeryHigh;
			Update();
		}

		public static void Update()
		{
			EncodingSettings.TargetWidth = EncodingSettings.MakeEven(EncodingSettings.SourceWidth * Math.Sqrt((short)EncodingSettings.EncodingVideoQuality) / 10);
			EncodingSettings.TargetHeight = EncodingSettings.MakeEven(EncodingSettings.SourceHeight * Math.Sqrt((short)EncodingSettings.EncodingVideoQuality) / 10);

			switch(EncodingSettings.EncodingVideoQuality)
			{
				case VideoQuality.VeryHigh:
					EncodingSettings.ViewerMousePositionCaptureRate = 24;
					EncodingSettings.SharerMousePositionSendRate = 24;
					EncodingSettings.MouseSmoothRate = 5;
					EncodingSettings.Framerate = 24;
					break;

				case VideoQuality.High:
					EncodingSettings.ViewerMousePositionCaptureRate = 20;
					EncodingSettings.SharerMousePositionSendRate = 20;
					EncodingSettings.MouseSmoothRate = 4;
					EncodingSettings.Framerate = 20;
					break;

				case VideoQuality.Medium:
					EncodingSettings.ViewerMousePositionCaptureRate = 16;
					EncodingSettings.SharerMousePositionSendRate = 16;
					EncodingSettings.MouseSmoothRate = 3;
					EncodingSettings.Framerate = 16;
					break;

				case VideoQuality.Low:
					EncodingSettings.ViewerMousePositionCaptureRate = 12;
					EncodingSettings.SharerMousePositionSendRate = 12;
					EncodingSettings.MouseSmoothRate = 2;
					EncodingSettings.Framerate = 12;
					break;

				case VideoQuality.VeryLow:
					EncodingSettings.ViewerMousePositionCaptureRate = 8;
					EncodingSettings.SharerMousePositionSendRate = 8;
					EncodingSettings.MouseSmoothRate = 1;
					EncodingSettings.Framerate = 8;
					break;

				default:
					break;
			}

			int pixelCount = (EncodingSettings.TargetWidth * EncodingSettings.TargetHeight);
			if(pixelCount >= 3840 * 2160)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 8000 : 5500) * 1000;
			}
			else if(pixelCount >= 1920 * 1080)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 5500 : 2500) * 1000;
			}
			else if(pixelCount >= 1280 * 720)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 2500 : 1500) * 1000;
			}
			else if(pixelCount >= 960 * 540)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 1500 : 1100) * 1000;
			}
			else if(pixelCount >= 854 * 480)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 1100 : 750) * 1000;
			}
			else if(pixelCount >= 640 * 360)
			{
				EncodingSettings.Bitrate = ((EncodingSettings.HighQuality == true) ? 750 : 400) * 1000;
			}
			else
			{
				EncodingSettings.Bitrate = 400000;
			}

			EncodingSettings.KeyFrameInterval = (EncodingSettings.HighQuality == true) ? 1 : 2;
		}

		public static int MakeEven(double value)
		{
			int result = (int)value;
			if(result % 2 != 0)
			{
				result ++;
			}
			return result;
		}

		internal static string GetDescription()
		{
			return string.Format(a.bc.얣() + Environment.NewLine
				+ a.bc.얗() + Environment.NewLine
				+ a.bc.얯() + Environment.NewLine
				+ a.bc.엋() + Environment.NewLine
				+ a.bc.엵() + Environment.NewLine
				+ a.bc.얡() + Environment.NewLine
				+ a.bc.얢얼(),
				EncodingSettings.TargetWidth, EncodingSettings.TargetHeight, EncodingSettings.ViewerMousePositionCaptureRate, EncodingSettings.SharerMousePositionSendRate, EncodingSettings.MouseSmoothRate, EncodingSettings.Framerate, EncodingSettings.Bitrate);
		}
		#endregion
	}
}
