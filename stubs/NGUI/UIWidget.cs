// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UIProgressBar) and UIRoot: they keep their state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1f;
}

public class UIRoot : MonoBehaviour
{
}
