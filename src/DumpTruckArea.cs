/*
 * Tests whether world points lie inside any of several boxes and drives snow particle settings
 * from a 0–1 value. Each box is a consecutive pair of corner transforms, cached in this object's
 * local space at Start. isPointInRange is the base test. The two loader checks apply it to every
 * limit point of a LoaderArea: one requires all points inside, the other requires none inside.
 * Start must run before any range query, because the local corner list is filled only there.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class DumpTruckArea : MonoBehaviour
{

    /// <summary>
    /// Read in pairs: isPointInRange takes entries i and i+1 for each even i as the two corners of
    /// one box.
    /// </summary>
    public List<Transform> boardPointPairs = new List<Transform>();
    public List<Vector3> boardPointLocalPointPairs = new List<Vector3>();
    public List<ParticleSystem> shovelSnowParticleSystem = new List<ParticleSystem>();
    public List<Vector2> shovelSnowSpeedRanges = new List<Vector2>();
    public List<Vector2> shovelSnowSizeRanges = new List<Vector2>();
    public List<Vector2> shovelSnowEmittionRange = new List<Vector2>();

    public PitArea pitArea;
    public Transform testPosint;
    public Transform transfer;


    [ContextMenu("TestPointRange")]
    public void TestPointRange()
    {
        Debug.Log("is In Range "+ isPointInRange(testPosint));
    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < boardPointPairs.Count; i++)
        {
            // Corners are converted once, so later moves of the corner transforms relative to this
            // object are not reflected in the cached list.
            boardPointLocalPointPairs.Add(transform.InverseTransformPoint(boardPointPairs[i].position));
        }
    }



    public bool isPointInRange(Transform targetPoint)
    {
        // The target is converted into the same local space as the cached corners so both sides of
        // the comparison agree.
        var localPosition = transform.InverseTransformPoint(targetPoint.position);
        bool InRange = false;
        // Stops at the first pair that contains the point; with no pairs the result stays false.
        for (int i = 0; i < boardPointPairs.Count; i += 2)
        {
            if (ExtensityMethodLibrary.ExtensityMethod.IsInRangeWithCheck(localPosition, boardPointLocalPointPairs[i], boardPointLocalPointPairs[i + 1], true))
            {
                InRange = true;
                break;
            }
        }
        return InRange;
    }


    /// <summary>
    /// True only if every limit point lies in some box; the loop keeps going after a miss, and an
    /// empty limit list gives true.
    /// </summary>
    public bool isLoaderShovelInRange(LoaderArea shovelArea)
    {
        bool isAllInRange = true;
        for (int i = 0; i < shovelArea.loaderLimitPoints.Count; i++)
        {
            if (isPointInRange(shovelArea.loaderLimitPoints[i]))
            {

                continue;

            }
            isAllInRange = false;
        }
        return isAllInRange;
    }

    /// <summary>
    /// True only if no limit point lies in any box, also true for an empty list, so both loader
    /// checks are false when the shovel straddles the edge.
    /// </summary>
    public bool isLoaderShovelAllNoInRange(LoaderArea shovelArea)
    {
        bool isAllNoInRange = true;
        for (int i = 0; i < shovelArea.loaderLimitPoints.Count; i++)
        {
            if (isPointInRange(shovelArea.loaderLimitPoints[i]))
            {
                isAllNoInRange = false;
            }
            else
            {

            }
        }
        return isAllNoInRange;
    }


    public void ToggleSnowParticles(bool flag)
    {

    }
    public void UpdateSnowParticle(float percentValue)
    {
        // The three range lists are indexed with the same i as the particle list, so each must be
        // at least as long as it.
        for (int i = 0; i < shovelSnowParticleSystem.Count; i++)
        {
            shovelSnowParticleSystem[i].startSpeed = LoaderArea.GetPercentValue(shovelSnowSpeedRanges[i], percentValue);
            shovelSnowParticleSystem[i].startSize = LoaderArea.GetPercentValue(shovelSnowSizeRanges[i], percentValue);
            shovelSnowParticleSystem[i].emissionRate = LoaderArea.GetPercentValue(shovelSnowEmittionRange[i], percentValue);
            // Only stopped or paused systems are started, so calling this every frame leaves
            // running systems alone.
            if (!shovelSnowParticleSystem[i].isPlaying)
            {
                shovelSnowParticleSystem[i].Play();
            }
        }
    }

    public void ToggleTransfer(bool flag)
    {
        // A missing transfer object is ignored.
        if (transfer != null)
        {
            transfer.gameObject.SetActive(flag);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
