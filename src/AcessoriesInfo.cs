/*
 * Holds the accessory state for the shop scene. On Awake it registers itself as Player.acc and
 * copies any stored life and triple instance ids; SetValues pulls the random-weapon flags from
 * Player.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcessoriesInfo : MonoBehaviour
{
  public bool randomWeapon;
  public bool extraLife;
  public bool tripleCrystals;
  public bool randomWeaponAcquired;
  public AccessoriesPanel panel;
  public string lifeId;
  public string tripleId;

  Player player;
  void Awake()
  {
    player = GameObject.Find("scriptSave").GetComponent<Player>();
    player.acc = this;

    // Null or empty ids are skipped, which leaves the serialized values in place.
    if (player.accLife != null && player.accLife != "")
    {
      lifeId = player.accLife;
    }

    if (player.accTriple != null && player.accTriple != "")
    {
      tripleId = player.accTriple;
    }
  }

  public void SetValues()
  {
    randomWeapon = player.randomWeapon;
    randomWeaponAcquired = player.randomWeaponAcquired;
  }
}
