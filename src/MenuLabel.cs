/*
 * Shows a PlayerPrefs value on a UILabel, using the first configured key among the float, int and
 * string names. When the object is enabled, a number counts up from zero to the stored value over
 * about dataAppearTime seconds. After that, Update rewrites the label from PlayerPrefs every
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuLabel : MenuObject {

    public string floatDataName;
    public string intDataName;
    public string stringDataName;
    public float dataAppearTime;
    public UILabel label;

    /// <summary>
    /// Stays false during the count-up so Update does not overwrite the animated text, and is reset
    /// on every enable. A string key's text is set once in OnEnable and never refreshed by Update.
    /// </summary>
    bool initialized;

	// Update is called once per frame
	void Update () 
    {
        if (initialized)
        {
            if (floatDataName != string.Empty)
            {
                label.text = PlayerPrefs.GetFloat(floatDataName).ToString();
            }
            else if (intDataName != string.Empty)
            {
                label.text = PlayerPrefs.GetInt(intDataName).ToString();
            }
            else if (stringDataName != string.Empty)
            {
                label.text = PlayerPrefs.GetString(stringDataName);
            }
        }
	}

    void OnEnable()
    {
        initialized = false;
        if(label == null)
        {
            label = GetComponent<UILabel>();
        }
        if (floatDataName != string.Empty)
        {
            // The value is read once here, so changes made during the animation appear only after
            // it finishes.
            StartCoroutine("floatAppear", PlayerPrefs.GetFloat(floatDataName));
        }
        else if (intDataName != string.Empty)
        {
            StartCoroutine("intAppear", PlayerPrefs.GetInt(intDataName));
        }
        else if (stringDataName != string.Empty)
        {
            label.text = PlayerPrefs.GetString(stringDataName);
        }
    }

    IEnumerator floatAppear(float value)
    {
        Debug.Log(value);
        float currentValue = 0f;
        while (currentValue < value)
        {
            // Truncates the shown number to two decimals; for example, 3.14159 shows as 3.14.
            label.text = ((int)(currentValue * 100) / 100f).ToString();
            // Each frame adds value / dataAppearTime per second, so the loop ends after about
            // dataAppearTime seconds. A zero or negative value skips the loop and shows the value
            // at once.
            currentValue += Time.deltaTime * value / dataAppearTime;
            
            yield return null;
        }
        label.text = value.ToString();
        initialized = true;
    }

    IEnumerator intAppear(int value)
    {
        float currentValue = 0;
        while(currentValue < value)
        {
            label.text = ((int)(currentValue)).ToString();
            // Uses the same pacing as floatAppear. The float counter keeps per-frame increments
            // below 1, which an int counter would lose.
            currentValue += Time.deltaTime * value / dataAppearTime;
            yield return null;
        }
        label.text = value.ToString();
        initialized = true;
    }

}
