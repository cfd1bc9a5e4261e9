/*
 * Places obstacles and crystals around an enemy in one of two ways. The preset path maps a
 * 12-entry code array onto the positions transforms and rerolls each 1 on every use. The random
 * path reads amountObstacles and amountCrystal from LevelDesign and picks among eight fixed
 * compass slots. randomPositionObstacle is shared by the two random steps: RandomObject leaves it
 * at the last obstacle slot, and CheckPositionCrystal counts crystal slots onward from there, so
 * it should run after RandomObject.
 */
using UnityEngine;

public class ObjectOnEnemy : MonoBehaviour
{
    public GameObject obstaclePrefab;
    public GameObject crystalPrefab;
    /// <summary>
    /// Slot code from 0 to 7, in the order top-left, top, top-right, left, right, down-left, down,
    /// down-right.
    /// </summary>
    public int randomPositionObstacle;
    public int randomIncrementCrystal;
    [Header("Obstacles Spawning Position")]
    public Vector2 obstacleTop;
    public Vector2 obstacleDown;
    public Vector2 obstacleLeft;
    public Vector2 obstacleRight;
    public Vector2 obstacleTopLeft;
    public Vector2 obstacleTopRight;
    public Vector2 obstacleDownLeft;
    public Vector2 obstacleDownRight;
    [Header("Crystal Spawning Position")]
    public Vector2 crystalTop;
    public Vector2 crystalDown;
    public Vector2 crystalLeft;
    public Vector2 crystalRight;
    public Vector2 crystalTopLeft;
    public Vector2 crystalTopRight;
    public Vector2 crystalDownLeft;
    public Vector2 crystalDownRight;
    private LevelDesign level;
    public Transform[] positions;
    /// <summary>
    /// Eleven code arrays of 12 entries each: 0 means an obstacle, 1 a rerolled slot, 3 an empty
    /// slot.
    /// </summary>
    public int [][] presets;

    private void Awake()
    {
        this.level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
        this.level.WavesAndStages();
        presets = new int[11][];
        presets[0] = new int[12] {1,3,1,3,3,1,3,1,3,3,1,3};
        presets[1] = new int[12] {3,3,3,3,3,0,1,0,3,3,3,3};
        presets[2] = new int[12] {3,3,3,3,0,3,3,3,0,3,3,3};
        presets[3] = new int[12] {1,1,3,3,3,0,0,0,3,3,3,1};
        presets[4] = new int[12] {1,0,3,1,3,0,1,0,3,1,3,0};
        presets[5] = new int[12] {0,3,3,3,3,3,0,1,3,3,3,3};
        presets[6] = new int[12] {0,3,1,3,3,0,1,0,3,3,1,3};
        presets[7] = new int[12] {0,3,3,0,3,3,0,3,3,0,3,1};
        presets[8] = new int[12] {1,1,3,0,3,1,0,1,3,0,3,1};
        presets[9] = new int[12] {3,3,3,3,3,3,0,1,3,3,3,3};
        presets[10] = new int[12] {3,3,3,0,3,3,3,3,0,3,3,3};
    }

    public int UseRandomPreset()
    {
        // Random.Range with int bounds excludes the maximum, so preset runs from 0 to 10, one
        // value per stored preset.
        int preset = Random.Range(0,11);
        SpawnObjects(presets[preset]);
        return preset;
    }
    public void UseCustomPreset(int[] custom)
    {
        SpawnObjects(custom);
    }

    void SpawnObjects(int[] objectIndex)
    {
        // The array is cloned so the rerolls below do not overwrite the stored preset, and every
        // call rerolls its 1s afresh.
        objectIndex = (int[])objectIndex.Clone();
        for (int i = 0; i < objectIndex.Length; i++)
        {
            if(objectIndex[i] == 1)
            {
                // Random.Range(1,4) yields 1, 2 or 3, so a 1 becomes a crystal two times in three
                // and stays empty otherwise.
                objectIndex[i] = Random.Range(1,4);
            }
        }

        //Instantiating objects. 0 == Obstacle, 1, 2 and 4 == Crystal, any other value leaves the slot empty.
        for (int i = 0; i < positions.Length; i++)
        {
            // The array needs at least positions.Length entries; the presets have 12. Each object
            // takes its slot's position, and its rotation is the slot's rotation combined with a
            // fixed quaternion.
            if (objectIndex[i] == 0)
            {
               Instantiate(obstaclePrefab, positions[i].position,positions[i].rotation * new Quaternion(0, 0, 180, 0));

            }
            else
            if (objectIndex[i] == 1)
            {
                Instantiate(crystalPrefab, positions[i].position, positions[i].rotation * new Quaternion(0, 0, 180, 0));  
            }
            else
            if (objectIndex[i] == 2)
            {
                Instantiate(crystalPrefab, positions[i].position, positions[i].rotation * new Quaternion(0, 0, 180, 0));
            }
            else
            if (objectIndex[i] == 4)
            {
                Instantiate(crystalPrefab, positions[i].position, positions[i].rotation * new Quaternion(0, 0, 180, 0));
            }
        }
    }

    public void RandomObject()
    {
        // amountObstacles sets how many obstacles spawn, from 1 to 5; any other value spawns none.
        level.WavesAndStages();
        //Random Stages
        if (level.amountObstacles == 5)
        {
            // Slots are drawn independently, so two obstacles can land on the same slot.
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
        }
        else if (level.amountObstacles == 4)
        {
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
        }
        else if (level.amountObstacles == 3)
        {
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
        }
        else if (level.amountObstacles == 2)
        {
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
        }
        else if (level.amountObstacles == 1)
        {
            randomPositionObstacle = Random.Range(0, 8);
            RespawnObject();
        }
    }

