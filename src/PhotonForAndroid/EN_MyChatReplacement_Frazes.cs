namespace PhotonForAndroid
{
	/// <summary>
	/// Preset chat phrases in English. Messages carry a phrase's index, so the Russian list keeps
	/// the same count and order.
	/// </summary>
	public static class EN_MyChatReplacement_Frazes
	{
		private static readonly string[] frazes =
		{
			"Hello!",
			"Hi, how are you?",
			"Fine, thanks!",
			"Let's fly together!",
			"Follow me!",
			"Wait for me!",
			"Where are you?",
			"I am here!",
			"Look at my wings!",
			"Nice wings!",
			"Thank you!",
			"Yes",
			"No",
			"Good luck!",
			"Bye!"
		};

		public static string[] GetFrazesArray()
		{
			return (string[])frazes.Clone();
		}
	}
}
