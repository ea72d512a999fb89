namespace Common.Client
{
	using System.Collections.Concurrent;
	using ChatContent = global::얢.얿;

	/// <summary>
	/// 채팅 문자열과 굵게 표시 여부, 번역된 문자열들을 담고 있는 클래스입니다.
	/// </summary>
	public class ChatItem
	{
		#region "멤버 필드"
		private ChatContent chatMessage;
		private bool isBold;
		private ConcurrentDictionary<string, string> translatedText = new ConcurrentDictionary<string, string>();
		#endregion

		#region "프로퍼티"
		public ChatContent ChatMessage
		{
			get
			{
				return chatMessage;
			}
			set
			{
				chatMessage = value;
			}
		}

		public bool IsBold
		{
			get
			{
				return isBold;
			}
			set
			{
				isBold = value;
			}
		}

		public ConcurrentDictionary<string, string> TranslatedText
		{
			get
			{
				return translatedText;
			}
			set
			{
				translatedText = value;
			}
		}
		#endregion
	}
}
