// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIProgressBar, UISlider): they hold their state.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
	// The nearest UIRect above this one.
	public UIRect parent { get {
		for (Transform t = transform.parent; t != null; t = t.parent) { UIRect r = t.GetComponent<UIRect>(); if (r != null) return r; }
		return null;
	} }
}

public class UIWidget : UIRect {
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100, height = 100;
	public override float alpha { get { return color.a; } set { color.a = Math.Clamp(value, 0f, 1f); } }
	public virtual Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget {
	/// <summary>
	/// Setting text here only stores the string, unlike NGUI's UILabel, which also marks the label
	/// changed so it is rebuilt and redrawn.
	/// </summary>
	public string text = "";
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
	float fill = 1f;
	public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
}

public class UISpriteData {
	public string name;
	public int width, height;
}

public class UIAtlas : MonoBehaviour {
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIPanel : UIRect {
	float a = 1f;
	public override float alpha { get { return a; } set { a = Math.Clamp(value, 0f, 1f); } }
}

public class UIProgressBar : MonoBehaviour {
	float v;
	public float value { get { return v; } set { v = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar {
	public float sliderValue { get { return value; } set { this.value = value; } }
}
