// Stand-in for the NGUI widgets the HUD uses (UIWidget, UILabel, UITexture, UISprite, UISlider):
// they keep the values the scripts set and read; nothing is drawn. The host sends touches to
// NGUI_Steering by SendMessage("OnPress") and SendMessage("OnDrag").
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width;
	public Color color = Color.white;

	public Vector3 worldCenter { get { return transform.position; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
}

public class UISprite : UIWidget {
}

public class UISlider : MonoBehaviour {
	public float value;
}
