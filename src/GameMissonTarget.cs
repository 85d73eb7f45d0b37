/*
 * Represents one mission target, either a StopPoint landing zone or a FlyPoint to fly near and
 * photograph, chosen by targetName. Start snapshots the transform, deactivates any stopHere child
 * and sets up each type: a FlyPoint dims its material and hides its slip, and a StopPoint gets a
 * light child. Update measures the distance to the plane every frame. For the current FlyPoint it
 * shows the slip only when all looklist entries are visible within range, which FlyUICtrl reads
 * through isRendering; a StopPoint is visible only while isNow. Trigger callbacks set isOver, and
 * Reset restores the snapshot.
 */
using UnityEngine;

public class GameMissonTarget : MonoBehaviour
{
    /// <summary>
    /// Only "StopPoint" and "FlyPoint" have behaviour in this class.
    /// </summary>
    public string targetName = "StopPoint";
    public float flyPointMinDistance = 30f;
    public float flyPointMaxDistance = 3000f;
    public bool isOver;
    public bool isNow;
    /// <summary>
    /// Shared by every target. Each FlyPoint passed raises the bell pitch by 0.1, and nothing here
    /// lowers it again.
    /// </summary>
    public static float pitch = 1f;
    private Vector3 oldRotation;
    private Vector3 oldPosition;
    private Vector3 oldScale;
    private Color oldColor;
    public bool isRendering;
    /// <summary>
    /// Every entry must report isVisible for the target to count as in view.
    /// </summary>
    public LookObj[] looklist;
    public Transform slip;
    public GameObject light;
    public SetPosition setPositionControl;
    public plane targetPlane;
    public float currentDistance;

	/// <summary>
	/// Upper limit on the plane's velocity magnitude for a landing to count.
	/// </summary>
	private const float maxStopSpeed = 42f;
 	
