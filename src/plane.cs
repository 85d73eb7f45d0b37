/*
 * Flies and lands a single player aircraft as a state machine over PlaneState, driven by a virtual
 * joystick and the throttle bar of a UI camera spawned in Awake. Update scales the wheels with
 * altitude, sets the rigidbody velocity from flySpeed and fallSpeed in flight or drives the wheel
 * colliders on the ground, and moves between Flight, Landing, Destroying and Destroy on wheel
 * contact, takeoff speed, hit boxes and water. CtrlDeal and LandingCtrl turn input into dirVector
 * and speeds, which FixedUpdate turns into roll and torque. deatroyTime is one timer shared by the
 * crash delay, the touchdown check and the post-crash wait, and Reset restores the pose and state
 * captured in Awake.
 */
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates; 

using poly2tri;
using UnityEngine;

public partial class plane : MonoBehaviour {
    /// <summary>
    /// In flight x is the pitch torque and y the target roll angle in degrees; on the ground y
    /// holds the raw stick x.
    /// </summary>
    public Vector2 dirVector = new Vector2(0, 0);
    /// <summary>
    /// Shared countdown in seconds: the crash-to-explosion delay, the touchdown check (set to 2 on
    /// landing) and the post-explosion wait; Reset puts it back to 1.
    /// </summary>
    public float deatroyTime = 1.0f;
    public Projector planeProjector;
    
    public ThirdCameraCtrl ThirdCamera;
    public int currentViewIndex;
    public string firstViewName;
    public GameObject planeExpEffect;
    public GameObject fireEffect;
    public GameObject waterEffect;
    public PlaneState state;
    /// <summary>
    /// Euler angles whose y is held fixed while landing without steering input, so the plane cannot
    /// yaw on its own; otherwise it follows the transform.
    /// </summary>
    public Vector3 currentRotation;
    public MPJoystick joy;
    public FlyEffect flyEffect;
    public PlaneLandingAi aiControl;

    public string ts_19 = "仰角速度";
    /// <summary>
    /// Scales stick y into pitch torque: 50 with the stick fully forward at 1 gives dirVector.x of
    /// 50.
    /// </summary>
    public float flyYangleSpeed = 50;
    public string ts_18 = "旋转X角速度";
    /// <summary>
    /// Scales stick x into a roll target: 90 with the stick at 0.5 gives a target of -45 degrees.
    /// </summary>
    public float flyXangleSpeed = 90;    
    public string ts_22 = "旋转Z角速度";
    /// <summary>
    /// Yaw torque applied per unit of barState.x in FixedUpdate.
    /// </summary>
    public float flyZangleSpeed = 50; 
   
    public string ts_0 = "飞行速度最大值";
    /// <summary>
    /// Upper clamp for flySpeed under throttle; also divides speed for engine pitch and for the
    /// ground steering limit.
    /// </summary>
    public float flySpeedMax = 60;
    public string ts_16 = "飞行速度最小值";
    public float flySpeedMin = 30;
    public string ts_17 = "飞行加速度";
    /// <summary>
    /// Units per second that flySpeed changes while the throttle is pushed up or down.
    /// </summary>
    public float flyASpeed = 10;
    public string ts_10 = "起飞加速度";
    public float flySpeedAccelerated = 10;
    public string ts_12 = "着陆起飞最大速度(下降时的速度和起飞的速读)";
    /// <summary>
    /// Ground speed at which a landed plane switches back to Flight.
    /// </summary>
    public float landSpeedMax = 80;

