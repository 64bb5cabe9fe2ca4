/*
 * A parallax layer filled with a strip of randomly chosen, randomly placed sprites. initialize
 * lays objectCount objects from left to right. Update removes the oldest object once it is
 * removeDistance behind the camera and appends a new one after the last, so the count stays
 * constant.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleObjectGeneration : Layer {

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public Vector2 minDistance;
    public Vector2 maxDistance;

    public int objectCount;
    public float removeDistance;
    public float scaleFactor;

    /// <summary>
    /// Kept in creation order, oldest first.
    /// </summary>
    List<GameObject> objects;
    public Sprite[] sprites;
    int lastIndex;
    /// <summary>
    /// The local x where the next object starts, advanced by each object's scaled width plus a
    /// random gap.
    /// </summary>
    float xPosition;

    void Start()
    {
        initialize();
    }

    void Update()
    {
        base.Update();
        // objectCount must be at least 1, or objects[0] throws.
        if (objects[0] != null)
        {
            if (objects[0].transform.position.x + removeDistance < Camera.main.transform.position.x)
            {
                Destroy(objects[0]);
                objects.RemoveAt(0);
                addObject();
            }
        }
    }

    public override void initialize()
    {
        objects = new List<GameObject>();
        // The start x is the negated camera x minus 1.5 times the absolute world x returned by
        // ScreenToWorldPoint.
        xPosition = -(Camera.main.transform.position.x) - (Mathf.Abs(Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.rect.width,0,0)).x) * 1.5f);
        for (int j=0; j<objectCount; j++)
        {
            addObject();
        }
    }

    public void addObject()
    {
        GameObject newObj = new GameObject();
        newObj.AddComponent<SpriteRenderer>();
        newObj.transform.parent = transform;
        newObj.transform.localScale = new Vector3(scaleFactor, scaleFactor, 0);
        // x is the running xPosition plus a random offset, and y is drawn independently between
        // minPosition.y and maxPosition.y.
        newObj.transform.localPosition = new Vector3(xPosition + Random.Range(minPosition.x, maxPosition.x), Random.Range(minPosition.y, maxPosition.y), 0);
        newObj.name = "bgObject";
        if (sprites.Length > 0)
        {
            int index = Random.Range(0, sprites.Length);
            // With two or more sprites, the draw repeats until the index differs from the previous
            // one, so no sprite appears twice in a row. With exactly two sprites they alternate,
            // and lastIndex starts at 0.
            if (sprites.Length > 1)
            {
                while (index == lastIndex)
                {
                    index = Random.Range(0, sprites.Length);
                }
                lastIndex = index;
            }
            newObj.GetComponent<SpriteRenderer>().sprite = sprites[index];

            // Any depth other than 1 halves the RGB and uses depth as alpha; for example, depth
            // 0.6 gives half brightness at 60% opacity.
            if (depth != 1)
            {
                newObj.GetComponent<SpriteRenderer>().color = new Color(newObj.GetComponent<SpriteRenderer>().color.r * 0.5f,
                                                                        newObj.GetComponent<SpriteRenderer>().color.g * 0.5f,
                                                                        newObj.GetComponent<SpriteRenderer>().color.b * 0.5f,
                                                                        depth);
            }

            // For example, a sprite width of 2, scale 0.5 and gap 1 moves xPosition on by 2. With
            // no sprites, xPosition never advances and every object shares the same base x.
            xPosition += newObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x * newObj.transform.localScale.x + Random.Range(minDistance.x, maxDistance.x);
        }
        objects.Add(newObj);
    }
        
}
