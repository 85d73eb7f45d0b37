using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;



/// <summary>
/// Press grows to scaleTarget; release or exit tweens back to oldScale, which is never read from
/// the transform, so it must match the starting scale.
/// </summary>
public class ButtonScaleTween : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    public Vector3 scaleTarget = new Vector3(1.1f, 1.1f, 1.1f);
    public float tweenTime = 0.3f;
	public Ease ease = Ease.OutExpo;//just lets us set ease in the editor

    public Vector3 oldScale = Vector3.one;

	/// <summary>
	/// Empty.
	/// </summary>
	void Start () {
	
	}

    public void OnPointerDown(PointerEventData eventData)
	{
		// SetUpdate(true) runs on unscaled time, so pause or slow motion does not freeze it.
		transform.DOScale(scaleTarget, tweenTime).SetEase(this.ease).SetUpdate(true);//need to use set update so works when time scale changed
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		transform.DOScale(oldScale,tweenTime).SetEase(this.ease).SetUpdate(true);//need to use set update so works when time scale changed
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		transform.DOScale(oldScale, tweenTime).SetEase(this.ease).SetUpdate(true);//need to use set update so works when time scale changed
	}


}
