using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class DoTweenScaleAnim : MonoBehaviour
{

    public float initScale;
    public float endScale;
    public float duration;
    public float delay;
    public Ease easeType;
    
    public bool isLoop;
    public float loopDuration;
    public float loopEndScale;

    void OnEnable()
    {
        TweenerCore<Vector3, Vector3, VectorOptions> tweener = null;
        
        // The scale is reset on each enable so the tween always starts from initScale, and a
        // tween left running from before is killed first.
        transform.DOKill();
        transform.localScale = new Vector3(initScale, initScale, initScale);

        if (!isLoop)
        {
            tweener = transform.DOScale(endScale, duration);

            tweener.SetDelay(delay);
            tweener.SetEase(easeType);
        }
        else
        {
            tweener = transform.DOScale(endScale, duration);
            tweener.SetDelay(delay);
            tweener.SetEase(easeType);
            // After the main tween, a second tween scales to loopEndScale once; it does not
            // repeat.
            tweener.OnComplete(() =>
            {
                transform.DOScale(loopEndScale, loopDuration);
            });
        }
        
    }

    void OnDestroy()
    {
        transform.DOKill();
    }

}
