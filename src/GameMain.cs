/*
 * Boots the game by calling MainFacade.StartUp when this component starts.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
    public void Start()
    {
        MainFacade.Instance.StartUp();
    }
}
