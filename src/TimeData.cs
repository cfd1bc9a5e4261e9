using System;
using UnityEngine;

/// <summary>
/// Holds the gift's lock state and unlock time on the object "TimeData"; RewardAds reads and writes both.
/// </summary>
public class TimeData : MonoBehaviour
{
    public bool locked;
    public DateTime rewardTime;
}
