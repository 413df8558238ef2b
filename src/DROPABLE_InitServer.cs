/*
 * Declares an empty Photon MonoBehaviour subclass that adds no fields or behaviour.
 */
using UnityEngine;
using ExitGames.Client;
using ExitGames.Client.Photon.LoadBalancing;
using ExitGames.Client.Photon;



public class DROPABLE_InitServer : Photon.MonoBehaviour
{
}
