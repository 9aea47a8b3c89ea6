using UnityEngine;

/// <summary>
/// Music looper of a box: switches the background music to the bonus track.
/// </summary>
public class ICLooper : MonoBehaviour
{
    public void PlayBonus()
    {
        AudioManager.Instance.PlayBonusMusic();
    }
}
