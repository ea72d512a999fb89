using System.Collections.Generic;

namespace Common.Client.JobDescriptions
{
	/// <summary>
	/// Base class for jobs that compress files and folders into a zip archive and extract it again.
	/// </summary>
	public abstract class ACompressJobDescription
	{
		/// <summary>Value given to an output path before a job has produced one.</summary>
		protected static readonly string emptyPath = string.Empty;

		#region Commands

		/// <summary>Name of the 7-Zip command line program.</summary>
		protected const string COMMAND_7ZA = "7za";

		/// <summary>Extract with full paths, answering yes to every prompt. Placed directly before the quoted source.</summary>
		protected const string COMMAND_UNZIP = "x -y ";

		/// <summary>Separator between command arguments and between logged paths.</summary>
		protected const string COMMAND_DIVIDER = " ";

		/// <summary>Extension of the archives the jobs make and accept.</summary>
		protected const string COMMAND_ZIP_EXTENSION = ".zip";

		#endregion

		#region Log message templates

		/// <summary>Logged when the list of paths to compress is null or empty.</summary>
		protected const string JOB_ZIP_PARAM = "Zip paths are empty.";

		/// <summary>Logs the paths to compress.</summary>
		protected const string PARAM_PATHS = "Zip paths: {Paths}";

		/// <summary>Logs an older archive that is deleted before compressing.</summary>
		protected const string JOB_ZIP_TEST_DELETE_OUTPUT = "Deleting existing zip file: {Output}";

		/// <summary>Logs the exit code of the 7za process.</summary>
		protected const string JOB_ZIP_RETURN_EXIT_CODE = "Zip exit code: {ExitCode}";

		/// <summary>Logs the folder to compress.</summary>
		protected const string JOB_ZIP_PARAM_OUTPUT = "Zip source folder: {Source}";

		/// <summary>Logged when the folder to compress does not exist.</summary>
		protected const string JOB_ZIP_NOT_FOUND_PATH = "Zip source folder not found: {Source}";

		/// <summary>Logs the archive to extract.</summary>
		protected const string JOB_UNZIP_PARAM_OUTPUT = "Unzip source file: {Source}";

		/// <summary>Logged when the archive to extract is empty or does not exist.</summary>
		protected const string JOB_UNZIP_EMPTY_INPUT = "Unzip source file is empty or not found: {Source}";

		/// <summary>Logged when the folder to extract into does not exist.</summary>
		protected const string JOB_UNZIP_NOT_FOUND_OUTPUT_DIR = "Unzip output folder not found: {Output}";

		#endregion

		/// <summary>Compresses the given files and folders into one archive.</summary>
		/// <param name="paths">Files and folders to compress.</param>
		/// <param name="output">Path of the archive made.</param>
		/// <returns><see langword="true" /> if the archive was made.</returns>
		public abstract bool Compress(List<string> paths, out string output);

		/// <summary>Compresses one folder into an archive.</summary>
		/// <param name="source">Folder to compress.</param>
		/// <param name="output">Path of the archive made.</param>
		/// <returns><see langword="true" /> if the archive was made.</returns>
		public abstract bool Compress(string source, out string output);

		/// <summary>Extracts an archive into a folder.</summary>
		/// <param name="source">Archive to extract.</param>
		/// <param name="output">Existing folder to extract into.</param>
		/// <returns><see langword="true" /> if the archive was extracted.</returns>
		public abstract bool Decompress(string source, string output);
	}
}
