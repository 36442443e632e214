/*
 * Damageable enemy unit whose attack is flagged as one-shot after the base Entity setup.
 */
using UnityEngine;

public class Crab : Entity
{
    public override bool isInvulnerability
    {
        get { return false; }
    }

    public override void Start()
    {
        base.Start();
        isOneShotAttack = true;
    }
}
