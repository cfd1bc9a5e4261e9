/*
 * Runs once when its object starts, comparing the run's results held on the Player component
 * against the saved bests. A beaten score or wave record shows its indicator object, copies the
 * new value into the saved field and posts it as a PlayFab player statistic; failures are only
 * logged. Score and wave are checked independently, so one run can set both records.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class Highscore : MonoBehaviour {

    public GameObject newRecordWave;
    public GameObject newRecordScore;
    Player player;

    void Start () {
        player = GameObject.Find ("scriptSave").GetComponent<Player>();
        // The triple-crystals accessory is cleared every time this screen starts, so it does not
        // carry over into the next run.
        player.acc.tripleCrystals = false;

        if(player.highscore > player.savedScore){
            newRecordScore.SetActive(true);
            player.savedScore = player.highscore;
            UpdatePlayerStatisticsRequest highscoreRequest = new UpdatePlayerStatisticsRequest()
            {
                Statistics = new List<StatisticUpdate>()
    {
        new StatisticUpdate { StatisticName = "highscore" , Value = player.highscore}
    }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(highscoreRequest, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));
            // The extra "Score" statistic is sent only when the shared PlayFab login flag is set;
            // "highscore" above is sent either way.
            if (FacebookAndPlayFabInfo.isLoggedOnPlayFab)
            {
                UpdatePlayerStatisticsRequest facebookRequest = new UpdatePlayerStatisticsRequest()
                {
                    Statistics = new List<StatisticUpdate>()
            {
                new StatisticUpdate { StatisticName = "Score" , Value = player.highscore}
            }
                };
                PlayFabClientAPI.UpdatePlayerStatistics(facebookRequest, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));
            }

        }
        // Wave decides first and stage breaks ties: saved wave 5 stage 2 against new wave 5 stage
        // 3 is a record, while new wave 4 stage 9 is not.
        if(player.waveHighscore > player.savedWaveScore ||(player.waveHighscore == player.savedWaveScore && player.stageHighScore>player.savedStageScore)){
            newRecordWave.SetActive (true);
            player.savedWaveScore = player.waveHighscore;
            player.savedStageScore = player.stageHighScore;
            UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest()
            {
                Statistics = new List<StatisticUpdate>()
                {
                new StatisticUpdate { StatisticName = "stageHighscore" , Value = player.stageHighScore},
                new StatisticUpdate { StatisticName = "waveHighscore" , Value = player.waveHighscore}
                }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));

        }
    }
}
