/*
 * Lists FatherLock's children, then for indexes 2 to 5 spawns a Lock copy named PathWay plus the
 * index under FatherLock's parent, which follows child i through PosSync and is hidden when that
 * PathWay key is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockController1 : MonoBehaviour
{
    public Transform FatherLock;
    public GameObject Lock;
    public List<Transform> Locksobj = new List<Transform>();
    // Use this for initialization
    void Start()
    {


        foreach (Transform childTr in FatherLock)
        {
            Locksobj.Add(childTr);
        }
        for (int i = 0; i < 6; i++)
        {
            if (i >= 2)
            {
                //实例化
                GameObject lockOb = Instantiate(Lock);
                // Needs at least six children under FatherLock.
                lockOb.GetComponent<PosSync>().obj = Locksobj[i];
                lockOb.name = "PathWay"+i;
                lockOb.transform.SetParent(FatherLock.parent,false);
                if (PlayerPrefs.GetInt("PathWay" + i) == 1)
                {
                    lockOb.SetActive(false);
                }
            }
        }
    }

}
