/*
 * Plays the best-score sound on each enable; DisableHi hides the object.
 */
using UnityEngine;

public class DisableHiScore : MonoBehaviour
{

    void OnEnable()
    {
        AudioManager.current.PlayBestSocreSound();
    }

    public void DisableHi()
    {
        gameObject.SetActive(false);
    }
}
