// The host's helpers for making scene objects in code, as the engine would load them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Static builders for scene objects. Each returns the GameObject it made or changed, so calls can
/// nest, as in Build.Inactive(Build.Image(...)) for a panel that starts hidden.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject obj = new GameObject(name);
        // With no parent, the object stays at the scene root.
        if (parent != null)
            obj.transform.SetParent(parent.transform);
        // Position is set after parenting and is not a local offset, which is why children in the
        // scenes are given the same coordinates as their parents.
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    public static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    /// <summary>A sprite object; missing art is a blank sprite with a name.</summary>
    public static GameObject Sprite(string name, string sprite, float x, float y, GameObject parent = null, bool enabled = true)
    {
        GameObject obj = Obj(name, parent, x, y);
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        // A null sprite name leaves the renderer with no sprite. Passing enabled false builds the
        // object hidden, as the table's crowns and glows are.
        renderer.sprite = sprite == null ? null : new Sprite(sprite);
        renderer.enabled = enabled;
        return obj;
    }

    /// <summary>A sprite object that takes taps.</summary>
    public static GameObject Tappable(string name, string sprite, float x, float y, GameObject parent = null)
    {
        GameObject obj = Sprite(name, sprite, x, y, parent);
        obj.AddComponent<BoxCollider2D>();
        return obj;
    }

    public static GameObject TextMesh(string name, string text, float x, float y, GameObject parent = null)
    {
        GameObject obj = Obj(name, parent, x, y);
        obj.AddComponent<TextMesh>().text = text;
        obj.AddComponent<MeshRenderer>();
        return obj;
    }

    public static GameObject Text(string name, string text, GameObject parent, float x = 0, float y = 0)
    {
        GameObject obj = Obj(name, parent, x, y);
        obj.AddComponent<Text>().text = text;
        return obj;
    }

    public static GameObject Image(string name, string sprite, GameObject parent, float x = 0, float y = 0)
    {
        GameObject obj = Obj(name, parent, x, y);
        obj.AddComponent<Image>().sprite = sprite == null ? null : new Sprite(sprite);
        return obj;
    }

    /// <summary>A UI button with its image and the listener that the scene wires to it.</summary>
    public static GameObject Button(string name, GameObject parent, UnityAction onClick, float x = 0, float y = 0)
    {
        // The button's image takes its sprite name from the button's own name. A null onClick adds
        // no listener, so a caller such as MenuScenes.CloseButton can wire its own.
        GameObject obj = Image(name, name, parent, x, y);
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddPersistentListener(onClick);
        return obj;
    }

    public static Sprite[] Sprites(params string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        // Sprites keep the order of the names, so index i of the result belongs to names[i].
        for (int i = 0; i < names.Length; i++)
            sprites[i] = new Sprite(names[i]);
        return sprites;
    }
}
