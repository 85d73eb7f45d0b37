// Stand-in for the 2D Toolkit plug-in: sprites, text meshes and buttons kept as plain state. A
// button is pressed by the host, as a touch on it would press it in the game.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dTiledSprite : tk2dSprite
{
    public Vector2 dimensions;
}

/// <summary>
/// Text changes show once Commit is called.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public string shownText = "";
    public Color color = Color.white;

    public void Commit()
    {
        shownText = text;
    }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public event ButtonHandlerDelegate ButtonPressedEvent;

    public Camera viewCamera;

    /// <summary>
    /// The finger holding the button, or -1.
    /// </summary>
    public int finID = -1;

    /// <summary>
    /// A finger touches the button: ignored while the button is disabled, inactive or scaled to
    /// nothing, as no touch can reach it then.
    /// </summary>
    public void Down(int fingerId)
    {
        Vector3 scale = transform.lossyScale;
        if (!isActiveAndEnabled || scale.x == 0 || scale.y == 0 || finID != -1)
        {
            return;
        }
        finID = fingerId;
        if (ButtonDownEvent != null)
        {
            ButtonDownEvent(this);
        }
    }

    /// <summary>
    /// The finger leaves the button; letting go over it is a press.
    /// </summary>
    public void Up()
    {
        if (finID == -1)
        {
            return;
        }
        finID = -1;
        if (ButtonUpEvent != null)
        {
            ButtonUpEvent(this);
        }
        if (ButtonPressedEvent != null && isActiveAndEnabled)
        {
            ButtonPressedEvent(this);
        }
    }
}
