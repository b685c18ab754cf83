/*
 * Opens and closes UI panels as a stack under one UI root. Each panel is loaded once from
 * Resources under UI/, gets its panel component added, and is cached in panelDict by name.
 * panelStack holds the open panels, with the active one on top. PushPanel pauses the current top
 * and enters the new panel, while PopPanel exits the top and resumes the panel below. The Release
 * methods destroy cached panels that are not on the stack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class UIManager
{
    private string uiRootName = "UIRoot";
    private string uiResourcePath = "UI/";
    public Dictionary<string, APanelViewBase> panelDict = new Dictionary<string, APanelViewBase>();

    public Stack<APanelViewBase> panelStack;
    public Transform uiRootView;
    public bool isInit;
    public UIManager()
    {
        panelDict = new Dictionary<string, APanelViewBase>();
        panelStack = new Stack<APanelViewBase>();
        InitUIRoot();
    }
    public void InitUIRoot()
    {
        // A UIRoot already in the scene is reused; otherwise UI/UIRoot is spawned from Resources.
        // Every loaded panel is parented under it.
        var root = GameObject.Find(uiRootName);    
        if (null ==root)
        {
            root = GameObject.Instantiate(Resources.Load<GameObject>(uiResourcePath + uiRootName));
        }
        uiRootView = root.transform;
    }
    /// <summary>
    /// 当前重启页面 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="panelType"></param>
    public void PushPanel<T>(string panelType) where T: APanelViewBase
    {

        if (panelStack.Count > 0)
        {
            APanelViewBase top = panelStack.Peek(); //栈顶元素获取    
            APanelViewBase panelBase;
            panelDict.TryGetValue(panelType, out panelBase);

            // Pushing the panel already on top does nothing, but a panel deeper in the stack is
            // pushed again as a second entry.
            if (top == panelBase)
                return;
            top.OnPause();
        }

        //打开新的面板 
        var panel = GetPanel<T>(panelType); //1.通过一个方法获取到需要打开 panelbase

        // Moving the panel to the last sibling draws it over the other panels under the same
        // parent.
        panel.transform.SetSiblingIndex(panel.transform.parent.childCount - 1);

        //面板的显示状态
        panel.OnEnter();

        //压入栈                                                     
        panelStack.Push(panel); //入栈    
    }
    /// <summary>
    /// 返回上一界面
    /// </summary>
    public void PopPanel()
    {
        if (panelStack.Count <= 0)
            return;

        //关闭栈顶面板显示
        APanelViewBase topPanel = panelStack.Pop(); //出栈操作 

        // Only panels still cached get OnExit, and the next panel down, if any, is resumed.
        if (panelDict.ContainsValue(topPanel))
        {
            topPanel.OnExit();
        }

        if (panelStack.Count <= 0)
            return;
        APanelViewBase top = panelStack.Peek();

        top.OnResume();
    }

    /// <summary>
    /// 获取panel实例
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="panelName"></param>
    /// <returns></returns> 
    private APanelViewBase GetPanel<T>(string panelName) where T : APanelViewBase
    {
        APanelViewBase panel = null;
        panelDict.TryGetValue(panelName, out panel);
        if (panel == null)
        {
            return LoadPanel<T>(panelName);
        }
        return panel;
    }

    public APanelViewBase LoadPanel<T>(string name) where T : APanelViewBase
    {
        var go = GameObject.Instantiate(Resources.Load<GameObject>(uiResourcePath + name));
        var panel = go.AddComponent<T>();
        // Passing worldPositionStays as false keeps the prefab's local layout under the root.
        // Dictionary.Add throws if the name is already cached, so loads go through GetPanel.
        go.transform.SetParent(uiRootView, false);

        panelDict.Add(name, panel);
        return panel;
    }
    /// <summary>
    /// 释放面板
    /// </summary>
    /// <param name="panelName"></param>
    public void ReleasePanel(string panelName)
    {
        APanelViewBase panelBase;
        if (panelDict.TryGetValue(panelName, out panelBase))
        {
            // Panels still on the stack are kept, so an open panel must be popped before it can be
            // released.
            if (panelStack.Contains(panelBase))return;

            GameObject.Destroy(panelBase.gameObject);

            panelDict.Remove(panelName);
        }
    }

    public void ReleaseAllPanel()
    {
        // The stack is cleared first so ReleasePanel no longer skips open panels. The names are
        // copied out because ReleasePanel removes entries from panelDict during the loop.
        panelStack.Clear();

        List<string> list = new List<string>();

        for (int i = 0; i < panelDict.Keys.Count; i++)
        {
            list.Add(panelDict.ElementAt(i).Key);
        }

        for (int i = 0; i < list.Count; i++)
        {
            ReleasePanel(list[i]);
        }
    }
}