    public string ts_1 = "飞行速度(变量不用赋值)";
    /// <summary>
    /// Forward speed the rigidbody velocity is set to each flight frame.
    /// </summary>
    public float flySpeed = 60;
    public string ts_2 = "降落速度(变量不用赋值)";
    /// <summary>
    /// Vertical speed added to the forward velocity in flight; input moves it between downSpeedMax
    /// and upSpeedMax, and takeoff sets it to upSpeedMax.
    /// </summary>
    public float fallSpeed;
    public string ts_3 = "降落时前进速度(刚体速度)";
    public float landingSpeed = 100; 
    public string ts_4 = "降落加速度";
    /// <summary>
    /// Units per second fallSpeed ramps in the throttle direction or back toward 0.
    /// </summary>
    public float fallAccelerated = 10; 
    public string ts_5 = "上升速度最大值";
    public float upSpeedMax = 10; 
    public string ts_6 = "下降速度最大值";
    public float downSpeedMax = -30;
    
    
    public string ts13 = "陆地转向速度";
    public float landAngleSpeed = 10;
    public string ts14 = "最大转角";
    public float maxAngle = 30;
    /// <summary>
    /// Current steering limit, recomputed from speed every landing frame.
    /// </summary>
    public float nowMaxAngle;
    public string ts15 = "碰撞盒列表";
    /// <summary>
    /// Triggers in flight, solid colliders after a crash; Reset clears their ishit flags and makes
    /// them triggers again.
    /// </summary>
    public HitDetect[] hitBoxList;


    public GameObject[] wheelList; //机轮列表
    //车轮的碰撞器
    public WheelCollider bw1;
    public WheelCollider bw2;
    public WheelCollider fw1;
    public WheelCollider fw2;

    public string ts_21 = "前进马达速度";
    /// <summary>
    /// Motor torque on the front wheels while the throttle is up on the ground.
    /// </summary>
    public float fmoto = 15;
    public string ts_23 = "后退马达速度"; 
    /// <summary>
    /// Reverse motor torque applied while the throttle is down on the ground.
    /// </summary>
    public float bmoto = 10;
    public string ts_24 = "前进时刹车扭曲"; 
    /// <summary>
    /// Brake torque used when the throttle is down and the plane still rolls forward.
    /// </summary>
    public float Fbrake = 20;
    

    /// <summary>
    /// Seconds left after takeoff during which CheckLanding ignores wheel contact and FixedUpdate
    /// adds lift.
    /// </summary>
    private float startFlyTime;

    public  FallDetectCtrl fallDtectCube;
    public  FlyUICtrl  uiCamera;
    public  AudioSource flySound;
    /// <summary>
    /// Found by name in Start; when absent, every water check is skipped.
    /// </summary>
    private GameObject water;


    private int flypoinnumber = 1;
    /// <summary>
    /// Set in Awake, so the most recently awakened plane is the one returned.
    /// </summary>
    private static plane _Instance = null;
    public static plane GetIntance()
    {
        return _Instance;
    }



    /// <summary>
    /// Rigidbody speed while this component is enabled; when disabled, the AI controller's target
    /// speed if one is assigned, else 0.
    /// </summary>
    public  float GetSpeed()
    {
        if (enabled)
        {
            return rigidbody.velocity.magnitude;
        }
        else
        {
            if (aiControl != null)
                return aiControl.targetCurrentSpeedValue;
            return 0;
        } 
    }
    /// <summary>
    /// Toggles between first and third person views, doing nothing while the camera is in its
    /// action view.
    /// </summary>
    public void NextCameraView()
    {
        if (ThirdCamera.inActionView)
            return;
        if (ThirdCamera.isfrist)
        {
            ThirdCamera.ChangeThird();
            
        }
        else
        {
              
            ThirdCamera.ChangeFirst();
        }
    }


    public bool IsFirstView()
    {
        return ThirdCamera.isfrist;
    }

    public void InitPlaneState()
    {
        float checkDis = 20;
        RaycastHit hInfo;
         
        if (Physics.Linecast(transform.position, transform.position - Vector3.up * checkDis * 2, out hInfo))
        {
            state = PlaneState.Landing;
        }
        else
        {
            state = PlaneState.Flight;
        }
        currentRotation = transform.localRotation.eulerAngles;
    }

