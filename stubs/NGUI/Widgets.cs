// Stand-in for NGUI: the widgets the game's scripts read and write.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

/// <summary>A disabled button takes no click: the host checks isEnabled before it sends OnClick.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIScrollBar : MonoBehaviour
{
    public float barSize;
}
