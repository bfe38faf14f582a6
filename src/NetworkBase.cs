/*
 * Posts a JSON object to the game server and passes the parsed reply to a callback. The owner
 * MonoBehaviour runs the Receive coroutine, so it must stay active until the reply arrives.
 * NetworkManager's session cookie is sent with each request and replaced from Set-Cookie replies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;

// 서버 통신 (JSON 을 POST 하고 응답을 프레임 루프에서 콜백으로 넘김)
public class NetworkBase
{
	private TReceiveJson callback;
	private MonoBehaviour owner;

	// 서버 주소는 설정(환경변수 GAME_SERVER_URL)에서 읽음
	public static string ServerUrl
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			// An unset or empty environment variable falls back to a built-in default.
			return string.IsNullOrEmpty(url) ? "http://127.0.0.1:7780/" : url;
		}
	}

	public static NetworkBase create(TReceiveJson callback, MonoBehaviour owner)
	{
		NetworkBase nb = new NetworkBase();
		nb.callback = callback;
		nb.owner = owner;
		return nb;
	}

	public void SendData(JSONObject data)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json; charset=utf-8";
		if (NetworkManager.Instance.SessionCookieIsSet)
		{
			headers["Cookie"] = NetworkManager.Instance.GetSessionCookie();
		}
		WWW www = new WWW(ServerUrl, Encoding.UTF8.GetBytes(data.ToString()), headers);
		owner.StartCoroutine(Receive(www));
	}

	private IEnumerator Receive(WWW www)
	{
		yield return www;
		string cookie;
		// The cookie is read before the error check, so failed replies still refresh it; only the
		// text before the first ';' is kept: "sid=1; Path=/" becomes "sid=1".
		if (www.responseHeaders != null && www.responseHeaders.TryGetValue("SET-COOKIE", out cookie) && cookie != string.Empty)
		{
			NetworkManager.Instance.SetSessionCookie(cookie.Split(';')[0]);
		}
		// On a transport error or unparseable text the callback is never called.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("NetworkBase error : " + www.error);
			yield break;
		}
		JSONObject obj = JSONObject.Parse(www.text);
		if (obj == null)
		{
			Debug.LogError("NetworkBase parse error : " + www.text);
			yield break;
		}
		if (callback != null)
		{
			callback(obj);
		}
	}
}
