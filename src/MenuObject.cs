/*
 * Makes a UI widget blink by ramping its alpha down to 0 and back up to 1, again and again, but
 * only while the effects list contains 1. effectState holds the direction, 1 for fading out and 0
 * for fading in, and flips once alpha passes either bound. effectSpeed is in alpha per second, so
 * a value of 2 gives half a second per ramp.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each object in the menu systems will have this as a component.
/// Used for effects such as flashing.
/// </summary>
public class MenuObject : MonoBehaviour
{
    public MenuScreen screen;
    public List<int> effects;
    public float effectSpeed;

    private float effectTimer;
    private int effectState;
    private UIWidget widget;

    public void Start()
    {
        widget = this.GetComponent<UIWidget>();
    }

    public void Update()
    {
        if (effects.Contains(1))
        {
            if (effectState == 1)
            {
                if (widget.color.a > 0)
                {
                    // Alpha can overshoot below 0 by one frame's step; the next frame then
                    // switches to fading in.
                    widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, widget.color.a - Time.deltaTime * effectSpeed);
                } else
                {
                    effectState = 0;
                }
            } else
            {
                if (widget.color.a < 1)
                {
                    widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, widget.color.a + Time.deltaTime * effectSpeed);
                } else
                {
                    effectState = 1;
                }
            }
        }
    }

}
