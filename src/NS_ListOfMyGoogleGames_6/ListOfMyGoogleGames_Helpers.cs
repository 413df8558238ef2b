/*
 * Static helpers for the games-list GUI: conversion of colours from 0–255 channels, half of the
 * screen width, and a copy of the GUIStyle properties this package sets. The class derives from
 * MonoBehaviour, but every member is static and needs no instance.
 */
using UnityEngine;

namespace NS_ListOfMyGoogleGames_6
{
	public class ListOfMyGoogleGames_Helpers : MonoBehaviour
	{
        /*
            гет колор фром 255
            несмотря на то, что цвет - есть у многих графических программ, есть программы, которые свои цвета наоборот
            переводят в диапазон от нуля до 255 .... это неудобно, мы хотим, чтобы значения были фиксированными
            от 0 до 255, для этого мы используем данную функцию - хэлпер
            */
        public static Color ColorFrom255(int r, int g, int b, int a)
        {
            // Float division keeps fractions: 63 gives about 0.247 and 255 gives 1. Inputs above
            // 255 yield values above 1.
            return new Color(r/255f, g/255f, b/255f, a/255f );
        }
        
        public static float GetHalhScreenF()
        {
            // Returns a float so that an odd width keeps its half, for example 1081 gives 540.5.
            return Screen.width/2f;
        }

        public static GUIStyle CopyGUIStyle( GUIStyle _in_copyFromThisStyle )
        {
            // Copies only the fields listed here; font, the focused state and the on* states stay
            // at their defaults. Background textures are shared with the source, not duplicated.
            GUIStyle gUIStyleCopied = new GUIStyle
            {
                fontSize  = _in_copyFromThisStyle.fontSize,
                wordWrap  = _in_copyFromThisStyle.wordWrap,
                clipping  = _in_copyFromThisStyle.clipping,
                border    = _in_copyFromThisStyle.border,
                alignment = _in_copyFromThisStyle.alignment,
                
                normal = { background = _in_copyFromThisStyle.normal.background, textColor = _in_copyFromThisStyle.normal.textColor },

                hover  = { background = _in_copyFromThisStyle.hover.background,  textColor = _in_copyFromThisStyle.hover.textColor  },

                active = { background = _in_copyFromThisStyle.active.background, textColor = _in_copyFromThisStyle.active.textColor },

                padding = _in_copyFromThisStyle.padding,

                margin = _in_copyFromThisStyle.margin
            };
            
            return gUIStyleCopied;
        } 
    }
}
