namespace Common.Client
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Common.Client.Models;
	using 얼;
	using ClipboardPacket = global::얢.얘;

	public class ClipboardContent
	{
		#region "멤버 필드"
		private const int SequenceSize = 65413;
		public ClipboardContentType ContentType;
		public Guid ContentId;
		public int TotalSequenceNumber;
		public long ContentLength;
		public int ReceivedSequenceCount;
		public int ContentTotalSequenceNumber;
		#endregion

		#region "프로퍼티"
		public Guid RequestId = Guid.Empty;

		internal byte[] Data = null;
		internal Stream ContentStream = null;
		internal string FilePath = null;

		internal bool IsRestored
		{
			get
			{
				return ContentTotalSequenceNumber == ReceivedSequenceCount;
			}
		}
		#endregion

		#region "생성자"
		internal ClipboardContent(Guid contentId, string filePath, ClipboardContentType contentType)
		{
			this.ContentId = contentId;
			this.ContentType = contentType;
			FilePath = filePath;

			if(File.Exists(filePath) == false)
			{
				return;
			}

			FileInfo fileInfo = new FileInfo(filePath);
			ContentLength = fileInfo.Length;
			// 빈 내용도 길이 0인 시퀀스 하나로 보냅니다.
			ContentTotalSequenceNumber = (int)Math.Max(1, (ContentLength + SequenceSize - 1) / SequenceSize);
		}

		internal ClipboardContent(ClipboardPacket packet)
		{
			ContentId = packet.ContentId;
			RequestId = packet.RequestId;
			TotalSequenceNumber = packet.TotalSequenceNumber;
			ContentTotalSequenceNumber = packet.ContentTotalSequenceNumber;
			ContentLength = packet.ContentLength;
			ContentType = packet.ContentType;

			if((ContentLength < 0)
				|| (ContentTotalSequenceNumber < 0)
				|| (ContentLength > (long)ContentTotalSequenceNumber * SequenceSize))
			{
				throw new InvalidOperationException(a.bc.얢엁());
			}

			string tempFilePath = Path.GetTempFileName();
			if(this.ContentType.Equals(ClipboardContentType.FileDropList) == true)
			{
				tempFilePath += a.bc.얢엱();
			}
			FilePath = tempFilePath;
			ContentStream = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.Write);

			if(ContentLength > 0)
			{
				ContentStream.Seek(Math.Max(0, ContentLength - 1), SeekOrigin.Begin);
				ContentStream.WriteByte(0);
			}

			AddSequence(packet);
		}
		#endregion

		#region "메서드"
		internal void AddSequence(ClipboardPacket packet)
		{
			// 만약, 값이 하나라도 다를 경우, 오류 발생!
			if((ContentLength != packet.ContentLength)
				|| (ContentTotalSequenceNumber != packet.ContentTotalSequenceNumber)
				|| (ContentId != packet.ContentId)
				|| (RequestId != packet.RequestId)
				|| (TotalSequenceNumber != packet.TotalSequenceNumber)
				|| (ContentType != packet.ContentType))
			{
				throw new InvalidOperationException(a.bc.얢엁());
			}

			long position = (long)packet.SequenceNumber * SequenceSize;
			if((packet.SequenceNumber < 0)
				|| (packet.SequenceNumber >= ContentTotalSequenceNumber)
				|| (packet.SequenceLength < 0)
				|| (packet.SequenceLength > SequenceSize)
				|| (packet.SequenceData == null)
				|| (packet.SequenceLength > packet.SequenceData.Length)
				|| (position + packet.SequenceLength > ContentLength))
			{
				throw new InvalidOperationException(a.bc.얢엁());
			}

			ContentStream.Position = position;
			ContentStream.Write(packet.SequenceData, 0, packet.SequenceLength);

			if(ReceivedSequenceCount == (ContentTotalSequenceNumber - 1))
			{
				ContentStream.Close();
				ContentStream.Dispose();
				ContentStream = null;
			}
			++ReceivedSequenceCount;
		}

		internal IEnumerable<ClipboardPacket> GetSequences()
		{
			if(File.Exists(FilePath) == false)
			{
				yield break;
			}

			int offset = 0;
			using(Stream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
			{
				long length = stream.Length;
				for(int index = 0; index < ContentTotalSequenceNumber; ++index)
				{
					long remaining = length - offset;
					int size = (int)((remaining >= SequenceSize) ? SequenceSize : remaining);

					var buffer = new byte[size];
					stream.Read(buffer, 0, size);

					yield return new ClipboardPacket(ContentId, TotalSequenceNumber, ContentType, length, index, ContentTotalSequenceNumber, size, buffer);
					offset += size;
				}
			}
		}
		#endregion
	}
}
