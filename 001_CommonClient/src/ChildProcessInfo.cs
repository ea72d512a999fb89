namespace Common.Client
{
	/// <summary>
	/// 자식 프로세스를 실행하기 위한 정보들을 담고 있는 클래스입니다.
	/// </summary>
	public class ChildProcessInfo
	{
		#region "프로퍼티"
		/// <summary>
		/// 실행할 프로그램의 표시 이름을 구합니다.
		/// </summary>
		private string name;
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// 실행할 프로그램의 파일 경로를 구합니다.
		/// </summary>
		private string path;
		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		/// <summary>
		/// 자식 프로세스 실행 시 사용할 메인 메뉴의 아이콘의 파일 경로를 구합니다.
		/// </summary>
		private string iconPath;
		public string IconPath
		{
			get
			{
				return iconPath;
			}
			set
			{
				iconPath = value;
			}
		}

		/// <summary>
		/// 자식 프로세스의 버전을 구합니다.
		/// </summary>
		private string version;
		public string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}
		#endregion
	}
}
