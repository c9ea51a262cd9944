/*
 * Renames its own GameObject at Start to the name of trueName.
 */
using UnityEngine;

public class SettingDeleteButton : MonoBehaviour
{
    [SerializeField] private GameObject trueName;

    void Start()
    {
        
        gameObject.name = trueName.name;
    }


}
