/*
 * Looks up a loaded bundle by name, either the bare fileName or patchVersion + "/" + fileName.
 */
using UnityEngine;

public partial class LoadingResources
{
	// 받아 둔 번들 중 이름이 같은 것
	private AssetBundle LoadBundle(string patchVersion, string fileName)
	{
		if (AssetBundleResources == null)
			return null;
		for (int i = 0; i < AssetBundleResources.Count; i++)
		{
			AssetBundle ab = AssetBundleResources[i];
			// Null entries are skipped and the first match wins; with no list or no match the
			// result is null.
			if (ab != null && (ab.name == fileName || ab.name == patchVersion + "/" + fileName))
				return ab;
		}
		return null;
	}
}
