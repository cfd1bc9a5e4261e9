using UnityEngine;

public class Highscore : MonoBehaviour {

    public GameObject newRecordWave;
    public GameObject newRecordScore;
    Player player;

    void Start () {
        player = GameObject.Find ("scriptSave").GetComponent<Player>();
        player.acc.tripleCrystals = false;

        if(player.highscore > player.savedScore){
            newRecordScore.SetActive(true);
            player.savedScore = player.highscore;
            PlayFab.ClientModels.UpdatePlayerStatisticsRequest advengerRequest = new PlayFab.ClientModels.UpdatePlayerStatisticsRequest()
            {
                Statistics = new System.Collections.Generic.List<PlayFab.ClientModels.StatisticUpdate>()
    {
        new PlayFab.ClientModels.StatisticUpdate { StatisticName = "highscore" , Value = player.highscore}
    }
            };
            PlayFab.PlayFabClientAPI.UpdatePlayerStatistics(advengerRequest, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));
            if (FacebookAndPlayFabInfo.isLoggedOnPlayFab)
            {
                PlayFab.ClientModels.UpdatePlayerStatisticsRequest facebookRequest = new PlayFab.ClientModels.UpdatePlayerStatisticsRequest()
                {
                    Statistics = new System.Collections.Generic.List<PlayFab.ClientModels.StatisticUpdate>()
            {
                new PlayFab.ClientModels.StatisticUpdate { StatisticName = "Score" , Value = player.highscore}
            }
                };
                PlayFab.PlayFabClientAPI.UpdatePlayerStatistics(facebookRequest, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));
            }

        }
        if(player.waveHighscore > player.savedWaveScore ||(player.waveHighscore == player.savedWaveScore && player.stageHighScore>player.savedStageScore)){
            newRecordWave.SetActive (true);
            player.savedWaveScore = player.waveHighscore;
            player.savedStageScore = player.stageHighScore;
            PlayFab.ClientModels.UpdatePlayerStatisticsRequest request = new PlayFab.ClientModels.UpdatePlayerStatisticsRequest()
            {
                Statistics = new System.Collections.Generic.List<PlayFab.ClientModels.StatisticUpdate>()
                {
                new PlayFab.ClientModels.StatisticUpdate { StatisticName = "stageHighscore" , Value = player.stageHighScore},
                new PlayFab.ClientModels.StatisticUpdate { StatisticName = "waveHighscore" , Value = player.waveHighscore}
                }
            };
            PlayFab.PlayFabClientAPI.UpdatePlayerStatistics(request, result => Debug.Log("User statistics updated"), error => Debug.LogError(error.GenerateErrorReport()));

        }
    }
}
