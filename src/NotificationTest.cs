/*
 * Declares a MonoBehaviour whose OnGUI hook draws nothing.
 */
using Facebook.MiniJSON;
using UnityEngine;


public class NotificationTest : MonoBehaviour
{
    float sleepUntil;

    private void OnGUI()
    {
    }
}
