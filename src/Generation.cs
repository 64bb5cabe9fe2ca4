/*
 * Spawns ground tiles and several obstacle streams relative to this object's position as it moves.
 * Tiles are laid end to end, and a new one is added whenever the last tile comes within
 * minDistanceBetweenCameraAndLastTile. Each obstacle stream fires once this object has moved a
 * random distance from where that stream last fired. The obstacle arrays are parallel, indexed by
 * obstacle, and each must be at least as long as obstacles. Setup runs in Start for a mode that is
 * already on, or in the first Update after the mode is turned on.
 */
using UnityEngine;

public class Generation : MonoBehaviour {

    public bool isTileGenerationOn;
    public GameObject tile;
    GameObject lastGeneratedTile;
    public float tileGenerationHeight;
    public float tileGenerationDepth;
    public float minDistanceBetweenCameraAndLastTile;
    /// <summary>
    /// Tile width in world units: the sprite texture width divided by 100, matching Unity's default
    /// of 100 pixels per unit. A 256-pixel texture gives 2.56.
    /// </summary>
    float tileGenerationGap;
    public int initialTileGenerationCount;

    public bool isObstacleGenerationOn;
    public GameObject[] obstacles;
    /// <summary>
    /// Holds where this object stood when each stream last spawned, not where the obstacle was
    /// placed.
    /// </summary>
    Vector3[] lastGeneratedObstaclePosition;
    public float[] obstacleHeightFrom;
    public float[] obstacleHeightTo;
    public float[] minDistanceBetween2ObstaclesFrom;
    public float[] minDistanceBetween2ObstaclesTo;
    public float[] obstacleGenerationDepth;

    /// <summary>
    /// Current random spacing for each stream, redrawn after every spawn.
    /// </summary>
    float[] minDistanceBetween2Obstacles;
    public float[] defaultDistanceFromCamera;

    public GameObject[] parentObjects;

    /// <summary>
    /// These flags make each mode's one-time setup run once, whether from Start or a later Update.
    /// They are never cleared, so turning a mode off and on does not repeat the setup.
    /// </summary>
    public bool tileInitialized;
    public bool obstacleInitialized;

