/*
 * One level-select button built from UI Images. Start derives the level number from the GameObject
 * name, draws it with digit sprites, and sets the star count and lock state from PlayerPrefs.
 * Level 1 and any level whose level key holds 1 are unlocked, and LevelTimeManager's debug flag
 * unlocks every button. SetGrade is the entry point for the star display, with -1 meaning locked.
 * LevelSelectCtrl.OnLevel reads level and isunlock.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int level = -1;
    public int grade = -1;

    public Button button;
    public bool isunlock;

    public string levelNumFormatHead;
    public List<Sprite> numberSpritArray;
    public Image[] levelNumImage;
    public Image lockLevel;

    public Sprite lightStartSprite;
    public Sprite darkStarSprite;
    public RectTransform starsParent;

    public Image star1;
    public Image star2;
    public Image star3;

    // Use this for initialization
    void Start()
    {
        // Removes the prefix and adds 1. For example, with levelNumFormatHead "L", a name "L4"
        // gives level 5. The remainder must parse as an int.
        level = int.Parse(gameObject.name.Replace(levelNumFormatHead, string.Empty)) + 1;
        SetLevelNumber(level, numberSpritArray);

        if (PlayerPrefs.GetInt("level" + level, 0) == 1 || level == 1)
        {
            SetGrade(PlayerPrefs.GetInt("levelstars" + level, 0));
        }
        else
        {
            SetGrade(-1);
        }
		if (LevelTimeManager.GetInstance().debugVersion) {
			SetUnlock();
		}



    }

    public void SetLevelNumber(int levelnum, List<Sprite> spriteArray)
    {
        int current = levelnum;
        // Writes digits right to left in base spriteArray.Count. With 10 sprites, level 27 and
        // three images: the last image gets 7, the middle 2 and the first 0.
        for (int i = levelNumImage.Length - 1; i >= 0; i--)
        {
            levelNumImage[i].sprite = spriteArray[current % spriteArray.Count];
            current /= spriteArray.Count;
            levelNumImage[i].rectTransform.localScale = Vector3.one;
            levelNumImage[i].SetNativeSize();
        }

        // Leading images showing the zero sprite have their parent hidden, stopping at the first
        // non-zero digit. For level 27 only the first image is hidden.
        for (int i = 0; i < levelNumImage.Length; i++)
        {
            if (levelNumImage[i].sprite == spriteArray[0])
            {
                levelNumImage[i].rectTransform.parent.gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Hides the digits, shows the lock icon and hides the stars.
    /// </summary>
    public void SetLock()
    {
        for (int i = 0; i < levelNumImage.Length; i++)
        {
            levelNumImage[i].rectTransform.localScale = Vector3.zero;
        }

        lockLevel.rectTransform.localScale = Vector3.one;
        isunlock = false;

        starsParent.gameObject.SetActive(false);
    }

    public void SetUnlock()
    {
        isunlock = true;
        
        for (int i = 0; i < levelNumImage.Length; i++)
        {
            levelNumImage[i].rectTransform.localScale = Vector3.one;
        }

        lockLevel.rectTransform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Unlocks first, so a grade of -1 relocks through SetLock. Grades outside -1 to 3 leave the
    /// star sprites unchanged.
    /// </summary>
    public void SetGrade(int targetGrade)
    {
        grade = targetGrade;
        SetUnlock();
        // 图片设定
        switch (grade)
        {
            case -1:
                {
                    // 星星全灭
                    star1.sprite = darkStarSprite;
                    star2.sprite = darkStarSprite;
                    star3.sprite = darkStarSprite;

                    SetLock();
                }
                break;

            case 0:
                {
                    // 星星全灭
                    star1.sprite = darkStarSprite;
                    star2.sprite = darkStarSprite;
                    star3.sprite = darkStarSprite;
                }
                break;

            case 1:
                {
                    // 星星1
                    star1.sprite = lightStartSprite;
                    star2.sprite = darkStarSprite;
                    star3.sprite = darkStarSprite;
                }
                break;

            case 2:
                {
                    // 星星2
                    star1.sprite = lightStartSprite;
                    star2.sprite = lightStartSprite;
                    star3.sprite = darkStarSprite;
                }
                break;

            case 3:
                {
                    // 星星3
                    star1.sprite = lightStartSprite;
                    star2.sprite = lightStartSprite;
                    star3.sprite = lightStartSprite;
                }
                break;
        }

        // A star whose sprite ends up null has its parent deactivated.
        if(star1.sprite == null)
        {
            star1.rectTransform.parent.gameObject.SetActive(false);
        }

        if (star2.sprite == null)
        {
            star2.rectTransform.parent.gameObject.SetActive(false);
        }

        if (star3.sprite == null)
        {
            star3.rectTransform.parent.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Editor action that sorts the digit sprites by name, so index i matches digit i when the
	/// names sort in digit order.
	/// </summary>
	[ContextMenu("SortNumberSprite")]
	public void SortNumberSprite()
	{
		numberSpritArray.Sort((a,b) => string.Compare(a.name, b.name));
	}
}
