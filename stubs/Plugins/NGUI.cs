// Stand-in for the NGUI widget kit: widgets that hold their state for the game and the host's
// screen print, with just the members the game's scripts call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int spacingX;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { }

public class UISlider : MonoBehaviour
{
	public float value = 1f;
	public float alpha = 1f;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
}

public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	// The camera beside the first UICamera.
	public static Camera mainCamera
	{
		get
		{
			UICamera uiCamera = FindObjectOfType<UICamera>();
			return uiCamera == null ? null : uiCamera.GetComponent<Camera>();
		}
	}
}

// Lays its active children out in a row, one cell apart.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 340f;

	public void Reposition()
	{
		int nCell = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * nCell++, 0f, 0f);
		}
	}
}