    private void Start()
    {
		// The plane instance must already exist when Start runs, since Update reads its position
		// every frame.
		targetPlane = plane.GetIntance();
        for (int i = 0; i < base.transform.childCount; i++)
        {
            Debug.Log("Game Mission " + base.transform.GetChild(i).name);
            if (base.transform.GetChild(i).name == "stopHere")
            {
                Debug.Log("Delete ");
                base.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Snapshot that Reset restores.
        this.oldPosition = base.transform.position;
        this.oldRotation = base.transform.rotation.eulerAngles;
        this.oldScale = base.transform.localScale;
        if (this.targetName == "FlyPoint")
        {
            // The slip starts at zero scale until the target is in view.
            this.slip.localScale = new Vector3(0f, 0f, 0f);
            if (base.renderer != null)
            {
                this.oldColor = base.renderer.material.color;
                base.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            if (this.slip != null)
            {
                this.slip.gameObject.layer = LayerMask.NameToLayer("MissionFrame");
            }
        }
        if (this.targetName == "StopPoint")
        {
            if (this.light == null)
            {
                // Loads the light prefab from Resources when none is assigned, and places it at
                // the target's local origin.
                this.light = (GameObject)Instantiate(Resources.Load("GamePrafeb/light"));
                this.light.transform.parent = base.transform;
                this.light.transform.localPosition = Vector3.zero;
                this.light.transform.localRotation = Quaternion.identity;
            }
            if (this.light != null)
            {
                // Puts the light and its direct children on the MissionFrame layer; deeper
                // descendants keep their layers.
                this.light.layer = LayerMask.NameToLayer("MissionFrame");
                for (int i = 0; i < this.light.transform.childCount; i++)
                {
                    this.light.transform.GetChild(i).gameObject.layer = this.light.layer;
                }
            }
        }
        if (this.setPositionControl != null && this.targetName == "StopPoint")
        {
            this.setPositionControl.SetTargetLocalPosition();
        }
    }

    private void Update()
    {
        this.currentDistance = Vector3.Distance(this.targetPlane.transform.position, base.transform.position);
        if (this.targetName == "FlyPoint" && this.isNow)
        {
            // Range is exclusive, 30 to 3000 by default. Outside it, isRendering and the slip keep
            // their previous values.
            if (this.currentDistance > this.flyPointMinDistance && this.currentDistance < this.flyPointMaxDistance)
            {
                int visibleCount = 0;
                for (int i = 0; i < this.looklist.Length; i++)
                {
                    if (this.looklist[i].isVisible)
                    {
                        visibleCount++;
                    }
                }
                // All entries must be visible. An empty looklist counts as all visible, since 0
                // equals 0.
                if (visibleCount == this.looklist.Length)
                {
                    this.isRendering = true;
                }
                else
                {
                    this.isRendering = false;
                }
                if (this.isNow && this.isRendering)
                {
                    this.slip.localScale = Vector3.one;
                }
                else
                {
                    this.slip.localScale = Vector3.zero;
                }
            }
        }
        // A StopPoint and its light are scaled to 1 while current and to 0 otherwise, which hides
        // them.
        if (this.targetName == "StopPoint")
        {
            if (this.isNow)
            {
                if (this.light != null)
                {
                    this.light.transform.localScale = Vector3.one;
                }
                base.transform.localScale = Vector3.one;
            }
            else
            {
                if (this.light != null)
                {
                    this.light.transform.localScale = Vector3.zero;
                }
                base.transform.localScale = Vector3.zero;
            }
        }
    }

    public void Reset()
    {
        // A FlyPoint also gets its original material colour back; both types clear isNow and
        // isOver.
        if (this.targetName == "FlyPoint")
        {
            base.transform.position = this.oldPosition;
            base.transform.rotation = Quaternion.Euler(this.oldRotation);
            base.transform.localScale = this.oldScale;
            if (base.renderer != null)
            {
                base.renderer.material.color = this.oldColor;
            }
            this.isOver = false;
            this.isNow = false;
        }
        if (this.targetName == "StopPoint")
        {
            base.transform.position = this.oldPosition;
            base.transform.rotation = Quaternion.Euler(this.oldRotation);
            base.transform.localScale = this.oldScale;
            this.isNow = false;
            this.isOver = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (this.isNow)
        {
            // A landing counts when this target is current, the contact is named landCube, the
            // plane is in Landing state and its speed is below 42. For example, 40 completes it
            // and 45 does not.
            if (this.targetName == "StopPoint" && other.gameObject.name == "landCube" && this.targetPlane.state == PlaneState.Landing)
            {
                if (this.targetPlane.rigidbody.velocity.magnitude < maxStopSpeed)
                {
                    this.isOver = true; 
                }
            }
            // First landCube contact with a current FlyPoint: it turns red, spins to y 3600 (ten
            // turns) over 1 s, then shrinks to zero on x and y after a 1 s delay. A bell plays at
            // the raised pitch, and isOver prevents a repeat.
            if (this.targetName == "FlyPoint" && !this.isOver && other.gameObject.name == "landCube")
            {
                if (base.gameObject.renderer != null)
                {
                    base.gameObject.renderer.material.color = new Color(1f, 0f, 0f, 1f);
                }
                iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
					{
						"y",
						3600,
						"time",
						1
					}));
                iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
					{
						"x",
						0,
						"y",
						0,
						"time",
						0,
						"delay",
						1
					}));
                GameMissonTarget.pitch += 0.1f;
                SoundEffect.PlayEffect("ps_Bell", 1f, GameMissonTarget.pitch, 0);
                this.isOver = true;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Repeats the landing test while the contact lasts, so a plane that enters too fast still
        // completes once it slows below the limit inside the zone.
        if (this.isNow && this.targetName == "StopPoint" && other.gameObject.name == "landCube" && this.targetPlane.state == PlaneState.Landing)
        {
            if (this.targetPlane.rigidbody.velocity.magnitude < maxStopSpeed)
            {
                this.isOver = true;
            }
        }
    }
}
