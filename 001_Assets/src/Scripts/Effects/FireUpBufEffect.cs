/*
 * A buff reporting ability 11046 whose timeLeft is reset to the constructor's duration on every
 * update, and whose updateEffect ignores incoming effect data.
 */
using taltalia.model;

using UnityEngine;

using taltalia.abilities;

public class FireUpBufEffect : BaseUnitBufEffect
{
    float _secondsLeft;

    public FireUpBufEffect(float duration, DynamicUnit unit)
        : base(0, unit)
    {
                _secondsLeft = duration;
        timeLeft = duration;
    }

    public override ConcreteBufType type
    {
        get { return ConcreteBufType.FireUp; }
    }
    
    public override int abilityId
    {
        get
        {
            return 11046;
        }
    }

    public override void BufUpdate()
    {
        // The stored duration never changes after construction, so each update restores the full
        // amount.
        timeLeft = _secondsLeft;
    }

    public override void updateEffect(SharedAbilityEffect effect)
    {
       
    }
}