    /// <summary>
    /// Pose and state snapshot taken in Awake and restored by Reset.
    /// </summary>
    private Vector3 oldRotation;
    private Vector3 oldScale;
    private Vector3 oldPosition;
    private PlaneState oldState;
    /// <summary>
    /// Classifies the state before snapshotting it, so Reset returns to the same Flight or Landing
    /// start, and spawns uiCamera, whose barState the control methods read.
    /// </summary>
    void Awake()
    {
        _Instance = this;
        InitPlaneState();
        oldScale = transform.localScale;
        oldPosition = transform.position;
        oldRotation = transform.rotation.eulerAngles;
        oldState = state;
        gameObject.name = "GamePlane";
        // The joystick leaves the plane's hierarchy so it no longer inherits the plane's movement
        // or the zero scale set on destruction, then joins the plane's parent on the ui layer.
        joy.gameObject.transform.parent = null;

        joy.gameObject.transform.position = new Vector3(0.05f, 0.09f, 0);
        joy.gameObject.layer = LayerMask.NameToLayer("ui");
        joy.gameObject.transform.parent = gameObject.transform.parent;


        // The UI camera is spawned from Resources 1000 units below the origin and parented beside
        // the plane.
        GameObject gameui = (GameObject)Instantiate(Resources.Load("GamePrafeb/a_FlyUICamera"), new Vector3(0, -1000, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
        gameui.name = "a_FlyUICamera";
        gameui.transform.parent = transform.parent;
        uiCamera = gameui.GetComponent<FlyUICtrl>();
        uiCamera.istest = false;
        // Clears the global pause flag so Update runs.
        GameData.isStop = false;

        // The chase camera also leaves the plane's hierarchy, so the plane's transform no longer
        // carries it.
        ThirdCamera.gameObject.transform.parent = gameObject.transform.parent;
        GameMissonTarget.pitch = 1;
        
      
    }

    /// <summary>
    /// Returns to the Awake pose and state, leaves first-person view, re-arms hit boxes as
    /// triggers, removes any burning effect and restores physics and the projector.
    /// </summary>
    public void Reset()
    {
        transform.localScale = oldScale;
        transform.position = oldPosition;
        transform.rotation = Quaternion.Euler(oldRotation);
        ThirdCamera.transform.position = transform.position;

        dirVector.y = 0;
        dirVector.x = 0;
        if (IsFirstView())
           uiCamera.ChangeView();
        state = oldState;
        deatroyTime = 1.0f;
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].ishit = false;
            hitBoxList[i].collider.isTrigger = true;
        }
        if (GameObject.Find("frieingEffect"))
            Destroy(GameObject.Find("frieingEffect"));
        fallSpeed = 0;

         // Undoes the kinematic freeze set by the explosion or by Stop.
         rigidbody.isKinematic = false;
        // After a crash planeExpEffect refers to the last spawned explosion, so this clears that
        // instance's particles.
        planeExpEffect.GetComponent<ParticleSystem>().Clear();
        planeProjector.enabled = true;

    }

    void Start()
    {
        if (GameObject.Find("Water"))
        {
            water = GameObject.Find("Water");
        }
        rigidbody.centerOfMass = new Vector3(0.0f, -1.0f, 0);
        if (GameData.isSoundOn)
            flySound.Play();
        // Hit boxes start as triggers; they become solid only after a crash.
        ChangeColliderToHitBox();
    }


    /// <summary>
    /// Turns the throttle bar and stick into speeds and flight targets for the next Update and
    /// FixedUpdate. With fallAccelerated 10, holding the throttle up for 0.5 s from fallSpeed 0
    /// gives 5.
    /// </summary>
    void CtrlDeal()
    {
        if (uiCamera.barState.y == 1)
        {
            fallSpeed += Time.deltaTime * fallAccelerated;
            if (fallSpeed > upSpeedMax)
            {
                fallSpeed = upSpeedMax;
            }
            flySpeed += Time.deltaTime * flyASpeed;
            if (flySpeed > flySpeedMax)
            {
                flySpeed = flySpeedMax;
            }
        }


        if (uiCamera.barState.y == -1)
        {
            fallSpeed -= Time.deltaTime * fallAccelerated;
            if (fallSpeed < downSpeedMax)
            {
                fallSpeed = downSpeedMax;
            }
            flySpeed -= Time.deltaTime * flyASpeed;
            if (flySpeed < flySpeedMin)
            {
                flySpeed = flySpeedMin;
            }
        }


        // With the bar centred fallSpeed steps toward 0 by a fixed amount per frame, so it may
        // stop within one step of 0 rather than reaching it.
        if (uiCamera.barState.y == 0)
        {
            if (fallSpeed > 0)
            {
                fallSpeed -= Time.deltaTime * fallAccelerated;
            }
            if (fallSpeed < 0)
            {
                fallSpeed += Time.deltaTime * fallAccelerated;
            }
        }
        // Negating stick x makes a positive stick x give a negative roll target.
        dirVector.x = flyYangleSpeed * joy.position.y;
        dirVector.y = -flyXangleSpeed* joy.position.x;

        // When the bank already lies between 70 and 120 degrees (or 260 and 290 for the other turn
        // direction), the pitch torque is forced to -350.
        if (dirVector.y > 0)
        {
            if (gameObject.transform.localEulerAngles.z > 70 && gameObject.transform.localEulerAngles.z < 120)
            {
                dirVector.x = -350;
            }
        }
        if (dirVector.y < 0)
        {
            if (gameObject.transform.localEulerAngles.z > 260 && gameObject.transform.localEulerAngles.z < 290)
            {
                dirVector.x = -350;
            }
        }
        
        if (dirVector.y == 0 && dirVector.x == 0 &&
            (gameObject.transform.localEulerAngles.z > 1 || gameObject.transform.localEulerAngles.z < -1))
        {
            dirVector.x = 0; 
            isgoingdir = false;
        }
    }

