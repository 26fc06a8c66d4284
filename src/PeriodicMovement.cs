/*
 * Moves a Rigidbody2D in repeating bursts. Move waits TimePeriod, then over 0.2 s tweens
 * VelocityVector to Speed along the direction to Target, turned by a random angle between
 * LowAngleDegree and TopAngleDegree. Stop then waits MoveDuration and winds the velocity down.
 * Move and Stop start each other in a loop, so with TimePeriod 2 and MoveDuration 1 a burst begins
 * every 3 s. FixedUpdate copies the vector onto the body.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class PeriodicMovement : MonoBehaviour
{
    [SerializeField]
    public Transform Target;
    [SerializeField]
    private Rigidbody2D RB2;

    [SerializeField]
    private MovementInfo _movementInfo;

    [SerializeField]
    private bool TrySetFromInfo = true;

    private Vector3 VelocityVector = Vector3.zero;


    public void StartMoving()
    {
        // Clearing the coroutines first ensures only one Move/Stop loop runs.
        StopMoving();
        StartCoroutine(Move());
    }

    public void StopMoving()
    {
        StopAllCoroutines();
        DOTween.KillAll(this);
        VelocityVector = Vector2.zero;
        RB2.velocity = Vector2.zero;
    }

    private void Start()
    {
        // A Card carrying MovementCardInfo overrides the serialized movement settings.
        if (TrySetFromInfo)
        {
            Card card = GetComponent<Card>();
            if (card)
            {
                MovementCardInfo movementCard = card.GetInfo() as MovementCardInfo;
                if (movementCard)
                {
                    _movementInfo = movementCard.MovementInfo;
                }
            }
        }
        StartMoving();
    }


    IEnumerator Move()
    {
        yield return new WaitForSeconds(_movementInfo.TimePeriod);
        transform.DOKill();


        DOTween.To(
            () => VelocityVector,
            x => VelocityVector = x,
            (Vector3)(((Vector2)Target.position - (Vector2)transform.position).normalized.Rotate(Random.Range(_movementInfo.LowAngleDegree, _movementInfo.TopAngleDegree))
            * _movementInfo.Speed), .2f);
        StartCoroutine(Stop());
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(_movementInfo.MoveDuration);
        // FixedUpdate skips a zero vector, so the body keeps its last velocity until OnComplete
        // zeroes it about 0.2 s later.
        VelocityVector = Vector2.zero;
        DOTween.To(() => VelocityVector,
            x =>
            {
                VelocityVector = x;
            }, Vector3.zero, .2f
            ).OnComplete(() => RB2.velocity = Vector2.zero);
        StartCoroutine(Move());
    }




    private void FixedUpdate()
    {
        // A zero vector leaves the velocity to physics instead of overwriting it each step.
        if (Mathf.Approximately(VelocityVector.x, 0) && Mathf.Approximately(VelocityVector.y, 0))
        {
            return;
        }
        RB2.velocity = VelocityVector;
    }
}
