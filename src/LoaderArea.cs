/*
 * Turns the tilt of a loader's shovel into a 0–1 dump amount. Each frame that amount sets the snow
 * particle systems' speed, size and emission, and drains the linked pit at a matching rate. Update
 * computes the angle first, then updates the particles, which also sets currentDownSpeed, and only
 * then moves the pit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoaderArea : MonoBehaviour {

    public List<ParticleSystem> shovelSnowParticleSystem = new List<ParticleSystem>();
    public PitArea pitArea;
    public bool inDumpArea;
    public bool showSnowOutSideDumpArea = true;
    public float currentAngle;
    public Transform shovelPlane;
    public Vector3 shovelPlaneForward;

    public float shovelDownPercent;
    public float currentDownSpeed;
    public Vector2 valueDownSpeedRange = Vector2.one;

    public List<Vector2> shovelSnowSpeedRanges = new List<Vector2>();
    public List<Vector2> shovelSnowSizeRanges = new List<Vector2>();
    public List<Vector2> shovelSnowEmittionRange = new List<Vector2>();
    public List<Transform> loaderLimitPoints = new List<Transform>();
    public bool isCheckStone;
    public GameObject Partices;
    public RCCCarControllerV2 car;

    // Start is called before the first frame update
    void Start() {
        UpdateSnowParticle(0);
    }
    private void Awake()
    {
        car = transform.root.GetComponent<RCCCarControllerV2>();
    }
    // Update is called once per frame
    void Update() {
        CaculateShovelAngle();
        // Particles run at the shovel amount inside the dump area, or outside it while the pit
        // still holds snow. Otherwise the particles and the drain rate drop to the range minimums.
        if (inDumpArea || (showSnowOutSideDumpArea && pitArea.value > 0))
            UpdateSnowParticle(shovelDownPercent);
        else
            UpdateSnowParticle(0);

				// MoveStep scales by frame time, so a currentDownSpeed of 0.5 empties a full pit
				// in two seconds.
				pitArea.MoveStep(-currentDownSpeed);
		}

    public void isShowPartices()
    {
        Partices.SetActive(false);
    }

    public void CaculateShovelAngle()
    {
        shovelPlaneForward = shovelPlane.forward;
        currentAngle = Vector3.Angle(Vector3.up, shovelPlaneForward);
        // Example: a forward tilted 30° above horizontal gives an angle of 60, then -30, so the
        // percent is 0. Tilted 30° below, it gives 120, then 150, which is clamped to a percent of
        // 1.
        if (shovelPlaneForward.y > 0)
        {
            currentAngle -= 90f;
        }
        else
        {
            currentAngle = 360 - currentAngle - 90f;
        }
        shovelDownPercent = Mathf.Clamp01(currentAngle / 90f);
    }
    /// <summary>
    /// Each particle system reads the range at the same index in all three range lists, so those
    /// lists need at least as many entries as there are systems.
    /// </summary>
    public void UpdateSnowParticle(float percentValue)
    {
        currentDownSpeed = GetPercentValue(valueDownSpeedRange, percentValue);
        for (int index = 0; index < shovelSnowParticleSystem.Count; index++)
        {
            shovelSnowParticleSystem[index].startSpeed = GetPercentValue(shovelSnowSpeedRanges[index], percentValue);
            shovelSnowParticleSystem[index].startSize = GetPercentValue(shovelSnowSizeRanges[index], percentValue);
            shovelSnowParticleSystem[index].emissionRate = GetPercentValue(shovelSnowEmittionRange[index], percentValue);
        }
    }

    public static float GetPercentValue(Vector2 targetVector, float targetPercent)
    {
        return Mathf.Lerp(targetVector.x, targetVector.y, targetPercent);
    }
}
