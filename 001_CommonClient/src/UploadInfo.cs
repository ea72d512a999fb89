using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Common.Client
{
    public class UploadInfo
    {
        public CancellationTokenSource CancellationToken = new CancellationTokenSource();
        public List<string> FilePaths;
        public SocketMessageHandler MessageHandler;
        public Action<string> ShowUploadError;
        public Action<int> ShowUploadProgress;

        public bool IsBusy
        {
            // Reports busy only between BeginUploadFiles and the last file's Signal; before any
            // upload it is false.
            get { return Wait == null ? false : Wait.IsSet == false; }
        }

        public UploadInfo(SocketMessageHandler messageHandler, List<string> filePaths, Action<string> showUploadError = null)
        {
            MessageHandler = messageHandler;
            FilePaths = filePaths;
            ShowUploadError = showUploadError == null ? Console.WriteLine : showUploadError;
        }

        public void CancelUpload()
        {
            CancellationToken.Cancel();
        }

        public long Progress;

        public long Total;

        private CountdownEvent Wait;

        public double PercentageProgress
        {
            get 
            {
                // Guards the division before any file has added its length.
                if (Total == 0)
                    return 0;

                // Progress and Total are summed across all files being uploaded at once, so this
                // is overall progress, not per file.
                return (double)Interlocked.Read(ref Progress) / (double)Interlocked.Read(ref Total) * 100;
            }
        }

        public void BeginUploadFiles()
        {
            // One count per file; every worker signals in finally, so the event completes even
            // when files fail or are cancelled.
            Wait = new CountdownEvent(FilePaths.Count);

            foreach (string filePath in FilePaths)
            {
                // Each file runs on its own pool thread and shares the one cancellation token, so
                // a cancel stops all files.
                ThreadPool.QueueUserWorkItem(new WaitCallback(UploadFile), new UploadState { Token = CancellationToken.Token, FilePath = filePath });
            }
        }

        private void UploadFile(object uploadInfo)
        {
            var di = uploadInfo as UploadState;

            try
            {
                if (di == null)
                    return;

                var fi = new FileInfo(di.FilePath);

                if (!fi.Exists)
                {
                    ShowUploadError?.Invoke(Resources.UploadInfoError1 + di.FilePath);
                    return;
                }

                using (var fs = new FileStream(di.FilePath, FileMode.Open, FileAccess.Read))
                {
                    if (fs.Length > long.MaxValue)
                        throw new System.ApplicationException(Resources.UploadInfoLogger + di.FilePath + Resources.UploadInfoLogger_08 + MessageHandler.Converter.ToSizeString(fs.Length - long.MaxValue) + Resources.UploadInfoLogger_09);

                    MessageHandler.MessageSource.WriteSourceMessage(new SourceMessage(Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoTitle), Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoStarted) + Resources.Space + di.FilePath.Replace("\\", ""), null), false);

                    // Checks the sum before adding so Total cannot overflow when several large
                    // files add up.
                    if (Total > long.MaxValue - fs.Length)
                        throw new System.ApplicationException(Resources.UploadInfoLogger + di.FilePath + Resources.UploadInfoLogger_07 + MessageHandler.Converter.ToSizeString(int.MaxValue) + Resources.UploadInfoLogger_09);

                    Interlocked.Add(ref Total, fs.Length);

                    var random = new Random();

                    // The id ties the announce, chunk and cancel messages of one file together on
                    // the receiving side.
                    var id = random.Next();

                    var nextMessage = new UploadFileContent(UploadAction.Send, id, fs.Length, fi.Name, false);

                    MessageHandler.WriteMessageToStream(nextMessage);

                    var bufferSize = 65518;
                    byte[] buffer = new byte[bufferSize];

                    // Chunk count rounds up and is at least 1, so an empty file still sends one
                    // zero-length chunk. Example: 131037 bytes over 65518 gives 3 chunks.
                    var chunk = Math.Max(1, Convert.ToInt32(Math.Ceiling(fs.Length / (double)(bufferSize))));
                    var totalRead = 0;

                    for (var i = 0; i < chunk; i++)
                    {
                        // Cancel is checked once per chunk; the receiver gets a cancel message
                        // with the same id and partial data already sent stays counted in
                        // Progress.
                        if (di.Token.IsCancellationRequested)
                        {
                            var cancelMessage = new UploadFileContent(UploadAction.Cancel, id, fs.Length, fi.Name, false);
                            MessageHandler.WriteMessageToStream(cancelMessage);

                            MessageHandler.MessageSource.WriteSourceMessage(new SourceMessage(Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoTitle), Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoCancelled) + Resources.Space + fi.Name.Replace("\\", ""), null), false);

                            return;
                        }

                        int read = fs.Read(buffer, 0, buffer.Length);

                        // Copies only the bytes read so the last, shorter chunk does not carry
                        // stale buffer data.
                        var messageBuffer = new byte[read];
                        System.Buffer.BlockCopy(buffer, 0, messageBuffer, 0, read);

                        // Chunk numbers start at 1.
                        var nextChunk = new FileChunkMessage(id, i + 1, messageBuffer, read);
                        MessageHandler.WriteMessageToStream(nextChunk);

                        totalRead += read;

                        Interlocked.Add(ref Progress, read);

                        ShowUploadProgress?.Invoke((int)System.Math.Floor(PercentageProgress));
                    }

                    // An empty file adds nothing to Progress, so 100 is reported directly.
                    if (fs.Length == 0)
                    {
                        ShowUploadProgress?.Invoke(100);
                    }

                    MessageHandler.MessageSource.WriteSourceMessage(new SourceMessage(Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoTitle), Localization.GetString(Resources.UploadInfoResourceSet, Resources.UploadInfoCompleted) + Resources.Space + fi.Name.Replace("\\", ""), null), false);
                }
            }
            catch (Exception exc)
            {
                ShowUploadError?.Invoke(string.Format(Resources.UploadInfoException11, di.FilePath, exc.Message));
            }
            finally
            {
                Wait.Signal();
            }
        }

        internal class UploadState
        {
            internal CancellationToken Token;
            internal string FilePath;
        }
    }
}
