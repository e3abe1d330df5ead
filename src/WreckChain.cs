/*
 * Holds a chain object and a segment count, defaulting to ten, with empty lifecycle methods.
 */
using UnityEngine;

[System.Serializable]
public class WreckChain : MonoBehaviour {
    public GameObject chain;
    public float segmentNum;

    public WreckChain() {
        segmentNum = 10;
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual void Main() {}
}
