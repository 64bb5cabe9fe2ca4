/*
 * Shows and hides one menu panel, either at once or through the fade coroutine, as MenuManager
 * calls open and close. A fade sets MenuManager.isLocked so doJob drops commands until the fade
 * finishes. Start hides every screen except MenuManager.currentScreen. createNewObject builds
 * child objects from prefabs loaded through Resources, each drawn above the one created before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

/// <summary>
/// Each menu screen will have this for handling transitions, buttons, etc.
/// </summary>
[Serializable]
public class MenuScreen : MonoBehaviour
{
    public int type;
    public Instance instance;
    /// <summary>
    /// Grows by 5 per created object, so the first object gets depth 5 and the next gets 10, which
    /// draws each new object above earlier ones.
    /// </summary>
    private int objectDepth;
    private UIPanel panel;

    //backScreen gets accessed when escape is pressed
    public GameObject backScreen;
    public string transitionType; //Options: Fade
    public float transitionSpeed;
    public float transitionDelay;
    public bool isPopup;
    public MenuManager menuManager;

    void Start()
    {
        panel = this.GetComponent<UIPanel>();

        //This screen is the currently worked on screen in the inspector, so don't close it.
        if (MenuManager.currentScreen != this)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }

    //Creates an object with a specific prefab as its base
    public void createNewObject(Transform parent, string name, string objectType, string spriteName)
    {
        GameObject newObject = (GameObject)Instantiate(Resources.Load<GameObject>("Plugins/MenuManager/Prefabs/Objects/" + objectType));
        newObject.transform.parent = parent;
        newObject.name = name;
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localScale = Vector3.one;

        //Additional settings based on type
        if (objectType == "Button")
        {
            UISprite sprite = newObject.GetComponent<UISprite>();
            sprite.spriteName = spriteName;
            sprite.MakePixelPerfect();
            sprite.Update();
        }

        //Calculate object depth
        objectDepth += 5;
        newObject.GetComponent<UIWidget>().depth = objectDepth;

        // The prefab must carry both a UIWidget and a MenuObject component.
        MenuObject menuObject = newObject.GetComponent<MenuObject>();
        menuObject.screen = this;

    }

    public void open()
    {
        switch (transitionType)
        {
            case "Fade":
                // Stops any running fade on this screen, such as a pending fade-out, so two fades
                // do not fight over the alpha.
                StopCoroutine("fade");
                StartCoroutine("fade", true);
                break;
            default:
                panel.alpha = 1;
                // An instant open releases the lock at once, because no fade is running.
                MenuManager.isLocked = false;
                break;
        }
    }

    public void close()
    {
        // Screens that are already deactivated are skipped.
        if (active == true)
        {
            switch (transitionType)
            {
                case "Fade":
                    StartCoroutine("fade", false);
                    break;
                default:
                    panel.alpha = 0;
                    this.gameObject.SetActive(false);
                    break;
            }
        }

    }

    void OnApplicationQuit()
    {
        if (MenuManager.currentScreen != this)
        {
            panel.alpha = 0;
        }
    }

    IEnumerator fade(bool isIn)
    {
        MenuManager.isLocked = true;

        double endTime = transitionSpeed + Time.time;
        // A fade-in holds alpha at 0 for transitionDelay seconds, then adds deltaTime divided by
        // transitionSpeed each frame. For example, a delay of 0.5 and a speed of 0.25 leave the
        // panel hidden for 0.5 s and reach full alpha after about 0.25 s more.
        double startTime = transitionDelay + Time.time;
        if (isIn == true)
        {
            panel.alpha = 0;

            while (startTime > Time.time)
            {
                yield return null;
            }
        }

        if (isIn == true)
        {
            while (panel.alpha < 1)
            {
                panel.alpha = panel.alpha + Time.deltaTime / transitionSpeed;
                yield return null;
            }
            panel.alpha = 1;
            MenuManager.isLocked = false;
        }
        else
        {
            // A fade-out starts from full alpha at once, with no delay, and deactivates the screen
            // at the end.
            panel.alpha = 1;
            while (panel.alpha > 0)
            {
                panel.alpha = panel.alpha - Time.deltaTime / transitionSpeed;
                yield return null;
            }
            panel.alpha = 0;
            this.gameObject.SetActive(false);
            MenuManager.isLocked = false;
        }
        
    }
}
