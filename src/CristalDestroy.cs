/*
 * Handles a crystal pickup: a boomerang passing through its trigger awards coins both locally and
 * through PlayFab, then removes the crystal. When the crystal touches a Slime, it sticks to that
 * enemy.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class CristalDestroy : MonoBehaviour
{
    private bool hasCollider;
    private BoxCollider2D crystalCollider;
    private SoundEffects soundFX;
    private Player player;
    private AcessoriesInfo acc;
    private int coinAmount;

    private void Awake()
    {
        this.crystalCollider = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        acc = GameObject.Find("AcessoriesInfo").GetComponent<AcessoriesInfo>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Boomerang")
        {
            // tripleCrystals makes each pickup worth 3 coins instead of 1.
            coinAmount = acc.tripleCrystals ? 3 : 1;
            // hasCollider stops a second trigger in the same frame, before Destroy takes effect,
            // from paying twice.
            if (hasCollider == false)
            {
                this.hasCollider = true;
                this.soundFX.BoomerangHitCrystal();
                // Coins are added before the server answers, and the same amount is taken back if
                // PlayFab reports an error.
                player.coin += coinAmount;
                PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest()
                {
                    Amount = coinAmount,
                    VirtualCurrency = "CR"
                },
                result =>
                {
                    Debug.Log("Updated currency");
                },
                error =>
                {
                    Debug.Log("Got error updating currency");
                    Debug.Log(error.GenerateErrorReport());
                    player.coin -= coinAmount;
                });
                Destroy(gameObject);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Slime")
        {
            // Becoming the enemy's child makes the crystal move with it, and its collider shrinks
            // to a 0.1 by 0.1 box at its centre.
            transform.SetParent(collision.collider.transform);
            crystalCollider.size = new Vector2(0.1f, 0.1f);
            crystalCollider.offset = new Vector2(0, 0);
        }
    }
}
