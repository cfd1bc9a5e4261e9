/*
 * Declares the serializable PlayerData record and two helpers. PlayerData holds item names in
 * bought and common, rare and legendary lists, reward lock state, coins, scores, the equipped
 * weapon and setting toggles. RewardInfo keeps static fields shared across the whole process, and
 * SaveSystem has static entry points that take a Player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class PlayerData
{
    public List<string> buyedItems = new List<string>();
    public List<string> notBuyedItemsCommon = new List<string>();
    public List<string> notBuyedItemsRare = new List<string>();
    public List<string> notBuyedItemsLegendary = new List<string>();

    public bool rewardLocked;
    public DateTime unlockGiftTime;
    public int coin;
    public int highscore;
    public int waveHighscore;
    public int stageHighScore;
    public string equippedWeapon;
    public bool musicTurn;
    public bool sfxTurn;
    public bool vibrateTurn;
    public bool randomWeapon;
    public bool randomWeaponAcquired;

    public PlayerData(Player player)
    {
    }
}

public class RewardInfo
{
    public static bool locked;
    public static DateTime unlockGiftTime;
}

public class SaveSystem
{
    public static void SavePlayer(Player player)
    {
    }

    public static void LoadPlayer()
    {
    }
}
