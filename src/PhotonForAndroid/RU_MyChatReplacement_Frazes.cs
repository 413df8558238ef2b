namespace PhotonForAndroid
{
	/// <summary>
	/// Preset chat phrases in Russian, in the same count and order as the English list.
	/// </summary>
	public static class RU_MyChatReplacement_Frazes
	{
		private static readonly string[] frazes =
		{
			"Привет!",
			"Привет, как дела?",
			"Отлично, спасибо!",
			"Давай полетаем вместе!",
			"За мной!",
			"Подожди меня!",
			"Где ты?",
			"Я здесь!",
			"Посмотри на мои крылья!",
			"Красивые крылья!",
			"Спасибо!",
			"Да",
			"Нет",
			"Удачи!",
			"Пока!"
		};

		public static string[] GetFrazesArray()
		{
			return (string[])frazes.Clone();
		}
	}
}
