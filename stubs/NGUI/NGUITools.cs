// Stand-in for NGUI's NGUITools (blank scene): activation and child creation through the engine stand-in.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Object.Instantiate(prefab, parent.transform);
	}
}
