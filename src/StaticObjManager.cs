/*
 * Attaches StaticObjCtrl to each direct child, one child per frame, so each child's Start runs
 * after its component is added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StaticObjManager : MonoBehaviour
{
    IEnumerator Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.AddComponent<StaticObjCtrl>();
            yield return null;
        }
    }
}
