/*
 * Shows one shield-hit marker. init places it on the shield edge in the direction of the hit,
 * tints it by team, fades its alpha from the starting value to zero, and tweens it inward to the
 * parent's origin. When the move tween completes, destroySelf runs: it removes the marker from its
 * manager's list, kills the fade sequence and destroys the GameObject. The sprite's sorting order
 * is set to match the manager's mask.
 */
using UnityEngine;
using DG.Tweening;


public class ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle : MonoBehaviour
{


    [SerializeField] SpriteRenderer sr;


    [SerializeField] Color color_FriendlyTeam;
    [SerializeField] Color color_EnemyTeam;


    [SerializeField] float _fadeCycleLength;
    private float _fadeMultiplier;
    private float startingAlpha;
    Sequence DOTweenSequence_fadeColor;


    [SerializeField] float _moveCycleLength;
    [SerializeField] float startingDistanceFromParent = 14;


    ShieldGeneratorShield_Visual_DamageEffectFromPosition_Manager damageEffectFromPosition_Manager;





    /// <summary>
    /// Any position given at Instantiate time is overwritten here by the local position computed
    /// from the hit direction.
    /// </summary>
    public void init(ShieldGeneratorShield_Visual_DamageEffectFromPosition_Manager damageEffectFromPosition_Manager, float damage_negativeNumber, Vector2 damage_from_position, int maskSortingOrder)
    {
        this.damageEffectFromPosition_Manager = damageEffectFromPosition_Manager;


        // make the damage effect spawn on the shield in the direction the damage came from
        Vector2 direction = damage_from_position.normalized;
        // Example: damage_from_position (3,4) normalizes to (0.6,0.8), and at the default distance
        // 14 this gives a local position of (8.4,11.2).
        transform.localPosition = new Vector2(direction.x * startingDistanceFromParent, direction.y * startingDistanceFromParent);



        
        if (damageEffectFromPosition_Manager.getShieldGeneratorShield_ShieldVisual().isFriendlyTeam)
        {
            sr.color = color_FriendlyTeam;
        }
        else
        {
            sr.color = color_EnemyTeam;
        }
        // Taken after the team colour is applied, so the fade scales that colour's own alpha
        // rather than full opacity.
        startingAlpha = sr.color.a;


        DOTweenSequence_fadeColor = DOTween.Sequence();
        // Drives setFadeMultiplier from 1 to 0 over _fadeCycleLength seconds. If that is longer
        // than _moveCycleLength, destroySelf kills the fade before it reaches 0.
        DOTweenSequence_fadeColor.Append(DOVirtual.Float(1, 0, _fadeCycleLength, setFadeMultiplier));

        // THE MOVE SEQUENCE
        transform.DOLocalMove(new Vector3(0, 0, 0), _moveCycleLength, snapping: false)
            .SetEase(Ease.OutSine).OnComplete(destroySelf);



        setSpriteSortingOrderToTheSameAsMask(maskSortingOrder);
    }

    void setSpriteSortingOrderToTheSameAsMask(int maskSortingOrder)
    {
        sr.sortingOrder = maskSortingOrder;
    }

    public void setFadeMultiplier(float f)
    {
        _fadeMultiplier = f;

        // Example: startingAlpha 0.8 and multiplier 0.5 give alpha 0.4. RGB is kept unchanged.
        float _alpha = startingAlpha * _fadeMultiplier;
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, _alpha);


    }

    public void destroySelf()
    {
        // Removing itself from the list first keeps the manager's list free of markers that have
        // been destroyed.
        damageEffectFromPosition_Manager.remove_damageCircle_from_list(this);
        DOTweenSequence_fadeColor.Kill();
        Destroy(this.gameObject);
    }
}
