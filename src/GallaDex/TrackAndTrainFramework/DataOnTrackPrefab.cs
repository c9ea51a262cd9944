/*
 * Holds Inspector-assigned references to a track prefab's prop, lamp and traffic light objects.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    public class DataOnTrackPrefab : MonoBehaviour
    {
        [Header("** HQDTrack Data **")]
        public GameObject HQDTrackProps;
        public GameObject HQDTrackLamps;
        public GameObject HQDTrackTrafficLight;
    }
}
