/*
 * A using directive fails to compile when its namespace does not exist. This file therefore builds
 * only when every plugin namespace listed here is present. The static Names array holds some of
 * those plugin names as plain strings.
 */
using UnityEngine; 
using NS_Localizator_5;
using PixelPerfect_v1f1;
using NS_VelvavelGUI_1;
using NS_PlayerSettings_2;
using NS_Scheduler_1;
using NS_Framework_3_1;
using NS_AdMobVelvavel;
using NS_iMobile;
using NS_ListOfMyGoogleGames_6;
using WorldFlip_v1f2;
using XMLparser_v1f2;
using ScreenPersantage_v1f1; 
/*
 *  Это не скриты. это упоминания скриптов во время компиляции
 *  данный скрипт нигде не используется, нужен только для того, чтобы подгружались
 *  библиотеки во время компиляции( на самом деле библиотеки в любом случае грузятся), но если
 *  используемые библиотеки не прописать в этом скрипте, то описание в библиотеках созданных в динамических проектах
 *  будет вызывать ошибки компиляции и не давать библиоетке отобразиться 
 * 
 */
namespace NS_ListOfMyGoogleGames_6
{
    public class UsingPlugins : MonoBehaviour
    {
        public static string[] Names = new string[] { "Localizator v1f2_1",
				                                      "Pixel perfect v1f1", 
                                                      "PlayerSettings_2",
                                                      "VelvavelGUI_1"
                                                       };
        
    }
}
