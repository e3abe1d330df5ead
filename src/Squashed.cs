/*
 * Writes a debug log entry each time this object collides with a collider tagged Enemy.
 */
using UnityEngine;

[System.Serializable]
public class Squashed : MonoBehaviour {
    public Squashed() {
    }

    public virtual void OnCollisionEnter(Collision col) {
        if(col.collider.tag == "Enemy") {
            Debug.Log("Squashed");
        }
    }

    public virtual void Main() {}
}
