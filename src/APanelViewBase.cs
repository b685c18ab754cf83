/*
 * Base class for UI panels that UIManager drives with OnEnter, OnPause, OnResume and OnExit as
 * panels are pushed and popped. Entering and exiting show or hide a panel through its
 * CanvasGroup's alpha and raycast blocking, without activating or deactivating the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class APanelViewBase : ViewBase
{
    public virtual void OnEnter()
    {
        // SetSize runs before the panel becomes visible. A panel without a CanvasGroup is never
        // shown or hidden here.
        SetSize();
        if (transform.GetComponent<CanvasGroup>() != null)
        {
            transform.GetComponent<CanvasGroup>().alpha = 1;
            transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
    public virtual void OnPause()
    {

    }
    public virtual void OnResume()
    {

    }
    public virtual void OnExit()
    {
        if (transform.GetComponent<CanvasGroup>() != null)
        {
            transform.GetComponent<CanvasGroup>().alpha = 0;
            transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    public virtual void SetLanguage()
    {

    }

    public virtual  void SetSize()
    {
    }

    private int minDepth;

    public int MinDepth
    {
        get { return minDepth; }
        set { minDepth = value; }
    }

    /// <summary>
    /// 按钮单击音乐
    /// </summary>
    public void PlayerOnClickAudio() 
    {
        audioManager.PlaySFX("Button-Sound");
    }


}
