// Stand-in for NGUI's widgets and controls (UIWidget, UILabel, UISprite, UI2DSprite, UIButton,
// UIToggle, UIScrollBar, UIScrollView, UIRoot): a small working replacement with only the members
// that src/ and the host's scene call. Nothing is drawn; the host prints what is shown.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
}

public class UI2DSprite : UIWidget
{
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Disabled }

	public void SetState(State state, bool immediate)
	{
	}
}

public class UIButton : UIButtonColor
{
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}
