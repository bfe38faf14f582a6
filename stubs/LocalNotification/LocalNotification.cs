// Stand-in for the Android local-notification plugin: records the calls and keeps the pending notifications by id.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public static readonly List<string> Calls = new List<string>();
	public static readonly Dictionary<int, string> Pending = new Dictionary<int, string>();

	/// <summary>
	/// Only records the call; unlike the plugin, no notification is scheduled or shown.
	/// </summary>
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		Calls.Add("SendNotification " + id + " " + delay + " " + title);
		Pending[id] = title + ": " + message;
	}

	public static void CancelNotification(int id)
	{
		Calls.Add("CancelNotification " + id);
		Pending.Remove(id);
	}
}
