/*
 * Logs this object's rotation quaternion once, on Start, to the console.
 */
using UnityEngine;
public class getRotation : MonoBehaviour {
    void Start() {
        Debug.Log("°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°°° : " + transform.rotation);
    }
}
