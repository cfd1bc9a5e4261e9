/*
 * Holds the tuning values for the current wave and stage. When WavesAndStages is called, it
 * rewrites the slime movement fields and the boomerang count from them. The caller sets wave and
 * stage first; the method takes its input only from those two fields and writes slimePattern, the
 * speed and acceleration fields, enemyNumbers, slimeDirection and, in some branches,
 * amountBoomerang. Any value a branch does not assign keeps whatever an earlier call stored, so
 * these fields act as state shared across calls. Every random draw uses Unity's integer
 * Random.Range, whose upper bound is exclusive.
 */
using System;
using UnityEngine;

public class LevelDesign : MonoBehaviour
{
    // Jedi level designers will hate me for this...

    [Header("Waves and Stages")]
    public int wave = 0;
    /// <summary>
    /// The boss checks compare stage with 10, 15, 20, 25, 30 and 35 inside waves 2 to 7, and with
    /// multiples of 5 after that.
    /// </summary>
    public int stage;

    [Header("Amounts")]
    public int amountCrystal;
    /// <summary>
    /// A float, though every value assigned below is whole; the integer results of Range(3,6) and
    /// Range(7,13) are converted on assignment.
    /// </summary>
    public float amountBoomerang;
    public int amountObstacles;

    [Header("Standard Enemy")]
	public GameObject standardEnemy;

    [Header("Boss")]
    public GameObject bossEnemy;

    /// <summary>
    /// Each WavesAndStages branch draws 0 or 1 into this field and then maps that draw to
    /// slimeDirection.
    /// </summary>
    public int enemyNumbers;


	//Slime randomizer
    public int slimePattern; //Glide, accelerate, decelerate, stop
    public int slimeMinSpeed; //Slime speed when it moves from one side of the screen to another, its original speed.
    public int slimeMaxSpeed; //Speed limit
    public int slimeDeAccel; //Deacceleration speed
    /// <summary>
    /// Set to -1 when the draw in enemyNumbers is 0, otherwise 1.
    /// </summary>
    public int slimeDirection; //Random direction: Left, right
    public float slimeAccel; //Acceleration speed

    /// <summary>
    /// Range(1,2) excludes 2, so this always stores 1 until a WavesAndStages call replaces it.
    /// </summary>
    public void Awake(){enemyNumbers = UnityEngine.Random.Range(1,2);}

