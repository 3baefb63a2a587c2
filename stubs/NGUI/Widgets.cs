// Stand-in for NGUI's widgets (the UI plug-in): a label's text and a sprite's size, nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public int width;
    public int height;
}
