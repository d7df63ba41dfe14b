/*
 * WaitTime seconds after Start, spawns one AddParticle clone as a child. The clone is offset by
 * its prefab position, and this object is then turned once about the world up axis. The object
 * needs a parent transform, because both the angle and the sign come from the parent's rotation.
 */
using UnityEngine;

public class Particle : MonoBehaviour 
{
    bool IsCreate = false;
    public float WaitTime = 0.0f;
    float StartTime = 0.0f;
    Transform localtrans;

    void Start() {
        this.StartTime = Time.time + this.WaitTime;
        this.localtrans = this.transform;
    }

    void Update() {
        //일정시간 지나면 추가 파티클 연결!
        if (this.IsCreate == false && Time.time > this.StartTime)
        {
            this.IsCreate = true;
            GameObject sPart = (GameObject)GameObject.Instantiate(AddParticle);
            // Instantiate without a parent, so localPosition is still the prefab's own position.
            // That position is copied here as an offset before reparenting.
            Vector3 vPos = new Vector3(sPart.transform.localPosition.x, sPart.transform.localPosition.y, sPart.transform.localPosition.z);
            sPart.transform.parent = this.transform;
            sPart.transform.position = this.transform.position + vPos;            
            // Quaternion.Angle gives 0 to 180 degrees. For example, an identity local rotation
            // under a parent with a yaw of 270 gives 90, and because 270 > 180 the object turns
            // +90 degrees; a yaw of 90 would turn it -90 degrees.
            float rotation = Quaternion.Angle(localtrans.localRotation, this.transform.parent.rotation);
            if (this.transform.parent.rotation.eulerAngles.y > 180)
            {
                this.transform.RotateAround(this.transform.position, Vector3.up, rotation);
            }
            else
            {
                this.transform.RotateAround(this.transform.position, Vector3.up, -rotation);
            }
        }
    }

    public GameObject AddParticle;
}
