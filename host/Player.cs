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

	// The active GameObject of that name that a touch reaches first, as NGUI's UICamera picks it: one with a collider, in the panel of the
	// highest depth, then of the highest widget depth. NAME#N picks the Nth (from 0) of that name in the order that Look lists them.
	public static GameObject Find(string _name)
	{
		int tIndex = Nth(ref _name);
		GameObject tBest = null;
		int tBestPanel = int.MinValue, tBestDepth = int.MinValue;
		foreach (GameObject tGo in Active())
		{
			if (tGo.name != _name || !Tappable(tGo)) continue;
			if (tIndex >= 0) { if (tIndex-- == 0) return tGo; continue; }
			UIWidget tW = tGo.GetComponent<UIWidget>();
			int tDepth = tW != null ? tW.depth : 0, tPanel = PanelDepth(tGo.transform);
			if (tPanel > tBestPanel || tPanel == tBestPanel && tDepth >= tBestDepth) { tBest = tGo; tBestPanel = tPanel; tBestDepth = tDepth; }
		}
		return tBest;
	}

	// N of a name NAME#N, which is cut to NAME; -1 for a plain name.
	static int Nth(ref string _name)
	{
		int tIndex, tHash = _name.LastIndexOf('#');
		if (tHash <= 0 || !int.TryParse(_name.Substring(tHash + 1), out tIndex)) return -1;
		_name = _name.Substring(0, tHash);
		return tIndex;
	}

	static int PanelDepth(Transform _t)
	{
		for (; _t != null; _t = _t.parent)
		{
			UIPanel tPanel = _t.GetComponent<UIPanel>();
			if (tPanel != null) return tPanel.depth;
		}
		return 0;
	}

	// A touch: the press and the release, then the click.
	public static bool Tap(string _name)
	{
		GameObject tGo = Find(_name);
		if (tGo == null) return false;
		tGo.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		tGo.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		tGo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// NAME#N fills the Nth (from 0) active input of that name.
	public static bool TypeText(string _name, string _text)
	{
		int tIndex = Mathf.Max(0, Nth(ref _name));
		foreach (GameObject tGo in Active())
		{
			UIInput tInput = tGo.GetComponent<UIInput>();
			if (tGo.name != _name || tInput == null || tIndex-- > 0) continue;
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
