/*
 * Adds events to the player's Jump and Attack clips when this component starts. Each event calls
 * PlayerIdle, which hands control to PlayerManager.PlayerIdle.
 */
using UnityEngine;

public class PlayerAnimatorEvent : MonoBehaviour
{
    public PlayerManager playerManager => MainFacade.Instance.GetManager<PlayerManager>(ManagerName.PlayerManager);

    public void Start()
    {
        AddAnimatorEvent();
    }

    /// <summary>
    /// Each matching clip gets four events: 0.5, 0.3 and 0.1 s before the end, and at the end
    /// itself. Example: a 1 s clip fires at 0.5, 0.7, 0.9 and 1.0 s. Every Start adds another set.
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


                AnimationEvent playerReset4 = new AnimationEvent();
                playerReset4.functionName = "PlayerIdle";
                playerReset4.time = clip.length;
                clip.AddEvent(playerReset4);

            }
        }
    }

    /// <summary>
    /// The events call this by name on the object playing the clips, so the name must match their
    /// functionName.
    /// </summary>
    public void PlayerIdle()
    {
        playerManager.PlayerIdle();
    }
}
