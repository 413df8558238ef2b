using UnityEngine;

/// <summary>
/// Gyro control of the view: a GUI button turns it on and off, and the device attitude is given
/// as Euler angles in the game's axes.
/// </summary>
public class Gyro
{
	private static Gyro instance;

	private bool turnedOn = false;

	public static Gyro getInstance()
	{
		if (instance == null)
		{
			instance = new Gyro();
		}
		return instance;
	}

	public void GUI_Button(Rect rect)
	{
		if (GUI.Button(rect, turnedOn ? "GYRO ON" : "GYRO OFF"))
		{
			turnedOn = !turnedOn;
			Input.gyro.enabled = turnedOn;
		}
	}

	public bool IsTurnedOn()
	{
		return turnedOn;
	}

	/// <summary>
	/// The device reports a right-handed attitude with the screen facing up as rest; it is turned
	/// into Unity's left-handed axes, with the phone held upright looking forward.
	/// </summary>
	public Vector3 GetEulersGlobal()
	{
		Quaternion attitude = Input.gyro.attitude;
		Quaternion leftHanded = new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
		return (Quaternion.Euler(90f, 0f, 0f) * leftHanded).eulerAngles;
	}
}
