/*
 * Drives a snow-clearing attachment. Each frame it moves a snow particle effect beside whichever
 * car is the current target. While the clearer is open, it lays a strip of skidmark between two
 * road-edge points on a timer, caps the car's speed, and shows working particles only while the
 * vehicle moves forward fast enough. Trigger contacts record the touched clearing mission, and
 * they post a notification when a mission area is entered with goods capacity left. ToggleClearer
 * opens or closes the clearer and ends the current strip.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class SnowClearer : MonoBehaviour 
{

    public CarParkGameRule gameRule;
    public RCCCarControllerV2 userCar;
    public ClearMission currentMission;
    public Rigidbody targetRigidbody;
    public Transform snowRoadLeftPoint;
    public Transform snowRoadRightPoint;
    public Transform roadCenterRoot;
    public Transform roadCenter;
    public RCCSkidmarks snowRoadSkidmarks;
    public RCCSkidmarks snowRoadSkidmarksPrefab;
    public LayerMask groundLayer;
    public Transform particlesRoot;
    public ParticleSystem[] particles;

    public Vector3 snowParticleTargetPosition;
    public Vector3 snowParticleLocalOffset;
    public ParticleSystem snowParticle;
    public ParticleSystem snowParticlePrefab;

    public ParticleSystem runPartical;

    public float sweeperParticlesLocalPositionY;

    public bool playParticlesFlag;
    public bool shovelFull;
    public Transform nowSnowTarget;

    [ContextMenu("GetParticles")]
    public void GetParticles()
    {
        particles = particlesRoot.gameObject.GetComponentsInChildren<ParticleSystem>();
    }

    public void Awake()
    {
        // Awake and Start both aim the particle target at this object, so the swap logic in
        // UpdateSnowParticles starts from here.
        nowSnowTarget = transform;
        ConfigureSnowRoad();
        UpdateSnowParticles();
    }

    [ContextMenu("UpdateSnowParticles")]
    public void UpdateSnowParticles()
    {
        // Without the prefab or a game rule with a user car, nothing is placed, and Update returns
        // here every frame.
        if (snowParticlePrefab == null || gameRule == null || gameRule.userCar == null)
        {
            return;
        }

        if (snowParticle == null)
        {
            snowParticle = GameObject.Instantiate(snowParticlePrefab);
        }

        // While the target is this object, a userCar without control moves the target to the
        // rule's user car. While the target is that car, the car losing control moves the target
        // back.
        if (nowSnowTarget == transform)
        {
            if (!userCar.canControl)
            {
                nowSnowTarget = gameRule.userCar.transform;
            }
        }
        else
        {
            if (!gameRule.userCar.canControl)
            {
                nowSnowTarget = transform;
            }
        }

        // The local offset goes to world space through the target's rotation and scale, then is
        // flattened so only its horizontal part shifts the effect. The effect keeps its own
        // height. For example, (0,0,2) on a unit-scale target facing world +x lands 2 units along
        // +x.
        Vector3 offset = nowSnowTarget.transform.TransformVector(snowParticleLocalOffset);
        offset.y = 0;

        snowParticleTargetPosition = nowSnowTarget.transform.position + offset;
        snowParticleTargetPosition.y = snowParticle.transform.position.y;

        snowParticle.transform.position = snowParticleTargetPosition;
    }

    [ContextMenu("ConfigureSnowRoad")]
    public void ConfigureSnowRoad()
    {
        // With the default width 3 and distance 1, the centre sits 1 unit ahead of the root and
        // the edges sit 1.5 units to each side of it.
        roadCenter.position = roadCenterRoot.position + roadCenterRoot.forward * snowRoadforwardDistance;
        snowRoadRightPoint.position = roadCenter.position + roadCenter.right * snowRoadWidth / 2;
        snowRoadLeftPoint.position = roadCenter.position - roadCenter.right * snowRoadWidth / 2;
    }

    public void InitSnowRoadSkidmark()
    {
        // The skidmark object is created only once, and its mark width is the left-to-right
        // distance, which is 3 by default, so strips match the edges that ConfigureSnowRoad
        // places.
        if(snowRoadSkidmarks == null &&  snowRoadSkidmarksPrefab != null)
        {
            snowRoadSkidmarks = Instantiate(snowRoadSkidmarksPrefab);
            snowRoadSkidmarks.transform.SetParent(null, false);
            snowRoadSkidmarks.markWidth = Vector3.Distance(snowRoadLeftPoint.position, snowRoadRightPoint.position);
        }
    }

    void Start()
    {
        nowSnowTarget = transform;
    }

    void Update () 
    {
        UpdateSnowParticles();

        if (inOpen)
        {
            if (snowRoadSkidmarksPrefab != null)
            {
                // ToggleClearer(true) sets the timer to 0, so the first strip comes on the next
                // frame. UpdateSkidMark then reloads the timer, so with the 0.2 default a strip is
                // added about five times a second.
                if (skidMarkIntervalLeft >= 0)
                {
                    skidMarkIntervalLeft -= Time.deltaTime;
                    if (skidMarkIntervalLeft <= 0)
                    {
                        UpdateSkidMark();
                    }
                }
            }

            if (userCar.speed > clearingSpeed)
            {
                // Above clearingSpeed (km/h) the velocity (m/s) is held at clearingSpeed, keeping its direction.
                // With 10 that is about 2.8.
                userCar.Rigidbody.velocity = userCar.Rigidbody.velocity.normalized * clearingSpeed / 3.6f;
            }
        }
        else
        {
            // A closed clearer only clears the flag, because ToggleClearer has already hidden the
            // particles.
            playParticlesFlag = false;
        }
    }
    public void DelayPlayPartical()
    {
        runPartical.gameObject.SetActive (true);
    }
    public void DelayStopPartical()
    {
        runPartical.gameObject.SetActive(false);
    }
    public void ToggleClearer(bool flag)
    {
        if (flag == true)
        {  
            // Opening shows the running particle after 2 seconds. Closing hides it at once and
            // again 2 seconds later, which also hides a delayed show still pending from a recent
            // open.
            Invoke("DelayPlayPartical", 2);
        }
        else
        {
            runPartical.gameObject.SetActive(false);
            Invoke("DelayStopPartical", 2);

        }
        inOpen = flag;


        // Particles go off on every toggle; while the clearer is open, UpdateSkidMark turns them
        // back on once IsInClearProcess holds.
        ToggleParticles(false);

        if (flag)
        {
            skidMarkIntervalLeft = 0;
        }
        else
        {
            // Closing adds one last strip using the previous index. Resetting to -1 makes the next
            // AddSkidMark call pass -1 again.
            if (lastSkidmark != -1)
            {
                AddSkidMark();
            }

            lastSkidmark = -1;
        }
    }


    [ContextMenu("UpdateSkidMark")]
    public void UpdateSkidMark()
    {
        InitSnowRoadSkidmark();
        AddSkidMark();
        playParticlesFlag = IsInClearProcess();
        ToggleParticles(playParticlesFlag);
        skidMarkIntervalLeft = skidMarkInterval;
    }

    private bool IsInClearProcess()
    {
        // Velocity is taken into this object's local space, so z is the speed along its forward
        // axis. Reversing, or moving mostly sideways, keeps z below minSpeed and stops the
        // particles.
        return userCar.canControl && inOpen && transform.InverseTransformVector(targetRigidbody.velocity).z >= minSpeed;
    }

    void AddSkidMark()
    {
        if (snowRoadSkidmarks != null)
        {
            if (lastSkidMarkMinSpeedIndex != -1)
            {
                lastSkidmark = lastSkidMarkMinSpeedIndex;
                lastSkidMarkMinSpeedIndex = -1;
            }

            // Both edge points are dropped to the ground beneath them first. The returned index is
            // stored and passed to the next call.
            lastSkidmark = snowRoadSkidmarks.AddSkidMark(GetGroundPosition(snowRoadLeftPoint.position), GetGroundPosition(snowRoadRightPoint.position), Vector3.up, roadStrength, lastSkidmark);
        }
    }

    public void ToggleParticles(bool flag)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            // Only objects whose state differs are switched, so repeated calls on every strip
            // change nothing when the state already matches.
            if (particles[i].gameObject.activeSelf != flag)
            {
                particles[i].gameObject.SetActive(flag);
            }
        }
    }

    Vector3 GetGroundPosition(Vector3 targetPosition)
    {
        // Searches within detectDistance, 20 by default, using the groundLayer mask value.
        return SetGroundPosition.GetGroundPosition(targetPosition, detectDistance, (int)groundLayer);
    }



    public float minSpeed = 0.2f;
    public float skidMarkInterval = 0.2f;
    public float skidMarkIntervalLeft = 0.2f;
    public float roadStrength = 0.9f;

    public int lastSkidmark = -1;
    public int lastSkidMarkMinSpeedIndex = -1;

    public float detectDistance = 20;

    public float snowRoadWidth = 3;
    public float snowRoadforwardDistance = 1;


    public bool inOpen = true;
    public float clearingSpeed = 10f;
    void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.tag == "Garbage")
        {
            // Garbage colliders are children of a mission object, and currentMission is replaced
            // only when a piece of a different mission is touched.
            if (currentMission == null || currentMission.gameObject != other.transform.parent.gameObject)
            {
                currentMission = other.transform.parent.GetComponent<ClearMission>();
            }
        }

        // Capacity is read from this object's NowGoods on every trigger entry, whatever the
        // collider.
        bool goodsFull = GetComponent<NowGoods>().nowCapacity >= GetComponent<NowGoods>().MaxCapacity;
        if (other.gameObject.tag == "MissionPointAreaTrigger" && !goodsFull)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "LoaderBeginStone");
            // On level 1, two tips are shown each time a mission area is entered with room left.
            if (gameRule.level == 1)
            {
                gameRule.ShowLevelTip(1, 2, 1);
				gameRule.ShowLevelTip (1, 3, 2);
            }
        }

    }
}
