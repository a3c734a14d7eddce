using UnityEngine;

/// <summary>
/// Calls Tween.TweenBoard on this transform every two seconds, resetting the countdown each time.
/// </summary>
public class SimpleTween : MonoBehaviour
{
    private float delayTime = 2;

    void Update()
    {
        delayTime -= Time.deltaTime;
        if (delayTime < 0)
        {
            delayTime = 2;
            Tween.TweenBoard(transform, 0);
        }
    }
}
