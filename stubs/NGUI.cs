// Plain stand-in for NGUI's widgets: they draw nothing and keep what the scripts set.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public int fontSize;
	public Color color;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
	float mFill = 1;
	/// <summary>Kept within 0..1, as NGUI does.</summary>
	public float fillAmount { get { return mFill; } set { mFill = System.Math.Clamp(value, 0f, 1f); } }
	public void MakePixelPerfect() {}
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
	public int width, height;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1;
}

public class UIGrid : MonoBehaviour {}

public class SpringPanel : MonoBehaviour {}
