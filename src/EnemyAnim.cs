/*
 * Death detaches the object from its parent, sets the animator's isDead flag, and destroys the
 * object after 0.8 seconds.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAnim : MonoBehaviour
{
	public Animator aniMaster;
	
	public void Death()
	{
		transform.parent = null;
		aniMaster.SetBool("isDead", true);
		Destroy(gameObject,0.8f);
	}
	
	public void Main()
	{}
}