    /// <summary>
    /// Runs once when the component starts, asking Unity to release assets nothing references and
    /// then forcing a managed garbage collection.
    /// </summary>
    void Start(){
        // Garbage collector O_O
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    

    /// <summary>
    /// Picks a branch by wave, then by stage. Boss stages use pattern 0 at speed 60, while other
    /// stages draw a pattern whose speeds grow from wave to wave. Example: wave 4, stage 17 with a
    /// draw of 2 gets min 65, max 115, acceleration 25 and deceleration 25.
    /// </summary>
    public void WavesAndStages(){
        if (wave == 1){ // tutorial wave
            if (stage == 1){ // no crystals, default slugs, fewest obstacles
                slimePattern = 0;
                slimeMinSpeed = 60;
                // Range(0,2) yields 0 or 1, and that same draw decides direction on the next line:
                // 0 gives -1 and 1 gives 1.
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = 3f;
            }else if (stage == 2) { // second stage
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = 4f;
            }else if (stage == 3){ // third stage
                // Range(1,4) draws 1, 2 or 3, so stage 3 never gets pattern 0. Case 1 leaves
                // slimeDeAccel at its earlier value.
                slimePattern = UnityEngine.Random.Range(1,4);
                switch (slimePattern){
                    case 1:
                        slimeMinSpeed = 50;
                        slimeMaxSpeed = 100;
                        slimeAccel = 20f;
                        break;
                    case 2:
                        slimeMinSpeed = 50;
                        slimeMaxSpeed = 100;
                        slimeAccel = 10f;
                        slimeDeAccel = 10;
                        break;
                    case 3:
                        slimeMinSpeed = 5;
                        slimeMaxSpeed = 100;
                        slimeAccel = 1f;
                        slimeDeAccel = 40;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = 3f;
            }else if (stage == 5){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }else{ // fourth stage
                // Range(0,4) draws 0 to 3. Pattern 0 assigns only slimeMinSpeed, so the maximum
                // speed and both acceleration fields keep earlier values.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 60;
                        break;
                    case 1:
                        slimeMinSpeed = 50;
                        slimeMaxSpeed = 100;
                        slimeAccel = 20f;
                        break;
                    case 2:
                        slimeMinSpeed = 50;
                        slimeMaxSpeed = 100;
                        slimeAccel = 10f;
                        slimeDeAccel = 10;
                        break;
                    case 3:
                        slimeMinSpeed = 5;
                        slimeMaxSpeed = 100;
                        slimeAccel = 1f;
                        slimeDeAccel = 40;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = 3f;
            }
        }else if (wave == 2){ // second set of waves, same logic as above, progresses slighty. Boomerang amount should rise once a boss arrives.
            // Only stage 10 counts as the boss inside wave 2. It reuses the wave 1 profile of
            // pattern 0 at speed 60, with six boomerangs.
            if (stage == 10){ // BOSS STAGE
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = 6f;
            } else {
                // Each figure is 5 above its wave 1 counterpart; for example, pattern 1 moves from
                // 50/100/20 to 55/105/25 and pattern 3 from 5/100/1/40 to 10/105/6/45.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 65;
                        break;
                    case 1:
                        slimeMinSpeed = 55;
                        slimeMaxSpeed = 105;
                        slimeAccel = 25f;
                        break;
                    case 2:
                        slimeMinSpeed = 55;
                        slimeMaxSpeed = 105;
                        slimeAccel = 15f;
                        slimeDeAccel = 15;
                        break;
                    case 3:
                        slimeMinSpeed = 10;
                        slimeMaxSpeed = 105;
                        slimeAccel = 6f;
                        slimeDeAccel = 45;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                // Range(3,6) yields 3, 4 or 5, stored as a float.
                amountBoomerang = UnityEngine.Random.Range(3,6);
            }
        } else if (wave == 3){ // etc...
            // Boss stage for wave 3; Range(7,13) yields 7 to 12 boomerangs.
            if (stage == 15){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Pattern 0 rises to 70, and patterns 1 and 2 to 60 minimum and 110 maximum.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 70;
                        break;
                    case 1:
                        slimeMinSpeed = 60;
                        slimeMaxSpeed = 110;
                        slimeAccel = 30f;
                        break;
                    case 2:
                        slimeMinSpeed = 60;
                        slimeMaxSpeed = 110;
                        slimeAccel = 20f;
                        slimeDeAccel = 20;
                        break;
                    case 3:
                        slimeMinSpeed = 15;
                        slimeMaxSpeed = 110;
                        slimeAccel = 11f;
                        slimeDeAccel = 50;
                        break;
                }
                // Non-boss stages from wave 3 onward assign no boomerang amount, so the value from
                // the last branch that set one carries over.
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;  
            }
        } else if (wave == 4){
            // In waves 3 to 7 the boss stage is 5 times the wave, here 20. Any other number
            // misses, so stage 25 during wave 4 gets a regular pattern.
            if (stage == 20){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Pattern 0 rises to 75, and pattern 1 becomes 65/115 with acceleration 35.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 75;
                        break;
                    case 1:
                        slimeMinSpeed = 65;
                        slimeMaxSpeed = 115;
                        slimeAccel = 35f;
                        break;
                    case 2:
                        slimeMinSpeed = 65;
                        slimeMaxSpeed = 115;
                        slimeAccel = 25f;
                        slimeDeAccel = 25;
                        break;
                    case 3:
                        slimeMinSpeed = 15;
                        slimeMaxSpeed = 115;
                        slimeAccel = 15f;
                        slimeDeAccel = 55;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }
        } else if (wave == 5){
            // Boss for wave 5 at stage 25, with the same 7 to 12 boomerang draw as the earlier
            // bosses.
            if (stage == 25){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Pattern 0 moves at 80, and the accelerating patterns cap at 120.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 80;
                        break;
                    case 1:
                        slimeMinSpeed = 70;
                        slimeMaxSpeed = 120;
                        slimeAccel = 40f;
                        break;
                    case 2:
                        slimeMinSpeed = 70;
                        slimeMaxSpeed = 120;
                        slimeAccel = 30f;
                        slimeDeAccel = 30;
                        break;
                    case 3:
                        slimeMinSpeed = 20;
                        slimeMaxSpeed = 120;
                        slimeAccel = 20f;
                        slimeDeAccel = 60;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }
        } else if (wave == 6){
            // Boss for wave 6 at stage 30.
            if (stage == 30){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Pattern 0 moves at 85, and the accelerating patterns cap at 125.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 85;
                        break;
                    case 1:
                        slimeMinSpeed = 75;
                        slimeMaxSpeed = 125;
                        slimeAccel = 45f;
                        break;
                    case 2:
                        slimeMinSpeed = 75;
                        slimeMaxSpeed = 125;
                        slimeAccel = 35f;
                        slimeDeAccel = 35;
                        break;
                    case 3:
                        slimeMinSpeed = 25;
                        slimeMaxSpeed = 125;
                        slimeAccel = 25f;
                        slimeDeAccel = 65;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }
        } else if (wave == 7){
            // Boss for wave 7 at stage 35.
            if (stage == 35){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Pattern 0 moves at 90, and the accelerating patterns cap at 130.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 90;
                        break;
                    case 1:
                        slimeMinSpeed = 80;
                        slimeMaxSpeed = 130;
                        slimeAccel = 50f;
                        break;
                    case 2:
                        slimeMinSpeed = 80;
                        slimeMaxSpeed = 130;
                        slimeAccel = 40f;
                        slimeDeAccel = 40;
                        break;
                    case 3:
                        slimeMinSpeed = 30;
                        slimeMaxSpeed = 130;
                        slimeAccel = 30f;
                        slimeDeAccel = 70;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }
        } else { //Post tutorial: Last set of waves: Every wave after 7, every 5th stage is a boss stage.
            // Any wave outside 1 to 7 arrives here, including the starting value 0. Stage 40 is a
            // boss, while 41 is not because 41 % 5 = 1; stage 0 also counts as a boss.
            if (stage % 5 == 0){
                slimePattern = 0;
                slimeMinSpeed = 60;
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
                amountBoomerang = UnityEngine.Random.Range(7,13);
            } else {
                // Highest speed tier: pattern 0 runs at 95, and the other patterns cap at 135 with
                // the largest acceleration and deceleration values.
                slimePattern = UnityEngine.Random.Range(0,4);
                switch (slimePattern){
                    case 0:
                        slimeMinSpeed = 95;
                        break;
                    case 1:
                        slimeMinSpeed = 85;
                        slimeMaxSpeed = 135;
                        slimeAccel = 55f;
                        break;
                    case 2:
                        slimeMinSpeed = 85;
                        slimeMaxSpeed = 135;
                        slimeAccel = 45f;
                        slimeDeAccel = 45;
                        break;
                    case 3:
                        slimeMinSpeed = 35;
                        slimeMaxSpeed = 135;
                        slimeAccel = 35f;
                        slimeDeAccel = 75;
                        break;
                }
                enemyNumbers = UnityEngine.Random.Range(0,2);
                slimeDirection = (enemyNumbers == 0)? -1 : 1;
            }
        }
    }
}
