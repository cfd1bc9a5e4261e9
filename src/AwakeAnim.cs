/*
 * Caches its own Animator and starts the "Crystal Anim" state on Start.
 */
using UnityEngine;

public class AwakeAnim : MonoBehaviour
{
  public Animator crystalAnim;

  void Awake()
  {
    crystalAnim = GetComponent<Animator>();
  }

  void Start()
  {
    crystalAnim.Play("Crystal Anim");
  }
}
