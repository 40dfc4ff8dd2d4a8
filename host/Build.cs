using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: objects are made at the scene root or under a parent,
/// as the engine's editor would place them.
/// </summary>
static class Build
{
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static GameObject Ui(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		var label = Ui(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}
}
