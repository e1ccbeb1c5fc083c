/*
 * Checkpoint marker whose RecordPos hands CarParkGameRule a reset pose, and which draws its mesh
 * as a colored gizmo in the editor.
 */
using UnityEngine;

public class RecordPosition : MonoBehaviour 
{
    public Vector3 pos;
    public Vector3 rota;

    public Color color;
    public Mesh mesh;

    public LayerMask triggerLayer = -1;

    void OnTriggerEnter(Collider coll)
    {

    }


    public void RecordPos(Transform target)
    {
        // Raised 2 units above the marker, facing the target's yaw with the marker's own pitch and
        // roll.
        pos = new Vector3(this.transform.position.x, this.transform.position.y + 2f, this.transform.position.z);
        rota = new Vector3(this.transform.eulerAngles.x, target.eulerAngles.y, this.transform.eulerAngles.z);

        CarParkGameRule.single.resetPosition = pos;
        CarParkGameRule.single.resetAngle = rota;


    }
	void OnDrawGizmos() 
	{
        Gizmos.color = this.color;
        if (mesh)
        {
            Gizmos.DrawMesh(this.mesh, transform.position, transform.rotation, transform.localScale);
        }

	} 
}
