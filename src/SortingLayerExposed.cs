/*
 * A MonoBehaviour whose Start and Update hooks contain no statements.
 */
using UnityEngine;

public class SortingLayerExposed : MonoBehaviour
{
    void Start()
    {
    }
    
    void Update()
    {
    }
}
