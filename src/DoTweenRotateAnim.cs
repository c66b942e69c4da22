/*
 * Rotates this object's transform with DOTween each time the component is enabled, using the
 * inspector's target rotation, duration, delay and ease, and kills the transform's tweens when it
 * is disabled or destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenRotateAnim : MonoBehaviour
{

    /// <summary>
    /// Passed to DORotate as the end rotation in Euler angles, so it is a target and not a rate.
    /// </summary>
    public Vector3 rotateSpeed;

    
    public float duration;
    public float delay;
    public Ease easeType;
    public bool isLoop;
    public float loopDuration;
    
    void Start()
    {

    }

    void OnEnable()
    {
       
        Tweener tweener = null;

        // isLoop repeats forever, adding the rotation on each cycle; not isLoop plays twice from
        // the start.
        if (isLoop)
        {
            tweener = transform.DORotate(rotateSpeed, duration);
            tweener.SetLoops(-1, LoopType.Incremental);
            tweener.SetDelay(delay);
            tweener.SetEase(easeType);
        }
        else
        {
            tweener = transform.DORotate(rotateSpeed, duration);

            tweener.SetLoops(2, LoopType.Restart);
            tweener.SetDelay(delay);
            tweener.SetEase(easeType);
        }
        
    }

    void OnDisable()
    {
        // Killing the tweens here means a later OnEnable starts one fresh tween rather than adding
        // a second to the first.
        transform.DOKill();
    }

    void OnDestroy()
    {
        transform.DOKill();
    }
}
