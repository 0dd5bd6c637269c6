/*
 * Loads construct-related art for callers: per-atlas sprite name lists are cached in _spriteCache,
 * while sprites, textures, prefabs and Spine skeletons are passed to GameAssetManager by path.
 * LoadAtlas fills the cache lazily, and the name queries call it first, so they need no prior
 * setup. ReloadAtlas drops one entry and refills it, and Unload empties everything. The
 * renderer-setting methods do not touch the cache; they only build asset paths and return early
 * when the target component is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using PelviRio;
using UnityEngine.Rendering;
using Spine.Unity;

public class ConstructSpriteManager
{
    /// <summary>
    /// Maps atlas name to (sprite name → sprite); an entry, even an empty one, marks that atlas as
    /// already loaded.
    /// </summary>
    private Dictionary<string, Dictionary<string, Sprite>> _spriteCache = new Dictionary<string, Dictionary<string, Sprite>>();
    private Dictionary<string, Sprite> _textureCache = new Dictionary<string, Sprite>();

    public void LoadAtlas(string atlasName)
    {
        // Once an atlas has an entry, later calls never reload it; ReloadAtlas is the way to
        // refresh one.
        if (_spriteCache.ContainsKey(atlasName))
        {
            return;
        }

        // In the editor the atlas is recorded as empty, so GetSpriteNames returns an empty array
        // there.
        if (Application.isEditor)
        {
            _spriteCache[atlasName] = new Dictionary<string, Sprite>();
        }
        else
        {
            string atlasPath = "Atlas/" + atlasName;

            UnityEngine.Object[] sprites = Resources.LoadAll(atlasPath);

            if (sprites != null)
            {
                Dictionary<string, Sprite> spriteMap = new Dictionary<string, Sprite>();

                for (int i = 0; i < sprites.Length; i++)
                {
                    // Exact type check: only objects whose runtime type is Sprite are kept, and a
                    // later sprite with the same name replaces an earlier one.
                    if (sprites[i].GetType() == typeof(Sprite))
                    {
                        spriteMap[sprites[i].name] = sprites[i] as Sprite;
                    }
                }
                _spriteCache[atlasName] = spriteMap;
            }
            else
            {
                _spriteCache[atlasName] = new Dictionary<string, Sprite>();
            }

        }
    }

    public void ReloadAtlas(string atlasName)
    {
        if (_spriteCache.ContainsKey(atlasName))
        {
            // Clearing before removal also empties the dictionary for any caller still holding a
            // reference to it.
            _spriteCache[atlasName].Clear();
            _spriteCache.Remove(atlasName);
        }
        LoadAtlas(atlasName);
    }

    public void LoadSprite(SpriteRenderer spriteRenderer, string atlasName, string spriteName)
    {
        if(spriteRenderer == null)
        {
            return;
        }

        // The atlas path is AtlasAssetPath plus the atlas name, e.g.
        // "Assets/AssetConstruct/Resources/Atlas/Shop" for atlasName "Shop"; the material defaults
        // to MatFacilitySprite.
        GameAssetManager.SetSpriteRendererAtlas(spriteRenderer, AtlasAssetPath + "/" + atlasName, spriteName, "Material/MatFacilitySprite", null);
    }

    public void LoadSprite(SpriteRenderer spriteRenderer, string atlasName, string spriteName, string matName)
    {
        if (spriteRenderer == null)
        {
            return;
        }

        // matName is taken as a file under Material/, so it is passed without that prefix.
        GameAssetManager.SetSpriteRendererAtlas(spriteRenderer, AtlasAssetPath + "/" + atlasName, spriteName, "Material/" + matName, null);
    }

    public void LoadSprite(Image spriteRenderer, string atlasName, string spriteName)
    {
        if (spriteRenderer == null)
        {
            return;
        }

        GameAssetManager.SetImageAtlas(spriteRenderer, AtlasAssetPath + "/" + atlasName, spriteName, "Material/MatFacilitySprite");
    }

    public string[] GetSpriteNames(string atlasName)
    {
        LoadAtlas(atlasName);

        string[] spriteNames = null;

        // LoadAtlas has just guaranteed an entry for this name, so this lookup cannot miss.
        Dictionary<string, Sprite> sprites = _spriteCache[atlasName];
        {
            // Names come out in the dictionary's enumeration order.
            spriteNames = new string[sprites.Count];

            int index = 0;
            foreach (KeyValuePair<string, Sprite> kv in sprites)
            {
                spriteNames[index] = kv.Key;
                index++;
            }
        }
        return spriteNames;
    }

    public string[] GetSpriteNamesWithNone(string atlasName)
    {
        LoadAtlas(atlasName);

        string[] spriteNames = null;

        Dictionary<string, Sprite> sprites = _spriteCache[atlasName];
        {
            // One extra slot holds a fixed placeholder at index 0, so the sprite names start at
            // index 1; an atlas of n sprites returns n + 1 strings.
            spriteNames = new string[sprites.Count + 1];

            spriteNames[0] = "无";

            int index = 1;
            foreach (KeyValuePair<string, Sprite> kv in sprites)
            {
                spriteNames[index] = kv.Key;
                index++;
            }
        }
        return spriteNames;
    }


    public void LoadTexture(SpriteRenderer render, string spriteName)
    {
        LoadTexture(render, spriteName, "MatFacilitySprite");
    }

    public void LoadTexture(SpriteRenderer render, string spriteName, string matName)
    {
        if (render == null)
        {
           return;
        }

        // Textures are looked up by bare name under Texture/Construct/, e.g.
        // "Texture/Construct/Gate" for spriteName "Gate".
        GameAssetManager.SetSpriteRendererTexture(render, "Texture/Construct/" + spriteName, "Material/" + matName, null);
    }

    public void LoadTexture(Image render, string spriteName)
    {
        if (render == null)
        {
            return;
        }

        GameAssetManager.SetImageTexture(render, "Texture/Construct/" + spriteName, "Material/MatFacilitySprite");
    }

    public GameObject LoadModel(string modelName)
    {
        // Builds the full project path to the prefab, so modelName is a bare name without folder
        // or extension.
        string assetPath = "Assets/AssetConstruct/Resources/Prefab/Model/" + modelName + ".prefab";
        GameObject prefabObj = GameAssetManager.LoadPrefab(assetPath);

        // Returns a new instance on every call; the caller owns it.
        GameObject obj = GameObject.Instantiate(prefabObj) as GameObject;
        return obj;
    }

    public SkeletonAnimation LoadSpine(string spineName)
    {
        string assetPath = "Assets/AssetConstruct/Resources/Prefab/Spine/" + spineName + ".prefab";
        GameObject prefabObj = GameAssetManager.LoadPrefab(assetPath);

        GameObject obj = GameObject.Instantiate(prefabObj) as GameObject;
        SkeletonAnimation anim = obj.GetComponent<SkeletonAnimation>();
        // Initializes the skeleton right away so the returned animation can be used before its own
        // Start runs.
        anim.Initialize(false);
        return anim;
    }

    public void Unload()
    {
        // Only forgets cached entries; instances already created by LoadModel or LoadSpine are
        // left alone.
        _spriteCache.Clear();
        _textureCache.Clear();
    }


 

    private static readonly string AtlasAssetPath = "Assets/AssetConstruct/Resources/Atlas";


}
