/*
 * Picks the game background and its matching ambience, and records the pick in savedRandom, which
 * GameController reads to choose the boss. Up to stage 5 it draws backgrounds 0 or 1. After that
 * it draws from 0 to 4 and keeps a per-cycle history in usedStages, which allows 0 and 4 once and
 * 1 to 3 twice in the main draw. Its fallback searches skip the background just shown, and a new
 * cycle starts when nothing qualifies.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class changeSpriteBG : MonoBehaviour
{
    public SpriteRenderer img;
    public Sprite[] backgrounds;
    AmbientSFX ambientSFX;
    LevelDesign level;
    public int random;
    public int savedRandom;

    /// <summary>
    /// Scratch count of one index in usedStages. It is reset to 0 after each check so the next
    /// index starts from zero.
    /// </summary>
    int timesUsed;

    public List<int> usedStages = new List<int>();
        
    
    private void Start()
    {
        ChangeSpriteWithBoss();
    }

    public void ChangeSpriteWithBoss()
    {
        // Looked up on each call, so "scriptLevel" and "AmbientSounds" must exist whenever this
        // runs.
        level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
        ambientSFX = GameObject.Find("AmbientSounds").GetComponent<AmbientSFX>();

        // The early draw of 0 or 1 is still recorded in usedStages.
        if(level.stage <= 5)
        {
            random = Random.Range(0, 2);
            img.sprite = backgrounds[random];

            savedRandom = random;
            usedStages.Add(random);
        }
        else
        {

            // One full round, with 0 and 4 once and 1, 2 and 3 twice, is eight entries, so
            // reaching eight starts a fresh cycle.
            if(usedStages.Count == 8)
            {
                usedStages.Clear();
            }

          
            // Compared after the pick: an unchanged count means no index qualified.
            int usedBefore = usedStages.Count;
            random = Random.Range(0, 5);

            // If the drawn 0 or 4 is already used, the loop takes the first index, in order, that
            // qualifies under its own rule.
            if (random == 0 || random == 4)
            {
                if (!usedStages.Contains(random))
                {
                    img.sprite = backgrounds[random];

                    savedRandom = random;
                    usedStages.Add(random);
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 0 || i == 4)
                        {
                            if (!usedStages.Contains(i) && i != savedRandom)
                            {
                                img.sprite = backgrounds[i];

                                savedRandom = i;
                                usedStages.Add(i);
                                break;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < usedStages.Count; j++)
                            {
                                if (usedStages[j] == i)
                                {
                                    timesUsed++;
                                }
                            }

                            if (timesUsed < 2 && i != savedRandom)
                            {
                                img.sprite = backgrounds[i];

                                savedRandom = i;
                                usedStages.Add(i);
                                timesUsed = 0;
                                break;
                            }
                        }

                        timesUsed = 0;
                    }
                }
            }
            else
            {
                // Indices 1 to 3 qualify while they appear fewer than twice and are not the
                // current background.
                for (int j = 0; j < usedStages.Count; j++)
                {
                    if (usedStages[j] == random)
                    {
                        timesUsed++;
                    }
                }

                if (timesUsed < 2 && random != savedRandom)
                {
                    img.sprite = backgrounds[random];

                    savedRandom = random;
                    usedStages.Add(random);
                }
                else
                {
                    // Example: usedStages [0, 1, 1, 2], savedRandom 2, draw 1. Index 1 already
                    // appears twice, so the loop tests 0, which appears once and is not current,
                    // and picks it.
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < usedStages.Count; j++)
                        {
                            if (usedStages[j] == i)
                            {
                                timesUsed++;
                            }
                        }

                        if (timesUsed < 2 && i != savedRandom)
                        {
                            img.sprite = backgrounds[i];

                            savedRandom = i;
                            usedStages.Add(i);
                            timesUsed = 0;
                            break;
                        }

                        timesUsed = 0;
                    }
                }

                timesUsed = 0;
            }

            // Nothing left but the background shown: the cycle starts again.
            if (usedStages.Count == usedBefore)
            {
                usedStages.Clear();
                // With the list empty, the retry always finds an index, so this recursion goes
                // only one level deep.
                ChangeSpriteWithBoss();
                return;
            }
        }

        // The same index sets the ambience: 0 main-menu, 1 beach, 2 swamp, 3 deep ocean, 4 cavern.
        // The backgrounds array must follow this order.
        switch (savedRandom)
        {
            case 0:
                ambientSFX.AmbientSoundMainMenu();
                break;
            case 1:
                ambientSFX.AmbientScenarioBeach();
                break;
            case 2:
                ambientSFX.AmbientScenarioSwamp();
                break;
            case 3:
                ambientSFX.AmbientScenarioDeepOcean();
                break;
            case 4:
                ambientSFX.AmbientScenarioCavern();
                break;
        }
    }
}
