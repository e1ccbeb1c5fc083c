/*
 * Clones the target text, floats the clone upward, then flies it to the scene's FinalPosition
 * object and fades it out before destroying it. PlayAnim starts the chain, and each tween's
 * OnComplete calls the next step (Anim2, then Anim3). All tweens use SetUpdate(true), so they keep
 * running while the game's time scale is zero. The original target is only a template and is never
 * moved.
 */
using UnityEngine;
using DG.Tweening;

public class GetRewardAnim : MonoBehaviour {

    public Transform targetText;
    Transform _targetObj;

    public bool isFirstBuy;
    public float animTime = 2f;
    public float moveUpDistance = 40f;
    /// <summary>
    /// These are fractions of animTime. With the defaults (2s, 0.5, 0.1), the rise takes 1s, the
    /// fade takes 0.2s, and the flight gets the remaining 0.8s.
    /// </summary>
    public float moveUpTimePecent = 0.5f;
    float disappearTimepesent = 0.1f;
    public Ease loopType = Ease.OutExpo;

    public bool isMoneyReward = true;// 是否是金币的奖励
    // Use this for initialization
    void Start()
    {
    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (targetText)
        {
            // The clone is created at the template's pose and put under the template's parent, so
            // it appears in the same place in the same UI.
            _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);
            _targetObj.gameObject.SetActive(true);
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime * moveUpTimePecent)
                .SetUpdate(true).OnComplete(Anim2);
        }
    }

    public void Anim2()
    {
        // For non-money rewards the chain ends after the rise, and no flight or fade follows.
        if(!isMoneyReward)
        {
            return;
        }
        float finalTime = animTime * (1 - moveUpTimePecent - disappearTimepesent);
        // A first purchase skips the flight and fades where the clone stopped.
        if(isFirstBuy)//首购时不飞出
        {
            Anim3();
            return;
        }
        if (FindObjectOfType<FinalPosition>() != null)
        {
            Transform finalTransform = FindObjectOfType<FinalPosition>().transform;
            Debug.Log("//////finalPosition:" + finalTransform.name);
            // Reparenting to the target first means the clone ends up as its child once the move
            // lands.
            _targetObj.SetParent(finalTransform);
            _targetObj.DOMove(finalTransform.position, finalTime)
                .SetUpdate(true).OnComplete(Anim3)
                .SetEase(loopType);
        }
        else 
        {
            this.Anim3();
        }
    }

    public void Anim3()
    {
        // The fade needs a CanvasGroup, so one is added when the clone lacks it.
        if(_targetObj.GetComponent<CanvasGroup>())
        {
            _targetObj.GetComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent)
                .SetUpdate(true).OnComplete(()=> 
                    {
                        GameObject.Destroy(_targetObj.gameObject);
                    });
        }
        else 
        {
            // The CanvasGroup is added so alpha can fade.
            _targetObj.gameObject.AddComponent<CanvasGroup>().DOFade(0,animTime*disappearTimepesent)
                .SetUpdate(true).OnComplete(()=> 
                    {
                        GameObject.Destroy(_targetObj.gameObject);
                    });
        }
    }
}
