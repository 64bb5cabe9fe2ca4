/*
 * Creates menu screens from preset prefabs under Resources and stacks them under this object. Each
 * screen gets a panel depth that puts later screens above earlier ones of the same type, with each
 * type in its own band of 1000.
 */
using UnityEngine;

public class Instance : MonoBehaviour {

    int[] panelDepth;
    bool instantiated;


	public void Start () 
    {
        // Start is public and may be called again, so the flag keeps the depth counters from being
        // reset. Creating a screen before Start leaves panelDepth null.
        if (!instantiated)
        {
            panelDepth = new int[3];

            panelDepth[0] = panelDepth[1] = panelDepth[2] = 0;

            instantiated = true;
        }
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// The int type is not used; this overload always creates a screen from the "Empty" preset.
    /// </summary>
    public void createNewScreen(string name, int type)
    {
        createNewScreen(name, "Empty");
    }

    public void createNewScreen(string name, string presetName)
    {
        Debug.Log(presetName);
        GameObject newScreen = null;

        GameObject preset = Resources.Load<GameObject>("Plugins/MenuManager/Prefabs/Screens/"+presetName);
        if (preset != null)
        {
            newScreen = (GameObject)Instantiate(preset);
        }

        if (newScreen != null)
        {
            // Settings screens are forced to type 1, which the next step turns into a popup.
            if(presetName == "Settings")
            {
                newScreen.GetComponent<MenuScreen>().type = 1;
            }


            int type = newScreen.GetComponent<MenuScreen>().type;

            //Setting a default style for a popup screen
            if (type == 1)
            {
                newScreen.GetComponent<MenuScreen>().isPopup = true;
            }

            newScreen.GetComponent<MenuScreen>().instance = this;

            // panelDepth has three slots, so type must be -1, 0 or 1. Each new screen of a type
            // raises that type's counter by 10.
            panelDepth[type+1] += 10;

            newScreen.transform.parent = transform;
            newScreen.name = name;
            newScreen.transform.localScale = Vector3.one;
            // For example, the second type-1 screen gets depth 1 * 1000 + 20 = 1020, while type-0
            // screens get 10, 20 and so on.
            newScreen.GetComponent<UIPanel>().depth = type * 1000 + panelDepth[type+1];

            Debug.Log("MenuManager: Succesfull created a (" + presetName + ") type screen with name " + name );
        }
        else
        {
            Debug.Log("MenuManager: Screen with (" + presetName + ") type couldn't be instantiated");
        }
    }
}
