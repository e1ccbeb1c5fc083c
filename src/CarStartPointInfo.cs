/*
 * Holds two scene object references for a car start point, filled in through the inspector.
 */
using UnityEngine;

public class CarStartPointInfo : MonoBehaviour
{
    public GameObject parkArea;
    public GameObject parkArea_Besides;


}
