/*
 * On click, copies the button's non-null targets into MenuManager's static slots, then queues each
 * job name in jobList with the menu manager, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuButton : MenuObject {

    public delegate void ButtonJobDelegate();
    public List<string> jobList;

    public GameObject target1;
    public GameObject target2;

    /// <summary>
    /// This is static, so each button's Start overwrites it with its own defaultJobs. Clicks call
    /// defaultJobs directly rather than through it.
    /// </summary>
    private static ButtonJobDelegate buttonJobDelegate;

	void Start () 
    {
        base.Start();
        buttonJobDelegate = new ButtonJobDelegate(defaultJobs);
    }
	
	void Update () 
    {
        base.Update();
	}

    public void defaultJobs()
    {
        foreach(string s in jobList)
        {
            MenuManager.menuManager.addJobToQueue(s);
        }
    }

    public void addJob(string job)
    {
        jobList.Add(job);
    }

    void OnClick()
    {
        // A null target leaves whatever an earlier button stored in that slot.
        if(target1 != null)
        {
            MenuManager.target1 = target1;
        }
        if(target2 != null)
        {
            MenuManager.target2 = target2;
        }
        defaultJobs();
        
    }
}
