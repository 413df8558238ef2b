/*
 * Holds the static textures used by the games-list GUI. The static constructor runs once, before
 * any field is first read. It builds 1x1 solid-colour textures from the colours in
 * ListOfMyGoogleGames_Overwrite and loads two images from Resources. The styles class assigns
 * these textures as button backgrounds, and ApplicationMy uses the loading image as its
 * placeholder. Because the colours are sampled only at that moment, changing them afterwards does
 * not recolour the textures.
 */
using UnityEngine;
using NS_Framework_3_1;
using NS_ListOfMyGoogleGames_6;

namespace NS_ListOfMyGoogleGames_6
{
    public class ListOfMyGoogleGamesTextures 
	{
		/// <summary>
		/// Each colour texture is a single pixel; a GUIStyle background stretches it over the whole
		/// element, giving a flat fill.
		/// </summary>
		public static  Texture2D Texture_Background;
		
		public static  Texture2D TextureButtons_FromColor;
		public static  Texture2D TextureButtonsActive_FromColor;		
		
		public static  Texture2D TextureChatButtons_FromColor;
		public static  Texture2D TextureChatButtonsActive_FromColor;
		
        public static Texture2D TextureCantLoadFromHosting_FromColor;
        
        public static Texture2D Texture_FromResources_RedCross;
        public static Texture2D Texture_FromResources_LoadingImage;
        

        /// <summary>
        /// The order of these calls does not matter, since each one sets only its own field.
        /// </summary>
        static ListOfMyGoogleGamesTextures()
		{
			InitTextureBackground();
            Init_TextureButtons();
			Init_TextureChatButtons();
            Init_TextureButtonsActive();
			Init_TextureChatButtonsActive();		
            Init_TextureCantLoadFromHosting();
            
            Init_LoadFromREsources_RedCross();
            Init_LoadFromREsources_LoadingImage();
		}

		
		private static void InitTextureBackground()
		{
			// RGBA32 without mipmaps stores the colour, alpha included, exactly in the one pixel.
			Texture_Background = new Texture2D( 1, 1,  TextureFormat.RGBA32, false );
            
            Texture_Background.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorBackground );
            // Apply uploads the SetPixel change to the GPU; without it the texture would draw with
            // its initial contents.
            Texture_Background.Apply();
		}

        private static void Init_TextureButtons()
        {
            TextureButtons_FromColor = new Texture2D(1,1, TextureFormat.RGBA32, false );
            
            TextureButtons_FromColor.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorButtons );
            
            TextureButtons_FromColor.Apply();
        }
        
        private static void Init_TextureButtonsActive()
        {
            TextureButtonsActive_FromColor = new Texture2D(1,1, TextureFormat.RGBA32, false );
            
            TextureButtonsActive_FromColor.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorButtonsActive );
            
            TextureButtonsActive_FromColor.Apply();
        }
		
		
		private static void Init_TextureChatButtons()
		{
			TextureChatButtons_FromColor = new Texture2D(1,1, TextureFormat.RGBA32, false );
            
            TextureChatButtons_FromColor.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorChatButtons );
            
            TextureChatButtons_FromColor.Apply();
		}
        
        private static void Init_TextureChatButtonsActive()
        {
            TextureChatButtonsActive_FromColor = new Texture2D(1,1, TextureFormat.RGBA32, false );
            
            TextureChatButtonsActive_FromColor.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorChatButtonsActive );
            
            TextureChatButtonsActive_FromColor.Apply();
        }
        
        private static void Init_TextureCantLoadFromHosting()
        {
            TextureCantLoadFromHosting_FromColor = new Texture2D( 1, 1, TextureFormat.RGBA32, false );
            
            TextureCantLoadFromHosting_FromColor.SetPixel( 0, 0, ListOfMyGoogleGames_Overwrite.ColorTextureCantLoadFromHosting );
            
            TextureCantLoadFromHosting_FromColor.Apply();
        }
        
        private static void Init_LoadFromREsources_RedCross()
        {
            // Resources.Load takes a path under a Resources folder without an extension; the as
            // cast leaves null if the asset is missing or is not a Texture2D.
            Texture_FromResources_RedCross = Resources.Load( "ListOfGames_6/RedCross" ) as Texture2D;
        }
        
        private static void Init_LoadFromREsources_LoadingImage()
        {
            // Every new ApplicationMy shows this image as its screenTexture until its own picture
            // has downloaded.
            Texture_FromResources_LoadingImage = Resources.Load( "ListOfGames_6/LoadingImage" ) as Texture2D;
        }
        
        
    }
}
