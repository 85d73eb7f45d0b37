using UnityEngine;

public class ribodyTest : MonoBehaviour {
    public float upf = 20;
    public float ff =21;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.UpArrow))
        {
             
        }
	}
    /// <summary>
    /// Constant forward and upward force every physics step, with the speed logged each step.
    /// </summary>
    void FixedUpdate()
    {
        rigidbody.AddForce(transform.forward * ff);
        rigidbody.AddForce(Vector3.up * upf);
  
        Debug.Log(rigidbody.velocity.magnitude);
    }
}
