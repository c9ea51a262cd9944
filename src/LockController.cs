/*
 * On Start, hides lock i for each key Train0 to Train2 saved as 1 in PlayerPrefs; a missing key
 * reads 0 and leaves the lock shown.
 */
using UnityEngine;

public class LockController : MonoBehaviour
{
    [SerializeField] GameObject[] Locks;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Train0") == 1)
        {
            Locks[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Train1") == 1)
        {
            Locks[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Train2") == 1)
        {
            Locks[2].SetActive(false);
        }
    }

}
