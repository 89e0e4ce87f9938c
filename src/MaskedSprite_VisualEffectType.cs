/*
 * Masked sprite effects: a missile launcher projectile explosion or a burst laser projectile hit.
 */
using UnityEngine;

public enum MaskedSprite_VisualEffectType
{
    ExplosionFromMissileLauncherProjectile,
    BurstLaserProjectileHitEffect,
}
