/*
 * Declares a MonoBehaviour component that currently has no fields or behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class WaterFollowCtrl : MonoBehaviour
{
}
