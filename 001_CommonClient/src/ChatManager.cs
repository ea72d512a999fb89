namespace Common.Client
{
	using System;
	using System.Collections.Concurrent;
	using 얼;
	using ChatContent = global::얢.얿;
	using TranslatedChatContent = global::얢.엸;

	/// <summary>
	/// 채팅 문자열을 관리하는 클래스입니다.
	/// </summary>
	public class ChatManager
	{
		#region "멤버 필드"
		private Action<string> logAction;
		public ConcurrentDictionary<Guid, ChatItem> ChatItems = new ConcurrentDictionary<Guid, ChatItem>();
		public Guid SessionId = Guid.NewGuid();
		#endregion

		#region "생성자"
		public ChatManager(Action<string> logAction)
		{
			this.logAction = logAction;
		}
		#endregion

		#region "메서드"
		public bool Add(ChatContent chatContent, bool isBold)
		{
			return ChatItems.TryAdd(chatContent.Id, new ChatItem() { ChatMessage = chatContent, IsBold = isBold });
		}

		public bool AddTranslation(TranslatedChatContent translatedContent)
		{
			if(ChatItems.ContainsKey(translatedContent.Id) == false)
			{
				logAction?.Invoke(string.Format(a.bc.얢얢(), translatedContent.Text, translatedContent.Id));
				return false;
			}
			return ChatItems[translatedContent.Id].TranslatedText.TryAdd(translatedContent.EnglishLanguageName, translatedContent.Text);
		}

		public void Clear()
		{
			ChatItems.Clear();
			SessionId = Guid.NewGuid();
		}
		#endregion
	}
}
