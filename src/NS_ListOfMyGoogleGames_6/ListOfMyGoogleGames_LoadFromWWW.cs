/*
 * Downloads the list of advertised apps and their preview images, keeping the result in static
 * state behind a singleton component. LoadInfoFromWWW starts a coroutine that posts the language
 * prefix and splits the reply into records. An ApplicationMy is built for each valid record that
 * is not this app's own bundle, and a coroutine is started per image. Readers poll
 * IsApplicationsListLoaded, ApplicationsList and GetOnlyOneAppAdvertationIndex. Images replace the
 * loading placeholder as they arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NS_ListOfMyGoogleGames_6;


namespace NS_ListOfMyGoogleGames_6
{
    public class ListOfMyGoogleGames_LoadFromWWW : MonoBehaviour
    {
        private static ListOfMyGoogleGames_LoadFromWWW instance;
        /// <summary>
        /// Becomes true when the first record is added and is never reset.
        /// </summary>
        private static bool isApplicationsListLoaded   = false;
		/// <summary>
		/// Stays -1 while no record is marked with "+"; otherwise it holds the list index of the
		/// last marked record.
		/// </summary>
		private static int onlyOneAppAdvertationIndex  = -1;
        private static List<ApplicationMy> applicationsList = new List<ApplicationMy>();
        /// <summary>
        /// A record must split on '@' into exactly three fields: name, image URL, and bundle id or
        /// market URL.
        /// </summary>
        private const int numberOfFildsInTextFile = 3;
        /// <summary>
        /// An error equal to this text is treated as being offline and is not logged.
        /// </summary>
        private const string INTERNET_DISCONNECTED_ERROR = "Could not resolve host: games-list.example; Host not found";


        public void LoadInfoFromWWW()
        {
            // The list stays empty until a reply has been parsed, so every call made before then
            // starts its own request.
            if (applicationsList.Count == 0)
            {
                StartCoroutine( LoadFromWWW() );
            }
        }

        public static ListOfMyGoogleGames_LoadFromWWW Instance()
		{
			// Unity's overloaded == also reports a destroyed component as null, so in that case a
			// new GameObject is created.
			if( instance == null )
			{
                var go   = new GameObject("singletone_ListOfMyGoogleGames_LoadFromWWW");
                instance = go.AddComponent<ListOfMyGoogleGames_LoadFromWWW>();
            }
            
            return instance;
		}
        
        public bool IsApplicationsListLoaded()
        {
            return isApplicationsListLoaded;
        }
        
        public ApplicationMy[] ApplicationsList()
        {
            // Returns a new array on every call; the ApplicationMy objects inside it are the
            // shared ones.
            return applicationsList.ToArray();
        }
        
        private string ConstructURLInfo()
        {
            // HostingPluginVersion goes into the path as framework_<n>, so the server can serve
            // each version separately.
            return "http://games-list.example/google_play/list_of_games/framework_" + ListOfMyGoogleGames_Overwrite.HostingPluginVersion + "/info.php"; 
        }
        
        private IEnumerator LoadFromWWW()
        {
			WWWForm form = new WWWForm();
			// Adding a form field makes WWW send a POST carrying the EN or RU prefix.
			form.AddField( "WWWlocalizationPrefix", ListOfMyGoogleGames_Overwrite.GetWWWLocatizationPrefix() );
			
			WWW www = new WWW( ConstructURLInfo(), form );
            // Suspends the coroutine until the request has finished.
            yield return www;
            
            if (www.error == null)
            {
                /*
                 * Разделить текст на url + name
                 */
				SplitOnToUrlAndName(www.text);
            }
            else if( www.error == INTERNET_DISCONNECTED_ERROR )
            {
            }
            else
            {
                Debug.LogError( www.error );
            }
            
            
            // Dispose runs on every branch, including after an error.
            www.Dispose();
        }

		// true if the name contains "+"
		private bool CheckName_DoINeedToAdvertizeOnlyThisApp( ref string _name )
		{
			// Every "+" is removed, not only the first, and the cleaned name is written back
			// through ref; for example "Game+" becomes "Game".
			if( _name.Contains("+") )
			{
				_name = _name.Replace("+", string.Empty );
				return true;
			}

			return false;
		}
        
		
		
		public int GetOnlyOneAppAdvertationIndex()
		{
			return onlyOneAppAdvertationIndex;
		}
		
        private void SplitOnToUrlAndName(string inString)
        {
            string[] applicationTextInfoRaw = inString.Split( new char[] {'%'} );
            
            // перебор рекламы
            foreach ( string singleAppInfoRaw in applicationTextInfoRaw )
            {
                // если запись пришла вообще
                if( singleAppInfoRaw.Contains( "@" ) && singleAppInfoRaw.Length >5 )
                {
                    // Only pieces that contain '@' and are longer than five characters reach this
                    // line, which skips blank or trailing fragments.
                    string[] singleAppInfo = singleAppInfoRaw.Split( new char[] {'@'} );
                    
                    // если это запись с информацией по приложению
                    if (singleAppInfo.Length == numberOfFildsInTextFile )
                    {
                        // If the third field has fewer than four characters, the constructor's
                        // indexing throws, and the rest of the reply is not parsed.
                        ApplicationMy _applicationMy  = new ApplicationMy( singleAppInfo[0], singleAppInfo[1], singleAppInfo[2] );
                        
                        // если содержимое записи - верное
                        if( !( _applicationMy.name.Length == 0 ) )
                        {
                            
							// засунуть только не свои приложения
							if( _applicationMy.bundleIdentifer != ListOfMyGoogleGames_Overwrite.GetBundleIdentifer()  )
				 			{
								// Reached only when the trimmed name is non-empty and the bundle
								// id differs from this app's own, so an app never lists itself.
								applicationsList.Add( _applicationMy );
                                isApplicationsListLoaded = true;
								
								// The "+" is stripped after the name check, so a name made only of
								// "+" is stored empty. Count - 1 is the record that was just
								// added.
								if( CheckName_DoINeedToAdvertizeOnlyThisApp( ref _applicationMy.name ) )
								{
									onlyOneAppAdvertationIndex = applicationsList.Count - 1;
								}
								
                                // Image downloads run side by side; if one fails, its record stays
                                // in the list with the loading placeholder.
                                StartCoroutine( LoadTextureFromWWW( _applicationMy ) );    // InitApplicationTexture
				 			}
                            
                        }
                    }
                    else
                    {
                        Debug.LogError( "(singleAppInfo.Length == numberOfFildsInTextFile" );
                    }
                }
            }
        }

        
        private IEnumerator LoadTextureFromWWW( ApplicationMy _applicationMy )
        {

            // A plain GET; the request starts as soon as WWW is constructed.
            WWW www = new WWW( _applicationMy.imageURL );
            yield return www;
            
            
            if (www.error == null)
            {
                // Sets the texture on the shared record object, so the GUI shows it on its next
                // read.
                _applicationMy.screenTexture = www.texture;
            }
            else if( www.error == INTERNET_DISCONNECTED_ERROR )
            {
                
            }
            else
            {
                Debug.LogError( "MyError = " + www.error + " / " + _applicationMy.imageURL );
            }
            
            www.Dispose();
        }
        
        
        
        
		
		/// <summary>
		/// Mutable data record for one advertised app; its name can still be edited in place after
		/// construction.
		/// </summary>
		public class ApplicationMy
		{
            public string  name;
            public string  imageURL;
            public string  marketURL;
            public string  bundleIdentifer;
			public Texture2D screenTexture;
			
			
			public ApplicationMy( string _name, string _imageURL, string comAppName )
			{
                if( comAppName[0] == 'c' && comAppName[1] == 'o' && comAppName[2] == 'm' && comAppName[3] == '.' )
				{
                    this.marketURL   = "market://details?id=" + TrimMy( comAppName );
				}
				else
				{
					this.marketURL = TrimMy( comAppName );
				}
				
                // Inner spaces are also removed so the id can be compared with this app's own
                // bundle identifier.
                this.bundleIdentifer = TrimMy( comAppName ).Replace( " ", string.Empty );
                this.name            = TrimMy( _name );
                this.imageURL        = TrimMy( _imageURL );
				
				// Reading this field also triggers the textures class's static constructor if it
				// has not run yet.
				this.screenTexture = ListOfMyGoogleGamesTextures.Texture_FromResources_LoadingImage;
			}
			
			private string TrimMy( string str )
			{
				// Only newlines and spaces are trimmed from both ends, so "Game\r\n" becomes
				// "Game\r".
				return str.Trim(new char[] {'\n', ' '});
			}
		}
		
	}
}
