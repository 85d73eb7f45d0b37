/*
 * Puts a loading screen over scene changes. LoadScene either switches scenes at once or
 * instantiates the Loading prefab, fills in its target, type, delay and callback, and keeps it
 * alive across the change. Update counts down loadingDelay, then loadingDelayAfterShowAds, then
 * loadingDelayAfter, starting the scene load through LoadTargetScene and
 * LoadTargetSceneAfterShowAd. After that it tracks progress from the AsyncOperation or from a
 * timed fill. Each frame the progress drives the masks, the percent text and the stepped rotation
 * of the end icons. On completion the callback runs once and the object destroys itself after
 * loadingDestroyInterval.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	/// <summary>
	/// Set by LoadScene to the newest loading instance it creates.
	/// </summary>
	public static Loading currentLoadingObject=null;

    #region 异步加载器
    public RectTransform loadingRoot;        //加载的根节点

    public RectTransform[] maskers;          //加载条的遮罩

    /// <summary>
    /// Each entry gives the start (x) and end (y) local x position of the mask with the same index,
    /// so maskers needs at least as many entries.
    /// </summary>
    public Vector2[] maskerLocalPositionLimit;   //加载条遮罩的位置的限制

    public RectTransform[] fillSlot;             //加载条结尾的旋转的图标

    public Vector2 fillSlotXLocalPositionRepeat; //加载条结尾的旋转的图标的循环条件

    public Text percentText;         //显示加载进度的文本 ( 1-100 )

    public float rotationStepUnit = 45;         //加载条结尾的图标旋转时选择的角度

    /// <summary>
    /// FreshSlot uses this as the rotation speed of the end icons, in degrees per second of
    /// unscaled time.
    /// </summary>
    public float fillSlotXLocalPositionMoveSpeed = 1; //加载条结尾的图标移动的速度

    #endregion



    public float loadingProcessPercent;  //加载进度的百分比

    public string loadingTargetScene;    //加载的目标场景

    public LoadingType loadingType = LoadingType.Async;     //加载的类型

    /// <summary>
    /// Seconds the timed fill takes to go from 0 to 1 when there is no AsyncOperation to read.
    /// </summary>
    public float normalLoadingTime = 1;      //非异步加载场景需要的加载时间

    public AsyncOperation loadingAsyncOperation;    //加载的异步接口

    public bool loadingComplete = false;        //加载是否结束

    public float loadingDestroyInterval = 0.1f;     //加载完成后过度到进入游戏时间

    public float loadingDelay=0.5f;                     //加载完成过度后到进入游戏的延时时间

    public System.Action completeCallBack;

    public bool showInistialAdIntheEndofDelay = true;

    /// <summary>
    /// Counted down only after loadingDelayAfterShowAds reaches zero, and progress tracking waits
    /// while it is positive. LoadTargetScene zeroes it when no ad is requested.
    /// </summary>
    public float loadingDelayAfter=0.25f;

	/// <summary>
	/// Counted down after loadingDelay, and reaching zero starts the actual scene load through
	/// LoadTargetSceneAfterShowAd.
	/// </summary>
	public float loadingDelayAfterShowAds=0.75f;

    private Vector3 tempLocalPosition = new Vector3();

    /// <summary>
    /// Running angle shared by all end icons, which FreshSlot keeps in [0, 360).
    /// </summary>
    private Vector3 tempFillSlotLocalRotation = new Vector3();

    private Vector3 targetFillSlotLocalRotation = new Vector3();

    /// <summary>
    /// Loads the scene named Level followed by GameData.nowLevel on top of the current scene.
    /// </summary>
    private static void LoadLevelAdditive()
    {
        Application.LoadLevelAdditive("Level" + GameData.nowLevel);
    }

    /// <summary>
    /// Uses an async load with a half-second delay and the ad flag set, so the loading prefab is
    /// always created on this path.
    /// </summary>
    public static void LoadLevel()
    {
		LoadScene("Scene",LoadingType.Async,null,0.5f,true);
    }



    public static void LoadScene(string loadingTargetSceneValue,LoadingType loadingTypeValue,System.Action callback=null,float showLoadingDelay=0,bool showInterstialAd=false)
    {
        TimeManager.scale = 1;

        // A Normal load with no ad skips the loading screen entirely, and the callback is not
        // invoked on this path.
        if (loadingTypeValue==LoadingType.Normal&&showInterstialAd==false)
        {
            Application.LoadLevel(loadingTargetSceneValue);
        }
        else
        {


            GameObject loadingObject = (GameObject)Instantiate(Resources.Load("Prefab/Loading"));

            Loading loading = loadingObject.GetComponent<Loading>();

			currentLoadingObject=loading;

            loading.completeCallBack = callback;

            loading.showInistialAdIntheEndofDelay = showInterstialAd;

            loading.loadingDelay = showLoadingDelay;
            loading.loadingTargetScene = loadingTargetSceneValue;
            loading.loadingType = loadingTypeValue;
            loading.loadingProcessPercent = 0;
            loading.loadingComplete = false;

            // Keeps the loading screen alive through the scene switch it is about to trigger, so
            // it can go on drawing and later destroy itself.
            DontDestroyOnLoad(loading.gameObject);

            // With a positive delay nothing starts here. Update counts loadingDelay down and calls
            // LoadTargetScene when it reaches zero.
            if (loading.loadingDelay <= 0)
            {
                loading.Load(loadingTargetSceneValue, loadingTypeValue);
            }
            else
            {

            }
        }
    }

    public void Load(string loadingTargetSceneValue, LoadingType loadingTypeValue = LoadingType.Async)
    {
        if (loadingDelay > 0)
        {

        }
        else
        {
            LoadTargetScene();
        }
    }

    void LoadTargetScene()
    {
        Debug.Log("LoadTargetScene" + Time.unscaledTime);

        // When an ad is requested nothing loads yet. Update waits out loadingDelayAfterShowAds and
        // then calls LoadTargetSceneAfterShowAd.
        if (showInistialAdIntheEndofDelay)
        {
		}
		else
		{
			// Without an ad both follow-up delays are zeroed, so Update goes straight to progress
			// tracking once the load starts here.
			loadingDelayAfter=0;
			loadingDelayAfterShowAds=0;
            LoadTargetSceneAfterShowAd();
		}
    }

    void LoadTargetSceneAfterShowAd()
    {
        Debug.Log("LoadTargetSceneAfterShowAd" + Time.unscaledTime);

        // Only the Async and AdditiveAsync branches store an AsyncOperation. For Normal and
        // Additive, Update falls back to the timed fill.
        if (loadingType == LoadingType.Normal)
        {
            Application.LoadLevel(loadingTargetScene);
        }
        else if (loadingType == LoadingType.Async)
        {
            loadingAsyncOperation = Application.LoadLevelAsync(loadingTargetScene);
        }
        else if (loadingType == LoadingType.Additive)
        {
            Application.LoadLevelAdditive(loadingTargetScene);
        }
        else if (loadingType == LoadingType.AdditiveAsync)
        {
            loadingAsyncOperation = Application.LoadLevelAdditiveAsync(loadingTargetScene);
        }
    }

    void Update()
    {
        if (loadingComplete==true)
        {
            // Uses unscaled time, so the teardown still finishes when the time scale is zero,
            // unlike the scaled delay countdowns below.
            loadingDestroyInterval -= Time.unscaledDeltaTime;
            if (loadingDestroyInterval < 0)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (loadingDelay > 0 || loadingDelayAfter > 0||loadingDelayAfterShowAds>0)
            {
                // The delays run one at a time in this order: loadingDelay, then
                // loadingDelayAfterShowAds, then loadingDelayAfter. Progress tracking starts only
                // when all three are at or below zero.
                if (loadingDelay > 0)
                {
                    loadingDelay -= Time.deltaTime;
                    if (loadingDelay <= 0)
                    {
                        LoadTargetScene();
                    }
                }
                else if (loadingDelayAfterShowAds>0)
                {
                    loadingDelayAfterShowAds-=Time.deltaTime;
                    if (loadingDelayAfterShowAds<=0)
                    {
                        LoadTargetSceneAfterShowAd ();
                    }
                }
                else if (loadingDelayAfter > 0)
                {
                    loadingDelayAfter-=Time.deltaTime;
                }
            }
            else
            {
                // A null operation, as with Normal or Additive loads, takes the timed fill below
                // instead.
                if((loadingType == LoadingType.Async || loadingType == LoadingType.AdditiveAsync) && loadingAsyncOperation!=null)
                {
                    loadingProcessPercent = loadingAsyncOperation.progress;

                    if (loadingAsyncOperation.isDone)
                    {
                        LoadingOperationComplete();
                    }
                }
                else
                {
                   

                    // Grows by deltaTime / normalLoadingTime. For example, with normalLoadingTime
                    // 1 at 60 fps it adds about 1/60 per frame and reaches 1 after about one
                    // second.
                    loadingProcessPercent += ((1 / normalLoadingTime) * Time.deltaTime);

                    if (loadingProcessPercent >= 1)
                    {
                        LoadingOperationComplete();
                    }
                }
                
            }

            // Also runs during the delays, so the bar stays at the current percent, which is 0
            // right after LoadScene.
            FreshPosition(loadingProcessPercent);

            FreshSlot();
        }

        
    }

    void LoadingOperationComplete()
    {
        // Forced to 1 before the guard so the bar always shows full, and the guard makes the
        // callback run only once.
        loadingProcessPercent =1;
        if(loadingComplete)
        {
            return;
        }
        loadingComplete = true;

        if (completeCallBack != null)
        {
            completeCallBack();
        }
    }


    /// <summary>
    /// Splits the overall percent across the masks in order. For example, limits (0,100) and (0,50)
    /// give a total length of 150, and 0.8 of that is 120. The first mask goes to its end at 100,
    /// and the second goes to 0 + 20 = 20. Masks after the one that breaks the loop keep their
    /// previous position.
    /// </summary>
    void FreshPosition(float percentValue)
    {
        float percent = 0;
        float totalLength = 0;

        for (int i = 0; i < maskerLocalPositionLimit.Length; i++)
        {
            totalLength += (maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x);
        }

        percent = totalLength * percentValue;

        for (int i = 0; i < maskerLocalPositionLimit.Length; i++)
        {
            if(percent>(maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x))
            {
                tempLocalPosition = maskers[i].localPosition;
                tempLocalPosition.x = (maskerLocalPositionLimit[i].y );
                maskers[i].localPosition = tempLocalPosition;
                percent -= (maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x);
            }
            else
            {
                tempLocalPosition = maskers[i].localPosition;
                tempLocalPosition.x = (maskerLocalPositionLimit[i].x + percent);
                maskers[i].localPosition = tempLocalPosition;
                break;
            }
        }

        if (percentText != null)
        {
            // FloorToInt rounds down, so 0.999 shows 99% and 100% appears only at exactly 1.
            percentText.text = (Mathf.FloorToInt(percentValue*100)).ToString()+"%";
        }
    }

    void FreshSlot()
    {
        for (int i = 0; i < fillSlot.Length; i++)
        {
            if(fillSlot[i]!=null)
            {
                // Captures the angle before this frame's advance. That copy is snapped, while the
                // accumulator keeps the smooth value.
                targetFillSlotLocalRotation = tempFillSlotLocalRotation;

                // The accumulator is shared, so it advances once for each non-null icon every
                // frame.
                tempFillSlotLocalRotation.z +=  fillSlotXLocalPositionMoveSpeed * Time.unscaledDeltaTime;
                tempFillSlotLocalRotation.z = Mathf.Repeat(tempFillSlotLocalRotation.z, (360));

                // Snaps down to a multiple of rotationStepUnit, giving a ticking rotation. For
                // example, 100 degrees with a step of 45 becomes 2 * 45 = 90.
                targetFillSlotLocalRotation.z = (int)(targetFillSlotLocalRotation.z / rotationStepUnit) * rotationStepUnit ;

                fillSlot[i].localRotation =  Quaternion.Euler(targetFillSlotLocalRotation);
            }
        }
    }
}
