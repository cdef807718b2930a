/*
 * Component with empty Start and Update and a static GameObject field.
 */
using UnityEngine;

public class mainUI : MonoBehaviour
{
    static GameObject gNetObj;

    void Start()
    {
    }

    void Update()
    {
    }
}
