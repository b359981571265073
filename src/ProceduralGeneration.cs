/*
 * Spawns one randomly chosen map section prefab, and optionally one random obstacle set, at the
 * position and rotation of endPoint. Start rolls both choices once, so GenerateMap and
 * GenerateRandomObstacle only read them and must be called after Start to use the rolled values.
 * Each spawn method is latched by its own flag, isCreated or obstacleCreated, so repeated calls on
 * the same instance spawn nothing more. Every frame Update looks up the object tagged Player and
 * keeps its DetectCollision component.
 */
using UnityEngine;

public class ProceduralGeneration : MonoBehaviour {

    private GameObject player;
    private DetectCollision playerCollision;

    [Header("Generate Properties")]
    public Transform endPoint;
    /// <summary>
    /// Set true after the first map spawn; while it is true, GenerateMap does nothing.
    /// </summary>
    public bool isCreated;
    /// <summary>
    /// Indexed by generateNum, so it needs at least 13 entries.
    /// </summary>
    public GameObject[] mapObjects;
    [Header("Randomize")]
    public int generateNum;

    [Header("Generate Obstacles")]
    public int generateRandomObstacle;
    /// <summary>
    /// Indexed by generateRandomObstacle and spawned at the same endPoint as the map section, so an
    /// obstacle set lands where the section was placed.
    /// </summary>
    public GameObject[] obstacleSets;
    public bool obstacleCreated;

    void Start()
    {
        // Integer Random.Range excludes the upper bound, giving 0 to 12 inclusive, one index per
        // map prefab; the next line gives 0 to 6 for obstacles.
        generateNum = Random.Range(0, 13);
        generateRandomObstacle = Random.Range(0, 7);
    }

    public void GenerateMap()
    {
        // Only the branch matching generateNum can run, and each spawns the mapObjects entry at
        // that same index; for example generateNum 4 clones mapObjects[4] at endPoint and sets
        // isCreated. A value outside 0 to 12 matches no branch and leaves isCreated false.
        if (isCreated == false && generateNum == 0)
        {
            Instantiate(mapObjects[0], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 1)
        {
            Instantiate(mapObjects[1], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 2)
        {
            Instantiate(mapObjects[2], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 3)
        {
            Instantiate(mapObjects[3], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 4)
        {
            Instantiate(mapObjects[4], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 5)
        {
            Instantiate(mapObjects[5], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 6)
        {
            Instantiate(mapObjects[6], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 7)
        {
            Instantiate(mapObjects[7], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 8)
        {
            Instantiate(mapObjects[8], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 9)
        {
            Instantiate(mapObjects[9], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 10)
        {
            Instantiate(mapObjects[10], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 11)
        {
            Instantiate(mapObjects[11], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }

        else if (isCreated == false && generateNum == 12)
        {
            Instantiate(mapObjects[12], endPoint.transform.position, endPoint.transform.rotation);
            isCreated = true;
        }
    }

    /// <summary>
    /// Spawns the obstacleSets entry at index generateRandomObstacle, so that array needs at least
    /// 7 entries. When generateNum is 7, 10 or 11 no branch matches, nothing is spawned and
    /// obstacleCreated stays false, so later calls still spawn nothing for that map roll.
    /// </summary>
    public void GenerateRandomObstacle()
    {
        if (obstacleCreated == false && generateRandomObstacle == 0 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[0], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 1 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[1], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 2 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[2], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 3 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[3], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 4 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[4], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 5 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[5], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

        else if (obstacleCreated == false && generateRandomObstacle == 6 && generateNum != 7 && generateNum != 10 && generateNum != 11)
        {
            Instantiate(obstacleSets[6], endPoint.transform.position, endPoint.transform.rotation);
            obstacleCreated = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Needs an object tagged Player in the scene on every frame, since the result is used
        // straight away by the next line.
        player = GameObject.FindGameObjectWithTag("Player");
        playerCollision = player.GetComponent<DetectCollision>();
    }
}
