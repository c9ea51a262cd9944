/*
 * Each frame, copies obj's world position onto this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PosSync : MonoBehaviour
{
    public Transform obj;
    private void Start()
    {
    }
    void Update()
    {
        transform.position = obj.position;
    }
}
