/*
 * Adds events to the player's Jump and Attack clips, and forwards each event's PlayerIdle call to
 * PlayerManager.
 */
using UnityEngine;

public class EnemyAnimatorEvent : MonoBehaviour
{
    public PlayerManager playerManager => MainFacade.Instance.GetManager<PlayerManager>(ManagerName.PlayerManager);

    public void Start()
    {
    }

    /// <summary>
    /// Clips are matched by name substring, and every call adds three more events, so a second call
    /// doubles them. Events fire 0.5, 0.3 and 0.1 s before the clip ends; a 1.2 s clip gets events
    /// at 0.7, 0.9 and 1.1 s.
    /// </summary>
    public void AddAnimatorEvent()
    {
        foreach (var clip in playerManager.mAnimator.runtimeAnimatorController.animationClips)
        {
            if (clip.name.Contains("Jump")|| clip.name.Contains("Attack"))
            {
                AnimationEvent playerReset1 = new AnimationEvent();
                playerReset1.functionName = "PlayerIdle";
                playerReset1.time = clip.length - 0.5f;
                clip.AddEvent(playerReset1);

                AnimationEvent playerReset2 = new AnimationEvent();
                playerReset2.functionName = "PlayerIdle";
                playerReset2.time = clip.length - 0.3f;
                clip.AddEvent(playerReset2);

                AnimationEvent playerReset3 = new AnimationEvent();
                playerReset3.functionName = "PlayerIdle";
                playerReset3.time = clip.length - 0.1f;
                clip.AddEvent(playerReset3);

            }
        }
    }

    /// <summary>
    /// Unity finds this by name on the components of the GameObject playing the clip, so it must
    /// match the functionName strings.
    /// </summary>
    public void PlayerIdle()
    {
        playerManager.PlayerIdle();
    }
}
