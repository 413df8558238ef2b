using UnityEngine;

/// <summary>
/// The labyrinth level's manager: drives the player's movement and the controls tutorial each
/// frame, since neither is a Unity message.
/// </summary>
public class GameManu : MonoBehaviour
{
	/// <summary>
	/// True while the level map is shown; walking clears it.
	/// </summary>
	public static bool mapOpened = false;

	void Update ()
	{
		if (CaracterMove.Instance == null)
		{
			return;
		}

		CaracterMove.Instance.MyUpdate();

		if (TutControlls.Instance != null)
		{
			TutControlls.Instance.MyUpdate();
		}
	}

	void OnGUI ()
	{
		if (TutControlls.Instance != null)
		{
			TutControlls.Instance.MyOnGUI();
		}
	}
}
