/*
 * Adds one to RandomADs.RewardShowCount when this object awakes.
 */
using UnityEngine;

public class rankingCountOnAwakeADs : MonoBehaviour
{
    RandomADs showRandomAd;

    private void Awake()
    {
        showRandomAd = GameObject.Find("scriptSave").GetComponent<RandomADs>();
        showRandomAd.RewardShowCount = showRandomAd.RewardShowCount + 1;
    }
}
