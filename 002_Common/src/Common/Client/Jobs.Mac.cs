using Common.Client.JobDescriptions;
using Serilog;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Common.Client
{
	/// <summary>
	/// macOS에서 압축(ZIP) 작업을 수행하는 <see cref="ACompressJobDescription" />의 구현체입니다.
	/// </summary>
	/// <since>2020-03-25</since>
	public class MacCompressJobDescription : ACompressJobDescription
	{
		// Mac은 zip 압축시 7za를 사용한다
		// 설치 : brew install p7zip

		// 7za {v} {o} {m} AddToArchive <output.7z> <path1> <path2>...
		#region 7za 압축 명령어

		/// <summary>
		/// [압축형식 변수] <c>7za a</c> {압축형식/압축레벨} {명령어} <c>{InputFile 또는 Folder Path(공백으로 구분)}</c><br />
		/// 압축형식 명령어 : <c>-mx=5(디폴트) [0(무압축)~9(최대압축)까지 지정가능]</c>
		/// </summary>
		private const string COMMAND_FORMAT = "a {0} -t7z {1} {2}";

		// 예시 7z a 7ziptest.7z test.img - test.img 이름으로 압축해주니깐 반드시 이미지 이름/폴더명을 명시해야 함

		/// <summary>[실행 관련 명령어] 7ziptest.7z는 변수를 통해서전달받음</summary>
		private const string COMMAND = " -m0=LZMA2 -mmt=on";

		#endregion

		/// <summary>
		/// 큰따옴표로 감싼 인자 안에서 경로가 그대로 전달되도록 역슬래시와 큰따옴표를 이스케이프합니다.
		/// </summary>
		private static string EscapeArgument(string value)
		{
			// Backslashes are doubled before quotes are escaped, so the backslash added in front
			// of each quote is not doubled again. A null value passes through as null.
			return value?.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		#region Jobs 함수 오버라이팅 (1)압축

		/// <summary>
		/// Input 경로에 포함된 이미지를 압축 결과 경로에 압축합니다.<br />
		/// 운영체제의 고유 프로세스인 <code>7za</code>를 사용하며, 파일 혹은 폴더 하나씩만 압축합니다.
		/// </summary>
		/// <param name="paths">It's a list of files, directories path you want to compress(i.e. download path)</param>
		/// <param name="output">Output File path</param>
		/// <returns>
		/// <see langword="true" />이면 <paramref name="output" /> 경로에 압축파일 생성완료.<br />
		/// <see langword="false" />이면 <paramref name="output" /> 경로에 압축파일 생성오류.
		/// </returns>
		public override bool Compress(List<string> paths, out string output)
		{
			// default
			output = ACompressJobDescription.emptyPath;

			if (paths is null || paths.Count == 0)
			{
				Log.Error(JOB_ZIP_PARAM);
				return false;
			}

			Log.Debug(PARAM_PATHS, string.Join(COMMAND_DIVIDER, paths));

			// 압축 대상 확인용
			foreach (var item in paths)
				if (!File.Exists(item) && !Directory.Exists(item))
				{
					Log.Error("압축 대상 경로가 잘못되었으니 확인 바랍니다. 경로 : {0}", item);
					return false;
				}

			// A random file name gives each call its own archive path in the temp folder. The
			// old-file check below only matters if that name is already taken.
			output = Path.Combine(
				Path.GetTempPath(),
				Path.GetRandomFileName() + COMMAND_ZIP_EXTENSION);

			if (File.Exists(output))
			{
				Log.Debug(JOB_ZIP_TEST_DELETE_OUTPUT, output);
				File.Delete(output);
			}

			var contents = string.Join(
				COMMAND_DIVIDER,
				paths.Select((x) => $"\"{EscapeArgument(Path.GetDirectoryName(x) + Path.DirectorySeparatorChar + Path.GetFileName(x))}\""));
			// The arguments are, in order: the quoted output, the fixed switches, then the quoted
			// inputs.
			var arguments = string.Format(COMMAND_FORMAT, $"\"{EscapeArgument(output)}\"", COMMAND, contents);

			try
			{
				using var process = new Process
				{
					StartInfo = new ProcessStartInfo
					{
						FileName = COMMAND_7ZA,
						Arguments = arguments,
						UseShellExecute = false,
						RedirectStandardOutput = false,
						CreateNoWindow = true,
						WindowStyle = ProcessWindowStyle.Hidden
					},
				};

				process.Start();
				// This waits with no timeout, so a hung 7za blocks the caller.
				process.WaitForExit();

				Log.Debug(JOB_ZIP_RETURN_EXIT_CODE, process.ExitCode);

				// Success is judged only by whether the archive file exists. The exit code is only
				// logged, so a run that fails partway but leaves a file still returns true.
				return File.Exists(output);
			}
			catch (Exception exception)
			{
				Log.Error(exception, $"{COMMAND_7ZA} Process로 압축을 실행할 수 없습니다. {string.Join(COMMAND_DIVIDER, paths)}");
				return false;
			}
		}

		/// <summary>
		/// Input 경로에 포함된 이미지를 압축 결과 경로에 압축합니다.<br />
		/// 운영체제의 고유 프로세스인 <code>7za</code>를 사용하며, 폴더 하나씩만 압축합니다.
		/// </summary>
		/// <param name="source">압축시킬 폴더 경로</param>
		/// <param name="output">압축파일을 생성시킬 경로</param>
		/// <returns>
		/// <see langword="true" />이면 <paramref name="output" /> 경로에 압축파일 생성완료.<br />
		/// <see langword="false" />이면 <paramref name="output" /> 경로에 압축파일 생성오류.
		/// </returns>
		public override bool Compress(string source, out string output)
		{
			// default
			output = ACompressJobDescription.emptyPath;

			Log.Debug(JOB_ZIP_PARAM_OUTPUT, source);

			// Directory 실존도 확인 필요
			if (!Directory.Exists(source))
			{
				Log.Error(JOB_ZIP_NOT_FOUND_PATH, source);
				return false;
			}

			source = Path.TrimEndingDirectorySeparator(source);

			// The archive is named after the folder, so compressing "/a/photos" yields "photos"
			// plus the extension in the temp folder. Folders with the same name map to the same
			// archive path.
			var fileName = Path.GetFileName(source) + COMMAND_ZIP_EXTENSION;
			output = Path.Combine(
				Path.GetTempPath(),
				fileName);

			// VS171254_1 :: 이미 압축파일이 임시 폴더에 있는 경우 삭제
			if (File.Exists(output))
			{
				Log.Debug(JOB_ZIP_TEST_DELETE_OUTPUT, output);
				File.Delete(output);
			}

			var sourcePath = $"{Path.GetDirectoryName(source)}{Path.DirectorySeparatorChar}{Path.GetFileName(source)}";
			var arguments =
				string.Format(COMMAND_FORMAT, $"\"{EscapeArgument(output)}\"", COMMAND, $"\"{EscapeArgument(sourcePath)}\"");
			try
			{
				using var process = new Process
				{
					StartInfo = new ProcessStartInfo
					{
						FileName = COMMAND_7ZA,
						Arguments = arguments,
						UseShellExecute = false,
						RedirectStandardOutput = false,
						CreateNoWindow = true,
						WindowStyle = ProcessWindowStyle.Hidden
					},
				};

				process.Start();
				process.WaitForExit();

				Log.Debug(JOB_ZIP_RETURN_EXIT_CODE, process.ExitCode);

				return File.Exists(output);
			}
			catch (Exception exception)
			{
				Log.Error(exception, $"{COMMAND_7ZA} Process로 압축을 실행할 수 없습니다. {source}");
				return false;
			}
		}

		#endregion

		#region Jobs 함수 오버라이팅 (2)압축 풀기

		/// <summary>
		/// Input 경로에 포함된 압축파일을 코드를 사용해 압축 해제합니다.<br />
		/// 운영체제의 고유 프로세스인 <code>7za</code>를 사용하며, 하나의 파일만 압축해제합니다.
		/// </summary>
		/// <param name="source">
		/// 압축파일을 포함하는 압축 결과 경로입니다.<br />
		/// (i.e. $"{ACompressJobDescription.ProjectPath}output{Path.DirectorySeparatorChar}result.zip")
		/// </param>
		/// <param name="output">압축을 풀 경로입니다. (i.e. $"{ACompressJobDescription.ProjectPath}restore{Path.DirectorySeparatorChar}")</param>
		/// <returns>
		/// <see langword="true" />이면 <paramref name="output" /> 경로에 압축파일 압축해제 완료.<br />
		/// <see langword="false" />이면 <paramref name="output" /> 경로에 압축파일 압축해제 오류.
		/// </returns>
		public override bool Decompress(string source, string output)
		{
			Log.Debug(JOB_UNZIP_PARAM_OUTPUT, source);

			// Input이 비었거나, Mac에서는 zip만 지원하니 체크
			if (string.IsNullOrEmpty(source) || !File.Exists(source))
			{
				Log.Error(JOB_UNZIP_EMPTY_INPUT, source);
				return false;
			}

			// This is an ordinal-insensitive default EndsWith. Its case-sensitive match rejects an
			// upper-case extension.
			if (!source.EndsWith(COMMAND_ZIP_EXTENSION))
			{
				Log.Error("압축해제 대상이 Zip파일이 아닙니다! 경로 : {0}", source);
				return false;
			}

			// 2020-06-09 결과 경로도 실존 확인 필요
			if (!Directory.Exists(output))
			{
				Log.Error(JOB_UNZIP_NOT_FOUND_OUTPUT_DIR, output);
				return false;
			}

			// COMMAND_UNZIP is placed directly before the quoted source, so it must end with its
			// own separator.
			var arguments = $"{COMMAND_UNZIP}\"{EscapeArgument(source)}\" -o\"{EscapeArgument(output)}\"";

			try
			{
				var processInfo = new ProcessStartInfo
				{
					FileName = COMMAND_7ZA,
					Arguments = arguments,
					UseShellExecute = false,
					RedirectStandardOutput = false,
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden
				};

				using var process = new Process
				{
					StartInfo = processInfo
				};

				process.Start();
				process.WaitForExit();

				Log.Debug(JOB_ZIP_RETURN_EXIT_CODE, process.ExitCode);
				// Unlike Compress, success here is decided by the exit code alone. The extracted
				// files are not checked.
				return process.ExitCode == 0;
			}
			catch (Exception exception)
			{
				Log.Error(exception, $"{COMMAND_7ZA} Process로 압축 해제를 실행할 수 없습니다. {source}");
				return false;
			}
		}

		#endregion
	}
}
