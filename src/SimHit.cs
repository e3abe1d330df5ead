using UnityEngine;

[System.Serializable]
public class SimHit : MonoBehaviour {
    //simple one. you can add much more to this
    public float Dmg;

    public SimHit() {
        Dmg = 5;
    }

    /// <summary>
    /// Dmg is sent as the message argument, so any receiver's AddDamage must take a float.
    /// </summary>
    public virtual void Hit() {
        SendMessage("AddDamage", Dmg);
    }

    public virtual void Main() {}
}
