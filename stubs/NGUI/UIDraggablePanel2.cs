// Stand-in for the UIDraggablePanel2 add-on (blank scene): Init makes one item per row (a copy of TemplatePrefab under Grid) and calls back for each; no scrolling.
using System.Collections.Generic;
using UnityEngine;

public class UIDraggablePanel2 : MonoBehaviour
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);

	public GameObject TemplatePrefab;
	public GameObject Grid;
	List<UIListItem> mList = new List<UIListItem>();

	public void Init(int count, ChangeIndexDelegate callback)
	{
		foreach (UIListItem old in mList) Destroy(old.Target);
		mList.Clear();
		NGUITools.SetActive(TemplatePrefab, false);
		for (int i = 0; i < count; i++)
		{
			GameObject go = NGUITools.AddChild(Grid, TemplatePrefab);
			NGUITools.SetActive(go, true);
			UIListItem item = new UIListItem();
			item.Target = go;
			item.Index = i;
			mList.Add(item);
			callback(item, i);
			go.name = ItemName(go) + "_" + i;
		}
	}

	// Named after the game's item script on it (e.g. "JewelryInfo_3"), so that the host can click a row by name.
	string ItemName(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if (mb.GetType().Assembly != typeof(UIDraggablePanel2).Assembly) return mb.GetType().Name;
		return TemplatePrefab.name;
	}

	public void ResetPosition() { }

	public void UpdateCurrentPosition() { }
}
