/*
 * Editor helper that collects the Images in the scene that show a given sprite, matched by
 * reference or by sprite name; when searchTargetSprite is set, its name replaces searchName before
 * the search.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageSpriteSearch : MonoBehaviour
{
    public string searchName;
    public Sprite searchTargetSprite;
    public List<Image> resultImages = new List<Image>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    [ContextMenu("SearchImage")]
    public void SearchImage()
    {
        if (searchTargetSprite != null)
        {
            searchName = searchTargetSprite.name;
        }

        // The previous result is cleared on each search.
        resultImages.Clear();
        List<Image> allImages = GetImageList();
        for (int i = 0; i < allImages.Count; i++)
        {
            // The null test keeps images with no sprite from the name comparison.
            if (allImages[i].sprite == searchTargetSprite || (allImages[i].sprite != null && allImages[i].sprite.name == searchName))
            {
                resultImages.Add(allImages[i]);
            }
        }
    }

    public List<Image> GetImageList()
    {
        List<Image> resultImageList = new List<Image>();

        // FindObjectsOfType skips inactive objects, so images on disabled objects are not found.
        resultImageList.AddRange(GameObject.FindObjectsOfType<Image>());

        return resultImageList;
    }
}