    // Use this for initialization
    void Start()
    {
        if (isTileGenerationOn)
        {
            tileInitialized = true;
            tileGenerationGap = tile.GetComponent<SpriteRenderer>().sprite.texture.width / 100f;
            // Integer division happens before CeilToInt, so for a count of 5, count starts at -2.
            // The tiles then land at -2, -1, 0, 1 and 2 gaps, straddling x = 0.
            int count = -Mathf.CeilToInt(initialTileGenerationCount / 2);
            for (int i = 0; i<initialTileGenerationCount ;i++)
            {
                // Only the last tile is kept, and every later tile is chained off its x.
                lastGeneratedTile = (GameObject)Instantiate(tile, new Vector3(tileGenerationGap * count, tileGenerationHeight, tileGenerationDepth), Quaternion.identity);
                count += 1;
            }
        }
        if (isObstacleGenerationOn)
        {
            obstacleInitialized = true;
            lastGeneratedObstaclePosition = new Vector3[obstacles.Length];
            minDistanceBetween2Obstacles = new float[obstacles.Length];
            for (int i = 0; i < obstacles.Length;i++)
            {
                // A zero start means the first spawn waits until this object is farther than the
                // drawn spacing from the world origin.
                lastGeneratedObstaclePosition[i] = Vector3.zero;
                minDistanceBetween2Obstacles[i] = Random.Range(minDistanceBetween2ObstaclesFrom[i], minDistanceBetween2ObstaclesTo[i]);

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isObstacleGenerationOn && !obstacleInitialized)
        {
            obstacleInitialized = true;
            lastGeneratedObstaclePosition = new Vector3[obstacles.Length];
            minDistanceBetween2Obstacles = new float[obstacles.Length];
            for (int i = 0; i < obstacles.Length; i++)
            {
                lastGeneratedObstaclePosition[i] = Vector3.zero;
                minDistanceBetween2Obstacles[i] = Random.Range(minDistanceBetween2ObstaclesFrom[i], minDistanceBetween2ObstaclesTo[i]);

            }
        }
        if (isTileGenerationOn && !tileInitialized)
        {
            tileInitialized = true;
            tileGenerationGap = tile.GetComponent<SpriteRenderer>().sprite.texture.width / 100f;
            int count = -Mathf.CeilToInt(initialTileGenerationCount / 2);
            for (int i = 0; i < initialTileGenerationCount; i++)
            {
                // Unlike Start, this late setup offsets the row by this object's current x, since
                // it may have moved by now.
                lastGeneratedTile = (GameObject)Instantiate(tile, new Vector3(transform.position.x + tileGenerationGap * count, tileGenerationHeight, tileGenerationDepth), Quaternion.identity);
                count += 1;
            }
        }
        // Vector2 distance ignores z. Only one tile is added per frame, so a fast jump may take
        // several frames to fill.
        if (isTileGenerationOn && Vector2.Distance(transform.position, lastGeneratedTile.transform.position) < minDistanceBetweenCameraAndLastTile)
        {
            tileGeneration();
        }
        // The mode check sits inside the loop, so obstacles must be non-null even while obstacle
        // generation is off.
        for (int i = 0; i < obstacles.Length;i++)
        {
            if (isObstacleGenerationOn && Vector2.Distance(transform.position, lastGeneratedObstaclePosition[i]) > minDistanceBetween2Obstacles[i])
            {
                obstacleGeneration(i);
            }
        }
    }


    void tileGeneration()
    {
        // Each new tile goes one gap to the right of the last, so the row only grows toward +x.
        lastGeneratedTile = (GameObject)Instantiate(tile, new Vector3( lastGeneratedTile.transform.position.x + tileGenerationGap , tileGenerationHeight, tileGenerationDepth), Quaternion.identity);
    }

    void obstacleGeneration(int index)
    {
        float currentHeight = Random.Range(obstacleHeightFrom[index], obstacleHeightTo[index]);
        // The spacing is redrawn at every spawn. With bounds 3 and 6, the next obstacle comes once
        // this object has moved 3 to 6 units further.
        minDistanceBetween2Obstacles[index] = Random.Range(minDistanceBetween2ObstaclesFrom[index], minDistanceBetween2ObstaclesTo[index]);
        GameObject newObstacle = (GameObject)Instantiate(obstacles[index], new Vector3(transform.position.x + defaultDistanceFromCamera[index], currentHeight, obstacleGenerationDepth[index]), Quaternion.identity);
        // This stores this object's position, not the obstacle's, so spacing is measured in this
        // object's travel.
        lastGeneratedObstaclePosition[index] = transform.position;
        // A null entry leaves the obstacle at the scene root at obstacleGenerationDepth. Otherwise
        // its local z is zeroed, so it takes the parent's depth instead.
        if (parentObjects[index] != null)
        {
            newObstacle.transform.parent = parentObjects[index].transform;
            newObstacle.transform.localPosition = new Vector3(newObstacle.transform.localPosition.x, newObstacle.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Turns off the tile generation.
    /// </summary>
    public void turnOffTileGeneration()
    {
        isTileGenerationOn = false;
    }

    /// <summary>
    /// Turns on the tile generation.
    /// </summary>
    public void turnOnTileGeneration()
    {
        // If tile setup never ran, the next Update performs it; otherwise generation resumes from
        // the old last tile.
        isTileGenerationOn = true;
    }

    /// <summary>
    /// Turns off the obstacle generation.
    /// </summary>
    public void turnOffObstacleGeneration()
    {
        isObstacleGenerationOn = false;
    }

    /// <summary>
    /// Turns on the obstacle generation.
    /// </summary>
    public void turnOnObstacleGeneration()
    {
        isObstacleGenerationOn = true;
    }
}
