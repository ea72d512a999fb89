namespace 얢
{
	using System;
	using Common.Client.Models;

	/// <summary>
	/// 클립보드 내용의 한 시퀀스를 담은 패킷입니다.
	/// </summary>
	public class 얘
	{
		public Guid ContentId { get; set; }
		public Guid RequestId { get; set; }
		public int TotalSequenceNumber { get; set; }
		public ClipboardContentType ContentType { get; set; }
		public long ContentLength { get; set; }
		public int SequenceNumber { get; set; }
		public int ContentTotalSequenceNumber { get; set; }
		public int SequenceLength { get; set; }
		public byte[] SequenceData { get; set; }

		public 얘(Guid contentId, int totalSequenceNumber, ClipboardContentType contentType, long contentLength, int sequenceNumber, int contentTotalSequenceNumber, int sequenceLength, byte[] sequenceData)
		{
			ContentId = contentId;
			TotalSequenceNumber = totalSequenceNumber;
			ContentType = contentType;
			ContentLength = contentLength;
			SequenceNumber = sequenceNumber;
			ContentTotalSequenceNumber = contentTotalSequenceNumber;
			SequenceLength = sequenceLength;
			SequenceData = sequenceData;
		}
	}
}
