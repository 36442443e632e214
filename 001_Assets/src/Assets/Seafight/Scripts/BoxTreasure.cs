/*
 * Treasure chest unit that cannot be damaged and shows no health bar. When its child chest
 * animator reports a collected coin, the aim's treasure count goes up, the chest's position is
 * recorded and the chest is destroyed.
 */
using UnityEngine;

public class BoxTreasure : Entity
{
    public override bool isInvulnerability
    {
        get { return true; }
    }

    public override void Start()
    {
        base.Start();

        _healthBar.gameObject.SetActive(false);

        SundukAnimator sa = GetComponentInChildren<SundukAnimator>();

        sa.OnCollectCoin = new BoxEvent(() =>
        {
            aim.treasure++;
			aim.treasurePos = transform.position;
            DestroyUnitImid();
        });
    }
}
