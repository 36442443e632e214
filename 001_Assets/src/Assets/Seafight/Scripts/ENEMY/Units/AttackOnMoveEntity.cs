/*
 * Enemy unit that keeps moving while it damages the aim. On each update event within
 * AttackDistance of the ballista on the x axis, it moves and deals attack times deltaTime, so
 * damage is per second rather than per frame. Once out of range it switches back to running.
 */
using UnityEngine;

public class AttackOnMoveEntity : Entity
{
    private bool isAttack = false;

    public override bool isInvulnerability
    {
        get { return false; }
    }

    protected override void OnAttack(AnimatorEventType type)
    {
        switch (type)
        {
            case AnimatorEventType.update:
                if (Mathf.Abs(aim.balista.transform.position.x - this.transform.position.x)
                            <= AttackDistance)
                {
                    Move();
                    aim.Damage(this.attack * Time.deltaTime);
                    isAttack = true;
                }
                else 
                {
                    this.state = UnitState.run;
                }
                break;
        }
    }
}