    /// <summary>
    /// Drives the front wheel colliders on the ground from the throttle bar and stick x.
    /// </summary>
    void LandingCtrl()
    {
        if (uiCamera.barState.y == 1)
        {
            fw1.motorTorque = fmoto;
            fw2.motorTorque = fmoto;
            fw1.brakeTorque = 0;
            fw2.brakeTorque = 0;
        }
        // Throttle down runs the reverse motor: while rolling backwards (velocity over 90 degrees
        // from forward) speed is capped at 14.5 and brakes are released; while still rolling
        // forward the brakes are applied instead.
        if (uiCamera.barState.y == -1)
        {
            if (Mathf.Abs(Vector3.Angle(rigidbody.velocity, transform.forward)) > 90)
            {
                if (rigidbody.velocity.magnitude > 14.5f)
                {
                    rigidbody.velocity = rigidbody.velocity.normalized * 14.5f;
                }
                fw1.brakeTorque = 0;
                fw2.brakeTorque = 0;
            }
            else
            {
                fw1.brakeTorque = Fbrake;
                fw2.brakeTorque = Fbrake;
            }
            fw1.motorTorque = -bmoto;
            fw2.motorTorque = -bmoto;
        }
        // Bar centred: motor off and a fixed brake of 10.
        if (uiCamera.barState.y == 0)
        {
            fw1.motorTorque = 0;
            fw2.motorTorque = 0;
            fw1.brakeTorque = 10;
            fw2.brakeTorque = 10;
        }

        // Stick x is unscaled here, so the 0.01 thresholds form a dead zone; values inside it
        // other than exactly 0 neither steer nor recentre.
        dirVector.y = -joy.position.x;
        // Below speed 200 the stick turns both front wheels at landAngleSpeed degrees per second
        // within plus or minus nowMaxAngle; with 10 and a limit of 15, full lock takes 1.5 s. Only
        // fw1 is checked, and fw2 is copied at the limit.
        if (rigidbody.velocity.magnitude < 200)
        {


            //前轮转向
            //控杆控制
            if (dirVector.y <= -0.01f)
            {   
                fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                fw1.steerAngle += landAngleSpeed * Time.deltaTime;
                if (fw1.steerAngle >= nowMaxAngle)
                {
                    fw1.steerAngle = nowMaxAngle;
                    fw2.steerAngle = nowMaxAngle;
                }
            }
            if (dirVector.y > 0.01f)
            {
                fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
                if (fw1.steerAngle <= -nowMaxAngle)
                {
                    fw1.steerAngle = -nowMaxAngle;
                    fw2.steerAngle = -nowMaxAngle;
                }
            }
            // No input: both wheels step back toward 0 at the same rate, possibly ending within
            // one step of it.
            if (dirVector.y == 0)
            {
                if (fw1.steerAngle > 0)
                {
                    fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                    fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
                }
                if (fw1.steerAngle < 0)
                {
                    fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                    fw1.steerAngle += landAngleSpeed * Time.deltaTime;
                }
            }


        }
        else
        {
            // At speed 200 or more the wheels only recentre.
            if (fw1.steerAngle > 0)
            {
                fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
            }
            if (fw1.steerAngle < 0)
            {
                fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                fw1.steerAngle += landAngleSpeed * Time.deltaTime;
            }
        }
    }


