/*
 * Runs a conveyor sequence. StartTransmit turns on the camera and blocks car control. Update then
 * scrolls the belt and spawns goods one at a time at StartPoint, pushing each along the belt. When
 * a good leaves this collider, OnCollisionExit sends it toward DropTarget and allows the next
 * spawn. After goodsCount goods, a fade leads to StopTransmit, which restores control and destroys
 * the spawned goods.
 */
using UnityEngine;

public class TransmissionControl : MonoBehaviour
{
	public Camera transmissionCamera;

	public Material belt;
	private Vector2 offset = Vector2.zero;
	public float speed;
	public bool inMoving = false;
	public GameObject[] goodsGameObject;
	public int objectIndex = 0;
	public int goodsCount = 10;
	public GameObject movingGameObject;
	public Vector3 goodslocalPosition;
	public Vector3 velocitySpeed;
	public string goodsName;
	public PhysicMaterial newMaterial;
	private Vector3 localAngle;

	//objects------------------------
	public string[] nameList = new string[] { "Box", "Stone", "Bag", "Pipe"};
	private bool needGoods = true;
	//-------------------------------

    private static TransmissionControl instance = null;
    public static TransmissionControl GetInstance()
    {
        return instance;
    }

	void Awake () 
	{
        // Lifts this object out of its hierarchy to the parent of its root, or to the scene root
        // when the root has no parent.
        transform.parent = transform.root.parent;
	}
	
	#region userMethod01
	private bool hasTransmit;
	public void StartTransmit()
    {
        // hasTransmit is never reset here, so a second call has no effect.
        if (!hasTransmit)
        {
            inMoving = true;
            hasTransmit = true;
            transmissionCamera.gameObject.SetActive(true);
            CarParkGameRule.single.userCar.canControl = false;
        }
    }
	public void StopTransmit()
    {
		inMoving = false;
		transmissionCamera.gameObject.SetActive (false);
		GameObject.Find ("GoodTriger").GetComponent<GoodTriger> ().Show ();
		for (int i = 0; i < goods.Count; i++) 
		{
			Destroy (goods[i]);
		}
		CarParkGameRule.single.userCar.canControl = true;
	}
	#endregion
	void Start () 
	{
		instance = this;
		inMoving = false;
		transmissionCamera.gameObject.SetActive (false);
		belt.mainTextureOffset = offset;
		goodsGameObject = GameObject.FindGameObjectsWithTag ("Goods");
		objectIndex = 0;
		Invoke ("Init", 0.1f); 
	}

	void Init()
	{
		// Runs 0.1 seconds after Start and converts these vectors from local to world space;
		// TransformVector also applies scale.
		velocitySpeed = transform.TransformVector (velocitySpeed);
		localAngle = transform.TransformVector (new Vector3 (0, 0, 340));
	}
	public System.Collections.Generic.List<GameObject> goods = new System.Collections.Generic.List<GameObject>();
	void Update () 
	{
		#region "Transmission of goods"
		if (inMoving == true) {
			offset.x += speed;
			belt.mainTextureOffset = offset;
			// needGoods stays false until the current good leaves the belt collider, so at most
			// one good is pushed at a time.
			if (needGoods) {
				if (objectIndex < goodsCount) {
					needGoods = false;
					// The integer Random.Range returns 0 to 6, so GoodTriger's goods list must
					// hold at least seven entries.
					movingGameObject = GameObject.Instantiate (GameObject.Find("GoodTriger").GetComponent<GoodTriger>().goods[Random.Range(0,7)].gameObject);
					if (transform.FindChild ("StartPoint")) {
						movingGameObject.transform.forward = transform.FindChild ("StartPoint").forward;
						movingGameObject.transform.position = transform.FindChild ("StartPoint").position;
					}
					movingGameObject.SetActive (true);
					movingGameObject.GetComponent<Collider> ().material = newMaterial;
					movingGameObject.transform.parent = transform;
					movingGameObject.transform.parent = null; 
					// The name lets OnCollisionExit tell the belt's current good apart from other
					// objects.
					movingGameObject.gameObject.name = goodsName;

					objectIndex++;
					goods.Add (movingGameObject);
					// With goodsCount 10, the fade starts right after the tenth spawn and passes
					// StopTransmit by name.
					if(objectIndex == goodsCount)
					{
						FadeEffect.DoFade(0.5f, gameObject, "StopTransmit", 0.5f);
					}
				} else { 
					// Once every good has been spawned, clearing this stops the per-frame velocity
					// below.
					movingGameObject = null;
				}
					
			}

			//三个方向的velocity与movingGameObject的运动方向不匹配，使用代码控制
			if (movingGameObject != null){
				// Sets the velocity every frame to 7 along StartPoint's forward with no vertical
				// part, which overrides any fall while the good is on the belt.
				Vector3 v = transform.FindChild ("StartPoint").forward * 7;
				v.y = 0;
				movingGameObject.GetComponent<Rigidbody> ().velocity = v;
			}

		}
		#endregion
	}


	void OnTransmitObject()
	{

	}


	void OnCollisionEnter(Collision collision)
	{
	}
	void OnCollisionExit(Collision collisionInfo)
	{
		if(collisionInfo.gameObject.name == goodsName)
		{

			if (movingGameObject != null) {
				movingGameObject.GetComponent<Rigidbody> ().freezeRotation = false;
				movingGameObject.transform.parent = null; 
				PhysicMaterial pmaterial = new PhysicMaterial ();
				movingGameObject.GetComponent<Collider> ().material = pmaterial;
				movingGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				// The rename stops later exits by the same object from matching goodsName.
				movingGameObject.gameObject.name = "Good";
				Vector3 dir = GameObject.Find("DropTarget").transform.position - movingGameObject.transform.position;
				dir.y = movingGameObject.GetComponent<Rigidbody> ().velocity.y;
				// Keeps the current speed scaled by 0.7, so a good moving at 7 leaves at 4.9
				// toward DropTarget. Its vertical velocity is kept inside the direction before
				// normalizing.
				movingGameObject.GetComponent<Rigidbody> ().velocity = dir.normalized * movingGameObject.GetComponent<Rigidbody> ().velocity.magnitude * 0.7f;
				sendspeed--;
			}
			needGoods = true;
		}
	}

	private float sendspeed = 5;
		
}
