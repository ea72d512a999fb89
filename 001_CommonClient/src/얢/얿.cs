namespace 얢
{
	using System;

	/// <summary>
	/// 채팅 메시지와 그 식별자입니다.
	/// </summary>
	public class 얿
	{
		public Guid Id { get; set; }
		public string Text { get; set; }
	}
}
