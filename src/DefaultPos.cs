/*
 * On Start, moves this object to pos's world position with y set to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;


//元素位置修正
public class DefaultPos : MonoBehaviour
{


    public Transform pos;

    void Start()
    {

        Vector3 vecPos = pos.position;
        vecPos.y = 0;
        transform.position = vecPos;
        Debug.Log(" 修正位置");
    }
}
