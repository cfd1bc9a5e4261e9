/*
 * Holds inspector references to two sprites, a button and an animator, plus image and ad fields
 * that are never assigned here; it defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class GiftSprite : MonoBehaviour
{
    public Sprite giftShine;
    public Sprite giftOff;
    public Button currentButton;

    Image myImageComponent;
    RewardAds ad;
    public Animator anim;
}
