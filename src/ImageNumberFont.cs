/*
 * Maps each character to a sprite by the first letter of the sprite's name, so a string can be
 * turned into an array of sprites. Start builds the lookup only when refreshSpriteArray is set;
 * otherwise every lookup returns null until UpdateSourceSpriteArray runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour {
    
	public List<Sprite> sourceSpriteArray;
    private Dictionary<char, Sprite> sourceSpriteDictionary = new Dictionary<char,Sprite>();

    public bool refreshSpriteArray = true;

	void Start () {
        if (refreshSpriteArray)
        {
            UpdateSourceSpriteArray();
        }
	}

    #region SpriteSearch

    [ContextMenu("UpdateSourceSpriteArray")]
    void UpdateSourceSpriteArray()
    {
        sourceSpriteDictionary.Clear();
        for (int i = 0; i < sourceSpriteArray.Count; ++i)
        {
            // Only the first sprite for each leading character is kept and later duplicates are
            // skipped, so list order decides which sprite wins.
            if (sourceSpriteDictionary.ContainsKey(sourceSpriteArray[i].name[0]) == false)
            {
                sourceSpriteDictionary.Add(sourceSpriteArray[i].name[0], sourceSpriteArray[i]);
            }
        }
    }

    [ContextMenu("SortNumberSprite")]
    public void SortNumberSprite()
    {
        sourceSpriteArray.Sort((a, b) => { return string.Compare(a.name, b.name); });
    }

    public Sprite GetSourceSprite(char targetChar)
    {
        if (sourceSpriteDictionary.ContainsKey(targetChar))
        {
            return sourceSpriteDictionary[targetChar];
        }
        return null;
    }

    public Sprite[] GetSourceSprite(string targetStr)
    {
        List<Sprite> targetSpriteArray = new List<Sprite>();

        for (int i = 0; i < targetStr.Length; ++i)
        {
            // A character with no sprite adds a null entry, so the result always has one element
            // per character.
            targetSpriteArray.Add(GetSourceSprite(targetStr[i]));
        }

        return targetSpriteArray.ToArray();
    }
    #endregion

    
}
