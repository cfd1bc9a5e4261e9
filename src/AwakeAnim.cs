using UnityEngine;

/// <summary>
/// Plays the "Crystal Anim" state on start; that state has to exist in this object's Animator.
/// </summary>
public class AwakeAnim : MonoBehaviour
{
  public Animator lalaAnim;

  void Awake()
  {
    lalaAnim = GetComponent<Animator>();
  }

  void Start()
  {
    lalaAnim.Play("Crystal Anim");
  }
}
