/*
 * Declares an empty MonoBehaviour component with no fields or Unity callbacks.
 */
using UnityEngine;

public class DROPABLE_OnPauseDisconectReconnect : MonoBehaviour
{
}
