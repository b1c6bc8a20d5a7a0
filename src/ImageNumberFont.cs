/*
 * Maps characters to sprites through two parallel lists: the sprite for a character sits at that
 * character's index in keyString. A string becomes one sprite per character, in order, with null
 * for characters not found in keyString.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour
{
    public bool refreshSpriteArray = true;
    public List<Sprite> sourceSpriteArray;
    public List<char> keyString = new List<char>();

    // Use this for initialization
    void Start()
    {

    }

    [ContextMenu("SortNumberSprite")]
    public void SortNumberSprite()
    {
        // Orders the sprites by name so their positions can be matched against keyString.
        sourceSpriteArray.Sort(
            (a, b) =>
            {
                return string.Compare(a.name, b.name);
            }
        );
    }

    public Sprite GetSourceSprite(char targetChar)
    {
        if (keyString.Contains(targetChar))
        {
            return sourceSpriteArray[keyString.IndexOf(targetChar)];
        }

        return null;
    }

    public Sprite[] GetSourceSprite(string targetStr)
    {
        List<Sprite> resultSpriteList = new List<Sprite>();

        for (int i=0;i< targetStr.Length;i++)
        {
            resultSpriteList.Add(GetSourceSprite(targetStr[i]));
        }

        return resultSpriteList.ToArray();
    }
}
