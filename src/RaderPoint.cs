/*
 * Draws one mission target as a blinking dot on the radar. InitPoint must run first, since it sets
 * the sprite and world object that Update uses, and it tints the dot by target type. Each frame
 * the dot fades, is placed from the target's x/z offset to GamePlane, is clamped to range, and
 * hides once the target is over.
 */
using UnityEngine;

public class RaderPoint : MonoBehaviour {
	private tk2dSprite sprite;
	private int alphaDir=1;
	public float range=39;
	public string type="stop";
	GameObject worldObj;
	public float distanceScale=200;
	
	void Start () {
		
	}
	
	void Update () {
		// Alpha changes by 2 per second, so one fade between 0 and 1 takes half a second.
		sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,sprite.color.a+Time.deltaTime*2*alphaDir);
		if (sprite.color.a>=1&&alphaDir==1) {
			alphaDir=-1;
		}
		if (sprite.color.a<=0&&alphaDir==-1) {
			alphaDir=1;
		}
		Vector3 oriposition=new Vector3(0,0,-10);
		// World x/z offsets are divided by distanceScale, so a target 4000 units away at scale 200
		// sits 20 units out.
		oriposition.x=(worldObj.transform.position.x-GameObject.Find("GamePlane").transform.position.x)/distanceScale;
		oriposition.y=(worldObj.transform.position.z-GameObject.Find("GamePlane").transform.position.z)/distanceScale;
		this.transform.localPosition=oriposition;
		float disten=Vector2.Distance(new Vector2(0,0),new Vector2(oriposition.x,oriposition.y));
		if(disten>range)
		{
			// Lerp with range / distance pulls the dot back onto the circle of radius range while
			// keeping its direction.
			Vector2 newP=Vector2.Lerp(new Vector2(0,0),new Vector2(oriposition.x,oriposition.y),range/disten);
			this.transform.localPosition=new Vector3(newP.x,newP.y,-10);
		}
		if (worldObj.GetComponent<GameMissonTarget>().isOver) {
			gameObject.active=false;
		}
	}
	public void InitPoint(GameObject nobj,string ntype){
		type=ntype;
		worldObj=nobj;
		sprite=gameObject.GetComponent<tk2dSprite>();
		if (type=="StopPoint") {
			
			sprite.color=new Color(1,0,0,1);
			 transform.localRotation=Quaternion.Euler(0,0,-nobj.transform.rotation.eulerAngles.y);
		}
		if (type=="FlyPoint") {
			sprite.SetSprite("t_stoppoint");
			sprite.color=new Color(1,1,0,1);
		}
	}
	public void ResetColor()
	{
		if(type=="StopPoint")
		{
			sprite.color=new Color(1,0,0,1);
		}
		if(type=="FlyPoint")
		{
			sprite.color=new Color(1,1,0,1);
		}
	}
}
