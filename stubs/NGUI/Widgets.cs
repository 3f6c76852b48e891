// Stand-in for NGUI: the widgets the game's scripts read and write.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour { }

/// <summary>A disabled button takes no click: the host checks isEnabled before it sends OnClick.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIScrollBar : MonoBehaviour
{
    public float barSize;
}
