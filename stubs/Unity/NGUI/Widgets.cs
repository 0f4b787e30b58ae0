// Stand-ins for NGUI's widgets: UIRect (anchors), UIWidget (color, size), UIBasicSprite, UISprite,
// UITexture and UILabel. They only hold their values.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint { public Transform target; }
	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }
	public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text = "";
}
