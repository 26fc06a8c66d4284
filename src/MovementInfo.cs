/*
 * A serializable bundle of movement tuning values: an angle range in degrees, a time period, a
 * speed and a move duration.
 */
using System;

[Serializable]
public class MovementInfo
{
   [UnityEngine.SerializeField] public float LowAngleDegree = -15;
   [UnityEngine.SerializeField] public float TopAngleDegree = 15;
   [UnityEngine.SerializeField] public float TimePeriod     = 1;
   [UnityEngine.SerializeField] public float Speed          = .5f;
   [UnityEngine.SerializeField] public float MoveDuration   = .5f;
}
