// Stand-in for NGUI, the UI asset, which can't be had here: the three widgets that the scripts
// use, with only the members that they set. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;

    public override string ToString()
    {
        return "UILabel \"" + text + "\"";
    }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;

    public override string ToString()
    {
        return "UIButton sprite \"" + normalSprite + "\"";
    }
}

public class UISlider : MonoBehaviour
{
    public float value;

    public override string ToString()
    {
        return "UISlider " + value;
    }
}
