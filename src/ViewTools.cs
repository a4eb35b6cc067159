/*
 * Static UI helpers. Most fetch a component from the given GameObject with GetComponent and add or
 * remove a listener on its event, so that component must be present. Others flatten a hierarchy
 * into a name-to-GameObject map, set layers recursively and assign sprites loaded from Resources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ViewTools {
    /// 遍历一个gameObject,取回其下所有的gameObject

    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject rootGameObject)
    {
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();
        collectAllGameObject(objectMap, rootGameObject);
        return objectMap;
    }

    /// <summary>
    /// The walk is depth-first, parent before children, so on duplicate names the last visited
    /// object wins: if children A then B each have a child "Label", the map holds B's Label. The
    /// root itself is included.
    /// </summary>
    private static void collectAllGameObject(Dictionary<string, GameObject> objectMap, GameObject gameObject)
    {
        if (objectMap.ContainsKey(gameObject.name))
        {
            objectMap[gameObject.name] = gameObject;
        }
        else
        {
            objectMap.Add(gameObject.name, gameObject);
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            collectAllGameObject(objectMap, gameObject.transform.GetChild(i).gameObject);
        }
    }

    public static void subscribeButtonEvent(GameObject gameObject, UnityEngine.Events.UnityAction action, bool haveSound = true)
    {
        Button btn = gameObject.GetComponent<Button>();
        if (haveSound == true)
        {
            // The sound delegate is added before action, so it runs first on each click.
            btn.onClick.AddListener(delegate()
            {
                PlayButtonSound(gameObject.name);
            });
        }
        btn.onClick.AddListener(action);
    }
    public static void PlayButtonSound(string gameObjectName)
    {
    }
    public static void removeButtonEvent(GameObject gameObject, UnityEngine.Events.UnityAction action)
    {
        Button btn = gameObject.GetComponent<Button>();
        // Only action is removed; the anonymous sound delegate added by subscribeButtonEvent stays
        // attached.
        btn.onClick.RemoveListener(action);
    }

    public static void subscribeScrollButtonEvent(GameObject gameObject, UnityEngine.Events.UnityAction<ScrollButton.Direction> action)
    {
        ScrollButton scrollButton = gameObject.GetComponent<ScrollButton>();
        scrollButton.scrollEvent.AddListener(action);
    }
    public static void subscribeScrollButtonClickedEvent(GameObject gameObject, UnityEngine.Events.UnityAction<PointerEventData> action)
    {
        ScrollButton scrollButton = gameObject.GetComponent<ScrollButton>();
        scrollButton.clickedEvent.AddListener(action);
    }
    public static void PlayToggleSound(Toggle toggle)
    {
        if (false == toggle.isOn)
        {
            return;
        }

        string gameObjectName = toggle.gameObject.name;
    }

    public static void subscribeToggleEvent(GameObject gameObject, UnityEngine.Events.UnityAction<bool> action)
    {
        Toggle toggle = gameObject.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(delegate(bool isOn)
        {
            // Sound plays only when the toggle turns on, not when it turns off.
            if (isOn)
            {

                PlayButtonSound(gameObject.name);
            }
        });

        toggle.onValueChanged.AddListener(action);
    }
    public static void removeToggleEvent(GameObject gameObject, UnityEngine.Events.UnityAction<bool> action)
    {
        Toggle toggle = gameObject.GetComponent<Toggle>();
        // Only action is removed; the sound delegate from subscribeToggleEvent stays attached.
        toggle.onValueChanged.RemoveListener(action);
    }
    public static void subscribeLongPressedButtonLongPressedEvent(GameObject gameObject, UnityEngine.Events.UnityAction action)
    {
        LongPressedButton button = gameObject.GetComponent<LongPressedButton>();
        button.OnLongPressed.AddListener(action);
    }
    public static void subscribeLongPressedButtonClickedEvent(GameObject gameObject, UnityEngine.Events.UnityAction action, bool haveSound = true)
    {
        LongPressedButton button = gameObject.GetComponent<LongPressedButton>();
        if (haveSound == true)
        {
            // As in subscribeButtonEvent, the sound delegate runs before action.
            button.onClick.AddListener(delegate()
            {
                PlayButtonSound(gameObject.name);
            });
        }
        button.onClick.AddListener(action);
    }
    public static void subscribeRepeatButtonEvent(GameObject gameObject, UnityEngine.Events.UnityAction<int, object> action)
    {
        RepeatButton button = gameObject.GetComponent<RepeatButton>();
        button.OnRepeat.AddListener(action);
    }
    public static void setGameObjectLayer(GameObject obj, string layer)
    {
        // Only descendants are changed; obj keeps its own layer. Each level looks up the layer
        // name again.
        foreach (Transform child in obj.transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer(layer);
            setGameObjectLayer(child.gameObject, layer);
        }
    }

    public static void setImageSprite(Image image, string spritePath)
    {
        // Resources.Load returns null when the path does not hold a Sprite, and the cast passes
        // that null through to the check below.
        Sprite icon = (Sprite)Resources.Load(spritePath, typeof(Sprite));
        if (icon)
        {
            image.sprite = icon;
        }
        else
        {
            // On failure, the image keeps its previous sprite.
            Debug.LogError("can not found icon:" + spritePath);
        }
    }
}
