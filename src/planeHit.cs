using UnityEngine;

public partial class plane
{
    /// <summary>
    /// Reports the first hit box whose HitDetect has been touched, and where that box is.
    /// </summary>
    public void IsHitSomeThing(out bool hit, out Vector3 position)
    {
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            if (hitBoxList[i].ishit)
            {
                hit = true;
                position = hitBoxList[i].transform.position;
                return;
            }
        }
        hit = false;
        position = Vector3.zero;
    }
}
