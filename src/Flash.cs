using UnityEngine;

/// <summary>
/// A full-screen sprite that appears at once and fades out: white for the camera flash, black for
/// the mask.
/// </summary>
public class Flash : MonoBehaviour
{
    public tk2dSprite image;
    public float fadeTime = 0.5f;
    private float alpha;

    public void FlashImage()
    {
        Appear(Color.white);
    }

    public void ShowMask()
    {
        Appear(Color.black);
    }

    private void Appear(Color color)
    {
        alpha = 1;
        image.color = color;
    }

    void Update()
    {
        if (alpha > 0)
        {
            alpha -= Time.deltaTime / fadeTime;
            image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Max(alpha, 0));
        }
    }
}
