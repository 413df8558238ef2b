/*
 * Offers a static helper that compares floats rounded to a chosen number of decimal places.
 */
using UnityEngine;
using System;

/// <summary>
/// Class with useful functions realisation
/// </summary>
public class mlSystem {

	public mlSystem () {
	}
	
	#region Operation with variables 

	public static bool FloatsTheSame(float _floatFirst, float _floatSecond, int _signsAfterComa)
	{

		#region Realisation

		// For example, 1.234 and 1.229 at two places both round to 1.23, so they count as equal.
		if(Math.Round(_floatFirst, _signsAfterComa) == Math.Round(_floatSecond, _signsAfterComa))
		{
			return true;
		}

		return false;


		#endregion
		
	}

	#endregion


}
