using UnityEngine;

// Small helper the start's scene builders (MenuScene, GameplayScene) use to make objects.
public static class Build
{
	public static GameObject Make(string name, string tag = null, GameObject parent = null, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (System.Type t in components)
			go.AddComponent(t);
		return go;
	}
}
