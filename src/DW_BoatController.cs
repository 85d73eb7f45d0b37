/*
 * Holds the tuning values and runtime state for a boat as inspector-exposed fields, and makes one
 * instance reachable through a static accessor. Awake registers the component as that instance and
 * points body at its own transform.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Unity adds a Rigidbody when this component is added, and will not let the Rigidbody be removed
/// while this component is attached.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DW_BoatController : MonoBehaviour
{
    public float shakvalue = 5;
    public float shakeSpeed = 10;
    public Transform body;
    public float MovementSpeed = 1400;
    public float deathHitRelativeVelocity = 10;
    public Vector2 boatNormalPositionHeighLimit = new Vector2(-3, 0.25f);
    public float minHitSoundSpeed = 2;
    public float movementSpeedMax = 100f;
    public float moveAddSpeed = 10f;
    public float RotationSpeed = 20f;
    public float minRoatationMoveSpeed = 1f;
    public float onBrakeMotorScale = 1;
    public Vector3 currentPosition;
    public float maxPitch = 1.5f;
    public float lowPitch = 0.5f;
    public float addPitchSpeed = 1f;
    public int currentCameraIndex = 0;
    public SmoothFollow shipCamera;
    public float shakenowtime = 0f;

    public float speedPercent;
    public float motodir;
    public float ctrldir = 0;
    public bool onBrakeState;

    private float brakeAdvance;
    public AudioSource motosound;
    public AudioSource hitSound;

    public float resetSpeedTime;

    public Collider currentCameraTrigger;

    public Vector2 startLiftLimit;

    public ParticleSystem waterWaveTrail;
    public ParticleSystem waterWaveBack;

    /// <summary>
    /// Shared by every instance, so only the most recently awakened one is kept.
    /// </summary>
    private static DW_BoatController instance = null;


    /// <summary>
    /// Returns null until some instance's Awake has run.
    /// </summary>
    public static DW_BoatController GetSingle()
    {
        return instance;
    }
	void Awake () {
        instance = this;
        // Any body assigned in the inspector is replaced here by this object's own transform.
        body = transform;
	}

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }


  

}
