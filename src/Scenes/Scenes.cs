using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes by name. The project holds no scene files: each scene is built here in code,
/// with Unity's API, and the player registers these builders under their names.
/// </summary>
public static class Scenes {
	public static readonly Dictionary<string, Action> all = new Dictionary<string, Action> {
		{ "interface", InterfaceScene.Build },
		{ "loadinscreen", LevelScene.Build },
	};

	/// <summary>A new object under parent (a root when parent is null).</summary>
	public static GameObject Make(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A prefab: an active template kept in the holder's inactive "prefabs" child.</summary>
	public static GameObject Prefab(string name, GameObject holder) {
		Transform store = holder.transform.Find("prefabs");
		if (store == null) {
			store = Make("prefabs", holder).transform;
			store.gameObject.SetActive(false);
		}
		return Make(name, store.gameObject);
	}

	/// <summary>A blank placeholder body: a renderer and, with a radius, a trigger sphere.</summary>
	public static GameObject Prop(GameObject go, float radius) {
		go.AddComponent<MeshRenderer>();
		if (radius > 0) {
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = radius;
		}
		return go;
	}
}
