using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the scripts look up, as Unity would load it, then adds GameMain. The
/// ground is at y = 10, the height where GameManager places the enemies it spawns.
/// </summary>
public static class Scene
{
    static GameObject Add(string path, Vector3 position)
    {
        GameObject go = null;
        foreach (string part in path.Split('/'))
        {
            Transform child = go == null ? GameObject.Find(part)?.transform : go.transform.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.SetParent(go?.transform, false);
            }
            go = child.gameObject;
        }
        go.transform.position = position;
        return go;
    }

    static Button AddButton(string path, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Add(path, Vector3.zero).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static void Build()
    {
        Add("Main Camera", new Vector3(0, 15, -30)).AddComponent<Camera>();
        Add("ENV/InitPoint/Point1", new Vector3(20, 10, 20));
        Add("ENV/InitPoint/Point2", new Vector3(-20, 10, 20));
        Add("ENV/InitPoint/Point3", new Vector3(20, 10, -20));
        Add("EnemyPoint", Vector3.zero);

        // The first enemies: a Gentle one just in front of the player, an Invasive one inside its
        // sight range and another beyond it. They wake when GameInit first activates InitEnemy.
        GameObject initEnemy = Add("InitEnemyPosition/InitEnemy", Vector3.zero);
        initEnemy.SetActive(false);
        GameObject[] prefabs = Resources.LoadAll<GameObject>("Prefab/Enemy");
        foreach (var (prefab, position) in new[] { (prefabs[0], new Vector3(0, 10, 3)), (prefabs[1], new Vector3(0, 10, 20)), (prefabs[1], new Vector3(40, 10, 40)) })
        {
            GameObject.Instantiate(prefab, position, Quaternion.identity).transform.SetParent(initEnemy.transform);
        }

        Add("MiniMapCircle", Vector3.zero).AddComponent<bl_MiniMap>();
        Add("FirstPoint", new Vector3(0, 15, -30));
        Add("SecondPoint", new Vector3(0, 15, -25));
        Add("ThirdlyPoint", new Vector3(0, 15, -20));

        GameObject water = Add("Water", new Vector3(0, 10, -10));
        water.layer = LayerMask.NameToLayer("Water");
        BoxCollider waterCollider = water.AddComponent<BoxCollider>();
        waterCollider.isTrigger = true;
        waterCollider.size = new Vector3(4, 4, 4);

        UIAdPanelScirpt adPanel = Add("UIAdPanel", Vector3.zero).AddComponent<UIAdPanelScirpt>();
        adPanel.HintPanel = Add("UIAdPanel/HintPanel", Vector3.zero);
        adPanel.Hint_Text = Add("UIAdPanel/HintPanel/Hint_Text", Vector3.zero).AddComponent<Text>();
        AddButton("UIAdPanel/HintPanel/Watch_BTN", adPanel.CloseHintPanel);
        AddButton("UIAdPanel/HintPanel/X_BTN", adPanel.XBtn);
        adPanel.UpgradePanel = Add("UIAdPanel/UpgradePanel", Vector3.zero);
        AddButton("UIAdPanel/UpgradePanel/Close_BTN", adPanel.CloseUpgradePanel);
        adPanel.HintPanel.SetActive(false);
        adPanel.UpgradePanel.SetActive(false);

        Add("GameMain", Vector3.zero).AddComponent<GameMain>();
    }
}
