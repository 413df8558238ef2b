/*
 * Package version as a const string; code that uses it embeds the value when compiled.
 */
using System;

namespace NS_ListOfMyGoogleGames_6
{
	public class ListOfMyGoogleGames_versioning
	{
		public const string Version = "6";
	}
}
