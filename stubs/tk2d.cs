// Stand-in for the 2D Toolkit sprite package: a plain stand-in of its renderer, with only the
// members that the scripts call. There is no art: a sprite is known by its name, so that the host
// can print it.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    /// <summary>The sprite collection's names; each name asked for is a blank placeholder in it.</summary>
    static readonly List<string> collection = new List<string>();
    public Color color = new Color(1, 1, 1, 1);
    public int spriteId = -1;

    public string spriteName { get { return spriteId >= 0 ? collection[spriteId] : null; } }

    public int GetSpriteIdByName(string name)
    {
        if (!collection.Contains(name))
        {
            collection.Add(name);
        }
        return collection.IndexOf(name);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    /// <summary>The text on screen: what was last committed.</summary>
    public string shown = "";

    public void Commit()
    {
        shown = text;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string playing;
    public float ClipFps;

    public void Play(string clipName)
    {
        playing = clipName;
    }
}
