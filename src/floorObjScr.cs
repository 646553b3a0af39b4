/*
 * Tracks a stacked floor piece from its first landing. It records the height and time of the first
 * collision, and reports the touched object to playManager when id is above zero. It sends dead
 * once a non-kinematic piece falls one unit below that height. After 1.5 seconds it fades in the
 * shader's cat texture alpha.
 */
using UnityEngine;

[System.Serializable]
public class floorObjScr : MonoBehaviour
{
    public GameObject playMgr;
    public int id;
    public int coll;
    public float collY;
    public float collTime;
    public Rigidbody rb;
    public float catTexAlpha;
    public Renderer rend;

    public virtual void Start()
    {
        this.rend = (Renderer) this.gameObject.GetComponent(typeof (Renderer));
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only the first collision sets the reference height and time; later collisions just raise
        // the count.
        if (this.coll == 0)
        {
            this.collY = this.transform.position.y;
            this.collTime = Time.time;
        }
        ++this.coll;
        if (this.id <= 0)
            return;
        this.playMgr.SendMessage("deadCheck", collision.gameObject);
    }

    public virtual void FixedUpdate()
    {
        if (this.coll <= 0)
            return;
        // Runs on every physics step while the condition holds, so dead can be sent more than
        // once.
        if (!this.rb.isKinematic && this.transform.position.y <= this.collY - 1.0)
            this.playMgr.SendMessage("dead");
        if (this.collTime + 1.5 >= Time.time || this.catTexAlpha >= 1.0)
            return;
        // Rises by 2 per second up to a cap of 0.75; starting from 0, it reaches the cap in 0.375
        // seconds.
        this.catTexAlpha += 2f * Time.deltaTime;
        if (this.catTexAlpha > 0.75)
            this.catTexAlpha = 0.75f;
        // rend.material makes a per-object copy, so each piece fades on its own.
        this.rend.material.SetFloat("_CatTexAlpha", this.catTexAlpha);
    }

    public virtual void Main()
    {
        this.playMgr = GameObject.Find("playManager");
        this.rb = (Rigidbody) this.gameObject.GetComponent(typeof (Rigidbody));
    }
}
