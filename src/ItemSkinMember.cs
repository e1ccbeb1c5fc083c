/*
 * One skin set: a keep probability, a name and the models that GetNewItem picks from uniformly.
 */
using UnityEngine;



[System.Serializable]
public class ItemSkinMember
{

    public float density = 1;
    public string skinName;
    public GameObject[] skinList;
    
    public GameObject GetNewItem() {
      
       // The integer Range excludes its upper bound, so the index stays within the array.
       return skinList[Random.Range(0,skinList.Length)];
    }

}
