/*
 * Base view whose OnMessage ignores every message unless a subclass overrides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework;

public class View : Base, IView
{

    public virtual void OnMessage(IMessage message)
    {

    }
}
