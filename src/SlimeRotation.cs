/*
 * Spins a WheelJoint2D motor with one of three patterns. It uses the same write-then-update order
 * as BossRotation but takes its limits from the LevelDesign on scriptLevel. Start copies the
 * pattern, starting speed and direction once, while the max and min speeds and the rates are read
 * from level every frame, so changes there apply at once. Pattern 3 writes slimeAccel back to that
 * shared object, and every SlimeRotation reads it.
 */
using UnityEngine;

public class SlimeRotation : MonoBehaviour
{
    WheelJoint2D wheelJoint;
    JointMotor2D motor;
    int num = 0;
    LevelDesign level;

    public int index = 0;
    public float speedRotation;
    public float timer = 0;
    private int direction;
    bool reachedSpeed = false;
    float random = 0;
    GameController ctrl;

    void Awake()
    {
        wheelJoint = GetComponent<WheelJoint2D>();
        motor = new JointMotor2D();

        level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
    }

    // Use this for initialization
    void Start()
    {
        // Read in Start, after all Awake calls have run; a slimePattern outside 1 to 3 matches no
        // case and leaves the speed unchanged.
        index = level.slimePattern;
        speedRotation = level.slimeMinSpeed;
        direction = level.slimeDirection;
        // The float overload includes both ends: pattern 2 holds 2 to 4 s, other patterns 4 to 6
        // s, and pattern 1 never uses the value.
        random = level.slimePattern == 2 ? Random.Range(2f, 4f) : Random.Range(4f, 6f);
        ctrl = GameObject.Find("GameController").GetComponent<GameController>();
    }

    void Update()
    {
        PlayRotationPattern(index);
    }

    void PlayRotationPattern(int pattern)
    {
        motor.maxMotorTorque = 100000;
        // The motor gets last frame's speed; direction comes only from level.slimeDirection and
        // never changes here.
        motor.motorSpeed = speedRotation * direction;
        wheelJoint.motor = motor;

        if (!ctrl.death)
        {
            switch (pattern)
            {
                case 1:
                    {
                        // Pattern 1 climbs at slimeAccel per second until just past slimeMaxSpeed
                        // and stays there.
                        if (speedRotation <= level.slimeMaxSpeed)
                        {
                            speedRotation += Time.deltaTime * level.slimeAccel;
                        }
                        break;
                    }

                case 2:
                    {
                        // Pattern 2: climb past the max with timer held at 0, hold for random
                        // seconds, slow at slimeDeAccel until below the min, then climb again.
                        // With min 50, max 150 and slimeAccel 40, each climb takes about 2.5 s.
                        if (!reachedSpeed)
                        {
                            timer = 0;
                            if (speedRotation <= level.slimeMaxSpeed)
                            {
                                speedRotation += Time.deltaTime * level.slimeAccel;
                            }
                            else
                            {
                                reachedSpeed = true;
                            }
                        }
                        else
                        {
                            if(timer >= random)
                            {
                                if (speedRotation >= level.slimeMinSpeed)
                                {
                                    speedRotation -= Time.deltaTime * level.slimeDeAccel;
                                }
                                else
                                {
                                    reachedSpeed = false;
                                }
                            }
                            else
                            {
                                timer += Time.deltaTime;
                            }
                        }
                        break;
                    }

                case 3:
                    {
                        if (!reachedSpeed)
                        {
                            timer = 0;
                            if (speedRotation <= level.slimeMaxSpeed)
                            {
                                speedRotation += Time.deltaTime * level.slimeAccel;
                                // The acceleration itself grows by 20 per second, so speed rises
                                // quadratically: starting from slimeAccel 1, three seconds gain
                                // about 3 + 10 × 9 = 93.
                                level.slimeAccel += Time.deltaTime * 20;
                            }
                            else
                            {
                                reachedSpeed = true;
                                // Resets the shared LevelDesign value to 1, so later climbs,
                                // including those of other SlimeRotation instances, start from 1
                                // rather than the level's first value.
                                level.slimeAccel = 1;
                            }
                        }
                        else
                        {
                            if(timer >= random)
                            {
                                if (speedRotation >= level.slimeMinSpeed)
                                {
                                    speedRotation -= Time.deltaTime * level.slimeDeAccel;
                                }
                                else
                                {
                                    reachedSpeed = false;
                                }
                            }
                            else
                            {
                                timer += Time.deltaTime;
                            }
                        }
                        break;
                    }
            }
        }
        else
        {
            // Only the speed is zeroed; reachedSpeed and timer keep their values.
            speedRotation = 0;
        }
    }

    #region RotationElement

    /// <summary>
    /// Serializable, so Unity can show it in the Inspector wherever it is used as a field.
    /// </summary>
    [System.Serializable]
    public class RotationElement
    {
        public float Speed;
        public float Duration;
    }

    #endregion
}
