namespace 얢
{
	using System;

	/// <summary>
	/// 채팅 메시지 하나의 번역문과 그 언어의 영어 이름입니다.
	/// </summary>
	public class 엸
	{
		public Guid Id { get; set; }
		public string Text { get; set; }
		public string EnglishLanguageName { get; set; }
	}
}
