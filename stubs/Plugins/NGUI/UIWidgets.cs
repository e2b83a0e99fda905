// Stand-in for NGUI 2.x widgets and button components: UIWidget.color, UILabel.text, UISprite, UITexture.mainTexture,
// UIInput.text/label, UIButtonScale, UIButtonSound, UIButtonOffset. Nothing is drawn; the widgets keep their state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value; } }
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

// The typed text; the label shows it.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mText = "";
	public string text {
		get { return mText; }
		set { mText = value; if (label != null) label.text = value; }
	}
}

// Press/hover feedback that the host doesn't draw: only `enabled` is used.
public class UIButtonScale : MonoBehaviour { }
public class UIButtonSound : MonoBehaviour { }
public class UIButtonOffset : MonoBehaviour { }
