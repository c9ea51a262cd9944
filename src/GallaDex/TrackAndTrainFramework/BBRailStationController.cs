/*
 * An empty MonoBehaviour that adds only a component type, with no fields or methods.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    public class BBRailStationController : MonoBehaviour
    {
    }
}
