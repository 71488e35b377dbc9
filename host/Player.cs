// The Unity player's part that the scene and the person's touches play: the scene Map_Home holds the GameObject "Root" with VeldeTor.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Start()
	{
		Engine.RegisterScene("Map_Home", () => new GameObject("Root").AddComponent<mivitia.VeldeTor.VeldeTor>());
		Application.LoadLevel("Map_Home");
		Engine.Frame();
	}

	// The active GameObject of that name that a touch reaches first, as NGUI's UICamera picks it: one with a collider, the highest widget depth.
	public static GameObject Find(string _name)
	{
		GameObject tBest = null;
		int tBestDepth = int.MinValue;
		foreach (GameObject tGo in Active())
		{
			if (tGo.name != _name || !Tappable(tGo)) continue;
			UIWidget tW = tGo.GetComponent<UIWidget>();
			int tDepth = tW != null ? tW.depth : 0;
			if (tDepth >= tBestDepth) { tBest = tGo; tBestDepth = tDepth; }
		}
		return tBest;
	}

	public static bool Tap(string _name)
	{
		GameObject tGo = Find(_name);
		if (tGo == null) return false;
		tGo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static bool TypeText(string _name, string _text)
	{
		foreach (GameObject tGo in Active())
		{
			UIInput tInput = tGo.GetComponent<UIInput>();
			if (tGo.name != _name || tInput == null) continue;
			tInput.value = _text;
			return true;
		}
		return false;
	}

	public static string Look()
	{
		StringBuilder tLabels = new StringBuilder(), tSprites = new StringBuilder(), tTaps = new StringBuilder();
		foreach (GameObject tGo in Active())
		{
			UILabel tLabel = tGo.GetComponent<UILabel>();
			if (tLabel != null && !string.IsNullOrEmpty(tLabel.text)) tLabels.Append(" | ").Append(tLabel.text.Replace("\n", " "));
			UISprite tSprite = tGo.GetComponent<UISprite>();
			if (tSprite != null && !string.IsNullOrEmpty(tSprite.spriteName)) tSprites.Append(' ').Append(tSprite.spriteName);
			if (Tappable(tGo)) tTaps.Append(' ').Append(tGo.name);
		}
		return "labels:" + tLabels + "\nsprites:" + tSprites + "\ntap:" + tTaps;
	}

	public static List<GameObject> Active()
	{
		List<GameObject> tList = new List<GameObject>();
		foreach (Object tObj in Object.FindObjectsOfType(typeof(GameObject))) tList.Add((GameObject)tObj);
		return tList;
	}

	static bool Tappable(GameObject _go)
	{
		Collider tC = _go.GetComponent<Collider>();
		return tC != null && tC.enabled;
	}
}
