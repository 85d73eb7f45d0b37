/*
 * Collects into resultImages every Image found in the scene that shows a given sprite, a sprite
 * with a given name, or no sprite. It is run from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageSpriteSearch : MonoBehaviour
{
    public string searchName;
    public Sprite searchTargetSprite;
    public List<Image> resultImages = new List<Image>();

	void Start ()
	{
		
	}
	

	void Update ()
	{
		
	}

    [ContextMenu("SearchImage")]
    public void SearchImage()
    {
        if (searchTargetSprite != null)
        {
            // A set sprite overrides the typed name.
            searchName = searchTargetSprite.name;
        }

        resultImages.Clear();
        List<Image> imageList = GetImageList();

        for (int i = 0; i < imageList.Count; ++i)
        {
            // The null check comes before the name check, so sprite.name is never read on a
            // missing sprite.
            if(imageList[i].sprite == searchTargetSprite || imageList[i].sprite == null || imageList[i].sprite.name == searchName)
            {
                resultImages.Add(imageList[i]);
            }
        }
    }

    public List<Image> GetImageList()
    {
        List<Image> imageList = new List<Image>();

        // FindObjectsOfType returns only active objects.
        imageList.AddRange(GameObject.FindObjectsOfType<Image>());

        return imageList;
    }
}