    public void RespawnObject()
    {
        // Each slot has its own position field and a Z rotation in steps of 45 degrees, for
        // example slot 0 at 225 and slot 4 at 90. Codes outside 0 to 7 spawn nothing.
        if (randomPositionObstacle == 0)
        {
            Instantiate(obstaclePrefab, obstacleTopLeft, Quaternion.Euler(0,0,225));
        }
        else if (randomPositionObstacle == 1)
        {
            Instantiate(obstaclePrefab, obstacleTop, Quaternion.Euler(0, 0, 180));
        }
        else if (randomPositionObstacle == 2)
        {
            Instantiate(obstaclePrefab, obstacleTopRight, Quaternion.Euler(0, 0, 135));
        }
        else if (randomPositionObstacle == 3)
        {
            Instantiate(obstaclePrefab, obstacleLeft, Quaternion.Euler(0, 0, 270));
        }
        else if (randomPositionObstacle == 4)
        {
            Instantiate(obstaclePrefab, obstacleRight, Quaternion.Euler(0, 0, 90));
        }
        else if (randomPositionObstacle == 5)
        {
            Instantiate(obstaclePrefab, obstacleDownLeft, Quaternion.Euler(0, 0, 315));
        }
        else if (randomPositionObstacle == 6)
        {
            Instantiate(obstaclePrefab, obstacleDown, Quaternion.Euler(0, 0, 0));
        }
        else if (randomPositionObstacle == 7)
        {
            Instantiate(obstaclePrefab, obstacleDownRight, Quaternion.Euler(0, 0, 45));
        }
    }

    public void CheckPositionCrystal()
    {
        //Random Stages
        if (level.amountCrystal == 3)
        {
            // The first crystal goes one slot after the last obstacle, wrapping from 7 back to 0.
            if (randomPositionObstacle < 7)
            {
                randomPositionObstacle++;
            }
            else if (randomPositionObstacle == 7)
            {
                randomPositionObstacle = 0;
            }
            RespawnCrystal();
            // Each later crystal moves on 1 or 2 slots, since Random.Range(1,3) excludes 3.
            // Example: a last obstacle at 5 puts the first crystal at 6, and a +2 then gives 8,
            // which RespawnCrystal replaces with a random slot.
            randomIncrementCrystal = Random.Range(1, 3);
            randomPositionObstacle = randomPositionObstacle + randomIncrementCrystal;
            RespawnCrystal();
            randomIncrementCrystal = Random.Range(1, 3);
            randomPositionObstacle = randomPositionObstacle + randomIncrementCrystal;
            RespawnCrystal();
        }
        else if (level.amountCrystal == 2)
        {
            if (randomPositionObstacle < 7)
            {
                randomPositionObstacle++;
            }
            else if (randomPositionObstacle == 7)
            {
                randomPositionObstacle = 0;
            }
            RespawnCrystal();
            randomIncrementCrystal = Random.Range(1, 3);
            randomPositionObstacle = randomPositionObstacle + randomIncrementCrystal;
            RespawnCrystal();
        }
        else if (level.amountCrystal == 1)
        {
                // With a single crystal there is no wrap step, so it lands 1 or 2 slots past the
                // last obstacle.
                randomIncrementCrystal = Random.Range(1, 3);
                randomPositionObstacle = randomPositionObstacle + randomIncrementCrystal;
                RespawnCrystal();
        }
    }

    public void RespawnCrystal()
    {
        if (randomPositionObstacle > 7)
        {
            // The fresh slot is stored back in randomPositionObstacle, so the next increment
            // counts from it. The recursive call always lands in range.
            randomPositionObstacle = Random.Range(0, 8);
            RespawnCrystal();
        }
        else if (randomPositionObstacle <= 7)
        {
            // Each crystal faces opposite to an obstacle on the same slot, for example top-left
            // crystal at 45 against obstacle at 225.
            if (randomPositionObstacle == 0)
            {
                Instantiate(crystalPrefab, crystalTopLeft, Quaternion.Euler(0, 0, 45));
            }
            else if (randomPositionObstacle == 1)
            {
                Instantiate(crystalPrefab, crystalTop, Quaternion.Euler(0, 0, 0));
            }
            else if (randomPositionObstacle == 2)
            {
                Instantiate(crystalPrefab, crystalTopRight, Quaternion.Euler(0, 0, 315));
            }
            else if (randomPositionObstacle == 3)
            {
                Instantiate(crystalPrefab, crystalLeft, Quaternion.Euler(0, 0, 90));
            }
            else if (randomPositionObstacle == 4)
            {
                Instantiate(crystalPrefab, crystalRight, Quaternion.Euler(0, 0, 270));
            }
            else if (randomPositionObstacle == 5)
            {
                Instantiate(crystalPrefab, crystalDownLeft, Quaternion.Euler(0, 0, 135));
            }
            else if (randomPositionObstacle == 6)
            {
                Instantiate(crystalPrefab, crystalDown, Quaternion.Euler(0, 0, 180));
            }
            else if (randomPositionObstacle == 7)
            {
                Instantiate(crystalPrefab, crystalDownRight, Quaternion.Euler(0, 0, 225));
            }
        }
    }
}
