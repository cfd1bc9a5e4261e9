/*
 * Drives a WheelJoint2D motor frame by frame with one of eight rotation patterns picked by index.
 * Each frame first writes speedRotation times direction into the joint motor, and only then lets
 * the selected pattern change timer, speed and direction, so every change reaches the joint one
 * frame later. Patterns keep their phase in shared fields (timer, timerReference, reachedSpeed,
 * intRandom), so switching index mid-run carries that state over. Pattern 7 moves through
 * doctorCounter stages as amountBoomerang passes thirds of level.amountBoomerang, and DoctorAnim
 * picks a clip on doc from that same count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossRotation : MonoBehaviour
{
    WheelJoint2D wheelJoint;
    /// <summary>
    /// JointMotor2D is a struct, so edits to this copy reach the joint only when it is assigned
    /// back to wheelJoint.motor, which PlayRotationPattern does every frame.
    /// </summary>
    JointMotor2D motor;
    int num = 0;
    /// <summary>
    /// Found by object name in Awake; if no object named scriptLevel exists, GameObject.Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    LevelDesign level;

    /// <summary>
    /// Selects the switch case in PlayRotationPattern; values outside 0 to 7 match no case, so the
    /// motor keeps its last speed.
    /// </summary>
    public int index = 0;
    /// <summary>
    /// Stage of pattern 7: 0 and 1 are opposite swings, and 2 is a final spin-up.
    /// </summary>
    public int doctorCounter = 0;
    public int amountBoomerang = 0;
    public float speedMin;
    public float speedMax;
    public float speedAccel;
    public float speedDeAccel;
    /// <summary>
    /// Period in seconds; patterns 0, 5 and 6 rewrite it themselves.
    /// </summary>
    public float timerReference;
    /// <summary>
    /// Sign of the motor speed, expected to be 1 or -1. Most patterns reverse by multiplying by -1,
    /// so a 0 keeps the motor still until pattern 1's reset or pattern 7 assigns a sign.
    /// </summary>
    public int direction;
    /// <summary>
    /// Phase flag shared by patterns 2, 3 and 4: for 2 and 3 it marks the slowing half, and for 4
    /// it marks the stopped pause.
    /// </summary>
    bool reachedSpeed = false;
    /// <summary>
    /// Stops pattern 1 from reversing more than once in its 3 to 5 second window; it is cleared
    /// when the cycle restarts.
    /// </summary>
    bool directionChange = false;
    public float random;
    public float timer = 0;
    public float speedRotation;
    /// <summary>
    /// Scratch counter whose meaning depends on the pattern: a 0 or 1 draw in pattern 1, a resume
    /// count in 4, a step index in 5 and a swing index in 6. Nothing resets it when index changes.
    /// </summary>
    int intRandom;
    GameController ctrl;
    public Animator doc;

    void Awake()
    {
        wheelJoint = GetComponent<WheelJoint2D>();
        motor = new JointMotor2D();
        level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
    }

    // Use this for initialization
    void Start()
    {
        // Every pattern starts from speedMin. ctrl is looked up here, and Start always runs before
        // the first Update.
        speedRotation = speedMin;
        ctrl = GameObject.Find("GameController").GetComponent<GameController>();
    }

    void Update()
    {
        PlayRotationPattern(index);
    }

    void PlayRotationPattern(int pattern)
    {
        // The motor is written before the pattern logic, so this frame's joint uses the speed
        // computed last frame.
        motor.maxMotorTorque = 100000;
        motor.motorSpeed = speedRotation * direction;
        wheelJoint.motor = motor;

        // When ctrl.death is true, only the speed is zeroed and every timer and flag keeps its
        // value.
        if (!ctrl.death)
        {
            switch (pattern)
            {
                // Pattern 0: constant speed, reversing every timerReference seconds.
                case 0:
                    {
                        if (timer >= timerReference)
                        {
                            timer = 0;
                            direction *= -1;
                            // The int overload of Random.Range excludes its maximum, so the next
                            // period is 3, 4 or 5 whole seconds.
                            timerReference = Random.Range(3, 6);
                        }
                        else
                        {
                            timer += Time.deltaTime;
                        }

                        break;
                    }

                // Pattern 1 runs a timeline on timer. Up to 2 s it holds speedMin, until 3 s it
                // slows by speedDeAccel per second, between 3 and 5 s it reverses once back at
                // speedMin, it slows again until timerReference, then it resets. With speedMin 100
                // and speedDeAccel 30, the speed is about 70 at 3 s and then jumps back to 100 the
                // other way.
                case 1:
                    {
                        timer += Time.deltaTime;

                        if (timer <= 2)
                        {
                            speedRotation = speedMin;
                        }
                        else if (timer >= 2 && timer <= 3)
                        {
                            speedRotation -= speedDeAccel * Time.deltaTime;
                        }
                        else if (timer >= 3 && timer <= 5)
                        {
                            // directionChange is false only on the first frame inside the window,
                            // so the reversal happens once however many frames fall between 3 and
                            // 5 s.
                            direction = !directionChange ? direction * -1 : direction;
                            directionChange = true;
                            speedRotation = speedMin;
                        }
                        else if (timer >= 5 && timer <= timerReference)
                        {
                            speedRotation -= speedDeAccel * Time.deltaTime;
                        }
                        else
                        {
                            // Reached once timer passes both 5 and timerReference; if
                            // timerReference is 5 or less, the second slowdown is skipped.
                            speedRotation = speedMin;
                            // Random.Range(0, 2) returns 0 or 1, giving an even pick between -1
                            // and 1.
                            intRandom = Random.Range(0, 2);
                            direction = intRandom == 0 ? -1 : 1;
                            directionChange = false;
                            timer = 0;
                        }
                    }
                    break;

                // Pattern 2: accelerate past speedMax, hold for timerReference seconds, slow until
                // below speedMin, reverse and start over.
                case 2:
                    {
                        if (speedRotation <= speedMax && !reachedSpeed)
                        {
                            speedRotation += speedAccel * Time.deltaTime;
                        }
                        else if (timer <= timerReference && !reachedSpeed)
                        {
                            // Counts the hold at top speed. The slowing branch zeroes timer, so
                            // each cycle holds for the full period.
                            timer += Time.deltaTime;
                        }
                        else
                        {
                            timer = 0;
                            reachedSpeed = true;
                            
                            if (speedRotation >= speedMin)
                            {
                                speedRotation -= speedDeAccel * Time.deltaTime;
                            }
                            else
                            {
                                // Reversing and clearing reachedSpeed reopen the climb from just
                                // below speedMin. With speedMin 50, speedMax 200 and speedAccel
                                // 100, each climb takes about 1.5 s.
                                direction *= -1;
                                reachedSpeed = false;
                            }
                        }
                        break;
                    }

                // Pattern 3: speed swings between speedMin and speedMax while the limits
                // themselves escalate every timerReference seconds.
                case 3:
                    {
                        timer += Time.deltaTime;

                        if (timer >= timerReference)
                        {
                            timer = 0;
                            direction *= -1;

                            // speedMax, speedAccel and speedDeAccel double together while speedMax
                            // is under 640, then drop to 20. Starting at 80, speedMax goes 160,
                            // 320, 640, then 20 at the next period, then 40 and so on.
                            if (speedMax < 640)
                            {
                                speedMax *= 2;
                                speedAccel *= 2;
                                speedDeAccel *= 2;
                            }
                            else
                            {
                                speedMax = 20;
                                speedAccel = 20;
                                speedDeAccel = 20;
                            }
                        }

                        // Climb past speedMax, spend one frame setting reachedSpeed, slow while at
                        // or above speedMin, then spend one frame clearing it. If speedMax has
                        // just dropped to 20 while the speed is higher, the next frames go
                        // straight to slowing.
                        if (speedRotation <= speedMax && !reachedSpeed)
                        {
                            speedRotation += speedAccel * Time.deltaTime;
                        }
                        else if (speedRotation >= speedMin && !reachedSpeed)
                        {
                            reachedSpeed = true;
                        }
                        else if (speedRotation >= speedMin && reachedSpeed)
                        {
                            speedRotation -= speedDeAccel * Time.deltaTime;
                        }
                        else if (speedRotation <= speedMin && reachedSpeed)
                        {
                            reachedSpeed = false;
                        }
                    }
                    break;

                // Pattern 4: run at speedMin for timerReference seconds, stop for half a second,
                // then resume.
                case 4:
                    {
                        timer += Time.deltaTime;

                        if (!reachedSpeed && timer >= timerReference)
                        {
                            reachedSpeed = true;
                            timer = 0;
                            speedRotation = 0;
                        }
                        else if (reachedSpeed && timer >= 0.5f)
                        {
                            reachedSpeed = false;
                            timer = 0;
                            speedRotation = speedMin;
                            intRandom += 1;
                            // Starting from 0, the resume count flips direction when it turns odd,
                            // so resume 1 reverses, 2 keeps the direction and 3 reverses.
                            direction = intRandom % 2 != 0 ? direction * -1 : direction;
                        }
                    }
                    break;

                // Pattern 5 leaves timer running and moves the threshold forward instead: eleven
                // toggles 0.3 s apart, a burst at 250 for 2 s, a 0.3 s stop, then a reset.
                case 5:
                    {
                        timer += Time.deltaTime;

                        if (timer >= timerReference)
                        {
                            // With timerReference 0.3, the toggles fall at 0.3 to 3.3 s. Starting
                            // from speedMin, the first toggle stops the motor and the eleventh
                            // leaves it stopped. Speed 250 follows at 3.6 s, a stop at 5.6 s, and
                            // a reset with reversal at 5.9 s.
                            if (intRandom < 11)
                            {
                                intRandom += 1;
                                timerReference += 0.3f;
                                speedRotation = speedRotation == 0 ? speedMin : 0;
                            }
                            else if (intRandom == 11)
                            {
                                timerReference += 2f;
                                speedRotation = 250;
                                intRandom += 1;
                            }
                            else if (intRandom == 12)
                            {
                                timerReference += 0.3f;
                                intRandom += 1;
                                speedRotation = 0;
                            }
                            else
                            {
                                // Later cycles restart from 0.3 s, whatever period was set at
                                // first.
                                timer = 0;
                                timerReference = 0.3f;
                                intRandom = 0;
                                speedRotation = speedMin;
                                direction *= -1;
                            }
                        }
                    }
                    break;

                // Pattern 6: each swing accelerates in its first half and slows in its second, and
                // the period cycles T, 2T, 2T with halved rates on the long swings.
                case 6:
                    {
                        timer += Time.deltaTime;
                        if (timer >= timerReference)
                        {
                            // The expiry check runs before the ramp below, so timer is already
                            // reset when the ramp decides which half it is in.
                            direction *= -1;
                            intRandom += 1;
                            switch (intRandom)
                            {
                                case 1:
                                    {
                                        // Halving the rates while doubling the period keeps the
                                        // speed gained per half-swing equal. With T 2 and
                                        // speedAccel 100, a short swing gains 100 over 1 s and a
                                        // long one gains 50 × 2 = 100.
                                        timerReference *= 2;
                                        timer = 0;
                                        speedAccel /= 2;
                                        speedDeAccel /= 2;
                                        break;
                                    }
                                case 2:
                                    {
                                        timer = 0;
                                        break;
                                    }
                                case 3:
                                    {
                                        // The third expiry restores the first period and rates and
                                        // restarts the count, so the three-swing cycle repeats.
                                        intRandom = 0;
                                        timer = 0;
                                        timerReference /= 2;
                                        speedAccel *= 2;
                                        speedDeAccel *= 2;
                                        break;
                                    }
                            }
                        }

                        if (timer <= timerReference / 2)
                        {
                            speedRotation += speedAccel * Time.deltaTime;
                        }
                        else if (timer >= timerReference / 2 && timer <= timerReference)
                        {
                            speedRotation -= speedDeAccel * Time.deltaTime;
                        }
                    }
                    break;

                case 7:
                    {
                        switch (doctorCounter)
                        {
                            case 0:
                                {
                                    // Stage 0 swing: climb with direction 1 for half the period,
                                    // then flip to -1 and slow. The motor reverses at peak speed
                                    // and winds down, and the speed is zeroed at the end.
                                    timer += Time.deltaTime;
                                    if (timer <= timerReference / 2)
                                    {
                                        speedRotation += speedAccel * Time.deltaTime;
                                        direction = 1;
                                    }
                                    else if (timer <= timerReference)
                                    {
                                        speedRotation -= speedDeAccel * Time.deltaTime;
                                        direction = -1;
                                    }
                                    else
                                    {
                                        speedRotation = 0;
                                        timer = 0;

                                        // Checked when a swing ends; a hit count at or past the
                                        // threshold moves the counter on.
                                        if(amountBoomerang >= Mathf.RoundToInt(level.amountBoomerang / 3f))
                                        {
                                            // With level.amountBoomerang 10, 10 / 3f rounds to 3.
                                            // A whole number divided by three never ends in
                                            // exactly .5, so how Mathf.RoundToInt rounds halves
                                            // never matters here.
                                            doctorCounter++;
                                        }
                                    }
                                    break;
                                }
                            // Stage 1 mirrors stage 0 with the signs swapped.
                            case 1:
                                {
                                    timer += Time.deltaTime;
                                    if (timer <= timerReference / 2)
                                    {
                                        speedRotation += speedAccel * Time.deltaTime;
                                        direction = -1;
                                    }
                                    else if (timer <= timerReference)
                                    {
                                        speedRotation -= speedDeAccel * Time.deltaTime;
                                        direction = 1;
                                    }
                                    else
                                    {
                                        speedRotation = 0;
                                        timer = 0;

                                        // Needs twice the stage 0 threshold, which is 6 when
                                        // level.amountBoomerang is 10.
                                        if (amountBoomerang >= (Mathf.RoundToInt(level.amountBoomerang / 3f) * 2))
                                        {

                                            doctorCounter++;
                                        }
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    // Final stage: direction fixed at 1, climbing until just past
                                    // speedMax and then holding; no branch here leaves this stage.
                                    direction = 1;

                                    if (speedRotation <= speedMax)
                                    {
                                        speedRotation += speedAccel * Time.deltaTime;
                                    }
                                    break;
                                }
                        }
                    }
                    break;
            }
        }
        else
        {
            speedRotation = 0;
        }

    }


    /// <summary>
    /// Plays Hit1, Hit2 or BreakingMask for counts 1, 2 and 3; any other count plays nothing.
    /// </summary>
    public void DoctorAnim()
    {
        switch (amountBoomerang)
        {
            case 1:
                {
                    doc.Play("Hit1");
                    break;
                }
            case 2:
                {
                    doc.Play("Hit2");
                    break;
                }
            case 3:
                {
                    doc.Play("BreakingMask");
                    break;
                }
        }
    }
}
