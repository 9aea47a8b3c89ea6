/*
 * Keeps one lazily made instance that caches Resources sprites by name, so each name is loaded
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads sprites from Resources by name, once each.
/// </summary>
public class SpriteManager
{
    private static SpriteManager _instance;
    private Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

    public static SpriteManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpriteManager();
            }
            return _instance;
        }
    }

    public Sprite GetSprite(string _name)
    {
        Sprite sprite;
        // A cached null, from a name Resources did not find or a sprite that has since been
        // destroyed, is loaded again instead of returned.
        if (!mSprites.TryGetValue(_name, out sprite) || sprite == null)
        {
            sprite = Resources.Load<Sprite>(_name);
            mSprites[_name] = sprite;
        }
        return sprite;
    }
}
