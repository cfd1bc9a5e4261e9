/*
 * Shows the remaining boomerangs as a row of icons under panelBoomerang and switches the stage
 * banners. SetInitialDisplayedBoomerangCount spawns the icons. Decrement and Increment recolour
 * them through the shared boomerangIconIndexToChange. ResetBoomeCount destroys the tagged icons
 * and zeroes that index. stageUI reads GameController.activatedSpriteLevel, and on level 5 it also
 * raises the Player's waveHighscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    [Header("Boomerang Count Display")]
    [SerializeField] private GameObject panelBoomerang;
    [SerializeField] private GameObject iconBoomerang;
    [SerializeField] private Color usedBoomerangIconColor;
    [SerializeField] private Color boomerangIconColor;
    [SerializeField] public GameObject uiStage1;
    [SerializeField] public GameObject uiStage2;
    [SerializeField] public GameObject uiStage3;
    [SerializeField] public GameObject uiStage4;
    [SerializeField] public GameObject uiStage5;

    Player player;

    /// <summary>
    /// Child position of the next icon to recolour; the icons before it already use
    /// usedBoomerangIconColor.
    /// </summary>
    public int boomerangIconIndexToChange = 0;

    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    public void ResetBoomeCount()
    {
        // Only icons tagged boomeCount are removed, and the index is reset inside the loop, so
        // with no tagged icons it keeps its old value.
        GameObject[] destroyAllIcons = GameObject.FindGameObjectsWithTag("boomeCount");

        foreach (GameObject icon in destroyAllIcons)
        {
            Destroy(icon);
            boomerangIconIndexToChange = 0;
        }
    }

    public void SetInitialDisplayedBoomerangCount(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Instantiate(iconBoomerang, panelBoomerang.transform);
        }
    }

    public void DecrementDisplayedBoomerangCount()
    {
        // Marks the icon at the index as used, then advances the index; with index 2, child 2 is
        // recoloured and the index becomes 3. An index past the last child makes GetChild fail.
        panelBoomerang.transform.GetChild(boomerangIconIndexToChange++).GetComponent<Image>().color = usedBoomerangIconColor;
    }

    public void IncrementDisplayedBoomerangCount()
    {
        // The post-increment and the following decrement cancel out: with index 3, child 3 gets
        // the normal colour and the index stays 3.
        panelBoomerang.transform.GetChild(boomerangIconIndexToChange++).GetComponent<Image>().color = boomerangIconColor;
        boomerangIconIndexToChange--;
    }

    /// <summary>
    /// Shows the banner for the current level and hides the previous one, with level 1 hiding stage
    /// 5 so the cycle wraps. Any value outside 1 to 5 changes nothing.
    /// </summary>
    public void stageUI()
    {
        if (GameController.activatedSpriteLevel == 1)
        {
            uiStage1.SetActive(true);
            uiStage5.SetActive(false);
        }

        if (GameController.activatedSpriteLevel == 2)
        {
            uiStage2.SetActive(true);
            uiStage1.SetActive(false);
        }

        if (GameController.activatedSpriteLevel == 3)
        {
            uiStage3.SetActive(true);
            uiStage2.SetActive(false);
        }

        if (GameController.activatedSpriteLevel == 4)
        {
            uiStage4.SetActive(true);
            uiStage3.SetActive(false);
        }

        if (GameController.activatedSpriteLevel == 5)
        {
            player.waveHighscore++;

            uiStage5.SetActive(true);
            uiStage4.SetActive(false);
        }
    }
}