    void OnCollisionEnter(Collision collision)
    {
    }



    /// <summary>
    /// Makes every hit box a solid collider; used after a crash so the wreck collides physically.
    /// </summary>
    [ContextMenu("ChangeHitBoxToCollider")]
    void ChangeHitBoxToCollider()
    {
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].gameObject.collider.isTrigger = false;
        }
    }
    /// <summary>
    /// Makes every hit box a trigger again; called from Start.
    /// </summary>
    [ContextMenu("ChangeColliderToHitBox")]
    void ChangeColliderToHitBox()
    {
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].gameObject.collider.isTrigger = true;
        }
    }

    /// <summary>
    /// Freezes physics and silences the engine; Run undoes both, restarting the sound only when
    /// sound is on.
    /// </summary>
    public void Stop()
    {
        rigidbody.isKinematic = true;
        flySound.Stop();
    }

    public void Run()
    {
        rigidbody.isKinematic = false;
        if (GameData.isSoundOn)
        flySound.Play();
    }

    /// <summary>
    /// The state blocks are separate ifs, so a switch made in one (Flight to Destroying, Landing to
    /// Flight) is handled by a later block in the same frame.
    /// </summary>
    void Update()
    {
        if (GameData.isStop)
        {
            return;
        }
        // Wheels shrink at 5 scale units per second above height 30 and grow back below it, so a
        // full retract or extend takes 0.2 s; all three axes follow the y scale.
        for (int i = 0; i < wheelList.Length; i++)
        {
            if (transform.position.y > 30)
            {
                if (wheelList[i].transform.localScale.y > 0)
                {
                    wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y - Time.deltaTime * 5, wheelList[i].transform.localScale.y - Time.deltaTime * 5, wheelList[i].transform.localScale.y - Time.deltaTime * 5);
                }
                else
                {
                    wheelList[i].transform.localScale = new Vector3(0, 0, 0);
                }
            }
            else
            {
                if (wheelList[i].transform.localScale.y < 1)
                {
                    wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y + Time.deltaTime * 5, wheelList[i].transform.localScale.y + Time.deltaTime * 5, wheelList[i].transform.localScale.y + Time.deltaTime * 5);
                }
                else
                {
                    wheelList[i].transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        CheckFlySoundPitch();

        if (state == PlaneState.Flight)
        {
            if (startFlyTime > 0)
            {
                startFlyTime -= Time.deltaTime;
            }
            // Velocity is set directly rather than by force: forward at flySpeed, with fallSpeed
            // added to world y. Flying level along +z at flySpeed 60 with fallSpeed 10 gives (0,
            // 10, 60).
            rigidbody.velocity = transform.forward * flySpeed;



            Vector3 v = rigidbody.velocity;
            v.y += fallSpeed;
            rigidbody.velocity = v;
            // Input is read after the velocity is set, so it takes effect on the next frame.
            CtrlDeal();
            bool ht;
            Vector3 position;
            IsHitSomeThing(out ht, out position);
            // A hit attaches a burning effect at the hit point, named so it can be found and
            // destroyed later, and starts the crash delay.
            if (ht)
            {
                GameObject frieingEffect = (GameObject)Instantiate(fireEffect);
                frieingEffect.name = "frieingEffect";
                
                frieingEffect.transform.position = position;
                frieingEffect.transform.parent = transform;
                state = PlaneState.Destroying;
                if (IsFirstView())
                    uiCamera.ChangeView();
                SoundEffect.PlayEffect("ps_hit", 1f, 1f,0);
                ChangeHitBoxToCollider();
            }
        }
        // Once deatroyTime (1 s) runs out, the burning effect gives way to an explosion from
        // Resources, the plane is hidden by zero scale and frozen, and a new 1 s wait starts in
        // Destroy.
        if (state == PlaneState.Destroying)
        {
            deatroyTime -= Time.deltaTime;
            if (deatroyTime <= 0)
            {
                Destroy(GameObject.Find("frieingEffect"));
                SoundEffect.PlayEffect("ps_Explo", 1f, 1f, 0);
                // planeExpEffect now refers to this new instance.
                planeExpEffect = (GameObject)Instantiate(Resources.Load("GamePrafeb/CFXM_GroundExplosion"));
                planeExpEffect.transform.position = transform.position;
                planeExpEffect.GetComponent<ParticleSystem>().Play();
                planeProjector.enabled = false;
                transform.localScale = new Vector3(0, 0, 0);
                rigidbody.isKinematic = true;
                flySound.Stop();
                deatroyTime = 1.0f;
                state = PlaneState.Destroy;
            }
        }
        // Counts the post-explosion wait down and holds it at 0.
        if (state == PlaneState.Destroy)
        {
            deatroyTime -= Time.deltaTime;
            if (deatroyTime <= 0)
            {
                deatroyTime = 0;
            }
        }
        if (state == PlaneState.Landing)
        {
            LandingCtrl();

            // Maximum steering shrinks with speed: maxAngle 30 and flySpeedMax 60 give 15 degrees
            // at speed 30 and 0 from 60 up.
            nowMaxAngle = maxAngle * Mathf.Max(0, (1-  (rigidbody.velocity.magnitude/flySpeedMax)));
            // The touchdown timer runs down; once it is out, a front wheel resting on anything
            // outside layer 9 marks the landing as missed.
            deatroyTime -= Time.deltaTime;
            if (deatroyTime < 0)
            {
                if (fw1.isGrounded)
                {
                    WheelHit hit;
                    fw1.GetGroundHit(out hit);
                    if (hit.collider.gameObject.layer != 9)
                    {
                        state = PlaneState.LandMiss;
                    }
                }
            }
            // Reaching landSpeedMax on the ground takes off at full climb rate; startFlyTime of 1
            // s keeps CheckLanding from switching straight back while the wheels still touch, and
            // deatroyTime, used up by the touchdown timer, is the burn delay again.
            if (rigidbody.velocity.magnitude >= landSpeedMax)
            {
                state = PlaneState.Flight;
                if (Tutorial.GetInstance() != null)
                    Tutorial.GetInstance().ShowControlColumn();
                fallSpeed = upSpeedMax;
                startFlyTime = 1.0f;
                deatroyTime = 1.0f;
            }
            bool ht;
            Vector3 position;
            IsHitSomeThing(out ht, out position);
            // Same crash handling as in flight; the Destroying countdown begins next frame, since
            // its block has already run.
            if (ht)
            {
                GameObject frieingEffect = (GameObject)Instantiate(fireEffect);
                frieingEffect.name = "frieingEffect";

                frieingEffect.transform.position = position;
                frieingEffect.transform.parent = transform;
                state = PlaneState.Destroying;
                if (IsFirstView())
                    uiCamera.ChangeView();
                SoundEffect.PlayEffect("ps_hit", 1f, 1f, 0);
                ChangeHitBoxToCollider();
            }
        }



        // On the ground without steering, yaw stays at the stored value while pitch and roll
        // follow physics; otherwise the stored rotation tracks the transform, so the held yaw is
        // the one from the frame before steering stopped.
        if (state == PlaneState.Landing && dirVector.y.FloatEquleZero())
        {
            currentRotation.x = transform.localRotation.eulerAngles.x;
            currentRotation.z = transform.localRotation.eulerAngles.z;
            transform.localRotation = Quaternion.Euler(currentRotation);
        }
        else
        {
            currentRotation = transform.localRotation.eulerAngles;
        }

        // Runs after the state blocks, so touchdown takes effect as Landing on the next frame.
        CheckLanding();
        // A wreck keeps falling until 30 units below the water surface, then is frozen.
        if (state == PlaneState.Destroy)
        {
            if (!rigidbody.isKinematic)
            {
                if (water != null && transform.position.y < water.transform.position.y - 30)
                {
                    rigidbody.isKinematic = true;

                }
            }
        }

        // Sinking below the water surface outside Destroy spawns a splash at the surface above the
        // plane and destroys it; setting Destroy keeps this from firing again.
        if (water != null && transform.position.y < water.transform.position.y && state != PlaneState.Destroy)
        {
            GameObject waterEffecti = (GameObject)Instantiate(waterEffect);
            state = PlaneState.Destroy;
           
            SoundEffect.PlayEffect("ps_Water", 1f, 1f, 0);
            
            if (IsFirstView())
                uiCamera.ChangeView();
            flySound.Stop();
            waterEffecti.transform.position = new Vector3(transform.position.x, water.transform.position.y, transform.position.z);
        }


        // Above height 150 the fly effect runs, below it stops; isStop guards against repeated
        // calls.
        if (transform.position.y > 150)
        {
            if (flyEffect.isStop)
            {
                flyEffect.ShowEffect();
            }
        }
        else
        {
            if (!flyEffect.isStop)
            {
                flyEffect.stopEffect();
            }
        }
    }

    /// <summary>
    /// Pitch is speed / flySpeedMax * 1.2, so 30 of 60 gives 0.6 and 60 gives 1.2. The sound plays
    /// above speed 10 and stops at or below it; nothing changes in Destroy or with sound off.
    /// </summary>
    public void CheckFlySoundPitch()
    {
        if (state != PlaneState.Destroy)
        {
            if (GameData.isSoundOn)
            {
                flySound.pitch = GetSpeed() / flySpeedMax*1.2f;
                if (GetSpeed() > 10.0f)
                {
                    if (!flySound.isPlaying)
                    {
                        flySound.Play(); 
                    }
                }
                else
                {
                    if (flySound.isPlaying)
                    {
                        flySound.Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any grounded wheel turns Flight into Landing with a 2 s touchdown timer in deatroyTime,
    /// unless startFlyTime is still running; returns whether it switched.
    /// </summary>
    bool CheckLanding()
    {
        if (bw1.isGrounded || bw2.isGrounded || fw1.isGrounded || fw2.isGrounded)
        {
            if (state == PlaneState.Flight && startFlyTime <= 0)
            {
                state = PlaneState.Landing;
                deatroyTime = 2;
                return true;
            }
        }
        return false;
    }
    bool isgoingdir;
    /// <summary>
    /// Physics step for flight, using the dirVector that CtrlDeal set in Update.
    /// </summary>
    private void FixedUpdate()
    {
        if (state == PlaneState.Flight)
        {
            // Extra lift is applied only until startFlyTime runs out after takeoff.
            if (startFlyTime > 0)
            {
                rigidbody.AddForce(Vector3.up * fallSpeed);
            }
            
            // Steering while rolled between 90 and 270 degrees replaces the input with a -350
            // pitch torque and a level roll target.
            if (dirVector.y != 0)
            {


                if (gameObject.transform.localEulerAngles.z >= 90)
                {
                    if (gameObject.transform.localEulerAngles.z <= 270)
                    {
                        isgoingdir = true;
                        dirVector.x = -350;
                        dirVector.y = 0;
                    }
                }
            }

            // When no yaw is active and the roll is within 90 degrees of level, steering sets the
            // yaw direction in barState.x: a negative roll target gives 1, a positive one -1.
            if (uiCamera.barState.x == 0)
            {
                if (gameObject.transform.localEulerAngles.z <= 90 || gameObject.transform.localEulerAngles.z >= 270)
                {
                    if (dirVector.y != 0)
                    {
                        if (dirVector.y < 0)
                        {
                            uiCamera.barState.x = 1;
                        }
                        else
                        {
                            uiCamera.barState.x = -1;
                        }
                    }
                }
            }

         
            // The target keeps pitch and heading and takes dirVector.y as roll; each step the
            // Slerp covers a fraction of the remaining turn equal to the step time, 0.02 with a
            // 0.02 s step.
            Quaternion q = Quaternion.Euler(transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, dirVector.y);
            
          gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, q, Time.deltaTime * 1);
            // Torque about local x pitches by dirVector.x; about local y it yaws by barState.x
            // times flyZangleSpeed.
            rigidbody.AddRelativeTorque(dirVector.x, uiCamera.barState.x * flyZangleSpeed, 0);
        }

    }
}
