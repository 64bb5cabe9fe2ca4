using UnityEngine;

/// <summary>
/// Simple helper script that lets you specify a target, in case the script is on another object (such as a parent).
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// Sets the target's active state to state on click. Nothing happens when no target is set.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
