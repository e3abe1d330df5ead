using UnityEngine;

[System.Serializable]
public class SparksOn : MonoBehaviour {
	
	public WheelCollider wCol;
	public GameObject SparksFx;
	
	public virtual void Update () {
		
		
		//turns vfx on to create "tracks" when grounded
		if( wCol.isGrounded )
			SparksFx.SetActive( true );
		else
			SparksFx.SetActive( false );
		
	}


	public virtual void Main() {}
}
