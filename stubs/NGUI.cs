// Stand-in for the NGUI widget kit: a small working replacement of the widgets the game's scripts
// use. Widgets keep their values; drawing is the start's `show`. Change notifications are plain
// delegates that the scene builders wire.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    static List<UIRoot> myList = new List<UIRoot>();
    public static List<UIRoot> list { get { myList.RemoveAll(r => !r); return myList; } }
    void Awake() { myList.Add(this); }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject _go = UnityEngine.Object.Instantiate(prefab);
        _go.transform.parent = parent.transform;
        _go.transform.localPosition = Vector3.zero;
        _go.transform.localScale = Vector3.one;
        return _go;
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    internal override string Describe() { return "[" + spriteName + "]"; }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.white;
    internal override string Describe() { return text.Replace("\n", " "); }
}

public class UIPanel : MonoBehaviour
{
    internal override bool Hides() { return !enabled; }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UISlider : MonoBehaviour
{
    float myValue;
    public Action onChange;

    // Setting the value, as a drag does, notifies when it changes.
    public float value
    {
        get { return myValue; }
        set
        {
            if (myValue == value) return;
            myValue = value;
            if (onChange != null) onChange();
        }
    }

    // Redraws the thumb; here the value is all there is to draw.
    public void ForceUpdate() { }

    internal override string Describe() { return "slider " + myValue; }
}

public class UIPopupList : MonoBehaviour
{
    string myValue = "";
    public List<string> items = new List<string>();
    public Action<string> onChange;

    public string value { get { return myValue; } set { Set(value, true); } }

    // Notifies with the chosen item only when the value changes.
    public void Set(string value, bool notify)
    {
        if (myValue == value) return;
        myValue = value;
        if (notify && onChange != null) onChange(value);
    }

    internal override string Describe() { return "list " + myValue; }
}
