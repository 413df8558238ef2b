/*
 * Defines small serializable integer types for GUI layout: a 2D integer vector with addition, and
 * an integer rectangle. The rectangle converts implicitly to Rect and can be offset by a Vector2
 * or by a Rect's position. MLVariables is an empty component.
 */
using UnityEngine;
using System;


public class MLVariables : MonoBehaviour
{
}

//----------------------------------------------------------------------------------

[Serializable]
public class Vector2I
{
	public int 		x;
	public int 		y;

	//-----------------------------------------------------

	public 	Vector2I(int _x, int _y) 
	{
		x = _x;
		y = _y;
	}

	public 	Vector2I() { }

	//-----------------------------------------------------

	public static Vector2I operator+ (Vector2I v1, Vector2I v2) 
	{
		return new Vector2I(v1.x + v2.x, v1.y + v2.y );
	}
}

//----------------------------------------------------------------------------------

[Serializable]
public class RectI
{
	public int 		x;
	public int 		y;
	public int 		width;
	public int 		height;

	//-----------------------------------------------------

	public 	RectI(int _x, int _y, int _width, int _height) 
	{
		x = _x;
		y = _y;
		width = _width;
		height = _height;
	}

	//-----------------------------------------------------

	public static implicit operator Rect( RectI rectI)
	{
		// A null RectI converts to a zero Rect at the origin instead of raising an exception.
		if( rectI != null )
		{
			return new Rect(rectI.x, rectI.y, rectI.width, rectI.height);
		}
		else
		{
			return new Rect(0, 0, 0, 0);
		}
	}
		
	//-----------------------------------------------------
	
	public static  RectI operator+ (RectI rectI, Vector2 v2)
	{
		// The int casts truncate the offsets toward zero, so 2.9 adds 2 and -2.9 adds -2. Width
		// and height stay the same.
		return new RectI(rectI.x + (int)v2.x, rectI.y + (int)v2.y , rectI.width, rectI.height);
	}
	
	//-----------------------------------------------------
	
	public static  RectI operator+ (RectI rectI, Rect rect)
	{
		// Only the x and y of rect are used; its size is ignored.
		return new RectI(rectI.x + (int)rect.x, rectI.y + (int)rect.y , rectI.width, rectI.height);
	}
	
	//-----------------------------------------------------
}
