/*
 * A coroutine that waits two seconds and then deactivates this GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HidePanel : MonoBehaviour
{
    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(2.0f);
        this.gameObject.SetActive(false);
    }
}
