/*
 * Creates each new boomerang from one prefab, picking its sprite by name from weaponSprites. It
 * also runs the extra-life sequence that restores a boomerang after a short pause.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponsSpawning : MonoBehaviour
{
    [Header("Spawn Position")]
    [SerializeField]
    private Vector3 boomerangSpawnPosition;
    [Header("Weapons")]
    public Sprite[] weaponSprites;
    public GameObject weapon;
    [Header("Aleatorio")]
    public int randomWeaponNumber;
    private Player player;
    private int random;
    public GameObject usedText;


    private void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    public void SpawnBoomerang()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        if (player.randomWeapon == false)
        {
            for (int i = 0; i < weaponSprites.Length; i++)
            {
                // The sprite is written onto the prefab's first child before Instantiate, so the
                // clone carries it. If no name matches, nothing spawns.
                if (player.equippedWeapon == weaponSprites[i].name)
                {               
                    weapon.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = weaponSprites[i];
                    Instantiate(weapon, boomerangSpawnPosition, Quaternion.Euler(0, 0, -50));
                    break;
                }
            }
        }
        else
        {
            // With randomWeapon set, any bought item name can be drawn, since Random.Range
            // excludes Count.
            random = Random.Range(0, player.buyedItems.Count);
            for (int i = 0; i < weaponSprites.Length; i++)
            {
                if (player.buyedItems[random] == weaponSprites[i].name)
                {
                    weapon.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = weaponSprites[i];
                    Instantiate(weapon, boomerangSpawnPosition, Quaternion.Euler(0, 0, -50));
                    break;
                }
            }
        }
    }

    public IEnumerator UseLife()
    {
        usedText.SetActive(true); 
        
        // Gives back the spent boomerang and steps the UI icon index back before the displayed
        // count is raised.
        GameController.boomerangCount++;
        GameController.Instance.GameUI.boomerangIconIndexToChange--;
        GameController.Instance.GameUI.IncrementDisplayedBoomerangCount();
        // After 3 seconds the text hides, a new boomerang spawns, and only then does
        // BoomerangBezier.UpdateBoomerang run.
        yield return new WaitForSeconds(3f);
        usedText.SetActive(false);
        this.SpawnBoomerang();
        GetComponent<BoomerangBezier>().UpdateBoomerang();
    }
}
