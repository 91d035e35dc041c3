// Stand-in for the LeanTween tweening asset: a fade is only drawing, so a tween changes nothing here.
using UnityEngine;

public class LTDescr
{
    public LTDescr setDelay(float delay)
    {
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return new LTDescr();
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return new LTDescr();
    }
}
