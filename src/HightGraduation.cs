/*
 * Altitude readout. Each frame it finds GamePlane by name, negates and scales the plane's y into
 * targetPoint.y, and shows the absolute value times showValueScale as text. The text turns red
 * when the plane is below y 0. ReturnNumber builds a coloured number label under numberParent.
 */
using System.Collections;
using UnityEngine;

public class HightGraduation : MonoBehaviour
{
    public tk2dTextMesh speedValueText;
    public GameObject numberParent;
    public GameObject numberMesh;
    private Vector3 targetPoint;
    public string infoHead = "FLYING HEIGHT ";
    public string infoTrail = " M";
    public float gameToWorldScale = 1f;
    public float showValueScale = 1f;
    public float changeSpeed = 100f;
    public float upRage = 130f;
    public float downRage = -109f;
    public float upMax = 137f;
    public float downMax = -109f;
    private ArrayList numers = new ArrayList();

    private void Start()
    {
    }

    private void Update()
    {
        // The negation makes targetPoint.y positive when the plane is below zero. For example, a
        // plane at y -12.7 with a scale of 1 gives 12.7 and red text.
        this.targetPoint.y = -this.gameToWorldScale * GameObject.Find("GamePlane").transform.position.y;

        if (targetPoint.y > 0)
        {
            this.speedValueText.color = new Color(1, 0, 0, 1);
        }
        else
        {
            this.speedValueText.color = new Color(1, 1, 1, 1);
        }

        // The int cast truncates toward zero, so 12.7 is shown as "FLYING HEIGHT 12 M".
        this.speedValueText.text = this.infoHead + ((int)Mathf.Abs(this.targetPoint.y * showValueScale)).ToString() + this.infoTrail;
        this.speedValueText.Commit();
    }

    private tk2dTextMesh ReturnNumber(string num, Vector3 localpoint)
    {
        // Clones numberMesh under numberParent. num must parse as an int; negative values are red
        // and others green.
        tk2dTextMesh textMesh = ((GameObject)Instantiate(this.numberMesh)).GetComponent<tk2dTextMesh>();
        textMesh.gameObject.transform.parent = this.numberParent.transform;
        if (int.Parse(num) < 0)
        {
            textMesh.color = new Color(1f, 0f, 0f, 1f);
        }
        else
        {
            textMesh.color = new Color(0f, 1f, 0f, 1f);
        }
        textMesh.text = num;
        textMesh.Commit();
        textMesh.gameObject.transform.localPosition = localpoint;
        return textMesh;
    }
}
