namespace 얼
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;

	/// <summary>
	/// 경로 하나의 잠금을 잡고 작업을 실행하여, 이 프로그램의 스레드와 프로세스가 같은 파일을 동시에 읽고 쓰지 않게 합니다.
	/// </summary>
	internal static class 얝
	{
		internal static void 얼(string path, Action action)
		{
			// 이름 있는 뮤텍스의 이름은 전체 경로의 해시입니다.
			string name = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Path.GetFullPath(path))));
			using(Mutex mutex = new Mutex(false, name))
			{
				try
				{
					mutex.WaitOne();
				}
				catch(AbandonedMutexException)
				{
				}

				try
				{
					action();
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
		}
	}
}
