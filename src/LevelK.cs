/*
 * Shows the stars needed for chapter id from GameData.levelkstar and hides its lock at start; id
 * must be within 0 to 4.
 */
using UnityEngine;

public class LevelK : MonoBehaviour
{
    public GameObject levelklock;
    public int id;
    public tk2dTextMesh needstarstext;

    private void Start()
    {
        this.needstarstext.text = string.Empty + GameData.levelkstar[this.id];
        this.needstarstext.Commit();
        this.levelklock.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    private void Update()
    {
    }
}
