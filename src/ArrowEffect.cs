/*
 * Keeps this object at a target's position plus an offset for up to two seconds, holding still
 * while the game is paused, then hands it to MissionPromptCheckManager for recycling.
 */
using UnityEngine;
using System.Collections;

public class ArrowEffect : MonoBehaviour
{
    private Vector3 offsetPos;

    private Transform followTarget;

    private Transform playerTran;

    private float recycleTime = 5;

    public void FollowTarget(Transform target, Vector3 offset)
    {
        offsetPos = offset;
        followTarget = target;
        recycleTime = 2f;
        playerTran = PlayerController.Instance.transform;
        StartCoroutine(Following());
    }

    IEnumerator Following()
    {
        while (followTarget.gameObject.activeInHierarchy && recycleTime > 0)
        {
            while (MonoSingletonBase<GameData>.Instance.IsPause)
            {
                yield return 0;
            }
            // If the target has been reparented directly under the player, the arrow is recycled
            // at once instead of following.
            if (followTarget.parent == playerTran)
            {
                MissionPromptCheckManager.Instace.Recycle(transform);
                yield break;
            }
            transform.localPosition = followTarget.position + offsetPos;
            // The timer only runs down on frames that are not paused.
            recycleTime -= Time.deltaTime;
            yield return 0;
        }
        MissionPromptCheckManager.Instace.Recycle(transform);
    }
}
