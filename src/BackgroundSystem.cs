/*
 * Builds a layered background by loading prefabs by name from Resources and parenting each new
 * copy under this object.
 */
using UnityEngine;

public class BackgroundSystem : MonoBehaviour {

    int layerCount;

    public void addLayer(string type)
    {
        layerCount++;
        // If no prefab matches the type, Load returns null and Instantiate then throws.
        GameObject newLayer = (GameObject)Instantiate(Resources.Load<GameObject>("Plugins/2DPlatformBackgroundManager/Prefabs/"+type));

        // The local values are set after parenting, so the layer sits at this object's origin with
        // unit scale.
        newLayer.transform.parent = transform;
        newLayer.transform.localScale = Vector3.one;
        newLayer.transform.localPosition = Vector3.zero;
        newLayer.name = type;
    }
}
