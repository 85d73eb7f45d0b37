using UnityEngine;

public class ArrowCtrl : MonoBehaviour
{
    /// <summary>
    /// Shows or hides every renderer of the arrow, inactive children included.
    /// </summary>
    public void ToggleRenderEnable(bool flag)
    {
        foreach (Renderer arrowRenderer in GetComponentsInChildren<Renderer>(true))
        {
            arrowRenderer.enabled = flag;
        }
    }
}
