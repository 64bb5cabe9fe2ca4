/*
 * Holds a check flag and an effect object, with no behaviour.
 */
using UnityEngine;

public class NearMissChecker : MonoBehaviour {
	public bool check;
	public GameObject effect;
}
