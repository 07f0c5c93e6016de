using UnityEngine;

public class SelfRotation : MonoBehaviour 
{
	public float fXRotAngle;
	public float fYRotAngle;
	public float FZRotAngle;

	// Use this for initialization
	void Start () 
    {
    }
	
    // Update is called once per frame
	void Update () 
    {
        transform.Rotate(new Vector3(fXRotAngle, fYRotAngle, FZRotAngle));
	}
}
