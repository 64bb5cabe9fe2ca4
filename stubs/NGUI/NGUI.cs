// stand-in for the NGUI plug-in: the widget, panel, slider, popup-list and localization state that the
// menu scripts read and set; nothing is drawn
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UISprite : UIWidget
{
    public string spriteName;

    public void MakePixelPerfect() { }
    public void Update() { }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIPanel : MonoBehaviour
{
    float alphaValue = 1;
    public int depth;

    public float alpha { get { return alphaValue; } set { alphaValue = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : MonoBehaviour
{
    float sliderValue = 1;

    public float value { get { return sliderValue; } set { sliderValue = Math.Clamp(value, 0f, 1f); } }
}

public class EventDelegate
{
    public delegate void Callback();

    Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }

    public void Execute() { callback(); }
}

public class UIPopupList : MonoBehaviour
{
    // the list whose onChange is running
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selection;

    public string value
    {
        get { return selection; }
        set
        {
            if (value == selection) return;
            selection = value;
            current = this;
            foreach (EventDelegate d in onChange.ToArray()) d.Execute();
        }
    }
}

public static class Localization
{
    public static string[] knownLanguages;
    public static string language;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
